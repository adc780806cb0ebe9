/*
 * Lists the About Us headings in an MvxListView under a title read from the view model's text
 * source. The adapter is attached once in OnCreate and the headings are loaded only on the first
 * OnResume. After that, each change of the Headings property makes the adapter redraw its rows.
 */
using System.ComponentModel;
using Android.App;
using Android.OS;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using teltaRo.Android.Views.Achievements;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.AboutUs;

namespace teltaRo.Android.Views.AboutUs
{
    [Activity(Label = "")]
    public class AboutUsListView : ToolbarActivity<AboutUsListViewModel>
    {
        MvxListView _lstHeadings;
        /// <summary>
        /// Per-instance flag: a recreated activity starts again with true and runs the load once
        /// more.
        /// </summary>
        bool _isFirstLoad = true;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.AboutUsListView, ViewModel.TextSource.GetText("msgAboutUs"));
            // Order matters: FindViewById only finds views after SetContentView has inflated the
            // layout, and CreateUi needs _lstHeadings already set.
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
            _lstHeadings.Adapter = new CustomListAdapter(this, BindingContext);
        }

        protected override void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property names are ignored; this hook is fed by BaseActivity's weak
            // subscription to the view model.
            if (e.PropertyName == nameof(ViewModel.Headings))
                (_lstHeadings.Adapter as CustomListAdapter).NotifyDataSetChanged();
        }

        void GetReferences()
        {
            _lstHeadings = FindViewById<MvxListView>(Resource.Id.lstHeadings);
        }
    }
}
