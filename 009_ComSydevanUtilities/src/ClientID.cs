/*
 * Identifies a client by a login paired with a machine ID, and turns that pair into a Base64 text
 * called the chunk and back. ToChunk builds the chunk, the Chunk property caches it on first read,
 * and FromChunk parses it. Both run WriteChunkString or ReadChunkString once per string, always
 * login first and machine ID second. GetMachineID hashes machine and OS facts into a 32-digit hex
 * string, and IsMachineID checks the shape of such a string. The XML methods carry the pair as
 * chunk text, and _stod and _dtos mix a string with the machine ID bytes.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Management;

namespace Com.Sydevan.Utilities
{
    /// <summary>
    /// Equality and hashing use only login and machine ID, so two instances built different ways
    /// (from a chunk or from the pair) are equal when both strings match.
    /// </summary>
    public sealed class ClientID : IXmlSerializable, IEquatable<ClientID>
    {

        private string login;
        private string machineid;
        /// <summary>
        /// Cached Base64 form; it stays null until Chunk is first read or FromChunk stores its
        /// input.
        /// </summary>
        private string chunk;

        public enum MachineIDError
        {
            NoError,
            NullString,
            InvalidLength,
            InvalidCharacters,
            CannotParse
        }

        public ClientID()
        {
        }

        /// <summary>
        /// Both public paths pass a single string, so the flag decides whether the text is a chunk
        /// to decode or a login to pair with this computer's machine ID.
        /// </summary>
        private ClientID(string chunkorlogin, bool ischunk)
        {
            if (ischunk)
            {
                FromChunk(chunkorlogin);
                return;
            }
            login = chunkorlogin;
            machineid = GetMachineID();
        }

        /// <summary>
        /// Pairs the login with GetMachineID() computed on the running machine with no flags.
        /// </summary>
        public ClientID(string login) : this(login, false)
        {
        }

        public ClientID(string login, string machineid)
        {
            this.login = login;
            this.machineid = machineid;
        }

        public string Login
        {
            get
            {
                return login;
            }
        }

        public string MachineID
        {
            get
            {
                return machineid;
            }
        }

        public string Chunk
        {
            get
            {
                if (chunk == null)
                {
                    // Computed once; the fields change only in constructors and in ReadXml, where
                    // FromChunk also refreshes this cache, so the cached text stays in step.
                    chunk = ToChunk();
                }
                return chunk;
            }
        }

        private void FromChunk(string chunk)
        {
            try
            {
                // Checked up front so malformed text fails with an ArgumentException that names
                // the expected format.
                if (!IsBase64String(chunk))
                {
                    throw new ArgumentException("Chunk must be a Base64 string");
                }
                byte[] bytes = Convert.FromBase64String(chunk);
                Stream bitstream = new MemoryStream(bytes);
                BinaryReader binarystream = new BinaryReader(bitstream);
                // The order must match ToChunk: the login record comes first, then the machine ID.
                login = ReadChunkString(binarystream);
                machineid = ReadChunkString(binarystream);
                bitstream.Close();
                // Keeps the caller's text so Chunk returns it as given instead of re-encoding it.
                this.chunk = chunk;
            }
            catch(Exception e)
            {
                throw e;
            }
        }

        private string ToChunk()
        {
            Stream bitstream = new MemoryStream();
            BinaryWriter binarystream = new BinaryWriter(bitstream);
            WriteChunkString(binarystream, login);
            WriteChunkString(binarystream, machineid);
            binarystream.Flush();
            // Rewinds before reading back the written bytes; without it Read would start at the
            // end and copy nothing.
            bitstream.Seek(0, SeekOrigin.Begin);
            byte[] bytes = new byte[bitstream.Length];
            bitstream.Read(bytes, 0, (int)bitstream.Length);
            string encoded = Convert.ToBase64String(bytes);
            bitstream.Close();
            return encoded;
        }

        // Writes a single string in the binary serialization stream layout
        // (header record, string record, end record).
        private static void WriteChunkString(BinaryWriter writer, string value)
        {
            // Each call writes 24 bytes of framing plus the length-prefixed UTF-8 string. For "ab"
            // that is 17 header bytes, 5 for the record tag and its id 1, 1 length byte, 2 text
            // bytes and 1 end byte, 26 in all.
            writer.Write((byte)0);
            writer.Write(1);
            writer.Write(-1);
            writer.Write(1);
            writer.Write(0);
            writer.Write((byte)6);
            writer.Write(1);
            writer.Write(value);
            writer.Write((byte)11);
        }

        // Reads a single string written in the binary serialization stream layout,
        // accepting nothing but a string record.
        private static string ReadChunkString(BinaryReader reader)
        {
            if (reader.ReadByte() != 0)
            {
                throw new SerializationException("Invalid chunk header");
            }
            // The two header ints after the tag are read but not checked; only the next pair must
            // be 1 and 0.
            reader.ReadInt32();
            reader.ReadInt32();
            if (reader.ReadInt32() != 1 || reader.ReadInt32() != 0)
            {
                throw new SerializationException("Invalid chunk version");
            }
            if (reader.ReadByte() != 6)
            {
                throw new SerializationException("Chunk does not contain a string");
            }
            // Skips the record id; ReadString then takes the length prefix written by
            // BinaryWriter, followed by the UTF-8 text.
            reader.ReadInt32();
            string value = reader.ReadString();
            if (reader.ReadByte() != 11)
            {
                throw new SerializationException("Invalid chunk end");
            }
            return value;
        }

        public static string GetMachineID(MachineIdFlags flags = MachineIdFlags.None)
        {
            // Four 32-bit slots each become eight hex digits, giving the 32 characters IsMachineID
            // requires.
            int[] code = new int[4];
            code[0] = Environment.MachineName.GetHashCode();
            OperatingSystem os = Environment.OSVersion;
            code[1] = os.Platform.GetHashCode();
            code[2] = os.VersionString.GetHashCode();
            // When NoServicePack is set, slot 3 stays zero here, though the MAC hash below may
            // still be XORed into it.
            if ((flags & MachineIdFlags.NoServicePack) == 0)
            {
                code[3] = os.ServicePack.GetHashCode();
            }

            // Hardware values are XORed into slots that already hold OS hashes, so each slot mixes
            // two sources.
            code[1] ^= MachineInfo.GetVolumeSerial("C").GetHashCode();
            if ((flags & MachineIdFlags.NoMAC) == 0)
            {
                code[3] ^= MachineInfo.GetMACAddress().GetHashCode();
            }
            code[0] ^= MachineInfo.GetCPUId().GetHashCode();

            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < 4; i++)
            {
                // X8 prints the int's two's-complement bits in uppercase: -1 becomes FFFFFFFF and
                // 255 becomes 000000FF, which fits the uppercase-only character set checked in
                // IsMachineID.
                builder.Append(code[i].ToString("X8"));
            }
            return builder.ToString();
        }

        public static bool IsMachineID(string s, out MachineIDError err)
        {
            // Checks run from cheapest to costliest, and err reports the first one that fails.
            if (string.IsNullOrEmpty(s))
            {
                err = MachineIDError.NullString;
                return false;
            }
            if (s.Length != 32)
            {
                err = MachineIDError.InvalidLength;
                return false;
            }
            bool ok = true;
            foreach (char c in s)
            {
                // Lowercase hex digits fail here, so only uppercase text like GetMachineID's
                // output passes.
                ok &= "ABCDEF0123456789".IndexOf(c) >= 0;
            }

            if (!ok)
            {
                err = MachineIDError.InvalidCharacters;
                return false;
            }

            uint[] code = new uint[4];
            bool ok2 = true;
            ok2 &= uint.TryParse(s.Substring(0, 4), System.Globalization.NumberStyles.HexNumber,
                                  System.Globalization.CultureInfo.InvariantCulture, out code[0]);
            ok2 &= uint.TryParse(s.Substring(4, 4), System.Globalization.NumberStyles.HexNumber,
                                  System.Globalization.CultureInfo.InvariantCulture, out code[1]);
            ok2 &= uint.TryParse(s.Substring(8, 4), System.Globalization.NumberStyles.HexNumber,
                                  System.Globalization.CultureInfo.InvariantCulture, out code[2]);
            ok2 &= uint.TryParse(s.Substring(12, 4), System.Globalization.NumberStyles.HexNumber,
                                  System.Globalization.CultureInfo.InvariantCulture, out code[3]);
            err = ok2 ? MachineIDError.NoError : MachineIDError.CannotParse;
            return ok2;
        }

        public static bool IsBase64String(string s)
        {
            s = s.Trim();
            // The trimmed text must have a length that is a multiple of four and use only the
            // Base64 alphabet, with any '=' padding at the end; "QQ==" passes, while "QQ=" fails
            // on length.
            return (s.Length % 4 == 0) && Regex.IsMatch(s, @"^[a-zA-Z0-9\+/]*={0,3}$", RegexOptions.None);
        }

        public static ClientID DecodeFromChunk(string chunk)
        {
            // Throws if the text is not Base64 or if any record framing is off.
            return new ClientID(chunk, true);
        }

        public XmlSchema GetSchema()
        {
            return (null);
        }

        public void ReadXml(XmlReader reader)
        {
            // Expects the same element that WriteXml writes, with the chunk as its text.
            reader.ReadStartElement("ClientID");
            string chunk = reader.ReadString();
            reader.ReadEndElement();
            FromChunk(chunk);
        }
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("ClientID");
            writer.WriteString(Chunk);
            writer.WriteEndElement();
        }

        public bool Equals(ClientID other)
        {
            if (other == null)
                return false;
            return (other.login == login) && (other.machineid == machineid);
        }

        public override int GetHashCode()
        {
            // XOR of both hashes, matching Equals, which compares the same two fields.
            return login.GetHashCode() ^ machineid.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (obj is ClientID == false) return false;
            ClientID other = obj as ClientID;
            return Equals(other);
        }

        public override string ToString()
        {
            // For login "user" and machine ID M this yields CLID{user;M}.
            StringBuilder builder = new StringBuilder("CLID{");
            builder.Append(login);
            builder.Append(";");
            builder.Append(machineid);
            builder.Append("}");
            return builder.ToString();
        }

        public string _stod(string s)
        {
            // Each UTF-16 byte is XORed with the machine ID's UTF-16 byte at the same position
            // modulo that ID's byte length, then the result is Base64-encoded; _dtos undoes this
            // because XOR with the same byte twice restores the input.
            byte[] sbytes = Encoding.Unicode.GetBytes(s);
            byte[] mbytes = Encoding.Unicode.GetBytes(this.MachineID);
            for (int i = 0; i < sbytes.Length; i++)
            {
                sbytes[i] ^= mbytes[i % mbytes.Length];
            }
            return (Convert.ToBase64String(sbytes));
        }

        public string _dtos(string d)
        {
            // Needs the same machine ID as the instance that encoded the text, or the bytes come
            // back as different text.
            byte[] dbytes = Convert.FromBase64String(d);
            byte[] mbytes = Encoding.Unicode.GetBytes(this.MachineID);
            for (int i = 0; i < dbytes.Length; i++)
            {
                dbytes[i] ^= mbytes[i % mbytes.Length];
            }
            return (Encoding.Unicode.GetString(dbytes));
        }
    }
}
