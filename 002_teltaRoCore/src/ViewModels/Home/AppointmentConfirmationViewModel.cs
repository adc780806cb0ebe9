/*
 * Holds the appointment passed in through navigation parameters so that a confirmation screen can
 * bind to it.
 */
using System.Collections.Generic;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Core.ViewModels.Home
{
    public class AppointmentConfirmationViewModel : BaseViewModel<Dictionary<string, object>>
    {
        public AppointmentConfirmationViewModel()
        {
        }

        protected override void PrepareImpl(Dictionary<string, object> parameters)
        {
            if (parameters != null)
            {
                if (parameters.TryGetValue("Appointment", out var appointment))
                {
                    // A missing key or a null dictionary leaves Appointment null. A value of
                    // another type throws InvalidCastException here.
                    this.Appointment = (AppointmentDto)appointment;
                }
            }
        }

        public AppointmentDto Appointment { get; set; }

    }
}
