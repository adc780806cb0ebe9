/*
 * Shows a form for booking a PCR test and passes the user's choices to PCRTestViewModel. OnCreate
 * loads the layout and mirrors it for Arabic. It then fills the widget fields in FindView before
 * CreateUi configures them, so that order must hold. CreateUi sets Arabic or English labels and
 * sizes text for tablets. It also wires the two date pickers, the gender and payment radio buttons
 * and the submit button. Dates, gender and payment type are written into the view model, which
 * loads time slots through UpdateSlotsCommand and books through SubmitCommand, while back and up
 * navigation both go through BackCommand.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.Content;
using Android.Hardware;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using Google.Android.Material.TextField;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.WeakSubscription;
using Syncfusion.SfBusyIndicator.Android;
using teltaRo.Android.Utilities;
using teltaRo.Android.Views.Common;
using teltaRo.Android.Views.PCR;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.PCR;
using Plugin.Media;
using Plugin.Media.Abstractions;

namespace teltaRo.Android.Views.PCR
{
    /// <summary>
    /// The activity label is empty; the visible title is the toolbar text set in CreateUi.
    /// </summary>
    [Activity(Label = "")]
    public class PCRTestView : BaseActivity<PCRTestViewModel>
    {
        AndroidX.AppCompat.Widget.Toolbar _toolbar;
        TextView _toolbarTitle;
        private TextView txtPersonalDetails;
        private TextInputLayout txtSelectDate;
        private TextView txtTakePhoto;
        private TextInputLayout txtPcrType;
        private TextView txtPaymentType;
        private TextView txtUploadPhoto;
        private TextView txtNote;
        private TextView txtPurposeNote;
        private TextInputLayout txtPcrPupose;
        private TextInputLayout txtname;
        private TextView txtUploadDoc;
        private TextInputLayout txtDateOfBirth;
        private Google.Android.Material.TextField.TextInputLayout txtApptType;
        private TextInputLayout txtActualAddress;
        private TextInputLayout txtCivilNumber;
        private TextInputLayout txtmobilenumber;
        private TextView txtDepartment;
        private TextView _txtIdDocumentName;
        private TextView txtpatientdetails;
        private TextView txttitle;
        private TextView txtDob;
        private TextView txtgender;
        private TextView txtCivilIdNumber;
        private TextView txtemailaddress;
        private TextView txtprefferd;
        private TextView txtinsurancecompanyname;
        private TextView txtinsurancemembershipno;
        private EditText edtxtSelectDate;
        private EditText edtxtAddress;
        private EditText edtxtname;
        private EditText edtxtDob;
        private EditText edtxtCivilIdNumber;
        private EditText edTxtTime;
        private TextInputLayout txtPCRPurpose;
        private RadioButton _rbKNet;
        private RadioButton _rbCreditCard;
        private DatePickerDialog _datePickerDialog;
        private DatePickerDialog _dobDatePickerDialog;
        public DatePicker dp;
        private Button btnsubmitform;
        private MvxSpinner spnPcrType;
        private MvxSpinner spnappointmenttime;
        private RadioButton _rbMale;
        private RadioButton _rbFemale;
        private TextInputEditText edtxtmobilenumber;
        /// <summary>
        /// Stays true until the first OnResume has asked for time slots, so later resumes skip that
        /// request.
        /// </summary>
        private bool _isFirstLoad = true;
        /// <summary>
        /// Keeps the weak property-changed subscription alive, because an MvvmCross weak
        /// subscription stops delivering events once its token is garbage collected.
        /// </summary>
        private MvvmCross.WeakSubscription.MvxNotifyPropertyChangedEventSubscription _token;


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.View_PCRTest);

            // Setting the direction on the decor view mirrors the whole window, toolbar included,
            // when Arabic is active.
            if (BaseViewModel.IsArabic)
            {
                Window.DecorView.LayoutDirection = global::Android.Views.LayoutDirection.Rtl;
            }

            // FindView must run before CreateUi, which reads every field it fills; reversed,
            // CreateUi would work on null references.
            FindView();

            CreateUi();


            _token = ViewModel.WeakSubscribe(ViewModelPropertyChanged);

        }

        protected override void OnResume()
        {
            base.OnResume();

            // Slots load once here for the date already held in ViewModel.AppointmentDate. Later
            // date changes reload them from the appointment date picker handler instead.
            if (_isFirstLoad)
            {
                ViewModel.UpdateSlotsCommand.Execute();
                _isFirstLoad = false;
            }


        }

        private void CreateUi()
        {
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            // Every label below picks its Arabic or English text from the same flag, and the
            // tablet check only changes text sizes.
            _toolbarTitle.Text = BaseViewModel.IsArabic ? "اختبار PCR" : "PCR Test";

            txtPersonalDetails.Text = BaseViewModel.IsArabic ? "تفاصيل شخصية" : "Personal Details";
            txtPersonalDetails.TextSize = Helper.IsTabletDevice() ? 22 : 18;

            txtPcrType.Hint = BaseViewModel.IsArabic ? "نوع اختبار PCR" : "PCR Test Type";
            txtSelectDate.Hint = BaseViewModel.IsArabic ? "التاريخ" : "Date";
            txtApptType.Hint = BaseViewModel.IsArabic ? "الفترة الزمنية*" : "Time slot*";

            txtActualAddress.Hint = BaseViewModel.IsArabic ? "العناون الحالي" : "Your Address";
            txtname.Hint = BaseViewModel.IsArabic ? "الأسم (وفقا للبطاقة المدنية )" : "Name (As per Civil Id)";
            txtDateOfBirth.Hint = BaseViewModel.IsArabic ? "تاريخ الميلاد" : "Date of Birth";
            txtgender.Text = BaseViewModel.IsArabic ? "الجنس" : "Gender*";
            txtgender.TextSize = Helper.IsTabletDevice() ? 20 : 14;

            txtPaymentType.Text = BaseViewModel.IsArabic ? "خيارات الدفع" : "Payment Options";
            txtPcrPupose.Hint = BaseViewModel.IsArabic ? "الغرض من التحليل" : "Purpose of PCR Test";
            txtCivilNumber.Hint = BaseViewModel.IsArabic ? "رقم الهوية المدنية" : "Civil Id Number";


            txtmobilenumber.Hint = BaseViewModel.IsArabic ? "رقم الهاتف" : "Mobile No.";


            // One chained assignment gives all nine input layouts the same direction: Rtl for
            // Arabic, Ltr otherwise.
            txtmobilenumber.LayoutDirection =

            txtActualAddress.LayoutDirection =
           
            txtCivilNumber.LayoutDirection =
            
            txtApptType.LayoutDirection =
         
            txtDateOfBirth.LayoutDirection =
       
            txtname.LayoutDirection =
            
            txtPcrPupose.LayoutDirection =
       
            txtPcrType.LayoutDirection =
            
            txtSelectDate.LayoutDirection = BaseViewModel.IsArabic ? LayoutDirection.Rtl : LayoutDirection.Ltr;

            txtNote.Text = BaseViewModel.IsArabic ? "* يرجى ملاحظة أن جميع الأوقات بتوقيت الكويت" : "* Please note that all the timings are in Kuwait time";
            txtNote.TextSize = Helper.IsTabletDevice() ? 18 : 14;
            txtPurposeNote.Text = BaseViewModel.IsArabic ? "* جواز السفر إلزامي للسفر" : "* For travel, Passport is mandatory";
            txtPurposeNote.TextSize = Helper.IsTabletDevice() ? 18 : 14;
            // ViewStart follows the layout direction, so typed text starts at the right in Arabic
            // and at the left in English.
            edtxtAddress.TextAlignment = global::Android.Views.TextAlignment.ViewStart;
            edtxtname.TextAlignment = global::Android.Views.TextAlignment.ViewStart;
            edtxtCivilIdNumber.TextAlignment = global::Android.Views.TextAlignment.ViewStart;
            edtxtmobilenumber.TextAlignment = global::Android.Views.TextAlignment.ViewStart;

            btnsubmitform.Text = BaseViewModel.IsArabic ? "احجز اختبار PCR" : "BOOK PCR TEST";
            btnsubmitform.TextSize = Helper.IsTabletDevice() ? 20 : 16;
            btnsubmitform.Click += Btnsubmitform_Click;

            // Both date fields start from the view model's values as two-digit day, two-digit
            // month and four-digit year separated by slashes.
            edtxtSelectDate.Text = ViewModel.AppointmentDate.ToString("dd/MM/yyyy");
            edtxtDob.Text = ViewModel.DOB.ToString("dd/MM/yyyy");


            // The dialog opens on today; Android date pickers count months from zero, hence Month
            // - 1. A day before today shows an alert and leaves the field and view model
            // unchanged. Any other day updates the text and AppointmentDate, then reloads slots
            // for that day.
            _datePickerDialog = new DatePickerDialog(this, new EventHandler<DatePickerDialog.DateSetEventArgs>((object sender, DatePickerDialog.DateSetEventArgs args) =>
            {

                string date = args.Date.ToString("dd/MM/yyyy");

                // args.Date has no time of day, so comparing against today's date at midnight
                // accepts today and rejects yesterday.
                if (args.Date < DateTime.Now.Date)
                {
                    ViewModel.Prompt.Alert("Please select a future date", null, "Validation Error", "OK");
                    return;
                }
                edtxtSelectDate.Text = args.Date.ToString("dd/MM/yyyy");
                ViewModel.AppointmentDate = args.Date;
                ViewModel.UpdateSlotsCommand.Execute();
                return;

            }), DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);



            edtxtSelectDate.Click += delegate
            {
                _datePickerDialog.Show();
            };





            // Rejects a birth date after the current moment. Because args.Date is midnight, today
            // still passes. An accepted date updates the field and ViewModel.DOB but runs no
            // command.
            _dobDatePickerDialog = new DatePickerDialog(this, new EventHandler<DatePickerDialog.DateSetEventArgs>((object sender, DatePickerDialog.DateSetEventArgs args) =>
            {

                string date = args.Date.ToString("dd/MM/yyyy");

                if (args.Date > DateTime.Now)
                {
                    ViewModel.Prompt.Alert("Date of Birth cannot be greater than the current date", null, "Validation Error", "OK");
                    return;
                }

                edtxtDob.Text = date;
                ViewModel.DOB = args.Date;
                return;

            }), DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);



            edtxtDob.Click += delegate
            {
                _dobDatePickerDialog.Show();
            };



            edtxtSelectDate.TextSize = Helper.IsTabletDevice() ? 20 : 16;
            edtxtname.TextSize = Helper.IsTabletDevice() ? 20 : 16;
            // The date fields cannot take focus, so a tap opens the picker instead of the
            // keyboard.
            edtxtSelectDate.Focusable = false;
            edtxtDob.Focusable = false;


            // The PCR type spinner is shown but the user cannot change it on this screen.
            spnPcrType.Enabled = false;

            _rbMale.Text = BaseViewModel.IsArabic ? "ذكر" : "Male";
            _rbFemale.Text = BaseViewModel.IsArabic ? "أنثى" : "Female";
            // These initial checks are visual only. The view model's Gender and PaymentTypeEnum
            // are assigned only when one of the radio buttons is clicked.
            _rbMale.Checked = true;

            _rbKNet.Checked = true;
            if (BaseViewModel.IsArabic)
            {
                _rbKNet.TextAlignment = global::Android.Views.TextAlignment.TextEnd;
                spnappointmenttime.TextAlignment = global::Android.Views.TextAlignment.TextEnd;
            }
            // The KNet label is the same in both languages.
            _rbKNet.Text = "KNet";



            _rbCreditCard.Text = BaseViewModel.IsArabic ? "بطاقة ائتمان" : "Credit Card";


            _rbMale.Click += _cbMale_Click;
            _rbFemale.Click += _cbFemale_Click;
            _rbKNet.Click += _rbKNet_Click;
            _rbCreditCard.Click += _rbCreditCard_Click;


        }

        private void Btnsubmitform_Click(object sender, EventArgs e)
        {


            // The command gets no arguments and works from the values already held by the view
            // model.
            ViewModel.SubmitCommand.Execute();

        }

        public override bool OnSupportNavigateUp()
        {
            // The toolbar up arrow takes the same path as the hardware back button.
            OnBackPressed();
            return base.OnSupportNavigateUp();
        }


        /// <summary>
        /// Base is not called, so leaving the screen is up to BackCommand.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.BackCommand.Execute();
        }

        /// <summary>
        /// Each payment handler sets both buttons so exactly one of the pair stays checked, then
        /// records the matching PcrPaymentType.
        /// </summary>
        private void _rbCreditCard_Click(object sender, EventArgs e)
        {

            _rbKNet.Checked = false;
            _rbCreditCard.Checked = true;

            ViewModel.PaymentTypeEnum = PcrPaymentType.CreditCard;
        }

        private void _rbKNet_Click(object sender, EventArgs e)
        {

            _rbKNet.Checked = true;
            _rbCreditCard.Checked = false;
            ViewModel.PaymentTypeEnum = PcrPaymentType.KNet;
        }

        /// <summary>
        /// Gender is stored as the English word whichever language the screen shows; the male
        /// handler below mirrors this.
        /// </summary>
        private void _cbFemale_Click(object sender, EventArgs e)
        {

            _rbFemale.Checked = true;
            _rbMale.Checked = false;

            ViewModel.Gender = "Female";
        }

        private void _cbMale_Click(object sender, EventArgs e)
        {
            _rbFemale.Checked = false;
            _rbMale.Checked = true;
            ViewModel.Gender = "Male";
        }

        /// <summary>
        /// Looks up widgets by id in View_PCRTest. FindViewById returns null for an id the layout
        /// does not contain.
        /// </summary>
        private void FindView()
        {
            _toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbar_title);
            txtPersonalDetails = FindViewById<TextView>(Resource.Id.txt_personaldetails);
            txtSelectDate = FindViewById<TextInputLayout>(Resource.Id.txt_selectdate);
            txtActualAddress = FindViewById<TextInputLayout>(Resource.Id.txt_actualaddress);
            txtname = FindViewById<TextInputLayout>(Resource.Id.txt_name);
            txtDob = FindViewById<TextView>(Resource.Id.txt_dob);
            txtgender = FindViewById<TextView>(Resource.Id.txt_gender);
            btnsubmitform = FindViewById<Button>(Resource.Id.btn_submitform);
            edtxtSelectDate = FindViewById<EditText>(Resource.Id.edtxt_selectdate);
            edtxtDob = FindViewById<EditText>(Resource.Id.edtxt_dob);
            spnappointmenttime = FindViewById<MvxSpinner>(Resource.Id.spn_appointmenttime);
            edtxtname = FindViewById<EditText>(Resource.Id.edtxt_name);
            edtxtAddress = FindViewById<EditText>(Resource.Id.edtxt_address);
            edtxtCivilIdNumber = FindViewById<EditText>(Resource.Id.edtxt_CivilIdNumber);
            edtxtmobilenumber = FindViewById<TextInputEditText>(Resource.Id.edtxt_mobilenumber);
            txtNote = FindViewById<TextView>(Resource.Id.txt_note);
            txtPurposeNote = FindViewById<TextView>(Resource.Id.txt_purpose_note);
            txtPaymentType = FindViewById<TextView>(Resource.Id.txt_payment_type);
            txtPcrPupose = FindViewById<TextInputLayout>(Resource.Id.txt_pcr_purpose);
            txtApptType = FindViewById<TextInputLayout>(Resource.Id.txt_appointmentType);
            txtPcrType = FindViewById<TextInputLayout>(Resource.Id.txt_pcr_type);
            txtDateOfBirth = FindViewById<TextInputLayout>(Resource.Id.txt_dateofbirth);
            txtCivilNumber = FindViewById<TextInputLayout>(Resource.Id.txt_CivilNumber);
            txtmobilenumber = FindViewById<TextInputLayout>(Resource.Id.txt_mobilenumber);
            spnPcrType = FindViewById<MvxSpinner>(Resource.Id.spn_pcr_type);
            _rbFemale = FindViewById<RadioButton>(Resource.Id.rb_female);
            _rbMale = FindViewById<RadioButton>(Resource.Id.rb_male);
            _rbKNet = FindViewById<RadioButton>(Resource.Id.rb_knet);
            _rbCreditCard = FindViewById<RadioButton>(Resource.Id.rb_credit);
        }

        /// <summary>
        /// The new modifier hides an inherited member of the same name, so this method is the one
        /// handed to WeakSubscribe in OnCreate.
        /// </summary>
        private new void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {


        }
    }
}
