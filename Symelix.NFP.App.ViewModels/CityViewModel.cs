/*
 * Holds one city record for binding; FromModel copies ID, CodigoDNE and Nome from a MunicipioModel
 * into ID, IDDNE and Name.
 */
using Symelix.NFP.App.Models;

namespace Symelix.NFP.App.ViewModels
{
    public class CityViewModel : BaseViewModel
    {
        private int _id;
        private string _id_dne;
        private string _name;

        public int ID
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }

        public string IDDNE
        {
            get => _id_dne;
            set => SetProperty(ref _id_dne, value);
        }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        /// <summary>
        /// Has no null check, so a null model throws on the first member access.
        /// </summary>
        internal static CityViewModel FromModel(MunicipioModel model)
        {
            return new CityViewModel
            {
                ID = model.ID,
                IDDNE = model.CodigoDNE,
                Name = model.Nome
            };
        }
    }
}
