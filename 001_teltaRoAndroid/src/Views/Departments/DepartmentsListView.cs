using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Departments;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.Departments
{
    [Activity(Label = "")]
    public class DepartmentsListView : BaseActivity<DepartmentsListViewModel>
    {
        Toolbar _toolbar;
        TextView _toolbarTitle;
        bool _isFirstLoad = true;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.DepartmentsListView);
            if (BaseViewModel.IsArabic)
                Window.DecorView.LayoutDirection = LayoutDirection.Rtl;
            GetReferences();
            CreateUi();
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (_isFirstLoad)
            {
                ViewModel.LoadCommand.Execute(null);
                _isFirstLoad = false;
            }
        }

        void CreateUi()
        {
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            _toolbarTitle.Text = !BaseViewModel.IsArabic ? "Departments" : "الأقسام";
        }

        void GetReferences()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbarTitle);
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
