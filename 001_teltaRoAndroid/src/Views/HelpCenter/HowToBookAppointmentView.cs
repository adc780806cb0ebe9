/*
 * Shows a fixed how-to-book-appointment screen with a toolbar and an email address. Tapping the
 * address opens the system send dialog with that address as recipient. Arabic mirrors the layout,
 * and back navigation goes through the view model's BackCommand.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.HelpCenter;
using System;
using AndroidX.AppCompat.Widget;
using Android.Content;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.HelpCenter
{
    [Activity(Label = "")]
    public class HowToBookAppointmentView : BaseActivity<HowToBookAppointmentViewModel>
    {
        private TextView _toolbarTitle;
        private TextView _txtEmailAddress;
        private Toolbar _toolbar;

        protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Create your application here
            SetContentView(Resource.Layout.cl_activity_HowToBookAppointment);
            // Right-to-left layout is applied before the views are looked up and filled.
            if (BaseViewModel.IsArabic)
            {
                this.Window.DecorView.LayoutDirection = global::Android.Views.LayoutDirection.Rtl;
            }
            GetReferences();
            CreateUi();
        }

        private void GetReferences()
        {
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbarTitle);
            _txtEmailAddress = FindViewById<TextView>(Resource.Id.howBookAppointment_activity_txt_emailAddress);
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
        }

        private void CreateUi()
        {
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);

            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                this.Window.SetStatusBarColor(global::Android.Graphics.Color.Transparent);
                StatusBarVisibility visibility = (StatusBarVisibility)SystemUiFlags.LightStatusBar;
                this.Window.DecorView.SystemUiVisibility = visibility;
            }

            _toolbarTitle.Text = ViewModel.TextSource.GetText("msgHelpCenter");

            // Registered once per OnCreate; the recipient is read from the text view at tap time,
            // so it is whatever text is shown then.
            _txtEmailAddress.Click += (s, e) =>
            {
                Intent intent = new Intent(Intent.ActionSend);
                // The message/rfc822 type limits the chooser to apps that handle email messages;
                // ExtraEmail takes an array of recipient addresses.
                intent.SetType("message/rfc822");
                intent.PutExtra(Intent.ExtraEmail, new String[] { _txtEmailAddress.Text });
                // If no installed app accepts the intent, StartActivity throws
                // ActivityNotFoundException.
                StartActivity(intent);
            };
        }

        public override bool OnSupportNavigateUp()
        {
            // Up arrow routed through OnBackPressed so it also runs BackCommand.
            OnBackPressed();
            return base.OnSupportNavigateUp();
        }

        public override void OnBackPressed()

        {
            // Base is not called, so navigation is left to BackCommand.
            ViewModel.BackCommand.Execute();
        }
    }
}
