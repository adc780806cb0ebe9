/*
 * Update screen with an English or Arabic title. The Up arrow shows only when the update is
 * optional, so a forced update has no toolbar Up arrow.
 */
using Android.App;
using Android.OS;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Android.Views
{
    [Activity(Label = "")]
    public class UpdateAppView : ToolbarActivity<UpdateAppViewModel>
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.UpdateAppView, !BaseViewModel.IsArabic ? "Update" : "تحديث", ViewModel.AppVersion.IsOptionalUpdate);
        }
    }
}
