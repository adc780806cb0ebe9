/*
 * Loads the full list of videos and opens a chosen one. LoadCommand starts DoLoad on a thread-pool
 * task; DoLoad shows background activity, awaits RefitClient.GetVideos, assigns Videos, and then
 * clears the activity flag. Choosing a video stores it in Session under SelectedVideoKey and
 * navigates to VideoViewModel, whose Init reads that key.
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
    public class VideosListViewModel : BaseViewModel
    {
        private List<VideoDto> _videos;
        private MvxCommand<VideoDto> _selectedVideoCommand;
        private MvxCommand _loadCommand;

        public VideosListViewModel()
        {
           
        }

        public List<VideoDto> Videos
        {
            get => _videos;
            set
            {
                _videos = value;
                RaisePropertyChanged(() => Videos);
            }
        }


        public ICommand SelectedVideoCommand
        {
            get
            {
                _selectedVideoCommand = _selectedVideoCommand ?? new MvxCommand<VideoDto>(DoSelectedVideoCommand);
                return _selectedVideoCommand;
            }
        }

        /// <summary>
        /// The video is stored before Navigate because VideoViewModel picks it up in Init.
        /// </summary>
        private void DoSelectedVideoCommand(VideoDto video)
        {
            Session.Add(SelectedVideoKey, video);
            NavigationService.Navigate<VideoViewModel>();
        }

        public ICommand LoadCommand
        {
            get
            {
                _loadCommand = _loadCommand ?? new MvxCommand(DoLoadCommand);
                return _loadCommand;
            }
        }

        /// <summary>
        /// The command returns at once; nothing waits on or observes the background load.
        /// </summary>
        public void DoLoadCommand()
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                DoLoad();
            });
        }

        /// <summary>
        /// A failed request, or a null response whose Videos is read, is passed to ExceptionHandler
        /// with the "msgConnectionError" key, and Videos keeps its previous value. The IsActive
        /// false message follows the try/catch, so it is published whether or not the call
        /// succeeded.
        /// </summary>
        public async void DoLoad()
        {
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                Videos = (await RefitClient.GetVideos()).Videos;
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "msgConnectionError");
            }
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }
    }
}
