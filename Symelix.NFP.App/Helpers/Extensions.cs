/*
 * Capitalises the first character of a string, and returns the input unchanged when it has no
 * first character to change.
 */
using System.Text;

namespace Symelix.NFP.App.Helpers
{
    public static class Extensions
    {
        public static string UpperFirstLetter(this string value)
        {
            StringBuilder stringBuilder = new StringBuilder(value);

            try
            {
                // An empty string makes this index throw, and the catch falls through to return
                // the original value.
                stringBuilder[0] = char.ToUpper(stringBuilder[0]);

                return stringBuilder.ToString();
            }
            catch { }

            return value;
        }
    }
}
