/*
 * Loads picture galleries from a remote client on a background task, with busy and idle messages
 * published around the request. It offers two commands, Eventdetails and PictureCommand, whose
 * handlers do the same thing. Each one puts the chosen gallery's ImageUrlList into Session under
 * ImagesListKey and then opens EventDetailsViewModel. A view can bind either command and gets the
 * same behaviour.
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
    public class PictureGalleryViewModel : BaseViewModel
    {
        private List<PictureGalleryDto> _pictures;
        private MvxCommand<PictureGalleryDto> _eventDetails;
        private MvxCommand _loadCommand;
        private MvxCommand<PictureGalleryDto> _pictureCommand;

        public PictureGalleryViewModel()
        {
           
        }


        public List<PictureGalleryDto> Pictures
        {
            get => _pictures;
            set
            {
                _pictures = value;
                RaisePropertyChanged(() => Pictures);
            }
        }

        public ICommand Eventdetails
        {
            get
            {
                _eventDetails = _eventDetails ?? new MvxCommand<PictureGalleryDto>(DoEventDetails);
                return _eventDetails;
            }
        }

        /// <summary>
        /// The gallery's image list is passed through Session rather than as a navigation
        /// parameter. The gallery argument must be non-null, since ImageUrlList is read from it
        /// directly.
        /// </summary>
        private void DoEventDetails(PictureGalleryDto gallery)
        {
            Session.Add(ImagesListKey, gallery.ImageUrlList);
            NavigationService.Navigate<EventDetailsViewModel>();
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
            // Running DoLoad inside Task.Run lets the command return immediately instead of
            // waiting on the request.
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
                // Only the Galleries member of the response is kept, and the Pictures setter
                // announces the change. If the call throws, Pictures keeps its previous value.
                Pictures = (await RefitClient.GetPictureGalleries()).Galleries;
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "msgConnectionError");
            }
            // Published after the catch so the busy indicator is reset on both success and
            // failure.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

        public ICommand PictureCommand
        {
            get
            {
                _pictureCommand = _pictureCommand ?? new MvxCommand<PictureGalleryDto>(DoPictureCommand);
                return _pictureCommand;
            }
        }

        private void DoPictureCommand(PictureGalleryDto gallery)
        {
            // Same body as DoEventDetails: same key, same target view model.
            Session.Add(ImagesListKey, gallery.ImageUrlList);
            NavigationService.Navigate<EventDetailsViewModel>();
        }
    }
}
