/*
 * Fills list rows for HeadingDto items, each showing an icon and the item's Name. GetBindableView
 * reuses a recycled row when one is passed in and otherwise inflates Row_PatientsAndVisitors. It
 * then maps the item's IconName string to a drawable through a fixed switch. The activity given to
 * the constructor is kept only for its LayoutInflater.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using CarouselView;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using Android.App;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding;
using MvvmCross.DroidX.RecyclerView;

namespace teltaRo.Android.Views.PatientsAndVisitors
{
    public class PatientsAndVisitorsAdapter : MvxAdapter<HeadingDto>
    {
        private readonly Activity _activity;
        public PatientsAndVisitorsAdapter(Activity activity, IMvxAndroidBindingContext bindingContext) : base(activity, bindingContext)
        {
            _activity = activity;
        }


        /// <summary>
        /// Rows are filled by hand, not through bindings, with dataContext cast to HeadingDto.
        /// </summary>
        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            var item = dataContext as HeadingDto;

            if (convertView == null)
            {
                // Inflating with a null parent means the row root's layout parameters are not
                // resolved against the list.
                convertView = _activity.LayoutInflater.Inflate(Resource.Layout.Row_PatientsAndVisitors, null);
            }


            ImageView imageView = convertView.FindViewById<ImageView>(Resource.Id.iv_icon);

            // IconName must match a key exactly, case included; for example "suites_vip" shows the
            // suites_vip drawable.
            switch (item.IconName)
            {
                case "suites_royal":
                    imageView.SetImageResource(Resource.Drawable.suites_royal);
                    break;
                case "suites_childrenfriendlyward":
                    imageView.SetImageResource(Resource.Drawable.suites_childrenfriendlyward);
                    break;
                case "suites_specialcare":
                    imageView.SetImageResource(Resource.Drawable.suites_specialcare);
                    break;
                case "suites_standard":
                    imageView.SetImageResource(Resource.Drawable.suites_standard);
                    break;
                case "suites_vip":
                    imageView.SetImageResource(Resource.Drawable.suites_vip);
                    break;
                case "appointment":
                    imageView.SetImageResource(Resource.Drawable.appointment);
                    break;
                case "info_wardarrival":
                    imageView.SetImageResource(Resource.Drawable.info_wardarrival);
                    break;
                // Unknown names clear the image, so a recycled row does not keep the icon of the
                // item it showed before.
                default:
                    imageView.SetImageDrawable(null);
                    break;
            }

            TextView textView = convertView.FindViewById<TextView>(Resource.Id.txt_title);
            textView.Text = item.Name;

            return convertView;
        }
    }
}
