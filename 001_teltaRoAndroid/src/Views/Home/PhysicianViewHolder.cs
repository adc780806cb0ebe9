/*
 * Binds one physician entry into a list row. The constructor looks up the photo and name views
 * once per row. ConfigureViewHolder fills them for each item: it loads the photo asynchronously
 * through FFImageLoading, cropped to a circle, and picks the English or Arabic name from the
 * shared language flag.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using teltaRo.Android.Utilities;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Home;
using FFImageLoading;
using FFImageLoading.Transformations;

namespace teltaRo.Android.Views.Home
{
    public class PhysicianViewHolder : MvvmCross.DroidX.RecyclerView.MvxRecyclerViewHolder
    {
        private Activity _activity;
        public TextView lblPhysicianName;
        private ImageView ivPhysician;

        public PhysicianViewHolder(View itemview, IMvxAndroidBindingContext context, PhysiciansViewModel vm, Activity activity) :
           base(itemview, context)
        {
            _activity = activity;
            ivPhysician = itemview.FindViewById<ImageView>(Resource.Id.ivPhysician);
            lblPhysicianName = itemview.FindViewById<TextView>(Resource.Id.lblPhysicianName);

        }

        public void ConfigureViewHolder(PhysicianDto item)
        {
            // A null item returns early without resetting anything, so the row keeps whatever
            // photo and name it showed before.
            if (item == null) return;

            // The photo is decoded at 100×100 dip on tablets and 70×70 on phones, so large source
            // images aren't held at full size for a small avatar.
            int width = Helper.IsTabletDevice() ? 100 : 70;
            int height = Helper.IsTabletDevice() ? 100 : 70;

            // A placeholder shows while loading, and the error image appears only after three
            // retries spaced 300 ms apart have failed.
            ImageService.Instance.LoadUrl(item.ImageUrl)
             .LoadingPlaceholder("ic_placeholder.jpg")
             .ErrorPlaceholder("ic_error.png")
             .Transform(new CircleTransformation()).Retry(3, 300)
             .DownSampleInDip(width, height).Into(ivPhysician);

            lblPhysicianName.Text = !BaseViewModel.IsArabic ? item.PhysicianNameEn : item.PhysicianNameAr;
        }
    }
}
