/*
 * Lists achievement headings and opens one in detail. DoLoad fetches the headings through
 * RefitClient off the calling thread and publishes a busy message before and after. ShowDetail
 * stores the chosen heading in Session under "SelectedHeading" and then navigates to
 * AchievementsViewModel, which reads that same key, so the store must come before the navigation.
 */
using MvvmCross.Commands;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using System.Collections.Generic;
using System.Windows.Input;
using System;
using teltaRo.Core.Messages;

namespace teltaRo.Core.ViewModels.Achievements
{
    public class AchievementsListViewModel : BaseViewModel
    {
        List<HeadingDto> _headings;

        public AchievementsListViewModel()
        {

        }

        public List<HeadingDto> Headings
        {
            get { return _headings; }
            set
            {
                _headings = value;
                RaisePropertyChanged(() => Headings);
            }
        }

        public ICommand ShowDetailCommand
        {
            get
            {
                // Each read of the getter builds a new command, unlike LoadCommand, which is
                // cached.
                return new MvxCommand<HeadingDto>(ShowDetail);
            }
        }


        private void ShowDetail(HeadingDto selectedHeading)
        {
            // The key must match the one AchievementsViewModel.Init reads.
            Session.Add("SelectedHeading", selectedHeading);
            NavigationService.Navigate<AchievementsViewModel>();
        }

        #region Commands

        MvxCommand _loadCommand;
        public ICommand LoadCommand
        {
            get
            {
                _loadCommand = _loadCommand ??
                    new MvxCommand(DoLoadCommand);
                return _loadCommand;
            }
        }

        public void DoLoadCommand()
        {
            // Runs the load on a thread-pool thread; DoLoad is async void, so the task ends at its
            // first await and errors must be caught inside DoLoad.
            System.Threading.Tasks.Task.Run(() => DoLoad());
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Serves content to the view.
        /// </summary>
        public async void DoLoad()
        {
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });

            try
            {
                // Any failure in the request is passed to the handler with the
                // "msgConnectionError" key, and Headings keeps its old value.
                Headings = (await RefitClient.GetAchievementsContent()).Headings;
            }
            catch (Exception ex)
            {
                Core.ExceptionHandling.ExceptionHandler.HandleException(ex, "msgConnectionError");
            }

            // Published after the try/catch, so the busy indicator is cleared when an error is
            // caught as well as on success.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

        #endregion
    }
}
