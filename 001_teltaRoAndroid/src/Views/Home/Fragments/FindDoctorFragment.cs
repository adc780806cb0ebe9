/*
 * Shows a searchable list of physicians for FindDoctorViewModel. After the view is inflated, it
 * finds its controls and sets the search hint, label text and layout direction for English or
 * Arabic. It then attaches a FindADoctorAdapter bound to the view model. The first resume runs
 * LoadCommand, and each SelectedPhysicians change makes the adapter redraw its rows.
 */
using System.ComponentModel;
using Android;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using teltaRo.Android.Adapters;
using teltaRo.Android.Utilities;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Home;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.WeakSubscription;

namespace teltaRo.Android.Views.Home.Fragments
{
    public class FindDoctorFragment : BaseFragment<FindDoctorViewModel>
    {
        #region Views

        private MvxRecyclerView _lstPhysicians;
        private MvxSpinner _spnDepartment;
        private TextView _lblInOrder;
        private MvxNotifyPropertyChangedEventSubscription _token;
        LinearLayout llMain;
        private EditText _txtSearchPhysicians;
        #endregion Views

        #region Lifecycle
        public override void OnResume()
        {
            base.OnResume();
            // _isFirstLoad, from the base class, keeps LoadCommand to the first resume of this
            // instance.
            if (_isFirstLoad)
            {
                ViewModel.LoadCommand.Execute(null);
                _isFirstLoad = false;
            }
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.physicians_fragment, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            GetReferences();
            CreateUi();
            // Subscribing after CreateUi means the adapter is already attached before the handler
            // can use it.
            _token = ViewModel.WeakSubscribe(ViewModelPropertyChanged);
        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // NotifyDataSetChanged redraws every row, since the event says the list changed
            // without saying which items.
            if (e.PropertyName == "SelectedPhysicians")
            {
                (_lstPhysicians.Adapter as FindADoctorAdapter).NotifyDataSetChanged();
            }
        }

        #endregion

        #region Custom Methods

        void CreateUi()
        {
            // Hint text and alignment follow the language: left-aligned for English, right-aligned
            // for Arabic.
            _txtSearchPhysicians.Hint = !BaseViewModel.IsArabic ? "Find a Doctor" : "اعثر على طبيب";
            _txtSearchPhysicians.Gravity = !BaseViewModel.IsArabic ? GravityFlags.Left : GravityFlags.Right;
            if (BaseViewModel.IsArabic)
            {
                // Only set for Arabic, so English keeps the layout's default direction.
                llMain.LayoutDirection = LayoutDirection.Rtl;
            }
            _lblInOrder.Text = !BaseViewModel.IsArabic ? "In Alphabetical Order" : "بالترتيب الأبجدي";
            // The label gets its text but is then hidden.
            _lblInOrder.Visibility = ViewStates.Gone;
            // The adapter receives the fragment's binding context, the view model and the hosting
            // activity.
            _lstPhysicians.Adapter = new FindADoctorAdapter(BindingContext as IMvxAndroidBindingContext, ViewModel, Activity);
        }

        void GetReferences()
        {
            _lstPhysicians = View.FindViewById<MvxRecyclerView>(Resource.Id._lstPhysicians);
            _spnDepartment = View.FindViewById<MvxSpinner>(Resource.Id._spnDepartment);
            _lblInOrder = View.FindViewById<TextView>(Resource.Id._lblInOrder);
            llMain = View.FindViewById<LinearLayout>(Resource.Id._llMain);
            _txtSearchPhysicians = View.FindViewById<EditText>(Resource.Id._txtSearchPhysicians);
        }

        #endregion
    }
}
