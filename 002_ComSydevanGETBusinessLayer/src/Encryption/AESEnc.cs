/*
 * Encrypts and decrypts strings with Rijndael in CBC mode. Both directions derive the key the same
 * way: the passphrase and the ASCII bytes of the salt go through PasswordDeriveBytes with the
 * configured hash name and iteration count, and the key length in bytes is the key size divided by
 * eight. The ASCII bytes of the fixed initialization vector serve as the IV. Plaintext is UTF-8
 * and ciphertext is Base64, so text from Encrypt decrypts only with an instance built with the
 * same passphrase, salt, hash and key size. The object overloads convert through ToString on the
 * way in and Convert.ChangeType on the way out.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Com.Sydevan.GET.BusinessLayer.Encryption
{

    public sealed class AESEnc
    {

        /// <summary>
        /// Passphrase from which a pseudo-random password will be derived.
        /// The derived password will be used to generate the encryption key.
        /// Passphrase can be any string. In this example we assume that this
        /// passphrase is an ASCII string.
        /// </summary>
        private string passPhrase;

        /// <summary>
        /// Salt value used along with passphrase to generate password.
        /// Salt can be any string. In this example we assume that salt
        /// is an ASCII string.
        /// </summary>
        private string saltValue;


        /// <summary>
        /// Hash algorithm used to generate password.
        /// <para>
        ///    Allowable Values:
        ///    SHA1, SHA256, SHA384, SHA512, MD5
        /// </para>
        /// </summary>
        private HashAlgorithmEnum hashAlgorithm;


        /// <summary>
        /// Number of iterations used to generate password. One or two iterations
        /// should be enough.
        /// </summary>
        private int nIterations;
        
        /// <summary>
        /// Initialization vector (or IV). This value is required to
        /// generate the encryption key.
        /// Initialization vector has to be exactly 16 bytes long.
        /// </summary>
        private string initVector;


        /// <summary>
        /// Size of encryption key in bits.
        /// <para>
        /// Allowable values: 
        ///  Short(128), Medium(192), Long(256)
        /// </para>
        /// </summary>
        private KeySizeEnum keySize;


        /// <summary>
        /// Default Constructor
        /// </summary>
        public AESEnc()
        {
            // Defaults that every constructor starts from through this(); only this constructor
            // sets the iteration count and initialization vector, so all instances share them.
            this.passPhrase = "<PASSPHRASE>";
            this.saltValue = "<SALT>";
            // The enum member's name, produced by ToString, is what PasswordDeriveBytes receives
            // as the hash name.
            this.hashAlgorithm = HashAlgorithmEnum.SHA1;
            this.nIterations = 2;
            this.initVector = "<INIT-VECTOR-16>";
            // The key length in bytes is (int)keySize / 8, so the enum's numeric values must be
            // bit counts; for example, a value of 192 gives a 24-byte key.
            this.keySize = KeySizeEnum.Short;
        }

        /// <summary>
        /// Constructor with specified settings
        /// </summary>
        /// <param name="passPhrase"></param>
        /// <param name="saltValue"></param>
        /// <param name="hashalgorithm"></param>
        /// <param name="keySize"></param>
        public AESEnc(string passPhrase, string saltValue, HashAlgorithmEnum hashalgorithm,
            KeySizeEnum keySize) : this()
        {
            // this() has already run, so the iteration count and initialization vector keep their
            // defaults; the two-argument constructor chains here with MD5 and Medium.
            this.passPhrase = passPhrase;
            this.saltValue = saltValue;
            this.hashAlgorithm = hashalgorithm;
            this.keySize = keySize;
        }

        /// <summary>
        /// Constructor with specified settings passphrase and salt
        /// other secvene setting values are default
        /// </summary>
        /// <param name="passPhrase">Passphrase - can be multiple string</param>
        /// <param name="saltValue">Salt - can be any string </param>
        public AESEnc(string passPhrase, string saltValue) : this(passPhrase, saltValue,
            HashAlgorithmEnum.MD5, KeySizeEnum.Medium)
        {
        }

        
        /// <summary>
        /// Decrypts specified ciphertext using Rijndael symmetric key algorithm.
        /// </summary>		
        /// <param name="encryptedValue">
        /// Base64-formatted ciphertext value.
        /// </param>
        /// <returns>
        /// The function creates Rijndael decryptor
        /// to decrypt the base64-decoded binary data into unencrypted UTF8 string representation.
        /// If there are no data returned, the null will be returned.
        /// </returns>
        public string Decrypt(string encryptedValue)
        {

            // ASCII gives one byte per character, so the vector string must be 16 characters long
            // to match Rijndael's default 128-bit block.
            byte[] initVectorBytes = Encoding.ASCII.GetBytes(this.initVector);
            byte[] saltValueBytes = Encoding.ASCII.GetBytes(this.saltValue);

            // Invalid Base64 makes FromBase64String throw FormatException before any decryption
            // starts.
            byte[] cipherTextBytes = Convert.FromBase64String(encryptedValue);
            
            // First, we must create a password, from which the key will be 
            // derived. This password will be generated from the specified 
            // passphrase and salt value. The password will be created using
            // the specified hash algorithm. Password creation can be done in
            // several iterations.
            PasswordDeriveBytes password = new PasswordDeriveBytes(
                                                            this.passPhrase,
                                                            saltValueBytes,
                                                            ((HashAlgorithmEnum) this.hashAlgorithm).ToString(),
                                                            this.nIterations);
            // Use the password to generate pseudo-random bytes for the encryption
            // key. Specify the size of the key in bytes (instead of bits).
            byte[] keyBytes = password.GetBytes((int)this.keySize / 8);

            // Create uninitialized Rijndael encryption object.
            RijndaelManaged symmetricKey = new RijndaelManaged();
            // It is reasonable to set encryption mode to Cipher Block Chaining
            // (CBC). Use default options for other symmetric key parameters.
            symmetricKey.Mode = CipherMode.CBC;

            // Generate decryptor from the existing key bytes and initialization
            // vector. Key size will be defined based on the number of the key
            // bytes.
            ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);

            // Define memory stream which will be used to hold encrypted data.
            byte[] plainTextBytes = null;
            // Starts at -1 so the check below fails unless Read actually ran.
            int decryptedByteCount = -1;
            using (MemoryStream memoryStream = new MemoryStream(cipherTextBytes))
            {
                
                // Define cryptographic stream (always use Read mode for decryption).
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream,
                                                      decryptor,
                                                      CryptoStreamMode.Read))
                {
                    // Since at this point we don't know what the size of decrypted data
                    // will be, allocate the buffer long enough to hold ciphertext;
                    // plaintext is never longer than ciphertext.
                    plainTextBytes = new byte[cipherTextBytes.Length];
                    // Start decrypting.
                    decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
                }
            }
            // No decrypted bytes gives null rather than an empty string. For example, Encrypt of
            // "" produces one padded block, which decrypts to zero bytes and comes back as null.
            if (plainTextBytes != null && decryptedByteCount > 0)
            {
                // Convert decrypted data into a string.
                string plainText = Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
                // Return decrypted string.
                return plainText;
            }
            return null;
        }

        // Return an object
        public object Decrypt(string encrypted, Type toType)
        {
            // The decrypted text is converted with Convert.ChangeType in the current culture; for
            // example, "42" with typeof(int) gives 42.
            string s = this.Decrypt(encrypted);
            return Convert.ChangeType(s, toType);
        }

        /// <summary>
        /// Encrypts specified value using Rijndael symmetric key algorithm.
        /// </summary>		
        /// <param name="value">Value to be encrypted</param>
        /// <returns>
        /// The function creates Rijndael encryptor
        /// to encrypt the specified UTF8 string value
        /// into a base64-encoded ciphertext 
        /// </returns>
        public string Encrypt(string value)
        {
            byte[] initVectorBytes = Encoding.ASCII.GetBytes(this.initVector);
            byte[] saltValueBytes = Encoding.ASCII.GetBytes(this.saltValue);
            // UTF-8 here matches the UTF-8 decoding in Decrypt.
            byte[] valueBytes = Encoding.UTF8.GetBytes(value);
            

            // First, we must create a password, from which the key will be 
            // derived. This password will be generated from the specified 
            // passphrase and salt value. The password will be created using
            // the specified hash algorithm. Password creation can be done in
            // several iterations.
            PasswordDeriveBytes password = new PasswordDeriveBytes(
                                                            this.passPhrase,
                                                            saltValueBytes,
                                                            ((HashAlgorithmEnum)this.hashAlgorithm).ToString(), 
                                                            this.nIterations);

            // Use the password to generate pseudo-random bytes for the encryption
            // key. Specify the size of the key in bytes (instead of bits).
            byte[] keyBytes = password.GetBytes((int)this.keySize /8);

            // Create uninitialized Rijndael encryption object.
            RijndaelManaged symmetricKey = new RijndaelManaged();

            // It is reasonable to set encryption mode to Cipher Block Chaining
            // (CBC). Use default options for other symmetric key parameters.
            symmetricKey.Mode = CipherMode.CBC;

            // Generate encryptor from the existing key bytes and initialization 
            // vector. Key size will be defined based on the number of the key 
            // bytes.
            ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);

            byte[] cipherTextBytes = null;
            MemoryStream memoryStream = null;

            // Define memory stream which will be used to hold encrypted data.
            using (memoryStream = new MemoryStream())
            {
                // Define cryptographic stream (always use Write mode for encryption).
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream,
                                                          encryptor,
                                                          CryptoStreamMode.Write))
                {

                    // Start encrypting.
                    cryptoStream.Write(valueBytes, 0, valueBytes.Length);
                    // FlushFinalBlock writes the padded last block, and ToArray is taken after it
                    // so the ciphertext is complete.
                    cryptoStream.FlushFinalBlock();

                    // Convert our encrypted data from a memory stream into a byte array.
                    cipherTextBytes = memoryStream.ToArray();
                }
            }
            
            // The Base64 output is the format Decrypt expects as input.
            string cipherText = Convert.ToBase64String(cipherTextBytes);


            // Return encrypted string.
            return cipherText;
        }

        /// <summary>
        /// Encrypts specified object using Rijndael symmetric key algorithm.
        /// </summary>
        /// <param name="value">object to be encrypted</param>
        /// <returns>
        /// The function creates Rijndael encryptor
        /// to encrypt the specified UTF8 string value
        /// into a base64-encoded ciphertext 
        /// </returns>
        public string Encrypt(object value)
        {
            // A null value throws NullReferenceException here. The text is encrypted as a string,
            // and Decrypt(string, Type) converts it back.
            string strValue = value.ToString();
            return Encrypt(strValue);
        }

    }
}
