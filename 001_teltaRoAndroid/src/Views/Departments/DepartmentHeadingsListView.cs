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
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Departments;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.Departments
{
    [Activity(Label = "")]
    public class DepartmentHeadingsListView : BaseActivity<DepartmentHeadingsListViewModel>
    {
        Toolbar _toolbar;
        TextView _toolbarTitle;
        LinearLayout _llCarousel;
        CarouselView.CarouselView _cvData;
        MvxListView _lstHeadings;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.DepartmentHeadingsListView);
            if (BaseViewModel.IsArabic)
                Window.DecorView.LayoutDirection = LayoutDirection.Rtl;
            GetReferences();
            CreateUi();
        }

        void CreateUi()
        {
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            _toolbarTitle.Text = ViewModel.CurrentDepartment.Name;
            _lstHeadings.Adapter = new CustomListAdapter(this, (IMvxAndroidBindingContext)BindingContext);

            if (ViewModel.DeptBanners?.Count > 0)
            {
                _cvData.SetViewListener(new ImagesCarouselViewListener(_cvData, ViewModel.DeptBanners.Select(x => x.ImageUrl).ToList()));
                _cvData.SetPageCount(ViewModel.DeptBanners.Count);
            }
            else
                _llCarousel.Visibility = ViewStates.Gone;
        }

        void GetReferences()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbarTitle);
            _llCarousel = FindViewById<LinearLayout>(Resource.Id.llCarousel);
            _cvData = FindViewById<CarouselView.CarouselView>(Resource.Id.cvData);
            _lstHeadings = FindViewById<MvxListView>(Resource.Id.lstHeadings);
        }

        public override bool OnSupportNavigateUp()
        {
            OnBackPressed();
            return base.OnSupportNavigateUp();
        }

        public override void OnBackPressed()
        {
            ViewModel.BackCommand.Execute(null);
        }
    }
}
