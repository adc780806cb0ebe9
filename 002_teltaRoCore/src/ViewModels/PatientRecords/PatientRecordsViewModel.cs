/*
 * Fetches the current user's patient records through the Refit client and exposes the lab reports
 * for binding. Tapping a lab report opens it in the PDF viewer with download allowed, and
 * VisitCommand opens an external browser page. The lab list starts empty and only DoLoadCommand
 * replaces it, so LoadCommand has to run before anything shows.
 */
using System.Collections.Generic;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Messages;
using teltaRo.Core.Report.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using Xamarin.Essentials;

namespace teltaRo.Core.ViewModels.PatientRecords
{
    public class PatientRecordsViewModel : BaseViewModel
    {
        public PatientRecordsViewModel()
        {
            // Title is chosen once, when the view model is constructed, from the IsArabic flag.
            Title = IsArabic ? "سجلات المرضى" : "Patient records";
        }

        #region Properties

        /// <summary>
        /// Starts as an empty list rather than null, so a view bound before loading sees zero
        /// items.
        /// </summary>
        private List<BraritixPatientLabResultDto> _labReports = new List<BraritixPatientLabResultDto>();
        public List<BraritixPatientLabResultDto> LabReports
        {
            get => _labReports;
            set
            {
                _labReports = value;
                // The setter raises the change notification, so the list must be replaced as a
                // whole; adding to the existing List in place would not notify the view.
                RaisePropertyChanged(() => LabReports);
            }
        }

        private List<PatientRecordDto> _radiologyReports = new List<PatientRecordDto>();
        public List<PatientRecordDto> RadiologyReports
        {
            get => _radiologyReports;
            set
            {
                _radiologyReports = value;
                RaisePropertyChanged(() => RadiologyReports);
            }
        }
        #endregion

        #region Comands

        private MvxCommand<BraritixPatientLabResultDto> _selectedReportCommand;
        public ICommand SelectedReportCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned after
                // that.
                _selectedReportCommand = _selectedReportCommand ?? new MvxCommand<BraritixPatientLabResultDto>(DoSelectedReportCommand);
                return _selectedReportCommand;
            }
        }

        /// <summary>
        /// Builds the navigation parameters from the tapped report, using form_no both as the title
        /// and, with ".pdf" appended, as the file name; for example, form_no "A12" gives the file
        /// name "A12.pdf".
        /// </summary>
        private async void DoSelectedReportCommand(BraritixPatientLabResultDto report)
        {
            var reportLink = report.rep_link;
            var title = report.form_no;

            await NavigationService.Navigate<PdfContentViewModel, Dictionary<string, object>>(new Dictionary<string, object>()
            {
                { "ContentUrl", reportLink },
                { "Title", title },
                { "FileName", report.form_no + ".pdf"},
                { "AllowDownload", true }
            });
        }

        private MvxCommand<bool> _loadCommand;
        public ICommand LoadCommand
        {
            get
            {
                _loadCommand = _loadCommand ?? new MvxCommand<bool>(DoLoadCommand);
                return _loadCommand;
            }
        }

        /// <summary>
        /// With showProgress true the request is bracketed by an on and an off
        /// BackgroundActivityMessage; with false neither is published.
        /// </summary>
        private async void DoLoadCommand(bool showProgress = true)
        {
            if(showProgress)
                Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });

            try
            {
                // Only LabReports is taken from the response; if the call throws, the previous
                // list stays as it was.
                var patientRecord = await RefitClient.GetPatientRecords(CurrentUser);
                LabReports = patientRecord.LabReports;

            }
            catch (System.Exception exception)
            {
                // Exceptions are handed to the shared handler with a message key instead of
                // propagating, so the code below still clears the progress indicator.
                ExceptionHandler.HandleException(exception, "msgConnectiond", false);
            }

            if (showProgress)
                Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

        private MvxCommand _visitCommand;
        public ICommand VisitCommand
        {
            get
            {
                _visitCommand = _visitCommand ?? new MvxCommand(DoVisitCommand);
                return _visitCommand;
            }
        }

        private void DoVisitCommand()
        {
            // The browser launch is started without awaiting it, so the command returns at once.
            Browser.OpenAsync("https://radiologyimages.hospital.example/PHR/", BrowserLaunchMode.External);
        }

        #endregion
    }
}
