/*
 * Shows the account screen. Once its view exists, it finds the profile image, the
 * upcoming-appointment card and the arrow icons. In Arabic it swaps the arrows for a right-to-left
 * variant. It then subscribes weakly to its MyAccountViewModel. The first resume runs LoadCommand,
 * and the property change notifications that follow drive the UI: image bytes or a user record
 * fill the profile picture, and the first upcoming booking fills either the doctor panel or the
 * PCR panel.
 */
using System.ComponentModel;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using EDMTDev.CarouselView.Listener;
using FFImageLoading;
using FFImageLoading.Transformations;
using FFImageLoading.Views;
using FFImageLoading.Work;
using teltaRo.Android.Views.Common;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Home;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.WeakSubscription;

namespace teltaRo.Android.Views.Home.Fragments
{
    public class AccountFragment : BaseFragment<MyAccountViewModel>
    {
        #region Views



        private ImageView _ivDoctor;
        private ImageView _ivProfileImage;

        /// <summary>
        /// Chevron icons on the menu rows; CreateUi replaces all six with the Arabic variant when
        /// BaseViewModel.IsArabic is set.
        /// </summary>
        private ImageView _ivArrowNext1, _ivArrowNext2, _ivArrowNext3, _ivArrowNext4, _ivArrowNext5, _ivArrowNextMyProfile;

        private TextView _lblDoctorName, _lblDoctorSpecialization, _lblTime;

        /// <summary>
        /// Holds the token returned by WeakSubscribe; with a weak subscription the handler stops
        /// receiving events once this token is collected, so it is kept in a field.
        /// </summary>
        private MvxNotifyPropertyChangedEventSubscription _token;

        #endregion Views

        #region Lifecycle

        /// <summary>
        /// Containers for the upcoming-appointment card: _llUpcomingAppointment is shown once a
        /// booking arrives, and one of _llDoctor and _llPCR is made visible depending on the
        /// booking type.
        /// </summary>
        private LinearLayout _llUpcomingAppointment, _llDoctor, _llPCR;
        public override void OnResume()
        {
            base.OnResume();
            // _isFirstLoad, from the base class, limits loading to the first resume of this
            // instance, so returning to the fragment does not reload the data.
            if (_isFirstLoad)
            {
                ViewModel.LoadCommand.Execute(null);
                _isFirstLoad = false;
            }
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.account_fragment, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // References come first because CreateUi and the property handler use these fields;
            // subscribing last means no notification reaches the handler before the views are
            // found, and LoadCommand only runs later in OnResume.
            GetReferences();
            CreateUi();
            _token = ViewModel.WeakSubscribe(ViewModelPropertyChanged);
        }

        #endregion

        #region Custom Methods
        void GetReferences()
        {
            _ivDoctor = View.FindViewById<ImageView>(Resource.Id._ivDoctor);
            _ivProfileImage = View.FindViewById<ImageView>(Resource.Id._ivProfileImage);
            _lblDoctorName = View.FindViewById<TextView>(Resource.Id._lblDoctorName);
            _lblDoctorSpecialization = View.FindViewById<TextView>(Resource.Id._lblDoctorSpecialization);
            _lblTime = View.FindViewById<TextView>(Resource.Id._lblTime);
            _llUpcomingAppointment = View.FindViewById<LinearLayout>(Resource.Id._llUpcomingAppointment);
            _llDoctor = View.FindViewById<LinearLayout>(Resource.Id._llDoctor);
            _llPCR = View.FindViewById<LinearLayout>(Resource.Id._llPCR);
            //image view
            _ivArrowNext1 = View.FindViewById<ImageView>(Resource.Id._ivArrowNext1);
            _ivArrowNext2 = View.FindViewById<ImageView>(Resource.Id._ivArrowNext2);
            _ivArrowNext3 = View.FindViewById<ImageView>(Resource.Id._ivArrowNext3);
            _ivArrowNext4 = View.FindViewById<ImageView>(Resource.Id._ivArrowNext4);
            _ivArrowNext5 = View.FindViewById<ImageView>(Resource.Id._ivArrowNext5);
            _ivArrowNextMyProfile = View.FindViewById<ImageView>(Resource.Id._ivArrowNextMyProfile);
        }
        void CreateUi()
        {
            // Nothing is changed for other languages, so the layout's default arrow stays.
            if (BaseViewModel.IsArabic)
            {
                _ivArrowNext1.SetImageResource(Resource.Mipmap.ic_arrow_next_ar);
                _ivArrowNext2.SetImageResource(Resource.Mipmap.ic_arrow_next_ar);
                _ivArrowNext3.SetImageResource(Resource.Mipmap.ic_arrow_next_ar);
                _ivArrowNext4.SetImageResource(Resource.Mipmap.ic_arrow_next_ar);
                _ivArrowNext5.SetImageResource(Resource.Mipmap.ic_arrow_next_ar);
                _ivArrowNextMyProfile.SetImageResource(Resource.Mipmap.ic_arrow_next_ar);
            }
        }
        void SetUiForAppt()
        {
            _llDoctor.Visibility = ViewStates.Visible;
            _llPCR.Visibility = ViewStates.Gone;
            // Reads the regular appointment; the caller has already checked that FirstUpcomingAppt
            // is not null and that its BookingType is not PCR.
            var appt = ViewModel.FirstUpcomingAppt.Appointment;
            _lblDoctorName.Text = appt.PreferredDoctor.PhysicianName;
            _lblDoctorSpecialization.Text = appt.PreferredDoctor.PhysicianTitle;
            // Example: a date of 5 March gives "March 05", then the msgAt text, then
            // AppointmentTime as stored; the month name follows the current culture.
            var time = appt.AppointmentDate.ToString("MMMM dd") + " "
                    + ViewModel.TextSource.GetText("msgAt") + " " + appt.AppointmentTime;
            _lblTime.Text = time;
            // Loads the doctor's photo cropped to a circle, showing the bundled ic_person_circle
            // while loading or on error, and retrying up to 3 times, 300 ms apart.
            ImageService.Instance.LoadUrl(appt.PreferredDoctor.ImageUrl)
                .LoadingPlaceholder("ic_person_circle", ImageSource.CompiledResource)
                .ErrorPlaceholder("ic_person_circle", ImageSource.CompiledResource)
                .Transform(new CircleTransformation())
                .DownSample()
                .Retry(3, 300)
                .Into(_ivDoctor);
        }
        void SetUiForPcr()
        {
            _llDoctor.Visibility = ViewStates.Gone;
            _llPCR.Visibility = ViewStates.Visible;
            // A PCR booking carries one Date holding both day and time, so both parts of the label
            // come from the same value.
            var appt = ViewModel.FirstUpcomingAppt.PcrAppointment;
            // Example: 5 March at 14:30 gives "March 05", the msgAt text and "02:30 PM" on a
            // 12-hour clock; only _lblTime is set, and the doctor fields are left untouched.
            var time = appt.Date.ToString("MMMM dd") + " "
                    + ViewModel.TextSource.GetText("msgAt") + " " + appt.Date.ToString("hh:mm tt");
            _lblTime.Text = time;
        }
        #endregion
        #region View Model Events

        void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Image")
            {
                // The callback runs when the loader asks for data, so ViewModel.Image.Bytes is
                // read at that point, not when the event fires; the stream is handed back as an
                // already completed task.
                ImageService.Instance.LoadStream(token =>
                {
                    byte[] bytes = ViewModel.Image.Bytes;
                    var taskCompletionSource = new System.Threading.Tasks.TaskCompletionSource<System.IO.Stream>();
                    taskCompletionSource.TrySetResult(new System.IO.MemoryStream(bytes));
                    return taskCompletionSource.Task;
                })
                .Into(_ivProfileImage);
            }
            if (e.PropertyName == "User")
            {
                var imageUrl = ViewModel.User.ImageUrl;
                // Without an Extension the user's ImageUrl is not used; the fixed string is loaded
                // instead, leaving the placeholders below to cover the image.
                if (ViewModel.User.Extension == null)
                {
                    imageUrl = "dummy";
                }
                ImageService.Instance.LoadUrl(imageUrl)
                .LoadingPlaceholder("ic_person_circle", ImageSource.CompiledResource)
                .ErrorPlaceholder("ic_person_circle", ImageSource.CompiledResource)
                .DownSample()
                .Retry(3, 300)
                .Into(_ivProfileImage);
            }
            // A null booking leaves the card's visibility as it was.
            if (e.PropertyName == "FirstUpcomingAppt" && ViewModel.FirstUpcomingAppt != null)
            {
                _llUpcomingAppointment.Visibility = ViewStates.Visible;
                var booking = ViewModel.FirstUpcomingAppt;
                if (booking.BookingType == BookingType.PCR)
                {
                    SetUiForPcr();
                }
                else
                {
                    SetUiForAppt();
                }
            }
        }
        #endregion
    }
}
