/*
 * Two flags for deleting or deactivating an account.
 */
namespace teltaRo.Core.Home.Contract.Dto
{
    public class AccountDto
    {
        public bool IsDelete { get; set; }
        public bool IsDeactivate { get; set; }
    }
}
