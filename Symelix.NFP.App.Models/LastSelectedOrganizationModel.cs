/*
 * Keeps an entity's columns in a separate SQLite table, LastSelectedOrganization.
 */
using SQLite;

namespace Symelix.NFP.App.Models
{
    [Table("LastSelectedOrganization")]
    public class LastSelectedOrganizationModel : EntidadeFilantropicaModel
    {
        public LastSelectedOrganizationModel() { }
    }
}
