// Stand-in for the phone starting the app: the Android head's SplashActivity and MainActivity
// (Forms.Init, the registrations, LoadApplication(new App(feedback))), with the screen as text on
// standard output and the finger as commands on standard input.
//   dotnet run --project stubs/PhoneHost [-- API_URL]     (else NFP_API_URL, else http://127.0.0.1:5080/api)
using System;
using System.Linq;
using System.Text;

namespace PhoneHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            var apiUrl = args.FirstOrDefault(a => a.StartsWith("http", StringComparison.OrdinalIgnoreCase));
            Platform.Init(apiUrl);
            Console.WriteLine("PhoneHost: API at " + Symelix.NFP.App.Services.BaseService.BaseUrl + ". " + Screen.Help);
            Platform.StartApp();
            return Screen.Run(Console.In, Console.Out, echo: Console.IsInputRedirected);
        }
    }
}
