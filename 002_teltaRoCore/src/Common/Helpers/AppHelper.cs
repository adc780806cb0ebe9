/*
 * Static class in the Core helpers namespace that has no members.
 */
namespace teltaRo.Core.Common.Helpers
{
    public static class AppHelper
    {
    }
}
