// Stand-in for MvvmCross 7's Android presenter (MvvmCross.Platforms.Android.Presenters(.Attributes), MvvmCross.Presenters.Attributes).
// The view of a ViewModel type is the activity of the view assemblies deriving from MvxActivity<ThatViewModel> (where two
// claim one ViewModel, the one named like it with "View" for "ViewModel"). Show starts it from the top activity with an
// intent carrying the key of the stored request, from which the activity takes its ViewModel; Close finishes the activity
// showing the ViewModel.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters;
using MvvmCross.Presenters.Attributes;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Presenters.Attributes
{
    public abstract class MvxBasePresentationAttribute : Attribute
    {
    }
}

namespace MvvmCross.Platforms.Android.Presenters.Attributes
{
    // An activity: how this presenter shows every view.
    [AttributeUsage(AttributeTargets.Class)]
    public class MvxActivityPresentationAttribute : MvxBasePresentationAttribute
    {
    }
}

namespace MvvmCross.Platforms.Android.Presenters
{
    public interface IMvxAndroidViewPresenter : IMvxViewPresenter
    {
    }

    public class MvxAndroidViewPresenter : IMvxAndroidViewPresenter
    {
        private const string RequestKey = "MvxSubViewModelKey";
        private static readonly Dictionary<string, MvxViewModelRequest> Requests = new Dictionary<string, MvxViewModelRequest>();
        private static int _lastKey;
        private readonly Dictionary<Type, Type> _views;

        public MvxAndroidViewPresenter(IEnumerable<Assembly> androidViewAssemblies)
        {
            _views = androidViewAssemblies.SelectMany(a => a.GetTypes()).Where(t => !t.IsAbstract && ViewModelTypeOf(t) != null).GroupBy(ViewModelTypeOf)
                .ToDictionary(g => g.Key, g => g.OrderByDescending(t => t.Name == Regex.Replace(g.Key.Name, "ViewModel$", "View")).First());
        }

        public virtual Task<bool> Show(MvxViewModelRequest request)
        {
            (AndroidHost.Top ?? Application.Context).StartActivity(CreateIntentForRequest(request));
            return Task.FromResult(true);
        }

        public virtual Task<bool> Close(IMvxViewModel viewModel)
        {
            var activity = AndroidHost.Activities.LastOrDefault(a => (a as IMvxView)?.ViewModel == viewModel);
            activity?.Finish();
            return Task.FromResult(activity != null);
        }

        protected virtual Intent CreateIntentForRequest(MvxViewModelRequest request)
        {
            if (!_views.TryGetValue(request.ViewModelType, out var viewType))
                throw new KeyNotFoundException("Could not find view for " + request.ViewModelType);
            var key = (++_lastKey).ToString();
            Requests[key] = request;
            return new Intent(Application.Context, viewType).PutExtra(RequestKey, key);
        }

        // The ViewModel of the request stored for the activity's intent, else a new one of the activity's ViewModel type.
        internal static IMvxViewModel LoadViewModel(Activity activity)
        {
            var key = activity.Intent?.GetStringExtra(RequestKey);
            if (key == null || !Requests.Remove(key, out var request))
            {
                var viewModelType = ViewModelTypeOf(activity.GetType());
                if (viewModelType == null)
                    return null;
                request = new MvxViewModelRequest(viewModelType);
            }
            return request is MvxViewModelInstanceRequest instanceRequest
                ? instanceRequest.ViewModelInstance
                : Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null);
        }

        private static Type ViewModelTypeOf(Type viewType)
        {
            for (var type = viewType; type != null; type = type.BaseType)
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(MvxActivity<>))
                    return type.GetGenericArguments()[0];
            return null;
        }
    }
}
