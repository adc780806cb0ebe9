// Stand-in for the hospital's API server: the in-memory store behind every ISolvizoApi route, seeded from SolvizoData.json.
// SMS and e-mails go to the console (and Outbox); KNet is a billing stand-in: a booking stays unpaid until MarkPaid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using teltaRo.Core;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.CommonBusiness.DataObject;
using teltaRo.Core.Department.Contract.Dto;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.Security.Contract.Dto;

namespace Stubs.SolvizoApi
{
    public class Store : ISolvizoApi
    {
        public class Seed
        {
            public List<UserDto> Users { get; set; }
            public List<HeadingDto> AboutUs { get; set; }
            public List<HeadingDto> HealthInformation { get; set; }
            public List<HeadingDto> Achievements { get; set; }
            public PatientAndVisitorsResultDto PatientsAndVisitors { get; set; }
            public HeadingDto Clinics { get; set; }
            public List<ContentDto> Whatsapp { get; set; }
            public List<DepartmentDto> Departments { get; set; }
            public List<ContentDto> Banners { get; set; }
            public List<string> Notifications { get; set; }
            public string FeedbackUrl { get; set; }
            public List<NewsDto> News { get; set; }
            public List<EventDto> Events { get; set; }
            public List<ArticleDto> Articles { get; set; }
            public List<VideoDto> Videos { get; set; }
            public List<PictureGalleryDto> Galleries { get; set; }
            public Dictionary<string, List<BraritixPatientLabResultDto>> LabResults { get; set; }
            public Dictionary<string, List<string>> PcrSlots { get; set; }
            public string LatestVersion { get; set; }
            public string MinimumVersion { get; set; }
            public string AndroidUrl { get; set; }
            public string IosUrl { get; set; }
        }

        const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==";
        readonly string _host;
        readonly Dictionary<int, string> _passwords = new Dictionary<int, string>();
        readonly Dictionary<string, byte[]> _files = new Dictionary<string, byte[]>();
        int? _sessionUserId;
        int _serial = 1000;

        public Store(string host, JsonSerializerOptions json)
        {
            _host = host;
            Data = JsonSerializer.Deserialize<Seed>(System.IO.File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "SolvizoData.json")).Replace("{host}", host), json);
            foreach (var user in Data.Users)
            {
                _passwords[user.Id] = user.Password;
                user.Password = null;
            }
        }

        public Seed Data { get; }
        public List<string> Outbox { get; } = new List<string>();
        public Dictionary<string, string> Otps { get; } = new Dictionary<string, string>();
        public Dictionary<string, int> FcmTokens { get; } = new Dictionary<string, int>();
        public List<(DateTime Time, LoginDto Login)> LoginHistory { get; } = new List<(DateTime, LoginDto)>();
        public List<AppointmentDto> Appointments { get; } = new List<AppointmentDto>();
        public List<PcrTestDto> PcrTests { get; } = new List<PcrTestDto>();

        /// <summary>The KNet stand-in's only way to take a payment: a test's own call.</summary>
        public bool MarkPaid(string bookingNo)
        {
            lock (this)
            {
                var appointment = Appointments.FirstOrDefault(a => a.AppointmentNo == bookingNo);
                var test = PcrTests.FirstOrDefault(t => t.Code == bookingNo);
                if (appointment != null)
                    appointment.PaymentStatus = AppointmentPaymentStatus.Success;
                if (test != null)
                    test.PaymentStatus = PcrPaymentStatus.Success;
                return appointment != null || test != null;
            }
        }

        #region Content

        public Task<ContentSearchResultDto> GetAboutUsData() => Done(new ContentSearchResultDto { Headings = Data.AboutUs });

        public Task<ContentSearchResultDto> GetHealthInformationContent() => Done(new ContentSearchResultDto { Headings = Data.HealthInformation });

        public Task<ContentSearchResultDto> GetAchievementsContent() => Done(new ContentSearchResultDto { Headings = Data.Achievements });

        public Task<PatientAndVisitorsResultDto> GetPatientAndVisitorsContent() => Done(Data.PatientsAndVisitors);

        public Task<HeadingDto> GetSolvizoClinicsData() => Done(Data.Clinics);

        public Task<WhatsappSearchResultDto> GetWhaptsappContent() => Done(new WhatsappSearchResultDto { Contents = Data.Whatsapp });

        public Task<DepartmentSearchResultDto> GetDepartmentsList() => Done(new DepartmentSearchResultDto { Departments = Data.Departments });

        public Task<PhysicianSearchResultDto> GetPhysiciansList() => Done(new PhysicianSearchResultDto { Physicians = Doctors.ToList() });

        public Task<BannerSearchResultDto> GetBanners() => Done(new BannerSearchResultDto { Contents = Data.Banners });

        public Task<NotificationSearchResultDto> GetNotifications() => Done(new NotificationSearchResultDto { Notifications = Data.Notifications });

        public Task<NewsSearchResultDto> GetNews() => Done(new NewsSearchResultDto { News = Data.News });

        public Task<EventSearchResultDto> GetEvents() => Done(new EventSearchResultDto { Events = Data.Events });

        public Task<ArticleSearchResultDto> GetArticles() => Done(new ArticleSearchResultDto { Articles = Data.Articles });

        public Task<VideoSearchResultDto> GetVideos() => Done(new VideoSearchResultDto { Videos = Data.Videos });

        public Task<PictureGallerySearchResultDto> GetPictureGalleries() => Done(new PictureGallerySearchResultDto { Galleries = Data.Galleries });

        public Task<ActionResultDto<NewsMediaSearchDto>> GetNewsAndMedia() =>
            Found(new NewsMediaSearchDto { Articles = Data.Articles, Events = Data.Events, News = Data.News, Videos = Data.Videos });

        public Task<ActionResultDto<HomeDto>> GetHomeData(UserSearchDto search) =>
            Found(new HomeDto { Banners = Data.Banners, Departments = Data.Departments, Notifications = Data.Notifications, FeedbackUrl = Data.FeedbackUrl });

        public Task<PatientRecordSearchResultDto> GetPatientRecords(UserDto user) =>
            Done(new PatientRecordSearchResultDto { LabReports = Data.LabResults.GetValueOrDefault(User(user.Id)?.CivilId ?? "") ?? new List<BraritixPatientLabResultDto>() });

        public Task<ActionResultDto<VersionDto>> CheckAppVersion(AlneliaDeviceInfoDto device)
        {
            if (!Version.TryParse(device.AppVersion, out var version))
                return Found<VersionDto>(null);
            var upToDate = version >= Version.Parse(Data.LatestVersion);
            var force = version < Version.Parse(Data.MinimumVersion);
            return Found(new VersionDto { IsUpdateToDate = upToDate, ShouldForceUpdate = force, IsOptionalUpdate = !upToDate && !force, AndroidUrl = Data.AndroidUrl, IosUrl = Data.IosUrl });
        }

        #endregion

        #region Account

        public Task<LoginResultDto> CheckUserValidity(LoginDto login)
        {
            var errors = Clashes(login.Email, login.MobileNo, 0);
            return Done(new LoginResultDto { Status = ResultStatus.OK, IsValid = errors.Count == 0, ErrorMessages = errors });
        }

        public Task<ActionResultDto<LoginDto>> GenerateOtp(LoginDto login)
        {
            if (string.IsNullOrEmpty(login.MobileNo))
                return Found<LoginDto>(null);
            var otp = Random.Shared.Next(10000).ToString("D4");
            Otps[login.MobileNo] = otp;
            Send($"SMS to {login.MobileNo}: {otp} is your verification code.");
            return Found(new LoginDto { MobileNo = login.MobileNo, Otp = otp });
        }

        public Task<LoginResultDto> SignUp(UserDto user)
        {
            var errors = Clashes(user.EmailAddress, user.MobileNumber, 0);
            if (errors.Count > 0 || string.IsNullOrEmpty(user.Password))
                return Done(new LoginResultDto { Status = ResultStatus.Failed, ErrorMessages = errors });
            user.Id = ++_serial;
            user.Username ??= user.EmailAddress;
            user.Status = UserStatus.Active;
            user.CreatedDate = DateTime.Now;
            _passwords[user.Id] = user.Password;
            user.Password = user.ConfirmPassword = null;
            Data.Users.Add(user);
            return Done(LoggedIn(user, user.FcmToken));
        }

        public Task<LoginResultDto> Login(LoginDto login)
        {
            var user = Data.Users.FirstOrDefault(u => Same(u.Username, login.Username) || Same(u.EmailAddress, login.Username) || Same(u.MobileNumber, login.Username));
            if (user == null || user.Status != UserStatus.Active || _passwords[user.Id] != login.Password)
                return Done(new LoginResultDto { Status = ResultStatus.Failed, ErrorMessages = { "Invalid Username or Password" } });
            return Done(LoggedIn(user, login.FcmToken));
        }

        public Task<ActionResultDto> ForgotPassword(UserDto user)
        {
            var found = Data.Users.FirstOrDefault(u => Same(u.EmailAddress, user.EmailAddress));
            if (found == null)
                return Result(false, "Unknown e-mail address");
            _passwords[found.Id] = Random.Shared.Next(100000, 1000000).ToString();
            Send($"Mail to {found.EmailAddress}: Your password\nDear {found.FullName}, your new password is {_passwords[found.Id]}. Please change it after you log in.");
            return Result(true);
        }

        public Task<UserActionResultDto> UpdatePassword(UserSearchDto search)
        {
            var user = User(search.UserId);
            if (user == null || _passwords[user.Id] != search.OldPassword || string.IsNullOrEmpty(search.NewPassword))
                return Done(new UserActionResultDto { ErrorMessages = { "The old password is incorrect." } });
            _passwords[user.Id] = search.NewPassword;
            return Done(new UserActionResultDto { IsValid = true, IsValidEmail = true, User = user });
        }

        public Task<UserActionResultDto> Update(UserDto user) => Done(Change(user));

        public Task<UserActionResultDto> UpdateProfile(UserDto user) => Done(Change(user));

        public Task<UserActionResultDto> UpdateProfileImage(UserDto image)
        {
            var user = User(image.Id);
            if (user == null || image.Bytes == null)
                return Done(new UserActionResultDto { ErrorMessages = { "No image" } });
            var path = $"users/{user.Id}-{++_serial}{image.Extension}";
            _files[path] = image.Bytes;
            user.ImageUrl = $"{_host}/files/{path}";
            user.Extension = image.Extension;
            return Done(new UserActionResultDto { IsValid = true, IsValidEmail = true, User = user });
        }

        /// <summary>AccountDto names no user: it is the one signed in on the device (by Login, SignUp or CreateLoginHistory).</summary>
        public Task<ActionResultDto> UpdateAccount(AccountDto account)
        {
            var user = User(_sessionUserId);
            if (user == null || !(account.IsDelete || account.IsDeactivate))
                return Result(false, "Not signed in");
            if (account.IsDelete)
                Data.Users.Remove(user);
            else
                user.Status = UserStatus.Deactivated;
            foreach (var token in FcmTokens.Where(t => t.Value == user.Id).ToList())
                FcmTokens.Remove(token.Key);
            _sessionUserId = null;
            return Result(true);
        }

        public Task<ActionResultDto> CreateLoginHistory(LoginDto login)
        {
            _sessionUserId = User(login.UserId)?.Id;
            LoginHistory.Add((DateTime.Now, login));
            return Result(true);
        }

        public Task<ActionResultDto> UpdateFcmToken(FcmTokenDto fcmToken)
        {
            if (User(fcmToken.UserId) == null || string.IsNullOrEmpty(fcmToken.FcmToken))
                return Result(false, "Unknown user");
            FcmTokens[fcmToken.FcmToken] = fcmToken.UserId;
            return Result(true);
        }

        /// <summary>The app deletes its token when its user logs out, which ends the device's session.</summary>
        public Task<ActionResultDto> DeleteFcmToken(FcmTokenDto fcmToken)
        {
            _sessionUserId = null;
            return Result(FcmTokens.Remove(fcmToken.FcmToken ?? ""));
        }

        #endregion

        #region Bookings

        public Task<AppointmentActionResultDto> RequestAppointment(AppointmentDto appointment)
        {
            var doctor = Doctors.FirstOrDefault(d => d.Id == appointment.PreferredDoctor?.Id);
            if (doctor == null)
                return Done(new AppointmentActionResultDto { ErrorMessages = { "No doctor available" } });
            appointment.PreferredDoctor = doctor;
            appointment.Department = Data.Departments.First(d => d.Doctors.Contains(doctor));
            appointment.PaymentAmount = doctor.Fee;
            appointment.AppointmentNo = "APT-" + ++_serial;
            appointment.PaymentStatus = AppointmentPaymentStatus.Pending;
            Appointments.Add(appointment);
            return Done(new AppointmentActionResultDto { IsValid = true, appointment_no = appointment.AppointmentNo, url = $"{_host}/payment/{appointment.AppointmentNo}" });
        }

        public Task<ActionResultDto<AppointmentDto>> AppointmentDetail(AppointmentDto appt) => Found(Appointments.FirstOrDefault(a => a.AppointmentNo == appt.AppointmentNo));

        public Task<ActionResultDto> SendAppointmentMail(AppointmentDto appointment)
        {
            var a = Appointments.FirstOrDefault(x => x.AppointmentNo == appointment.AppointmentNo);
            if (a == null)
                return Result(false, "Unknown appointment");
            Send($"Mail to {a.Email ?? a.User?.EmailAddress}: Appointment {a.AppointmentNo}\nDear {a.Name}, your appointment with {a.PreferredDoctor.PhysicianNameEn} " +
                 $"({a.Department.NameEn}) on {a.AppointmentDate:d}, {a.AppointmentTime}, is booked. Payment: {a.PaymentAmount:0.000} KWD, {a.PaymentStatus}.");
            return Result(true);
        }

        public Task<ActionResultDto<List<TimeDto>>> GetPcrTestTimeSlots(PcrTestSearchDto search) =>
            Found(Slots(search.Date).Where(d => !Booked(d)).Select(d => new TimeDto { Date = d }).ToList());

        public Task<ActionResultDto> CheckPcrTestBookingValidity(PcrTestDto test) =>
            Done(new ActionResultDto { IsValid = Free(test.Date), IsExisting = Booked(test.Date) });

        public Task<PcrTestActionResultDto> CreatePcrTestBooking(PcrTestDto test)
        {
            if (!Free(test.Date))
                return Done(new PcrTestActionResultDto { IsExisting = Booked(test.Date) });
            test.Code = "PCR-" + ++_serial;
            test.PaymentStatus = PcrPaymentStatus.Pending;
            PcrTests.Add(test);
            return Done(new PcrTestActionResultDto { IsValid = true, booking_no = test.Code, url = $"{_host}/payment/{test.Code}" });
        }

        public Task<ActionResultDto<PcrTestDto>> GetPcrTestBookingDetail(PcrTestDto test) => Found(PcrTests.FirstOrDefault(t => t.Code == test.Code));

        public Task<ActionResultDto> SendPcrTestBookingMail(PcrTestDto test)
        {
            var t = PcrTests.FirstOrDefault(x => x.Code == test.Code);
            if (t == null)
                return Result(false, "Unknown booking");
            Send($"Mail to {t.User?.EmailAddress}: PCR test {t.Code}\nDear {t.Name}, your PCR test on {t.Date:d} at {t.Date:hh:mm tt} is booked. Payment: {t.PaymentStatus}.");
            return Result(true);
        }

        public Task<ActionResultDto<List<BookingDto>>> GetUpcomingAppointments(UserSearchDto user) =>
            Found(Appointments.Where(a => a.User?.Id == user.UserId && a.AppointmentDate >= DateTime.Today)
                .Select(a => (a.AppointmentDate, Booking: new BookingDto { Appointment = a, BookingType = BookingType.Appointment }))
                .Concat(PcrTests.Where(t => t.User?.Id == user.UserId && t.Date >= DateTime.Now)
                .Select(t => (t.Date, Booking: new BookingDto { PcrAppointment = t, BookingType = BookingType.PCR })))
                .OrderBy(b => b.Item1).Select(b => b.Booking).ToList());

        #endregion

        #region Pages

        /// <summary>A file the content points at: an uploaded picture, a lab report made from its result (none while the result is pending), a placeholder.</summary>
        public IResult File(string path)
        {
            if (_files.TryGetValue(path, out var bytes))
                return Results.Bytes(bytes, "image/" + Path.GetExtension(path).TrimStart('.'));
            if (path.StartsWith("reports/"))
            {
                var r = Data.LabResults.Values.SelectMany(x => x).FirstOrDefault(x => x.rep_link == $"{_host}/files/{path}");
                return r?.test_result == null
                    ? Results.NotFound()
                    : Results.Bytes(Pdf("Laboratory report", "File No.: " + r.form_no, "Test: " + r.ios_main, "Department: " + r.dept_desc, "Date: " + r.entry_dt,
                        $"Result: {r.test_result} {r.test_uom}", "Reference range: " + r.test_range), "application/pdf");
            }
            return path.EndsWith(".pdf") ? Results.Bytes(Pdf(Path.GetFileNameWithoutExtension(path)), "application/pdf") : Results.Bytes(Convert.FromBase64String(Png), "image/png");
        }

        public IResult PaymentPage(string no)
        {
            var a = Appointments.FirstOrDefault(x => x.AppointmentNo == no);
            var t = PcrTests.FirstOrDefault(x => x.Code == no);
            if (a == null && t == null)
                return Results.NotFound();
            var paid = a?.PaymentStatus == AppointmentPaymentStatus.Success || t?.PaymentStatus == PcrPaymentStatus.Success;
            return Results.Content($"<html><body><h1>KNet</h1><p>Booking {no}{(a == null ? "" : $", {a.PaymentAmount:0.000} KWD")}</p><p>Payment {(paid ? "received" : "pending")}</p></body></html>", "text/html");
        }

        #endregion

        #region Helpers

        IEnumerable<PhysicianDto> Doctors => Data.Departments.SelectMany(d => d.Doctors);

        UserDto User(int? id) => Data.Users.FirstOrDefault(u => u.Id == id);

        static bool Same(string a, string b) => a != null && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        List<string> Clashes(string email, string mobile, int id)
        {
            var errors = new List<string>();
            if (Data.Users.Any(u => u.Id != id && Same(u.EmailAddress, email)))
                errors.Add("EmailExists");
            if (Data.Users.Any(u => u.Id != id && Same(u.MobileNumber, mobile)))
                errors.Add("PhoneExists");
            return errors;
        }

        LoginResultDto LoggedIn(UserDto user, string fcmToken)
        {
            _sessionUserId = user.Id;
            if (!string.IsNullOrEmpty(fcmToken))
                FcmTokens[fcmToken] = user.Id;
            return new LoginResultDto { Status = ResultStatus.OK, IsValid = true, Token = Guid.NewGuid().ToString("N"), User = user };
        }

        UserActionResultDto Change(UserDto changes)
        {
            var user = User(changes.Id);
            if (user == null)
                return new UserActionResultDto { ErrorMessages = { "Unknown user" } };
            var errors = Clashes(changes.EmailAddress, changes.MobileNumber, user.Id);
            if (errors.Count > 0)
                return new UserActionResultDto { IsValidEmail = !errors.Contains("EmailExists"), ErrorMessages = errors };
            foreach (var name in new[] { "FullName", "FirstName", "LastName", "Gender", "DateofBirth", "MobileNumber", "EmailAddress", "AddressLine1", "AddressLine2", "Country", "City", "CivilId" })
            {
                var property = typeof(UserDto).GetProperty(name);
                property.SetValue(user, property.GetValue(changes) ?? property.GetValue(user));
            }
            return new UserActionResultDto { IsValid = true, IsValidEmail = true, User = user };
        }

        List<DateTime> Slots(DateTime day) => (Data.PcrSlots.GetValueOrDefault(day.DayOfWeek.ToString()) ?? new List<string>()).Select(t => day.Date + TimeSpan.Parse(t)).ToList();

        bool Booked(DateTime date) => PcrTests.Any(t => t.Date == date);

        bool Free(DateTime date) => Slots(date).Contains(date) && !Booked(date);

        void Send(string message)
        {
            Console.WriteLine(message);
            Outbox.Add(message);
        }

        static Task<T> Done<T>(T value) => Task.FromResult(value);

        static Task<ActionResultDto> Result(bool valid, string error = null) =>
            Done(new ActionResultDto { IsValid = valid, ErrorMessages = error == null ? new List<string>() : new List<string> { error } });

        static Task<ActionResultDto<T>> Found<T>(T data) => Done(new ActionResultDto<T> { IsValid = data != null, Data = data, ErrorMessages = new List<string>() });

        /// <summary>A one-page PDF with these lines.</summary>
        static byte[] Pdf(params string[] lines)
        {
            var text = "BT /F1 12 Tf 14 TL 50 790 Td " + string.Concat(lines.Select(l => "(" + l.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj T* ")) + "ET";
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                $"<< /Length {text.Length} >>\nstream\n{text}\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            var xref = pdf.Length;
            pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n").Append(string.Concat(offsets.Select(o => $"{o:D10} 00000 n \n")));
            pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        #endregion
    }
}
