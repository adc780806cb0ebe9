/*
 * Builds the appointment request form. After the bound layout is inflated, it finds the views,
 * switches the layout to right-to-left for Arabic, and sets every heading, hint, radio label and
 * button text in English or Arabic. Two date pickers write the chosen day as dd/MM/yyyy into
 * read-only fields and copy the date into the view model; the birth-date picker turns down any day
 * after today. Payment and gender radio buttons are handled by hand: each click unchecks the
 * others in its group and writes a string to the view model. The submit button runs SubmitCommand,
 * and LoadCommand runs on the first resume.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.TextField;
using teltaRo.Android.Utilities;
using teltaRo.Android.Views.Common;
using teltaRo.Core.Common.Core;
using teltaRo.Core.Common.Core.CommonBusiness;
using teltaRo.Core.Core;
using teltaRo.Core.Core.Enums;
using teltaRo.Core.ViewModels;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Home;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.WeakSubscription;

namespace teltaRo.Android.Views.Home.Fragments
{
    public class RequestAppointmentFragment : BaseFragment<RequestAppointmentViewModel>
    {

        /// <summary>
        /// Material input wrappers whose hints carry the field labels for the chosen language.
        /// </summary>
        TextInputLayout txtDepartment, txtpreferddoctor, txtappointmentdate, txtappointmenttime, txtmessage,txttitle,txtname,txtDob,txtmaritalstatus,txttelephonenumber,txtmobilenumber,txtemailaddress,txtprefferd,txtinsurancecompanyname,txtinsurancemembershipno;

        MvxSpinner _spnDepartment, _spnPreferredDoctor, _spnAppointmentTime;

        EditText edtxtappointmentdate, edtxtmessage,edtxtname,edtxtDob,edtxttelephonenumber,edtxtmobilenumber,edtxtemailaddress,edtxtinsurancecompanyname,edtxtinsurancemembershipno;

        TextView txtgender,txtPaymentType;

        TextView txtappointmentdetails,txtpatientdetails;

        /// <summary>
        /// Each dialog is created once in CreateUi and kept, so every tap on its field reopens the
        /// same dialog.
        /// </summary>
        DatePickerDialog _datePickerDialog;
        DatePickerDialog _dobDatePickerDialog;

        public DatePicker dp;

        Button btnsubmitform;

        /// <summary>
        /// Keeps the weak view-model subscription alive for as long as the fragment holds it.
        /// </summary>
        private MvxNotifyPropertyChangedEventSubscription _token;

        RadioButton _rbKNet, _rbCreditCard, _rbInsurance,_rbMale,_rbFemale;
       
        /// <summary>
        /// Resolved from the resolver on every access rather than stored.
        /// </summary>
        private ICalnetroPrompt Prompt => Resolver.CurrentResolver.Resolve<ICalnetroPrompt>();

        public override global::Android.Views.View OnCreateView(global::Android.Views.LayoutInflater inflater, global::Android.Views.ViewGroup container, global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflates RequestAppointmentView with its bindings set against ViewModel; false
            // leaves attaching to the container to the fragment machinery.
            return this.BindingInflate(Resource.Layout.RequestAppointmentView, container, false);
        }

        public override void OnViewCreated(global::Android.Views.View view, global::Android.OS.Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // FindView must run first, since every later step uses the fields it fills.
            FindView();

            if (BaseViewModel.IsArabic)
            {
                // Mirrors the whole form for Arabic; the gravity settings in CreateUi then
                // right-align the typed text too.
                view.LayoutDirection = LayoutDirection.Rtl;
            }

            CreateUi();
        }

        public override void OnResume()
        {
            base.OnResume();


            // Data loads once per fragment instance; later resumes keep what the form already
            // holds.
            if (_isFirstLoad)
            {
                ViewModel.LoadCommand.Execute(null);
                _isFirstLoad = false;
            }
        }

        private void CreateUi()
        {
            txtappointmentdetails.Text = !BaseViewModel.IsArabic ? "Appointment Details" : "تفاصيل التعيين";
            // TextSize is in scaled pixels: 22 on tablets and 18 on phones, while the date and the
            // name and mobile fields use 20 and 16 further down.
            txtappointmentdetails.TextSize = Helper.IsTabletDevice() ? 22 : 18;

            txtDepartment.Hint = !BaseViewModel.IsArabic ? "Department:" : "قسم، أقسام:";
            txtpreferddoctor.Hint = !BaseViewModel.IsArabic ? "Preferred Doctor (if any):" : "طبيب مفضل (إن وجد)";
            txtappointmentdate.Hint = !BaseViewModel.IsArabic ? "Appointment Date:" : "تاريخ التعيين:";
            txtappointmenttime.Hint = !BaseViewModel.IsArabic ? "Appointment Time:" : "وقت الموعد:";
            txtmessage.Hint = !BaseViewModel.IsArabic ? "Message:" : "رسالة:";


            txtpatientdetails.Text= !BaseViewModel.IsArabic ? "Patient Details" : "تفاصيل المريض";
            txtname.Hint = !BaseViewModel.IsArabic ? "Name:" : "اسم:";
            txtDob.Hint = !BaseViewModel.IsArabic ? "Date of Birth:" : "تاريخ الولادة:";
            txtgender.Text= !BaseViewModel.IsArabic ? "Gender:" : "جنس:";
            txtmobilenumber.Hint = !BaseViewModel.IsArabic ? "Mobile Number:" : "رقم الهاتف المحمول:";
            txtPaymentType.Text = !BaseViewModel.IsArabic ? "Payment Type: " : "نوع الدفع:";
            txtinsurancecompanyname.Hint = !BaseViewModel.IsArabic ? "Insurance Company Name:" : "اسم شركة التأمين:";
            txtinsurancemembershipno.Hint = !BaseViewModel.IsArabic ? "Insurance Membership No:" : "رقم عضوية التأمين:";


            // Typed text aligns left for English and right for Arabic, matching the reading
            // direction.
            edtxtmessage.Gravity = !BaseViewModel.IsArabic ? GravityFlags.Left : GravityFlags.Right;
            edtxtname.Gravity = !BaseViewModel.IsArabic ? GravityFlags.Left : GravityFlags.Right;
            edtxtmobilenumber.Gravity = !BaseViewModel.IsArabic ? GravityFlags.Left : GravityFlags.Right;
            edtxtinsurancecompanyname.Gravity = !BaseViewModel.IsArabic ? GravityFlags.Left : GravityFlags.Right;
            edtxtinsurancemembershipno.Gravity = !BaseViewModel.IsArabic ? GravityFlags.Left : GravityFlags.Right;

            btnsubmitform.Text = !BaseViewModel.IsArabic ? "Book Appointment" : "موعد الكتاب";



            // Shows the view model's dates at once; in this format "/" is replaced by the current
            // culture's date separator, and the 5th of March prints as 05/03 followed by the
            // four-digit year.
            edtxtappointmentdate.Text = ViewModel.AppointmentDate.ToString("dd/MM/yyyy");

            edtxtDob.Text = ViewModel.Dob.ToString("dd/MM/yyyy");


            // Android counts months from zero, hence Month - 1: in March, 3 is passed as 2. The
            // picker opens on today, and the chosen date goes both into the field and into
            // AppointmentDate.
            _datePickerDialog = new DatePickerDialog(Activity, (sender, args) =>
            {
                edtxtappointmentdate.Text = args.Date.ToString("dd/MM/yyyy");

                ViewModel.AppointmentDate = args.Date;
            },
        DateTime.Now.Year, (DateTime.Now.Month - 1), DateTime.Now.Day);

            // The field is not focusable (set below), so tapping it opens the picker instead of a
            // keyboard.
            edtxtappointmentdate.Click += (sender, args) =>
            {
                _datePickerDialog.Show();
            };


            // The birth-date picker also opens on today rather than on the current Dob value.
            _dobDatePickerDialog = new DatePickerDialog(Activity, (sender, args) =>
            {
                var textDate = args.Date.ToString("dd/MM/yyyy");

                // compare date

                if (args.Date > DateTime.Now)
                {
                    // The picked date has no time of day, so today's date is never later than
                    // DateTime.Now and is accepted, while tomorrow is rejected. The message is
                    // English only, and the return leaves both the field and Dob unchanged.
                    Prompt.Alert("Date of Birth cannot be greater than the current date", null, "Validation Error");

                    return;
                }
                edtxtDob.Text = textDate;

                ViewModel.Dob = args.Date;
            },
        DateTime.Now.Year, (DateTime.Now.Month - 1), DateTime.Now.Day);

            edtxtDob.Click += (sender, args) =>
            {
                _dobDatePickerDialog.Show();
            };




            edtxtappointmentdate.TextSize = !Helper.IsTabletDevice() ? 16 : 20;
            edtxtname.TextSize = !Helper.IsTabletDevice() ? 16 : 20;
            edtxtmobilenumber.TextSize = !Helper.IsTabletDevice() ? 16 : 20;



            // Blocking focus keeps both date fields editable only through their pickers.
            edtxtappointmentdate.Focusable = false;
            edtxtDob.Focusable = false;
           


            _token = ViewModel.WeakSubscribe(ViewModelPropertyChanged);


            _rbKNet.Text = !BaseViewModel.IsArabic ? "K-Net" : "كي - نت";
            _rbCreditCard.Text = !BaseViewModel.IsArabic ? "Credit Card" : "بطاقة ائتمان";
            _rbInsurance.Text = !BaseViewModel.IsArabic ? "Insurance" : "تأمين";

            _rbMale.Text = !BaseViewModel.IsArabic ? "Male" : "ذكر";
            _rbFemale.Text = !BaseViewModel.IsArabic ? "Female" : "أنثى";

            // Setting Checked from code raises no Click event, so these two defaults are not
            // written to the view model here.
            _rbMale.Checked = true;
            _rbKNet.Checked = true;


            // The handlers keep exactly one button checked in each group and record the choice in
            // the view model.
            _rbKNet.Click += _rbKNet_Click;
            _rbCreditCard.Click += _rbCreditCard_Click;
            _rbInsurance.Click += _rbInsurance_Click;

            _rbMale.Click += _cbMale_Click;
            _rbFemale.Click += _cbFemale_Click;

            btnsubmitform.Click += Btnsubmitform_Click;
        }

        private void Btnsubmitform_Click(object sender, EventArgs e)
        {
            ViewModel.SubmitCommand.Execute(null);
        }

        private void _rbInsurance_Click(object sender, EventArgs e)
        {
            _rbKNet.Checked = false;
            _rbCreditCard.Checked = false;
            _rbInsurance.Checked = true;

            // Enum ToString gives the member name, "Insurance", while the other two payment types
            // are written as the literal strings "Credit Card" and "K-Net".
            ViewModel.SelectedPaymentType = ePaymentType.Insurance.ToString();
        }

        private void _rbCreditCard_Click(object sender, EventArgs e)
        {
            _rbKNet.Checked = false;
            _rbCreditCard.Checked = true;
            _rbInsurance.Checked = false;

            ViewModel.SelectedPaymentType = "Credit Card";
        }

        private void _rbKNet_Click(object sender, EventArgs e)
        {
            _rbKNet.Checked = true;
            _rbCreditCard.Checked = false;
            _rbInsurance.Checked = false;

            ViewModel.SelectedPaymentType = "K-Net";
        }
       
        private void _cbFemale_Click(object sender, EventArgs e)
        {
            _rbFemale.Checked = true;
            _rbMale.Checked = false;

            // Written as the enum member's name, "Female"; the male handler writes "Male".
            ViewModel.Gender = eGender.Female.ToString();
        }
        private void _cbMale_Click(object sender, EventArgs e)
        {
            _rbFemale.Checked = false;
            _rbMale.Checked = true;

            ViewModel.Gender = eGender.Male.ToString();
        }

        /// <summary>
        /// Searches the fragment's View, so it can only run once OnCreateView has returned. A field
        /// whose id is not in the layout stays null, and CreateUi would then fail on it.
        /// </summary>
        private void FindView()
        {
            txtappointmentdetails = View.FindViewById<TextView>(Resource.Id.txtappointmentdetails);
            txtDepartment = View.FindViewById <TextInputLayout>(Resource.Id.txtDepartment);
            txtpreferddoctor = View.FindViewById<TextInputLayout>(Resource.Id.txtpreferddoctor);
            txtappointmentdate = View.FindViewById<TextInputLayout>(Resource.Id.txtappointmentdate);
            txtappointmenttime = View.FindViewById<TextInputLayout>(Resource.Id.txtappointmenttime);
            txtmessage = View.FindViewById<TextInputLayout>(Resource.Id.txtmessage);

            txtpatientdetails= View.FindViewById<TextView>(Resource.Id.txtpatientdetails);
            txttitle = View.FindViewById<TextInputLayout>(Resource.Id.txttitle);
            txtname = View.FindViewById<TextInputLayout>(Resource.Id.txtname);
            txtDob = View.FindViewById<TextInputLayout>(Resource.Id.txtDob);
            txtgender = View.FindViewById<TextView>(Resource.Id.txtgender);
            txtmaritalstatus = View.FindViewById<TextInputLayout>(Resource.Id.txtmaritalstatus);
            txttelephonenumber = View.FindViewById<TextInputLayout>(Resource.Id.txttelephonenumber);
            txtmobilenumber = View.FindViewById<TextInputLayout>(Resource.Id.txtmobilenumber);
            txtemailaddress = View.FindViewById<TextInputLayout>(Resource.Id.txtemailaddress);
            txtprefferd = View.FindViewById<TextInputLayout>(Resource.Id.txtprefferd);
            txtPaymentType = View.FindViewById<TextView>(Resource.Id.txtPaymentType);
            txtinsurancecompanyname = View.FindViewById<TextInputLayout>(Resource.Id.txtinsurancecompanyname);
            txtinsurancemembershipno = View.FindViewById<TextInputLayout>(Resource.Id.txtinsurancemembershipno);
            btnsubmitform = View.FindViewById<Button>(Resource.Id.btnsubmitform);

            edtxtappointmentdate = View.FindViewById<EditText>(Resource.Id.edtxtappointmentdate);
            edtxtDob = View.FindViewById<EditText>(Resource.Id.edtxtDob);
            edtxtname = View.FindViewById<EditText>(Resource.Id.edtxtname);
            edtxtmessage = View.FindViewById<EditText>(Resource.Id.edtxtmessage);
            edtxttelephonenumber = View.FindViewById<EditText>(Resource.Id.edtxttelephonenumber);
            edtxtmobilenumber = View.FindViewById<EditText>(Resource.Id.edtxtmobilenumber);
            edtxtemailaddress = View.FindViewById<EditText>(Resource.Id.edtxtemailaddress);
            edtxtinsurancecompanyname = View.FindViewById<EditText>(Resource.Id.edtxtinsurancecompanyname);
            edtxtinsurancemembershipno = View.FindViewById<EditText>(Resource.Id.edtxtinsurancemembershipno);

            _rbKNet = View.FindViewById<RadioButton>(Resource.Id.rbKNet);
            _rbCreditCard = View.FindViewById<RadioButton>(Resource.Id.rbCreditCard);
            _rbInsurance = View.FindViewById<RadioButton>(Resource.Id.rbInsurance);

            _spnDepartment = View.FindViewById<MvxSpinner>(Resource.Id.spinnerrequestappointmentdepartment);
            _spnPreferredDoctor = View.FindViewById<MvxSpinner>(Resource.Id.spinnerpreferddoctor);
            _spnAppointmentTime = View.FindViewById<MvxSpinner>(Resource.Id.spinnerrequestappointmententtime);

            _rbFemale = View.FindViewById<RadioButton>(Resource.Id.rbFemale);
            _rbMale = View.FindViewById<RadioButton>(Resource.Id.rbMale);


        }

      

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
           
        }


    }
}
