/*
 * Drives the app on a Device with text commands and checks the screens, alerts and single lines
 * each command returns. It also reads or seeds the device's Store to check side effects such as
 * sent SMS and mail, verification codes, users and push tokens. Most tests reach LoginView through
 * the guest gate on the Account tab, and the helpers chain: LogIn calls ToLogin, which restarts
 * the device, so LogIn must come before any other screen work in a test. Each test builds its own
 * Device in a using declaration, so the device is disposed when the test ends.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Security.Contract.Dto;
using Xunit;

namespace teltaRo.Tests
{
    /// <summary>Log in, sign up, forgot and change password, profile, account tab, log out, delete or deactivate.</summary>
    public class AccountTests
    {
        // A fresh start as a guest → Account tab (a login gate) → LoginView.
        private static string ToLogin(Device device)
        {
            // The restart puts the device back at its start screen, so this helper also works
            // mid-test, as in ForgotPasswordMailsANewOne after the mail is sent.
            device.Start();
            device.Do("nav navigationMyAccount");
            // The gate shows an alert, and answering it with ok is what opens LoginView; that
            // screen text is returned.
            return device.Do("ok");
        }

        // LoginView, the device's push token "push-<user>", the credentials → MainView.
        private static void LogIn(Device device, string user, string password)
        {
            ToLogin(device);
            // The token is set before login so that tests can find it in Store.FcmTokens under a
            // key built from the user, as the logout test does.
            device.Do("token push-" + user);
            device.Do("type txtUserName " + user);
            device.Do("type txtPassword " + password);
            Assert.StartsWith("MainView", device.Do("tap btnLogin"));
        }

        // Opens the drawer unless it is open, and taps the entry.
        private static string Drawer(Device device, string entry)
        {
            // Line returns null when no screen line has that name, which here means the drawer is
            // closed and the toolbar must be tapped to open it.
            if (device.Line("navigationViewFragment") == null)
                device.Do("tap myToolbar");
            return device.Do("tap navigationViewFragment " + entry);
        }

        [Fact]
        public void EveryLoginGateSendsAGuestToLoginAndTheUserBack()
        {
            using var device = new Device();
            device.Start();
            // Each pair is a gate and the alert it must raise for a guest. After ok leads to
            // LoginView, back must return to MainView so that the next gate starts from the main
            // screen.
            foreach (var (gate, prompt) in new[]
            {
                ("nav navigationAppointment", "Please login to make an appointment."), ("nav navigationMyAccount", "Please login to view account."),
                ("tap rvHomeOptions PCR", "Please login to book a PCR Test"), ("Patient Records", "Please login to view patient records.")
            })
            {
                // Patient Records is reached through the drawer rather than a direct command, so
                // it goes through Drawer, which opens the drawer first.
                Assert.Contains("alert " + prompt + " [ok: OK]", gate == "Patient Records" ? Drawer(device, gate) : device.Do(gate));
                Assert.StartsWith("LoginView", device.Do("ok"));
                Assert.StartsWith("MainView", device.Do("back"));
            }
            // Find Doctor opens for a guest without a gate; the gate is on its Book Appointment
            // button.
            device.Do("nav navigationFindDoctor");
            Assert.Contains("alert Please login to make an appointment.", device.Do("tap Book Appointment"));
            Assert.StartsWith("LoginView", device.Do("ok"));

            // An empty login is refused with an alert, which must be dismissed with ok before
            // typing.
            Assert.Contains("alert Email Address or Password cannot be blank", device.Do("tap btnLogin"));
            device.Do("ok");
            device.Do("type txtUserName omar@example.com");
            device.Do("type txtPassword Omar@123");
            // After a login started from a gate, the user lands on HomeFragment, and the Account
            // tab then opens without a gate.
            Assert.StartsWith("MainView > HomeFragment", device.Do("tap btnLogin"));
            Assert.Contains("\"Omar Khaled\"", device.Line("txtUserName"));
            Assert.StartsWith("MainView > AccountFragment", device.Do("nav navigationMyAccount"));
        }

        [Fact]
        public void SignUpWithTheCodeFromTheSmsThenStaysSignedIn()
        {
            using var device = new Device();
            ToLogin(device);
            device.Do("tap txtSignup");
            // The confirmation differs from the password, so the first register must stop at the
            // mismatch alert.
            foreach (var field in new[] { "etFullName Ali Hassan", "etEmail ali@example.com", "etPassword Ali@1234", "etConfirmPassword Ali@4321", "etMobile +96550001234" })
                device.Do("type " + field);
            Assert.Contains("alert * Passwords do not match [ok: Ok]", device.Do("tap btnRegister"));
            device.Do("ok");
            device.Do("type etConfirmPassword Ali@1234");
            Assert.StartsWith("OtpVerificationView", device.Do("tap btnRegister"));
            Assert.Contains("sent to +96550001234", device.Line("txtEnterCode"));
            // The resend link is not on screen until the countdown has run out.
            Assert.Null(device.Line("txtResendOtp"));

            // Store.Otps holds the current code for each phone, and it is read again after the
            // resend because the code may change.
            var first = device.Store.Otps["+96550001234"];
            Assert.Contains($"SMS to +96550001234: {first} is your verification code.", device.Store.Outbox);
            // At 30 seconds the screen still counts down, and by 60 seconds the Resend link is
            // shown.
            Assert.Contains("seconds", device.Do("wait 30"));
            Assert.Contains("\"Resend\"", device.Do("wait 30"));
            device.Do("tap txtResendOtp");
            var second = device.Store.Otps["+96550001234"];
            // Exactly two SMS went to the number, the first code and the resent one.
            Assert.Equal(2, device.Store.Outbox.Count(m => m.StartsWith("SMS to +96550001234")));
            // When the resend issued a new code, the old code must be refused; when the two codes
            // are equal, this check is skipped.
            if (first != second)
            {
                Assert.Contains("alert Error: Incorrect OTP", device.Do("type pinView " + first));
                device.Do("ok");
            }
            // The right code finishes sign-up and signs the user in without going back to
            // LoginView.
            Assert.StartsWith("MainView", device.Do("type pinView " + second));
            Assert.Contains("\"Ali Hassan\"", device.Line("txtUserName"));
            // The new user is stored with a positive Id.
            Assert.Contains(device.Store.Data.Users, u => u.EmailAddress == "ali@example.com" && u.Id > 0);

            // A restart keeps the session: the name is on the start screen and the Account tab
            // opens without a gate.
            Assert.Contains("\"Ali Hassan\"", device.Start());
            Assert.StartsWith("MainView > AccountFragment", device.Do("nav navigationMyAccount"));
        }

        [Fact]
        public void SignUpChecksTheFormThenTheServerForAUsedPhone()
        {
            using var device = new Device();
            ToLogin(device);
            device.Do("tap txtSignup");
            // With an empty form, all six messages arrive in one alert, joined by escaped newlines
            // and in this order.
            Assert.Contains("alert * Please enter the Full name\\n* Please enter the Email address\\n* Please enter the Password\\n* Please enter the Confirmation Password" +
                "\\n* Please enter a valid Mobile Number\\n* Please enter a valid Email Address [ok: Ok]", device.Do("tap btnRegister"));
            device.Do("ok");
            // An email with no domain and a mobile with a letter fail their format checks, while
            // the name and the matching passwords pass.
            foreach (var field in new[] { "etFullName Omar", "etEmail omar@", "etPassword Omar@1", "etConfirmPassword Omar@1", "etMobile 5000-00x2" })
                device.Do("type " + field);
            Assert.Contains("alert * Please enter a valid Mobile Number\\n* Please enter a valid Email Address [ok: Ok]", device.Do("tap btnRegister"));
            device.Do("ok");
            // A pipe character in the part before the at sign is refused even with a good domain.
            device.Do("type etEmail omar|k@example.com");
            device.Do("type etMobile +96550000002");
            Assert.Contains("alert * Please enter a valid Email Address [ok: Ok]", device.Do("tap btnRegister"));
            device.Do("ok");
            // A plus sign, dots and a hyphenated domain with several levels pass the form, so the
            // refusal of the used phone comes from the server.
            device.Do("type etEmail omar.k+app@mail.example-health.com.kw");
            Assert.Contains("alert Validation Error: Phone no Already Exists [ok: OK]", device.Do("tap btnRegister"));
            device.Do("ok");
            // Spaces and a hyphen in the mobile are accepted, and this formatted number is also
            // the key used in Store.Otps below.
            device.Do("type etMobile +965 5000-0003");
            Assert.StartsWith("OtpVerificationView", device.Do("tap btnRegister"));

            // The phone is taken while the code is on its way: the server refuses the sign-up, and says so.
            device.Store.Data.Users.Add(new UserDto { Id = 99, MobileNumber = "+965 5000-0003" });
            Assert.Contains("alert Oops, something went wrong. Please try again.", device.Do("type pinView " + device.Store.Otps["+965 5000-0003"]));
        }

        [Fact]
        public void ForgotPasswordMailsANewOne()
        {
            using var device = new Device();
            ToLogin(device);
            Assert.StartsWith("ForgotPasswordView", device.Do("tap txtforgotpasssword"));
            // An empty email is refused before its format is checked.
            Assert.Contains("alert Validation Error: Email cannot be empty", device.Do("tap btnSubmit"));
            device.Do("ok");
            // This address is well formed but not in the store, and it still gets the
            // valid-address alert.
            device.Do("type etEmail omar@example.org");
            Assert.Contains("alert Please enter a valid Email Address", device.Do("tap btnSubmit"));
            device.Do("ok");
            device.Do("type etEmail omar@example.com");
            Assert.Contains("alert Mail sent successfully", device.Do("tap btnSubmit"));
            Assert.StartsWith("LoginView", device.Do("ok"));

            // The mail carries the new password as the digits after "new password is"; Single also
            // requires that exactly one mail went to that address.
            var password = Regex.Match(device.Store.Outbox.Single(m => m.StartsWith("Mail to omar@example.com")), @"new password is (\d+)").Groups[1].Value;
            // LogIn restarts the device and must reach MainView with the mailed password.
            LogIn(device, "omar@example.com", password);
        }

        [Fact]
        public void ChangePasswordChecksTheFieldsAndTheOldPassword()
        {
            using var device = new Device();
            LogIn(device, "omar@example.com", "Omar@123");
            device.Do("nav navigationMyAccount");
            Assert.StartsWith("LoginDetailsView", device.Do("tap Change Password"));
            Assert.Contains("alert Validation Error: Please enter your old password, new password and confirm password.", device.Do("tap Submit"));
            device.Do("ok");
            // The old password is wrong and the confirmation differs, and only the mismatch is
            // reported, so the old password is checked only after the new fields agree.
            device.Do("type etOldPassword Omar@999");
            device.Do("type etNewPassword Omar@456");
            device.Do("type etConfirmPassword Omar@457");
            Assert.Contains("alert Validation Error: The new password and the confirm password do not match.", device.Do("tap Submit"));
            device.Do("ok");
            device.Do("type etConfirmPassword Omar@456");
            Assert.Contains("alert The old password is incorrect.", device.Do("tap Submit"));
            device.Do("ok");
            device.Do("type etOldPassword Omar@123");
            Assert.Contains("alert Your password has been changed.", device.Do("tap Submit"));
            Assert.StartsWith("MainView > AccountFragment", device.Do("ok"));

            // Logging in directly through Store.Login, outside the UI, proves the new password now
            // authorizes.
            Assert.True(device.Store.Login(new LoginDto { Username = "omar@example.com", Password = "Omar@456" }).Result.IsAuthorized);
        }

        [Fact]
        public void PatientRecordsWithoutACivilIdLeadToMyProfileWhichSavesIt()
        {
            using var device = new Device();
            LogIn(device, "omar@example.com", "Omar@123");
            // The seeded user has no Civil ID, so the drawer entry sends them to the profile
            // rather than to the records.
            Assert.Contains("alert Please add your Civil ID to your profile to see your patient records.", Drawer(device, "Patient Records"));
            Assert.StartsWith("MyProfileView", device.Do("ok"));
            Assert.Contains("\"Omar Khaled\"", device.Line("edtxtFullName"));
            Assert.EndsWith("\"Male\" checked", device.Line("rbMale"));
            device.Do("type edtxtFullName Omar K. Khaled");
            device.Do("type edtxtCivilId 290052012345");
            Assert.Contains("alert Profile updated successfully.", device.Do("tap btnSubmit"));
            Assert.StartsWith("MainView", device.Do("ok"));

            // Id 2 is the account logged in above.
            var omar = device.Store.Data.Users.Single(u => u.Id == 2);
            // One submit saves the new name and Civil ID and keeps the gender it loaded.
            Assert.Equal(("Omar K. Khaled", "290052012345", "Male"), (omar.FullName, omar.CivilId, omar.Gender));
            // With a Civil ID saved, the same drawer entry now opens the records.
            Assert.StartsWith("PatientRecordsView", Drawer(device, "Patient Records"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AccountTabShowsTheFirstUpcomingBooking(bool pcr)
        {
            using var device = new Device();
            // Bookings are seeded before login so that the Account tab shows them on its first
            // visit.
            var sara = device.Store.Data.Users.Single(u => u.Id == 1);
            var doctor = device.Store.Data.Departments[0].Doctors[0];
            // Worked case: with pcr false, the appointment is on day (today plus 2) at 10:00 AM
            // and the PCR test is on day plus 1 at 09:30, so the appointment comes first. With pcr
            // true, the PCR test is on day at 09:30 and the appointment on day plus 1, so the PCR
            // test comes first. In both cases the first booking falls on day.
            var day = DateTime.Today.AddDays(2);
            device.Store.RequestAppointment(new AppointmentDto { User = sara, PreferredDoctor = doctor, AppointmentDate = day.AddDays(pcr ? 1 : 0), AppointmentTime = "10:00 AM" });
            device.Store.PcrTests.Add(new PcrTestDto { User = sara, Date = day.AddDays(pcr ? 0 : 1).AddHours(9.5) });
            LogIn(device, "sara@example.com", "Sara@123");

            Assert.StartsWith("MainView > AccountFragment", device.Do("nav navigationMyAccount"));
            Assert.Contains("\"Sara Ahmed\"", device.Screen);
            Assert.Contains(pcr ? "\"PCR Test\"" : $"_lblDoctorName TextView \"{doctor.PhysicianNameEn}\"", device.Screen);
            // The specialization line is shown only when the first booking is with a doctor.
            Assert.Equal(!pcr, device.Screen.Contains($"_lblDoctorSpecialization TextView \"{doctor.PhysicianTitleEn}\""));
            // The date is formatted as the month name and a two-digit day, followed by the earlier
            // booking's time.
            Assert.Contains($"\"{day:MMMM dd} at {(pcr ? "09:30 AM" : "10:00 AM")}\"", device.Line("_lblTime"));
            var picture = Path.Combine(device.DataDir, "me.png");
            File.WriteAllBytes(picture, new byte[] { 0x89, 0x50, 0x4E, 0x47 });
            // The file command sets what the gallery picker hands back when Change Profile Picture
            // is tapped.
            device.Do("file " + picture);
            Assert.Contains("handed gallery", device.Do("tap Change Profile Picture"));
            Assert.EndsWith("img=stream", device.Line("_ivProfileImage"));
            // The extension comes from the picked file's name and lands on the same user object
            // that was read from the store.
            Assert.Equal(".png", sara.Extension);
            Assert.StartsWith("MyProfileView", device.Do("tap My Profile"));
            // The profile loads the seeded gender, so only the matching radio button is checked.
            Assert.EndsWith("\"Female\" checked", device.Line("rbFemale"));
            Assert.EndsWith("\"Male\" unchecked", device.Line("rbMale"));
        }

        [Fact]
        public void LogoutDeletesThePushTokenAndLeavesAGuest()
        {
            using var device = new Device();
            LogIn(device, "sara@example.com", "Sara@123");
            // LogIn stored the token with the value 1.
            Assert.Equal(1, device.Store.FcmTokens["push-sara@example.com"]);
            device.Do("nav navigationMyAccount");
            Assert.Contains("confirm Confirm: Are you sure you want to logout now? [ok: Yes] [cancel: No]", device.Do("tap Logout"));
            // Cancel keeps the session and stays on the Account screen.
            Assert.StartsWith("MainView > AccountFragment", device.Do("cancel"));
            device.Do("tap Logout");
            Assert.StartsWith("LoginView", device.Do("ok"));
            // Confirming logout removes the token, so the store has none left.
            Assert.Empty(device.Store.FcmTokens);

            device.Start();
            // After a restart the user is shown as a guest, so the session did not survive the
            // logout.
            Assert.Contains("\"Guest\"", device.Line("txtUserName"));
        }

        [Theory]
        [InlineData("btnDeleteAccount", "confirm Delete Account: Are you sure you want to delete your account? This cannot be undone. [ok: Delete]", "Your account has been deleted.")]
        [InlineData("btnApt", "confirm Deactivate Account: Are you sure you want to deactivate your account? [ok: Deactivate]", "Your account has been deactivated.")]
        public void ADeletedOrDeactivatedAccountCannotLogIn(string button, string confirm, string done)
        {
            using var device = new Device();
            LogIn(device, "omar@example.com", "Omar@123");
            device.Do("nav navigationMyAccount");
            Assert.StartsWith("DeleteAccountView", device.Do("tap Delete Account"));
            // Both buttons ask for confirmation, and ok leads to a done alert and then back to
            // LoginView.
            Assert.Contains(confirm, device.Do("tap " + button));
            Assert.Contains("alert " + done, device.Do("ok"));
            Assert.StartsWith("LoginView", device.Do("ok"));
            Assert.Empty(device.Store.FcmTokens);

            // LoginView is already on screen, so the credentials are typed without ToLogin, and
            // the same email and password are now refused.
            device.Do("type txtUserName omar@example.com");
            device.Do("type txtPassword Omar@123");
            Assert.Contains("alert Invalid Username or Password", device.Do("tap btnLogin"));
        }

        [Theory]
        [InlineData("tap Logout", "ok")]
        [InlineData("tap Delete Account", "tap btnDeleteAccount", "ok", "ok")]
        public void LoggingOutOrDeletingTheAccountKeepsTheLanguage(params string[] leave)
        {
            using var device = new Device();
            device.Start();
            Drawer(device, "Settings");
            // After Save, Home is shown in rtl layout, and the Account gate alert that follows is
            // in that language instead of English.
            Assert.StartsWith("MainView > HomeFragment (rtl)", device.Do("tap Save"));
            Assert.Contains("alert يرجى تسجيل الدخول لعرض الحساب.", device.Do("nav navigationMyAccount"));
            device.Do("ok");
            device.Do("type txtUserName omar@example.com");
            device.Do("type txtPassword Omar@123");
            device.Do("tap btnLogin");
            device.Do("nav navigationMyAccount");
            foreach (var action in leave)
                device.Do(action);
            // The login screen reached after leaving and a fresh start are both rtl, so the
            // language setting outlives the session.
            Assert.StartsWith("LoginView (rtl)", device.Screen);
            Assert.StartsWith("MainView > HomeFragment (rtl)", device.Start());
        }
    }
}
