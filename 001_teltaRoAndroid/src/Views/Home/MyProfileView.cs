/*
 * Runs an Android profile screen bound to MyProfileViewModel. It looks up its views, labels them
 * in English or Arabic (using a right-to-left layout for Arabic), and links the gender radio
 * buttons and the date-of-birth picker to the view model. User input goes straight into the view
 * model's Gender and DateofBirth properties. Changes to CivilId and Gender flow back to the screen
 * through a weak property-changed subscription. Data is loaded by LoadCommand on the first
 * OnResume, while submit and back are handed to the view model's commands.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Google.Android.Material.TextField;
using Microsoft.AppCenter.Crashes;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.WeakSubscription;
using teltaRo.Android.Utilities;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Home;
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace teltaRo.Android.Views.Home
{
    [Activity(Label = "")]
    public class MyProfileView : BaseActivity<MyProfileViewModel>, DatePickerDialog.IOnDateSetListener
    {
        TextInputLayout _lblFullName, _lblFirstName, _lblLastName, _lblDateofBirth, _lblMobileNumber, _lblEmailAddress, _lblAddressLine1
            , _lblAddressLine2, _lblCountry, _lblCity ,_lblCivilId;
        EditText _edtxtFullName, _edtxtFirstName, _edtxtMobileNumber, _edtxtEmailAddress, _edtxtAddressLine1
            , _edtxtAddressLine2, _edtxtCity, _edtxtLastName, _edtxtCountry, _edtxtDateOfBirth, _edtxtCivilId;
        TextView _txtDateofBirth;
        MvxSpinner _spnGender;
        DatePickerDialog _datePickerDialog;
        Button _btnSubmit;
        AndroidX.AppCompat.Widget.Toolbar _toolbar;
        TextView _toolbarTitle;
        TextView _lblGender;
        DateTime date;
        RadioButton _rbMale, _rbFemale;
        /// <summary>
        /// Holds the weak subscription made in OnCreate; the subscription only lasts while this
        /// token stays referenced, so the field must outlive OnCreate.
        /// </summary>
        MvxNotifyPropertyChangedEventSubscription _token;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.MyProfileView);
            if (BaseViewModel.IsArabic)
            {
                Window.DecorView.LayoutDirection = global::Android.Views.LayoutDirection.Rtl;
            }
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                Window.SetStatusBarColor(global::Android.Graphics.Color.Transparent);
                // LightStatusBar is cast to StatusBarVisibility so it can be assigned to
                // SystemUiVisibility, asking for dark status-bar icons over the transparent bar.
                StatusBarVisibility statusBarVisibility = (StatusBarVisibility)SystemUiFlags.LightStatusBar;
                Window.DecorView.SystemUiVisibility = statusBarVisibility;
            }
            // GetReferences must run first because CreateUi and InitializeBindings dereference the
            // view fields it fills.
            GetReferences();
            CreateUi();
            InitializeBindings();
            _token = ViewModel.WeakSubscribe(ViewModelPropertyChanged);
        }
        protected override void OnResume()
        {
            base.OnResume();
            // initialLoading makes LoadCommand run only on the first resume, so returning to this
            // screen does not reload the profile.
            if (initialLoading)
            {
                ViewModel.LoadCommand.Execute(null);
                initialLoading = false;
            }
        }


        void CreateUi()
        {
            if (BaseViewModel.IsArabic)
            {
                Window.DecorView.LayoutDirection = global::Android.Views.LayoutDirection.Rtl;
            }
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            _toolbarTitle.Text = !BaseViewModel.IsArabic ? "Profile" : "سجل";

            // Not focusable, so tapping the field does not open the keyboard and the Click handler
            // below shows the date picker instead.
            _edtxtDateOfBirth.Focusable = false;

            _datePickerDialog = new DatePickerDialog(this, delegate (object sender, DatePickerDialog.DateSetEventArgs args)
            {
                ViewModel.DateofBirth = args.Date.Date;

            }, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);


            _edtxtDateOfBirth.Click += delegate (object sender, EventArgs args)
            {
                SelectDate();
            };

            if (BaseViewModel.IsArabic)
            {
                // In Arabic the input layouts are mirrored and the text aligns to the view start,
                // which is the right-hand edge in right-to-left mode.
                _lblFullName.LayoutDirection = _lblDateofBirth.LayoutDirection = _lblMobileNumber.LayoutDirection = _lblEmailAddress.LayoutDirection 
                    = _lblCountry.LayoutDirection = _lblCivilId.LayoutDirection = global::Android.Views.LayoutDirection.Rtl;

                _edtxtFullName.TextAlignment= _edtxtEmailAddress.TextAlignment=  _edtxtMobileNumber.TextAlignment  
                    = _edtxtCountry.TextAlignment = _edtxtCivilId.TextAlignment = global::Android.Views.TextAlignment.ViewStart;
            }


            // ClassNumber brings up a numeric keyboard for the civil id.
            _edtxtCivilId.InputType = InputTypes.ClassNumber;
            // Email and mobile number are shown read-only.
            _edtxtEmailAddress.Enabled = false;
            _edtxtMobileNumber.Enabled = false;
            _rbMale.Text = !BaseViewModel.IsArabic ? "Male" : "ذكر";
            _rbFemale.Text = !BaseViewModel.IsArabic ? "Female" : "أنثى";
            // Male is the default until the view model reports a Gender through
            // ViewModelPropertyChanged.
            _rbMale.Checked = true;

            // Radio clicks are handled by hand, setting both buttons and writing Gender directly
            // to the view model.
            _rbMale.Click += _cbMale_Click;
            _rbFemale.Click += _cbFemale_Click;

        }
        /// <summary>
        /// Up navigation goes through OnBackPressed, so it runs BackCommand; the base call only
        /// supplies the return value.
        /// </summary>
        public override bool OnSupportNavigateUp()
        {
            OnBackPressed();
            return base.OnSupportNavigateUp();
        }
        /// <summary>
        /// The base method is not called, so the activity does not finish by itself and leaves
        /// navigation to BackCommand.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.BackCommand.Execute(null);
        }
        private void _cbFemale_Click(object sender, EventArgs e)
        {
            _rbFemale.Checked = true;
            _rbMale.Checked = false;
            // This literal must match the "Female" comparison in ViewModelPropertyChanged, or the
            // buttons would show the wrong state after a round trip.
            ViewModel.Gender = "Female";
        }

        private void _cbMale_Click(object sender, EventArgs e)
        {
            _rbFemale.Checked = false;
            _rbMale.Checked = true;
            ViewModel.Gender = "Male";
        }

        void InitializeBindings()
        {
            var set = this.CreateBindingSet<MyProfileView, MyProfileViewModel>();

            // StringFormat "d" displays DateofBirth in the current culture's short date pattern.
            set.Bind(_edtxtDateOfBirth).To(vm => vm.DateofBirth).WithConversion("StringFormat", "d");
            set.Apply();
        }
        private void GetReferences()
        {
            _rbFemale = FindViewById<RadioButton>(Resource.Id.rbFemale);
            _rbMale = FindViewById<RadioButton>(Resource.Id.rbMale);
            _toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbar_title);
            _lblFullName = FindViewById<TextInputLayout>(Resource.Id.lblFullName);
            _lblFullName.Hint = !BaseViewModel.IsArabic ? "Full Name *" : "الاسم الكامل *";
            _lblGender = FindViewById<TextView>(Resource.Id.lblGender);
            _lblGender.Text = !BaseViewModel.IsArabic ? "Gender *" : "جنس *";
            _lblDateofBirth = FindViewById<TextInputLayout>(Resource.Id.lblDateofBirth);
            _lblDateofBirth.Hint = !BaseViewModel.IsArabic ? "Date of Birth" : "تاريخ الولادة";
            _lblMobileNumber = FindViewById<TextInputLayout>(Resource.Id.lblMobileNumber);
            _lblMobileNumber.Hint = !BaseViewModel.IsArabic ? "Mobile Number *" : "رقم الهاتف المحمول *";
            _lblEmailAddress = FindViewById<TextInputLayout>(Resource.Id.lblEmailAddress);
            _lblEmailAddress.Hint = !BaseViewModel.IsArabic ? "Email Address *" : "عنوان البريد الإلكتروني *";
           _lblCountry = FindViewById<TextInputLayout>(Resource.Id.lblCountry);
            _lblCountry.Hint = !BaseViewModel.IsArabic ? "Country *" : "بلد *";

            _lblCivilId = FindViewById<TextInputLayout>(Resource.Id.lblCivilId);
            _lblCivilId.Hint = !BaseViewModel.IsArabic ? "Civil Id *" : "الرقم المدني *";

            _btnSubmit = FindViewById<Button>(Resource.Id.btnSubmit);
            _btnSubmit.Text = !BaseViewModel.IsArabic ? "Submit" : "اشتراك";
            // The button text is 22 on tablets and 16 otherwise.
            _btnSubmit.TextSize = Helper.IsTabletDevice() ? 22 : 16;
            _btnSubmit.SetAllCaps(false);
            _btnSubmit.Click += _btnRegister_Click;
            _edtxtFullName = FindViewById<EditText>(Resource.Id.edtxtFullName);
            _edtxtMobileNumber = FindViewById<EditText>(Resource.Id.edtxtMobileNumber);
            _edtxtEmailAddress = FindViewById<EditText>(Resource.Id.edtxtEmailAddress);
             _edtxtCountry = FindViewById<EditText>(Resource.Id.edtxtCountry);
            _edtxtDateOfBirth = FindViewById<EditText>(Resource.Id.edtxtDateOfBirth);
            _edtxtCivilId = FindViewById<EditText>(Resource.Id.edtxtCivilId);
        }


        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Once CivilId has a non-empty value the field is disabled, and nothing here enables
            // it again.
            if (e.PropertyName == nameof(ViewModel.CivilId))
            {
                if (!string.IsNullOrEmpty(ViewModel.CivilId))
                {
                    _edtxtCivilId.Enabled = false;
                } 
            }
            // Any Gender other than "Female", including null, ends up with Male checked.
            if (e.PropertyName == nameof(ViewModel.Gender))
            {
                _rbFemale.Checked = ViewModel.Gender == "Female";
                _rbMale.Checked = !_rbFemale.Checked;
            }


        }
        void _btnRegister_Click(object sender, EventArgs e)
        {
            ViewModel.SubmitCommand.Execute(null);
        }


        void SelectDate()
        {
            // With no date of birth the picker opens on today. Android's picker counts months from
            // zero, so March (3) is passed as 2.
            DateTime date = ViewModel.DateofBirth ?? DateTime.Now.Date;
            DatePickerDialog datePickerDialog = new DatePickerDialog(this, this, date.Year,
                    date.Month - 1, date.Day);
            datePickerDialog.Show();
        }

        /// <summary>
        /// Called by the dialog created in SelectDate. The month is zero-based, so month 2 becomes
        /// March in the new DateTime.
        /// </summary>
        public void OnDateSet(global::Android.Widget.DatePicker view, int year, int month, int dayOfMonth)
        {
            date = new DateTime(year, month + 1, dayOfMonth);
            ViewModel.DateofBirth = date;


            // The text is also set here directly, using the same "d" short date format as the
            // binding.
            _edtxtDateOfBirth.Text = date.ToString("d");
        }
   
    }
}
