/*
 * Declares read-only access to the app's version name and numeric version code.
 */
namespace Symelix.NFP.App.Base
{
    public interface IVersionService
    {
        string VersionName { get; }
        int VersionCode { get; }
    }
}
