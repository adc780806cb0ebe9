using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using teltaRo.Android.Views.Media.Adapters;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Media;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.Media
{
    [Activity(Label = "")]
    public class MediaView : BaseActivity<MediaViewModel>
    {
        private Toolbar _toolbar;
        private TextView _toolbarTitle;
        private MvxRecyclerView _rvNews, _rvEvents, _rvVideos, _rvArticles;
        private bool _isFirstLoad = true;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (BaseViewModel.IsArabic)
                Window.DecorView.LayoutDirection = LayoutDirection.Rtl;
            SetContentView(Resource.Layout.MediaView);
            GetReferences();
            CreateUi();
        }

        private void CreateUi()
        {
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            _toolbarTitle.Text = !BaseViewModel.IsArabic ? "News & Media" : "المركز الإعلامي";

            var bindingContext = (IMvxAndroidBindingContext)BindingContext;
            _rvNews.Adapter = new NewsAdapter(this, bindingContext);
            _rvEvents.Adapter = new EventAdapter(this, bindingContext);
            _rvVideos.Adapter = new VideoAdapter(this, bindingContext);
            _rvArticles.Adapter = new ArticlesAdapter(bindingContext);
        }

        private void GetReferences()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbar_title);
            _rvNews = FindViewById<MvxRecyclerView>(Resource.Id.rvNews);
            _rvEvents = FindViewById<MvxRecyclerView>(Resource.Id.rvEvents);
            _rvVideos = FindViewById<MvxRecyclerView>(Resource.Id.rvVideos);
            _rvArticles = FindViewById<MvxRecyclerView>(Resource.Id.rvArticles);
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
