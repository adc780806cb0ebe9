// Stand-in for MvvmCross 7's Android setup (MvvmCross.Platforms.Android, MvvmCross.Platforms.Android.Core): on the core
// MvxSetup it registers the platform services: the top activity of the host's stack, the app's Assets folder (beside the app
// assembly) as the resource loader, the presenter from CreateViewPresenter as the view presenter, the Android target bindings,
// and the value converters of the view assemblies and the app's core.
using System.IO;
using System.Linq;
using Android.App;
using MvvmCross.Base;
using MvvmCross.Core;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android
{
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }
}

namespace MvvmCross.Platforms.Android.Core
{
    public abstract class MvxAndroidSetup<TApplication> : MvxSetup where TApplication : class, IMvxApplication, new()
    {
        protected override IMvxApplication CreateApp() => new TApplication();

        protected virtual IMvxAndroidViewPresenter CreateViewPresenter() => new MvxAndroidViewPresenter(GetViewAssemblies());

        protected override void InitializePlatformServices()
        {
            Mvx.IoCProvider.RegisterSingleton<IMvxAndroidCurrentTopActivity>(new TopActivity());
            Mvx.IoCProvider.RegisterSingleton<IMvxResourceLoader>(new AssetsResourceLoader());
            Mvx.IoCProvider.RegisterSingleton<IMvxViewPresenter>(CreateViewPresenter());
            MvxAndroidBindingBuilder.DoRegistration(GetViewAssemblies().Append(typeof(TApplication).Assembly));
        }

        private sealed class TopActivity : IMvxAndroidCurrentTopActivity
        {
            public Activity Activity => AndroidHost.Top;
        }

        private sealed class AssetsResourceLoader : IMvxResourceLoader
        {
            public string GetTextResource(string resourcePath)
            {
                using (var reader = new StreamReader(Application.Context.Assets.Open(resourcePath)))
                    return reader.ReadToEnd();
            }
        }
    }
}
