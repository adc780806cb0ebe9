/*
 * Shows a fixed clinic screen with two tabs. The address tab gets its texts, phone numbers, e-mail
 * and working hours in code, in Arabic or English. The clinic details tab is filled from the view
 * model's current heading. OnCreate wires the views, builds the static UI and then subscribes to
 * view model changes; OnResume runs the load command once, and the CurrentHeading change that
 * follows triggers BuildContent. A phone tap stores a call intent in a shared field, then either
 * dials at once or asks for the call permission, and OnRequestPermissionsResult dials the stored
 * intent later.
 */
using System;

using Android.OS;

using AndroidX.AppCompat.Widget;

using Android.App;

using AndroidX.AppCompat.App;
using Android.Widget;
using teltaRo.Core.ViewModels.Home;
using MvvmCross.Platforms.Android.Views;
using Android.Content;
using Android.Runtime;
using System.Linq;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;

using Android.Gms.Maps;
using Android.Gms.Maps.Model;                  // Used to create map coordinates.
using System.ComponentModel;
using Java.Lang;
using Android.Content.PM;
using AndroidX.Core.Content;
using AndroidX.Core.App;
using Android.Views;
using MvvmCross.WeakSubscription;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.Home
{
    /// <summary>
    /// Implements IOnMapReadyCallback so the map fragment can hand over its GoogleMap
    /// asynchronously. The type argument makes ViewModel a ClinicsViewModel.
    /// </summary>
    [Activity(Label = "")]
    public class ClinicsView : BaseActivity<ClinicsViewModel> , IOnMapReadyCallback
    {
        private Toolbar _toolbar;
        private TextView _toolbarTitle;
        /// <summary>
        /// Holds the call intent built by the most recent phone tap. OnRequestPermissionsResult
        /// starts whatever is stored here, so if both numbers are tapped before the permission is
        /// granted, the second number is the one dialled.
        /// </summary>
        Intent phoneIntent;
        private LinearLayout _llAddress;
        private LinearLayout _llClinicsContents;
        private LinearLayout _llClinicsScrollContents;
        private LinearLayout _llAddressHeading;
        private LinearLayout _llPhoneHeading;
        private LinearLayout _llEmailHeading;
        private LinearLayout _llWorkingHoursHeading;
        private TextView _txtAddressHeading;
        private TextView _txtAddress;
        private TextView _txtPhoneHeading;
        private TextView _txtPhoneNumber1;
        private TextView _txtPhoneNumber2;
        private TextView _txtEmailHeading;
        private TextView _txtEmailAddress;
        private TextView _txtWorkingHoursHeading;
        private TextView _txtWorkingHours;
        private ImageView _imgAddress;
        private ImageView _imgPhone;
        private ImageView _imgEmail;
        private ImageView _imgWorkingHours;
        /// <summary>
        /// Assigned only in OnMapReady, so it stays null until the map fragment has finished
        /// loading.
        /// </summary>
        GoogleMap _mapSolvizoClinics;
        private LinearLayout _llTabAddress;
        private LinearLayout _llTabClinics;
        private TextView _txtTabAddress;
        private TextView _txtTabClinics;
        /// <summary>
        /// Guards OnResume so the load command runs on the first resume only, not each time the
        /// activity returns to the foreground.
        /// </summary>
        private bool _isFirstLoad = true;
        /// <summary>
        /// Kept in a field so the weak property-changed subscription stays referenced for the
        /// activity's lifetime.
        /// </summary>
        private MvvmCross.WeakSubscription.MvxNotifyPropertyChangedEventSubscription _token;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ClinicsView);

            // GetReferences must run after SetContentView, because it looks views up in that
            // layout. It must also run before CreateUi, which uses the fields it fills.
            GetReferences();
            CreateUi();

            // Subscribing here, before OnResume runs the load command, lets the CurrentHeading
            // change raised by loading reach ViewModelPropertyChanged.
            _token = ViewModel.WeakSubscribe(ViewModelPropertyChanged);

        }
        private void GetReferences()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbar_title);
            _llAddress = FindViewById<LinearLayout>(Resource.Id.ll_address);
            _llClinicsContents = FindViewById<LinearLayout>(Resource.Id.ll_clinics_contents);
            _llClinicsScrollContents = FindViewById<LinearLayout>(Resource.Id.ll_clinics_scroll_contents);
            _llAddressHeading = FindViewById<LinearLayout>(Resource.Id.ll_address_heading);
            _llPhoneHeading = FindViewById<LinearLayout>(Resource.Id.ll_phone_heading);
            _llEmailHeading = FindViewById<LinearLayout>(Resource.Id.ll_email_heading);
            _llWorkingHoursHeading = FindViewById<LinearLayout>(Resource.Id.ll_working_hours_heading);
            _txtAddressHeading = FindViewById<TextView>(Resource.Id.txt_address_heading);
            _txtAddress = FindViewById<TextView>(Resource.Id.txt_address);
            _txtPhoneHeading = FindViewById<TextView>(Resource.Id.txt_phone_header);
            _txtPhoneNumber1 = FindViewById<TextView>(Resource.Id.txt_phone_number1);
            _txtPhoneNumber2 = FindViewById<TextView>(Resource.Id.txt_phone_number2);
            _txtEmailHeading = FindViewById<TextView>(Resource.Id.txt_email_heading);
            _txtEmailAddress = FindViewById<TextView>(Resource.Id.txt_email_address);
            _txtWorkingHoursHeading = FindViewById<TextView>(Resource.Id.txt_working_hours_heading);
            _txtWorkingHours = FindViewById<TextView>(Resource.Id.txt_working_hours);
            _imgPhone = FindViewById<ImageView>(Resource.Id.img_phone);
            _imgEmail = FindViewById<ImageView>(Resource.Id.img_email);
            _llTabAddress = FindViewById<LinearLayout>(Resource.Id.ll_tab_Address);
            _llTabClinics = FindViewById<LinearLayout>(Resource.Id.ll_tab_Clinics);
            _txtTabAddress = FindViewById<TextView>(Resource.Id.txt_tab_Address);
            _txtTabClinics = FindViewById<TextView>(Resource.Id.txt_tab_Clinics);

            // Looks the map up through the framework FragmentManager, so the layout element must
            // be a MapFragment. GetMapAsync calls OnMapReady on this activity once the map is
            // available.
            MapFragment mapFragment = (MapFragment)FragmentManager.FindFragmentById(Resource.Id.solvizoMang);
                mapFragment.GetMapAsync(this);
        }
        private void CreateUi()
        {
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            // The title, tab labels and address are set in code rather than taken from TextSource,
            // with IsArabic choosing the language. The headings further down come from TextSource.
            _toolbarTitle.Text = BaseViewModel.IsArabic ? "عيادات المستشفى (المنقف)" : "Solvizo Clinics Mangaf";
            // Flips the whole window to right-to-left for Arabic, which mirrors both tabs and the
            // map panel.
            if (BaseViewModel.IsArabic)
                Window.DecorView.LayoutDirection = global::Android.Views.LayoutDirection.Rtl;
            // The address panel is shown by default. The two tab click handlers below swap panel
            // visibility and swap the highlight colour between the tab labels.
            _llAddress.Visibility = global::Android.Views.ViewStates.Visible;
            _llClinicsContents.Visibility = global::Android.Views.ViewStates.Gone;

            _llTabAddress.Click += delegate
            {
                _llAddress.Visibility = global::Android.Views.ViewStates.Visible;
                _llClinicsContents.Visibility = global::Android.Views.ViewStates.Gone;
                _txtTabAddress.SetTextColor(Resources.GetColor(Resource.Color.colorSideMenu));
                _txtTabClinics.SetTextColor(Resources.GetColor(Resource.Color.colorDarkGrey));
            };
            _llTabClinics.Click += delegate
            {
                _llAddress.Visibility = global::Android.Views.ViewStates.Gone;
                _llClinicsContents.Visibility = global::Android.Views.ViewStates.Visible;
                _txtTabAddress.SetTextColor(Resources.GetColor(Resource.Color.colorDarkGrey));
                _txtTabClinics.SetTextColor(Resources.GetColor(Resource.Color.colorSideMenu));
            };
            _txtTabAddress.Text = BaseViewModel.IsArabic ? "العنوان" : "Address";
            _txtTabClinics.Text = BaseViewModel.IsArabic ? "تفاصيل العيادة" : "Clinic Details";
            _txtAddressHeading.Text = ViewModel.TextSource.GetText("msgAddress");
            _txtAddress.Text = BaseViewModel.IsArabic ? " المنقف، شارع المثال، قطعة 1، شارع 1، مبنى 1" :
            "Mangaf, Example Street, Block 1, Street 1, Building 1";
            _txtPhoneHeading.Text = ViewModel.TextSource.GetText("msgContactHeading");
            // Held in locals so the click closures below can capture them when building the tel:
            // URI.
            string no1 = "+965 20000001";
            string no2 = "+965 20000002";
            _txtPhoneNumber1.Text = "+965 20000001";
            _txtPhoneNumber2.Text = "+965 20000002";
            _txtEmailHeading.Text = ViewModel.TextSource.GetText("msgEmailHeading");
            _txtEmailAddress.Text = BaseViewModel.IsArabic? "info@clinic.example ": "info@clinic.example";
            _txtWorkingHoursHeading.Text = ViewModel.TextSource.GetText("msgWorkingHours");
            // CRLF pairs split the days, the clinic groups and the time ranges onto separate
            // lines, with blank lines between groups.
            _txtWorkingHours.Text = BaseViewModel.IsArabic ? "من السبت إلى الخميس\r\n\r\nعيادة الطب العام:\r\n8:00 صباحا - 12:00 منتصف الليل\r\n\r\nجميع التخصصات الأخرى:\r\n\r\n9:00 صباحاً – 1:00 ظهراً \r\n5:00 مساءاً – 9:00 مساءاً" :
                "Saturday to Thursday\r\n\r\nGeneral Medicine Clinic:\r\n8:00 AM – 12:00 Midnight\r\n\r\nAll Other Specialities:\r\n\r\nMorning: 9:00 AM – 1:00 PM\r\nEvening: 5:00 PM – 9:00 PM";
            _imgEmail.SetImageResource(Resource.Drawable.ic_email);
            _imgPhone.SetImageResource(Resource.Drawable.ic_phone);
            // In Arabic the numbers keep locale layout direction but are aligned right, so they
            // line up with the RTL layout.
            if (BaseViewModel.IsArabic)
            {
                _txtPhoneNumber1.LayoutDirection = global::Android.Views.LayoutDirection.Locale;
                _txtPhoneNumber1.Gravity = global::Android.Views.GravityFlags.Right;
                _txtPhoneNumber2.LayoutDirection = global::Android.Views.LayoutDirection.Locale;
                _txtPhoneNumber2.Gravity = global::Android.Views.GravityFlags.Right;
            }
            // ActionCall dials directly and needs the call permission. Without it, the request
            // uses code 143, which OnRequestPermissionsResult matches in order to resume the call
            // with the intent stored in phoneIntent.
            _txtPhoneNumber1.Click += delegate (object s, EventArgs e) {

                phoneIntent = new Intent(Intent.ActionCall);

                phoneIntent.SetData(global::Android.Net.Uri.Parse("tel:" + no1));

                if (ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.CallPhone) != global::Android.Content.PM.Permission.Granted)
                {
                    ActivityCompat.RequestPermissions(this, new string[] { global::Android.Manifest.Permission.CallPhone }, 143);
                }
                else
                    StartActivity(phoneIntent);
            };
            // Same flow as the first number, dialling the second one.
            _txtPhoneNumber2.Click += delegate (object s, EventArgs e)
            {
                phoneIntent = new Intent(Intent.ActionCall);

                phoneIntent.SetData(global::Android.Net.Uri.Parse("tel:" + no2));

                if (ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.CallPhone) != global::Android.Content.PM.Permission.Granted)
                {
                    ActivityCompat.RequestPermissions(this, new string[] { global::Android.Manifest.Permission.CallPhone }, 143);
                    return;
                }
                else
                    StartActivity(phoneIntent);
            };

            // The message/rfc822 type limits matching apps to mail clients. The recipient is read
            // from the e-mail text view at the moment of the tap.
            _txtEmailAddress.Click += delegate (object s, EventArgs e)
            {
                Intent emailIntent = new Intent(Intent.ActionSend);
                emailIntent.SetType("message/rfc822");

                emailIntent.PutExtra(Intent.ExtraEmail, new string[] {
            _txtEmailAddress.Text});

                StartActivity(emailIntent);
            };
            if (BaseViewModel.IsArabic)
            {
                _txtEmailAddress.TextDirection = global::Android.Views.TextDirection.Rtl;
            }

        }
        /// <summary>
        /// Sends the toolbar up arrow through OnBackPressed, so both ways out go through the view
        /// model's BackCommand.
        /// </summary>
        public override bool OnSupportNavigateUp()
        {
            OnBackPressed();
            return base.OnSupportNavigateUp();
        }
        /// <summary>
        /// Does not call base, so leaving the screen is left to BackCommand.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.BackCommand.Execute(null);
        }

        /// <summary>
        /// Inflates a menu whose home item is handled in OnOptionsItemSelected.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_only_home, menu);
            return base.OnCreateOptionsMenu(menu);
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            // The home item runs NavigateCommand. Every item, including this one, then falls
            // through to base handling.
            if (id == Resource.Id.action_home)
            {
                ViewModel.NavigateCommand.Execute();
            }
            return base.OnOptionsItemSelected(item);
        }

        public void OnMapReady(GoogleMap googleMap)
        {
            // One fixed point serves as both the marker position and the camera target. The camera
            // opens at zoom level 15, with zoom controls and compass shown.
            LatLng location = new LatLng(29.3438216, 48.087598);
            _mapSolvizoClinics = googleMap;
            _mapSolvizoClinics.MapType = GoogleMap.MapTypeNormal;
            _mapSolvizoClinics.UiSettings.ZoomControlsEnabled = true;
            _mapSolvizoClinics.UiSettings.CompassEnabled = true;
            MarkerOptions marker = new MarkerOptions();
            marker.SetPosition(location);
            marker.SetTitle(BaseViewModel.IsArabic ? "المستشفى الجديد" : "New Solvizo Hospital");
            _mapSolvizoClinics.AddMarker(marker);
            CameraUpdate cameraUpdate = CameraUpdateFactory.NewLatLngZoom(location, 15);
            _mapSolvizoClinics.MoveCamera(cameraUpdate);


        }
        protected override void OnResume()
        {
            base.OnResume();

            // Content is loaded once per activity instance. Resuming after a pause keeps the views
            // already built.
            if (_isFirstLoad)
            {
                ViewModel.LoadCommand.Execute();
                _isFirstLoad = false;
            }
        }

        /// <summary>
        /// Only CurrentHeading changes are acted on; all other property notifications are ignored.
        /// </summary>
        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ViewModel.CurrentHeading))
                BuildContent();
        }

        /// <summary>
        /// Appends one view per ContentDto of the current heading to the clinic details scroll
        /// area. Existing children are not removed first, so each CurrentHeading notification adds
        /// another set.
        /// </summary>
        private void BuildContent()
        {
            foreach (ContentDto contentDto in ViewModel.CurrentHeading.Contents)
            {
                _llClinicsScrollContents.AddView(ViewHelper.CreateContent(this, contentDto));
            }
        }
        /// <summary>
        /// Re-checks the permission with CheckCallingOrSelfPermission instead of reading
        /// grantResults.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] global::Android.Content.PM.Permission[] grantResults)
        {
            if (requestCode == 143)
            {
                var permission = CheckCallingOrSelfPermission(global::Android.Manifest.Permission.CallPhone);
                // Granted: places the call stored by the last phone tap.
                if (permission == global::Android.Content.PM.Permission.Granted)
                {
                    StartActivity(phoneIntent);
                }
                else if (!ActivityCompat.ShouldShowRequestPermissionRationale(this, global::Android.Manifest.Permission.CallPhone))
                {
                    Toast.MakeText(this, "Permission is required in order to make a phone call. Please give permissions from settings", ToastLength.Short).Show();
                }
                else if (permission != global::Android.Content.PM.Permission.Granted)
                {
                    ActivityCompat.RequestPermissions(this, new string[] { global::Android.Manifest.Permission.CallPhone }, 143);

                }
            }
        }
    }
}
