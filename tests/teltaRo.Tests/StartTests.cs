/*
 * Drives one Device through text commands and checks the screen text each returns: a first start
 * as Guest, a login from the account tab, a second start on the same device, then exit by Back.
 */
using Xunit;

namespace teltaRo.Tests
{
    /// <summary>The app starts on the Home tab as a guest, after a login and a restart as that user; Back on Home asks to exit.</summary>
    public class StartTests
    {
        [Fact]
        public void StartsAsGuestThenAsTheSavedUserAndBackOnHomeExits()
        {
            // The device is disposed when the test ends, even if an assertion fails.
            using var device = new Device();

            var home = device.Start();
            Assert.StartsWith("MainView > HomeFragment\n", home);
            Assert.Contains("\"Guest\"", device.Line("txtUserName"));
            // Each banner's ContentEn and department's NameEn must appear in the home text.
            Assert.All(device.Store.Data.Banners, banner => Assert.Contains(banner.ContentEn, home));
            Assert.All(device.Store.Data.Departments, department => Assert.Contains(department.NameEn, home));

            Assert.Contains("alert Please login to view account.", device.Do("nav navigationMyAccount"));
            Assert.StartsWith("LoginView", device.Do("ok"));
            device.Do("type txtUserName sara@example.com");
            device.Do("type txtPassword Sara@123");
            Assert.StartsWith("MainView", device.Do("tap btnLogin"));

            // The login must survive the restart, so the same device must show the saved user
            // instead of Guest.
            Assert.StartsWith("MainView > HomeFragment\n", device.Start());
            Assert.Contains("\"Sara Ahmed\"", device.Line("txtUserName"));

            Assert.Contains("dialog Confirm: Are you sure you want to exit? [ok: Yes] [cancel: No]", device.Do("back"));
            Assert.Equal("closed\n", device.Do("ok"));
            Assert.True(device.Closed);
        }
    }
}
