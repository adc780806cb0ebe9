/*
 * Receives a dictionary of navigation parameters and exposes two bindable flags, Privacy and
 * TermsCondition, that the view can use to choose which document to show. The flags are set only
 * from the "privacy" and "termsCondition" keys in PrepareImpl.
 */
namespace teltaRo.Core.ViewModels.Settings
{
    using System.Collections.Generic;

    using MvvmCross.Commands;

    using teltaRo.Core.Core.ExceptionHandling;
    using teltaRo.Core.CommonBusiness.Contract.Dto;
    using teltaRo.Core.Department.Contract.Dto;
    using teltaRo.Core.ViewModels.Common;
    using teltaRo.Core.ViewModels.Home;

    public class TermsConditionViewModel : BaseViewModel<Dictionary<string, object>, object>
    {
        public TermsConditionViewModel()
        {         
        }

        private bool _termCondition;
        public bool TermsCondition
        {
            get
            {
                return this._termCondition;
            }
            set
            {
                this._termCondition = value;
                this.RaisePropertyChanged(() => this.TermsCondition);
            }
        }

        private bool _privacy;
        public bool Privacy
        {
            get
            {
                return this._privacy;
            }
            set
            {
                this._privacy = value;
                this.RaisePropertyChanged(() => this.Privacy);
            }
        }

        /// <summary>
        /// A null dictionary or a missing key leaves the matching flag false. A key whose value is
        /// not a boolean makes the cast throw. If both keys are present, both flags are set.
        /// </summary>
        protected override void PrepareImpl(Dictionary<string, object> parameters)
        {
            if (parameters != null)
            {
                object privacy;
                if (parameters.TryGetValue("privacy", out privacy))
                {
                    this.Privacy = (bool)privacy;
                }

                object termsCondition;
                if (parameters.TryGetValue("termsCondition", out termsCondition))
                {
                    this.TermsCondition = (bool)termsCondition;
                }
            }
        }
    }
}
