/*
 * Encrypts and decrypts strings with Triple DES, using as key the MD5 hash of a constant string.
 * Encrypt returns Base64 text and Decrypt expects that Base64 text, so values must round-trip
 * through these two methods. CadastroBase.Encriptar and Decrypt.Decifrar give code outside this
 * internal class access to them.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace Valnevex.Componentes
{
    internal static class CryptorEngine
    {
        /// <summary>
        /// Both methods hash this with MD5 to get the 16-byte Triple DES key, so changing it makes
        /// every earlier ciphertext impossible to decrypt.
        /// </summary>
        private const string key = "CHAVE_CRIPTOGRAFIA_AQUI";

        internal static string Encrypt(string paraCifrar)
        {
            byte[] keyArray;
            byte[] toEncryptArray = Encoding.UTF8.GetBytes(paraCifrar);

            MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
            try
            {
                keyArray = hashmd5.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            finally
            {
                hashmd5.Clear();
            }

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            // ECB with no IV makes the output depend only on the input, so the same text always
            // encrypts to the same Base64 string.
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateEncryptor();

            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            tdes.Clear();
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);

        }

        /// <summary>
        /// Reverses Encrypt. Text that is not valid Base64 throws FormatException, and bytes not
        /// made with the same key usually fail the PKCS7 padding check and throw.
        /// </summary>
        internal static string Decrypt(string TextoCifrado)
        {
            byte[] keyArray;
            byte[] toDecryptArray = Convert.FromBase64String(TextoCifrado);

            MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
            try
            {
                keyArray = hashmd5.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            finally
            {
                hashmd5.Clear();
            }

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);

            tdes.Clear();
            return Encoding.UTF8.GetString(resultArray);
        }
    }

    /// <summary>
    /// Gives subclasses access to decryption, since CryptorEngine is internal.
    /// </summary>
    public abstract class Decrypt
    {
        protected internal static string Decifrar(string pTexto)
        {
            return CryptorEngine.Decrypt(pTexto);
        }
    }
}
