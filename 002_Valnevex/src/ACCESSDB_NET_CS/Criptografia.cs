/*
 * Encrypts text to Base64 and back with DES, using the first eight characters of the caller's key
 * and a fixed IV shared by both directions. A value only decrypts with the same key prefix.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace ACCESSDB_NET_CS
{
    public class Criptografia
    {        
        private static byte[] iv =
        { 12, 34, 56, 78, 90,
      102, 114, 126 };

        public Criptografia()
        {
        }

        public static string Criptografar(string valor, string chaveCriptografia)
        {
            try
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                MemoryStream ms = new MemoryStream();
                CryptoStream cs;
                Byte[] inputByteArray = Encoding.UTF8.GetBytes(valor);

                // Keys shorter than eight characters throw from Substring. Non-ASCII characters
                // produce more than eight bytes, which DES rejects.
                Byte[] chave = Encoding.UTF8.GetBytes(chaveCriptografia.Substring(0, 8));
                
                cs = new CryptoStream(ms, des.CreateEncryptor(chave, iv), CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                // Writes the final padded block; without it the Base64 output would lack its last
                // block.
                cs.FlushFinalBlock();
                return Convert.ToBase64String(ms.ToArray());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static string Descriptografar(string valor, string chaveCriptografia)
        {
            try
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                MemoryStream ms = new MemoryStream();
                CryptoStream cs;
                // Spaces are turned back into '+', because Base64 text passed through URL form
                // decoding arrives with spaces in their place.
                Byte[] inputByteArray = Convert.FromBase64String(valor.Replace(" ", "+"));
                Byte[] chave = Encoding.UTF8.GetBytes(chaveCriptografia.Substring(0, 8));
                
                cs = new CryptoStream(ms, des.CreateDecryptor(chave, iv), CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                // Checks and strips the padding; a wrong key or altered input usually throws
                // CryptographicException here.
                cs.FlushFinalBlock();
                return Encoding.UTF8.GetString(ms.ToArray());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
