using Android.App;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Home;

namespace teltaRo.Android.Views.Media.Articles
{
    public class PictureGalleryItemViewHolder : MvxRecyclerViewHolder
    {
        private TextView _txtArticle;
        private TextView _txtDate;
        private ImageView _ivArticle;

        public PictureGalleryItemViewHolder(View itemview, IMvxAndroidBindingContext context, ArticlesViewModel vm, Activity activity) : base(itemview, context)
        {
            _txtArticle = itemview.FindViewById<TextView>(Resource.Id.txtArticle);
            _txtDate = itemview.FindViewById<TextView>(Resource.Id.txtDate);
            _ivArticle = itemview.FindViewById<ImageView>(Resource.Id.ivArticle);
        }

        public void Configure()
        {
            var article = DataContext as ArticleDto;
            if (article == null)
                return;
            _txtArticle.Text = !BaseViewModel.IsArabic ? article.TitleEn : article.TitleAr;
            _txtDate.Text = article.Date;
            ImageService.Instance.LoadUrl(article.ImageUrl).LoadingPlaceholder("ic_placeholder.jpg", FFImageLoading.Work.ImageSource.ApplicationBundle)
                .ErrorPlaceholder("ic_error.png", FFImageLoading.Work.ImageSource.ApplicationBundle)
                .Into(_ivArticle);
        }
    }
}
