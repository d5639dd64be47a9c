/*
 * Holds a UserViewModel created at construction and passes donation syncing to IDonationService,
 * returning its bool unchanged. Unlike most setters here, User's setter raises no change
 * notification.
 */
using System;
using System.Threading.Tasks;
using Symelix.NFP.App.Contracts;

namespace Symelix.NFP.App.ViewModels
{
    public class MainViewModel : BaseViewModel
    {
        public MainViewModel()
            : base()
        {
            _user = new UserViewModel();
        }

        private UserViewModel _user;

        public UserViewModel User
        {
            get { return _user; }
            set { _user = value; }
        }

        public async Task<bool> SyncDonations()
        {
            var service = GetService<IDonationService>();

            return await service.SyncDonations();
        }
    }
}
