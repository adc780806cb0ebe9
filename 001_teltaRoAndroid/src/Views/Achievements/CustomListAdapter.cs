/*
 * Fills each list row with a heading item's name and adjusts the row's arrow image when the app is
 * in Arabic. Row layouts are inflated through the Activity passed to the constructor, which is why
 * that Activity is kept in a field.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using Android.Views;

namespace teltaRo.Android.Views.Achievements
{
    public class CustomListAdapter : MvxAdapter
    {

        Activity _context;

        public CustomListAdapter(Activity context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
            _context = context;
        }

        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            var heading = dataContext as HeadingDto;
            // A new row is inflated only when the list offers no recycled view; otherwise the
            // recycled row's text and image are updated in place.
            if (convertView == null)
            {
                convertView = _context.LayoutInflater.Inflate(Resource.Layout.view_achievements_headingview, null);
            }
            var textView = convertView.FindViewById<TextView>(Resource.Id.tvName);
            textView.Text = heading.Name;
            var imageView = convertView.FindViewById<ImageView>(Resource.Id.ivNext);
            // Turning the arrow by 180 degrees makes it point the other way for right-to-left
            // Arabic display.
            if (BaseViewModel.IsArabic)
            {
                imageView.Rotation = 180;
            }

            return convertView;
        }
    }
}
