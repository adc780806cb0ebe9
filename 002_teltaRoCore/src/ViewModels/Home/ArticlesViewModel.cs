using System.Threading.Tasks;
using System.Windows;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Home.Contract;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;
using Newtonsoft.Json;
using Refit;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Essentials;

namespace teltaRo.Core.ViewModels.Home
{
    /// <summary>
    /// Represents the Articles View Model
    /// </summary>
    public class ArticlesViewModel : BaseViewModel

    {
        /// <summary>
        /// Represent Load Command
        /// </summary>
        private MvxCommand _loadCommand;

        /// <summary>
        /// Represents Articles List
        /// </summary>
        private List<ArticleDto> _articles = new List<ArticleDto>();

        /// <summary>
        /// Represents the Article Command
        /// </summary>
        private MvxCommand<ArticleDto> _articleCommand;

        /// <summary>
        /// Initializes a new instance of the <see cref="ArticlesViewModel" /> class.
        /// </summary>
        public ArticlesViewModel()
        {
        }

        /// <summary>
        /// Represents the Articles List
        /// </summary>
        public List<ArticleDto> Articles { get => _articles; set { _articles = value; RaisePropertyChanged(() => Articles); } }


        /// <summary>
        /// This is the Load Command
        /// </summary>
        public ICommand LoadCommand
        {
            get
            {
                // Created on first access and cached, so every binding gets the same command
                // instance.
                _loadCommand = _loadCommand ?? new MvxCommand(DoLoadCommand);
                return _loadCommand;
            }
        }

        /// <summary>
        /// Load Command
        /// </summary>
        public void DoLoadCommand()
        {
            // Loading runs on a thread-pool task, so the command returns before the articles
            // arrive.
            Task.Run(() =>
            {
                DoLoad();
            });
        }
        /// <summary>
        /// Do Load
        /// </summary>
        public async void DoLoad()
        {
            // The busy indicator is switched on before the request and off at the end, whether the
            // request succeeded or was caught below.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                // The whole list is replaced, which raises the property change the view binds to.
                Articles = (await RefitClient.GetArticles()).Articles;

            }
            catch (System.Exception ex)
            {
                // On failure the handler gets the "msgConnectionError" key, and Articles keeps its
                // previous value.
                ExceptionHandler.HandleException(ex, "msgConnectionError", false);
            }
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

        /// <summary>
        /// Articles Command
        /// </summary>
        public ICommand ArticleCommand
        {
            get
            {
                _articleCommand = _articleCommand ?? new MvxCommand<ArticleDto>(DoArticleCommand);
                return _articleCommand;
            }
        }

        private void DoArticleCommand(ArticleDto article)
        {
            Browser.OpenAsync(article.Link);
        }
    }
}
