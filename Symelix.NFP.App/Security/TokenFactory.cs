/*
 * Makes a Base64 token for a user identifier, and checks a token by regenerating it and comparing
 * the two exactly. The identifier is normalized and reversed, then appended to the key GUID's text
 * and Rijndael-encrypted. Key and IV are derived from a seed made of the shifted UTC day and month
 * plus two identifier characters, salted with the GUID bytes. Because of this, a token only
 * validates on the same shifted day it was made.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Symelix.NFP.App.Security
{
    public class TokenFactory
    {
        private readonly Guid _constantInternalKey = new Guid("00000000-0000-0000-0000-000000000000");
        /// <summary>
        /// Hours added to UTC before the date is read; for example, 23:00 UTC on 31 January with
        /// OffSet 2 gives seed date "0102".
        /// </summary>
        public int OffSet { get; set; }

        public bool IsTokenValid(string userIdentificator, string token)
        {
            // A blank identifier makes GetToken throw, so this throws instead of returning false.
            return String.Compare(GetToken(userIdentificator), token, StringComparison.Ordinal) == 0;
        }
        public string GetToken(string userIdentificator)
        {
            userIdentificator = FormatUserIdentificator(userIdentificator);
            var internalIdentificator = BuildInternalKey(userIdentificator);
            var content = Encrypt(internalIdentificator, userIdentificator);
            return Convert.ToBase64String(content);
        }
        private byte[] Encrypt(string internalIdentificator, string userIdentificator)
        {
            var seed = BuildEncryptionSeed(userIdentificator); 
            var salt_code = _constantInternalKey.ToByteArray(); 
            var content = new UTF8Encoding().GetBytes(internalIdentificator);
            return Encrypt(content, seed, salt_code);
        }

        private byte[] Encrypt(byte[] content, string seed, byte[] salt)
        {
            using (var algo = Rijndael.Create())
            {
                var pwGen = new Rfc2898DeriveBytes(seed, salt);
                // Successive GetBytes calls on one instance return consecutive bytes, so the key
                // is bytes 0 to 31 and the IV bytes 32 to 47.
                byte[] key = pwGen.GetBytes(32);
                byte[] iv = pwGen.GetBytes(16);
                algo.Key = key;
                algo.IV = iv;
                using (MemoryStream ms = new MemoryStream())
                {
                    using (var cs = new CryptoStream(ms, algo.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(content, 0, content.Length);
                        // Closing flushes the final padded block, so ToArray returns the complete
                        // ciphertext.
                        cs.Close();
                        return ms.ToArray();
                    }
                }
            }
        }
        private string BuildEncryptionSeed(string userIdentificator)
        {
            var now = DateTime.UtcNow;
            now = now.AddHours(OffSet);
            // Padding guarantees at least 11 characters, so indices 9 and 10 exist;
            // "123.456.789-09" on 5 March gives "050309".
            return now.ToString("ddMM") + userIdentificator.Substring(9, 2);
        }

        private string FormatUserIdentificator(string userIdentificator)
        {
            if (String.IsNullOrWhiteSpace(userIdentificator))
            {
                throw new ArgumentNullException("userIdentificator");
            }
            // "1.234-5" becomes "00000012345".
            return userIdentificator.Replace(".", "").Replace("-", "").PadLeft(11, '0');
        }

        private string BuildInternalKey(string userIdentificator)
        {
            var reversedConstantUserIdentificator = ReverseConstantUserIdentificator(userIdentificator);
            return String.Format("{0}{1}", _constantInternalKey, reversedConstantUserIdentificator);
        }
        
        private string ReverseConstantUserIdentificator(string userIdentificator)
        {
            return new string(userIdentificator.ToCharArray().Reverse().ToArray());
        }
    }
}
