/*
 * Enumerations shared by the activity entities: business sector, activity kind and fiscal document
 * kind. Each has INDEFINIDO = 0, so a payload that omits the field leaves that value. The numbers
 * are set explicitly, so changing one changes what an exchanged number means.
 */
namespace Symelix.NFP.Entity.Portable
{
    public enum RamoAtividadeEnum
    {
        INDEFINIDO = 0,
        Alimentacao = 1,
        Artigos_em_Geral = 2,
        Artigos_Medicos = 3,
        Eletrodomesticos_Eletroeletronicos = 4,
        Farmacia_Perfumaria = 5,
        Informatica = 6,
        Lazer_Esporte = 7,
        Livraria_Papelaria = 8,
        Material_de_Construcao = 9,
        Moveis_Decoracao = 10,
        Outros = 11,
        Pets_Produtos_Veterinarios = 12,
        Produtos_de_Limpeza = 13,
        Restaurantes_Bares = 14,
        Tecidos_Armarinho = 15,
        Transporte = 16,
        Vestuario_Acessorios = 17,
        Combustiveis = 18,
        Supermercado = 19
    }

    public enum TipoAtividadeEnum
    {
        INDEFINIDO = 0,
        /// <summary>
        /// Subclasses of AtividadeEntity set this kind in their constructors: DocumentoFiscalEntity
        /// uses CompraComCPF and DoacaoEntity uses Doacao.
        /// </summary>
        CompraComCPF = 1,
        Doacao = 2,
        Reclamacao = 3,
        /// <summary>
        /// Both receipts and donations: a filter choice of the app, never sent.
        /// </summary>
        Both = 99
    }

    public enum TipoDocumentoEnum
    {
        INDEFINIDO = 0,
        NF_Mod1 = 1,
        NF_e = 2,
        NFVC = 3,
        NFC_e = 4,
        CF_E_SAT = 5,
        /// <summary>
        /// Cupom Fiscal (ECF), typed by hand.
        /// </summary>
        CCFe = 6
    }
}
