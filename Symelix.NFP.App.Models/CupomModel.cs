/*
 * Stores a donated receipt in the local SQLite table Cupom. A new instance starts QUEUED. The
 * second constructor builds one from a server DoacaoEntity: it copies the fields, turns the
 * document number into text, converts the document type to the local CupomTipoEnum through
 * ToCupomTipo, and sets the status it is given, OK by default.
 */
using Symelix.NFP.Entity.Portable;
using SQLite;
using System;

namespace Symelix.NFP.App.Models
{
    [Table("Cupom")]
    public class CupomModel
    {
        public CupomModel()
        {
            this.Status = CupomStatusEnum.QUEUED;
        }

        public CupomModel(DoacaoEntity entity, CupomStatusEnum status = CupomStatusEnum.OK) : this()
        {
            this.Chave = entity.ChaveAcessoDocumento;
            this.CNPJEntidade = entity.CNPJEntidade;
            this.CNPJEstabelecimento = entity.CNPJEstabelecimento;
            this.CPF = entity.Consumidor;
            this.DataCriacao = entity.DataRegistro;
            this.DataNota = entity.DataDocumento;
            // Here the key takes the entity's activity code, while a row made by the parameterless
            // constructor starts with a null ID.
            this.ID = entity.CodigoAtividade;
            this.IDEntidade = entity.IDEntidade;
            this.NumeroNota = entity.NumeroDocumento.ToString();
            this.Status = status;
            // Several server types share one local value, so the exact server type cannot be
            // recovered from Tipo later; an unmapped type becomes Indefinido.
            this.Tipo = entity.TipoDocumento.ToCupomTipo();
            this.Valor = entity.ValorDocumento;
            this.NomeEntidade = entity.NomeEntidade;
            this.NomeEstabelecimento = entity.NomeEstabelecimento;
        }

        [PrimaryKey, AutoIncrement]
        public long? ID { get; set; }

        public String Chave { get; set; }

        public DateTime DataCriacao { get; set; }

        public DateTime DataNota { get; set; }

        public decimal Valor { get; set; }

        public String CPF { get; set; }

        public CupomTipoEnum Tipo { get; set; }

        public String CNPJEntidade { get; set; }

        public String CNPJEstabelecimento { get; set; }

        public String NumeroNota { get; set; }

        public int IDEntidade { get; set; }

        public CupomStatusEnum Status { get; set; }

        public String Erro { get; set; }

        public String NomeEntidade { get; set; }

        public String NomeEstabelecimento { get; set; }
    }
}
