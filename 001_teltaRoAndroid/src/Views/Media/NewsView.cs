/*
 * Shows the news list in an MvxRecyclerView through a NewsAdapter made from this activity and its
 * binding context, under a title in English or Arabic per BaseViewModel.IsArabic. OnCreate finds
 * the recycler view before attaching the adapter. The view model's LoadCommand runs on the first
 * OnResume only.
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
    public class NewsView : ToolbarActivity<NewsViewModel>
    {
        private MvxRecyclerView _rvNews;
        /// <summary>
        /// Per-instance flag: a recreated activity starts with true and loads again.
        /// </summary>
        private bool _isFirstLoad = true;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.NewsView, !BaseViewModel.IsArabic ? "News" : "الأخبار");
            GetReferences();
            CreateUi();
        }

        private void CreateUi()
        {
            _rvNews.Adapter = new NewsAdapter(this, BindingContext);
        }

        private void GetReferences()
        {
            _rvNews = FindViewById<MvxRecyclerView>(Resource.Id.rvNews);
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
    }
}
