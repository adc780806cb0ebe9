/*
 * Loads clinic heading data for a view and reacts to image clicks. The constructor subscribes to
 * ImageClickedMessage through the inherited Messenger, storing ImageUrl and invoking
 * DoFullScreenCommand for non-empty URLs, and Dispose releases that subscription. LoadCommand
 * starts DoLoad on a thread-pool task, which wraps the remote fetch in a pair of
 * BackgroundActivityMessage publications, while NavigateCommand opens the platform map at fixed
 * coordinates.
 */
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Messages;
using Refit;
using Xamarin.Essentials;
using teltaRo.Core.ViewModels.Common;
using System;
using System.Windows.Input;
using teltaRo.Core.CommonBusiness.Contract.Dto;

namespace teltaRo.Core.ViewModels.Home
{
    public class ClinicsViewModel : BaseViewModel
    {
        /// <summary>
        /// Holds the subscription so Dispose can end it; Dispose expects the constructor to have
        /// set it.
        /// </summary>
        public MvxSubscriptionToken _imageClickToken;
        public override void Dispose()
        {
            _imageClickToken.Dispose();
        }

        public ClinicsViewModel()
        {
            _imageClickToken = Messenger.Subscribe<ImageClickedMessage>((message) =>
            {
                // A null or empty URL is ignored, so ImageUrl keeps its last value and no
                // full-screen view opens.
                if (string.IsNullOrEmpty(message.ImageUrl))
                {
                    return;
                }

                ImageUrl = message.ImageUrl;

                DoFullScreenCommand();
            });
        }

        private HeadingDto _currentHeading;

        public HeadingDto CurrentHeading
        {
            get => _currentHeading;

            set
            {
                _currentHeading = value;
                // Bound views refresh when the fetched heading is assigned after the await.
                RaisePropertyChanged(() => CurrentHeading);
            }
        }

        private MvxCommand _loadCommand;

        public ICommand LoadCommand
        {
            get
            {
                // Built once on first read, so every later read returns the same command.
                _loadCommand = _loadCommand ?? new MvxCommand(DoLoadCommand);
                return _loadCommand;
            }
        }

        public void DoLoadCommand()
        {
            // The command returns at once, and DoLoad begins on a pool thread.
            Task.Run(() =>
            {
                DoLoad();
            });
        }

        public async void DoLoad()
        {
            // Active is set true before the fetch and false after the catch, so the indicator is
            // cleared after both success and failure.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                CurrentHeading = await RefitClient.GetSolvizoClinicsData();
            }
            catch (System.Exception ex)
            {
                // On failure CurrentHeading keeps its previous value.
                ExceptionHandler.HandleException(ex, "msgConnectionError", false);
            }
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

        private MvxCommand _navigateCommand;

        public ICommand NavigateCommand
        {
            get
            {
                _navigateCommand = _navigateCommand ?? new MvxCommand(DoNavigateCommand);
                return _navigateCommand;
            }
        }

        public async void DoNavigateCommand()
        {
            await Map.OpenAsync(new Location(29.0925555, 48.1370651));
        }
    }

}
