using System;

namespace Symelix.NFP.App.Base {
  /// <summary>
  /// CF-e-SAT
  /// </summary>
  public class CFeSATUtil : DocumentoEletronicoUtil {

    /// <summary>
    /// Número do documento
    /// </summary>
    public static string NumeroDocumento(string ChaveAcesso) {

      if (ChaveAcesso == null || ChaveAcesso.Length < 44) {
        return string.Empty;
      }

      // Positions 31 to 36 of the key hold the six-digit document number; keys shorter than 44
      // characters yield empty.
      return ChaveAcesso.Trim().Substring(31, 6);
    }

  }

}
