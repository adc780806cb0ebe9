/*
 * Shows the confirmation screen for a booked PCR appointment. OnCreate inflates the layout,
 * GetReferences looks up the views, and CreateUi fills the toolbar, time label and button from the
 * view model. The toolbar up arrow and the system back button both run BackCommand, while Done
 * runs HomeCommand.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using teltaRo.Android.Views.Common;
using teltaRo.Core;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.PCR;
using FFImageLoading;
using teltaRo.Android.Utilities;
using Android.Graphics;
using FFImageLoading.Work;
using System.IO;
using Uri = Android.Net.Uri;
using Stream = System.IO.Stream;
using Android.Views;
using AppCompatToolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.PCR
{
    [Activity(Label = "")]
    public class PCRAppointmentConfirmationView : BaseActivity<PCRAppointmentConfirmationViewModel>
    {

        AppCompatToolbar _toolbar;
        private TextView _toolbarTitle;

        private ImageView _ivDoctor;
        private TextView _lblDoctorName;
        private TextView _lblDoctorSpecialization;

        private TextView _lblTime;

        private LinearLayout _llDoctor;

        private Button btnDone;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The layout must be set before GetReferences, because FindViewById searches the
            // inflated content, and CreateUi relies on the fields that GetReferences assigns.
            SetContentView(Resource.Layout.ActivityPCRAppointmentConfirmation);

            GetReferences();
            CreateUi();
        }


        private void CreateUi()
        {
            // Arabic turns the whole window right-to-left, which mirrors the toolbar and the
            // layout.
            if (BaseViewModel.IsArabic)
            {
                this.Window.DecorView.LayoutDirection = LayoutDirection.Rtl;
            }
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            _toolbarTitle.Text = ViewModel.TextSource.GetText("msgAppointment");


            var pcrTest = ViewModel.PcrTest;
            // The hh pattern gives a 12-hour hour with a leading zero, so 14:30 shows as 02:30 PM.
            // Month and AM/PM names follow the current culture, and the joining word comes from
            // TextSource.
            var time = pcrTest.Date.ToString("MMMM dd") + " " + ViewModel.TextSource.GetText("msgAt") + " " + pcrTest.Date.ToString("hh:mm tt");
            _lblTime.Text = time;

            btnDone.Text = ViewModel.TextSource.GetText("msgDone");
            // The handler is attached each time CreateUi runs, and CreateUi is called only from
            // OnCreate.
            btnDone.Click += _btnDone_Click;

        }


        public override bool OnSupportNavigateUp()
        {
            OnBackPressed();

            return base.OnSupportNavigateUp();
        }

        /// <summary>
        /// Base is not called, so the activity is not finished here, and leaving the screen depends
        /// on what BackCommand does.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.BackCommand.Execute();
        }

          /// <summary>
          /// Done leaves through HomeCommand, not through the back path.
          /// </summary>
          void _btnDone_Click(object sender, System.EventArgs e)
        {
            ViewModel.HomeCommand.Execute();
        }



        private void GetReferences()
        {
            _toolbar = FindViewById<AppCompatToolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbar_title);

            _ivDoctor = FindViewById<ImageView>(Resource.Id.ivDoctor);
            _lblDoctorName = FindViewById<TextView>(Resource.Id.lblDoctorName);
            _lblDoctorSpecialization = FindViewById<TextView>(Resource.Id.lblDoctorSpecialization);

            _lblTime = FindViewById<TextView>(Resource.Id.lblTime);
          
            _llDoctor = FindViewById<LinearLayout>(Resource.Id.llDoctor);

            btnDone = FindViewById<Button>(Resource.Id.btnDone);
        }

    }

}
