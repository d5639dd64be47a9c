/*
 * Reports device details from the Android Build properties. GetDetails joins the manufacturer, the
 * model and the GetOS text with slashes. GetID returns "N/A" if reading the serial throws.
 */
using Android.OS;
using Xamarin.Forms;

namespace Symelix.NFP.App.Droid.Dependencies
{
    public class PhoneProperties : Base.IPhoneProperties
    {
        public string GetDetails()
        {
            return Build.Manufacturer + "/" + Build.Model + "/" + GetOS();
        }

        public string GetID()
        {
            try
            {
                return Build.Serial;
            }
            catch
            {
                return "N/A";
            }
        }

        public string GetOS()
        {
            return "Android " + Build.VERSION.Release;
        }
    }
}
