/*
 * Reports network availability as true only when the device has full Internet access.
 */
using Symelix.NFP.App.Base;
using Xamarin.Essentials;

namespace Symelix.NFP.App.Common
{
	public class NetworkService : IServiceContract
	{
		public bool IsNetworkAvailable => Connectivity.NetworkAccess == NetworkAccess.Internet;
	}
}
