/*
 * Device description sent as JSON: free info text, the platform, version strings, an integer
 * version code and a phone identifier. MobilePlatformEnum falls back to Unknown = 0 when no
 * platform is set.
 */
using Newtonsoft.Json;

namespace Symelix.NFP.Entity.Portable
{
    public enum MobilePlatformEnum
    {
        Unknown = 0,

        Android = 1,

        iOS = 2
    }

    public class MobileInfoEntity
    {
        [JsonProperty("info")]
        public string Info { get; set; }

        [JsonProperty("platform")]
        public MobilePlatformEnum Platform { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("vername")]
        public string VersionName { get; set; }

        [JsonProperty("versionc")]
        public int VersionCode { get; set; }

        [JsonProperty("phoneID")]
        public string PhoneIdentifier { get; set; }
    }
}
