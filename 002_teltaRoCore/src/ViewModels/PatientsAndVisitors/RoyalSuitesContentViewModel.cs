/*
 * Shows the content items of one royal suite, which arrive through the session under
 * "SelectedRoyalSuite", and turns a published image click into a full-screen view. Init must run
 * after navigation to read that session entry. The messenger subscription lasts from construction
 * until Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Core.ViewModels.PatientsAndVisitors
{
    public class RoyalSuitesContentViewModel : BaseViewModel
    {
        public override void Dispose()
        {
            _imageClickToken.Dispose();
        }

        public RoyalSuitesContentViewModel()
        {
            // Click messages with a null or empty ImageUrl are ignored; otherwise the URL is
            // stored before DoFullScreenCommand runs, so the full-screen view gets the clicked
            // image.
            _imageClickToken = Messenger.Subscribe<ImageClickedMessage>(message =>
            {
                if (string.IsNullOrEmpty(message.ImageUrl))
                    return;

                ImageUrl = message.ImageUrl;
                DoFullScreenCommand();
            });
        }

        #region Properties

        public MvxSubscriptionToken _imageClickToken;
        private List<ContentDto> _contents;
        public List<ContentDto> Contents
        {
            get => _contents;
            set
            {
                _contents = value;
                RaisePropertyChanged(() => Contents);
            }
        }

        private List<string> _images;
        public List<string> Images
        {
            get => _images;
            set
            {
                _images = value;
                RaisePropertyChanged(() => Images);
            }
        }

        #endregion

        public void Init()
        {
            Contents = Session.Get<List<ContentDto>>("SelectedRoyalSuite");

            if (Contents != null)
            {
                // Images keeps only Image-type items and takes ContentAr or ContentEn from each,
                // according to IsArabic. When Contents is null, Images is left unchanged.
                Images = Contents.Where(x => x.Type == ContentType.Image).Select(x => IsArabic ? x.ContentAr : x.ContentEn).ToList();
            }
        }
    }
}
