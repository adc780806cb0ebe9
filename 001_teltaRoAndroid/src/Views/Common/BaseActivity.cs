/*
 * Base for MvvmCross activities that reacts to its view model and to app-wide background-activity
 * messages. OnCreate subscribes weakly to the view model's property changes and passes them to the
 * overridable ViewModelPropertyChanged. Each OnResume subscribes to BackgroundActivityMessage on
 * the main thread and may start an app-version check, and each OnPause disposes that subscription.
 * The progress overlay and error alerts are therefore driven only while the activity sits between
 * OnResume and OnPause.
 */
using System.ComponentModel;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using MvvmCross.WeakSubscription;
using teltaRo.Android.Utilities;
using teltaRo.Core.Common.Core;
using teltaRo.Core.Common.Core.CommonBusiness;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Android.Views.Common
{
    public abstract class BaseActivity<TViewModel> : MvxActivity<TViewModel> where TViewModel : class, IMvxViewModel
    {
        /// <summary>
        /// Kept in a field so the weak subscription lives as long as the activity does.
        /// </summary>
        private MvxNotifyPropertyChangedEventSubscription _propertyToken;
        /// <summary>
        /// Replaced on every OnResume and disposed on every OnPause; disposing ends delivery of
        /// messages to this activity.
        /// </summary>
        private MvxSubscriptionToken _messageToken;

        protected bool IsFirstTimeLaunch { get; set; } = true;
        protected bool initialLoading = true, isFirstLoad = true, isFirst = true;

        public new IMvxAndroidBindingContext BindingContext => (IMvxAndroidBindingContext)base.BindingContext;

        #region Overrides

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            _propertyToken = ((INotifyPropertyChanged)ViewModel).WeakSubscribe(ViewModelPropertyChanged);
        }

        protected override void OnResume()
        {
            base.OnResume();

            _messageToken = Resolver.CurrentResolver.Resolve<IMvxMessenger>().SubscribeOnMainThread<BackgroundActivityMessage>(OnBackgroundActivity);
            // Runs on every resume while the static BaseViewModel.CheckAppVersion flag is set, and
            // only when the view model derives from BaseViewModel.
            if (BaseViewModel.CheckAppVersion && ViewModel is BaseViewModel viewModel)
                viewModel.CheckAppVersionCommand.Execute(null);
        }

        protected override void OnPause()
        {
            _messageToken?.Dispose();

            base.OnPause();
        }

        protected virtual void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        #endregion

        private void OnBackgroundActivity(BackgroundActivityMessage message)
        {
            // An error outranks IsActive: any progress is hidden first, then the message is shown
            // as an alert. Otherwise IsActive alone decides whether to show the progress with the
            // message text or hide it.
            if (message.MessageType == MessageType.Error)
            {
                Helper.Progress.Hide();
                Resolver.CurrentResolver.Resolve<ICalnetroPrompt>().Alert(message.Message);
            }
            else if (message.IsActive)
            {
                Helper.Progress.Show(message.Message);
            }
            else
            {
                Helper.Progress.Hide();
            }
        }
    }
}
