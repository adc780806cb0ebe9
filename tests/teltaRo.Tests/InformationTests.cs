/*
 * Tests for the information screens, driven on a Device against its own server. Most asserts read
 * the expected text from the seeded Store.Data rather than repeating it, so they follow the seed.
 * Open starts the app and replays a list of actions. Where a test changes the seed, it does so
 * before Start, so the app loads the changed data.
 */
using System.Linq;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using Xunit;

namespace teltaRo.Tests
{
    /// <summary>On the device: departments, rooms, clinics, contact us, help center, patient education, about us,
    /// achievements, news and media, full-screen images, terms and privacy.</summary>
    public class InformationTests
    {
        /// <summary>
        /// Starts the app and replays each action in order, discarding the screens in between. The
        /// caller disposes the returned device.
        /// </summary>
        private static Device Open(params string[] actions)
        {
            var device = new Device();
            device.Start();
            foreach (var action in actions)
                device.Do(action);
            return device;
        }

        [Fact]
        public void DepartmentHeadingOpensItsPageAndOurTeamFindsItsDoctors()
        {
            using var device = Open("tap rvDepartments Cardiology");
            // Departments[0] is the department the opening tap chose; its heading 1 is the one
            // tapped next.
            var cardiology = device.Store.Data.Departments[0];
            Assert.Contains(cardiology.Headings[1].Contents[0].ContentEn, device.Do("tap lstHeadings Services"));
            device.Do("back");
            // Our Team opens the doctor list filtered to this department, at spinner row 1.
            var team = device.Do("tap btnOurTeam");
            Assert.Contains("*1: Cardiology", team);
            Assert.All(cardiology.Doctors, d => Assert.Contains(d.PhysicianNameEn, team));
            // The first doctor of the next department must not appear, which shows the filter is
            // applied.
            Assert.DoesNotContain(device.Store.Data.Departments[1].Doctors[0].PhysicianNameEn, team);
        }

        [Fact]
        public void RoomShowsItsTextAndPictures()
        {
            using var device = new Device();
            var rooms = device.Store.Data.PatientsAndVisitors.PatientRooms;
            // The third room loses its images before Start and is still expected in the list at
            // row 2.
            rooms[2].Contents.RemoveAll(c => c.Type == ContentType.Image);
            device.Start();
            device.Do("tap myToolbar");
            Assert.Contains("2: " + rooms[2].NameEn, device.Do("tap navigationViewFragment Patients & Visitors"));
            var room = rooms[0];
            var page = device.Do("tap rv_rooms " + room.NameEn);
            Assert.Contains(room.NameEn, device.Line("txt_header_1"));
            // Each content item of the first room appears on its page.
            Assert.All(room.Contents, c => Assert.Contains(c.ContentEn, page));
        }

        [Fact]
        public void ClinicsHandPhoneAndEmailOnAndShowTheMapAndTheServersDetails()
        {
            using var device = Open("tap rvHomeOptions Solvizo Clinics");
            Assert.Contains("marker=", device.Line("solvizoMang"));
            // The phone link is handed to the dialer until "deny Phone"; after that a toast shows
            // and nothing is handed.
            Assert.Contains("handed dialer +965 20000001\n", device.Do("tap txt_phone_number1"));
            device.Do("deny Phone");
            var refused = device.Do("tap txt_phone_number1");
            Assert.Contains("toast Permission is required in order to make a phone call. Please give permissions from settings\n", refused);
            Assert.DoesNotContain("handed", refused);
            Assert.Contains("handed email info@clinic.example\n", device.Do("tap txt_email_address"));
            // The clinics tab lists every content item of the seeded clinics entry.
            var details = device.Do("tap ll_tab_Clinics");
            Assert.All(device.Store.Data.Clinics.Contents, c => Assert.Contains(c.ContentEn, details));
        }

        [Fact]
        public void ContactUsHandsSocialLinksAndShowsSnapchatsDetail()
        {
            using var device = Open("tap myToolbar");
            Assert.StartsWith("ContactUsView\n", device.Do("tap navigationViewFragment Contact Us"));
            // The map shows a marker with coordinates and a title.
            Assert.Contains("marker=29.343071,48.084526 \"Central Hospital\"", device.Line("map"));
            Assert.Contains("handed browser https://www.facebook.com/ExampleHospitalPage/\n", device.Do("tap btnFb"));
            Assert.Contains("handed browser https://wa.me/10000000000\n", device.Do("tap btnWhatsApp"));
            // The menu item hands the map a location whose coordinates differ from the marker's.
            Assert.Contains("handed map 29.343096,48.0868088\n", device.Do("menu menu_cart"));
            device.Do("tap btnSnapchat");
            // Trim drops the spaces around the line, so EndsWith checks the image path itself.
            Assert.EndsWith("/snapchat_detail.png", device.Line("ivImage").Trim());
        }

        [Fact]
        public void HelpCenterRowsShowHowToBookTheGuideAndFeedback()
        {
            using var device = Open("tap myToolbar", "tap navigationViewFragment Help Center");
            Assert.Contains("5: Feedback", device.Screen);
            var book = device.Do("tap listview_help_center 0");
            // Each part of the how-to-book page is its own quoted line, so the trailing "\n" also
            // rules out text added after it.
            foreach (var part in new[] { "You can book an appointment with any of our consultants in several ways.",
                "Visit the reception on the ground floor, Saturday to Thursday, 8:00 AM to 8:00 PM.", "Call +965 0000 0000, day and night.",
                "+965 0000 0001", "Choose a doctor and tap Book an Appointment." })
                Assert.Contains("\"" + part + "\"\n", book);
            Assert.Contains("handed email appointments@hospital.example\n", device.Do("tap howBookAppointment_activity_txt_emailAddress"));
            device.Do("back");
            // The two screens are joined so that one Contains checks the result after both taps.
            // The item's lines appear joined by an escaped "\n".
            Assert.Contains("0: Before you come | Bring your civil ID\\nBring your insurance card\\nBring the medicines you take",
                device.Do("tap listview_help_center 1") + device.Do("tap Before you come"));
            device.Do("back");
            var guide = device.Do("tap listview_help_center Hospital Guide");
            Assert.StartsWith("PdfContentView\n", guide);
            // The guide opens as a PDF page drawn into an image.
            Assert.Contains("- ImageView img=bitmap", guide);
            device.Do("back");
            Assert.Contains("handed browser https://smiley.link/PSBWQ\n", device.Do("tap listview_help_center Feedback"));
        }

        [Fact]
        public void PatientEducationLeafletOpensInTheBrowser()
        {
            using var device = Open("tap myToolbar", "tap navigationViewFragment Patient Education");
            Assert.Contains("0: Heart Health | Healthy heart diet | Exercise after a heart attack", device.Do("tap Heart Health"));
            // The leaflet link is built from this test's server URL, so the server serves the
            // file.
            Assert.Contains("handed browser " + device.Server.Urls.First() + "/files/leaflets/heart-diet.pdf\n", device.Do("tap Healthy heart diet"));
        }

        [Fact]
        public void AboutUsOpensIntroductionAndCsr()
        {
            using var device = Open("tap myToolbar", "tap navigationViewFragment About Us");
            var about = device.Store.Data.AboutUs;
            var intro = device.Do("tap lstHeadings Introduction");
            // The Introduction page shows the first content of both AboutUs entries 0 and 1.
            Assert.Contains(about[0].Contents[0].ContentEn, intro);
            Assert.Contains(about[1].Contents[0].ContentEn, intro);
            device.Do("back");
            var csr = device.Do("tap lstHeadings Corporate Social Responsibility");
            Assert.Contains(about[3].Contents[0].ContentEn, csr);
            Assert.Contains(about[3].Contents[3].ContentEn, csr);
            // The fifth and sixth contents of AboutUs entry 3 are expected on one line, joined by
            // " | ".
            Assert.Contains(about[3].Contents[4].ContentEn + " | " + about[3].Contents[5].ContentEn, csr);
        }

        [Fact]
        public void AchievementOpensItsPage()
        {
            using var device = Open("tap myToolbar", "tap navigationViewFragment Achievement");
            var achievement = device.Store.Data.Achievements[1];
            // The achievement is tapped by its name, and its page shows that name in the header.
            var page = device.Do("tap lstSetting " + achievement.NameEn);
            Assert.Contains(achievement.NameEn, device.Line("txtHeader"));
            Assert.All(achievement.Contents, c => Assert.Contains(c.ContentEn, page));
        }

        [Fact]
        public void NewsAndMediaListsOpenTheirDetails()
        {
            using var device = Open("tap myToolbar", "tap navigationViewFragment News & Media");
            var data = device.Store.Data;
            // Each list needs two backs, one from the detail and one from the list, to reach News
            // & Media again.
            Assert.Contains(data.News[1].Description, device.Do("tap All News") + device.Do("tap rvNews 1"));
            device.Do("back");
            device.Do("back");
            Assert.Contains(data.Events[0].ImageUrlList[1], device.Do("tap All Events") + device.Do("tap rvEvents 0"));
            device.Do("back");
            device.Do("back");
            Assert.Contains("url=" + data.Videos[1].Url, device.Do("tap All Videos") + device.Do("tap rvVideos 1"));
            device.Do("back");
            device.Do("back");
            // A tapped article is handed to the browser instead of opening a screen, so one back
            // is enough here.
            Assert.Contains("handed browser " + data.Articles[1].Link, device.Do("tap All Articles") + device.Do("tap rvArticles 1"));
            device.Do("back");
            Assert.Contains(data.Galleries[0].ImageUrlList[2], device.Do("tap Photo Gallery") + device.Do("tap rvPictures 0"));
            device.Do("back");
            device.Do("back");
            // Only the start of the magazine link is checked.
            Assert.Contains("handed browser http://", device.Do("tap Hospital Magazine") + device.Do("tap rvMagazines 0"));
        }

        [Fact]
        public void ImageOpensFullScreenOnceAndSeveralTurnWithPreviousAndNext()
        {
            using var device = Open("tap rvHomeOptions Solvizo Clinics", "back", "tap rvDepartments Cardiology", "tap lstHeadings Services");
            // An image with no others opens without a Next button, and Back returns to the
            // department page.
            Assert.StartsWith("ImageFullScreenView\n", device.Do("tap cath-lab.png"));
            Assert.Null(device.Line("btnNext"));
            Assert.StartsWith("DepartmentView\n", device.Do("back"));

            device.Do("back");
            device.Do("back");
            device.Do("tap myToolbar");
            device.Do("tap navigationViewFragment News & Media");
            device.Do("tap rvEvents 0");
            device.Do("tap cvData");
            // The viewer starts on the first of the event's images, so Prev is disabled.
            Assert.Contains("disabled", device.Line("btnPrev"));
            device.Do("tap btnNext");
            Assert.DoesNotContain("disabled", device.Line("btnPrev"));
            // After one Next, Prev is enabled and Next is disabled, which puts the viewer on the
            // event's last image.
            Assert.Contains("disabled", device.Line("btnNext"));
        }

        [Fact]
        public void SettingsOpenTermsAndPrivacyPages()
        {
            using var device = Open("tap myToolbar", "tap navigationViewFragment Settings");
            // Terms and Privacy open pages bundled as app assets, not pages from the server.
            Assert.Contains("url=file:///android_asset/terms_and_conditions.html", device.Do("tap Terms & Conditions"));
            device.Do("back");
            Assert.Contains("url=file:///android_asset/privacy_policy.html", device.Do("tap Privacy Policy"));
        }
    }
}
