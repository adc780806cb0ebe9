/*
 * Two fragment bases. The generic one gives subclasses a first-load flag. The non-generic one
 * exposes the binding context already cast to the Android binding context type.
 */
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

namespace teltaRo.Android.Views.Common
{
    public abstract class BaseFragment<TViewModel> : MvxFragment<TViewModel> where TViewModel : class, IMvxViewModel
    {
        protected bool _isFirstLoad = true;
    }

    public abstract class BaseFragment : MvxFragment
    {
        /// <summary>
        /// The cast throws if the base context is a non-null object of another type.
        /// </summary>
        public new IMvxAndroidBindingContext BindingContext => (IMvxAndroidBindingContext)base.BindingContext;
    }
}
