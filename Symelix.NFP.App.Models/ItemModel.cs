/*
 * Pairs an integer code with a text description; the parameterless constructor leaves Codigo at
 * zero and Descricao null.
 */
using System;

namespace Symelix.NFP.App.Models
{
    public class ItemModel
    {
        public ItemModel()
        { }

        public ItemModel(int codigo, String descricao)
        {
            this.Codigo = codigo;
            this.Descricao = descricao;
        }

        public int Codigo { get; set; }

        public String Descricao { get; set; }
    }
}
