/*
 * Shows the video list in an MvxRecyclerView through a VideoAdapter built from this activity and
 * its binding context, with the title in English or Arabic chosen by BaseViewModel.IsArabic.
 * OnCreate finds the recycler view and then attaches the adapter. LoadCommand runs on the first
 * OnResume, and later resumes keep what was loaded.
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
    public class VideosListView : ToolbarActivity<VideosListViewModel>
    {
        private MvxRecyclerView _rvVideos;
        /// <summary>
        /// Per-instance flag: a recreated activity starts with true and loads again.
        /// </summary>
        private bool _isFirstLoad = true;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.VideosListView, !BaseViewModel.IsArabic ? "Videos" : "الفيديوهات");
            GetReferences();
            CreateUi();
        }

        private void CreateUi()
        {
            _rvVideos.Adapter = new VideoAdapter(this, BindingContext);
        }

        private void GetReferences()
        {
            _rvVideos = FindViewById<MvxRecyclerView>(Resource.Id.rvVideos);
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
