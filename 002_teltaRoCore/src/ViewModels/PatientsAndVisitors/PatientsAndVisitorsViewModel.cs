/*
 * Backs a patient and visitor screen: a load command fetches content headings on a background
 * thread and publishes them through change-notifying properties that the view binds to. Choosing a
 * table heading, the insurance entry or the facilities entry stores that heading in the shared
 * Session under "SelectedPatientHeading" and also passes it to the contents screen as a navigation
 * parameter. Other commands open PDF documents, either in the in-app PDF screen with a title
 * chosen by language or in the system browser. Facilities and Insurance stay null until a load
 * succeeds, so their commands pass null if run earlier.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;
using Xamarin.Essentials;

namespace teltaRo.Core.ViewModels.PatientsAndVisitors
{
    public class PatientsAndVisitorsViewModel : BaseViewModel<Dictionary<string, object>, object>
    {
        public PatientsAndVisitorsViewModel()
        {
            
        }

        protected override void PrepareImpl(Dictionary<string, object> parameters)
        {
            // Null parameters or a missing "parent" key leave Parent unchanged. The cast below
            // throws InvalidCastException if the stored value is not a string, while a null value
            // simply gives null.
            if (parameters != null && parameters.TryGetValue("parent", out var parent))
            {
                Parent = (string)parent;
            }
        }

        #region Properties

        private string _parent;
        public string Parent
        {
            get => _parent;
            set
            {
                _parent = value;
                RaisePropertyChanged(() => Parent);
            }
        }

        /// <summary>
        /// Starts as an empty list so bindings never see null before loading. Change notification
        /// fires only when the whole list is replaced, not when items are added to it.
        /// </summary>
        private List<HeadingDto> _patientInformations = new List<HeadingDto>();
        public List<HeadingDto> PatientInformations
        {
            get => _patientInformations;
            set
            {
                _patientInformations = value;
                RaisePropertyChanged(() => PatientInformations);
            }
        }

        private List<HeadingDto> _patientRooms = new List<HeadingDto>();
        public List<HeadingDto> PatientRooms
        {
            get => _patientRooms;
            set
            {
                _patientRooms = value;
                RaisePropertyChanged(() => PatientRooms);
            }
        }

        /// <summary>
        /// Holds a single heading rather than a list, and is null until DoLoad assigns it.
        /// </summary>
        private HeadingDto _facilities;
        public HeadingDto Facilities
        {
            get => _facilities;
            set
            {
                _facilities = value;
                RaisePropertyChanged(() => Facilities);
            }
        }

        private HeadingDto _insurance;
        public HeadingDto Insurance
        {
            get => _insurance;
            set
            {
                _insurance = value;
                RaisePropertyChanged(() => Insurance);
            }
        }

        #endregion

        #region Commands

        private MvxCommand<HeadingDto> _tableCommand;
        public ICommand TableCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards; every command property below follows this pattern.
                _tableCommand = _tableCommand ?? new MvxCommand<HeadingDto>(DoTableCommand);
                return _tableCommand;
            }
        }

        private void DoTableCommand(HeadingDto selectedHeading)
        {
            // The heading goes both into Session and into the navigation parameters, together with
            // parent "Suites", so the contents screen receives it both ways.
            Session.Add("SelectedPatientHeading", selectedHeading);
            NavigationService.Navigate<PatientAndVisitorsContentsViewModel, Dictionary<string, object>>(new Dictionary<string, object>
            {
                {"parent", "Suites"},
                {"SelectedPatientHeading", selectedHeading}
            });
        }

        private MvxCommand _deliveryPackagesCommand;
        public ICommand DeliveryPackagesCommand
        {
            get
            {
                _deliveryPackagesCommand = _deliveryPackagesCommand ?? new MvxCommand(DoDeliveryPackagesCommand);
                return _deliveryPackagesCommand;
            }
        }

        private void DoDeliveryPackagesCommand()
        {
            // The title is picked by IsArabic, while the file name and source address are passed
            // unchanged under the "FileName" and "ContentUrl" keys.
            NavigationService.Navigate<PdfContentViewModel, Dictionary<string, object>>(new Dictionary<string, object>
            {
                {"Title", IsArabic ? "أسعار الولادة" : "Delivery Packages" },
                {"FileName", "DeliveryPackages.pdf" },
                {"ContentUrl", "http://www.hospital.example/pdf/Delivery_Packages.pdf"}
            });
        }

        private MvxCommand _insuranceCommand;
        public ICommand InsuranceCommand
        {
            get
            {
                _insuranceCommand = _insuranceCommand ?? new MvxCommand(DoInsuranceCommand);
                return _insuranceCommand;
            }
        }

        private void DoInsuranceCommand()
        {
            // Unlike the table command, no "parent" entry is passed. If the load has not finished,
            // Insurance is null and null is stored and passed.
            Session.Add("SelectedPatientHeading", Insurance);
            NavigationService.Navigate<PatientAndVisitorsContentsViewModel, Dictionary<string, object>>(new Dictionary<string, object>
            {
                {"SelectedPatientHeading", Insurance}
            });
        }

        private MvxCommand _facilitiesCommand;
        public ICommand FacilitiesCommand
        {
            get
            {
                _facilitiesCommand = _facilitiesCommand ?? new MvxCommand(DoFacilitiesCommand);
                return _facilitiesCommand;
            }
        }

        private void DoFacilitiesCommand()
        {
            // Follows the same path as the insurance command, and likewise passes null before a
            // successful load.
            Session.Add("SelectedPatientHeading", Facilities);
            NavigationService.Navigate<PatientAndVisitorsContentsViewModel, Dictionary<string, object>>(new Dictionary<string, object>
            {
                {"SelectedPatientHeading", Facilities}
            });
        }

        private MvxCommand _patientHandBookCommand;
        public ICommand PatientHandBookCommand
        {
            get
            {
                _patientHandBookCommand = _patientHandBookCommand ?? new MvxCommand(DoPatientHandBookCommand);
                return _patientHandBookCommand;
            }
        }

        private void DoPatientHandBookCommand()
        {
            NavigationService.Navigate<PdfContentViewModel, Dictionary<string, object>>(new Dictionary<string, object>
            {
                {"Title", IsArabic ? "دليل المستشفى" : "Hospital Guide" },
                {"FileName", "HospitalGuide.pdf" },
                {"ContentUrl", "http://www.hospital.example/pdf/handbook_en.pdf"}
            });
        }

        private MvxCommand _hospitalProfileCommand;
        public ICommand HospitalProfileCommand
        {
            get
            {
                _hospitalProfileCommand = _hospitalProfileCommand ?? new MvxCommand(DoHospitalProfileCommand);
                return _hospitalProfileCommand;
            }
        }

        private void DoHospitalProfileCommand()
        {
            // The task returned by OpenAsync is not awaited, so the command returns as soon as the
            // launch starts.
            Browser.OpenAsync("http://www.hospital.example/pdf/P.Book%20Print%202016.pdf");
        }

        private MvxCommand _hospitalBrochureCommand;
        public ICommand HospitalBrochureCommand
        {
            get
            {
                _hospitalBrochureCommand = _hospitalBrochureCommand ?? new MvxCommand(DoHospitalBroucherCommand);
                return _hospitalBrochureCommand;
            }
        }

        private void DoHospitalBroucherCommand()
        {
            // Passes SystemPreferred as the launch mode explicitly, whereas the profile command
            // uses the single-argument overload.
            Browser.OpenAsync("http://www.hospital.example/pdf/Hospital%20Brochure%20F%205-22-2016.PDF", BrowserLaunchMode.SystemPreferred);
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
            // DoLoad returns void, so the task created by Task.Run completes when DoLoad reaches
            // its first await, not when loading ends. Exceptions that escape DoLoad are not seen
            // through that task.
            Task.Run(()=>DoLoad());
        }

        /// <summary>
        /// Publishes a busy message, awaits the request, copies the four parts of the result into
        /// the bound properties and then clears the busy message. Because the method is async void,
        /// no caller can await its completion.
        /// </summary>
        public async void DoLoad()
        {
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });

            try
            {
                var patientAndVisitorsResult = await RefitClient.GetPatientAndVisitorsContent();
                PatientInformations = patientAndVisitorsResult.PatientInformation;
                PatientRooms = patientAndVisitorsResult.PatientRooms;
                Facilities = patientAndVisitorsResult.Facilities;
                Insurance = patientAndVisitorsResult.InsuranceCoverage;
            }
            catch (Exception exception)
            {
                // A failed request, or a null result that throws on the first assignment, ends up
                // here and leaves all four properties with their earlier values.
                ExceptionHandler.HandleException(exception, "msgConnectionError", false);
            }

            // Runs after the try/catch, so the busy indicator is cleared whether the load
            // succeeded or failed.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

        #endregion
    }
}
