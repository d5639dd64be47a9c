/*
 * Holds a menu entry's action ID, icon and description text, all as strings.
 */
namespace Symelix.NFP.App.Models
{
    public class MenuItemModel
    {
        public string ActionID { get; set; }
        public string Icone { get; set; }
        public string Descricao { get; set; }

        public MenuItemModel()
        { }
    }
}
