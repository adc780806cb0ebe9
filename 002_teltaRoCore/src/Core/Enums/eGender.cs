/*
 * Gender choices. Male is the default value 0.
 */
namespace teltaRo.Core.Core.Enums
{
    public enum eGender
    {
        Male,
        Female
    }
}
