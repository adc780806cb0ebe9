/*
 * Displays one heading chosen on the department headings list. Init reads the heading stored under
 * "SelectedHeading" and exposes it as CurrentHeading with change notification. Image-click
 * messages with a non-empty URL set ImageUrl and open the full-screen view, and Dispose releases
 * that subscription.
 */
using System;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Xamarin.Essentials;

namespace teltaRo.Core.ViewModels.Departments
{
    public class DepartmentViewModel : BaseViewModel
    {
        #region /* PROTECTED PRIVATE MEMBERS  */
        /// <summary>
        /// Held so Dispose can end the subscription.
        /// </summary>
        public MvxSubscriptionToken _imageClickToken;
        private HeadingDto _currentHeading;


        #endregion

        #region /* CONSTRUCTIONS */

        public DepartmentViewModel()
            : base()
        {

            // There is no platform check here, so clicks open full screen on Android as well.
            _imageClickToken = Messenger.Subscribe<ImageClickedMessage>((message) =>
            {
                if (string.IsNullOrEmpty(message.ImageUrl))
                    return;

                ImageUrl = message.ImageUrl;
                DoFullScreenCommand();
            });

        }
        public override void Dispose()
        {
            _imageClickToken.Dispose();
        }
        #endregion

        #region /* UTILITIES */
        public void Init()
        {
            CurrentHeading = Session.Get<HeadingDto>("SelectedHeading");

        }
        #endregion

        #region /* NAVIGATION PROPERTIES */     

       


        public HeadingDto CurrentHeading
        {
            get { return _currentHeading; }
            set { _currentHeading = value; RaisePropertyChanged(() => CurrentHeading); }
        }
        #endregion

    }
}
