/*
 * Builds the sign-up screen as an MvvmCross activity over SignUpViewModel. OnCreate inflates the
 * layout and then runs three steps in turn: GetReferences looks up the views and sets English or
 * Arabic hints, CreateUi sets up the toolbar, input types, gender radio buttons and date field,
 * and InitializeBindings binds the birth date. The order matters because the later steps use
 * fields that GetReferences fills. Gender and date of birth reach the view model through click and
 * date-set handlers, and the register, back and up actions each run a view model command.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.TextField;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Login;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.Login
{
	[Activity(Label = "")]
	public class SignUpView : BaseActivity<SignUpViewModel>, DatePickerDialog.IOnDateSetListener
	{
		TextInputLayout _lblFullName;
		TextInputLayout _lblFirstName, _lblLastName, _lblPassword, _lblConfirmPassword, _lblDateofBirth, _lblMobileNumber, _lblEmailAddress, _lblAddressLine1, _lblAddressLine2, _lblCountry, _lblCity, _lblCivilId;
		EditText _edtxtFullName, _edtxtFirstName, _edtxtMobileNumber, _edtxtEmailAddress, _edtxtAddressLine1, _edtxtAddressLine2, _edtxtCity, _edtxtCivilId, _edtxtLastName, _edtxtCountry, _edtxtPassword, _edtxtConfirmPassword, _edtxtDateOfBirth;
		TextView _txtDateofBirth, _txtLogin;
		MvxSpinner _spnGender;
		DatePickerDialog _datePickerDialog;
		Button _btnRegister;
		Toolbar _toolbar;
		TextView _toolbarTitle;
		TextView _lblGender;
		DateTime date;
		RadioButton _rbMale, _rbFemale;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.SignUpView);

			// GetReferences must run before CreateUi and InitializeBindings, which dereference the
			// view fields it assigns and would hit null otherwise.
			GetReferences();
			CreateUi();
			InitializeBindings();
		}

		void CreateUi()
		{
			// When IsArabic is set, the whole window is mirrored right-to-left; further down,
			// several text fields are right-aligned and the labels use Arabic text.
			if (BaseViewModel.IsArabic)
				this.Window.DecorView.LayoutDirection = LayoutDirection.Rtl;


			SetSupportActionBar(_toolbar);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			SupportActionBar.SetDisplayShowHomeEnabled(true);
			
			_toolbarTitle.Text = BaseViewModel.IsArabic ? "سجل" : "SIGN UP";
	
			// With focus disabled, tapping the field raises Click and opens the picker from
			// SelectDate instead of a keyboard.
			_edtxtDateOfBirth.Focusable = false;
			// Android's DatePickerDialog counts months from 0, hence Month - 1: March (3) is
			// passed as 2.
			_datePickerDialog = new DatePickerDialog(this, delegate (object sender, DatePickerDialog.DateSetEventArgs args) {
				this.ViewModel.DateofBirth = args.Date.Date;
			}, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);

			_edtxtDateOfBirth.Click += delegate { SelectDate();};

			if (BaseViewModel.IsArabic)
			{
				_edtxtFullName.Gravity = GravityFlags.Right;
				_edtxtMobileNumber.Gravity = GravityFlags.Right;
				_edtxtPassword.Gravity = GravityFlags.Right;
				_edtxtConfirmPassword.Gravity = GravityFlags.Right;
				_edtxtCountry.Gravity = GravityFlags.Right;
				_edtxtCivilId.Gravity = GravityFlags.Right;
			}
			// Email, phone and number input types choose the matching soft keyboard for each
			// field.
			_edtxtEmailAddress.InputType = global::Android.Text.InputTypes.ClassText | global::Android.Text.InputTypes.TextVariationEmailAddress;
			_edtxtMobileNumber.InputType = global::Android.Text.InputTypes.ClassPhone;
			_edtxtCivilId.InputType = global::Android.Text.InputTypes.ClassNumber;
			_rbMale.Text = BaseViewModel.IsArabic? "ذكر" : "Male";
			_rbFemale.Text = BaseViewModel.IsArabic ? "أنثى": "Female";
			// Male starts checked, but setting Checked does not raise Click, so the view model's
			// Gender is not assigned here.
			_rbMale.Checked = true;
			_rbMale.Click += _cbMale_Click;
			_rbFemale.Click += _cbFemale_Click;
			_txtLogin.Text = BaseViewModel.IsArabic? "تسجيل الدخول" : "LOGIN";
		}
		/// <summary>
		/// The toolbar's up arrow goes through OnBackPressed, so both up and back run BackCommand.
		/// </summary>
		public override bool OnSupportNavigateUp()
		{
			OnBackPressed();
			return base.OnSupportNavigateUp();
		}
		/// <summary>
		/// Base OnBackPressed is not called, so leaving the screen depends entirely on BackCommand.
		/// </summary>
		public override void OnBackPressed()
		{
			this.ViewModel.BackCommand.Execute(null);
		}
		/// <summary>
		/// Each handler sets both buttons explicitly and stores the English value, "Female" or
		/// "Male", whatever the display language.
		/// </summary>
		private void _cbFemale_Click(object sender, EventArgs e)
		{
			_rbFemale.Checked = true;
			_rbMale.Checked = false;
			this.ViewModel.Gender = "Female";
		}

		private void _cbMale_Click(object sender, EventArgs e)
		{
			_rbFemale.Checked = false;
			_rbMale.Checked = true;
			this.ViewModel.Gender = "Male";
		}


		void InitializeBindings()
		{
			var set = this.CreateBindingSet<SignUpView, SignUpViewModel>();
			// The date field shows DateofBirth through the StringFormat converter with the
			// short-date pattern "d".
			set.Bind(_edtxtDateOfBirth).To(vm => vm.DateofBirth).WithConversion("StringFormat", "d");
			set.Apply();

		}

		void GetReferences()
		{
			_rbFemale = FindViewById<RadioButton>(Resource.Id.rbFemale);
			_rbMale = FindViewById<RadioButton>(Resource.Id.rbMale);
			_toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
			_toolbarTitle = FindViewById<TextView>(Resource.Id.toolbar_title);

			_lblFullName = FindViewById<TextInputLayout>(Resource.Id.TILFullName);
			_lblFullName.Hint = BaseViewModel.IsArabic ? "الاسم الكامل *" : "Full Name *";
			_lblPassword = FindViewById<TextInputLayout>(Resource.Id.TILPassword);
			_lblPassword.Hint = BaseViewModel.IsArabic ? "كلمه السر *" : "Password *";
			_lblConfirmPassword = FindViewById<TextInputLayout>(Resource.Id.TILConfirmPassword);
			_lblConfirmPassword.Hint = BaseViewModel.IsArabic ? "تأكيد كلمة المرور *" : "Confirm Password *";
			_lblGender = FindViewById<TextView>(Resource.Id.txtGender);
			_lblGender.Text = BaseViewModel.IsArabic ? "جنس *" : "Gender *";
			_lblDateofBirth = FindViewById<TextInputLayout>(Resource.Id.TILDateOfBirth);
			_lblDateofBirth.Hint = BaseViewModel.IsArabic ? "تاريخ الولادة" : "Date of Birth";
			_lblMobileNumber = FindViewById<TextInputLayout>(Resource.Id.TILMobile);
			_lblMobileNumber.Hint = BaseViewModel.IsArabic ? "رقم الهاتف المحمول *" : "Mobile Number *";
			_lblEmailAddress = FindViewById<TextInputLayout>(Resource.Id.TILEmail);
			_lblEmailAddress.Hint = BaseViewModel.IsArabic ? "عنوان البريد الإلكتروني *" : "Email Address *";
			_lblCountry = FindViewById<TextInputLayout>(Resource.Id.TILCountry);
			_lblCountry.Hint = BaseViewModel.IsArabic ? "بلد *" : "Country *";
			_lblCivilId = FindViewById<TextInputLayout>(Resource.Id.TILCivilID);
			_lblCivilId.Hint = BaseViewModel.IsArabic ? "البطاقة المدنية *" : "Civil Id *";
			_btnRegister = FindViewById<Button>(Resource.Id.btnRegister);
			_btnRegister.Text = BaseViewModel.IsArabic ? "اشتراك" : "SIGN UP";
			// Tablets get text size 22 and other devices 16.
			_btnRegister.TextSize = Utilities.Helper.IsTabletDevice() ? 22 : 16;
			_btnRegister.SetAllCaps(false);
			_btnRegister.Click += _btnRegister_Click;

			_edtxtFullName = FindViewById<EditText>(Resource.Id.etFullName);
			_txtLogin = FindViewById<TextView>(Resource.Id.txtLogin);
			_edtxtMobileNumber = FindViewById<EditText>(Resource.Id.etMobile);
			_edtxtEmailAddress = FindViewById<EditText>(Resource.Id.etEmail);
			_edtxtCountry = FindViewById<EditText>(Resource.Id.etCountry);
			_edtxtPassword = FindViewById<EditText>(Resource.Id.etPassword);
			_edtxtConfirmPassword = FindViewById<EditText>(Resource.Id.etConfirmPassword);
			_edtxtDateOfBirth = FindViewById<EditText>(Resource.Id.etDateOfBirth);
			_edtxtCivilId = FindViewById<EditText>(Resource.Id.etCivilId);

		}
		void _btnRegister_Click(object sender, EventArgs e)
		{
			ViewModel.SignUpCommand.Execute(null);
		}
		void SelectDate()
		{
			// The picker opens on the stored birth date if there is one, otherwise on today. The
			// month is shifted to zero-based, so a stored 15 July opens with month 6.
			var year = this.ViewModel.DateofBirth?.Date.Year ?? DateTime.Now.Date.Year;
			var month = (this.ViewModel.DateofBirth?.Date.Month ?? DateTime.Now.Date.Month) - 1;
			var day = this.ViewModel.DateofBirth?.Date.Day ?? DateTime.Now.Date.Day;
			// Passing this activity as the listener routes the chosen date to OnDateSet.
			DatePickerDialog datePicker = new DatePickerDialog(this, this, year, month, day);
			datePicker.Show();
		}
		/// <summary>
		/// The month arrives zero-based, so year 2000, month 6, day 15 becomes 15 July 2000. That
		/// date is stored on the view model and also written into the field with the same "d"
		/// pattern.
		/// </summary>
		public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
		{
			date = new DateTime(year, month + 1, dayOfMonth);
			this.ViewModel.DateofBirth = date;
			_edtxtDateOfBirth.Text = date.ToString("d");
		}
	}
}
