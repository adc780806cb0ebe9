using System.ComponentModel;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using teltaRo.Android.Views.Achievements;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.AboutUs;
using teltaRo.Core.ViewModels.Common;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.AboutUs
{
    [Activity(Label = "")]
    public class AboutUsListView : BaseActivity<AboutUsListViewModel>
    {
        Toolbar _toolbar;
        TextView _toolbarTitle;
        MvxListView _lstHeadings;
        bool _isFirstLoad = true;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.AboutUsListView);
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
            _toolbarTitle.Text = ViewModel.TextSource.GetText("msgAboutUs");
            _lstHeadings.Adapter = new CustomListAdapter(this, (IMvxAndroidBindingContext)BindingContext);
        }

        protected override void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ViewModel.Headings))
                (_lstHeadings.Adapter as CustomListAdapter).NotifyDataSetChanged();
        }

        void GetReferences()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbarTitle);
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
