/*
 * Lists physicians from the department list returned by RefitClient and narrows them by department
 * and name. DoLoad fills Departments, a flattened and sorted Physicians list and the localized
 * DepartmentList, then sets SelectedDepartment. That setter, like the SearchString setter, calls
 * Filter, which recomputes SelectedPhysicians from the current department and search text. The
 * doctor and appointment commands store the chosen physician in BaseAppSession under
 * "SelectedDoctor" before navigating.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using teltaRo.Core.Common.Core.CommonBusiness;
using teltaRo.Core.Common.Session;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Department.Contract.Dto;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace teltaRo.Core.ViewModels.Home
{
    public class FindDoctorViewModel : BaseViewModel<Dictionary<string, object>, object>
    {

        public FindDoctorViewModel()
        {

        }

        protected override void PrepareImpl(Dictionary<string, object> parameters)
        {
            if (parameters != null)
            {
                // DepartmentId stays 0 when no "id" is passed, and DoLoad reads 0 as selecting the
                // all-departments entry; the value must be a boxed int or the unboxing throws.
                if (parameters.TryGetValue("id", out object id))
                {
                    DepartmentId = (int)id;
                }
            }
        }

        private List<PhysicianDto> _physicians = new List<PhysicianDto>();

        private int _departmentId;

        public int DepartmentId
        {
            get => _departmentId;
            set
            {
                _departmentId = value;
                RaisePropertyChanged(() => DepartmentId);
            }
        }

        private List<string> _departmentList;

        /// <summary>
        /// Department names in the current app language, with the all-departments entry at index 0,
        /// as built by DoLoad.
        /// </summary>
        public List<string> DepartmentList
        {
            get => _departmentList;
            set
            {
                _departmentList = value;
                RaisePropertyChanged(() => DepartmentList);
            }
        }

        private List<DepartmentDto> _departments;
        public List<DepartmentDto> Departments
        {
            get => _departments;
            set
            {
                _departments = value;
                RaisePropertyChanged(() => Departments);
            }
        }

        private string _selectedDepartment;
        public string SelectedDepartment
        {
            get => _selectedDepartment;
            set
            {
                _selectedDepartment = value;
                RaisePropertyChanged(() => SelectedDepartment);
                // Each assignment recomputes SelectedPhysicians through Filter; DoLoad relies on
                // this to produce the first visible list.
                Filter();
            }
        }

        private List<PhysicianDto> _selectedPhysicians;

        public List<PhysicianDto> SelectedPhysicians
        {
            get => _selectedPhysicians;
            set
            {
                _selectedPhysicians = value;
                RaisePropertyChanged(() => SelectedPhysicians);
            }
        }

        public List<PhysicianDto> Physicians
        {
            get => _physicians;
            set
            {
                _physicians = value;
                RaisePropertyChanged(() => Physicians);
            }
        }

        string searchString;

        public string SearchString
        {
            get => searchString;
            set
            {
                searchString = value;
                RaisePropertyChanged(() => SearchString);
                Filter();
            }
        }
        public void Filter()
        {
            // Null or the all entry (English or Arabic, as inserted by DoLoad) shows every
            // physician; any other value uses the Doctors of the first department whose Name
            // equals it.
            if (SelectedDepartment == null || SelectedDepartment.Equals("All") || SelectedDepartment.Equals("الكل"))
            {
                SelectedPhysicians = Physicians;
            }
            else
            {
                SelectedPhysicians = Departments.Select(x => { return x; }).Where(a => a.Name.Equals(SelectedDepartment)).FirstOrDefault().Doctors;
            }

            // An empty search keeps the department result as is; otherwise names are matched
            // case-insensitively by substring, e.g. search "ali" keeps "Alice" because "alice"
            // contains "ali".
            if (string.IsNullOrEmpty(SearchString)) return;

            SelectedPhysicians = SelectedPhysicians.Where(x => x.PhysicianName.ToLower().Contains(SearchString.ToLower())).ToList();
        }

        private MvxCommand<PhysicianDto> _doctorProfile;

        public ICommand DoctorProfile
        {
            get
            {
                _doctorProfile = _doctorProfile ?? new MvxCommand<PhysicianDto>(DoDoctorProfile);
                return _doctorProfile;
            }
        }

        private void DoDoctorProfile(PhysicianDto doctor)
        {
            BaseAppSession.Current.Add("SelectedDoctor", doctor);
            NavigationService.Navigate<DoctorProfileViewModel>();
        }

        private MvxCommand<PhysicianDto> _requestAppointmentCommand;

        public virtual ICommand RequestAppointmentCommand
        {
            get
            {
                _requestAppointmentCommand = _requestAppointmentCommand ?? new MvxCommand<PhysicianDto>(DoRequestAppointmentCommand);
                return _requestAppointmentCommand;
            }
        }

        public async void DoRequestAppointmentCommand(PhysicianDto physician)
        {
            // A null user or an Id of 0 counts as not signed in: the user is told to log in and
            // sent to the login screen instead of the appointment screen.
            if(CurrentUser == null || CurrentUser.Id == 0)
            {
                await Prompt.AlertAsync(
                    IsArabic ?
                    "يرجى تسجيل الدخول لتحديد موعد." :

                    "Please login to make an appointment.",
                    "",
                    "OK");

                await NavigationService.Navigate<teltaRo.Core.ViewModels.Login.LoginViewModel>();
            }
            else
            {
                BaseAppSession.Current.Add("SelectedDoctor", physician);
                await NavigationService.Navigate<RequestAppointmentContainerViewModel>();
            }
        }

        private MvxCommand _loadCommand;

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
            // DoLoad is async void, so the Task.Run task completes once DoLoad reaches its first
            // await; errors from the request are caught inside DoLoad itself.
            Task.Run(() =>
            {
                DoLoad();
            });
        }
        /// <summary>
        /// Do Load
        /// </summary>
        public async void DoLoad()
        {
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {

                Departments = (await RefitClient.GetDepartmentsList()).Departments;

                // Every department's Doctors are appended to Physicians, then the whole list is
                // sorted by English name, so the all view is in English-name order in both
                // languages.
                foreach (DepartmentDto department in Departments)
                {
                    Physicians.AddRange(department.Doctors);
                }

                Physicians = Physicians.OrderBy(x => { return x.PhysicianNameEn; }).ToList();

                // Department names follow the app language, and the matching all entry is inserted
                // at index 0 so it is the first choice.
                DepartmentList = IsArabic == false ? Departments.Select(x => { return x.NameEn; }).ToList() : Departments.Select(x => { return x.NameAr; }).ToList();


                if (IsArabic == false)
                {
                    DepartmentList.Insert(0, "All");

                    // DepartmentId 0 selects the all entry; otherwise First takes the department
                    // with that Id, e.g. Id 5 selects that department's NameEn in English mode,
                    // and setting SelectedDepartment runs Filter to fill SelectedPhysicians.
                    if (DepartmentId == 0)
                    {
                        SelectedDepartment = "All";

                    }
                    else
                    {
                        SelectedDepartment = Departments.First(x => { return x.Id == DepartmentId; }).NameEn;

                    }
                }
                else
                {
                    DepartmentList.Insert(0, "الكل");

                    if (DepartmentId == 0)
                    {
                        SelectedDepartment = "الكل";
                    }
                    else
                    {
                        SelectedDepartment = Departments.First(x => { return x.Id == DepartmentId; }).NameAr;

                    }
                }


            }
            catch (System.Exception ex)
            {
                // Any failure in the request or in building the lists is reported with the
                // connection error message key and not rethrown, so the busy indicator is still
                // switched off.
                ExceptionHandler.HandleException(ex, "msgConnectionError", false);
            }
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }
    }
}
