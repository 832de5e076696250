using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace WebProcessor
{
    /// <summary>
    /// Round-trips text through DES and Base64. Encrypt and Decrypt must derive the key the same
    /// way and use the same IV, or decryption fails.
    /// </summary>
    public class CryptService
    {
        public static string Encrypt(string strText, string strEncrKey)
        {
            byte[] byKey = { };
            byte[] IV = { 0x12, 0x34, 0x56, 0x78, 0x90, 0xab, 0xcd, 0xef }; //We use an initialization vector (iv) to make the algoritm safer. 
            //Notice here that we are not sharing the sharedKey. We are only sharing the source text. The receiver has to know the sharedKey in order to decrypt the source.


            try
            {
                //Here we convert the first 8 caracters of our sharedKey to a array of bytes
                if (strEncrKey.Length < 8)
                    strEncrKey += "ccccccccc";
                // DES needs an 8-byte key. Short keys are padded with 'c' before the cut, e.g.
                // "abc" gives "abcccccc". Non-ASCII characters encode to more than one UTF-8 byte,
                // which changes the key size and ends in the catch.
                byKey = System.Text.Encoding.UTF8.GetBytes(strEncrKey.Substring(0, 8));

                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                byte[] inputByteArray = Encoding.UTF8.GetBytes(strText);
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(byKey, IV), CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                // This writes the padded last block. Reading ms before it would drop the tail of
                // the ciphertext.
                cs.FlushFinalBlock();
                return Convert.ToBase64String(ms.ToArray());

            }
            catch (Exception e)
            {
                // Any exception returns its message text in place of the Base64 result.
                return e.Message;
            }
        }

        /// <summary>
        /// On any failure (invalid Base64, wrong key, bad padding) this returns false with empty
        /// output.
        /// </summary>
        public static bool Decrypt(string strText, string sDecrKey, out string output)
        {
            byte[] byKey = { };
            byte[] IV = { 0x12, 0x34, 0x56, 0x78, 0x90, 0xab, 0xcd, 0xef }; //We use an initialization vector (iv) to make the algoritm safer. 
            //Notice here that we are not sharing the sharedKey. We are only sharing the source text. The receiver has to know the sharedKey in order to decrypt the source.

            byte[] inputByteArray = new byte[strText.Length + 1];

            try
            {
                if (sDecrKey.Length < 8)
                    sDecrKey += "ccccccccc";
                byKey = System.Text.Encoding.UTF8.GetBytes(sDecrKey.Substring(0, 8));
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                inputByteArray = Convert.FromBase64String(strText);

                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(byKey, IV), CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                cs.FlushFinalBlock();

                System.Text.Encoding encoding = System.Text.Encoding.UTF8;
                output = encoding.GetString(ms.ToArray());
                return true;
            }
            catch (Exception)
            {
                output = "";
                return false;
            }
        }
    }
}
