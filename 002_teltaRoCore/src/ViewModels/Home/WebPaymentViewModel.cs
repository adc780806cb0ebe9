/*
 * Checks the outcome of a web payment for one appointment and moves to the confirmation screen
 * when the payment succeeded. The payment address and the appointment number arrive either through
 * Init or through the navigation parameters read in PrepareImpl. Both build a stub AppointmentDto
 * that carries only the number. DoLoad sends that stub to the service and replaces Appointment
 * with the returned details. If the payment status is Success, it asks the service to send the
 * appointment mail and then navigates with the full appointment. RetryCommand only closes this
 * screen.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Messages;
using teltaRo.Core.Security.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace teltaRo.Core.ViewModels.Home
{
    public class WebPaymentViewModel : BaseViewModel<Dictionary<string, object>, object>
    {
        private string _url;
        private string _appointmentNo;
        private AppointmentDto _appointment;

        public void Init(string url, string apptno)
        {
            Url = url;

            Appointment = new AppointmentDto
            {
                AppointmentNo = apptno
            };
        }

        /// <summary>
        /// Null parameters leave Url and Appointment unchanged. Each key is optional and read on
        /// its own, and a value that is not a string makes the cast throw InvalidCastException.
        /// </summary>
        protected override void PrepareImpl(Dictionary<string, object> parameters)
        {
            if (parameters == null)
                return;

            if (parameters.TryGetValue("url", out var url))
                Url = (string)url;

            if (parameters.TryGetValue("apptno", out var appointmentNo))
            {
                Appointment = new AppointmentDto
                {
                    AppointmentNo = (string)appointmentNo
                };
            }
        }

        public string Url
        {
            get => _url;
            set
            {
                _url = value;
                RaisePropertyChanged(() => Url);
            }
        }

        public string AppointmentNo
        {
            get => _appointmentNo;
            set
            {
                _appointmentNo = value;
                RaisePropertyChanged(() => AppointmentNo);
            }
        }

        /// <summary>
        /// Setting this also raises a change for AppointmentDetail, because that text is computed
        /// from this object and has no field of its own.
        /// </summary>
        public AppointmentDto Appointment 
        {
            get => _appointment;
            set
            {
                _appointment = value;
                RaisePropertyChanged(() => Appointment);
                RaisePropertyChanged(() => AppointmentDetail);
            }
        }

        /// <summary>
        /// When Appointment is null, each null-conditional part concatenates as empty text, so the
        /// string still builds. The date uses the current culture's short date pattern ("d"), so
        /// its layout follows the device locale.
        /// </summary>
        public string AppointmentDetail
        {
            get => "Your appointment has been confirmed.\n\nAppointment No: " + Appointment?.AppointmentNo + "\nDate                     : " + Appointment?.AppointmentDate.ToString("d") + "\nTime                    : " + Appointment?.AppointmentTime;
        }

        private MvxCommand<string> _navigateWithUrlCommand;
        public ICommand NavigateWithUrlCommand
        {
            get
            {
                _navigateWithUrlCommand = _navigateWithUrlCommand ?? new MvxCommand<string>(DoNavigateWithUrlCommand);
                return _navigateWithUrlCommand;
            }
        }

        private async void DoNavigateWithUrlCommand(string url)
        {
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
        /// Calls DoLoad directly on the calling thread rather than through Task.Run; control
        /// returns here at DoLoad's first await.
        /// </summary>
        public void DoLoadCommand()
        {
            DoLoad();
        }

        public async void DoLoad()
        {
            Messenger.Publish(new BackgroundActivityMessage(this)
            {
                IsActive = true
            });
            try
            {
                // Sent with the stub built by PrepareImpl or Init, so on the first load the
                // request carries only the appointment number.
                ActionResultDto<AppointmentDto> result = await RefitClient.AppointmentDetail(Appointment);

                if (result.IsValid)
                {
                    Appointment = result.Data;

                    // A valid result whose status is not Success only refreshes Appointment; the
                    // screen stays open and shows no message.
                    if (Appointment.PaymentStatus == AppointmentPaymentStatus.Success)
                    {
                        //send mail
                        await RefitClient.SendAppointmentMail(Appointment);

                        // The mail request is awaited before navigation, so if it throws, the
                        // catch below runs and no navigation happens.
                        Dictionary<string, object> queryParams = new Dictionary<string, object>
                        {
                            { "Appointment", Appointment },
                        };

                        NavigationService.Navigate<AppointmentConfirmationViewModel, Dictionary<string, object>>(queryParams);
                    }
                }
                else
                {
                    // An invalid result shows an alert with an empty title and a message in the
                    // language chosen by IsArabic.
                    await Prompt.AlertAsync(IsArabic ? "شيء ما حدث بشكل خاطئ. حاول مرة أخرى." : "Oops, something went wrong. Please try again.", "", "OK");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "msgConnectionError");
            }

            Messenger.Publish(new BackgroundActivityMessage(this)
            {
                IsActive = false
            });
        }

        private MvxCommand _retryCommand;
        public ICommand RetryCommand
        {
            get
            {
                _retryCommand = _retryCommand ?? new MvxCommand(DoRetryCommand);
                return _retryCommand;
            }
        }

        /// <summary>
        /// Closes this screen so the previous one shows again; nothing held here is reset.
        /// </summary>
        public void DoRetryCommand()
        {
            NavigationService.Close(this);
        }
    }
}
