/*
 * Holds one bank record for binding and loads the bank list through IDomainService, mapping each
 * BankModel with FromModel.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Symelix.NFP.App.Contracts;
using Symelix.NFP.App.Models;

namespace Symelix.NFP.App.ViewModels
{
    public class BankViewModel : BaseViewModel
    {
        private string _id;
        private string _name;
        private bool _active;
        private decimal _limite_cip;

        public string ID
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public bool Active
        {
            get => _active;
            set => SetProperty(ref _active, value);
        }

        public decimal LimiteCIP
        {
            get => _limite_cip;
            set => SetProperty(ref _limite_cip, value);
        }

        public async Task<ObservableCollection<BankViewModel>> GetBanksAsync(bool force_update = false)
        {
            var domain_service = GetService<IDomainService>();
            // force_update is passed straight to the domain service, which decides whether to
            // refresh.
            List<BankModel> banks = await domain_service.GetBanksAsync(force_update);
            // A null or empty list returns null, not an empty collection, so callers must check
            // for null.
            if (banks?.Count > 0)
            {
                return new ObservableCollection<BankViewModel>(banks.Select(b => BankViewModel.FromModel(b)));
            }
            return null;
        }

        /// <summary>
        /// Has no null check, so a null bank throws on the first member access; LimiteMinimo is
        /// stored as LimiteCIP.
        /// </summary>
        internal static BankViewModel FromModel(BankModel bank)
        {
            return new BankViewModel
            {
                ID = bank.ID,
                Name = bank.Name,
                Active = bank.Active,
                LimiteCIP = bank.LimiteMinimo
            };
        }
    }
}
