/*
 * Supplies RecyclerView rows as gallery item holders. Each holder receives its own binding context
 * along with the shared view model and activity. After the base adapter binds an item's data, the
 * holder is asked to configure itself.
 */
using Android.App;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using FFImageLoading;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Home;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace teltaRo.Android.Views.Media.Articles
{
    public class ArticlesViewAdapter : MvxRecyclerAdapter
    {
        private ArticlesViewModel _vm;
        private Activity _context;
        private MvxRecyclerView _recyclerView;

        public ArticlesViewAdapter(IMvxAndroidBindingContext bindingContext, ArticlesViewModel vm, Activity context) : base(
            bindingContext)
        {
            _vm = vm;
            _context = context;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Each holder gets a fresh binding context, built on the parent view's context and
            // this adapter's inflater holder.
            var bindingContext = new MvxAndroidBindingContext(parent.Context, this.BindingContext.LayoutInflaterHolder);

            return new PictureGalleryItemViewHolder(
                InflateViewForHolder(parent, viewType, bindingContext), bindingContext,
                _vm, _context);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The base binding runs first, so the item's data is already bound when Configure runs
            // on the holder.
            base.OnBindViewHolder(holder, position);
            var vh_gallery = holder as PictureGalleryItemViewHolder;
            vh_gallery.Configure();
        }
    }
}
