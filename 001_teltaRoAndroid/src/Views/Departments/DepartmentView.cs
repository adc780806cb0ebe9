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
    public class DepartmentView : BaseActivity<DepartmentViewModel>
    {
        Toolbar _toolbar;
        TextView _toolbarTitle;
        LinearLayout _llMain;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.DepartmentView);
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
            _toolbarTitle.Text = ViewModel.CurrentHeading.Name;

            foreach (var content in ViewModel.CurrentHeading.Contents)
                _llMain.AddView(ViewHelper.CreateContent(this, content));
        }

        void GetReferences()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbarTitle);
            _llMain = FindViewById<LinearLayout>(Resource.Id.llMain);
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
