/*
 * Gathers news, events, videos and articles on one screen, each in its own MvxRecyclerView, under
 * a title in English or Arabic per BaseViewModel.IsArabic. OnCreate finds all four recycler views
 * and gives each its adapter. Three adapters are built from this activity and the binding context,
 * and ArticlesAdapter from the binding context alone. A single LoadCommand on the first OnResume
 * serves the whole screen.
 */
using Android.App;
using Android.OS;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using teltaRo.Android.Views.Media.Adapters;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Media;

namespace teltaRo.Android.Views.Media
{
    [Activity(Label = "")]
    public class MediaView : ToolbarActivity<MediaViewModel>
    {
        private MvxRecyclerView _rvNews, _rvEvents, _rvVideos, _rvArticles;
        private bool _isFirstLoad = true;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.MediaView, !BaseViewModel.IsArabic ? "News & Media" : "المركز الإعلامي");
            GetReferences();
            CreateUi();
        }

        private void CreateUi()
        {
            // Read once and handed to all four adapters, so every list binds through the same
            // context as this activity.
            var bindingContext = BindingContext;
            _rvNews.Adapter = new NewsAdapter(this, bindingContext);
            _rvEvents.Adapter = new EventAdapter(this, bindingContext);
            _rvVideos.Adapter = new VideoAdapter(this, bindingContext);
            _rvArticles.Adapter = new ArticlesAdapter(bindingContext);
        }

        private void GetReferences()
        {
            // Each ID must be present in the MediaView layout: FindViewById gives null otherwise,
            // and CreateUi would then fail setting that Adapter.
            _rvNews = FindViewById<MvxRecyclerView>(Resource.Id.rvNews);
            _rvEvents = FindViewById<MvxRecyclerView>(Resource.Id.rvEvents);
            _rvVideos = FindViewById<MvxRecyclerView>(Resource.Id.rvVideos);
            _rvArticles = FindViewById<MvxRecyclerView>(Resource.Id.rvArticles);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // One flag covers all four lists, so later resumes reload none of them.
            if (_isFirstLoad)
            {
                ViewModel.LoadCommand.Execute(null);
                _isFirstLoad = false;
            }
        }
    }
}
