/*
 * Shows one achievement heading that AchievementsListViewModel put in Session, and its images.
 * Init reads the heading and builds the image list in the current language. A messenger
 * subscription made in the constructor opens an image full screen when an ImageClickedMessage
 * arrives. Dispose ends that subscription.
 */
using MvvmCross.Plugin.Messenger;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace teltaRo.Core.ViewModels.Achievements
{
    public class AchievementsViewModel : BaseViewModel
    {
        public MvxSubscriptionToken _imageClickToken;

        public AchievementsViewModel()
        {
            // The token is kept in a field because the subscription lasts only while the token is
            // alive and not disposed.
            _imageClickToken = Messenger.Subscribe<ImageClickedMessage>((message) =>
            {
                // Messages with no image URL are ignored, so full screen never opens without an
                // image.
                if (string.IsNullOrEmpty(message.ImageUrl))
                    return;

                ImageUrl = message.ImageUrl;

                // ImageUrl is set just before, so the full-screen command uses the clicked image.
                DoFullScreenCommand();
            });
        }

        public override void Dispose()
        {
            _imageClickToken.Dispose();
        }

        HeadingDto _currentHeading;
        public HeadingDto CurrentHeading
        {
            get
            {
                return _currentHeading;
            }
            set
            {
                _currentHeading = value;
                RaisePropertyChanged(() => CurrentHeading);
            }
        }

        List<string> _images;
        public List<string> Images
        {
            get { return _images; }
            set { _images = value; RaisePropertyChanged(() => Images); }
        }

        /// <summary>
        /// Must run after AchievementsListViewModel.ShowDetail has stored "SelectedHeading"; if the
        /// key holds nothing, CurrentHeading is null and Images keeps its old value.
        /// </summary>
        public void Init()
        {
            CurrentHeading = Session.Get<HeadingDto>("SelectedHeading");

            if (CurrentHeading != null)
            {
                // Same filter as the About Us screen: only Image contents, each as its Arabic or
                // English text as IsArabic says.
                Images = CurrentHeading.Contents.Where(x => x.Type == CommonBusiness.Contract.Dto.ContentType.Image).Select(x =>
                {
                    return IsArabic ?
                        x.ContentAr :
                        x.ContentEn;

                }).ToList();
            }
        }
    }
}
