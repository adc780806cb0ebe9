/*
 * Subclasses call the three-argument SetContentView in OnCreate. It inflates the layout, switches
 * it to right-to-left for Arabic, installs the toolbar and writes the title. Both the toolbar's Up
 * button and the hardware Back key lead to the view model's BackCommand, so the view model decides
 * how going back is handled.
 */
using Android.Views;
using Android.Widget;
using teltaRo.Core.ViewModels.Common;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.Common
{
    /// <summary>
    /// A screen with its layout right-to-left in Arabic, a toolbar with its title and Up, and Back through the ViewModel.
    /// </summary>
    public abstract class ToolbarActivity<TViewModel> : BaseActivity<TViewModel> where TViewModel : BaseViewModel
    {
        protected void SetContentView(int layoutResId, string title, bool showUp = true)
        {
            // The layout must be set first, or the toolbar and title views below cannot be found.
            SetContentView(layoutResId);
            if (BaseViewModel.IsArabic)
                Window.DecorView.LayoutDirection = LayoutDirection.Rtl;

            SetSupportActionBar(FindViewById<Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(showUp);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            // The title is written into a TextView inside the toolbar layout, not into the action
            // bar's own title.
            FindViewById<TextView>(Resource.Id.toolbarTitle).Text = title;
        }

        public override bool OnSupportNavigateUp()
        {
            OnBackPressed();
            return base.OnSupportNavigateUp();
        }

        public override void OnBackPressed()
        {
            // Base OnBackPressed is not called, so this activity does not finish here unless
            // BackCommand closes it.
            ViewModel.BackCommand.Execute(null);
        }
    }
}
