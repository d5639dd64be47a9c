/*
 * Wraps an ItemModel's Codigo and Descricao as bindable ID and Description. ToString returns
 * Description, so a control that shows objects as text shows the description.
 */
using Symelix.NFP.App.Models;

namespace Symelix.NFP.App.ViewModels
{
    public class GenericItemViewModel : BaseViewModel
    {
        #region Constructors

        public GenericItemViewModel()
        {
        }

        /// <summary>
        /// Builds an ItemModel from the raw pair and hands it to the model constructor.
        /// </summary>
        public GenericItemViewModel(int id, string description) : this(new ItemModel(id, description))
        {
        }

        public GenericItemViewModel(ItemModel model) : this()
        {
            ID = model.Codigo;
            Description = model.Descricao;
        }

        #endregion

        #region Properties
        private int _id;
        public int ID
        {
            get { return _id; }
            set { SetProperty(ref _id, value); }
        }

        private string _description;
        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value); }
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            return Description;
        }

        #endregion
    }
}
