/*
 * Holds the department id passed in on navigation and builds a FindDoctorViewModel child for it.
 * PrepareImpl stores the "id" parameter. GetFindDoctorViewModel then loads a new child through the
 * MvvmCross view model loader, passes it that same id, and exposes it as CurrentFindDoctorVM.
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
using System.Collections.Generic;

namespace teltaRo.Core.ViewModels.Home
{
    public class FindDoctorContainerViewModel : BaseViewModel<Dictionary<string, object>, object>
    {
        FindDoctorViewModel _currentFindDoctorVM;

        public bool ShouldNavigateToMainView { get; set; }

        public FindDoctorViewModel CurrentFindDoctorVM
        {
            get => _currentFindDoctorVM;

            set
            {
                _currentFindDoctorVM = value;
                RaisePropertyChanged(() => CurrentFindDoctorVM);
            }
        }

        /// <summary>
        /// FindDoctorsViewModel Holder
        /// </summary>
        /// <returns></returns>
        public FindDoctorViewModel GetFindDoctorViewModel()
        {
            // Each call loads a fresh child and replaces CurrentFindDoctorVM; if PrepareImpl has
            // not set DepartmentId, the child gets 0, which its DoLoad treats as the
            // all-departments choice.
            var loader = teltaRo.Core.Common.Core.Resolver.CurrentResolver.Resolve<IMvxViewModelLoader>();

            var findDoctorNavPar = new Dictionary<string, object>();
            findDoctorNavPar.Add("id", DepartmentId);

            FindDoctorViewModel findDoctor = (FindDoctorViewModel)loader.LoadViewModel(new MvxViewModelRequest(typeof(FindDoctorViewModel)), findDoctorNavPar, null, null);

            CurrentFindDoctorVM = findDoctor;

            return findDoctor;
        }

        public FindDoctorContainerViewModel()
        {

        }

        protected override void PrepareImpl(Dictionary<string, object> parameters)
        {
            if (parameters != null)
            {
                // A null dictionary or a missing key leaves DepartmentId at 0; the value must be a
                // boxed int, since unboxing any other type throws InvalidCastException.
                if (parameters.TryGetValue("id", out object id))
                {
                    DepartmentId = (int)id;
                }
            }
        }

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

    }
}
