/*
 * Wraps the domain service to fetch banks and map them to BankViewModel items; the service is
 * resolved once at construction and released on Dispose.
 */
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Contracts;
using Symelix.NFP.App.Models;
using System.Collections.Generic;
using System.Threading.Tasks;
using EntityPortable = Symelix.NFP.Entity.Portable;

namespace Symelix.NFP.App.ViewModels
{
	/// <summary>
	/// Classe responsável pelos serviços relacionados ao domínio da aplicação.
	/// </summary>
	public class DomainViewModel : BaseViewModel
	{
		private IDomainService _service;

		public DomainViewModel() : base()
			=> _service = GetService<IDomainService>();

		public async Task<List<BankViewModel>> GetBanksAsync()
		{
			// Returns null rather than an empty list when the service gives no banks, and maps
			// each bank in the order received.
			var banks = await _service.GetBanksAsync();

			if (banks?.Count > 0)
			{
				var list = new List<BankViewModel>();
				foreach (var bank in banks)
				{
					list.Add(FromEntity(bank));
				}
				return list;
			}
			return null;
		}

		public override void Dispose()
		{
			_service = null;
			base.Dispose();
		}

		internal static BankViewModel FromEntity(BankModel banco)
			=> new BankViewModel
			{
				ID = banco.ID,
				Name = banco.Name,
				Active = banco.Active,
			};

		/// <summary>
		/// Same mapping from the portable entity, whose Codigo, Nome and Ativo fill ID, Name and
		/// Active.
		/// </summary>
		internal static BankViewModel FromEntity(EntityPortable.BancoEntity banco)
			=> new BankViewModel
			{
				ID = banco.Codigo,
				Name = banco.Nome,
				Active = banco.Ativo,
			};
	}
}
