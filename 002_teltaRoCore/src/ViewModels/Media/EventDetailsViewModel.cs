/*
 * Shows the images of one event and opens any of them full screen. Init reads the image URL list
 * that EventsViewModel or MediaViewModel stored in Session under ImagesListKey before navigating
 * here, so that entry must exist first. FullScreenCommand stores the list again under the literal
 * key "Images" and navigates to ImageFullScreenViewModel, passing the tapped URL in a parameter
 * dictionary.
 */
using System.Collections.Generic;
using System.Windows.Input;
using MvvmCross.Commands;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Core.ViewModels.Media
{
    public class EventDetailsViewModel : BaseViewModel
    {
        private List<string> _images;
        private string _imageUrl;
        private int _selectedIndex;
        private MvxCommand<string> _fullScreenCommand;

        public EventDetailsViewModel()
        {
           
        }

        /// <summary>
        /// Session is read here rather than in the constructor, so the list reflects what the
        /// previous screen stored just before navigating.
        /// </summary>
        public void Init()
        {
            Images = Session.Get<List<string>>(ImagesListKey);
        }


        public List<string> Images
        {
            get => _images;
            set
            {
                _images = value;
                RaisePropertyChanged(() => Images);
            }
        }

        public string ImageUrl
        {
            get => _imageUrl;
            set
            {
                _imageUrl = value;
                RaisePropertyChanged(() => ImageUrl);
            }
        }

        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                _selectedIndex = value;
                RaisePropertyChanged(() => SelectedIndex);
            }
        }

        /// <summary>
        /// The command is created on first access and the same instance is returned afterwards, so
        /// bindings always see one command object.
        /// </summary>
        public ICommand FullScreenCommand
        {
            get
            {
                _fullScreenCommand = _fullScreenCommand ?? new MvxCommand<string>(DoFullScreenCommand);
                return _fullScreenCommand;
            }
        }

        /// <summary>
        /// Item is the URL of the tapped image. The list goes through Session under "Images" and is
        /// added before Navigate; the parameters carry "url" and "isSingleImage" set to false.
        /// </summary>
        private void DoFullScreenCommand(string item)
        {
            Session.Add("Images", Images);
            NavigationService.Navigate<ImageFullScreenViewModel, Dictionary<string, object>>(new Dictionary<string, object>()
            {
                {"url", item},
                {"isSingleImage", false}
            });
        }
    }
}
