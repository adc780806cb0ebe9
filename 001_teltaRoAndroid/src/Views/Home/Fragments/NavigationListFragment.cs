/*
 * Fragment that inflates the navigation list layout with bindings and attaches a NavigationAdapter
 * to its recycler view. The adapter shares the fragment's binding context.
 */
using Android.OS;
using Android.Views;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using teltaRo.Android.Views.Common;
using teltaRo.Android.Views.Home.Adapters;
using teltaRo.Core.ViewModels.Home;

namespace teltaRo.Android.Views.Home.Fragments
{
    public class NavigationListFragment : BaseFragment<NavigationListViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base result is discarded; the view returned is the one built by BindingInflate.
            base.OnCreateView(inflater, container, savedInstanceState);
            // attachToRoot is false because the fragment system adds the returned view to the
            // container itself.
            var view = this.BindingInflate(Resource.Layout.navigation_list, container, false);

            view.FindViewById<MvxRecyclerView>(Resource.Id.rvNavigation).Adapter = new NavigationAdapter((IMvxAndroidBindingContext)BindingContext);
            return view;
        }
    }
}
