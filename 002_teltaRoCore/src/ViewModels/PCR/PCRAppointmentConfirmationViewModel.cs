/*
 * Receives the PCR test chosen on the previous screen through the navigation parameter dictionary
 * and exposes it as PcrTest for the confirmation view.
 */
namespace teltaRo.Core.ViewModels.PCR
{
    using System.Collections.Generic;

    using Acr.UserDialogs;

    using MvvmCross.Commands;
    using MvvmCross.Plugin.Messenger;

    using teltaRo.Core.Core.ExceptionHandling;
    using teltaRo.Core.CommonBusiness.Contract.Dto;
    using teltaRo.Core.Localization;
    using teltaRo.Core.Messages;
    using teltaRo.Core.Security.Contract.Dto;
    using teltaRo.Core.ViewModels.Common;

    public class PCRAppointmentConfirmationViewModel : BaseViewModel<Dictionary<string, object>>
    {
        /// <summary>
        /// A null dictionary or a missing "PCRTest" key leaves PcrTest unchanged.
        /// </summary>
        protected override void PrepareImpl(Dictionary<string, object> parameters)
        {
            if (parameters != null)
            {
                object pcrTest;
                if (parameters.TryGetValue("PCRTest", out pcrTest))
                {
                    // The direct cast throws if the stored value is not a PcrTestDto; a stored
                    // null is accepted and sets PcrTest to null.
                    this.PcrTest = (PcrTestDto)pcrTest;
                }
            }
        }

        public PcrTestDto PcrTest { get; set; }
    }
}
