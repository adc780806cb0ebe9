/*
 * Holds the state of an image viewer: the current image URL, whether it is shown alone and, for a
 * gallery, the URL list read from the session under "Images" with the current position. Init and
 * PrepareImpl both fill the same properties. The previous and next commands then move
 * SelectedIndex and ImageUrl together. Each property setter raises a change notification so bound
 * views refresh.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace teltaRo.Core.ViewModels.Common
{
    public class ImageViewModel : BaseViewModel<Dictionary<string, object>, Object>
    {
        private bool _isSingleImage;
        private int _selectedIndex;
        private List<string> _images;
        private string _imageUrl;
        private MvxCommand _previousImageCommand;
        private MvxCommand _nextImageCommand;

        public void Init(string url, bool isSingleImage)
        {
            IsSingleImage = isSingleImage;
            ImageUrl = url;
            if (!isSingleImage)
            {
                Images = Session.Get<List<string>>("Images");
                // If the URL is not in the list, IndexOf gives -1. Next then moves to index 0, and
                // Previous does nothing.
                SelectedIndex = Images.IndexOf(ImageUrl);
            }
        }

        protected override void PrepareImpl(Dictionary<string, object> parameters)
        {
            if (parameters != null)
            {
                if (parameters.TryGetValue("url", out var url))
                {
                    ImageUrl = (string)url;
                }

                // The gallery is loaded only when this key is present. The url key is read first
                // so that IndexOf can find ImageUrl.
                if (parameters.TryGetValue("isSingleImage", out var isSingleImage))
                {
                    IsSingleImage = (bool)isSingleImage;
                    if (!IsSingleImage)
                    {
                        Images = Session.Get<List<string>>("Images");
                        SelectedIndex = Images.IndexOf(ImageUrl);
                    }
                }
            }
        }

        public bool IsSingleImage
        {
            get => _isSingleImage;
            set
            {
                _isSingleImage = value;
                RaisePropertyChanged(() => IsSingleImage);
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

        public virtual ICommand PreviousImageCommand
        {
            get
            {
                // Created on first access and reused after that, so bindings always get the same
                // command instance.
                _previousImageCommand = _previousImageCommand ?? new MvxCommand(DoPreviousImageCommand);
                return _previousImageCommand;
            }
        }

        public void DoPreviousImageCommand()
        {
            if (SelectedIndex > 0)
            {
                // The pre-decrement stores the new index through the setter before it is used. For
                // example, index 2 becomes 1 and shows Images[1].
                ImageUrl = Images[--SelectedIndex];
            }
        }

        public virtual ICommand NextImageCommand
        {
            get
            {
                _nextImageCommand = _nextImageCommand ?? new MvxCommand(DoNextImageCommand);
                return _nextImageCommand;
            }
        }

        public void DoNextImageCommand()
        {
            // Stops at the last entry. With 3 images, index 2 stays put.
            if (SelectedIndex < Images.Count - 1)
            {
                ImageUrl = Images[++SelectedIndex];
            }
        }
    }
}
