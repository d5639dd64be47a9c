/*
 * Binds one philanthropic organization's fields and converts between them and the service models.
 * FromModel builds instances from EntidadeFilantropicaModel, and ToModel produces the
 * LastSelectedOrganizationModel that CacheSelectedOrganization stores with the current user's
 * CPFCNPJ. Favorite toggling goes through the service, and ChangingFavorite keeps a second add or
 * remove from starting while one is running. Each IsFavorite set also updates FavoriteIcon.
 */
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Contracts;
using Symelix.NFP.App.Models;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Symelix.NFP.App.ViewModels
{
    public class PhilanthropicOrganizationViewModel : BaseViewModel
    {
        public PhilanthropicOrganizationViewModel()
            : base()
        {
            // Every instance, including each one made by FromModel, fetches its own reference to
            // the service.
            _service = GetService<IPhilanthropicOrganizationService>();
        }

        #region Member Variables

        private int _id;
        private string _cnpj;
        private string _company_name;
        private string _name;
        private string _address;
        private int _city_id;
        private string _city_dne;
        private string _city_name;
        private string _address_2;
        private IPhilanthropicOrganizationService _service;
        private bool _is_favorite;
        private bool _changing_favorite;
        private bool _status;
        private bool _status_negocio;
        /// <summary>
        /// The icon starts as the filled star although _is_favorite starts false; it follows the
        /// flag only after IsFavorite is assigned, which FromModel always does.
        /// </summary>
        private string _favorite_icon = FontAwesomeIcons.FaStar;

        #endregion

        #region Properties / Commands

        public int ID
        {
            get { return _id; }
            set { SetProperty(ref _id, value); }
        }

        public string CNPJ
        {
            get { return _cnpj; }
            set { SetProperty(ref _cnpj, value); }
        }

        public string CompanyName
        {
            get { return _company_name; }
            set { SetProperty(ref _company_name, value); }
        }

        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        public string Address
        {
            get { return _address; }
            set { SetProperty(ref _address, value); }
        }

        public int CityID
        {
            get { return _city_id; }
            set { SetProperty(ref _city_id, value); }
        }

        public string CityDNE
        {
            get { return _city_dne; }
            set { SetProperty(ref _city_dne, value); }
        }

        public string CityName
        {
            get { return _city_name; }
            set { SetProperty(ref _city_name, value); }
        }

        public string Address2
        {
            get { return _address_2; }
            set { SetProperty(ref _address_2, value); }
        }

        public bool IsFavorite
        {
            get { return _is_favorite; }
            set
            {
                SetProperty(ref _is_favorite, value);

                // The icon is recomputed on every set, whether or not SetProperty saw a change.
                FavoriteIcon = value ? FontAwesomeIcons.FaStar : FontAwesomeIcons.FaStarO;
            }
        }

        public bool Status
        {
            get { return _status; }
            set { SetProperty(ref _status, value); }
        }

        public bool StatusNegocio
        {
            get { return _status_negocio; }
            set { SetProperty(ref _status_negocio, value); }
        }

        public string FavoriteIcon
        {
            get { return _favorite_icon; }
            set { SetProperty(ref _favorite_icon, value); }
        }

        public bool ChangingFavorite
        {
            get { return _changing_favorite; }
            set { SetProperty(ref _changing_favorite, value); }
        }

        public Command ChangeFavoriteCommand
        {
            get
            {
                // The current IsFavorite value decides the direction, so the same command both
                // adds and removes.
                return new Command(async () =>
                {
                    if (IsFavorite)
                    {
                        await RemoveFromFavorites();
                    }
                    else
                    {
                        await AddToFavorites();
                    }
                });
            }
        }

        #endregion

        /// <summary>
        /// Returns null, not an empty collection, when the service returns null or no items, so
        /// callers must check for null. The request is passed CancellationToken.None and cannot be
        /// cancelled.
        /// </summary>
        public async Task<ObservableCollection<PhilanthropicOrganizationViewModel>> GetFavorites(bool force_update = false)
        {
            var list = await _service.GetFavorites(CancellationToken.None, force_update);

            if (list?.Count > 0)
            {
                return new ObservableCollection<PhilanthropicOrganizationViewModel>(
                            list.Select(l => FromModel(l))
                );
            }

            return null;
        }

        public async Task AddToFavorites()
        {
            // Returns at once while another add or remove is in progress.
            if (ChangingFavorite)
                return;

            ChangingFavorite = true;

            try
            {
                // IsFavorite takes the service's answer directly. If the call throws, the flag
                // keeps its old value and the error is only logged.
                IsFavorite = await _service.AddToFavorites(ID);
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex, "AddToFavorites");
            }
            finally
            {
                ChangingFavorite = false;
            }
        }

        public async Task RemoveFromFavorites()
        {
            if (ChangingFavorite)
                return;

            ChangingFavorite = true;

            try
            {
                var result = await _service.RemoveFromFavorites(ID);

                // The service returns true when the removal succeeded. For example, true sets
                // IsFavorite to false, and false leaves it true.
                IsFavorite = !result;
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex, "RemoveFromFavorites");
            }
            finally
            {
                ChangingFavorite = false;
            }
        }

        public async Task CacheSelectedOrganization()
        {
            try
            {
                var model = ToModel();

                var user_service = GetService<IUserService>();
                // CurrentUser is read without a null check; with no user this throws, the
                // exception is logged below, and nothing is cached.
                model.CPFCNPJUsuario = user_service.CurrentUser.CPFCNPJ;

                await _service.CacheLastSelectedOrganization(model);
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex, "CacheSelectedOrganization");
            }
        }

        public async Task<PhilanthropicOrganizationViewModel> GetLastSelectedOrganization()
        {
            try
            {
                // Both a missing cached organization and a failed read end in the null return
                // below.
                var result = await _service.GetLastSelectedOrganization();

                if (result != null)
                    return FromModel(result);
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex, "GetLastSelectedOrganization");
            }

            return null;
        }

        /// <summary>
        /// CityName is expected as "Bairro - Cidade" as built by FromModel. With "Centro - Santos",
        /// Cidade becomes "Santos", and with "Centro - Embu-Guaçu" "Embu-Guaçu"; with no " - " it
        /// is empty. A null CityName throws.
        /// </summary>
        internal LastSelectedOrganizationModel ToModel()
        {
            // The split limit of 2 keeps any later " - " inside the city: "Centro - A - B" gives
            // Cidade "A - B".
            var cityParts = this.CityName.Split(new[] { " - " }, 2, StringSplitOptions.None);

            return new LastSelectedOrganizationModel()
            {
                Endereco = this.Address,
                Bairro = this.Address2,
                Cidade = (cityParts != null && cityParts.Count() > 1) ? cityParts[1].Trim() : string.Empty,
                Nome = this.CompanyName,
                CNPJ = this.CNPJ,
                Codigo = this.ID,
                IsFavorite = this.IsFavorite,
                Fantasia = this.Name,
                Status = this.Status,
                StatusNegocio = this.StatusNegocio
            };
        }

        internal static PhilanthropicOrganizationViewModel FromModel(EntidadeFilantropicaModel model)
        {
            // Maps a service model into a new instance; a null model throws.
            return new PhilanthropicOrganizationViewModel()
            {
                Address = model.Endereco,
                Address2 = model.Bairro,
                CityName = $"{model.Bairro} - {model.Cidade}",
                CompanyName = model.Nome,
                CNPJ = model.CNPJ,
                ID = model.Codigo,
                IsFavorite = model.IsFavorite,
                Name = string.IsNullOrWhiteSpace(model.Fantasia) ? model.Nome : model.Fantasia,
                Status = model.Status,
                StatusNegocio = model.StatusNegocio
            };
        }

        public override void Dispose()
        {
            // The service reference is dropped before the base disposal runs.
            _service = null;

            base.Dispose();
        }
    }
}
