/*
 * A bindable menu entry holding icon text, an icon image, a description and an Action. The class
 * never invokes ItemAction itself; whoever binds the item runs it.
 */
using System;

namespace Symelix.NFP.App.ViewModels
{
    public class MenuItemViewModel : BaseViewModel
    {
        public MenuItemViewModel()
            : base()
        { 
        }

        #region Member Variables

        private string _icon_text;
        private string _icon_image;
        private string _description;
        private Action _item_action;

        #endregion

        #region Properties / Commands

        public string IconText
        {
            get { return _icon_text; }
            set { SetProperty(ref _icon_text, value); }
        }

        public string IconImage
        {
            get { return _icon_image; }
            set { SetProperty(ref _icon_image, value); }
        }

        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value); }
        }

        public Action ItemAction
        {
            get { return _item_action; }
            // Replacing the delegate goes through SetProperty like the other fields, so a binding
            // can see a new action.
            set { SetProperty(ref _item_action, value); }
        }

        #endregion
    }
}
