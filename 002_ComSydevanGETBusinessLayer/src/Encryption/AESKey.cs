/*
 * Holds a password, a salt, a hash algorithm choice and a key size, and stores them in or loads
 * them from a file. SaveAs binary-serializes the four values in a fixed order, XORs every
 * serialized byte with one random mask and writes the mask plus 32 as a leading byte. The file
 * constructor undoes those steps and reads the values back in the same order, so both methods must
 * change together. GetObjectData and the private constructor are a separate keyed form, used when
 * the object itself is serialized.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Com.Sydevan.GET.Exceptions;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Com.Sydevan.GET.BusinessLayer.Encryption
{
    [Serializable]
    public sealed class AESKey : ISerializable
    {
        string pwd;
        string salt;

        HashAlgorithmEnum hash;
        KeySizeEnum size;


        /// <summary>
        /// Loads a file written by SaveAs. An empty file throws IndexOutOfRangeException at buf[0],
        /// before any deserialization happens.
        /// </summary>
        public AESKey(string fileName)
        {
            Stream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            byte[] buf = new byte[fs.Length];
            fs.Read(buf, 0, (int)fs.Length);
            fs.Close();

            // The leading byte is the mask plus 32. For a mask of 50 the file starts with 82, and
            // 82 - 32 gives back 50.
            byte mod = buf[0];
            mod -= 32;

            // The loop starts at 1 so the header byte is not unmasked along with the payload.
            for (int i = 1; i < buf.Length; i++)
            {
                buf[i] ^= mod;
            }

            // The stream skips the header byte, so deserialization starts at the first payload
            // byte.
            var ms = new MemoryStream(buf, 1, buf.Length - 1);

            BinaryFormatter bf = new BinaryFormatter();
            // The binder only lets string and the two enum types through. Any other type name in
            // the stream throws SerializationException, which the catch below wraps.
            bf.Binder = new KeyBinder();
            try
            {

                // These reads must follow the same order as the Serialize calls in SaveAs.
                pwd = (string)bf.Deserialize(ms);

                salt = (string)bf.Deserialize(ms);

                hash = (HashAlgorithmEnum)bf.Deserialize(ms);

                size = (KeySizeEnum)bf.Deserialize(ms);
            }
            catch (SerializationException e)
            {
                // Only SerializationException is wrapped. File errors and bad casts reach the
                // caller unchanged.
                throw new BusinessLayerException("Failed to read key", e);
            }
            finally
            {
                ms.Close();
            }
        }

        public AESKey(string pwd, string salt, HashAlgorithmEnum hash, KeySizeEnum size)
        {
            this.pwd = pwd;
            this.salt = salt;
            this.hash = hash;
            this.size = size;
        }

        public void SaveAs(string fileName)
        {
            var ms = new MemoryStream();

            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(ms, pwd);
            bf.Serialize(ms, salt);
            bf.Serialize(ms, hash);
            bf.Serialize(ms, size);

            byte[] buf = new byte[ms.Length];

            byte mod;
            using (var rng = new RNGCryptoServiceProvider())
            {
                byte[] rnd = new byte[1];
                rng.GetBytes(rnd);
                // The remainder keeps the mask in 0..199, so the mask plus 32 is at most 231 and
                // fits in a byte. A random byte of 250 gives a mask of 50.
                mod = (byte)(rnd[0] % 200);
            }

            // Serialize leaves the position at the end, so it must be rewound before the bytes are
            // copied out.
            ms.Seek(0, SeekOrigin.Begin);
            ms.Read(buf, 0, (int)ms.Length);

            ms.Close();


            for (int i = 0; i < buf.Length; i++)
            {
                buf[i] ^= mod;
            }

            Stream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);

            mod += 32; // place unique value

            fs.WriteByte(mod);
            fs.Write(buf, 0, buf.Length);
            fs.Close();
        }

        public string Password
        {
            get { return pwd; }
        }

        public string Salt
        {
            get { return salt; }
        }

        public HashAlgorithmEnum HashAlgorithm
        {
            get { return hash; }
        }


        public KeySizeEnum KeySize
        {
            get { return size; }
        }

        /// <summary>
        /// The key names must match the ones the private constructor reads.
        /// </summary>
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("+", pwd);
            info.AddValue("\\", salt);
            info.AddValue("?", (int)hash);
            info.AddValue("@#", (int)size);
        }


        /// <summary>
        /// The formatter calls this constructor when it rebuilds an AESKey from the data
        /// GetObjectData stored.
        /// </summary>
        private AESKey(SerializationInfo info, StreamingContext context)
        {
            pwd = info.GetString("+");
            salt = info.GetString("\\");
            hash = (HashAlgorithmEnum)info.GetInt32("?");
            size = (KeySizeEnum)info.GetInt32("@#");
        }

        /// <summary>
        /// Maps each type name in a key file to a type, and rejects every type the file constructor
        /// does not expect.
        /// </summary>
        private sealed class KeyBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(string).FullName) return typeof(string);
                if (typeName == typeof(HashAlgorithmEnum).FullName) return typeof(HashAlgorithmEnum);
                if (typeName == typeof(KeySizeEnum).FullName) return typeof(KeySizeEnum);
                throw new SerializationException("Unexpected type in key file");
            }
        }
    }
}
