/*
 * Department list screen with an English or Arabic title. Its load command runs on the first
 * resume only, so coming back to the screen later does not reload the list.
 */
using Android.App;
using Android.OS;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Departments;

namespace teltaRo.Android.Views.Departments
{
    [Activity(Label = "")]
    public class DepartmentsListView : ToolbarActivity<DepartmentsListViewModel>
    {
        /// <summary>
        /// Cleared after the first load. A recreated activity starts again at true, so it loads
        /// again.
        /// </summary>
        bool _isFirstLoad = true;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.DepartmentsListView, !BaseViewModel.IsArabic ? "Departments" : "الأقسام");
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
