/*
 * Lists health information headings fetched from the API and opens the guidelines screen for one
 * of them. LoadCommand starts DoLoad on a thread-pool task. DoLoad brackets the fetch with
 * activity-on and activity-off messages, replaces Headings with the result, and sends errors to
 * the exception handler. ShowDetailCommand stores the chosen heading under "SelectedHeading"
 * before navigating to GuidelinesandLeafletsViewModel. Image clicks with a non-empty URL open the
 * full-screen view, and Dispose ends that subscription.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.HealthInformation;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Xamarin.Essentials;
using System.Threading.Tasks;

namespace teltaRo.Core.ViewModels.HealthInformation
{
    public class HealthInformationListViewModel : BaseViewModel
    {
        #region /* PROTECTED PRIVATE MEMBERS  */
        public MvxSubscriptionToken _imageClickToken;
        private MvvmCross.Commands.MvxCommand _loadCommand;


        public override void Dispose()
        {
            _imageClickToken.Dispose();
        }
        /// <summary>
        /// Starts empty so bindings have a list before the first load completes.
        /// </summary>
        private List<HeadingDto> _headings = new System.Collections.Generic.List<HeadingDto>();

        #endregion

        #region /* CONSTRUCTIONS */

        public HealthInformationListViewModel()
            : base()
        {

            _imageClickToken = Messenger.Subscribe<ImageClickedMessage>((message) =>
            {
                if (string.IsNullOrEmpty(message.ImageUrl))
                    return;

                ImageUrl = message.ImageUrl;
                DoFullScreenCommand();
            });

        }


        #endregion

        #region /* NAVIGATION PROPERTIES */

        public List<HeadingDto> Headings
        {
            get
            {
                return _headings;
            }
            set
            {
                _headings = value;
                RaisePropertyChanged(() => Headings);
            }
        }

        /// <summary>
        /// Builds a new command on every read, unlike LoadCommand, which is created once and
        /// cached.
        /// </summary>
        public ICommand ShowDetailCommand => new MvxCommand<HeadingDto>(ShowDetail);

        void ShowDetail(HeadingDto selectedHeading)
        {
            // GuidelinesandLeafletsViewModel.Init reads this key back, so it must be written
            // before navigating.
            Session.Add("SelectedHeading", selectedHeading);
            NavigationService.Navigate<GuidelinesandLeafletsViewModel>();
        }
		#endregion

		#region /* LAOD */

		public ICommand LoadCommand
		{
			get
			{
				_loadCommand = _loadCommand ?? new MvvmCross.Commands.MvxCommand(DoLoadCommand);
				return _loadCommand;
			}
		}
		public void DoLoadCommand()
		{
            // Returns immediately; the task finishes at DoLoad's first await, so no caller
            // observes when loading completes.
            Task.Run(() => DoLoad());
		}

        public async void DoLoad()
        {
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                var result = await RefitClient.GetHealthInformationContent();
                // Replaces the whole list and raises one change notification; on failure the
                // previous list, initially empty, stays in place.
                Headings = result.Headings;

            }
            catch (Exception ex)
            {

                ExceptionHandler.HandleException(ex, "msgConnectionError", false);
            }

            // Sent both after success and after a handled exception, so the activity indicator is
            // turned off in either case.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });

           
        }

		#endregion

	}
}
