/*
 * Encrypts and decrypts UTF-8 text with DES in CBC mode and passes ciphertext as Base64. The UTF-8
 * bytes of the key string serve as both the key and the IV.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ososoi
{
    public static class Des
    {
        public static String enc(String key, String text)
        {
            using (DES des = create(key))
                return Convert.ToBase64String(des.EncryptCbc(Encoding.UTF8.GetBytes(text), des.Key));
        }

        public static String dec(String key, String text)
        {
            using (DES des = create(key))
                return Encoding.UTF8.GetString(des.DecryptCbc(Convert.FromBase64String(text), des.Key));
        }

        private static DES create(String key)
        {
            DES des = DES.Create();
            // DES accepts only an 8-byte key, so the key string must encode to exactly 8 bytes or
            // this setter throws.
            des.Key = Encoding.UTF8.GetBytes(key);
            return des;
        }
    }
}
