/*
 * Row holder that, when configured, passes its bound data context to the base ArticleViewHolder's
 * setup as an ArticleDto.
 */
using Android.App;
using Android.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using teltaRo.Android.Views.Media.Adapters;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.ViewModels.Home;

namespace teltaRo.Android.Views.Media.Articles
{
    public class PictureGalleryItemViewHolder : ArticleViewHolder
    {
        public PictureGalleryItemViewHolder(View itemview, IMvxAndroidBindingContext context, ArticlesViewModel vm, Activity activity) : base(itemview, context)
        {
        }

        public void Configure()
        {
            // A data context that is not an ArticleDto is passed on as null.
            ConfigureViewHolder(DataContext as ArticleDto);
        }
    }
}
