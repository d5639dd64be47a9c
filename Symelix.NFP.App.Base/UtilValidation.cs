/*
 * Checks Brazilian CNPJ and CPF numbers by recomputing their two mod-11 check digits, formats
 * digit strings with punctuation masks, and replaces accented letters. Validators first trim and
 * remove dots, hyphens and slashes; formatters return unparsable input unchanged.
 */
using System;
using System.Text.RegularExpressions;

namespace Symelix.NFP.App.Base
{
    public static class UtilValidation
    {
        /// <summary>
        /// Builds the expected check digits from the first 12 digits and returns true only if the
        /// cleaned 14-character string ends with them.
        /// </summary>
        public static bool ValidateCNPJ(string cnpj)
        {
            // Weights for the first check digit over 12 digits, and for the second over 13.
            int[] multiplicador1 = new int[12] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            int[] multiplicador2 = new int[13] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };

            if (string.IsNullOrEmpty(cnpj))
                return false;

            cnpj = cnpj.Trim();
            cnpj = cnpj.Replace(".", "").Replace("-", "").Replace("/", "");

            if (cnpj.Length != 14)
                return false;

            string tempCnpj = cnpj.Substring(0, 12);
            int soma = 0;

            for (int i = 0; i < 12; i++)
            {
                int algarismo = 0;
                // A non-digit character fails the check.
                if (!int.TryParse(tempCnpj[i].ToString(), out algarismo))
                    return false;
                soma += algarismo * multiplicador1[i];
            }

            // A remainder under 2 gives digit 0, otherwise 11 minus the remainder, so the digit is
            // always 0 to 9; for example a sum of 102 leaves 3 and gives 8.
            int resto = soma % 11;
            if (resto < 2)
                resto = 0;
            else
                resto = 11 - resto;

            string digito = resto.ToString();
            tempCnpj += digito;
            soma = 0;

            // The appended digit is one character and the first loop already rejected non-digits,
            // so every position parses here.
            for (int i = 0; i < 13; i++)
            {
                int algarismo = 0;
                if (int.TryParse(tempCnpj[i].ToString(), out algarismo))
                    soma += algarismo * multiplicador2[i];
            }

            // Continuing the example, a second sum of 120 leaves 10, giving 1, so the string must
            // end in "81".
            resto = soma % 11;
            if (resto < 2)
                resto = 0;
            else
                resto = 11 - resto;

            digito = digito + resto.ToString();

            return cnpj.EndsWith(digito);
        }

        /// <summary>
        /// Requires exactly 11 digits after cleanup and rejects 00000000000, then checks the tenth
        /// and eleventh digits against mod-11 digits computed with descending weights.
        /// </summary>
        public static bool ValidateCPF(string cpf)
        {
            if (string.IsNullOrEmpty(cpf))
                return false;

            cpf = cpf.Trim();
            cpf = cpf.Replace(".", "").Replace("-", "").Replace("/", "");
            Regex expression = new Regex(@"^\d{11}$", RegexOptions.Singleline);
            if (!expression.IsMatch(cpf))
                return false;

            if (cpf.Equals("00000000000"))
                return false;

            int soma1 = 0;
            int resultado1 = 0;

            soma1 = (int.Parse(cpf.Substring(0, 1)) * 10) + (int.Parse(cpf.Substring(1, 1)) * 9) +
                     (int.Parse(cpf.Substring(2, 1)) * 8) + (int.Parse(cpf.Substring(3, 1)) * 7) +
                     (int.Parse(cpf.Substring(4, 1)) * 6) + (int.Parse(cpf.Substring(5, 1)) * 5) +
                     (int.Parse(cpf.Substring(6, 1)) * 4) + (int.Parse(cpf.Substring(7, 1)) * 3) +
                     (int.Parse(cpf.Substring(8, 1)) * 2);
            resultado1 = soma1 % 11;

            // Same rule as for CNPJ: a sum of 295 leaves 9, so the tenth digit must be 2.
            if (resultado1 < 2)
                resultado1 = 0;
            else
                resultado1 = 11 - resultado1;

            if (int.Parse(cpf.Substring(9, 1)) != resultado1)
                return false;

            int soma2 = 0;
            int resultado2 = 0;
            // The second sum covers digits 1 to 10, including the first check digit, weighted 11
            // down to 2.
            soma2 = (int.Parse(cpf.Substring(0, 1)) * 11) + (int.Parse(cpf.Substring(1, 1)) * 10) +
                     (int.Parse(cpf.Substring(2, 1)) * 9) + (int.Parse(cpf.Substring(3, 1)) * 8) +
                     (int.Parse(cpf.Substring(4, 1)) * 7) + (int.Parse(cpf.Substring(5, 1)) * 6) +
                     (int.Parse(cpf.Substring(6, 1)) * 5) + (int.Parse(cpf.Substring(7, 1)) * 4) +
                     (int.Parse(cpf.Substring(8, 1)) * 3) + (int.Parse(cpf.Substring(9, 1)) * 2);
            resultado2 = soma2 % 11;

            // For example a sum of 347 leaves 6, so the last digit must be 5.
            if (resultado2 < 2)
                resultado2 = 0;
            else
                resultado2 = 11 - resultado2;

            if (int.Parse(cpf.Substring(10, 1)) != resultado2)
                return false;

            return true;
        }

        /// <summary>
        /// Parses to an unsigned integer and applies a mask with escaped separators, so
        /// 12345678000195 becomes 12.345.678/0001-95 and zero placeholders restore leading zeros
        /// lost in parsing; an already masked value fails to parse and comes back as is.
        /// </summary>
        public static string FormatCNPJ(this string cnpj)
        {
            try
            {
                UInt64 mycnpj = Convert.ToUInt64(cnpj);
                return mycnpj.ToString(@"00\.000\.000\/0000\-00");
            }
            catch
            {
                return cnpj;
            }
        }

        /// <summary>
        /// Same approach with an 11-digit mask, e.g. 12345678901 becomes 123.456.789-01.
        /// </summary>
        public static string FormatCPF(string cpf)
        {
            try
            {
                UInt64 mycpf = Convert.ToUInt64(cpf);
                return mycpf.ToString(@"000\.000\.000\-00");
            }
            catch
            {
                return cpf;
            }
        }

        /// <summary>
        /// Replaces each listed accented letter with its plain lowercase form; IgnoreCase also
        /// matches uppercase variants, which become lowercase too, so "Ângulo" turns into "angulo".
        /// </summary>
        public static string RemoveAccents(this string src)
        {
            Regex a = new Regex("[àáãâä]", RegexOptions.IgnoreCase);
            Regex e = new Regex("[éèêë]", RegexOptions.IgnoreCase);
            Regex i = new Regex("[íìîï]", RegexOptions.IgnoreCase);
            Regex o = new Regex("[óòôõö]", RegexOptions.IgnoreCase);
            Regex u = new Regex("[úùûü]", RegexOptions.IgnoreCase);

            Regex c = new Regex("[ç]", RegexOptions.IgnoreCase);
            Regex n = new Regex("[ñ]", RegexOptions.IgnoreCase);
            Regex y = new Regex("[ÿý]", RegexOptions.IgnoreCase);

            src = a.Replace(src, "a");
            src = e.Replace(src, "e");
            src = i.Replace(src, "i");
            src = o.Replace(src, "o");
            src = u.Replace(src, "u");

            src = c.Replace(src, "c");
            src = n.Replace(src, "n");
            src = y.Replace(src, "y");

            return src;
        }

    }
}
