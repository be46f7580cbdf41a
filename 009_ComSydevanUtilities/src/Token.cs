/*
 * Holds a binary credential as a byte array plus a creation time, converts it to and from
 * uppercase hex text, and XORs strings with its bytes for Base64 transport. Tokens come from hex
 * strings, raw bytes or RandomizeToken, while the default constructor gives the shared dummy
 * value, which IsDummy recognises only together with the minimum time stamp. The time stamp
 * travels as the semicolon-separated text made by DateTimeToString and read back by
 * StringToDateTime, both in the timestamp constructor and in the XML birth attribute. XML reading
 * accepts the Token element either bare or inside an outer element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;


namespace Com.Sydevan.Utilities
{
    /// <summary>
    /// Token is a primary authentication credential. This class supports basic operations 
    /// to create, store and retrieve tokens, and relevant operations like comparison and reset.
    /// In the current scheme, the size of a durable token will be 8 bytes and the size of a 
    /// transient token will be 16 bytes. However, the parsing and storing methods should work
    /// with larger tokens if necessary.
    /// </summary>
    [Serializable()]
    public class Token : IXmlSerializable, IEquatable<Token>, IEquatable<string>
    {
		/// <summary>
		/// Default construnctor. Makes an empty token.
		/// </summary>
		public Token()
		{
			// MinValue is one half of the dummy marker that IsDummy checks.
			birth = DateTime.MinValue;
			// The shared array is assigned, not copied, so every default token, including Empty,
			// refers to the same _DUMMYTOKEN bytes.
			this.token = _DUMMYTOKEN;
		}

		/// <summary>
		/// Parses a string to a non-dummy token with current time stamp.
		/// </summary>
		public Token(string tokenstr)
		{
			// An empty string leaves token null, which makes Size 0 and ToString null; odd-length
			// or non-hex input throws.
			token = ParseTokenString(tokenstr);
			birth = DateTime.Now;
		}

		/// <summary>
		/// Parses a string to a non-dummy token with given time stamp.
		/// </summary>
		public Token(string tokenstr, string timestamp)
		{
			token = ParseTokenString(tokenstr);
			// The timestamp must be in the seven-field form that DateTimeToString produces, or
			// StringToDateTime throws.
			birth = StringToDateTime(timestamp);
		}

		/// <summary>
		/// Constructs a non-dummy token from raw binary content.
		/// </summary>
		public Token(byte[] content)
		{
			// Copying keeps later changes to the caller's array from altering this token.
			token = new byte[content.Length];
			content.CopyTo(token, 0);
			birth = DateTime.Now;
		}

		/// <summary> The age of the token, or the time elapsed after it was constructed. </summary>
		public int Age
		{
			// Whole minutes since birth, truncated toward zero and measured against local time.
			get { return (int)(DateTime.Now - birth).TotalMinutes; }
		}

		/// <summary> The size of the token in bytes. </summary>
		public int Size
		{
			get
			{
				if (token == null) return 0;

				return token.Length;
			}
		}

		/// <summary> The time stamp (creation time) of the token. </summary>
		public DateTime TimeStamp
		{
			get { return birth; }
		}

		/// <summary> The time stamp of the token stored as a string. </summary>
		public string TimeStampString
		{
			get { return Token.DateTimeToString(birth); }
		}

		/// <summary> Is this token dummy or not. </summary>
		public bool IsDummy
		{
			get
			{
				// Both conditions are required, so a token parsed from the dummy hex gets the
				// current time and is not dummy.
				if (birth != DateTime.MinValue) return false;

				if (token.Length != _DUMMYTOKEN.Length) return false;

				bool rtn = true;
				// Every byte is compared without early exit.
				for (int i = 0; i < token.Length; i++)
					rtn &= (token[i] == _DUMMYTOKEN[i]);

				return rtn;
			}
		}

		/// <summary>
		/// Reads two hex digits per byte, so "0AFF" becomes {0x0A, 0xFF}; HexNumber parsing accepts
		/// either letter case.
		/// </summary>
		private static byte[] ParseTokenString(string s)
		{
			if (s == null) throw new ArgumentNullException("String token cannot be null");

			// Empty input yields null rather than an empty array.
			if (s.Length == 0) return null;

			// An odd length cannot be split into digit pairs.
			if ((s.Length & 0x1) != 0) throw new ArgumentException();

			string substr;
			byte[] rtn = new byte[s.Length >> 1];
			for (int i = 0; i < s.Length; i += 2)
			{
				substr = s.Substring(i, 2);
				rtn[i >> 1] = byte.Parse(substr, System.Globalization.NumberStyles.HexNumber);
			}

			return rtn;
		}

		/// <summary> Stringifies the token. </summary>
		public override String ToString()
		{
			// Null and empty tokens both stringify to null; otherwise each byte becomes two
			// uppercase hex digits, the form ParseTokenString reads back.
			if (token == null) return null;

			if (token.Length == 0) return null;

			System.Text.StringBuilder rtn = new System.Text.StringBuilder();
			for (int i = 0; i < token.Length; i++)
				rtn.Append(token[i].ToString("X2"));

			return rtn.ToString();
		}

		/// <summary> 
		/// Scrambles a string using this token by performing point-wise xor. 
		/// Resulting raw bytes are encoded into BASE64 string format for easy transportation.
		/// In case of transient tokens and persistently stored strings, this method will be
		/// used each time to scramble specific data.
		/// </summary>
		/// <param name="s">The raw string.</param>
		public virtual string Scramble(String s)
		{
			// Input is taken as UTF-16, two bytes per character, and byte i is XORed with token[i
			// % token.Length]; with an 8-byte token, byte 9 uses token[1]. Applying the same XOR
			// again restores the input, which Unscramble relies on.
			System.Text.Encoding e = new System.Text.UnicodeEncoding();
			byte[] t0 = e.GetBytes(s);
			byte[] r = new byte[t0.Length];

			for (int i = 0; i < t0.Length; i++)
				r[i] = (byte)(t0[i] ^ token[i % token.Length]);

			return Convert.ToBase64String(r);
		}

		/// <summary> Reverses scrambling of a string using point-wise xor with this token. </summary>
		/// <param name="s">The scrambled string.</param>
		public virtual string Unscramble(String s)
		{
			// Input that Util.IsBase64String rejects gives null instead of an exception.
			if (!Util.IsBase64String(s)) return null;

			byte[] bTmp = System.Convert.FromBase64String(s);
			byte[] t = new byte[bTmp.Length];
			int i = 0;
			for (i = 0; i < bTmp.Length; i++)
				t[i] = (byte)(bTmp[i] ^ token[i % token.Length]);

			// Decoding as UTF-16 mirrors Scramble's encoding; unscrambling with a different token
			// yields different characters, not an error.
			System.Text.Encoding e = new System.Text.UnicodeEncoding();
			return e.GetString(t);

		}

		/// <summary> Compares this token with another. </summary>
		/// <param name="other">Some other token. </param>
		/// <returns>true when both are equal. </returns>
		public bool Equals(Token other)
		{
			// Sizes must match first; two tokens whose byte arrays are null both have Size 0 and
			// compare equal.
			if (other == null) return false;

			if (other.Size != Size) return false;

			bool rtn = true;
			for (int i = 0; i < Size; i++)
				rtn &= (token[i] == other.token[i]);

			return rtn;
		}

		/// <summary> Compares a stringified version of this token with a string. </summary>
		public bool Equals(String other)
		{
			// Compares against the uppercase hex form, so lowercase hex in other does not match.
			return ((ToString().Equals(other)));
		}

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			// The reader may be positioned before the Token element; one Read advances to it.
			if (!reader.IsStartElement("Token"))
			{
				reader.Read();
			}

			reader.ReadAttributeValue();
			// No birth attribute on the current element means it is an outer element wrapping
			// Token, which is consumed here and closed again at the end.
			bool wrapped = reader.GetAttribute("birth") == null;
			if (wrapped)
			{
				reader.ReadStartElement();
				reader.MoveToContent();
			}
			this.birth = StringToDateTime(reader.GetAttribute("birth").ToString());
			reader.ReadStartElement("Token");
			// The element text is the hex body written by WriteXml.
			token = ParseTokenString(reader.ReadString());
			reader.ReadEndElement();
			if (wrapped) reader.ReadEndElement();
		}

		public void WriteXml(XmlWriter writer)
		{
			// Writes a nested Token element carrying birth as an attribute; when XmlSerializer
			// supplies its own outer element, this produces the wrapped shape ReadXml accepts.
			writer.WriteStartElement("Token");
			writer.WriteAttributeString("birth", DateTimeToString(this.birth));
			writer.WriteString(this.ToString());
			writer.WriteEndElement();
		}

		/// <summary> Construct a random token with size ranging from 8 to 15 bytes. 
		/// Every time this is called, a difference token gets constructed. 
		/// This is very useful for session tokens, binding tokens etc. </summary>
		public static Token RandomizeToken()
		{
			byte[] bytes;
			System.Random rnd = new System.Random();
			// The upper bound of Next is exclusive, so size is 8 to 15. Only the length comes from
			// System.Random; the bytes come from the cryptographic generator.
			int size = rnd.Next(8, 16);
			bytes = new byte[size];
			using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
			{
				rng.GetBytes(bytes);
			}
			return new Token(bytes);
		}

		/// <summary>   If anyone requires representation of date and time in
		/// an entirely culture-free way this is absolutely the best way from all points of view. </summary>
		/// <param name="dt">   the DateTime value to be translated. </param>
		/// <returns> string representation of the given DateTime value. </returns>
		public static String DateTimeToString(DateTime dt)
		{
			// Fields are written in year, month, day, hour, minute, second, millisecond order,
			// without zero padding and separated by semicolons; DateTimeKind is not recorded.
			System.Text.StringBuilder rtn = new System.Text.StringBuilder();
			rtn.Append(dt.Year);
			rtn.Append(";");
			rtn.Append(dt.Month);
			rtn.Append(";");
			rtn.Append(dt.Day);
			rtn.Append(";");
			rtn.Append(dt.Hour);
			rtn.Append(";");
			rtn.Append(dt.Minute);
			rtn.Append(";");
			rtn.Append(dt.Second);
			rtn.Append(";");
			rtn.Append(dt.Millisecond);
			return rtn.ToString();
		}

		///<summary>
		/// This is opposite to the <code>Token.DateTimeToString()</code> method. 
		/// Approriate halting condition must be provided in case of improper arguments. 
		/// This is important because this method will be called from readXml() method.
		/// </summary>
		public static DateTime StringToDateTime(string str)
		{
			// Exactly seven fields are required, and int.Parse and the DateTime constructor throw
			// on non-numeric or out-of-range parts.
			if (str == null) throw new ArgumentNullException();
			char[] x = { ';' };
			string[] s = str.Split(x);
			int y, m, d, h, min, sec, msec;

			if (s.Length != 7) throw new ArgumentException();

			y = int.Parse(s[0]);
			m = int.Parse(s[1]);
			d = int.Parse(s[2]);
			h = int.Parse(s[3]);
			min = int.Parse(s[4]);
			sec = int.Parse(s[5]);
			msec = int.Parse(s[6]);

			return new DateTime(y, m, d, h, min, sec, msec);
		}

		/// <summary>The raw token bytes.</summary>
		protected byte[] token;

        /// <summary>
        /// DateTime.MinValue here, together with the _DUMMYTOKEN bytes, marks the dummy state.
        /// </summary>
        private DateTime birth;

		///<summary>
		/// Dummy token is used when we allocate the space for a token variable
		/// but don't want to initialize it unnecessarily. 
		/// According to Token-specification, dummy token is 8-byte String token, 
		/// and its time stamp is birth = new DateTime(0L) which holds the fixed constant
		/// {222,173,190,239,222,173,190,239}.
		///</summary>
        public static byte[] _DUMMYTOKEN = new byte[] { 222, 173, 190, 239, 222, 173, 190, 239 };

		///<summary>
		/// NoSeatToken is used when we know that we don't have any reserved seats in our server.
		/// In this case, server returns the NoSeatToken to the client, who is notified 
		/// of not having any packages to download.
		///</summary>
        private static byte[] _NOSEATTOKEN = new byte[] { 78, 111, 83, 101, 97, 116, 95, 97, 118, 97, 105, 108, 97, 98, 108, 101 };
        /// <summary>
        /// Static initializers run in textual order, so _NOSEATTOKEN must stay above this line or
        /// Token(byte[]) would receive null; the constructor copies the array.
        /// </summary>
        public static Token NoSeatToken = new Token(_NOSEATTOKEN);

		///<summary>
		/// Empty token is declared for the same purpose as the _DUMMYTOKEN.
		///</summary>
        public static Token Empty = new Token();
    }

}
