/*
 * Encrypts and decrypts strings with a password. The password and the iv bytes go to
 * Rfc2898DeriveBytes, which yields a 32-byte Rijndael key and a 16-byte IV; a CryptoStream then
 * writes the result into memory. Plain text is UTF-16 and cipher text is Base64, so Decrypt
 * reverses Encrypt only with the same password string and iv bytes. The private byte overloads
 * return null when the crypto operation throws.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Helper
{
    public static class EncryptionHelper
    {
        public static string Decrypt(string cipherText, string key, byte[] iv)
        {
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            // The iv argument serves as the PBKDF2 salt, and Rfc2898DeriveBytes rejects a salt
            // shorter than 8 bytes. Key and IV come from one derived stream: the first 32 bytes,
            // then the next 16. Swapping the two GetBytes calls on either side breaks
            // round-tripping.
            Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(key, iv);
            byte[] decryptedData = Decrypt(cipherBytes, pdb.GetBytes(32), pdb.GetBytes(16));
            // When the inner Decrypt returns null, as with a wrong password, GetString throws
            // ArgumentNullException.
            return System.Text.Encoding.Unicode.GetString(decryptedData);
        }

        private static byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = null;
            try
            {
                RijndaelManaged alg = new RijndaelManaged();
                alg.Key = Key;
                alg.IV = IV;
                cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write);
                cs.Write(cipherData, 0, cipherData.Length);
                // FlushFinalBlock processes the last block and its padding. With a wrong key the
                // padding check usually throws here, which the catch turns into null.
                cs.FlushFinalBlock();
                return ms.ToArray();
            }
            catch
            {
                return null;
            }
            finally
            {
                cs.Close();
            }
        }

        public static string Encrypt(string clearText, string key, byte[] iv)
        {
            byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);
            Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(key, iv);
            // If the inner Encrypt returns null, ToBase64String throws ArgumentNullException.
            return Convert.ToBase64String(Encrypt(clearBytes, pdb.GetBytes(32), pdb.GetBytes(16)));
        }

        private static byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = null;
            try
            {
                // Rijndael.Create and RijndaelManaged both default to a 128-bit block, so text
                // from this method decrypts with the RijndaelManaged path.
                Rijndael alg = Rijndael.Create();
                alg.Key = Key;
                alg.IV = IV;
                cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);
                cs.Write(clearData, 0, clearData.Length);
                cs.FlushFinalBlock();
                return ms.ToArray();
            }
            catch
            {
                return null;
            }
            finally
            {
                cs.Close();
            }
        }
    }
}
