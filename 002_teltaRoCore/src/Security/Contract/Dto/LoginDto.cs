/*
 * Holds login input and its result: LoginDto carries credentials, contact details, an Otp, device
 * info and a token, and LoginResultDto adds a status, a token and the user to the shared action
 * result.
 */
namespace teltaRo.Core.Security.Contract.Dto
{
    public class LoginDto
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public string MobileNo { get; set; }
        public string Otp { get; set; }
        public AlneliaDeviceInfoDto DeviceInfo { get; set; }

        /// <summary>
        /// Nullable, so a login request can leave the user id out.
        /// </summary>
        public int? UserId { get; set; }
        public string FcmToken { get; set; }
        public string CivilId { get; set; }
    }

    public class LoginResultDto : ActionResultDto
    {
        /// <summary>
        /// IsAuthorized is worked out from Status alone; it is true only when Status equals
        /// ResultStatus.OK, whatever IsValid or Token hold.
        /// </summary>
        public bool IsAuthorized
        {
            get
            {
                return Status == ResultStatus.OK;
            }
        }

        public ResultStatus Status { get; set; }

        public string Token { get; set; }

        public UserDto User { get; set; }
    }

}
