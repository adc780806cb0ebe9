/*
 * Lists patient-education guidelines and leaflets in an MvxRecyclerView through a
 * PatientEducationAdapter built from the binding context, the view model and this activity. The
 * toolbar title is chosen in English or Arabic from BaseViewModel.IsArabic. The view model's
 * LoadCommand runs once, on the first OnResume, so coming back to the screen keeps the loaded list
 * without reloading.
 */
using Android.App;
using Android.OS;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.HealthInformation;

namespace teltaRo.Android.Views.HealthInformation
{
    [Activity(Label = "")]
    public class GuidelinesandLeafletsView : ToolbarActivity<GuidelinesandLeafletsViewModel>
    {
        MvxRecyclerView _rvGuidelines;
        /// <summary>
        /// Per-instance flag: a recreated activity starts with true again and reloads.
        /// </summary>
        bool _isFirstLoad = true;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.GuidelinesandLeafletsView, !BaseViewModel.IsArabic ? "Patient Education" : "معلومات صحية");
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
            // Needs _rvGuidelines from GetReferences; a null reference here would fail in
            // OnCreate.
            _rvGuidelines.Adapter = new PatientEducationAdapter(BindingContext, ViewModel, this);
        }

        void GetReferences()
        {
            _rvGuidelines = FindViewById<MvxRecyclerView>(Resource.Id.rvGuidelines);
        }
    }
}
