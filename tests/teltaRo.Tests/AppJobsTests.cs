/*
 * Tests that drive the app through a Device, which starts it as a child process against this
 * test's own server and data folder, for the launch-time jobs and the Home screen. Some tests
 * change Store.Data before the first Start so the app reads the changed values when it launches.
 * Each Do sends one action and returns the next screen, and Line picks one view's line out of that
 * screen. A later Start restarts the process but keeps the data folder, so checks made after it
 * show what the app kept, such as the language or a sent token.
 */
using System.Linq;
using Xunit;

namespace teltaRo.Tests
{
    /// <summary>On the device: the update prompt, push, errors, language, the Home dashboard and Call.</summary>
    public class AppJobsTests
    {
        [Fact]
        public void NewerVersionOnTheServerPromptsOnceOptionalThenForced()
        {
            using var device = new Device();
            // Only LatestVersion is raised here, with MinimumVersion left alone, so the first
            // launch is expected to show the optional form of the update prompt.
            device.Store.Data.LatestVersion = "1.1";

            Assert.StartsWith("UpdateAppView\n", device.Start());
            Assert.Contains("\"An update is available for this app. Do you want to update?\"", device.Line("txtMessage"));
            Assert.Contains("nav=up", device.Line("toolbar"));
            // The update button hands the browser the store's AndroidUrl, and Back then leads on
            // to Home, so the optional prompt does not block the app.
            Assert.Contains("handed browser " + device.Store.Data.AndroidUrl + "\n", device.Do("tap btnUpdate"));
            Assert.StartsWith("MainView > HomeFragment\n", device.Do("back"));

            // Raising MinimumVersion to the same value turns the prompt into the forced one: the
            // message changes, the toolbar loses its up arrow, and Back closes the app.
            device.Store.Data.MinimumVersion = "1.1";
            Assert.StartsWith("UpdateAppView\n", device.Start());
            Assert.Contains("\"The current version of the application is no longer supported\"", device.Line("txtMessage"));
            Assert.DoesNotContain("nav=up", device.Line("toolbar"));
            // On a "closed" screen, Device.Read also waits for the process to exit, so the test
            // ends with the app already gone.
            Assert.Equal("closed\n", device.Do("back"));
        }

        [Fact]
        public void NewTokenIsKeptAndSentForTheUserAndPushesAreNotified()
        {
            using var device = new Device();
            device.Start();
            device.Do("nav navigationMyAccount");
            // The ok dismisses what the My Account tab shows to a guest, so the next lines type
            // into the login form.
            device.Do("ok");
            device.Do("type txtUserName sara@example.com");
            device.Do("type txtPassword Sara@123");
            device.Do("tap btnLogin");

            // The new push token arrives only after login, so it is expected to be stored for the
            // signed-in user.
            device.Do("token fcm-sara-2");
            Assert.Contains("handed notification Clinic hours: Open today until 8 PM\n", device.Do("push Clinic hours|Open today until 8 PM|type=news"));
            // This push has no third "type=" part and is still expected to be handed on as a
            // notification.
            Assert.Contains("handed notification Clinic hours: No data, still notified\n", device.Do("push Clinic hours|No data, still notified"));

            // The restart means the check below runs only after the first app process has exited.
            device.Start();
            // FcmTokens maps each token to the Id of the user it was sent for.
            Assert.Equal(device.Store.Data.Users.Single(u => u.Username == "sara@example.com").Id, device.Store.FcmTokens["fcm-sara-2"]);
        }

        [Fact]
        public void AFailedCallShowsConnectionErrorAndIsTracked()
        {
            using var device = new Device();
            device.Start();
            device.Do("nav navigationMyAccount");
            device.Do("ok");
            device.Do("type txtUserName sara@example.com");
            device.Do("type txtPassword Sara@123");
            // Stopping this test's server before the tap makes the login request fail. The app
            // should stay on LoginView, raise the alert and track an ApiRequestException.
            device.Server.StopAsync().Wait();

            var failed = device.Do("tap btnLogin");
            Assert.StartsWith("LoginView\nalert Connection Error [ok: Ok]\ntracked ApiRequestException: ", failed);
        }

        [Fact]
        public void SettingsSaveSwitchesLanguageRightToLeftAndKeepsItAfterARestart()
        {
            using var device = new Device();
            device.Start();
            // myToolbar opens the drawer that holds the Settings item.
            device.Do("tap myToolbar");
            Assert.Contains("\"English\"", device.Do("tap navigationViewFragment Settings"));
            // Saving the Settings screen, which was showing English, switches the app to
            // right-to-left. The guest name below is then expected in Arabic.
            Assert.StartsWith("MainView > HomeFragment (rtl)\n", device.Do("tap Save"));
            Assert.Contains("\"زائر\"", device.Line("txtUserName"));

            // The restart reads the data folder again, so the right-to-left layout and the Arabic
            // tab labels must survive it.
            Assert.StartsWith("MainView > HomeFragment (rtl)\n", device.Start());
            Assert.Contains("navigationAppointment المواعيد", device.Line("navigationAppointment"));
            device.Do("tap myToolbar");
            // The drawer labels are no longer in English, so Settings is tapped by its row index,
            // 7.
            Assert.Contains("\"Arabic\"", device.Do("tap navigationViewFragment 7"));
            Assert.Contains("\"الإعدادات\"", device.Screen);
            // Saving again switches back to left-to-right, and the guest name is English once
            // more.
            Assert.StartsWith("MainView > HomeFragment\n", device.Do("tap Save"));
            Assert.Contains("\"Guest\"", device.Line("txtUserName"));
        }

        [Fact]
        public void HomeShowsTheTickerAndCardsWhoseTapsOpenTheirScreens()
        {
            using var device = new Device();
            device.Start();
            // The ticker shows every seeded notification, joined by three tab characters.
            Assert.Contains(string.Join("\t\t\t", device.Store.Data.Notifications), device.Line("lblNotifications"));

            Assert.Contains("\"Rooms & Suites\"", device.Do("tap rvHomeOptions Rooms & Suites"));
            device.Do("back");
            // A guest is asked to log in before a PCR booking, and ok leads to the login form.
            Assert.Contains("alert Please login to book a PCR Test", device.Do("tap rvHomeOptions PCR"));
            Assert.StartsWith("LoginView", device.Do("ok"));
            device.Do("back");
            Assert.StartsWith("ClinicsView", device.Do("tap rvHomeOptions Solvizo Clinics"));
            device.Do("back");
            Assert.StartsWith("AboutUsListView", device.Do("tap rvHomeOptions About Us"));
            device.Do("back");
            Assert.Contains("\"Cardiology\"", device.Do("tap rvDepartments Cardiology"));
            // A department card opens that department's heading list.
            Assert.StartsWith("DepartmentHeadingsListView", device.Screen);
        }

        [Fact]
        public void NoAnnouncementsHideTheTicker()
        {
            using var device = new Device();
            // Clearing the seeded announcements before Start removes the ticker line, so Line
            // returns null, while the departments list still shows.
            device.Store.Data.Notifications.Clear();
            device.Start();
            Assert.Null(device.Line("lblNotifications"));
            Assert.NotNull(device.Line("rvDepartments"));
        }

        [Fact]
        public void CallHandsTheNumberToTheDiallerUnlessThePhonePermissionIsDenied()
        {
            using var device = new Device();
            device.Start();
            Assert.Contains("handed dialer +9650000000\n", device.Do("menu action_call"));

            // After "deny Phone", the same menu action only alerts and hands nothing to the
            // dialer.
            device.Do("deny Phone");
            var denied = device.Do("menu action_call");
            Assert.Contains("alert Permission Denied. Please grant phone permission and try again", denied);
            Assert.DoesNotContain("handed", denied);
        }
    }
}
