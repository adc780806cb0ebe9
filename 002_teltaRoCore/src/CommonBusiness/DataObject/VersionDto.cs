/*
 * Result of an app version check: flags for being current, a forced update or an optional update,
 * plus a store link for each platform.
 */
namespace teltaRo.Core.CommonBusiness.DataObject
{
    public class VersionDto
    {
        public bool IsUpdateToDate { get; set; }
        public bool ShouldForceUpdate { get; set; }
        public bool IsOptionalUpdate { get; set; }
        public string AndroidUrl { get; set; }
        public string IosUrl { get; set; }
    }
}
