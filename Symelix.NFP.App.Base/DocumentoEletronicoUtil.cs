/*
 * Reads a 44-character electronic-document access key by fixed character positions and computes or
 * checks its modulo-11 check digit. RetornaDigito derives the digit from the 43-character key
 * body, and CalculaDigito recomputes it over the first 43 characters of a full key and compares it
 * with the last one. The field getters return an empty string or INDEFINIDO for null or short
 * keys, otherwise they trim the key and cut a fixed slice.
 */
using System;

namespace Symelix.NFP.App.Base {
  /// <summary>
  /// Documento eletrônico
  /// </summary>
  public class DocumentoEletronicoUtil {

    /// <summary>
    /// Tipo do documento eletrônico
    /// </summary>
    public enum TipoDocumentoEletronicoEnum {
      /// <summary>
      /// Indefinido
      /// </summary>
      INDEFINIDO = 0,

      /// <summary>
      /// 55 = NF-e
      /// </summary>
      NF_e = 55,

      /// <summary>
      /// 65 = NFC-e
      /// </summary>
      NFC_e = 65,

      /// <summary>
      /// 59 = CF-e-SAT
      /// </summary>
      CF_e_SAT = 59

    }

    /// <summary>
    /// realiza a verificação do digito verificados da chave
    /// </summary>
    public static Nullable<int> RetornaDigito(string ChaveAcesso)
    {
        // Only a 43-character body is accepted; any other length returns null.
        if (ChaveAcesso.Length == 43)
        {
            int iSoma = 0;
            int iResto;
            int iFator;
            // Walks from the rightmost character leftward with weights cycling 2 to 9: the inner
            // loop steps left itself for weights 2 to 8, and after weight 9 the outer loop's
            // decrement moves to the next character.
            for (int iCont = 42; iCont >= 0; iCont--)
            {
                for (iFator = 2; iFator <= 9 && iCont >= 0; iFator++)
                {
                    iSoma += Convert.ToInt32(ChaveAcesso.Substring(iCont, 1)) * iFator;
                    if (iFator < 9 && iCont >= 0)
                        iCont--;
                }
            }
            iResto = iSoma % 11;

            // Remainders 0 and 1 give digit 0; any other remainder r gives 11 − r, so a sum with
            // remainder 3 yields 8.
            if (iResto == 0 || iResto == 1)
                iResto = 0;
            else
                iResto = 11 - iResto;
            return iResto;
        }

        return null;
    }

    /// <summary>
    /// realiza a verificação do digito verificados da chave
    /// </summary>
    public static bool CalculaDigito(string ChaveAcesso)
    {
        if (ChaveAcesso.Length == 44)
        {
            int iSoma = 0;
            int iResto;
            int iFator;
            // Same weighted sum as RetornaDigito, over positions 42 down to 0, which excludes the
            // check digit at position 43.
            for (int iCont = 42; iCont >= 0; iCont--)
            {
                for (iFator = 2; iFator <= 9 && iCont >= 0; iFator++)
                {
                    iSoma += Convert.ToInt32(ChaveAcesso.Substring(iCont, 1)) * iFator;
                    if (iFator < 9 && iCont >= 0)
                        iCont--;
                }
            }

            iResto = iSoma % 11;
            if (iResto == 0 || iResto == 1)
                iResto = 0;
            else
                iResto = 11 - iResto;
            // The check digit is compared as text against the single character at position 43.
            if (iResto.ToString() == ChaveAcesso.Substring(43, 1))
                return true;
            else
                return false;
        }
        else
            return false;
    }

    /// <summary>
    /// CNPJ do emissor
    /// </summary>
    public static string CnpjEmissor(string ChaveAcesso) {

      if (ChaveAcesso == null || ChaveAcesso.Length < 44) {
        return string.Empty;
      }

      // The 14 characters at positions 6 to 19.
      return ChaveAcesso.Trim().Substring(6, 14);
    }

    /// <summary>
    /// UF do emissor
    /// </summary>
    public static string UfEmissor(string ChaveAcesso) {

      if (ChaveAcesso == null || ChaveAcesso.Length < 44) {
        return string.Empty;
      }

      // The first two characters.
      return ChaveAcesso.Trim().Substring(0, 2);
    }

    /// <summary>
    /// Mês e Ano de emissão
    /// </summary>
    public static string MesAnoEmissao(string ChaveAcesso) {

      if (ChaveAcesso == null || ChaveAcesso.Length < 44) {
        return string.Empty;
      }

      // The four characters at positions 2 to 5.
      return ChaveAcesso.Trim().Substring(2, 4);
    }

    /// <summary>
    /// Tipo do documento eletrônico
    /// </summary>
    public static TipoDocumentoEletronicoEnum TipoDocumentoEletronico(string ChaveAcesso) {

      if (ChaveAcesso == null || ChaveAcesso.Length < 44) {
        return TipoDocumentoEletronicoEnum.INDEFINIDO;
      }

      string _valor = ChaveAcesso.Trim().Substring(20, 2);

      int _tipo = 0;

      // A failed parse leaves _tipo at 0, which maps to INDEFINIDO.
      int.TryParse(_valor, out _tipo);

      // The cast does not check the value, so a code such as 57 yields an enum value with no named
      // member.
      return (TipoDocumentoEletronicoEnum)_tipo;
    }

  }

}
