/*
 * Shows a department's headings list under a banner carousel, titled with the current department's
 * name. OnCreate finds the carousel container, the carousel and the list, then sets the list
 * adapter. It then either feeds the banner image URLs to the carousel or hides the whole carousel
 * area. It runs no load command of its own, and the banners are read only once, here.
 */
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using teltaRo.Android.Views.Achievements;
using teltaRo.Android.Views.Common;
using teltaRo.Android.Views.PatientsAndVisitors;
using teltaRo.Core.ViewModels.Departments;

namespace teltaRo.Android.Views.Departments
{
    [Activity(Label = "")]
    public class DepartmentHeadingsListView : ToolbarActivity<DepartmentHeadingsListViewModel>
    {
        LinearLayout _llCarousel;
        CarouselView.CarouselView _cvData;
        MvxListView _lstHeadings;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.DepartmentHeadingsListView, ViewModel.CurrentDepartment.Name);
            GetReferences();
            CreateUi();
        }

        void CreateUi()
        {
            _lstHeadings.Adapter = new CustomListAdapter(this, BindingContext);

            // Null and empty DeptBanners both go to the else branch: null?.Count gives a null
            // int?, and null > 0 is false.
            if (ViewModel.DeptBanners?.Count > 0)
            {
                // URLs and page count come from the same collection, so with 3 banners the
                // carousel asks for pages 0 to 2 and each has a URL.
                _cvData.SetViewListener(new ImagesCarouselViewListener(_cvData, ViewModel.DeptBanners.Select(x => x.ImageUrl).ToList()));
                _cvData.SetPageCount(ViewModel.DeptBanners.Count);
            }
            else
                _llCarousel.Visibility = ViewStates.Gone;
        }

        void GetReferences()
        {
            _llCarousel = FindViewById<LinearLayout>(Resource.Id.llCarousel);
            _cvData = FindViewById<CarouselView.CarouselView>(Resource.Id.cvData);
            _lstHeadings = FindViewById<MvxListView>(Resource.Id.lstHeadings);
        }
    }
}
