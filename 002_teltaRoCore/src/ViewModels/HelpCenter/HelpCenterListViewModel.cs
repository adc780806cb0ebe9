/*
 * Shows the help-center headings and sends each selection to its own screen. LoadCommand starts
 * DoLoad off the calling thread. DoLoad fetches the patient-and-visitor content, appends four
 * fixed headings to the service's list, and stores the result in PatientInformations together with
 * the Facilities heading. ShowDetail then finds the tapped heading by its position in that list.
 * Depending on the position, it navigates with the heading as a parameter, opens a PDF screen,
 * opens the other-services screen, or opens the feedback page in a browser. DoLoad switches a busy
 * indicator on and off around the load by publishing BackgroundActivityMessage.
 */
using MvvmCross.Commands;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;

namespace teltaRo.Core.ViewModels.HelpCenter
{
    public class HelpCenterListViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts as an empty list, not null, so bindings and ShowDetail see a list before the
        /// first load; DoLoad replaces it with a new list instead of changing this one.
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

        /// <summary>
        /// Builds a new command on every read, unlike the cached commands below, so each binding
        /// gets its own instance.
        /// </summary>
        public ICommand ShowDetailCommand
        {
            get
            {
                return new MvxCommand<HeadingDto>(ShowDetail);
            }
        }

        /// <summary>
        /// The heading is both stored in Session and passed in the navigation parameters, so the
        /// target screen can read it from either place.
        /// </summary>
        private void ShowDetail(HeadingDto selectedHeading)
        {
            Session.Add("SelectedPatientHeading", selectedHeading);

            var queryParams = new Dictionary<string, object>
            {
                { "SelectedPatientHeading", selectedHeading },
            };

            // Matching is by list position and by reference, so it depends on the order DoLoad
            // builds: the service's headings come first and the four appended ones follow. With
            // two service headings, indexes 0 and 1 are those two, and indexes 2 to 5 are Hospital
            // Guide, Delivery Packages, Other Services and Feedback. A heading matching none of
            // the six positions falls through and nothing happens.
            if (selectedHeading == PatientInformations[0])//How To Book An Appointment
                NavigationService.Navigate<HowToBookAppointmentViewModel, Dictionary<string, object>>(queryParams);
            else if (selectedHeading == PatientInformations[1])//Arrival On The Ward
                NavigationService.Navigate<ArrivalOnTheWardViewModel, Dictionary<string, object>>(queryParams);
            else if (selectedHeading == PatientInformations[2])//Hospital Guide
                DoPatientHandBookCommand();
            else if (selectedHeading == PatientInformations[3])//Delivery Packages
                DoDeliveryPackagesCommand();
            else if (selectedHeading == PatientInformations[4])//Other Services
                DoFacilitiesCommand();
            else if (selectedHeading == PatientInformations[5])//Feedback
                DoFeedbackCommand();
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

        /// <summary>
        /// Opens the shared PDF screen with a title chosen by IsArabic, a file name, and the
        /// address the document is loaded from.
        /// </summary>
        private void DoDeliveryPackagesCommand()
        {
            Dictionary<string, object> queryParams = new Dictionary<string, object>
            {
                { "Title", IsArabic ? "أسعار الولادة" : "Delivery Packages" },
                { "FileName", "DeliveryPackages.pdf" },
                { "ContentUrl", "http://www.hospital.example/pdf/Delivery_Packages.pdf" }
            };

            NavigationService.Navigate<PdfContentViewModel, Dictionary<string, object>>(queryParams);
        }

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

        private MvxCommand _facilitiesCommand;
        public ICommand FacilitiesCommand
        {
            get
            {
                _facilitiesCommand = _facilitiesCommand ?? new MvxCommand(DoFacilitiesCommand);
                return _facilitiesCommand;
            }
        }

        /// <summary>
        /// Uses the Facilities heading stored by DoLoad; if no load has finished yet, null is what
        /// gets put into Session and the parameters.
        /// </summary>
        private void DoFacilitiesCommand()
        {
            Session.Add("SelectedPatientHeading", Facilities);

            var queryParams = new Dictionary<string, object>
            {
                { "SelectedPatientHeading", Facilities },
            };

            NavigationService.Navigate<OtherServicesViewModel, Dictionary<string, object>>(queryParams);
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

        /// <summary>
        /// Same parameter shape as DoDeliveryPackagesCommand; only the title changes with IsArabic,
        /// and the content address is the same in both languages.
        /// </summary>
        private void DoPatientHandBookCommand()
        {
            Dictionary<string, object> queryParams = new Dictionary<string, object>
            {
                { "Title", IsArabic ? "دليل المستشفى" : "Hospital Guide" },
                { "FileName", "HospitalGuide.pdf" },
                { "ContentUrl", "http://www.hospital.example/pdf/handbook_en.pdf" }
            };

            NavigationService.Navigate<PdfContentViewModel, Dictionary<string, object>>(queryParams);
        }

        /// <summary>
        /// async void, and ShowDetail calls it without awaiting, so the caller returns before the
        /// browser opens and no failure from OpenAsync reaches the caller.
        /// </summary>
        public async void DoFeedbackCommand()
        {
            await Browser.OpenAsync("https://smiley.link/PSBWQ", BrowserLaunchMode.SystemPreferred);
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

        /// <summary>
        /// Queues DoLoad on the thread pool. Because DoLoad is async void, the queued work ends at
        /// DoLoad's first await, and nothing waits for the load to finish.
        /// </summary>
        public void DoLoadCommand()
        {
            Task.Run(() => { DoLoad(); });
        }

        public async void DoLoad()
        {
            // Turns the busy indicator on. The matching off message at the end is sent after
            // success and after a handled failure alike, because the catch does not rethrow.
            Messenger.Publish(new BackgroundActivityMessage(this)
            {
                IsActive = true
            });

            try
            {
                PatientAndVisitorsResultDto resultDto = await RefitClient.GetPatientAndVisitorsContent();

                // The four fixed headings are added after the service's entries, in the order
                // ShowDetail's indexes expect; they carry only their two names.
                resultDto.PatientInformation.Add(new HeadingDto
                {
                    NameEn = "Hospital Guide",
                    NameAr = "دليل المستشفى",
                });

                resultDto.PatientInformation.Add(new HeadingDto
                {
                    NameEn = "Delivery Packages",
                    NameAr = "حزم التسليم",
                });

                resultDto.PatientInformation.Add(new HeadingDto
                {
                    NameEn = "Other Services",
                    NameAr = "خدمات أخرى",
                });

                resultDto.PatientInformation.Add(new HeadingDto
                {
                    NameEn = "Feedback",
                    NameAr = "استجابة",
                });
                // Stores the same list the headings were just added to; the setter raises the
                // change so the view rebinds.
                PatientInformations = resultDto.PatientInformation;

                Facilities = resultDto.Facilities;
            }
            catch (Exception ex)
            {
                // Failures from the call or from the appends, such as a null PatientInformation
                // list, go to the shared handler with the connection-error message key.
                // PatientInformations and Facilities keep their earlier values in that case.
                ExceptionHandler.HandleException(ex, "msgConnectionError");
            }

            Messenger.Publish(new BackgroundActivityMessage(this)
            {
                IsActive = false
            });
        }
    }
}
