/*
 * Builds a doctor directory that can be filtered by department. Prepare reads an optional
 * department id. LoadCommand then fetches the departments through RefitClient, merges every
 * department's doctors into one list sorted by English name, and builds the department name list
 * in English or Arabic with the "all" label first. It finishes by preselecting the department that
 * matches the id. Each change to SelectedDepartment recomputes SelectedPhysicians, and
 * DoctorProfile hands the chosen doctor to the profile screen through the session. Prepare must
 * run before loading for the preselection to take effect.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using teltaRo.Core.Department.Contract.Dto;
using teltaRo.Core.Messages;
using System.Windows.Input;
using MvvmCross.Commands;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.Common.Session;
using teltaRo.Core.CommonBusiness.Contract.Dto;

namespace teltaRo.Core.ViewModels.Home
{
    public class FindADoctorViewModel : Common.BaseViewModel<Dictionary<string, object>, object>
    {
        public FindADoctorViewModel()
        {
        }
        protected override void PrepareImpl(Dictionary<string, object> parameters)
        {
            // The value is unboxed, so it must be a boxed int or the cast throws. A missing key
            // leaves DepartmentId at 0, which DoLoad treats as "all".
            if (parameters != null && parameters.TryGetValue("id", out object departmentId))
            {
                DepartmentId = (int)departmentId;
            }
        }

        #region Properties
        int _departmentId;
        public int DepartmentId { get => _departmentId; set { _departmentId = value;RaisePropertyChanged(() => DepartmentId); } }

        List<string> _departmentList;
        public List<string> DepartmentList { get => _departmentList; set { _departmentList = value;RaisePropertyChanged(() => DepartmentList); } }

        List<DepartmentDto> _departments;
        public List<DepartmentDto> Departments { get => _departments; set { _departments = value; RaisePropertyChanged(() => Departments); } }

        string _selectedDepartment;
        public string SelectedDepartment
        {
            get => _selectedDepartment;
            set
            {
                _selectedDepartment = value;
                RaisePropertyChanged(() => SelectedDepartment);
                // The value must be non-null and must be one of the DepartmentList entries. The
                // "all" label shows the full list; otherwise the first department whose name in
                // the current language matches supplies its Doctors.
                if (SelectedDepartment.Equals("All") || SelectedDepartment.Equals("الكل"))
                    SelectedPhysicians = Physicians;
                else if (!IsArabic)
                    SelectedPhysicians = Departments.Select(x => x).Where(a => a.NameEn.Equals(SelectedDepartment)).FirstOrDefault().Doctors;
                else
                    SelectedPhysicians = Departments.Select(x => x).Where(a => a.NameAr.Equals(SelectedDepartment)).FirstOrDefault().Doctors;
                RaisePropertyChanged(() => SelectedPhysicians);
            }
        }
        List<PhysicianDto> _selectedPhysicians;
        public List<PhysicianDto> SelectedPhysicians { get => _selectedPhysicians; set { _selectedPhysicians = value; RaisePropertyChanged(() => SelectedPhysicians); } }

        /// <summary>
        /// Starts empty so that DoLoad can AddRange into it on the first load.
        /// </summary>
        List<PhysicianDto> _physicians = new List<PhysicianDto>();
        public List<PhysicianDto> Physicians { get => _physicians; set { _physicians = value; RaisePropertyChanged(() => Physicians); } }

        #endregion

        MvxCommand<PhysicianDto> _doctorProfile;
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
            // The doctor goes into the session before navigation, because the profile view model
            // is opened without a navigation parameter.
            BaseAppSession.Current.Add("SelectedDoctor", doctor);

            NavigationService.Navigate<DoctorProfileViewModel>();
        }
        #region Methods
        MvxCommand _loadCommand;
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
            // DoLoad is async void, so this task finishes at DoLoad's first await. Errors are
            // handled inside DoLoad.
            Task.Run(() => DoLoad());
        }
        public async void DoLoad()
        {
            // Turns the busy indicator on. It is switched off after the try or catch finishes.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                var getDoctorResult = await RefitClient.GetDepartmentsList();
                Departments = getDoctorResult.Departments;
                // A doctor listed in two departments appears twice; for example, departments with
                // 3 and 2 doctors add 5 entries.
                foreach (var department in Departments)
                {
                    Physicians.AddRange(department.Doctors);
                }
                // Reassigning the property raises a change notification, which AddRange alone does
                // not.
                Physicians = Physicians.OrderBy(x => x.PhysicianNameEn).ToList();

                DepartmentList = !IsArabic ? Departments.Select(x => x.NameEn).ToList() : Departments.Select(x => x.NameAr).ToList();
                if (!IsArabic)
                {
                    // Inserted at index 0 before SelectedDepartment is set, so the setter's "all"
                    // branch matches a list entry.
                    DepartmentList.Insert(0, "All");
                    if (DepartmentId == 0)
                            SelectedDepartment = "All";
                    else
                        SelectedDepartment = Departments.First(x => x.Id == DepartmentId).NameEn;
                }
                else
                {
                    DepartmentList.Insert(0, "الكل");
                    if (DepartmentId == 0)
                        SelectedDepartment = "الكل";
                    else
                        SelectedDepartment = Departments.First(x => x.Id == DepartmentId).NameAr;
                }

            }
            catch (System.Exception ex)
            {
                // Any failure in the block, whether from the request or from the id lookup, is
                // reported under "msgConnectionError".
                Core.ExceptionHandling.ExceptionHandler.HandleException(ex, "msgConnectionError", false);
            }
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }
        #endregion
    }
}
