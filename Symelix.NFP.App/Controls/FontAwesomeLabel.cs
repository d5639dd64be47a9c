/*
 * A label that picks its font family by runtime platform once, when it is constructed.
 */
namespace Symelix.NFP.App.Controls
{
    using Xamarin.Forms;

    public class FontAwesomeLabel : Label
    {
        public FontAwesomeLabel()
        {
            switch (Device.RuntimePlatform)
            {
                // iOS and Android both refer to the font by family name alone.
                case Device.iOS:
                    FontFamily = "FontAwesome";
                    break;
                case Device.Android:
                    FontFamily = "FontAwesome";
                    break;
                // Any other platform gets a font-file path followed by "#" and the family name.
                default:
                    FontFamily = "/Assets/Fonts/fontawesome-webfont.ttf#FontAwesome";
                    break;
            }
        }
    }
}
