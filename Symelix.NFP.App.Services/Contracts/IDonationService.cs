using Symelix.NFP.App.Base;
using Symelix.NFP.App.Models;
using System.Threading.Tasks;

namespace Symelix.NFP.App.Contracts
{
    /// <summary>
    /// Donations of receipts, their local queue and the CPF automatic donation (DonationService).
    /// </summary>
    public interface IDonationService : IServiceContract
    {
        Task<bool> CacheDonation(CupomModel receipt);
        Task<bool> SyncDonations();
        Task<bool> DeleteDonation(CupomModel receipt);
        Task<CPFDonationModel> GetCurrentCPFDonation();
        Task<CPFDonationModel> GetNextCPFDonation();
        Task<bool> RegisterAutomaticDonation(CPFDonationModel doacao, int periodo);
        Task<bool> CancelCPFDonation(CPFDonationModel doacao);
    }
}
