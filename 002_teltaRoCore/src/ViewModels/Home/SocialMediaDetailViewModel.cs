/*
 * Holds the image address for a social media detail screen. Preparation takes it from the
 * navigation parameters, and the view binds to it through ImageUrl.
 */
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using teltaRo.Core.Core.ExceptionHandling;
using System.Collections.Generic;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Core.ViewModels.Home
{
    public class SocialMediaDetailViewModel : BaseViewModel<Dictionary<string, object>, object>
    {
        private string _imageUrl;

        public SocialMediaDetailViewModel() {

        }
        protected override void PrepareImpl(Dictionary<string, object> parameters)
        {
            // ImageUrl stays unchanged when parameters are null or have no "url" key. A non-string
            // value under that key makes the cast throw.
            if (parameters != null
                && parameters.TryGetValue("url", out object url))
            {
                this.ImageUrl = (string)url;
            }
        }
        public string ImageUrl
        {
            get
            {
                return _imageUrl;
            }
            set
            {
                _imageUrl = value;
                RaisePropertyChanged(() => ImageUrl);
            }
        }
    }
}
