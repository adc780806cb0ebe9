/*
 * Backs an appointment request form in which nearly every bound property reads and writes a field
 * of one AppointmentDto. The option lists for title, time, gender, marital status, contact method
 * and payment type are filled in English or Arabic depending on IsArabic. An optional physician id
 * arrives through PrepareImpl, and LoadCommand then fetches departments, picks the one listing
 * that physician (or the first) and lets the Department setter choose the preferred doctor.
 * SubmitCommand validates the DTO, posts it with department and doctor cut down to ids, and on
 * success navigates to WebPaymentViewModel; busy state and errors travel as messenger messages.
 */
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using teltaRo.Core.Department.Contract.Dto;
using teltaRo.Core.Home.Contract.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MvvmCross.Commands;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Core.ExceptionHandling;
using System.Threading.Tasks;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.Common.Core;

namespace teltaRo.Core.ViewModels.Home
{
    /// <summary>
    /// Takes a string-keyed dictionary as its navigation parameter, where only the "id" entry is
    /// read. Most properties are thin wrappers over Appointment, so Appointment must be non-null
    /// before any of them is read or written.
    /// </summary>
    public class RequestAppointmentViewModel : BaseViewModel<Dictionary<string, object>, object>
    {
        List<string> _titles;
        List<string> _apptTimes;
        List<string> _genderlist;
        List<string> _maritalStatusList;
        List<string> _preferredContactList;
        /// <summary>
        /// Written only through the DepartmentId property; none of the shown logic reads it.
        /// </summary>
        int _departmentId;
        /// <summary>
        /// Holds the physician requested by navigation. DoLoad and the Department setter use it to
        /// preselect that doctor, and the setter then resets it to 0.
        /// </summary>
        int _physicianId;

        List<DepartmentDto> _departments;
        List<PhysicianDto> _physicians;
        AppointmentDto _appointment;
        List<string> _paymentTypes;
        /// <summary>
        /// Keeps the displayed payment label; the matching enum value is stored separately in
        /// Appointment.PaymentType by the SelectedPaymentType setter.
        /// </summary>
        string _selectedPaymentType;

        private MvxCommand _loadCommand;
        private MvxCommand _submitCommand;

        public RequestAppointmentViewModel()
        {
            // Appointment has to be created before the list assignments below, because each list
            // setter writes its first entry into Appointment. Otherwise the Title, Gender and
            // other setters would dereference a null DTO. Both dates start at today, so Validate's
            // default-date check passes unless a binding later writes DateTime.MinValue.
            Appointment = new AppointmentDto { User = this.CurrentUser,AppointmentDate=DateTime.Today,Dob=DateTime.Today};
            // Each assignment below also sets the matching default selection, so the DTO starts
            // with the first entry of every list in the active language.
            if (!IsArabic)
            {
                Titles = new List<string> { "Mr.", "Miss.", "Mrs." };
                ApptTimes = new List<string> { "Morning", "Evening" };
                GenderList = new List<string> { "Male", "Female" };
                MaritalStatusList = new List<string> { "Married", "Unmarried" };
                PreferredContactList = new List<string> { "Phone", "Mobile", "E-Mail" };
                PaymentTypes = new List<string> { "K-Net", "Credit Card", "Insurance" };
            }
            else
            {
                // This list has four entries while the English one has three; Title simply takes
                // whichever entry comes first.
                Titles = new List<string> { "الرجاء إختيار الصفة ", "السيد", "الآنسة", "السيدة" };
                ApptTimes = new List<string> { "الصبح", "اليل" };
                GenderList = new List<string> { "ذكر", "أنثى" };
                MaritalStatusList = new List<string> { "متزوج", "اعزب" };
                PreferredContactList = new List<string> { "تيليفون", "الهاتف", "البريد الالكتروني" };
                // These labels must match the strings tested in SelectedPaymentType, or the
                // payment enum falls through to Insurance.
                PaymentTypes = new List<string> { "كي - نت", "بطاقة إئتمان", "التأمين" };
            }


        }

        /// <summary>
        /// Runs before LoadCommand can use PhysicianId. A null dictionary or a missing "id" key
        /// leaves PhysicianId at 0, which means no preselected doctor.
        /// </summary>
        protected override void PrepareImpl(Dictionary<string, object> parameters)
        {
            if (parameters != null
                && parameters.TryGetValue("id", out object id))
            {
                // Unboxing cast: the value must be a boxed int, and any other type throws
                // InvalidCastException here.
                PhysicianId = (int)id;
            }
        }

        public List<string> Titles
        {
            get { return _titles; }
            set
            {
                _titles = value;
                // Selecting the first entry writes it into Appointment.Title; an empty list would
                // make First() throw.
                Title = Titles.First();
            }
        }
        public List<string> ApptTimes
        {
            get { return _apptTimes; }
            set
            {
                _apptTimes = value;
                AppointmentTime = ApptTimes.First();
            }
        }
        public List<string> GenderList
        {
            get { return _genderlist; }
            set
            {
                _genderlist = value;
                Gender = GenderList.First();
            }
        }
        public List<string> MaritalStatusList
        {
            get { return _maritalStatusList; }
            set
            {
                _maritalStatusList = value;
                MaritalStatus = MaritalStatusList.First();
            }
        }
        public List<string> PreferredContactList
        {
            get { return _preferredContactList; }
            set
            {
                _preferredContactList = value;
                PreferredContact = PreferredContactList.First();
            }
        }
        /// <summary>
        /// Plain notifying property; the selection logic works through Department and PhysicianId
        /// instead.
        /// </summary>
        public int DepartmentId
        {
            get
            {
                return _departmentId;
            }
            set
            {
                _departmentId = value;
                RaisePropertyChanged(() => DepartmentId);
            }
        }
        public int PhysicianId
        {
            get
            {
                return _physicianId;
            }
            set
            {
                _physicianId = value;
                RaisePropertyChanged(() => PhysicianId);
            }
        }
        public List<DepartmentDto> Departments
        {
            get
            {
                return _departments;
            }
            set
            {
                _departments = value;
                RaisePropertyChanged(() => this.Departments);
            }
        }
        public List<PhysicianDto> Physicians
        {
            get
            {
                return _physicians;
            }
            set
            {
                _physicians = value;
                RaisePropertyChanged(() => this.Physicians);
            }
        }
        /// <summary>
        /// RaiseAllPropertiesChanged is needed because the wrapper properties read through this
        /// object, so swapping the DTO changes all of them at once.
        /// </summary>
        public AppointmentDto Appointment
        {
            get
            {
                return _appointment;
            }
            set
            {
                _appointment = value;
                RaisePropertyChanged(() => this.Appointment);
                RaiseAllPropertiesChanged();
            }
        }
        /// <summary>
        /// Choosing a department also chooses the doctor. With no pending PhysicianId it takes the
        /// department's first doctor, or an empty PhysicianDto when the department is null or has
        /// no doctors; DoSubmit later treats Id 0 as no doctor available.
        /// </summary>
        public DepartmentDto Department
        {
            get
            {
                return (Appointment.Department);
            }
            set
            {
                Appointment.Department = value;
                DepartmentDto department = value;
                if (PhysicianId == 0)
                {
                    if (department?.Doctors == null || department.Doctors.Count == 0)
                    {
                        PreferredDoctor = new PhysicianDto();
                    }
                    else
                    {
                        PreferredDoctor = department.Doctors.First();
                    }
                }
                else
                {
                    // Example: navigating with id 7 makes DoLoad pick the department that lists
                    // doctor 7, and this line selects doctor 7. Clearing PhysicianId afterwards
                    // means a later department change falls back to that department's first
                    // doctor. First throws if no doctor matches.
                    PreferredDoctor = department.Doctors.First(x => x.Id == PhysicianId);
                    PhysicianId = 0;
                }

                RaisePropertyChanged(() => this.Department);
                RaisePropertyChanged(() => PreferredDoctor);
                // These three values are not changed by this setter; they are raised again only so
                // bound views re-read them.
                RaisePropertyChanged(() => SelectedPaymentType);
                RaisePropertyChanged(() => InsuranceCompanyName);
                RaisePropertyChanged(() => InsuranceMembershipNo);
            }
        }
        public PhysicianDto PreferredDoctor
        {
            get
            {
                return Appointment.PreferredDoctor;
            }
            set
            {
                Appointment.PreferredDoctor = value;
                RaisePropertyChanged(() => PreferredDoctor);
            }
        }
        public DateTime AppointmentDate
        {
            get
            {
                return Appointment.AppointmentDate;
            }
            set
            {
                Appointment.AppointmentDate = value;
                RaisePropertyChanged(() => AppointmentDate);
            }
        }
        public string AppointmentTime
        {
            get
            {
                return Appointment.AppointmentTime;
            }
            set
            {
                Appointment.AppointmentTime = value;
                RaisePropertyChanged(() => AppointmentTime);
            }
        }
        public string Message
        {
            get
            {
                return Appointment.Message;
            }
            set
            {
                Appointment.Message = value;
                RaisePropertyChanged(() => Message);
            }
        }
        public string Title
        {
            get
            {
                return Appointment.Title;
            }
            set
            {
                Appointment.Title = value;
                RaisePropertyChanged(() => Title);
            }
        }
        public string Name
        {
            get
            {
                return Appointment.Name;
            }
            set
            {
                Appointment.Name = value;
                RaisePropertyChanged(() => Name);
            }
        }
        public DateTime Dob
        {
            get
            {
                return Appointment.Dob;
            }
            set
            {
                Appointment.Dob = value;
                RaisePropertyChanged(() => Dob);
            }
        }
        public string Gender
        {
            get
            {
                return Appointment.Gender;
            }
            set
            {
                Appointment.Gender = value;
                RaisePropertyChanged(() => Gender);
            }
        }
        public string MaritalStatus
        {
            get
            {
                return Appointment.MaritalStatus;
            }
            set
            {
                Appointment.MaritalStatus = value;
                RaisePropertyChanged(() => MaritalStatus);
            }
        }
        public string TelephoneNumber
        {
            get
            {
                return Appointment.TelephoneNumber;
            }
            set
            {
                Appointment.TelephoneNumber = value;
                RaisePropertyChanged(() => TelephoneNumber);
            }
        }
        public string MobileNumber
        {
            get
            {
                return Appointment.MobileNumber;
            }
            set
            {
                Appointment.MobileNumber = value;
                RaisePropertyChanged(() => MobileNumber);
            }
        }
        public string Email
        {
            get
            {
                return Appointment.Email;
            }
            set
            {
                Appointment.Email = value;
                RaisePropertyChanged(() => Email);
            }
        }
        public string PreferredContact
        {
            get
            {
                return Appointment.PreferredContact;
            }
            set
            {
                Appointment.PreferredContact = value;
                RaisePropertyChanged(() => PreferredContact);
            }
        }
        /// <summary>
        /// The selection is made before the change notification, so Appointment.PaymentType is
        /// already consistent when the view refreshes.
        /// </summary>
        public List<string> PaymentTypes
        {
            get
            {
                return _paymentTypes;
            }
            set
            {
                _paymentTypes = value;
                SelectedPaymentType = PaymentTypes.First();
                RaisePropertyChanged(() => PaymentTypes);
            }
        }
        public string SelectedPaymentType
        {
            get
            {
                return _selectedPaymentType;
            }
            // Maps the display label in either language to the enum. For example, "Credit Card" or
            // its Arabic label gives CreditCard, while "Insurance", null or any unknown text falls
            // into the else branch as Insurance.
            set
            {
                _selectedPaymentType = value;
                if (_selectedPaymentType == "K-Net" || _selectedPaymentType == "كي - نت")
                {
                    Appointment.PaymentType = AppointmentPaymentType.KNet;
                }
                else if (_selectedPaymentType == "Credit Card" || _selectedPaymentType == "بطاقة إئتمان")
                {
                    Appointment.PaymentType = AppointmentPaymentType.CreditCard;
                }
                else
                {
                    Appointment.PaymentType = AppointmentPaymentType.Insurance;
                }
                RaisePropertyChanged(() => SelectedPaymentType);
            }
        }
        public string InsuranceCompanyName
        {
            get
            {
                return Appointment.InsuranceCompanyName;
            }
            set
            {
                Appointment.InsuranceCompanyName = value;
                RaisePropertyChanged(() => InsuranceCompanyName);
            }
        }
        public string InsuranceMembershipNo
        {
            get
            {
                return Appointment.InsuranceMembershipNo;
            }
            set
            {
                Appointment.InsuranceMembershipNo = value;
                RaisePropertyChanged(() => InsuranceMembershipNo);
            }
        }
        /// <summary>
        /// Created lazily once and then reused, so bindings always get the same command instance.
        /// </summary>
        public ICommand LoadCommand
        {
            get
            {
                _loadCommand = _loadCommand ?? new MvxCommand(DoLoadCommand);
                return _loadCommand;
            }
        }
        public void DoLoadCommand()
        {
            // Loading runs on a thread-pool thread. Because DoLoad is async void, the task
            // finishes at DoLoad's first await, and DoLoad catches its own exceptions.
            Task.Run(() =>
            {
                DoLoad();
            });
        }
        /// <summary>
        /// Publishes busy-on, loads departments, then assigns Department so the setter picks the
        /// doctor. The busy-off message is published after the catch, so it is sent both when
        /// loading succeeds and when the error is handled.
        /// </summary>
        public async void DoLoad()
        {
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {

                // Assigning Departments before Department matters, because DoSubmit's finally
                // block later looks departments up by id in this list.
                Departments = (await RefitClient.GetDepartmentsList()).Departments;
                if (PhysicianId!=0)
                {
                    // Finds the department whose doctors include the requested physician. If none
                    // does, First throws InvalidOperationException, which the catch below reports
                    // with the connection-error message key.
                    Department = Departments.First(x => x.Doctors.Select(y=>y.Id).ToList().Contains(PhysicianId));
                }
                else
                {
                    // An empty department list gives null here, and the setter then falls back to
                    // an empty PhysicianDto.
                    Department = Departments.FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "msgConnectionError");
            }
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }
        public ICommand SubmitCommand
        {
            get
            {
                _submitCommand = _submitCommand ?? new MvxCommand(DoSubmitCommand);
                return _submitCommand;
            }
        }
        /// <summary>
        /// Submits only when Validate finds no errors. DoSubmit is async void, so the command
        /// returns before the request completes.
        /// </summary>
        public void DoSubmitCommand()
        {
            if (Validate(Appointment))
            {
                DoSubmit();
            }
        }
        /// <summary>
        /// The request is sent with Department and PreferredDoctor replaced by objects carrying
        /// only their ids. The finally block puts the full objects back from Departments, so the
        /// form keeps showing names and doctor lists even when the call fails.
        /// </summary>
        public async void DoSubmit()
        {
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                // An Id of 0 comes from the empty PhysicianDto that the Department setter assigns
                // when no doctor exists, and in that case the request is not sent.
                if (Appointment.PreferredDoctor.Id == 0)
                {
                    Prompt.Alert(!IsArabic ? "No doctor available" : ("لا يوجد طبيب متاح"), () => { });
                }
                else
                {
                    // The fee must be copied before the next lines replace PreferredDoctor with an
                    // id-only object that would not carry it.
                    Appointment.PaymentAmount = Appointment.PreferredDoctor.Fee;
                    Appointment.Department = new DepartmentDto
                    {
                        Id = Appointment.Department.Id
                    };
                    Appointment.PreferredDoctor = new PhysicianDto
                    {
                        Id = Appointment.PreferredDoctor.Id
                    };

                    var response = await RefitClient.RequestAppointment(Appointment);

                    if (response.IsValid)
                    {
                        var dictionary = new Dictionary<string, object> { { "url", response.url }, { "apptno", response.appointment_no } };
                        // On success the payment page receives the server-provided URL under "url"
                        // and the appointment number under "apptno".
                        await NavigationService.Navigate<WebPaymentViewModel, Dictionary<string, object>>(dictionary);
                    }
                    else
                    {
                        await Prompt.AlertAsync(!IsArabic ? "Oops, something went wrong. Please try again." : ("شيء ما حدث بشكل خاطئ. حاول مرة أخرى."));
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "msgConnectionError");
            }
            finally
            {
                //Restoring Selected Values

                if (Departments != null && Departments.Any())
                {
                    // Restores the full department by matching the id kept in the id-only object.
                    // This runs before the doctor lookup, because Department reads
                    // Appointment.Department.
                    Appointment.Department = Departments.First(x => x.Id == Appointment.Department.Id);
                }
                if (Department != null && Department.Doctors != null && Department.Doctors.Any())
                {
                    // Restores the full doctor from the restored department's doctor list by the
                    // id kept in the id-only object.
                    Appointment.PreferredDoctor = Department.Doctors.First(x => x.Id == Appointment.PreferredDoctor.Id);
                }
            }
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

        /// <summary>
        /// Gathers every failing field instead of stopping at the first one. The insurance fields
        /// are required only when the mapped PaymentType is Insurance, so with K-Net or Credit Card
        /// they may stay empty.
        /// </summary>
        private bool Validate(AppointmentDto dto)
        {
            List<string> errors = new List<string>();

            // default is DateTime.MinValue, which the constructor's DateTime.Today never equals.
            if (dto.AppointmentDate == default)
            {
                errors.Add(!IsArabic ? "* Please enter the Appointment Date" : ("* يرجى إدخال تاريخ الموعد"));
            }
            if (string.IsNullOrEmpty(dto.AppointmentTime))
            {
                errors.Add(!IsArabic ? "* Please enter the Appointment Time" : ("* يرجى إدخال وقت الموعد"));
            }
            if (string.IsNullOrEmpty(dto.Name))
            {
                errors.Add(!IsArabic ? "* Please enter the Patient Name" : ("* الرجاء إدخال اسم المريض"));
            }
            if (string.IsNullOrEmpty(dto.MobileNumber))
            {
                errors.Add(!IsArabic ? "* Please enter the Mobile Number" : ("* الرجاء إدخال رقم الجوال"));
            }
            if (dto.PaymentType == AppointmentPaymentType.Insurance)
            {
                if (string.IsNullOrEmpty(dto.InsuranceCompanyName))
                {
                    errors.Add(!IsArabic ? "* Please enter the Insurance Company Name" : ("* الرجاء إدخال اسم شركة التأمين"));
                }
                if (string.IsNullOrEmpty(dto.InsuranceMembershipNo))
                {
                    errors.Add(!IsArabic ? "* Please enter the Insurance Membership No" : ("* الرجاء إدخال رقم عضوية التأمين"));
                }
            }

            if (errors.Any())
            {
                var message = string.Join(Environment.NewLine, errors);
                // All messages are joined one per line and published as a single error message,
                // which is the only way Validate reports them; the method itself just returns
                // false.
                Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true, MessageType = MessageType.Error, Message = message });

                return false;
            }

            return true;
        }

    }
}
