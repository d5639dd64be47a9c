// Stand-in for the ZXing.Net.Mobile.Forms and ZXing.Mobile packages: the camera is a device, so the
// scanner page takes the scanned text typed on the screen and raises OnScanResult with a ZXing.Result
// of the served ZXing.Net; the barcode view shows its value as text.
using System.Collections.Generic;
using Xamarin.Forms;
using ZXing.Mobile;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public List<BarcodeFormat> PossibleFormats { get; set; }
        public bool TryHarder { get; set; }
    }

    public class EncodingOptions
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public int Margin { get; set; }
    }
}

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingDefaultOverlay : Grid { }

    public class ZXingScannerPage : ContentPage
    {
        public delegate void ScanResultDelegate(Result result);
        public event ScanResultDelegate OnScanResult;

        public ZXingScannerPage(MobileBarcodeScanningOptions options = null, View customOverlay = null)
        {
            Title = "QR Code";
            var text = new Entry { Placeholder = "QR Code" };
            var read = new Button { Text = "Ler" };
            read.Clicked += (s, e) => OnScanResult?.Invoke(new Result(text.Text, null, null, BarcodeFormat.QR_CODE));
            Content = new StackLayout { Children = { text, read, customOverlay ?? new ZXingDefaultOverlay() } };
        }
    }

    public class ZXingBarcodeImageView : Label
    {
        public static readonly BindableProperty BarcodeValueProperty = BindableProperty.Create(nameof(BarcodeValue), typeof(string), typeof(ZXingBarcodeImageView), null,
            propertyChanged: (b, o, n) => ((ZXingBarcodeImageView)b).Text = (string)n);

        public string BarcodeValue
        {
            get => (string)GetValue(BarcodeValueProperty);
            set => SetValue(BarcodeValueProperty, value);
        }

        public BarcodeFormat BarcodeFormat { get; set; }

        public EncodingOptions BarcodeOptions { get; set; } = new EncodingOptions();
    }
}
