/*
 * Static facade that sends every encrypt and decrypt call to one AESEnc instance, built once in
 * the static constructor. All callers in the process therefore share the same encoder.
 */
using System;
using System.Security.Cryptography;

namespace Com.Sydevan.GET.BusinessLayer.Encryption
{
    public static class CryptEngine
    {
        static AESEnc encoder;

        static CryptEngine()
        {
            encoder = new AESEnc();
        }

        public static string Decrypt(string encryptedValue)
        {
            return encoder.Decrypt(encryptedValue);
        }

        public static object Decrypt(string encrypted, Type toType)
        {
            return encoder.Decrypt(encrypted, toType);
        }

        public static string Encrypt(string value)
        {
            return encoder.Encrypt(value);
        }

        public static string Encrypt(object value)
        {
            return encoder.Encrypt(value);
        }
    }
}
