/*
 * Reads the app's version name and code from the package manager, using the package name of the
 * context stored by Register.
 */
using Android.Content;
using Android.OS;

namespace Symelix.NFP.App.Droid.Dependencies
{
    public class VersionService : Base.IVersionService
    {
        /// <summary>
        /// Register must run before either property is read, since both properties dereference this
        /// static context.
        /// </summary>
        static Android.Content.Context _context;
        public static void Register(Android.Content.Context context)
        {
            _context = context;
        }
        public string VersionName
        {
            get
            {
                return Android.App.Application.Context.PackageManager.GetPackageInfo(_context.PackageName, 0).VersionName;
            }
        }
        public int VersionCode
        {
            get
            {
                return Android.App.Application.Context.PackageManager.GetPackageInfo(_context.PackageName, 0).VersionCode;
            }
        }
    }

}
