/*
 * Extends the shared action result with an email-validity flag and the affected user.
 */
namespace teltaRo.Core.Security.Contract.Dto
{
    public class UserActionResultDto : ActionResultDto
    {
        public bool IsValidEmail { get; set; }
        public UserDto User { get; set; }

    }
}
