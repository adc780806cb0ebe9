/*
 * Shows one department heading. The toolbar gets the heading's name in the current language.
 * ViewHelper turns each content item into a view, and the views are added to the main layout in
 * list order.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Departments;

namespace teltaRo.Android.Views.Departments
{
    [Activity(Label = "")]
    public class DepartmentView : ToolbarActivity<DepartmentViewModel>
    {
        LinearLayout _llMain;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.DepartmentView, ViewModel.CurrentHeading.Name);
            // The layout must be found before CreateUi adds views to it; otherwise _llMain is
            // null.
            GetReferences();
            CreateUi();
        }

        void CreateUi()
        {
            foreach (var content in ViewModel.CurrentHeading.Contents)
                _llMain.AddView(ViewHelper.CreateContent(this, content));
        }

        void GetReferences()
        {
            _llMain = FindViewById<LinearLayout>(Resource.Id.llMain);
        }
    }
}
