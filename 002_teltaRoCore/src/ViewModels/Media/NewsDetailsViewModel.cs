/*
 * Holds the news item chosen on the media screen. Init reads it from Session under "selectedNews",
 * the key MediaViewModel.DoNewsCommand writes, and exposes it as Currentnews for binding.
 */
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Core.ViewModels.Media
{
    public class NewsDetailsViewModel : BaseViewModel
    {
        private NewsDto _currentnews;

        public void Init()
        {
            Currentnews = Session.Get<NewsDto>("selectedNews");
        }

        public NewsDto Currentnews
        {
            get => _currentnews;
            set
            {
                _currentnews = value;
                RaisePropertyChanged(() => Currentnews);
            }
        }
    }
}
