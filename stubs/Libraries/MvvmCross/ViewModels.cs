// Stand-in for MvvmCross 7 (MvvmCross.ViewModels, MvvmCross.WeakSubscription): property-change notification (raised on the
// main thread), the ViewModel and its lifecycle, the application and app start, requests and bundles, and the ViewModel loader
// (IoC construction, the public Init methods, Prepare, Prepare(parameter), then Initialize started; the navigation awaits it after
// showing the view).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using MvvmCross.Navigation.EventArguments;

namespace MvvmCross.ViewModels
{
    public abstract class MvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public Task RaisePropertyChanged<T>(Expression<Func<T>> property)
            => RaisePropertyChanged(new PropertyChangedEventArgs(((MemberExpression)property.Body).Member.Name));

        public Task RaiseAllPropertiesChanged() => RaisePropertyChanged(new PropertyChangedEventArgs(string.Empty));

        public virtual Task RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
            => MvxMainThread.Run(() => PropertyChanged?.Invoke(this, changedArgs));
    }

    public interface IMvxViewModel
    {
        void ViewCreated();
        void ViewAppearing();
        void ViewAppeared();
        void ViewDisappearing();
        void ViewDisappeared();
        void ViewDestroy(bool viewFinishing = true);
        void Prepare();
        Task Initialize();
        // Initialize as started by the loader; it never faults (a failure is logged).
        Task InitializeTask { get; set; }
    }

    public interface IMvxViewModel<TParameter> : IMvxViewModel
    {
        void Prepare(TParameter parameter);
    }

    public interface IMvxViewModel<TParameter, TResult> : IMvxViewModel<TParameter>
    {
    }

    public abstract class MvxViewModel : MvxNotifyPropertyChanged, IMvxViewModel
    {
        public virtual void ViewCreated()
        {
        }

        public virtual void ViewAppearing()
        {
        }

        public virtual void ViewAppeared()
        {
        }

        public virtual void ViewDisappearing()
        {
        }

        public virtual void ViewDisappeared()
        {
        }

        public virtual void ViewDestroy(bool viewFinishing = true)
        {
        }

        public virtual void Prepare()
        {
        }

        public virtual Task Initialize() => Task.CompletedTask;

        /// <summary>
        /// This is a plain Task in this stub, where MvvmCross 7 types InitializeTask as
        /// MvxNotifyTask.
        /// </summary>
        public Task InitializeTask { get; set; }
    }

    public interface IMvxApplication
    {
        void Initialize();
    }

    public class MvxApplication : IMvxApplication
    {
        public virtual void Initialize()
        {
        }

        protected void RegisterCustomAppStart<TMvxAppStart>() where TMvxAppStart : class, IMvxAppStart
            => Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IMvxAppStart, TMvxAppStart>();
    }

    public interface IMvxAppStart
    {
        void Start(object hint = null);
        Task StartAsync(object hint = null);
    }

    public abstract class MvxAppStart : IMvxAppStart
    {
        protected readonly IMvxApplication Application;
        protected readonly IMvxNavigationService NavigationService;
        private int _started;

        protected MvxAppStart(IMvxApplication application, IMvxNavigationService navigationService)
        {
            Application = application;
            NavigationService = navigationService;
        }

        // Starts without blocking the calling (UI) thread; StartAsync gives the task.
        public void Start(object hint = null) => _ = StartAsync(hint);

        public Task StartAsync(object hint = null)
            => Interlocked.Exchange(ref _started, 1) == 1 ? Task.CompletedTask : NavigateToFirstViewModel(hint);

        protected abstract Task NavigateToFirstViewModel(object hint = null);
    }

    public interface IMvxBundle
    {
        IDictionary<string, string> Data { get; }
    }

    public class MvxBundle : IMvxBundle
    {
        public MvxBundle(IDictionary<string, string> data = null)
        {
            Data = data ?? new Dictionary<string, string>();
        }

        public IDictionary<string, string> Data { get; }
    }

    public class MvxViewModelRequest
    {
        public MvxViewModelRequest(Type viewModelType)
        {
            ViewModelType = viewModelType;
        }

        public Type ViewModelType { get; set; }

        public IDictionary<string, string> PresentationValues { get; set; }
    }

    public class MvxViewModelInstanceRequest : MvxViewModelRequest
    {
        public MvxViewModelInstanceRequest(Type viewModelType) : base(viewModelType)
        {
        }

        public IMvxViewModel ViewModelInstance { get; set; }
    }

    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null);
        IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null);
    }

    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        /// <summary>
        /// Both overloads ignore savedState and navigationArgs in this stub, whereas MvvmCross
        /// reloads the view model's state from a non-null savedState.
        /// </summary>
        public IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null)
            => Load(request, null);

        public IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null)
            => Load(request, viewModel => ((IMvxViewModel<TParameter>)viewModel).Prepare(param));

        private static IMvxViewModel Load(MvxViewModelRequest request, Action<IMvxViewModel> prepareParameter)
        {
            var viewModel = (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(request.ViewModelType);
            CallInitMethods(viewModel);
            viewModel.Prepare();
            prepareParameter?.Invoke(viewModel);
            viewModel.InitializeTask = Initialize(viewModel);
            return viewModel;
        }

        // Each public Init gets its arguments by name from the request's parameter values; no request here carries any, so each
        // argument is what MvvmCross gives a missing one: null, or the value type's default.
        private static void CallInitMethods(IMvxViewModel viewModel)
        {
            foreach (var init in viewModel.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                if (init.Name == "Init")
                    init.Invoke(viewModel, BindingFlags.DoNotWrapExceptions, null, Array.ConvertAll(init.GetParameters(),
                        parameter => parameter.ParameterType.IsValueType ? Activator.CreateInstance(parameter.ParameterType) : null), null);
            }
        }

        private static async Task Initialize(IMvxViewModel viewModel)
        {
            try
            {
                await viewModel.Initialize();
            }
            catch (Exception exception)
            {
                MvxLog.Instance?.Error(exception, "Initialize of {0} failed", viewModel.GetType().Name);
            }
        }
    }
}

namespace MvvmCross.WeakSubscription
{
    // Holds the handler's target weakly: once the target is collected, the subscription removes itself.
    public class MvxNotifyPropertyChangedEventSubscription : IDisposable
    {
        private readonly WeakReference<INotifyPropertyChanged> _source;
        private readonly WeakReference _target;
        private readonly MethodInfo _method;

        public MvxNotifyPropertyChangedEventSubscription(INotifyPropertyChanged source, EventHandler<PropertyChangedEventArgs> eventHandler)
        {
            _source = new WeakReference<INotifyPropertyChanged>(source);
            _target = eventHandler.Target == null ? null : new WeakReference(eventHandler.Target);
            _method = eventHandler.Method;
            source.PropertyChanged += OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var target = _target?.Target;
            if (_target != null && target == null)
                Dispose();
            else
                _method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, new[] { sender, e }, null);
        }

        public void Dispose()
        {
            if (_source.TryGetTarget(out var source))
                source.PropertyChanged -= OnPropertyChanged;
        }
    }

    public static class MvxWeakSubscriptionExtensions
    {
        public static MvxNotifyPropertyChangedEventSubscription WeakSubscribe(this INotifyPropertyChanged source, EventHandler<PropertyChangedEventArgs> eventHandler)
            => new MvxNotifyPropertyChangedEventSubscription(source, eventHandler);
    }
}
