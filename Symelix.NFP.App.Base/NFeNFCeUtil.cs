/*
 * Extracts the document number and series from a 44-character electronic invoice access key by
 * fixed positions, returning an empty string for null or shorter keys.
 */
using System;


namespace Symelix.NFP.App.Base
{
    public class NFeNFCeUtil : DocumentoEletronicoUtil
    {
        public static string NumeroDocumento(string ChaveAcesso)
        {
            if (ChaveAcesso == null || ChaveAcesso.Length < 44)
            {
                return string.Empty;
            }

            // Nine characters from zero-based index 25, i.e. positions 26 to 34 of the key.
            return ChaveAcesso.Trim().Substring(25, 9);
        }

        public static string NumeroSerie(string ChaveAcesso)
        {
            if (ChaveAcesso == null || ChaveAcesso.Length < 44)
            {
                return string.Empty;
            }

            // Three characters from zero-based index 22, i.e. positions 23 to 25.
            return ChaveAcesso.Trim().Substring(22, 3);
        }
    }
}
