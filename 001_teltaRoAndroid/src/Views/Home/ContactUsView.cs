/*
 * An Android activity that shows contact details in Arabic or English, a map with one marker, a
 * row of social-media buttons and a feedback form. OnCreate inflates the layout, GetReferences
 * looks up every view and asks the map fragment for its map, then CreateUi fills in text, icons
 * and layout sizes and wires the click handlers. OnMapReady runs later, when the map is ready, and
 * sets up the marker and camera. CreateUi dereferences the fields GetReferences fills, so that
 * order must hold. The language is chosen by BaseViewModel.IsArabic, which is read only while
 * these methods run.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Gms.Maps.Model;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Views;
using teltaRo.Core.ViewModels.Home;
using teltaRo.Core;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Android.Utilities;
using teltaRo.Android.Views.Common;
using Plugin.CurrentActivity;
using Android.Gms.Maps;

namespace teltaRo.Android.Views.Home
{
    /// <summary>
    /// The empty label leaves the title to the toolbar text set in CreateUi. Implementing
    /// IOnMapReadyCallback lets the activity pass itself to GetMapAsync.
    /// </summary>
    [Activity(Label = "")]
    public class ContactUsView : BaseActivity<ContactUsViewModel>, IOnMapReadyCallback
    {

        private AndroidX.AppCompat.Widget.Toolbar _toolbar;
        private TextView _toolbarTitle;


        /// <summary>
        /// _llAddress and _llFeedback are the two content panels. The code shows only one of them
        /// at a time, switching on the tab button clicks.
        /// </summary>
        private LinearLayout _llAddress, _llFeedback,_llScrollAddress;
        private LinearLayout _llAddressHeading, _llPhoneHeading, _llEmailHeading, _llWorkingHoursHeading,_llTabLayout;
        private TextView _txtAddressHeading, _txtAddress, _txtPhoneHeading, _txtPhoneNumber,_txtFaxNumber, _txtFollowUsHeading;
        private TextView _txtEmailHeading, _txtEmailAddress, _txtWorkingHoursHeading, _txtWorkingHours;
        private ImageView _imgAddress, _imgPhone, _imgEmail, _imgWorkingHours;
        /// <summary>
        /// In CreateUi all six buttons are given one shared LayoutParams object, so changing it
        /// later would resize every icon at once.
        /// </summary>
        private ImageButton _btnFb, _btnTwitter, _btnYoutube, _btnInstagram, _btnWhatsApp, _btnSnapchat;


        private TextView _txtFeedbackInfo,_txtCountry,_txtContactPurpose;
        private EditText _etName, _etTelephone, _etEmail, _etMessage;
        /// <summary>
        /// Here the spinners only get their text direction, set in the Arabic branch of CreateUi.
        /// </summary>
        private MvxSpinner _spnCountry, _spnContactPurpose;
        private Button _btnContact;

        private ImageButton _btnTabAddress, _btnTabFeedback;
        private TextView _txtTabAddress, _txtTabFeedback;

        /// <summary>
        /// Null until OnMapReady assigns it, so nothing may use it before the map callback has run.
        /// </summary>
        GoogleMap _mapSolvizo;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // This must come before GetReferences. FindViewById searches the content view, so
            // before the layout is set every lookup would return null.
            SetContentView(Resource.Layout.ContactUsView);

            GetReferences();
            CreateUi();
        }
        private void GetReferences()
        {
            _toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbar_title);

            _llAddress = FindViewById<LinearLayout>(Resource.Id.llAddress);

            _llTabLayout = FindViewById<LinearLayout>(Resource.Id.llTabLayout);

            _llFeedback = FindViewById<LinearLayout>(Resource.Id.llFeedback);

            _llScrollAddress = FindViewById<LinearLayout>(Resource.Id.llScrollAddress);

            _llAddressHeading = FindViewById<LinearLayout>(Resource.Id.llAddressHeading);
            _llPhoneHeading = FindViewById<LinearLayout>(Resource.Id.llPhoneHeading);
            _llEmailHeading = FindViewById<LinearLayout>(Resource.Id.llEmailHeading);
            _llWorkingHoursHeading = FindViewById<LinearLayout>(Resource.Id.llWorkingHoursHeading);

            _txtAddressHeading = FindViewById<TextView>(Resource.Id.txtAddressHeading);
            _txtAddress = FindViewById<TextView>(Resource.Id.txtAddress);

            _txtPhoneHeading = FindViewById<TextView>(Resource.Id.txtPhoneHeading);
            _txtPhoneNumber = FindViewById<TextView>(Resource.Id.txtPhoneNumber);
            _txtFaxNumber = FindViewById<TextView>(Resource.Id.txtFaxNumber);

            _txtFollowUsHeading = FindViewById<TextView>(Resource.Id.txtFollowUsHeading);
            _txtEmailHeading = FindViewById<TextView>(Resource.Id.txtEmailHeading);

            _txtEmailAddress = FindViewById<TextView>(Resource.Id.txtEmailAddress);
            _txtWorkingHoursHeading = FindViewById<TextView>(Resource.Id.txtWorkingHoursHeading);
            _txtWorkingHours = FindViewById<TextView>(Resource.Id.txtWorkingHours);

            _btnFb = FindViewById<ImageButton>(Resource.Id.btnFb);
            _btnInstagram = FindViewById<ImageButton>(Resource.Id.btnInstagram);
            _btnTwitter = FindViewById<ImageButton>(Resource.Id.btnTwitter);
            _btnWhatsApp = FindViewById<ImageButton>(Resource.Id.btnWhatsApp);
            _btnYoutube = FindViewById<ImageButton>(Resource.Id.btnYoutube);
            _btnSnapchat = FindViewById<ImageButton>(Resource.Id.btnSnapchat);

            _txtFeedbackInfo = FindViewById<TextView>(Resource.Id.txtFeedbackInfo);

            _etName = FindViewById<EditText>(Resource.Id.etName);
            _etTelephone = FindViewById<EditText>(Resource.Id.etTelephone);
            _etEmail = FindViewById<EditText>(Resource.Id.etEmail);
            _etMessage = FindViewById<EditText>(Resource.Id.etMessage);

            _txtCountry = FindViewById<TextView>(Resource.Id.txtCountry);
            _spnCountry= FindViewById<MvxSpinner>(Resource.Id.spnCountry);

            _txtContactPurpose = FindViewById<TextView>(Resource.Id.txtContactPurpose);
            _spnContactPurpose = FindViewById<MvxSpinner>(Resource.Id.spnContactPurpose);

            _btnContact = FindViewById<Button>(Resource.Id.btnContactUs);

            _imgAddress = FindViewById<ImageView>(Resource.Id.imgAddress);
            _imgPhone = FindViewById<ImageView>(Resource.Id.imgPhone);
            _imgEmail = FindViewById<ImageView>(Resource.Id.imgEmail);
            _imgWorkingHours = FindViewById<ImageView>(Resource.Id.imgWorkingHours);
            // This uses the framework FragmentManager and MapFragment, not the support versions.
            // If the layout has no fragment with this id, mapFrag is null and the next call
            // throws. GetMapAsync returns at once and calls OnMapReady later.
            var mapFrag = FragmentManager.FindFragmentById<global::Android.Gms.Maps.MapFragment>(Resource.Id.map);
            mapFrag.GetMapAsync(this);

            _btnTabAddress = FindViewById<ImageButton>(Resource.Id.btnTabAddress);
            _btnTabFeedback = FindViewById<ImageButton>(Resource.Id.btnTabFeedback);

            _txtTabAddress = FindViewById<TextView>(Resource.Id.txtTabAddress);
            _txtTabFeedback = FindViewById<TextView>(Resource.Id.txtTabfeedback);
        }

        private void CreateUi()
        {
            SetSupportActionBar(_toolbar);
            // The title goes into the custom toolbar TextView, because the activity label is
            // empty.
            _toolbarTitle.Text = BaseViewModel.IsArabic ? "اتصل بنا" : "Contact Us";

            if (BaseViewModel.IsArabic)
            {
                // Arabic flips the whole window to right-to-left. This is set once at creation, so
                // a language change shows only after the activity is created again.
                Window.DecorView.LayoutDirection = LayoutDirection.Rtl;
            }


            // The screen opens on the address panel with the feedback panel removed from the
            // layout. The tab bar is hidden too, so the tab click handlers below only take effect
            // if it is shown again.
            _llAddress.Visibility = ViewStates.Visible;
            _llFeedback.Visibility = ViewStates.Gone;

            _llTabLayout.Visibility = ViewStates.Gone;


            // Each tab click sets both panels, so exactly one of them stays visible whatever the
            // previous state was.
            _btnTabAddress.Click += delegate
            {
                _llAddress.Visibility = ViewStates.Visible;
                _llFeedback.Visibility = ViewStates.Gone;
            };

            _btnTabFeedback.Click += delegate
            {
                _llAddress.Visibility = ViewStates.Gone;
                _llFeedback.Visibility = ViewStates.Visible;
            };


            _txtTabAddress.Text = BaseViewModel.IsArabic ? "العنوان" : "Address";
            _txtTabFeedback.Text = BaseViewModel.IsArabic ? "ردود الفعل" : "Feedback";
            _txtAddressHeading.Text = BaseViewModel.IsArabic ? "العنوان" : "ADDRESS";
            _txtAddress.Text = BaseViewModel.IsArabic ? "المستشفى المركزي، الشارع الرئيسي، ص.ب 1000، المدينة 10000" : "Central Hospital, Main Street, P.O. Box 1000, City 10000";
            _txtPhoneHeading.Text = BaseViewModel.IsArabic ? "رقم الهاتف" : "PHONE NO";
            // The phone number is not translated, so both languages show the same digits.
            _txtPhoneNumber.Text = "+000 100 00 00";
            // The Arabic fax text puts the country code after the number so that it reads in order
            // inside the right-to-left layout.
            _txtFaxNumber.Text = BaseViewModel.IsArabic ? "فاكس :(HR)\n10000000 (000+)" : "FAX :(HR)\n(+000) 10000000";
            _txtFollowUsHeading.Text = BaseViewModel.IsArabic ? "تابعنا" : "FOLLOW US";
            _txtEmailHeading.Text = BaseViewModel.IsArabic ? "البريد الإلكتروني (الإيميل)" : "EMAIL ADDRESS";
            _txtEmailAddress.Text = BaseViewModel.IsArabic ? "info@hospital.example " : "info@hospital.example";



            _txtWorkingHoursHeading.Text = BaseViewModel.IsArabic
                                ? "ساعات العمل:"
                                : "WORKING HOURS:";

            // The \r\n pairs break the hours into lines, and the doubled pair leaves a blank line
            // between the clinic-specific hours and the hours for all other specialities.
            _txtWorkingHours.Text = BaseViewModel.IsArabic
                                 ? "العيادات الخارجية\r\n" +
                                     "من السبت إلى الخميس\r\n" +
                                     "نساء وولادة: 8:00 صباحاً – 10:00 مساءاً\r\n" +
                                    "طب الأطفال: 8:00 صباحاً – 10:00 مساءاً\r\n" +
                                    "الأسنان: 8:00 صباحاً – 10:00 مساءاً\r\n\r\n" +
                                    "جميع التخصصات الأخرى:\r\n" +
                                    "9:00 صباحاً – 1:00 ظهراً \r\n" +
                                    "5:00 مساءاً – 9:00 مساءاً"
                                 : "Outpatient Clinic:\r\n" +
                                     "Saturday to Thursday\r\n" +
                                     "OBS & GYN: 8:00 AM till 10:00 PM\r\n" +
                                     "Pediatrics: 8:00 AM till 10:00 PM\r\n" +
                                     "Dental: 8:00 AM till 10:00 PM\r\n\r\n" +
                                     "All Other Specialities:\r\n" +
                                     "Morning: 09:00 AM till 01:00 PM\r\n" +
                                     "Evening: 05:00 PM till 09:00 PM";

            // Inside the right-to-left window, the phone number is kept left-to-right so the plus
            // sign and digit groups keep their order. It is aligned to the end so it still sits on
            // the same side as the Arabic text.
            if (BaseViewModel.IsArabic)
            {
                _txtPhoneNumber.LayoutDirection = LayoutDirection.Ltr;
                _txtPhoneNumber.TextAlignment = TextAlignment.TextEnd;
            }

            // The icons are set in code, so each drawable name here must exist among the resources
            // or the build fails.
            _imgAddress.SetImageResource(Resource.Drawable.home);
            _imgEmail.SetImageResource(Resource.Drawable.email);
            _imgPhone.SetImageResource(Resource.Drawable.phone);
            _imgWorkingHours.SetImageResource(Resource.Drawable.clock);

            _btnFb.SetBackgroundResource(Resource.Drawable.f);
            _btnInstagram.SetBackgroundResource(Resource.Drawable.insta);
            _btnTwitter.SetBackgroundResource(Resource.Drawable.twitter);
            _btnWhatsApp.SetBackgroundResource(Resource.Drawable.whatsapp);
            _btnYoutube.SetBackgroundResource(Resource.Drawable.youtubicon);
            _btnSnapchat.SetBackgroundResource(Resource.Drawable.snapchat);

            // Facebook, Instagram, Twitter and YouTube all go through SocialMediaClickCommand with
            // their own link from the view model. WhatsApp and Snapchat each use a separate
            // command executed with a null parameter.
            _btnFb.Click += delegate
            {
                ViewModel.SocialMediaClickCommand.Execute(ViewModel.FacebookLink);
            };

            _btnInstagram.Click += delegate
            {
                ViewModel.SocialMediaClickCommand.Execute(ViewModel.InstagramLink);
            };

            _btnTwitter.Click += delegate
            {
                ViewModel.SocialMediaClickCommand.Execute(ViewModel.TwitterLink);
            };

            _btnWhatsApp.Click += delegate
            {
                ViewModel.WhatsappCommand.Execute(null);
            };

            _btnYoutube.Click += delegate
            {
                ViewModel.SocialMediaClickCommand.Execute(ViewModel.YoutubeLink);
            };

            _btnSnapchat.Click += delegate
            {
                ViewModel.SnapchatCommand.Execute(null);
            };

            // Only the info line is translated. The hints, labels and button text that follow stay
            // in English in both languages.
            _txtFeedbackInfo.Text = BaseViewModel.IsArabic ? "ملء النموذج التالي. وتوفر لنا تعليقاتك" : "Fill The Form Bellow. And Provide Us your Feedback";
            _etName.Hint = "Name";
            _etTelephone.Hint = "Telephone No.";
            _etEmail.Hint = "Email Address";
            _etMessage.Hint = "Message";

            _txtCountry.Text = "Select Your Country";
            _txtContactPurpose.Text = "Contact Purpose";

            _btnContact.Text = "Contact Now";

            if (!BaseViewModel.IsArabic)
            {

                // English sizing: 35dp square icons with a 20dp right margin on phones, or 60dp
                // with 35dp on tablets. The margin goes on the right because the icons run left to
                // right.
                var iconLayOutParam = !Helper.IsTabletDevice()
                                           ? new LinearLayout.LayoutParams(Helper.dpToPx(35), Helper.dpToPx(35)) { RightMargin = Helper.dpToPx(20) }
                                           : new LinearLayout.LayoutParams(Helper.dpToPx(60), Helper.dpToPx(60)) { RightMargin = Helper.dpToPx(35) };

                _btnFb.LayoutParameters = iconLayOutParam;
                _btnInstagram.LayoutParameters = iconLayOutParam;
                _btnTwitter.LayoutParameters = iconLayOutParam;
                _btnWhatsApp.LayoutParameters = iconLayOutParam;
                _btnYoutube.LayoutParameters = iconLayOutParam;
                _btnSnapchat.LayoutParameters = iconLayOutParam;
            }
            else
            {
                // Arabic branch: form fields and labels get right-to-left text direction so typed
                // text and hints start at the right edge.
                _txtEmailAddress.TextDirection = TextDirection.Rtl;
                _etName.TextDirection = TextDirection.Rtl;
                _etMessage.TextDirection = TextDirection.Rtl;
                _etTelephone.TextDirection = TextDirection.Rtl;
                _etEmail.TextDirection = TextDirection.Rtl;
                _txtCountry.TextDirection = TextDirection.Rtl;
                _txtContactPurpose.TextDirection = TextDirection.Rtl;
                _spnCountry.TextDirection = TextDirection.Rtl;
                _spnContactPurpose.TextDirection = TextDirection.Rtl;

                // Arabic sizing uses 40dp icons with a 25dp margin on phones, or 60dp with 35dp on
                // tablets. The margin moves to the left side because the window is right-to-left,
                // so the spacing falls between icons in reading order.
                var iconLayOutParam = !Helper.IsTabletDevice()
                                          ? new LinearLayout.LayoutParams(Helper.dpToPx(40), Helper.dpToPx(40)) { LeftMargin = Helper.dpToPx(25) }
                                          : new LinearLayout.LayoutParams(Helper.dpToPx(60), Helper.dpToPx(60)) { LeftMargin = Helper.dpToPx(35) };

                _btnFb.LayoutParameters = iconLayOutParam;
                _btnInstagram.LayoutParameters = iconLayOutParam;
                _btnTwitter.LayoutParameters = iconLayOutParam;
                _btnWhatsApp.LayoutParameters = iconLayOutParam;
                _btnYoutube.LayoutParameters = iconLayOutParam;
                _btnSnapchat.LayoutParameters = iconLayOutParam;
            }

            // This asks the system to rebuild the options menu, which leads to OnCreateOptionsMenu
            // being called again.
            this.InvalidateOptionsMenu();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The menu_cart entries are added to the toolbar set as the support action bar in
            // CreateUi.
            MenuInflater.Inflate(Resource.Menu.menu_cart, menu);
            return base.OnCreateOptionsMenu(menu);
        }


        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Only the menu_cart item triggers NavigateCommand. The base call still runs for every
            // item, and its result is returned even when the cart item was handled here.
            if (item.ItemId == Resource.Id.menu_cart)
            {
                ViewModel.NavigateCommand.Execute(null);
            }
            return base.OnOptionsItemSelected(item);
        }

        public void OnMapReady(GoogleMap googleMap)
        {
            // The marker position and camera target use these fixed coordinates. They are not
            // taken from the view model.
            LatLng latlng = new LatLng(29.343071, 48.084526);

            _mapSolvizo = googleMap;
            _mapSolvizo.MapType = GoogleMap.MapTypeNormal;
            // This turns on the map's built-in zoom buttons and compass.
            _mapSolvizo.UiSettings.ZoomControlsEnabled = true;
            _mapSolvizo.UiSettings.CompassEnabled = true;
            MarkerOptions markerOptions = new MarkerOptions();
            markerOptions.SetPosition(latlng);
            // The marker title follows the same IsArabic switch as the rest of the screen, read
            // when the callback runs.
            markerOptions.SetTitle(BaseViewModel.IsArabic ? "المستشفى المركزي" : "Central Hospital");
            _mapSolvizo.AddMarker(markerOptions);
            // Zoom level 15 on the same point centres the camera on the marker. MoveCamera jumps
            // straight there with no animation.
            var update = global::Android.Gms.Maps.CameraUpdateFactory.NewLatLngZoom(latlng, 15);
            _mapSolvizo.MoveCamera(update);
        }
    }
}
