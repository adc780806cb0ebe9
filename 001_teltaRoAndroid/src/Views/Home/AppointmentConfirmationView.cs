/*
 * Shows a confirmation screen for a booked appointment. OnCreate inflates the layout,
 * GetReferences caches the views, then CreateUi fills them from the view model's Appointment and
 * wires the Done button. CreateUi reads the cached fields, so GetReferences has to run first. The
 * toolbar up arrow and the device back button both run the view model's BackCommand, while Done
 * runs HomeCommand.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Home;
using FFImageLoading;
using FFImageLoading.Transformations;
using Android.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.Home
{
    [Activity(Label ="")]
    public class AppointmentConfirmationView : BaseActivity<AppointmentConfirmationViewModel>
    {
        Toolbar _toolbar;
        TextView _toolbarTitle, _lblDoctorName, _lblDoctorSpecialization, _lblTime;
        ImageView _ivDoctor;
        LinearLayout _llDoctor;
        Button _btnDone;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LayAppointmentConfermation);
            GetReferences();
            CreateUi();
        }

        private void CreateUi()
        {
            // For Arabic the whole window is mirrored right to left; otherwise the layout
            // direction is left unchanged.
            if (BaseViewModel.IsArabic)
            {
                this.Window.DecorView.LayoutDirection = LayoutDirection.Rtl;
            }

            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            _toolbarTitle.Text = ViewModel.TextSource.GetText("msgAppointment");
            var appointment = ViewModel.Appointment;
            // Name and title always come from the English fields, whatever IsArabic is.
            _lblDoctorName.Text = appointment.PreferredDoctor.PhysicianNameEn;
            _lblDoctorSpecialization.Text = appointment.PreferredDoctor.PhysicianTitleEn;


            // Month name and two-digit day, then the localized "msgAt" text, then the stored time
            // string, joined with spaces, e.g. a 5 March date gives "March 05", the msgAt text and
            // the time.
            _lblTime.Text = appointment.AppointmentDate.ToString("MMMM dd")+" "+ViewModel.TextSource.GetText("msgAt")+" "+appointment.AppointmentTime;
            
            // Loads the doctor photo by URL, showing the compiled ic_person_circle image while
            // loading and on error, cropped to a circle, downsampled, with up to three retries 300
            // ms apart.
            ImageService.Instance.LoadUrl(appointment.PreferredDoctor.ImageUrl).LoadingPlaceholder("ic_person_circle", FFImageLoading.Work.ImageSource.CompiledResource).ErrorPlaceholder("ic_person_circle", FFImageLoading.Work.ImageSource.CompiledResource).Transform(new CircleTransformation()).DownSample().Retry(3, 300).Into(_ivDoctor);
            _btnDone.Text = ViewModel.TextSource.GetText("msgDone");
            _btnDone.Click += _btnDone_Click;
        }
        public override bool OnSupportNavigateUp()
        {
            // Sends the toolbar up arrow through the same BackCommand as the hardware back button,
            // then returns the base class result.
            OnBackPressed();
            return base.OnSupportNavigateUp();
        }
        public override void OnBackPressed()
        {
            // Base back handling is not called, so leaving this screen depends entirely on
            // BackCommand.
            ViewModel.BackCommand.Execute();
        }
        private void _btnDone_Click(object sender, System.EventArgs e)
        {
            ViewModel.HomeCommand.Execute();
        }

        private void GetReferences()
        {
            _toolbar=FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbarTitle=FindViewById<TextView>(Resource.Id.toolbar_title);
            _ivDoctor=FindViewById<ImageView>(Resource.Id.ivDoctor);
            _lblDoctorName=FindViewById<TextView>(Resource.Id.lblDoctorName);
            _lblDoctorSpecialization=FindViewById<TextView>(Resource.Id.lblDoctorSpecialization);
            _lblTime=FindViewById<TextView>(Resource.Id.lblTime);
            _llDoctor=FindViewById<LinearLayout>(Resource.Id.llDoctor);
            _btnDone=FindViewById<Button>(Resource.Id.btnDone);
        }
    }
}
