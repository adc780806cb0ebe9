/*
 * Shows one image full screen or steps through a list of them. The starting URL and the
 * single/multi flag arrive either through Init or through the navigation dictionary in
 * PrepareImpl. In multi mode the list comes from Session under "Images", and SelectedIndex is the
 * URL's position in it. The previous and next commands move SelectedIndex by one and set ImageUrl
 * to that entry, stopping at either end.
 */
namespace teltaRo.Core.ViewModels.Common
{
    using global::MvvmCross.Commands;
    using System.Collections.Generic;
    using System.Windows.Input;

    public class ImageFullScreenViewModel : BaseViewModel<Dictionary<string, object>, object>
    {
        bool _isSingleImage;
        /// <summary>
        /// Does nothing for a null or empty URL, so IsSingleImage and ImageUrl keep their earlier
        /// values.
        /// </summary>
        public void Init(string url, bool isSingleImage)
        {
            if(!string.IsNullOrEmpty(url))
            {
                IsSingleImage = isSingleImage;
                ImageUrl = url;
                if(!isSingleImage)
                {
                    Images = Session.Get<List<string>>("Images");
                    // IndexOf returns -1 when the URL isn't in the list; then the previous command
                    // does nothing and the first next jumps to index 0.
                    SelectedIndex = Images.IndexOf(ImageUrl);
                }
            }
        }
        protected override void PrepareImpl(Dictionary<string, object> parameters)
        {
            if(parameters != null)
            {
                // The "url" entry is read before "isSingleImage" so that IndexOf below searches
                // for the new URL; the casts expect a string and a bool.
                if (parameters.TryGetValue("url", out var url))
                {
                    ImageUrl = (string)url;
                }

                // Without an "isSingleImage" entry the list is never loaded and the flag keeps its
                // default of false.
                if (parameters.TryGetValue("isSingleImage", out var single))
                {
                    IsSingleImage = (bool)single;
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
            set { _isSingleImage = value; RaisePropertyChanged(() => IsSingleImage); }
        }

        int _selectedIndex;
        public int SelectedIndex
        {
            get => _selectedIndex;
            set { _selectedIndex = value; RaisePropertyChanged(() => SelectedIndex); }
        }

        List<string> _images;
        public List<string> Images
        {
            get => _images;
            set { _images = value; RaisePropertyChanged(() => Images); }
        }

        string _imageUrl;
        public string ImageUrl
        {
            get => _imageUrl;
            set { _imageUrl = value; RaisePropertyChanged(() => ImageUrl); }
        }


        MvxCommand _previousImageCommand;
        public virtual ICommand PreviousImageCommand =>
            _previousImageCommand = _previousImageCommand ?? new MvxCommand(DoPreviousImageCommand);

        public void DoPreviousImageCommand()
        {
            if (SelectedIndex > 0)
            {
                // The pre-decrement writes the new index through the setter and then uses it: with
                // SelectedIndex 2 it becomes 1, and ImageUrl becomes Images[1].
                ImageUrl = Images[--SelectedIndex];
            }  
        }

        MvxCommand _nextImageCommand;
        public virtual ICommand NextImageCommand =>
            _nextImageCommand = _nextImageCommand ?? new MvxCommand(DoNextImageCommand);


        public void DoNextImageCommand()
        {
            // With 3 images the last valid index is 2, so at index 2 the command does nothing.
            if (SelectedIndex < Images.Count - 1)
            {
                ImageUrl = Images[++SelectedIndex];
            }
        }
    }
}
