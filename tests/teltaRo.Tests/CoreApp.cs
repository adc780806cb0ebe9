using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Core;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using Stubs.SolvizoApi;
using teltaRo.Core;
using teltaRo.Core.Common.Core;
using teltaRo.Core.Common.Core.CommonBusiness;
using teltaRo.Core.Common.Session;

namespace teltaRo.Tests
{
    /// <summary>The core app joined as the Android Setup joins it (without the Android host), on a fresh data folder and its own
    /// server replacement on loopback; the presenter records what is shown.</summary>
    public sealed class CoreApp : MvxSetup, IDisposable, IAlneliaEventHandler, ICalnetroPrompt, IMvxResourceLoader, IMvxViewPresenter
    {
        public readonly WebApplication Server = Program.Start(0);
        public readonly List<MvxViewModelRequest> Shown = new List<MvxViewModelRequest>();

        public CoreApp()
        {
            Environment.SetEnvironmentVariable("TELTARO_API_URL", Server.Urls.First() + "/api");
            Environment.SetEnvironmentVariable("TELTARO_DATA_DIR", Directory.CreateTempSubdirectory("teltaRo").FullName);
            Initialize();
        }

        public void Dispose()
        {
            BaseAppSession.Current.Clear();
            Server.DisposeAsync().AsTask().Wait();
        }

        protected override IMvxApplication CreateApp() => new App();

        protected override void InitializeFirstChance()
        {
            Mvx.IoCProvider.RegisterSingleton<IAlneliaEventHandler>(this);
            Mvx.IoCProvider.RegisterSingleton<ICalnetroPrompt>(this);
            Mvx.IoCProvider.RegisterSingleton<IMvxResourceLoader>(this);
            Mvx.IoCProvider.RegisterSingleton<IMvxViewPresenter>(this);
        }

        public void Track(Exception ex) => Console.WriteLine(ex);

        public void Alert(string message, Action onOk = null, string title = null, string okText = null) => onOk?.Invoke();

        public Task AlertAsync(string message, string title = null, string okText = null) => Task.CompletedTask;

        public Task<bool> ConfirmAsync(string message, string title, string okText, string cancelText) => Task.FromResult(true);

        public string GetTextResource(string resourcePath) =>
            File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "../../../../../001_teltaRoAndroid/Assets", resourcePath));

        public Task<bool> Show(MvxViewModelRequest request)
        {
            Shown.Add(request);
            return Task.FromResult(true);
        }

        public Task<bool> Close(IMvxViewModel viewModel) => Task.FromResult(true);
    }
}
