/*
 * Backs the media hub, which shows articles, events, news and videos and opens a single item or
 * the full list for each. LoadCommand runs DoLoad on a thread-pool task; it brackets one
 * GetNewsAndMedia request with BackgroundActivityMessage on and off, and assigns all four lists
 * only when the response reports IsValid. Item commands hand the chosen item to the next screen
 * through Session, under the key that screen's Init reads, and then navigate. Articles are opened
 * in the system browser instead. The All* commands navigate to list screens without passing
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using MvvmCross.Commands;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Home;

namespace teltaRo.Core.ViewModels.Media  
{ 
    public class MediaViewModel : BaseViewModel
    {
        private List<ArticleDto> _articles;
        private List<EventDto> _events;
        private List<NewsDto> _news;
        private List<VideoDto> _videos;

        private MvxCommand<EventDto> _eventsCommand;
        private MvxCommand<ArticleDto> _articleCommand;
        private MvxCommand<NewsDto> _newsCommand;
        private MvxCommand _magazineCommand;
        private MvxCommand<VideoDto> _videoCommand;
        private MvxCommand _pictureCommand;
        private MvxCommand _allEventsCommand;
        private MvxCommand _allArticlesCommand;
        private MvxCommand _allNewsCommand;
        private MvxCommand _allVideosCommand;
        private MvxCommand _loadCommand;


        public MediaViewModel()
        {
           
        }

        /// <summary>
        /// Articles, Events, News and Videos are assigned together by DoLoad, each setter raising
        /// its own change notification.
        /// </summary>
        public List<ArticleDto> Articles
        {
            get => _articles;
            set
            {
                _articles = value;
                RaisePropertyChanged(() => Articles);
            }
        }

        public List<EventDto> Events
        {
            get => _events;
            set
            {
                _events = value;
                RaisePropertyChanged(() => Events);
            }
        }

        public List<NewsDto> News
        {
            get => _news;
            set
            {
                _news = value;
                RaisePropertyChanged(() => News);
            }
        }

        public List<VideoDto> Videos
        {
            get => _videos;
            set
            {
                _videos = value;
                RaisePropertyChanged(() => Videos);
            }
        }

        /// <summary>
        /// MvxCommand&lt;EventDto&gt; binds the method group to the DoEventsCommand overload that
        /// takes an EventDto. A parameterless overload of the same name serves AllEventsCommand, so
        /// renaming or removing either one changes which method a command calls.
        /// </summary>
        public virtual ICommand EventsCommand
        {
            get
            {
                _eventsCommand = _eventsCommand ?? new MvxCommand<EventDto>(DoEventsCommand);
                return _eventsCommand;
            }
        }

        /// <summary>
        /// Same hand-off as EventsViewModel.DoEventDetails: the image list goes into Session under
        /// ImagesListKey before navigating to EventDetailsViewModel. A null event throws when
        /// ImageUrlList is read.
        /// </summary>
        public void DoEventsCommand(EventDto @event)
        {
            Session.Add(ImagesListKey, @event.ImageUrlList);
            NavigationService.Navigate<EventDetailsViewModel>();
        }

        public virtual ICommand ArticleCommand
        {
            get
            {
                _articleCommand = _articleCommand ?? new MvxCommand<ArticleDto>(DoArticleCommand);
                return _articleCommand;
            }
        }
        /// <summary>
        /// The Task from OpenAsync is not awaited, so the command returns before the browser opens.
        /// A null article throws when Link is read.
        /// </summary>
        public void DoArticleCommand(ArticleDto article)
        {
            Xamarin.Essentials.Browser.OpenAsync(article.Link);
        }

        public virtual ICommand NewsCommand
        {
            get
            {
                _newsCommand = _newsCommand ?? new MvxCommand<NewsDto>(DoNewsCommand);
                return _newsCommand;
            }
        }
        /// <summary>
        /// The literal "selectedNews" must match the key NewsDetailsViewModel.Init reads, or the
        /// details screen gets no item.
        /// </summary>
        public void DoNewsCommand(NewsDto news)
        {
            Session.Add("selectedNews", news);
            NavigationService.Navigate<NewsDetailsViewModel>();
        }

        public virtual ICommand MagazineCommand
        {
            get
            {
                _magazineCommand = _magazineCommand ?? new MvxCommand(DoMagazineCommand);
                return _magazineCommand;
            }
        }
        public void DoMagazineCommand()
        {
            NavigationService.Navigate<HospitalMagazineViewModel>();
        }

        public virtual ICommand VideoCommand
        {
            get
            {
                _videoCommand = _videoCommand ?? new MvxCommand<VideoDto>(DoVideoCommand);
                return _videoCommand;
            }
        }
        /// <summary>
        /// SelectedVideoKey is the key VideoViewModel.Init reads; VideosListViewModel uses the same
        /// pair.
        /// </summary>
        public void DoVideoCommand(VideoDto video)
        {
            Session.Add(SelectedVideoKey, video);
            NavigationService.Navigate<VideoViewModel>();
        }

        public ICommand PictureCommand
        {
            get
            {
                _pictureCommand = _pictureCommand ?? new MvxCommand(DoPictureCommand);
                return _pictureCommand;
            }
        }

        private void DoPictureCommand()
        {
            NavigationService.Navigate<PictureGalleryViewModel>();
        }

        /// <summary>
        /// Here MvxCommand without a type argument binds DoEventsCommand to the parameterless
        /// overload, which opens the full events list.
        /// </summary>
        public virtual ICommand AllEventsCommand
        {
            get
            {
                _allEventsCommand = _allEventsCommand ?? new MvxCommand(DoEventsCommand);
                return _allEventsCommand;
            }
        }
        public void DoEventsCommand()
        {
            NavigationService.Navigate<EventsViewModel>();
        }

        /// <summary>
        /// As with events, the non-generic command binds the parameterless DoArticleCommand
        /// overload, which opens ArticlesViewModel rather than the browser.
        /// </summary>
        public virtual ICommand AllArticlesCommand
        {
            get
            {
                _allArticlesCommand = _allArticlesCommand ?? new MvxCommand(DoArticleCommand);
                return _allArticlesCommand;
            }
        }
        public void DoArticleCommand()
        {
            NavigationService.Navigate<ArticlesViewModel>();
        }


        public virtual ICommand AllNewsCommand
        {
            get
            {
                _allNewsCommand = _allNewsCommand ?? new MvxCommand(DoAllNewsCommand);
                return _allNewsCommand;
            }
        }

        public void DoAllNewsCommand()
        {
            NavigationService.Navigate<NewsViewModel>();
        }

        /// <summary>
        /// The parameterless DoVideoCommand overload is chosen here and opens VideosListViewModel.
        /// </summary>
        public virtual ICommand AllVideosCommand
        {
            get
            {
                _allVideosCommand = _allVideosCommand ?? new MvxCommand(DoVideoCommand);
                return _allVideosCommand;
            }
        }
        public void DoVideoCommand()
        {
            NavigationService.Navigate<VideosListViewModel>();
        }

        public ICommand LoadCommand
        {
            get
            {
                _loadCommand = _loadCommand ?? new MvxCommand(DoLoadCommand);
                return _loadCommand;
            }
        }

        /// <summary>
        /// Task.Run returns immediately and DoLoad is async void, so callers cannot wait for the
        /// load or see its outcome.
        /// </summary>
        public void DoLoadCommand()
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                DoLoad();
            });
        }

        /// <summary>
        /// When IsValid is false, or the request throws, none of the four lists is replaced and
        /// each keeps its earlier value. The IsActive false message is published on both paths,
        /// since it follows the try/catch.
        /// </summary>
        public async void DoLoad()
        {
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                var result = await RefitClient.GetNewsAndMedia();
                if (result.IsValid)
                {
                    Articles = result.Data.Articles;
                    Events = result.Data.Events;
                    News = result.Data.News;
                    Videos = result.Data.Videos;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "msgConnectionError");
            }
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }
    }
}
