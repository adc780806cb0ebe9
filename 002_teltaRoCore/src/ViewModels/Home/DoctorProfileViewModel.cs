/*
 * Shows the doctor stored in the session under "SelectedDoctor" and opens that doctor's feedback
 * page. The constructor subscribes to ImageClickedMessage, passing non-empty URLs to ImageUrl and
 * DoFullScreenCommand, then reads DoctorProfile from Session. Dispose releases the subscription
 * token, and FeedbackCommand opens FeedbackUrl through the inherited OpenBrowser.
 */
using System.Windows;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Home.Contract;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;
using Newtonsoft.Json;
using Refit;
using System.Windows.Input;
using Xamarin.Essentials;

namespace teltaRo.Core.ViewModels.Home
{
    public class DoctorProfileViewModel : BaseViewModel
    {

        public MvxSubscriptionToken _imageClickToken;

        /// <summary>
        /// Ends the messenger subscription made in the constructor.
        /// </summary>
        public override void Dispose()
        {
            _imageClickToken.Dispose();
        }

        public DoctorProfileViewModel()
        {
            _imageClickToken = Messenger.Subscribe<ImageClickedMessage>((message) =>
            {
                if (string.IsNullOrEmpty(message.ImageUrl))
                {
                    return;
                }

                ImageUrl = message.ImageUrl;

                DoFullScreenCommand();
            });

            // The profile is read only here, so it reflects the session entry at the time this
            // view model is built; later session changes do not update it.
            DoctorProfile = Session.Get<PhysicianDto>("SelectedDoctor");

        }

        PhysicianDto _doctorProfile;
        public PhysicianDto DoctorProfile
        {
            get => _doctorProfile;

            set
            {
                _doctorProfile = value;
                RaisePropertyChanged(() => DoctorProfile);
            }
        }

        private MvxCommand _feedbackCommand;
        public ICommand FeedbackCommand
        {
            get
            {
                _feedbackCommand = _feedbackCommand ?? new MvxCommand(DoFeedBackCommand);
                return _feedbackCommand;
            }
        }

        private async void DoFeedBackCommand()
        {
            // A null or empty FeedbackUrl opens nothing. This line reads
            // DoctorProfile.FeedbackUrl, so it expects DoctorProfile to be set.
            if (!string.IsNullOrEmpty(DoctorProfile.FeedbackUrl))
            {
                await OpenBrowser(DoctorProfile.FeedbackUrl);
            }
        }
    }
}
