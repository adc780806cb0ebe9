namespace teltaRo.Core.Security.Contract.Dto
{
    public enum UserStatus
    {
        Active,
        Deactivated,
        Deleted
    }

    public enum UserType
    {
        Patient
    }
}
