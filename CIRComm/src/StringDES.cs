/*
 * Encrypts and decrypts strings with DES, exchanging the ciphertext as hyphen-separated hex pairs.
 * It can also generate an 8-character ASCII key.
 */
using System;
using System.Text;

using System.Security.Cryptography;


namespace CIRComm
{
    public static class StringDES
    {
        /// <summary>
        /// EncryptString and DecryptString take their key as a parameter and do not read this field
        /// themselves.
        /// </summary>
        public static string Key = "CHANGEME";
        //DES密钥自动生成  
        public static string GenerateKey()
        {
            DESCryptoServiceProvider desCrypto = (DESCryptoServiceProvider)DES.Create();
            byte[] key = desCrypto.Key;
            for (int i = 0; i < key.Length; i++)
            {
                // Clearing the top bit keeps each byte in ASCII range, so ASCII.GetString yields
                // characters that ASCII.GetBytes later turns back into the same bytes.
                key[i] &= 0x7F;
            }
            return ASCIIEncoding.ASCII.GetString(key);
        }  

        //DES加密符串  
        //sInputString待加密的字符串  
        //sKey密钥，且必须为8位  
        //返回已加密的字符串
        public static string EncryptString(string sInputString, string sKey)
        {
            byte[] data = Encoding.Default.GetBytes(sInputString);
            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
            // sKey must give exactly 8 ASCII bytes, since DES needs an 8-byte key and IV. The same
            // string supplies both.
            DES.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
            DES.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
            ICryptoTransform desencrypt = DES.CreateEncryptor();
            byte[] result = desencrypt.TransformFinalBlock(data, 0, data.Length);
            // BitConverter.ToString renders bytes as uppercase hex pairs joined by '-'. For
            // example, {0x1A, 0x2B} becomes "1A-2B".
            return BitConverter.ToString(result);
        }
        //DES解密字符串   
        //sInputString待解密的字符串  
        //sKey密钥，且必须为8位，且与加密时的密钥匹配  
        //返回已解密的字符串
        public static string DecryptString(string sInputString, string sKey)
        {
            // Splitting on '-' and space undoes the BitConverter format, so "1A-2B" becomes the
            // bytes 0x1A and 0x2B.
            string[] sInput = sInputString.Split("- ".ToCharArray());
            byte[] data = new byte[sInput.Length];
            for (int i = 0; i < sInput.Length; i++)
            {
                data[i] = byte.Parse(sInput[i], System.Globalization.NumberStyles.HexNumber);
            }
            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
            DES.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
            DES.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
            ICryptoTransform desencrypt = DES.CreateDecryptor();
            byte[] result = desencrypt.TransformFinalBlock(data, 0, data.Length);
            // Encoding.Default is used on both sides, so a string round-trips only between
            // processes with the same default code page.
            return Encoding.Default.GetString(result);
        }  
    }
}
