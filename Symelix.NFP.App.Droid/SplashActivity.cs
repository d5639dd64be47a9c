/*
 * Launcher activity shown with the splash theme. Each time it resumes, it starts MainActivity;
 * because NoHistory is set, pressing back does not return to it.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using Android.Runtime;
using Symelix.NFP.App.Controls;

namespace Symelix.NFP.App.Droid
{
	[Activity(Label = "Nota Fiscal Paulista", MainLauncher = true, Theme = "@style/MyTheme.Splash", NoHistory = true,
	Exported = true, ScreenOrientation = ScreenOrientation.Portrait)]
	public class SplashActivity : Activity
	{
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		protected override void OnResume()
		{
			base.OnResume();
			StartActivity(new Intent(Application.Context, typeof(MainActivity)));
		}

	}
}
