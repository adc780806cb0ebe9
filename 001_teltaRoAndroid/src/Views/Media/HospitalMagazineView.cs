/*
 * Magazine screen that sets its layout and an English or Arabic title. Everything else is left to
 * the layout and the toolbar base.
 */
using Android.App;
using Android.OS;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Media;

namespace teltaRo.Android.Views.Media
{
    [Activity(Label = "")]
    public class HospitalMagazineView : ToolbarActivity<HospitalMagazineViewModel>
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.HospitalMagazineView, !BaseViewModel.IsArabic ? "Hospital Magazine" : "مجلة المستشفى");
        }
    }
}
