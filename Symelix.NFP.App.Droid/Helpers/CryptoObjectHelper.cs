using Android.Hardware.Fingerprints;
using Android.Security.Keystore;
using Java.Security;
using Javax.Crypto;

namespace Symelix.NFP.App.Droid.Helpers
{
    /// <summary>
    /// Builds the CryptoObject that FingerprintManager.Authenticate unlocks: a cipher set to
    /// encrypt with an AES key kept in the AndroidKeyStore, usable only after a fingerprint
    /// (FingerprintCallback encrypts with it on success).
    /// </summary>
    public class CryptoObjectHelper
    {
        const string KeyName = "Symelix.NFP.Fingerprint";
        const string KeyStoreName = "AndroidKeyStore";
        static readonly string Transformation = KeyProperties.KeyAlgorithmAes + "/" + KeyProperties.BlockModeCbc + "/" + KeyProperties.EncryptionPaddingPkcs7;

        /// <summary>
        /// The key is made on first use. Enrolling a new fingerprint invalidates it, so it is then
        /// made again.
        /// </summary>
        public FingerprintManager.CryptoObject BuildCryptoObject()
        {
            var keyStore = KeyStore.GetInstance(KeyStoreName);
            keyStore.Load(null);
            if (!keyStore.IsKeyEntry(KeyName))
                CreateKey();

            var cipher = Cipher.GetInstance(Transformation);
            try
            {
                cipher.Init(CipherMode.EncryptMode, keyStore.GetKey(KeyName, null));
            }
            catch (KeyPermanentlyInvalidatedException)
            {
                keyStore.DeleteEntry(KeyName);
                return BuildCryptoObject();
            }
            return new FingerprintManager.CryptoObject(cipher);
        }

        static void CreateKey()
        {
            var generator = KeyGenerator.GetInstance(KeyProperties.KeyAlgorithmAes, KeyStoreName);
            generator.Init(new KeyGenParameterSpec.Builder(KeyName, KeyStorePurpose.Encrypt | KeyStorePurpose.Decrypt)
                .SetBlockModes(KeyProperties.BlockModeCbc)
                .SetEncryptionPaddings(KeyProperties.EncryptionPaddingPkcs7)
                .SetUserAuthenticationRequired(true)
                .Build());
            generator.GenerateKey();
        }
    }
}
