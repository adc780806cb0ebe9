using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using LanreRo.Core.ViewModels.Login;
using Microsoft.AspNetCore.Builder;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Core;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Stubs.SolvizoApi;
using teltaRo.Core;
using teltaRo.Core.Common.Core;
using teltaRo.Core.Common.Core.CommonBusiness;
using teltaRo.Core.Common.Session;
using teltaRo.Core.CommonBusiness.Services;
using teltaRo.Core.Messages;
using teltaRo.Core.Security.Contract.Dto;
using Xunit;

namespace teltaRo.Tests
{
    /// <summary>The API server replacement through the app's own Refit client: LoginViewModel against it on loopback.</summary>
    [Collection("App")]
    public class ServerTests : IDisposable
    {
        private readonly CoreApp _app = new CoreApp();

        public void Dispose() => _app.Dispose();

        [Fact]
        public async Task LoginIsCheckedByTheServer()
        {
            Assert.Equal("Invalid Username or Password", (await LogIn("sara@example.com", "wrong")).Message);
            Assert.Null(Resolver.CurrentResolver.Resolve<IKeyDataService>().Find<UserDto>("CurrentUser"));

            Assert.Null(await LogIn("sara@example.com", "Sara@123"));
            Assert.Equal("Sara Ahmed", Resolver.CurrentResolver.Resolve<IKeyDataService>().Find<UserDto>("CurrentUser").FullName);
        }

        // Taps Login as the LoginView does, and returns the first error the ViewModel shows (null when none) once it is done.
        private static async Task<BackgroundActivityMessage> LogIn(string username, string password)
        {
            var done = new TaskCompletionSource<BackgroundActivityMessage>();
            BackgroundActivityMessage shown = null;
            var token = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<BackgroundActivityMessage>(m =>
            {
                if (m.MessageType == MessageType.Error)
                    shown ??= m;
                if (!m.IsActive)
                    done.TrySetResult(shown);
            });
            new LoginViewModel { Username = username, Password = password }.LoginCommand.Execute(null);
            var message = await done.Task.WaitAsync(TimeSpan.FromSeconds(30));
            token.Dispose();
            return message;
        }
    }
}
