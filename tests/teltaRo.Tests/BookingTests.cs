/*
 * Tests for finding doctors and for booking, driven on a Device against its own server. LoggedIn
 * returns a device already signed in as the seeded user. A booking goes through the form to the
 * web payment view and is checked in Store. Store.MarkPaid then settles it, and a reload of the
 * web view must reach the confirmation and put a mail in Store.Outbox. PCR dates use the Saturday
 * field because the seed has slots on that day.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using Xunit;

namespace teltaRo.Tests
{
    /// <summary>Doctors and their profiles, feedback, an appointment and a PCR test with their payment, lab and radiology reports.</summary>
    public class BookingTests
    {
        // The next Saturday (the seed has slots Saturday to Thursday, none on Fridays), always after today.
        private static readonly DateTime Saturday = DateTime.Today.AddDays(7 - ((int)DateTime.Today.DayOfWeek + 1) % 7);

        /// <summary>
        /// Returns a running, signed-in device; the caller disposes it, which ends the app and
        /// removes its server and data folder.
        /// </summary>
        private static Device LoggedIn()
        {
            var device = new Device();
            device.Start();
            device.Do("nav navigationMyAccount");
            device.Do("ok");
            device.Do("type txtUserName sara@example.com");
            device.Do("type txtPassword Sara@123");
            device.Do("tap btnLogin");
            return device;
        }

        /// <summary>
        /// Leaves the date picker open, so the caller's next action can be "date ...".
        /// </summary>
        private static void OpenPcrForm(Device device)
        {
            // The PCR screen may first alert that no slots are free for its initial date; that
            // alert is dismissed before the date field is tapped.
            if (device.Do("tap rvHomeOptions PCR").Contains("alert There are no slots"))
                device.Do("ok");
            device.Do("tap edtxt_selectdate");
        }

        /// <summary>
        /// Fills every required text field of the PCR form; the date and slot are chosen
        /// separately.
        /// </summary>
        private static void FillPcrForm(Device device)
        {
            device.Do("type edtxt_name Sara Ahmed");
            device.Do("type edtxt_CivilIdNumber 287010112345");
            device.Do("type edtxt_mobilenumber 50000001");
            device.Do("type edtxt_address Block 1, Kuwait City");
        }

        [Fact]
        public void FindsDoctorsByDepartmentAndName()
        {
            using var device = new Device();
            device.Start();

            var all = device.Do("nav navigationFindDoctor");
            // With no filter, every doctor of every seeded department is listed.
            Assert.All(device.Store.Data.Departments.SelectMany(d => d.Doctors), doctor => Assert.Contains(doctor.PhysicianNameEn, all));

            var paediatrics = device.Do("pick _spnDepartment Paediatrics");
            Assert.Contains("Dr. Yousef Al-Mutairi", paediatrics);
            Assert.Contains("Dr. Mariam Qasem", paediatrics);
            // Picking a department narrows the list, so no cardiology title is left.
            Assert.DoesNotContain("Cardiologist", paediatrics);

            // The search matches in any letter case and keeps the department filter. Only the
            // matching paediatric doctor remains, at row 0.
            var found = device.Do("type _txtSearchPhysicians MARIAM");
            Assert.Contains("0: Dr. Mariam Qasem | Neonatologist", found);
            Assert.DoesNotContain("Dr. Yousef", found);
        }

        [Fact]
        public void ADoctorRowOpensTheProfileWithBookingUnlessHidden()
        {
            using var device = new Device();
            device.Start();
            device.Do("nav navigationFindDoctor");

            var profile = device.Do("tap _lstPhysicians Ahmed");
            Assert.StartsWith("DoctorProfileView\n", profile);
            // The profile image is loaded from this test's server, whose first URL is joined with
            // the file path.
            Assert.Contains("img=" + device.Server.Urls.First() + "/files/img/dr-101.png", device.Line("profileImage"));
            Assert.Contains("\"Dr. Ahmed Al-Sabah\"", device.Line("txtphysicianName"));
            Assert.Contains("\"Consultant Cardiologist\"", device.Line("txtphysicianTitle"));
            Assert.Contains("MBBS, Kuwait University; Fellowship in Cardiology, Canada.", profile);
            Assert.Contains("\"Book an Appointment\" click", device.Line("btnApt"));

            device.Do("back");
            Assert.Contains("Sees babies in the neonatal unit only", device.Do("tap _lstPhysicians Mariam"));
            // This doctor's profile has no booking button, so Line returns null.
            Assert.Null(device.Line("btnApt"));
        }

        [Fact]
        public void FeedbackLinksGoToTheBrowser()
        {
            using var device = LoggedIn();

            device.Do("tap myToolbar");
            Assert.Contains("handed browser https://feedback.hospital.example/\n", device.Do("tap navigationViewFragment Feedback"));

            device.Do("nav navigationMyAccount");
            // Doctors Feedback lists physicians. The asserts expect a given doctor at row 2 and
            // one doctor left out.
            var doctors = device.Do("tap Doctors Feedback");
            Assert.StartsWith("PhysiciansView\n", doctors);
            Assert.Contains("2: Dr. Yousef Al-Mutairi", doctors);
            Assert.DoesNotContain("Layla", doctors);
            // Tapping a row hands the browser that doctor's own feedback link, which ends in its
            // id.
            Assert.Contains("handed browser https://feedback.hospital.example/doctor/301", device.Do("tap recyclerView Noura"));
        }

        [Fact]
        public void BooksTheChosenDoctorAndConfirmsOncePaid()
        {
            using var device = LoggedIn();
            device.Do("nav navigationFindDoctor");
            device.Do("type _txtSearchPhysicians Yousef");

            // Booking from a search result opens the form with the row's department and doctor
            // already chosen. A leading "*" marks the selected spinner entry.
            var form = device.Do("tap btnBookAppointment");
            Assert.StartsWith("RequestAppointmentContainerView > RequestAppointmentFragment\n", form);
            Assert.Contains("*1: Paediatrics", form);
            Assert.Contains("*0: Dr. Yousef Al-Mutairi", form);
            // Every missing required field is named in one alert, with the messages joined by an
            // escaped "\n".
            Assert.Contains("alert * Please enter the Patient Name\\n* Please enter the Mobile Number [ok: Ok]", device.Do("tap btnsubmitform"));
            device.Do("ok");
            device.Do("type edtxtname Sara Ahmed");
            device.Do("type edtxtmobilenumber 50000001");

            Assert.StartsWith("WebPaymentView\n", device.Do("tap btnsubmitform"));
            // Exactly one appointment exists once the form is submitted; it is created before
            // payment.
            var appointment = device.Store.Appointments.Single();
            Assert.Contains("url=" + device.Server.Urls.First() + "/payment/" + appointment.AppointmentNo, device.Line("webview"));
            // The doctor, the amount of 20 and the KNet payment type are expected to come from the
            // form's defaults and choices.
            Assert.Equal(("Dr. Yousef Al-Mutairi", 20m, AppointmentPaymentType.KNet), (appointment.PreferredDoctor.PhysicianNameEn, appointment.PaymentAmount, appointment.PaymentType));

            // Reloading before payment stays on the payment view; only after MarkPaid returns true
            // does the reload reach the confirmation.
            Assert.StartsWith("WebPaymentView\n", device.Do("reload webview"));
            Assert.True(device.Store.MarkPaid(appointment.AppointmentNo));
            var confirmation = device.Do("reload webview");
            Assert.StartsWith("AppointmentConfirmationView\n", confirmation);
            Assert.Contains("\"Dr. Yousef Al-Mutairi\"", device.Line("lblDoctorName"));
            // The confirmation time is today's month and day followed by "at Morning".
            Assert.Contains("\"" + DateTime.Today.ToString("MMMM dd") + " at Morning\"", device.Line("lblTime"));
            // Confirming the paid appointment leaves a mail naming its number in Outbox.
            Assert.Contains(device.Store.Outbox, mail => mail.Contains("Appointment " + appointment.AppointmentNo));

            Assert.StartsWith("MainView > HomeFragment\n", device.Do("tap btnDone"));
        }

        [Fact]
        public void InsuranceNeedsItsFieldsAndRetryLeavesTheBookingUnpaid()
        {
            using var device = LoggedIn();
            device.Do("nav navigationFindDoctor");
            device.Do("tap _lstPhysicians Layla");
            // Booking from a profile preselects that doctor, here at spinner row 1.
            Assert.Contains("*1: Dr. Layla Hassan", device.Do("tap btnApt"));
            device.Do("type edtxtname Sara Ahmed");
            device.Do("type edtxtmobilenumber 50000001");
            // Choosing insurance makes the company name and membership number required.
            device.Do("tap rbInsurance");

            Assert.Contains("alert * Please enter the Insurance Company Name\\n* Please enter the Insurance Membership No [ok: Ok]", device.Do("tap btnsubmitform"));
            device.Do("ok");
            device.Do("type edtxtinsurancecompanyname Gulf Insurance");
            device.Do("type edtxtinsurancemembershipno GI-778");
            Assert.StartsWith("WebPaymentView\n", device.Do("tap btnsubmitform"));
            var appointment = device.Store.Appointments.Single();
            Assert.Equal((AppointmentPaymentType.Insurance, "Gulf Insurance", "GI-778", "Dr. Layla Hassan"),
                (appointment.PaymentType, appointment.InsuranceCompanyName, appointment.InsuranceMembershipNo, appointment.PreferredDoctor.PhysicianNameEn));

            // Retry goes back to the form without paying, so the stored appointment stays Pending
            // and no mail is sent.
            Assert.StartsWith("RequestAppointmentContainerView > RequestAppointmentFragment\n", device.Do("tap btnRetry"));
            Assert.Equal(AppointmentPaymentStatus.Pending, appointment.PaymentStatus);
            Assert.Empty(device.Store.Outbox);
        }

        [Fact]
        public void BooksAPcrTestAndConfirmsOncePaid()
        {
            using var device = LoggedIn();
            OpenPcrForm(device);

            // Slots run every half hour from 08:00, so row 5 is 10:30 (08:00, 08:30, 09:00, 09:30,
            // 10:00, 10:30). The first slot is preselected.
            var slots = device.Do("date " + Saturday.ToString("yyyy-MM-dd"));
            Assert.Contains("*0: 08:00 AM", slots);
            Assert.Contains("5: 10:30 AM", slots);
            // The name is reported alone when nothing else is filled in, so the form stops at the
            // first missing field.
            Assert.Contains("alert Please enter your NAME (AS PER CIVIL ID). [ok: Ok]", device.Do("tap btn_submitform"));
            device.Do("ok");
            FillPcrForm(device);
            device.Do("pick spn_appointmenttime 09:30 AM");

            Assert.StartsWith("PCRTestPaymentView\n", device.Do("tap btn_submitform"));
            var test = device.Store.PcrTests.Single();
            // Picking 09:30 stores the Saturday date plus 9.5 hours, together with the entered
            // civil id.
            Assert.Equal((Saturday.AddHours(9.5), "287010112345"), (test.Date, test.CivilIdNumber));
            Assert.StartsWith("PCRTestPaymentView\n", device.Do("reload webview"));
            Assert.True(device.Store.MarkPaid(test.Code));
            var confirmation = device.Do("reload webview");
            Assert.StartsWith("PCRAppointmentConfirmationView\n", confirmation);
            Assert.Contains("\"" + Saturday.ToString("MMMM dd") + " at 09:30 AM\"", device.Line("lblTime"));
            Assert.Contains(device.Store.Outbox, mail => mail.Contains("PCR test " + test.Code));

            Assert.StartsWith("MainView > HomeFragment\n", device.Do("tap btnDone"));
        }

        [Fact]
        public async Task PcrSlotsAreOnlyFreeFutureOnes()
        {
            using var device = LoggedIn();
            OpenPcrForm(device);

            // Yesterday is refused, and the picker must be opened again after ok.
            Assert.Contains("Please select a future date", device.Do("date " + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd")));
            device.Do("ok");
            device.Do("tap edtxt_selectdate");
            // The day before Saturday is a Friday, which has no seeded slots, even when it is
            // today.
            Assert.Contains("alert There are no slots available for the selected date. Please select another date.", device.Do("date " + Saturday.AddDays(-1).ToString("yyyy-MM-dd")));
            device.Do("ok");
            device.Do("tap edtxt_selectdate");
            device.Do("date " + Saturday.ToString("yyyy-MM-dd"));
            FillPcrForm(device);

            // A booking made straight through Store for 08:00 takes the slot the form had
            // preselected, between loading the slots and submitting.
            Assert.True((await device.Store.CreatePcrTestBooking(new PcrTestDto { Name = "Another patient", Date = Saturday.AddHours(8) })).IsValid);
            Assert.Contains("alert This slot has already been booked. Please select a different time slot and try again.", device.Do("tap btn_submitform"));
            // After the refusal, ok reloads the slots: 08:00 is gone, 08:30 becomes row 0 and is
            // selected, and the form's booking was not stored.
            var slots = device.Do("ok");
            Assert.Contains("*0: 08:30 AM", slots);
            Assert.DoesNotContain("08:00 AM", slots);
            Assert.Single(device.Store.PcrTests);
        }

        [Fact]
        public void LabReportsOpenAndExportUnlessMissing()
        {
            using var device = LoggedIn();
            device.Do("tap myToolbar");

            var records = device.Do("tap navigationViewFragment Patient Records");
            Assert.StartsWith("PatientRecordsView > LabReportsFragment\n", records);
            // Each lab result stored for the user's civil id is listed with its file number and
            // ios_main.
            Assert.All(device.Store.Data.LabResults["287010112345"], result => Assert.Contains("File No.: " + result.form_no + " | " + result.ios_main, records));

            Assert.Contains("toolbarTitle TextView \"LAB-2001\"", device.Do("tap rvNotifications LAB-2001"));
            // The export's path is taken from the share line that Download hands on.
            var export = Regex.Match(device.Do("tap btnDownload"), "handed share Export: (.*)\n").Groups[1].Value;
            // The exported file is written inside this device's data folder.
            Assert.StartsWith(device.DataDir, export);
            Assert.Contains("(Test: Complete Blood Count)", File.ReadAllText(export));

            device.Do("back");
            // A listed result without a report alerts and, after ok, returns to the lab list.
            Assert.Contains("alert The report could not be found. [ok: OK]", device.Do("tap rvNotifications LAB-2003"));
            Assert.StartsWith("PatientRecordsView > LabReportsFragment\n", device.Do("ok"));
        }

        [Fact]
        public void RadiologyTabSendsToTheWebsite()
        {
            using var device = LoggedIn();
            device.Do("tap myToolbar");
            device.Do("tap navigationViewFragment Patient Records");

            // Switching tabs replaces the lab fragment with the radiology one, which only points
            // to the website.
            Assert.StartsWith("PatientRecordsView > RadiologyReportsFragment\n", device.Do("tap tabs RADIOLOGY REPORTS"));
            Assert.Contains("\"Radiology reports are available on our website.\"", device.Line("txtNoReports"));
            Assert.Contains("handed browser https://radiologyimages.hospital.example/PHR/", device.Do("tap btnVisit"));
        }
    }
}
