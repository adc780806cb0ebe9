/*
 * Shows a contact page as an Android activity: headings come from the view model's text source,
 * while the address, phone numbers, email and hours are fixed strings picked by
 * BaseViewModel.IsArabic. OnCreate loads the layout, switches the window to right-to-left for
 * Arabic, then GetReferences binds the views and asks for the map, and CreateUi fills the text and
 * wires the tap handlers. Tapping a phone number stores a call intent in phoneIntent. If call
 * permission is missing, OnRequestPermissionsResult later starts that stored intent. Up and back
 * navigation both go through the view model's BackCommand.
 */
using System;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Views;
using Android.Widget;
using teltaRo.Android.Utilities;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Home;
using MvvmCross.Platforms.Android.Binding.BindingContext;
namespace teltaRo.Android.Views.Home.Fragments
{
    /// <summary>
    /// The empty label leaves the visible title to _toolbarTitle, which CreateUi fills with the
    /// localized "msgContactUs" text.
    /// </summary>
    [Activity(Label = "")]
    public class ContactUsFragment : BaseActivity<ContactUsViewModel>, IOnMapReadyCallback
    {
        private LinearLayout _llAddress, _llFeedback, _llScrollAddress, _llAddressHeading, _llPhoneHeading, _llEmailHeading, _llWorkingHoursHeading, _llTabLayout;
        private TextView _txtAddressHeading, _txtAddress, _txtPhoneHeading, _txtPhoneNumber1, _txtPhoneNumber2, _txtFaxNumber, _txtFollowUsHeading, _txtEmailHeading, _txtEmailAddress, _txtWorkingHoursHeading,
            _txtWorkingHours;
        private ImageView _imgAddress, _imgPhone, _imgEmail, _imgWorkingHours;
        private ImageButton _btnFb, _btnTwitter, _btnYoutube, _btnInstagram, _btnWhatsApp, _btnSnapchat;
        
        //FeedBack
        private TextView
            _txtFeedbackInfo, _txtCountry, _txtContactPurpose;
        private EditText
            _etName, _etTelephone, _etEmail, _etMessage;
        MvvmCross.Platforms.Android.Binding.Views.MvxSpinner _spnCountry, _spnContactPurpose;
        private Button _btnContact;

        private TextView _toolbarTitle;
        private AndroidX.AppCompat.Widget.Toolbar _toolbar;

        /// <summary>
        /// Shared between both phone tap handlers and OnRequestPermissionsResult. It holds the
        /// intent for the number tapped last, so the call can still be placed after the user grants
        /// permission.
        /// </summary>
        Intent phoneIntent;

        /// <summary>
        /// Null until OnMapReady runs, because the map arrives asynchronously after GetMapAsync.
        /// </summary>
        private GoogleMap _mapSolvizo;

        ImageButton _btnTabAddress, _btnTabFeedback;
        TextView _txtTabAddress, _txtTabFeedback;

        #region Lifecycle
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.contactUs);
            // Sets the direction on the decor view before the views are looked up, so the whole
            // layout mirrors for Arabic.
            if (BaseViewModel.IsArabic)
            {
                Window.DecorView.LayoutDirection = LayoutDirection.Rtl;
            }

            // Must run before CreateUi, which dereferences every field assigned here.
            GetReferences();
            CreateUi();
        }


        #endregion

        #region Custom Methods

        void GetReferences()
        {
            _llAddress = FindViewById<LinearLayout>(Resource.Id._llAddress);
            _llScrollAddress = FindViewById<LinearLayout>(Resource.Id._llScrollAddress);
            _llAddressHeading = FindViewById<LinearLayout>(Resource.Id._llAddressHeading);
            _llPhoneHeading = FindViewById<LinearLayout>(Resource.Id._llPhoneHeading);
            _llEmailHeading = FindViewById<LinearLayout>(Resource.Id._llEmailHeading);
            _llWorkingHoursHeading = FindViewById<LinearLayout>(Resource.Id._llWorkingHoursHeading);

            _txtAddressHeading = FindViewById<TextView>(Resource.Id._txtAddressHeading);
            _txtAddress = FindViewById<TextView>(Resource.Id._txtAddress);
            
            _txtPhoneHeading = FindViewById<TextView>(Resource.Id._txtPhoneHeading);
            _txtPhoneNumber2 = FindViewById<TextView>(Resource.Id._txtPhoneNumber2);
            // Registers this activity as the map callback. Marker and camera setup happen later in
            // OnMapReady, not here.
            FragmentManager.FindFragmentById<MapFragment>(Resource.Id.map).GetMapAsync(this);
            _txtPhoneNumber1 = FindViewById<TextView>(Resource.Id._txtPhoneNumber1);
            _txtEmailHeading = FindViewById<TextView>(Resource.Id._txtEmailHeading);
            _txtEmailAddress = FindViewById<TextView>(Resource.Id._txtEmailAddress);
            _txtWorkingHoursHeading = FindViewById<TextView>(Resource.Id._txtWorkingHoursHeading);
            _txtWorkingHours = FindViewById<TextView>(Resource.Id._txtWorkingHours);

            _imgAddress = FindViewById<ImageView>(Resource.Id._imgAddress);
            _imgPhone = FindViewById<ImageView>(Resource.Id._imgPhone);
            _imgEmail = FindViewById<ImageView>(Resource.Id._imgEmail);

            _toolbarTitle = FindViewById<TextView>(Resource.Id._toolbarTitle);
            _toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id._toolbar);
        }

        void CreateUi()
        {
            //toolbar
            SetSupportActionBar(_toolbar);
            // With the up arrow shown, tapping it reaches OnSupportNavigateUp.
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            // Window.SetStatusBarColor exists only from Lollipop (API 21) on, hence the version
            // guard.
            if (global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.Lollipop)
            {
                Window.SetStatusBarColor(global::Android.Graphics.Color.Transparent);
                // The flag is cast so it can be assigned to SystemUiVisibility. The assignment
                // replaces any flags already on the decor view instead of adding to them.
                StatusBarVisibility statusBarVisible = (StatusBarVisibility)SystemUiFlags.LightStatusBar;
                var decor = Window.DecorView;
                
                decor.SystemUiVisibility = statusBarVisible;

            }
            _toolbarTitle.Text = ViewModel.TextSource.GetText("msgContactUs");
            _txtAddressHeading.Text = ViewModel.TextSource.GetText("msgAddress");
            // The address is fixed text per language and is not looked up through TextSource like
            // the headings.
            _txtAddress.Text = !BaseViewModel.IsArabic ? "Example District, Block 1, Street 1, Building 1" : "منطقة المثال، قطعة 1، شارع 1، مبنى 1";
            _txtPhoneHeading.Text = ViewModel.TextSource.GetText("msgContactHeading");
            

            // The tap handlers build the tel: URI from this displayed text, so changing the text
            // here changes the number that gets dialed.
            _txtPhoneNumber1.Text = "+965 20000001";
            _txtPhoneNumber2.Text = "+965 20000002";
            _txtEmailHeading.Text = ViewModel.TextSource.GetText("msgEmailHeading");
            _txtEmailAddress.Text = !BaseViewModel.IsArabic ? "info@hospital.example" : "info@hospital.example ";
            _txtWorkingHoursHeading.Text = ViewModel.TextSource.GetText("msgWorkingHours");
            // Each \r\n pair is a line break, and a doubled pair leaves a blank line between the
            // groups of hours.
            _txtWorkingHours.Text = !BaseViewModel.IsArabic
                ? "Saturday to Thursday\r\n\r\nGeneral Medicine Clinic:\r\n8:00 AM – 12:00 Midnight\r\n\r\nAll Other Specialities:\r\n\r\nMorning: 9:00 AM – 1:00 PM\r\nEvening: 5:00 PM – 9:00 PM"
                : "من السبت إلى الخميس\r\n\r\nعيادة الطب العام:\r\n8:00 صباحا - 12:00 منتصف الليل\r\n\r\nجميع التخصصات الأخرى:\r\n\r\n9:00 صباحاً – 1:00 ظهراً \r\n5:00 مساءاً – 9:00 مساءاً";
            // Phone numbers are pushed to the right in Arabic so they line up with the mirrored
            // layout around them.
            if (BaseViewModel.IsArabic)
            {
                _txtPhoneNumber1.LayoutDirection = LayoutDirection.Locale;
                _txtPhoneNumber1.Gravity = GravityFlags.Right;
                _txtPhoneNumber2.LayoutDirection = LayoutDirection.Locale;
                _txtPhoneNumber2.Gravity = GravityFlags.Right;

            }
            
            _imgEmail.SetImageResource(Resource.Drawable.iconEmail);
            _imgPhone.SetImageResource(Resource.Drawable.iconPhone);
            // The size and margin depend on device type and language. For example, English on a
            // phone gives 35dp by 35dp with a 20dp right margin, and Arabic on a tablet gives 60dp
            // by 60dp with a 35dp left margin. Helper.dpToPx converts each value to pixels.
            global::Android.Widget.LinearLayout.LayoutParams lp;
            if (!BaseViewModel.IsArabic)
            {
                if (!Helper.IsTabletDevice())
                {
                    lp = new global::Android.Widget.LinearLayout.LayoutParams(Helper.dpToPx(35), Helper.dpToPx(35));
                    lp.RightMargin = Helper.dpToPx(20);
                }
                else
                {
                    lp = new global::Android.Widget.LinearLayout.LayoutParams(Helper.dpToPx(60), Helper.dpToPx(60));
                    lp.RightMargin = Helper.dpToPx(35);
                }
            }
            else
            {
                // Forces the email text to right-to-left so it reads in line with the Arabic
                // layout.
                _txtEmailAddress.TextDirection = TextDirection.Rtl;
                if (!Helper.IsTabletDevice())
                {
                    lp = new global::Android.Widget.LinearLayout.LayoutParams(Helper.dpToPx(40), Helper.dpToPx(40)); ;
                    lp.LeftMargin = Helper.dpToPx(25);
                }
                else
                {
                    lp = new global::Android.Widget.LinearLayout.LayoutParams(Helper.dpToPx(60), Helper.dpToPx(60)); ;
                    lp.LeftMargin = Helper.dpToPx(35);
                }
            }
            // ActionCall places the call straight away without opening the dialer, which is why
            // the CALL_PHONE permission is checked first.
            _txtPhoneNumber1.Click += delegate
            {
                phoneIntent = new Intent(Intent.ActionCall);
                phoneIntent.SetData(global::Android.Net.Uri.Parse("tel:" + _txtPhoneNumber1.Text));


                // Request code 143 is the value OnRequestPermissionsResult matches on, so both
                // places must use the same number.
                if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, Manifest.Permission.CallPhone) != Permission.Granted)
                {
                    AndroidX.Core.App.ActivityCompat.RequestPermissions(this, new String[] { Manifest.Permission.CallPhone }, 143);
                }
                else
                {
                    StartActivity(phoneIntent);
                }
            };
            // Same flow as the first number. This overwrites phoneIntent, so a pending permission
            // result dials whichever number was tapped last.
            _txtPhoneNumber2.Click += delegate
            {
                phoneIntent = new Intent(Intent.ActionCall);
                phoneIntent.SetData(global::Android.Net.Uri.Parse("tel:" + _txtPhoneNumber2.Text));


                if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, Manifest.Permission.CallPhone) != Permission.Granted)
                {
                    AndroidX.Core.App.ActivityCompat.RequestPermissions(this, new String[] { Manifest.Permission.CallPhone }, 143);
                }
                else
                {
                    StartActivity(phoneIntent);
                }
            };
            _txtEmailAddress.Click += delegate
            {
                Intent email = new Intent(Intent.ActionSend);
                // The message/rfc822 type narrows the matching apps to those that handle email.
                // The address is passed as a one-element recipient array.
                email.SetType("message/rfc822");
                email.PutExtra(Intent.ExtraEmail, new String[] { _txtEmailAddress.Text });
                StartActivity(email);
            };




            
        }

        #endregion
        #region Events
        
        #endregion

        #region Overriden Methods

        /// <summary>
        /// Only request code 143 is handled, and every other code is ignored.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            if (requestCode == 143)
            {
                // Reads the permission state again instead of using grantResults.
                var status = CheckCallingOrSelfPermission(Manifest.Permission.CallPhone);
                if (status == Permission.Granted)
                {
                   
                    // Uses the intent stored by the most recent phone tap, so the call goes ahead
                    // without the user tapping again.
                    StartActivity(phoneIntent);
                }
                else
                {
                    // After a denial, a false result means the system will no longer show the
                    // prompt. The toast then sends the user to settings instead of asking again.
                    var canRequest = AndroidX.Core.App.ActivityCompat.ShouldShowRequestPermissionRationale(this, Manifest.Permission.CallPhone);
                    if (!canRequest)
                    {
                        Toast.MakeText(this, "Permission is required in order to make a phone call. Please give permissions from settings", ToastLength.Short).Show();
                    }
                    else
                    {
                        // If the prompt can still be shown, a plain denial immediately asks again
                        // with the same code.
                        if (status != Permission.Granted)
                        {
                            AndroidX.Core.App.ActivityCompat.RequestPermissions(this, new String[] { Manifest.Permission.CallPhone }, 143);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Delegates to OnBackPressed so the toolbar arrow and the hardware back button both take
        /// the BackCommand path.
        /// </summary>
        public override bool OnSupportNavigateUp()
        {
            OnBackPressed();
            return base.OnSupportNavigateUp();
        }

        /// <summary>
        /// The base implementation is not called, so leaving the screen depends entirely on
        /// BackCommand.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.BackCommand.Execute();
        }

        #endregion


        #region IOnMapReadyCallback

        public void OnMapReady(GoogleMap googleMap)
        {
            // The same fixed coordinate is used for both the marker and the camera centre.
            LatLng mapCoordinate = new LatLng(29.3438216, 48.087598);
            _mapSolvizo = googleMap;
            _mapSolvizo.MapType = GoogleMap.MapTypeNormal;
            _mapSolvizo.UiSettings.ZoomControlsEnabled = true;
            _mapSolvizo.UiSettings.CompassEnabled = true;


            MarkerOptions markerOptions = new MarkerOptions();
            markerOptions.SetPosition(mapCoordinate);
            // The marker title follows the same language choice as the rest of the page.
            markerOptions.SetTitle(!BaseViewModel.IsArabic ? "Example Hospital" : "مستشفى المثال");
            _mapSolvizo.AddMarker(markerOptions);

            // Zoom level 15 frames the surrounding streets. MoveCamera jumps to the position
            // without animating.
            var cu = CameraUpdateFactory.NewLatLngZoom(mapCoordinate, 15.0f);
           _mapSolvizo.MoveCamera(cu);
        }

        #endregion
    }
}
