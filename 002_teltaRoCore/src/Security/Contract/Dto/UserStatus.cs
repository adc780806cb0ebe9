/*
 * Enums for an account's state and its only user type, Patient.
 */
namespace teltaRo.Core.Security.Contract.Dto
{
    public enum UserStatus
    {
        Active,
        Deactivated
    }

    public enum UserType
    {
        Patient
    }
}
