/*
 * Names the two mobile platforms, Android and iOS, as an enum.
 */
namespace teltaRo.Core
{
    public enum OsType
    {
        Android,
        iOS
    }
}
