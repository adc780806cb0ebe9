/*
 * Drives a PCR test payment step. Navigation parameters supply a payment URL and a booking code.
 * LoadCommand then fetches that booking's detail from the remote client and replaces PcrTest with
 * the returned data. When payment succeeded, it sends the booking mail and navigates to the
 * appointment confirmation view, passing the test under "PCRTest". PrepareImpl has to run first so
 * PcrTest holds the code the request uses. Retry closes this view, and Location opens a map at a
 * fixed point.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using MvvmCross.Commands;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Core.ViewModels.PCR
{
    public class PCRTestPaymentViewModel : BaseViewModel<Dictionary<String, Object>, Object>
    {
        String _url;
        String _bookingId;
        PcrTestDto _pcrTest;
        MvxCommand _loadCommand;
        MvxCommand _retryCommand;
        MvxCommand _locationCommand;

        /// <summary>
        /// A missing key leaves Url or PcrTest unset, and a value that is not a string throws on
        /// the cast.
        /// </summary>
        protected override void PrepareImpl(Dictionary<String, Object> parameters)
        {
            if (parameters != null)
            {
                if (parameters.TryGetValue("url", out var urlObj))
                    Url = (String)urlObj;
                if (parameters.TryGetValue("code", out var codeObj))
                {
                    // Only the code is known here; the date and payment status arrive later with
                    // the booking detail.
                    PcrTest = new PcrTestDto { Code = (String)codeObj };
                }
            }
        }

        public String Url
        {
            get => _url;
            set { _url = value; RaisePropertyChanged(() => Url); }
        }

        public String BookingId
        {
            get => _bookingId;
            set { _bookingId = value; RaisePropertyChanged(() => BookingId); }
        }

        public PcrTestDto PcrTest
        {
            get => _pcrTest;
            set
            {
                // The display strings below are derived from PcrTest, so they are all raised again
                // when the test object is replaced.
                _pcrTest = value;

                RaisePropertyChanged(() => PcrTest);
                RaisePropertyChanged(() => PCRTestCode);
                RaisePropertyChanged(() => PCRTestDate);
                RaisePropertyChanged(() => PCRTestTime);
            }
        }

        public String PCRTestCode
        {
            // Each display string is PcrTest data prefixed with " : ", and each needs PcrTest to
            // be non-null.
            get => " : " + PcrTest.Code;
        }

        public String PCRTestDate
        {
            // "d" is the current culture's short date pattern.
            get => " : " + PcrTest.Date.ToString("d");
        }

        public String PCRTestTime
        {
            // Uses a 12-hour clock with an AM/PM designator, e.g. 14:05 shows " : 02:05 PM".
            get => " : " + PcrTest.Date.ToString("hh:mm tt");
        }

        #region Commands

        public ICommand LoadCommand => _loadCommand = _loadCommand ?? new MvxCommand(DoLoadCommand);

        public void DoLoadCommand()
        {
            // Unlike the physicians list, this load starts on the calling thread.
            DoLoad();
        }

        public async void DoLoad()
        {
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });

            try
            {
                var result = await RefitClient.GetPcrTestBookingDetail(PcrTest);

                // A valid result with any status other than Success only refreshes the display and
                // stays on this view.
                if (result.IsValid)
                {
                    PcrTest = result.Data;

                    if (PcrTest.PaymentStatus == CommonBusiness.Contract.Dto.PcrPaymentStatus.Success)
                    {
                        // The mail is sent before navigating, so if it throws, the catch handles
                        // it and navigation does not happen.
                        await RefitClient.SendPcrTestBookingMail(PcrTest);

                        var appoinmentParams = new Dictionary<String, Object>();
                        appoinmentParams.Add("PCRTest", PcrTest);

                        await NavigationService.Navigate<PCRAppointmentConfirmationViewModel, Dictionary<String, Object>>(appoinmentParams);
                    }
                }
                else
                    await Prompt.AlertAsync(IsArabic ? "شيء ما حدث بشكل خاطئ. حاول مرة أخرى." : "Oops, something went wrong. Please try again.", "", "OK");
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "msgConnectionError", false);
            }

            // Cleared on every path, because exceptions are handled above rather than rethrown.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

        public ICommand RetryCommand => _retryCommand = _retryCommand ?? new MvxCommand(DoRetryCommand);

        public void DoRetryCommand()
        {
            // Closing this view returns to the previous one, where payment can be tried again.
            NavigationService.Close(this);
        }

        public ICommand LocationCommand => _locationCommand = _locationCommand ?? new MvxCommand(DoLocationCommand);

        public async void DoLocationCommand()
        {
            // Passes fixed latitude and longitude values to the platform map app.
            await Xamarin.Essentials.Map.OpenAsync(29.3443587, 48.0840563);
        }

        #endregion
    }
}
