/*
 * Stores a bank in the local SQLite table Bank, keyed by its code; the second constructor copies a
 * BancoEntity's active flag, code, name and minimum limit field by field.
 */
using Symelix.NFP.Entity.Portable;
using SQLite;

namespace Symelix.NFP.App.Models
{
    [Table("Bank")]
    public class BankModel
    {
        public BankModel()
        {
        }

        public BankModel(BancoEntity entity)
        {
            this.Active = entity.Ativo;
            this.ID = entity.Codigo;
            this.Name = entity.Nome;
            this.LimiteMinimo = entity.LimiteMinimo;
        }

        [PrimaryKey]
        public string ID { get; set; }

        public string Name { get; set; }

        public bool Active { get; set; }

        public decimal LimiteMinimo { get; set; }
    }
}
