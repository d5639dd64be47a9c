/*
 * Version record with build, major, minor and revision numbers, a GUID string, a platform and an
 * obsolete flag. It has no JsonProperty attributes, so by default its JSON keys are the property
 * names.
 */
using Newtonsoft.Json;

namespace Symelix.NFP.Entity.Portable
{
    public class SistemaVersaoEntity
    {
        public int Build { get; set; }
        public int Codigo { get; set; }
        public string GUID { get; set; }
        public int Major { get; set; }
        public int Minor { get; set; }
        public bool Obsoleto { get; set; }
        public MobilePlatformEnum Plataforma { get; set; }
        public int Revision { get; set; }
        public string VersionName { get; set; }
    }
}
