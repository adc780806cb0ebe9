/*
 * Declares the backend's HTTP API as a Refit interface, from which Refit generates the client.
 * Each method sends one request to the relative path in its attribute, appended to the client's
 * base address. GET methods take no arguments, while POST methods send their single [Body]
 * argument through Refit's content serializer as the request body. Each Task completes with the
 * response body deserialized into the declared type, and a non-success status code faults it with
 * Refit's ApiException, so every await can throw. Only the attribute paths reach the server, so
 * method names can change but the path strings must match the server's routes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.CommonBusiness.DataObject;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.Security.Contract.Dto;

namespace teltaRo.Core
{
    public interface ISolvizoApi
    {
        [Get("/GetAboutUsData")]
        Task<ContentSearchResultDto> GetAboutUsData();

        [Get("/GetHealthInformationContent")]
        Task<ContentSearchResultDto> GetHealthInformationContent();

        [Get("/GetAchievementsContent")]
        Task<ContentSearchResultDto> GetAchievementsContent();

        [Get("/GetPatientAndVisitorsContent")]
        Task<PatientAndVisitorsResultDto> GetPatientAndVisitorsContent();

        [Get("/GetPhysiciansList")]
        Task<PhysicianSearchResultDto> GetPhysiciansList();

        /// <summary>
        /// Lookups that need input use POST so that their argument travels as a serialized object
        /// in the body rather than in the URL. Besides this one, that covers GetPcrTestTimeSlots,
        /// GetHomeData and GetUpcomingAppointments.
        /// </summary>
        [Post("/GetPatientRecords")]
        Task<PatientRecordSearchResultDto> GetPatientRecords([Body] UserDto user);

        [Get("/GetDepartmentsList")]
        Task<DepartmentSearchResultDto> GetDepartmentsList();

        [Get("/GetEvents")]
        Task<EventSearchResultDto> GetEvents();

        [Get("/GetArticles")]
        Task<ArticleSearchResultDto> GetArticles();

        [Get("/GetPictureGalleries")]
        Task<PictureGallerySearchResultDto> GetPictureGalleries();

        [Get("/GetSolvizoClinicsData")]
        Task<HeadingDto> GetSolvizoClinicsData();

        [Post("/SendAppointmentMail")]
        Task<ActionResultDto> SendAppointmentMail([Body] AppointmentDto appointment);

        [Post("/RequestAppointment")]
        Task<AppointmentActionResultDto> RequestAppointment([Body] AppointmentDto appointment);

        /// <summary>
        /// The declared return type decides how Refit reads the response, so the choice between a
        /// named result DTO and the generic ActionResultDto&lt;T&gt; must match what the server
        /// sends for that route.
        /// </summary>
        [Post("/AppointmentDetail")]
        Task<ActionResultDto<AppointmentDto>> AppointmentDetail([Body] AppointmentDto appt);

        [Get("/GetNews")]
        Task<NewsSearchResultDto> GetNews();

        [Get("/GetBanners")]
        Task<BannerSearchResultDto> GetBanners();

        [Get("/GetNotifications")]
        Task<NotificationSearchResultDto> GetNotifications();

        [Post("/Update")]
        Task<UserActionResultDto> Update([Body] UserDto user);

        [Post("/Login")]
        Task<LoginResultDto> Login([Body] LoginDto user);

        [Post("/ForgotPassword")]
        Task<ActionResultDto> ForgotPassword([Body] UserDto user);

        [Post("/CheckAppVersion")]
        Task<ActionResultDto<VersionDto>> CheckAppVersion([Body] AlneliaDeviceInfoDto device);

        [Post("/CreateLoginHistory")]
        Task<ActionResultDto> CreateLoginHistory([Body] LoginDto login);

        [Post("/DeleteFcmToken")]
        Task<ActionResultDto> DeleteFcmToken([Body] FcmTokenDto fcmToken);

        [Post("/UpdateFcmToken")]
        Task<ActionResultDto> UpdateFcmToken([Body] FcmTokenDto fcmToken);

        [Post("/UpdateAccount")]
        Task<ActionResultDto> UpdateAccount([Body] AccountDto account);

        [Post("/SignUp")]
        Task<LoginResultDto> SignUp([Body] UserDto user);

        [Post("/CheckUserValidity")]
        Task<LoginResultDto> CheckUserValidity([Body] LoginDto login);

        [Post("/GenerateOtp")]
        Task<ActionResultDto<LoginDto>> GenerateOtp([Body] LoginDto login);

        [Get("/GetVideos")]
        Task<VideoSearchResultDto> GetVideos();

        [Get("/GetWhaptsappContent")]
        Task<WhatsappSearchResultDto> GetWhaptsappContent();

        [Post("/CreatePcrTestBooking")]
        Task<PcrTestActionResultDto> CreatePcrTestBooking([Body] PcrTestDto test);

        [Post("/GetPcrTestTimeSlots")]
        Task<ActionResultDto<List<TimeDto>>> GetPcrTestTimeSlots([Body] PcrTestSearchDto search);

        [Post("/CheckPcrTestBookingValidity")]
        Task<ActionResultDto> CheckPcrTestBookingValidity([Body] PcrTestDto test);

        [Post("/GetPcrTestBookingDetail")]
        Task<ActionResultDto<PcrTestDto>> GetPcrTestBookingDetail([Body] PcrTestDto test);

        [Post("/SendPcrTestBookingMail")]
        Task<ActionResultDto> SendPcrTestBookingMail([Body] PcrTestDto test);

        [Post("/GetHomeData")]
        Task<ActionResultDto<HomeDto>> GetHomeData([Body] UserSearchDto search);

        [Post("/UpdateProfile")]
        Task<UserActionResultDto> UpdateProfile([Body] UserDto user);

        [Post("/UpdateProfileImage")]
        Task<UserActionResultDto> UpdateProfileImage([Body] UserDto user);

        [Post("/GetUpcomingAppointments")]
        Task<ActionResultDto<List<BookingDto>>> GetUpcomingAppointments([Body] UserSearchDto user);

        /// <summary>
        /// Unlike Update, UpdateProfile and UpdateProfileImage, which send a UserDto, this method
        /// sends a UserSearchDto.
        /// </summary>
        [Post("/UpdatePassword")]
        Task<UserActionResultDto> UpdatePassword([Body] UserSearchDto user);

        /// <summary>
        /// This is the only GET whose result is wrapped in the generic ActionResultDto&lt;T&gt;.
        /// </summary>
        [Get("/GetNewsAndMedia")]
        Task<ActionResultDto<NewsMediaSearchDto>> GetNewsAndMedia();
    }
}
