/*
 * An empty view model for the social media screen that relies only on BaseViewModel behaviour.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Core.ViewModels.Home
{
    public class SocialMediaViewModel : BaseViewModel
    {
        public SocialMediaViewModel()
        {
        }
    }
}
