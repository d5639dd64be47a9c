// Stand-in for the xBrainLab.Security.Cryptography package (not served here):
// hands on to System.Security.Cryptography.MD5 and gives the hash as upper-case hex.
namespace xBrainLab.Security.Cryptography
{
    public static class MD5
    {
        public static string GetHashString(byte[] input)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return System.BitConverter.ToString(md5.ComputeHash(input)).Replace("-", "");
        }
    }
}
