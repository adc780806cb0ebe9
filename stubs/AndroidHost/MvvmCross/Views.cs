// Stand-in for MvvmCross 7's Android views (MvvmCross.Views, MvvmCross.Platforms.Android.Views(.Fragments)).
// MvxActivity is an AppCompat activity bound to its ViewModel: the one of the request the presenter stored for its intent,
// else a new one of its ViewModel type loaded through IMvxViewModelLoader. SetContentView inflates with the bindings; the
// ViewModel gets ViewCreated, ViewAppearing/ViewAppeared (start/resume), ViewDisappearing/ViewDisappeared (pause/stop) and
// ViewDestroy. MvxFragment is an AndroidX fragment bound to the ViewModel it is given. MvxSplashScreenActivity, the launcher,
// runs the app's Setup (the class named Setup in its assembly) when it starts the app's task, then the IMvxAppStart.
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace MvvmCross.Views
{
    public interface IMvxView
    {
        IMvxViewModel ViewModel { get; }
    }
}

namespace MvvmCross.Platforms.Android.Views
{
    public abstract class MvxActivity : AppCompatActivity, IMvxView, IMvxBindingContextOwner, IMvxLayoutInflaterHolder
    {
        protected MvxActivity()
        {
            BindingContext = new MvxAndroidBindingContext(this, this);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public IMvxViewModel ViewModel
        {
            get => (IMvxViewModel)BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public override void SetContentView(int layoutResId) => SetContentView(this.BindingInflate(layoutResId, null, false));

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ViewModel ??= MvxAndroidViewPresenter.LoadViewModel(this);
            base.OnCreate(savedInstanceState);
            ViewModel?.ViewCreated();
        }

        protected override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
        }

        protected override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppeared();
        }

        protected override void OnPause()
        {
            base.OnPause();
            ViewModel?.ViewDisappearing();
        }

        protected override void OnStop()
        {
            base.OnStop();
            ViewModel?.ViewDisappeared();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            ViewModel?.ViewDestroy(IsFinishing);
            BindingContext.ClearAllBindings();
        }
    }

    public abstract class MvxActivity<TViewModel> : MvxActivity where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }

    public abstract class MvxSplashScreenActivity : MvxActivity
    {
        protected const int NoContent = 0;

        private readonly int _resourceId;

        protected MvxSplashScreenActivity(int resourceId = NoContent)
        {
            _resourceId = resourceId;
        }

        protected override void OnCreate(Bundle bundle)
        {
            // The setup runs in OnCreate, on the UI thread, whenever this splash is the first
            // activity in the host's stack. MvvmCross instead keeps one setup per process through
            // its setup singleton and finishes that setup off the UI thread.
            if (AndroidHost.Activities.FirstOrDefault() == this)
                ((MvxSetup)System.Activator.CreateInstance(GetType().Assembly.GetTypes().Single(t => t.Name == "Setup" && typeof(MvxSetup).IsAssignableFrom(t)))).Initialize();
            base.OnCreate(bundle);
            if (_resourceId != NoContent)
                SetContentView(_resourceId);
        }

        protected override void OnResume()
        {
            base.OnResume();
            Mvx.IoCProvider.Resolve<IMvxAppStart>().Start();
        }
    }
}

namespace MvvmCross.Platforms.Android.Views.Fragments
{
    /// <summary>
    /// Nothing here passes lifecycle events to the ViewModel. MvvmCross's MvxFragment also calls
    /// ViewCreated, ViewAppearing, ViewAppeared, ViewDisappearing, ViewDisappeared and ViewDestroy
    /// from its own lifecycle.
    /// </summary>
    public class MvxFragment : Fragment, IMvxView, IMvxBindingContextOwner, IMvxLayoutInflaterHolder
    {
        public MvxFragment()
        {
            BindingContext = new MvxAndroidBindingContext(null, this);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public IMvxViewModel ViewModel
        {
            get => (IMvxViewModel)BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public LayoutInflater LayoutInflater => Activity.LayoutInflater;

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            BindingContext.ClearAllBindings();
        }
    }

    public class MvxFragment<TViewModel> : MvxFragment where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }
}
