/*
 * Lists events in an MvxRecyclerView through an EventAdapter made from this activity and its
 * binding context, under a title in English or Arabic chosen by BaseViewModel.IsArabic. OnCreate
 * finds the recycler view before attaching the adapter. The first OnResume runs the view model's
 * LoadCommand, and later resumes skip it.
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
    public class EventsView : ToolbarActivity<EventsViewModel>
    {
        private MvxRecyclerView _rvEvents;
        /// <summary>
        /// Per-instance flag: a recreated activity starts with true and loads again.
        /// </summary>
        private bool _isFirstLoad = true;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.EventsView, !BaseViewModel.IsArabic ? "Events" : "الفعاليات");
            GetReferences();
            CreateUi();
        }

        private void CreateUi()
        {
            _rvEvents.Adapter = new EventAdapter(this, BindingContext);
        }

        private void GetReferences()
        {
            _rvEvents = FindViewById<MvxRecyclerView>(Resource.Id.rvEvents);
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
