/*
 * Checks the access-key, CPF and CNPJ helpers against fixed sample values. Two 44-digit keys, one
 * per document type, drive both the check-digit tests and the field-extraction tests. The CPF and
 * CNPJ cases cover valid, wrong-digit, malformed and formatting inputs.
 */
using Symelix.NFP.App.Base;
using Xunit;

namespace NFP.Tests
{
    public class ValidationTests
    {
        const string NfceKey = "35171211222333000181650010000123451123456788";
        const string SatKey = "35171211222333000181599000040190001230004560";

        [Fact]
        public void AccessKeyCheckDigit()
        {
            Assert.True(DocumentoEletronicoUtil.CalculaDigito(NfceKey));
            Assert.True(DocumentoEletronicoUtil.CalculaDigito(SatKey));
            // Changing only the final digit must fail, and a 43-digit key without its check digit
            // must fail too.
            Assert.False(DocumentoEletronicoUtil.CalculaDigito(NfceKey.Substring(0, 43) + "7"));
            Assert.False(DocumentoEletronicoUtil.CalculaDigito(NfceKey.Substring(0, 43)));
            // The digit computed from the first 43 characters is 8, the key's last character.
            Assert.Equal(8, DocumentoEletronicoUtil.RetornaDigito(NfceKey.Substring(0, 43)));
        }

        [Fact]
        public void AccessKeyFields()
        {
            Assert.Equal(DocumentoEletronicoUtil.TipoDocumentoEletronicoEnum.NFC_e, DocumentoEletronicoUtil.TipoDocumentoEletronico(NfceKey));
            Assert.Equal(DocumentoEletronicoUtil.TipoDocumentoEletronicoEnum.CF_e_SAT, DocumentoEletronicoUtil.TipoDocumentoEletronico(SatKey));
            Assert.Equal("11222333000181", DocumentoEletronicoUtil.CnpjEmissor(NfceKey));
            Assert.Equal("1712", DocumentoEletronicoUtil.MesAnoEmissao(NfceKey));
            Assert.Equal("000012345", NFeNFCeUtil.NumeroDocumento(NfceKey));
            Assert.Equal("001", NFeNFCeUtil.NumeroSerie(NfceKey));
            Assert.Equal("000123", CFeSATUtil.NumeroDocumento(SatKey));
            // A key that is too short yields an empty string.
            Assert.Equal(string.Empty, CFeSATUtil.NumeroDocumento("123"));
        }

        [Fact]
        public void CpfAndCnpj()
        {
            Assert.True(UtilValidation.ValidateCPF("529.982.247-25"));
            Assert.False(UtilValidation.ValidateCPF("529.982.247-26"));
            // All zeros would satisfy the mod-11 check digits, yet the value must be rejected.
            Assert.False(UtilValidation.ValidateCPF("00000000000"));
            Assert.True(UtilValidation.ValidateCNPJ("11.222.333/0001-81"));
            Assert.False(UtilValidation.ValidateCNPJ("11222333000182"));
            Assert.False(UtilValidation.ValidateCNPJ("11.222.333/00A1-81"));     // a letter where a 0 stands
            // Short input is left-padded with zeros to 14 digits before masking.
            Assert.Equal("00.000.000/0001-91", "191".FormatCNPJ());
            Assert.Equal("529.982.247-25", UtilValidation.FormatCPF("52998224725"));
            // Input that cannot be formatted comes back unchanged.
            Assert.Equal("abc", UtilValidation.FormatCPF("abc"));
        }
    }
}
