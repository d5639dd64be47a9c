/*
 * Keeps one static table from sector display names to RamoAtividadeEnum values. It is built on the
 * first GetSectors call and the same instance is returned afterwards, so a change made by one
 * caller is seen by all. ResumoGastosViewModel.FromModel searches it by value to name a sector.
 */
using Symelix.NFP.Entity.Portable;
using System.Collections.Generic;

namespace Symelix.NFP.App.ViewModels
{
    public class SectorViewModel : BaseViewModel
    {
        static Dictionary<string, RamoAtividadeEnum> _sectors;

        public SectorViewModel()
        {
            
        }

        /// <summary>
        /// Every key is distinct, as Add throws on a duplicate. Each of the 20 enum values also
        /// appears once, so a search by value finds at most one name.
        /// </summary>
        public static Dictionary<string, RamoAtividadeEnum> GetSectors()
        {
            if (_sectors == null)
            {
                _sectors = new Dictionary<string, RamoAtividadeEnum>();

                // INDEFINIDO stands for every sector: the activity search then sends no sector filter.
                _sectors.Add("Todos", RamoAtividadeEnum.INDEFINIDO);
                _sectors.Add("Alimentação", RamoAtividadeEnum.Alimentacao);
                _sectors.Add("Artigos em geral", RamoAtividadeEnum.Artigos_em_Geral);
                _sectors.Add("Artigos Médicos", RamoAtividadeEnum.Artigos_Medicos);
                _sectors.Add("Combustíveis", RamoAtividadeEnum.Combustiveis);
                _sectors.Add("Eletroeletrônicos", RamoAtividadeEnum.Eletrodomesticos_Eletroeletronicos);
                _sectors.Add("Farmácia/Perfumaria", RamoAtividadeEnum.Farmacia_Perfumaria);
                _sectors.Add("Informática", RamoAtividadeEnum.Informatica);
                _sectors.Add("Lazer/Esporte", RamoAtividadeEnum.Lazer_Esporte);
                _sectors.Add("Livraria/Papelaria", RamoAtividadeEnum.Livraria_Papelaria);
                _sectors.Add("Material de Construção", RamoAtividadeEnum.Material_de_Construcao);
                _sectors.Add("Móveis/Decoração", RamoAtividadeEnum.Moveis_Decoracao);
                _sectors.Add("Outros", RamoAtividadeEnum.Outros);
                _sectors.Add("Pets", RamoAtividadeEnum.Pets_Produtos_Veterinarios);
                _sectors.Add("Produtos de Limpeza", RamoAtividadeEnum.Produtos_de_Limpeza);
                _sectors.Add("Restaurantes/Bares", RamoAtividadeEnum.Restaurantes_Bares);
                _sectors.Add("Supermercado", RamoAtividadeEnum.Supermercado);
                _sectors.Add("Tecidos/Armarinhos", RamoAtividadeEnum.Tecidos_Armarinho);
                _sectors.Add("Transporte", RamoAtividadeEnum.Transporte);
                _sectors.Add("Vestuário/Acessórios", RamoAtividadeEnum.Vestuario_Acessorios);
            }

            return _sectors;
        }

        
    }
}
