/*
 * Shows one article row in a RecyclerView. The constructor finds the title, date and image views
 * once. ConfigureViewHolder then fills them from an ArticleDto each time the row is bound. The
 * title follows the app-wide language flag, and the image loads from the article URL with
 * placeholder images from the app bundle.
 */
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using FFImageLoading;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace teltaRo.Android.Views.Media.Adapters
{
    public class ArticleViewHolder : MvxRecyclerViewHolder
    {
        private TextView _txtArticle;
        private TextView _txtDate;
        private ImageView _ivArticle;
        public ArticleDto Article { get; set; }

        public ArticleViewHolder(global::Android.Views.View itemview, IMvxAndroidBindingContext context) : base(itemview, context)
        {
            _txtArticle = itemview.FindViewById<TextView>(Resource.Id.txtArticle);
            _txtDate = itemview.FindViewById<TextView>(Resource.Id.txtDate);
            _ivArticle = itemview.FindViewById<ImageView>(Resource.Id.ivArticle);
        }

        public void ConfigureViewHolder(ArticleDto article)
        {
            Article = article;
            // Article is assigned before this check, so a null item still replaces it while the
            // views keep what they last showed.
            if (article == null)
                return;
            _txtArticle.Text = !BaseViewModel.IsArabic ? article.TitleEn : article.TitleAr;
            _txtDate.Text = article.Date;
            // The loading placeholder shows until the download finishes, and the error image takes
            // its place if loading fails.
            ImageService.Instance.LoadUrl(article.ImageUrl).LoadingPlaceholder("ic_placeholder.jpg", FFImageLoading.Work.ImageSource.ApplicationBundle)
                .ErrorPlaceholder("ic_error.png", FFImageLoading.Work.ImageSource.ApplicationBundle)
                .Into(_ivArticle);
        }
    }
}
