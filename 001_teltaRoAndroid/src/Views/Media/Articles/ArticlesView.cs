/*
 * Shows the article list in an MvxRecyclerView through an ArticlesViewAdapter built from the
 * binding context, the view model and this activity. The title is English or Arabic per
 * BaseViewModel.IsArabic. OnCreate finds the recycler view and then attaches the adapter, and
 * LoadCommand runs only on the first OnResume.
 */
using Android.App;
using Android.OS;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Home;

namespace teltaRo.Android.Views.Media.Articles
{
    [Activity(Label = "")]
    public class ArticlesView : ToolbarActivity<ArticlesViewModel>
    {
        private MvxRecyclerView _rvArticles;
        /// <summary>
        /// Per-instance flag: later resumes of the same activity skip the load, but a recreated
        /// activity starts with true and loads again.
        /// </summary>
        private bool _isFirstLoad = true;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ArticlesView, !BaseViewModel.IsArabic ? "Articles" : "المقالات");
            GetReferences();
            CreateUi();
        }

        private void CreateUi()
        {
            _rvArticles.Adapter = new ArticlesViewAdapter(BindingContext, ViewModel, this);
        }

        private void GetReferences()
        {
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
    }
}
