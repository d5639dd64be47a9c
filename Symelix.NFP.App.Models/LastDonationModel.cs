/*
 * Reuses every CupomModel column in a separate SQLite table, LastDonation; when built from a
 * DoacaoEntity its status is OK.
 */
using Symelix.NFP.Entity.Portable;
using SQLite;

namespace Symelix.NFP.App.Models
{
    [Table("LastDonation")]
    public class LastDonationModel : CupomModel
    {
        public LastDonationModel()
        { }

        public LastDonationModel(DoacaoEntity entity) : base(entity, CupomStatusEnum.OK)
        { }
    }
}
