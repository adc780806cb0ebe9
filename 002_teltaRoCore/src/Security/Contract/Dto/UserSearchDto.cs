/*
 * Carries an optional user id with old and new password strings.
 */
namespace teltaRo.Core.Security.Contract.Dto
{
    public class UserSearchDto
    {
        public int? UserId { get; set; }

        public string OldPassword { get; set; }

        public string NewPassword { get; set; }

    }
}
