/*
 * Supplies article rows to a RecyclerView through MvvmCross. Each new row gets its own binding
 * context, which shares the adapter's layout inflater, and is wrapped in an ArticleViewHolder. On
 * bind, the item at the given position becomes the holder's data context and fills its views.
 */
using AndroidX.RecyclerView.Widget;
using FFImageLoading;
using FFImageLoading.Transformations;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace teltaRo.Android.Views.Media.Adapters
{
   public class ArticlesAdapter: MvxRecyclerAdapter
    {
        public ArticlesAdapter(IMvxAndroidBindingContext bindingcontext) : base(bindingcontext)
        {
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(global::Android.Views.ViewGroup parent, int viewType)
        {
            var bindingContext = new MvxAndroidBindingContext(parent.Context, this.BindingContext.LayoutInflaterHolder);

            return new ArticleViewHolder(
                InflateViewForHolder(parent, viewType, bindingContext),  bindingContext);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The base binding runs first, so the values set by ConfigureViewHolder are applied
            // after it.
            base.OnBindViewHolder(holder, position);
            var vh = holder as ArticleViewHolder;
            var article = (ArticleDto)GetItem(position);
            vh.DataContext = article;
            vh.ConfigureViewHolder(article);
        }
    }
}
