#pragma warning disable 1591

namespace Symelix.NFP.App.Droid
{
	
	/// <summary>
	///  Esta classe foi gerada automaticamente combase nos recursos disponíveis. NÃO MODIFICAR.
	///  É gerado novamente sempre que o código-fonte do aplicativo dor elaborado.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
	public partial class Resource
	{
		public partial class Style
		{
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			
			private Style()
			{
			}
		}
	}
}
#pragma warning restore 1591
