using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Localization;
using MvvmCross.Plugin.JsonLocalization;
using MvvmCross.ViewModels;
using teltaRo.Core.Common.Core;
using teltaRo.Core.CommonBusiness.Services;
using teltaRo.Core.ViewModels.Home;
using Xunit;

namespace teltaRo.Tests
{
    /// <summary>The app as the setup joins it: App.Initialize registers the core services, and the app start opens MainViewModel.</summary>
    [Collection("App")]
    public class AppTests
    {
        [Fact]
        public async Task StartRegistersTheCoreServicesAndOpensMain()
        {
            using var app = new CoreApp();

            Assert.NotNull(Resolver.CurrentResolver.Resolve<IKeyDataService>());
            Assert.NotNull(Resolver.CurrentResolver.Resolve<IAppConstants>());
            Assert.NotNull(Mvx.IoCProvider.Resolve<IMvxTextProviderBuilder>());

            await Mvx.IoCProvider.Resolve<IMvxAppStart>().StartAsync();

            Assert.IsType<MainViewModel>(((MvxViewModelInstanceRequest)app.Shown.Single()).ViewModelInstance);
            Assert.Equal("Connection Error", Mvx.IoCProvider.Resolve<IMvxTextProvider>().GetText("teltaRo", "strings", "msgConnectionError"));
        }
    }
}
