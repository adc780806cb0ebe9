/*
 * Shows the careers screen: an MvvmCross activity tied to the careers view model that runs the
 * base setup when created and then loads the careers layout.
 */
using Android.App;
using MvvmCross.Platforms.Android.Views;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.ViewModels.Career;

namespace teltaRo.Android.Views.Career
{
    [Activity(Label = "CareersView")]
    public class CareersView : MvxActivity<CareersViewModel>
    {
        protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.CareersView);
        }
    }
}
