/*
 * Holds the video chosen on the media hub or the videos list. Init reads it from Session under
 * SelectedVideoKey, and the setter raises a change notification for binding.
 */
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Core.ViewModels.Media
{
    public class VideoViewModel : BaseViewModel
    {
        private VideoDto _video;

        public void Init()
        {
            Video = Session.Get<VideoDto>(SelectedVideoKey);
        }

        public VideoDto Video
        {
            get => _video;
            set
            {
                _video = value;
                RaisePropertyChanged(() => Video);
            }
        }
    }
}
