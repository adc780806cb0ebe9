/*
 * Builds the appointment-request child view model for the doctor stored in the session and exposes
 * it through a bindable property. GetRequestAppointmentViewModel resolves the MvvmCross view-model
 * loader, passes the selected physician's Id under the "id" key, stores the loaded instance in
 * CurrentRequestAppointmentVM, which raises a change notification, and returns that same instance.
 */
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using teltaRo.Core.Department.Contract.Dto;
using System.Collections.Generic;
using MvvmCross.Commands;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.Common.Core;
using teltaRo.Core.Home.Contract.Dto;

namespace teltaRo.Core.ViewModels.Home
{
    public class RequestAppointmentContainerViewModel : BaseViewModel
    {
        private RequestAppointmentViewModel _currentRequestAppointmentVM;
        public RequestAppointmentContainerViewModel()
        {

        }
        public bool ShouldNavigateToMainView { get; set; }
        public RequestAppointmentViewModel CurrentRequestAppointmentVM
        {
            get{return _currentRequestAppointmentVM;}
            set
            {
                _currentRequestAppointmentVM = value;
                RaisePropertyChanged(()=> CurrentRequestAppointmentVM);
            }
        }
        public RequestAppointmentViewModel GetRequestAppointmentViewModel()
        {
            var loader = Resolver.CurrentResolver.Resolve<IMvxViewModelLoader>();
            // Requires a PhysicianDto saved in the session under "SelectedDoctor". Its Id is the
            // only parameter the child view model receives.
            Dictionary<string, object> dictionary = new Dictionary<string, object> { { "id", Session.Get<PhysicianDto>("SelectedDoctor").Id } };
            // Each call loads a fresh child instance and replaces the previous one.
            CurrentRequestAppointmentVM = (RequestAppointmentViewModel)loader.LoadViewModel<Dictionary<string, object>>(new MvxViewModelRequest(typeof(RequestAppointmentViewModel)), dictionary, null, null);
            return CurrentRequestAppointmentVM;
        }
    }
}
