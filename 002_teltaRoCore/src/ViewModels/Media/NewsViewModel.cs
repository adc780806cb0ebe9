/*
 * Loads the news list from a remote client on a background task and announces busy and idle states
 * through the messenger around the request. Choosing an item stores it in the shared Session and
 * navigates to the details screen. Request failures go to the exception handler with a
 * connection-error message key.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using MvvmCross.Commands;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Core.ViewModels.Media
{
    public class NewsViewModel : BaseViewModel
    {
        private List<NewsDto> _newsList;
        private MvxCommand _loadCommand;
        private MvxCommand<NewsDto> _newsCommand;


        public NewsViewModel()
        {
            
        }

        public List<NewsDto> NewsList
        {
            get => _newsList;
            set
            {
                _newsList = value;
                RaisePropertyChanged(() => NewsList);
            }
        }

        public ICommand LoadCommand
        {
            get
            {
                _loadCommand = _loadCommand ?? new MvxCommand(DoLoadCommand);
                return _loadCommand;
            }
        }

        public void DoLoadCommand()
        {
            // DoLoadCommand returns at once, and the request runs on a thread-pool thread.
            System.Threading.Tasks.Task.Run(() =>
            {
                DoLoad();
            });
        }

        public async void DoLoad()
        {
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                // Only the News member of the response is kept, and assigning it raises the change
                // notification.
                NewsList = (await RefitClient.GetNews()).News;
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "msgConnectionError");
            }
            // This message sits after the try/catch, so the busy state is cleared whether the
            // request succeeded or threw.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

        public ICommand NewsCommand
        {
            get
            {
                _newsCommand = _newsCommand ?? new MvxCommand<NewsDto>(DoNewsCommand);
                return _newsCommand;
            }
        }

        private void DoNewsCommand(NewsDto news)
        {
            // The item travels to the next screen through Session under the literal key
            // "selectedNews", and Navigate gets no argument.
            Session.Add("selectedNews", news);
            NavigationService.Navigate<NewsDetailsViewModel>();
        }
    }
}
