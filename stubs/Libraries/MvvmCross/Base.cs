// Stand-in for MvvmCross 7 (MvvmCross.Base, MvvmCross.Logging, MvvmCross.Core, and MvvmCross.Plugin.Json's converter).
// MvxMainThread is the main-thread dispatcher: the device sets Context to its UI thread's SynchronizationContext;
// work for the main thread runs inline when already on it (or while no Context is set), and is posted to it otherwise.
// RaisePropertyChanged, SubscribeOnMainThread, navigation's presenter calls and Xamarin.Essentials' MainThread use it.
// MvxSetup is the platform-independent setup: a fresh IoC, the log, messenger, JSON converter, ViewModel loader,
// navigation, then the app; the platform's setup derives from it and registers its own services and presenter.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.IoC;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Json;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace MvvmCross.Base
{
    public static class MvxMainThread
    {
        public static SynchronizationContext Context { get; set; }

        public static bool IsMainThread => Context == null || SynchronizationContext.Current == Context;

        public static Task Run(Action action) => RunAsync(() =>
        {
            action();
            return Task.FromResult(true);
        });

        public static Task<T> RunAsync<T>(Func<Task<T>> func)
        {
            if (IsMainThread)
                return func();
            var done = new TaskCompletionSource<T>();
            Context.Post(async _ =>
            {
                try
                {
                    done.SetResult(await func());
                }
                catch (Exception exception)
                {
                    done.SetException(exception);
                }
            }, null);
            return done.Task;
        }
    }

    public interface IMvxResourceLoader
    {
        string GetTextResource(string resourcePath);
    }

    public interface IMvxJsonConverter
    {
        T DeserializeObject<T>(string inputText);
    }
}

namespace MvvmCross.Plugin.Json
{
    public class MvxJsonConverter : IMvxJsonConverter
    {
        public T DeserializeObject<T>(string inputText) => Newtonsoft.Json.JsonConvert.DeserializeObject<T>(inputText);
    }
}

namespace MvvmCross.Logging
{
    public enum MvxLogLevel
    {
        Trace,
        Warn,
        Error
    }

    public enum MvxLogProviderType
    {
        Console
    }

    public interface IMvxLog
    {
        bool Log(MvxLogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters);
    }

    public static class MvxLog
    {
        public static IMvxLog Instance { get; set; }
    }

    public static class MvxLogExtensions
    {
        public static void Trace(this IMvxLog logger, string message, params object[] args)
            => logger.Log(MvxLogLevel.Trace, () => message, null, args);

        public static void Error(this IMvxLog logger, Exception exception, string message, params object[] args)
            => logger.Log(MvxLogLevel.Error, () => message, exception, args);
    }

    public class MvxTextWriterLog : IMvxLog
    {
        private readonly TextWriter _writer;

        public MvxTextWriterLog(TextWriter writer)
        {
            _writer = writer;
        }

        public bool Log(MvxLogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters)
        {
            _writer.WriteLine($"mvx {logLevel}: {string.Format(messageFunc(), formatParameters)}{(exception == null ? "" : Environment.NewLine + exception)}");
            return true;
        }
    }
}

namespace MvvmCross.Core
{
    public abstract class MvxSetup
    {
        /// <summary>
        /// Everything runs in this one synchronous call. MvvmCross 7 splits setup into
        /// InitializePrimary and InitializeSecondary, and the second of these usually runs on a
        /// background thread.
        /// </summary>
        public virtual void Initialize()
        {
            var ioc = MvxIoCProvider.Initialize();
            // The log always writes to standard error here, whatever GetDefaultLogProviderType
            // answers. MvvmCross builds its log provider from that answer.
            MvxLog.Instance = new MvxTextWriterLog(Console.Error);
            ioc.RegisterSingleton(MvxLog.Instance);
            InitializeFirstChance();
            InitializePlatformServices();
            ioc.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            ioc.RegisterSingleton<IMvxJsonConverter>(new MvxJsonConverter());
            ioc.RegisterSingleton<IMvxViewModelLoader>(new MvxViewModelLoader());
            ioc.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService());
            var app = CreateApp();
            ioc.RegisterSingleton(app);
            app.Initialize();
            InitializeLastChance();
        }

        protected abstract IMvxApplication CreateApp();

        protected virtual void InitializeFirstChance()
        {
        }

        protected virtual void InitializePlatformServices()
        {
        }

        protected virtual void InitializeLastChance()
        {
        }

        public virtual MvxLogProviderType GetDefaultLogProviderType() => MvxLogProviderType.Console;

        public virtual IEnumerable<Assembly> GetViewAssemblies() => new[] { GetType().Assembly };
    }
}
