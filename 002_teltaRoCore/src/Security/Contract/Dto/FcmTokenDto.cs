/*
 * Pairs an FcmToken string with the integer id of its user.
 */
namespace teltaRo.Core.Security.Contract.Dto
{
    public class FcmTokenDto
    {
        public string FcmToken { get; set; }
        public int UserId { get; set; }
    }
}
