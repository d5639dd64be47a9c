/*
 * Defines the local receipt types, numbered 0 to 4, and two extension methods that convert them to
 * and from the server's TipoDocumentoEnum; CupomModel uses ToCupomTipo when it is built from a
 * donation.
 */
using Symelix.NFP.Entity.Portable;

namespace Symelix.NFP.App.Models
{
    public enum CupomTipoEnum
    {
        Indefinido = 0,
        CF = 1,
        NF = 2,
        SAT = 3,
        NFCE = 4
    }

    /// <summary>
    /// The local type and the server's TipoDocumentoEnum number the documents differently, so
    /// they are mapped by meaning here.
    /// </summary>
    public static class CupomTipoMapping
    {
        public static TipoDocumentoEnum ToTipoDocumento(this CupomTipoEnum tipo)
        {
            switch (tipo)
            {
                case CupomTipoEnum.CF: return TipoDocumentoEnum.CCFe;
                case CupomTipoEnum.NF: return TipoDocumentoEnum.NF_Mod1;
                case CupomTipoEnum.SAT: return TipoDocumentoEnum.CF_E_SAT;
                case CupomTipoEnum.NFCE: return TipoDocumentoEnum.NFC_e;
                default: return TipoDocumentoEnum.INDEFINIDO;
            }
        }

        public static CupomTipoEnum ToCupomTipo(this TipoDocumentoEnum tipo)
        {
            switch (tipo)
            {
                case TipoDocumentoEnum.CCFe: return CupomTipoEnum.CF;
                // NF_Mod1, NF_e and NFVC all become NF, so the mapping does not reverse: NF_e
                // taken through ToCupomTipo and back through ToTipoDocumento comes out as NF_Mod1.
                case TipoDocumentoEnum.NF_Mod1:
                case TipoDocumentoEnum.NF_e:
                case TipoDocumentoEnum.NFVC: return CupomTipoEnum.NF;
                case TipoDocumentoEnum.CF_E_SAT: return CupomTipoEnum.SAT;
                case TipoDocumentoEnum.NFC_e: return CupomTipoEnum.NFCE;
                // Any server type not listed, INDEFINIDO included, becomes Indefinido instead of
                // throwing.
                default: return CupomTipoEnum.Indefinido;
            }
        }
    }
}
