/*
 * Binds one list row to a heading object by showing its title and details text. The constructor
 * looks up both text views once from the row layout, and ConfigureViewHolder fills them for each
 * item.
 */
using Android.Views;
using Android.Widget;
using teltaRo.Core.ViewModels.AboutUs;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.App;

namespace teltaRo.Android.Views.AboutUs
{
    public class AboutUsCSRViewHolder : MvxRecyclerViewHolder
    {
        AboutUsCSRViewModel _vm;
        private Activity _activity;

        public TextView _txtTitle, _txtDetails;

        public AboutUsCSRViewHolder(View itemview, IMvxAndroidBindingContext context, AboutUsCSRViewModel vm, Activity activity) : base(itemview, context)
        {
            this._vm = vm;
            this._activity = activity;

            _txtTitle = itemview.FindViewById<TextView>(Resource.Id.txtTitle);
            _txtDetails = itemview.FindViewById<TextView>(Resource.Id.txtDetails);

        }



        public void ConfigureViewHolder(CSRHeadingDto heading)
        {
            // On a null heading, the row keeps the text from whatever item it last showed.
            if (heading == null) return;
            _txtTitle.Text = heading.Header;
            _txtDetails.Text = heading.Details;
            // A null or empty header hides the title so it takes no space. The details view is
            // never hidden here.
            _txtTitle.Visibility = string.IsNullOrEmpty(heading.Header) ? ViewStates.Gone : ViewStates.Visible;            
        }


    }
}
