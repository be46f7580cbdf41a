using System;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Com.Sydevan.GET.BusinessLayer.Dictionary
{
    /// <inheritdoc />
    /// <summary>
    /// Extra data bundled with an enumeration entry.
    /// </summary>
    public sealed class BOEnumDefData : IConvertible, IXmlSerializable
    {
        private int value;
        private double weight;
        private string imgdata;

        /// <summary>Needed for XML serialization</summary>
        public BOEnumDefData() { }

        /// <summary>
        /// Creates the enumeration data entry.
        /// </summary>
        /// <param name="value">Enumeration value</param>
        /// <param name="weight">Weight between 0 and 1, or <see cref="double.MinValue"/> if no weight</param>
        public BOEnumDefData(int value, double weight = double.MinValue)
        {
            // The double.MinValue sentinel is exempt from the range check; any other weight must
            // lie in 0 to 1, so 0.5 is accepted and 1.2 throws.
            if (weight != double.MinValue)
            {
                if (weight < 0.0 || weight > 1.0) throw new ArgumentException("weight");
            }

            this.value = value;
            this.weight = weight;
        }

        #region Properties

        /// <summary>
        /// Returns enumeration value
        /// </summary>
        public int Value
        {
            get { return this.value; }
        }

        public double Weight
        {
            get { return weight; }
        }

        public bool HasWeight
        {
            get { return weight != double.MinValue; }
        }

        public string ImageData
        {
            get { return imgdata; }
            set { imgdata = value; }
        }

        #endregion

        #region Overrides

        public override string ToString()
        {
            return this.value.ToString();
        }

        /// <summary>
        /// Hash and equality use only the integer value, so two entries with the same value but
        /// different weights or image data are equal and collide as dictionary values.
        /// </summary>
        public override int GetHashCode()
        {
            return this.value.GetHashCode();
        }
        public override bool Equals(Object obj)
        {
            if (obj == null ||
                !(obj is BOEnumDefData))
                return false;

            return (this.value == (obj as BOEnumDefData).Value);
        }

        #endregion

        #region IConvertible

        /// <summary>Returns the <see cref="T:System.TypeCode"></see> for this instance.</summary>
        /// <returns>The enumerated constant that is the <see cref="T:System.TypeCode"></see> of the class or value type that implements this interface.</returns>
        public TypeCode GetTypeCode()
        {
            // Reports Object because this is a class, so Convert routines ask through the To
            // methods below instead of a primitive type code.
            return TypeCode.Object;
        }
        /// <summary>Converts the value of this instance to an equivalent Boolean value using the specified culture-specific formatting information.</summary>
        /// <returns>A Boolean value equivalent to the value of this instance.</returns>
        /// <param name="provider">An <see cref="T:System.IFormatProvider"></see> interface implementation that supplies culture-specific formatting information. </param>
        /// <exception cref="T:System.ArgumentException">This instance of <see cref="T:System.ValueType"></see> is <see cref="F:System.Char.MaxValue"></see> </exception>
        /// <exception cref="T:System.InvalidCastException">The requested type conversion is not supported.</exception>
        /// <filterpriority>1</filterpriority>

        public bool ToBoolean(IFormatProvider provider)
        {
            // Only a value of exactly 1 becomes true; 2 or -1 become false, unlike
            // Convert.ToBoolean on an int, which maps any non-zero to true.
            var dummy = (this.Value == 1) ? 1 : 0;
            return Convert.ToBoolean(dummy, provider);
        }

        /// <summary>Converts the value of this instance to an equivalent 8-bit unsigned integer using the specified culture-specific formatting information.</summary>
        /// <returns>An 8-bit unsigned integer equivalent to the value of this instance.</returns>
        /// <param name="provider">An <see cref="T:System.IFormatProvider"></see> interface implementation that supplies culture-specific formatting information. </param>
        /// <exception cref="T:System.ArgumentException">This instance of <see cref="T:System.ValueType"></see> is <see cref="F:System.Single.NaN"></see> or <see cref="F:System.Double.NaN"></see> </exception>
        /// <exception cref="T:System.OverflowException">This instance of <see cref="T:System.ValueType"></see> is less than <see cref="F:System.Byte.MinValue"></see> or greater than <see cref="F:System.Byte.MaxValue"></see>.</exception>
        /// <exception cref="T:System.InvalidCastException">The requested type conversion is not supported.</exception>
        /// <filterpriority>1</filterpriority>
        public byte ToByte(IFormatProvider provider)
        {
            // Throws OverflowException for values outside 0 to 255, for example 300 or -1.
            return Convert.ToByte(this.Value, provider);
        }

        /// <summary>Converts the value of this instance to an equivalent Unicode character using the specified culture-specific formatting information.</summary>
        /// <returns>A Unicode character equivalent to the value of this instance.</returns>
        /// <param name="provider">An <see cref="T:System.IFormatProvider"></see> interface implementation that supplies culture-specific formatting information. </param>
        /// <exception cref="T:System.OverflowException">This instance of <see cref="T:System.ValueType"></see> is less than <see cref="F:System.Char.MinValue"></see> or greater than <see cref="F:System.Char.MaxValue"></see> </exception>
        /// <exception cref="T:System.InvalidCastException">The requested type conversion is not supported.</exception>
        /// <filterpriority>1</filterpriority>
        public char ToChar(IFormatProvider provider)
        {
            // Throws OverflowException for negative values or values above 65535.
            return Convert.ToChar(this.Value, provider);
        }

        /// <summary>Converts the value of this instance to an equivalent <see cref="T:System.DateTime"></see> using the specified culture-specific formatting information.</summary>
        /// <returns>A <see cref="T:System.DateTime"></see> instance equivalent to the value of this instance.</returns>
        /// <param name="provider">An <see cref="T:System.IFormatProvider"></see> interface implementation that supplies culture-specific formatting information. </param>
        /// <exception cref="T:System.InvalidCastException">This conversion is not supported.</exception>
        /// <filterpriority>1</filterpriority>
        public DateTime ToDateTime(IFormatProvider provider)
        {
            // Convert.ToDateTime on an int always throws InvalidCastException, so this conversion
            // never succeeds.
            return Convert.ToDateTime(this.Value, provider);
        }

        /// <summary>Converts the value of this instance to an equivalent <see cref="T:System.Decimal"></see> number using the specified culture-specific formatting information.</summary>
        /// <returns>A <see cref="T:System.Decimal"></see> number equivalent to the value of this instance.</returns>
        /// <param name="provider">An <see cref="T:System.IFormatProvider"></see> interface implementation that supplies culture-specific formatting information. </param>
        /// <exception cref="T:System.OverflowException">This instance of <see cref="T:System.ValueType"></see> is not a number (<see cref="F:System.Single.NaN"></see>), <see cref="F:System.Single.PositiveInfinity"></see>, or <see cref="F:System.Single.NegativeInfinity"></see> </exception>
        /// <exception cref="T:System.InvalidCastException">This conversion is not supported.</exception>
        /// <filterpriority>1</filterpriority>
        public decimal ToDecimal(IFormatProvider provider)
        {
            return Convert.ToDecimal(this.Value, provider);
        }

        /// <summary>Converts the value of this instance to an equivalent double-precision floating-point number using the specified culture-specific formatting information.</summary>
        /// <returns>A double-precision floating-point number equivalent to the value of this instance.</returns>
        /// <param name="provider">An <see cref="T:System.IFormatProvider"></see> interface implementation that supplies culture-specific formatting information. </param>
        /// <exception cref="T:System.InvalidCastException">This instance of <see cref="T:System.ValueType"></see> is <see cref="F:System.Char.MaxValue"></see> </exception>
        /// <filterpriority>1</filterpriority>
        public double ToDouble(IFormatProvider provider)
        {
            return Convert.ToDouble(this.Value, provider);
        }

        /// <summary>Converts the value of this instance to an equivalent 16-bit signed integer using the specified culture-specific formatting information.</summary>
        /// <returns>An 16-bit signed integer equivalent to the value of this instance.</returns>
        /// <param name="provider">An <see cref="T:System.IFormatProvider"></see> interface implementation that supplies culture-specific formatting information. </param>
        /// <exception cref="T:System.ArgumentException">This instance of <see cref="T:System.ValueType"></see> is <see cref="F:System.Single.NaN"></see> or <see cref="F:System.Double.NaN"></see> </exception>
        /// <exception cref="T:System.OverflowException">This instance of <see cref="T:System.ValueType"></see> is less than <see cref="F:System.Int16.MinValue"></see> or greater than <see cref="F:System.Int16.MaxValue"></see>.</exception>
        /// <exception cref="T:System.InvalidCastException">The requested type conversion is not supported.</exception>
        /// <filterpriority>1</filterpriority>
        public short ToInt16(IFormatProvider provider)
        {
            // Throws OverflowException outside -32768 to 32767.
            return Convert.ToInt16(this.Value, provider);
        }

        /// <summary>Converts the value of this instance to an equivalent 32-bit signed integer using the specified culture-specific formatting information.</summary>
        /// <returns>A 32-bit signed integer equivalent to the value of this instance.</returns>
        /// <param name="provider">An <see cref="T:System.IFormatProvider"></see> interface implementation that supplies culture-specific formatting information. </param>
        /// <exception cref="T:System.ArgumentException">This instance of <see cref="T:System.ValueType"></see> is <see cref="F:System.Single.NaN"></see> or <see cref="F:System.Double.NaN"></see> </exception>
        /// <exception cref="T:System.OverflowException">This instance of <see cref="T:System.ValueType"></see> is less than <see cref="F:System.Int32.MinValue"></see> or greater than <see cref="F:System.Int32.MaxValue"></see>.</exception>
        /// <exception cref="T:System.InvalidCastException">The requested type conversion is not supported.</exception>
        /// <filterpriority>1</filterpriority>
        public int ToInt32(IFormatProvider provider)
        {
            return Convert.ToInt32(this.Value, provider);
        }
        /// <summary>Converts the value of this instance to an equivalent 64-bit signed integer using the specified culture-specific formatting information.</summary>
        /// <returns>A 64-bit signed integer equivalent to the value of this instance.</returns>
        /// <param name="provider">An <see cref="T:System.IFormatProvider"></see> interface implementation that supplies culture-specific formatting information. </param>
        /// <exception cref="T:System.ArgumentException">This instance of <see cref="T:System.ValueType"></see> is <see cref="F:System.Single.NaN"></see> or <see cref="F:System.Double.NaN"></see> </exception>
        /// <exception cref="T:System.OverflowException">This instance of <see cref="T:System.ValueType"></see> is less than <see cref="F:System.Int64.MinValue"></see> or greater than <see cref="F:System.Int64.MaxValue"></see>.</exception>
        /// <exception cref="T:System.InvalidCastException">The requested type conversion is not supported.</exception>
        /// <filterpriority>1</filterpriority>
        public long ToInt64(IFormatProvider provider)
        {
            return Convert.ToInt64(this.Value, provider);
        }
        /// <summary>Converts the value of this instance to an equivalent 8-bit signed integer using the specified culture-specific formatting information.</summary>
        /// <returns>An 8-bit signed integer equivalent to the value of this instance.</returns>
        /// <param name="provider">An <see cref="T:System.IFormatProvider"></see> interface implementation that supplies culture-specific formatting information. </param>
        /// <exception cref="T:System.ArgumentException">This instance of <see cref="T:System.ValueType"></see> is <see cref="F:System.Single.NaN"></see> or <see cref="F:System.Double.NaN"></see> </exception>
        /// <exception cref="T:System.OverflowException">This instance of <see cref="T:System.ValueType"></see> is less than <see cref="F:System.SByte.MinValue"></see> or greater than <see cref="F:System.SByte.MaxValue"></see>.</exception>
        /// <exception cref="T:System.InvalidCastException">The requested type conversion is not supported.</exception>
        /// <filterpriority>1</filterpriority>
        public sbyte ToSByte(IFormatProvider provider)
        {
            // Throws OverflowException outside -128 to 127.
            return Convert.ToSByte(this.Value, provider);
        }

        /// <summary>Converts the value of this instance to an equivalent single-precision floating-point number using the specified culture-specific formatting information.</summary>
        /// <returns>A single-precision floating-point number equivalent to the value of this instance.</returns>
        /// <param name="provider">An <see cref="T:System.IFormatProvider"></see> interface implementation that supplies culture-specific formatting information. </param>
        /// <exception cref="T:System.InvalidCastException">This instance of <see cref="T:System.ValueType"></see> is <see cref="F:System.Char.MaxValue"></see> </exception>
        /// <filterpriority>1</filterpriority>
        public float ToSingle(IFormatProvider provider)
        {
            // Large values lose precision in a float; 16777217 becomes 16777216.
            return Convert.ToSingle(this.Value, provider);
        }

        /// <summary>Converts the value of this instance to an equivalent <see cref="T:System.String"></see> using the specified culture-specific formatting information.</summary>
        /// <returns>A <see cref="T:System.String"></see> instance equivalent to the value of this instance.</returns>
        /// <param name="provider">An <see cref="T:System.IFormatProvider"></see> interface implementation that supplies culture-specific formatting information. </param>
        /// <filterpriority>1</filterpriority>
        public string ToString(IFormatProvider provider)
        {
            return Convert.ToString(this.Value, provider);
        }

        /// <summary>Converts the value of this instance to an <see cref="T:System.Object"></see> of the specified <see cref="T:System.Type"></see> that has an equivalent value, using the specified culture-specific formatting information.</summary>
        /// <returns>An <see cref="T:System.Object"></see> instance of type <paramref name="conversionType"></paramref> whose value is equivalent to the value of this instance.</returns>
        /// <param name="conversionType">The <see cref="T:System.Type"></see> to which the value of this instance is converted. </param>
        /// <param name="provider">An <see cref="T:System.IFormatProvider"></see> interface implementation that supplies culture-specific formatting information. </param>
        /// <exception cref="T:System.ArgumentException">This instance of <see cref="T:System.ValueType"></see> is <see cref="F:System.Single.NaN"></see> or <see cref="F:System.Double.NaN"></see> </exception>
        /// <exception cref="T:System.InvalidCastException">This conversion is not supported. </exception>
        /// <exception cref="T:System.ArgumentNullException">The <paramref name="conversionType"></paramref> parameter is null. </exception>
        /// <exception cref="T:System.FormatException">The value is not in a format recognized by the <paramref name="conversionType"></paramref> parameter.</exception>
        /// <filterpriority>1</filterpriority>
        public object ToType(Type conversionType, IFormatProvider provider)
        {
            // Delegates to the boxed int, so any target type Convert.ChangeType supports for Int32
            // works and others throw InvalidCastException.
            return Convert.ChangeType(this.Value, conversionType, provider);
        }
        /// <summary>Converts the value of this instance to an equivalent 16-bit unsigned integer using the specified culture-specific formatting information.</summary>
        /// <returns>An 16-bit unsigned integer equivalent to the value of this instance.</returns>
        /// <param name="provider">An <see cref="T:System.IFormatProvider"></see> interface implementation that supplies culture-specific formatting information. </param>
        /// <exception cref="T:System.ArgumentException">This instance of <see cref="T:System.ValueType"></see> is <see cref="F:System.Single.NaN"></see> or <see cref="F:System.Double.NaN"></see> </exception>
        /// <exception cref="T:System.OverflowException">This instance of <see cref="T:System.ValueType"></see> is less than <see cref="F:System.UInt16.MinValue"></see> or greater than <see cref="P:System.Char.MaxValue"></see> .</exception>
        /// <exception cref="T:System.InvalidCastException">The requested type conversion is not supported.</exception>
        /// <filterpriority>1</filterpriority>
        public ushort ToUInt16(IFormatProvider provider)
        {
            // Throws OverflowException for negative values or values above 65535.
            return Convert.ToUInt16(this.Value, provider);
        }
        /// <summary>Converts the value of this instance to an equivalent 32-bit unsigned integer using the specified culture-specific formatting information.</summary>
        /// <returns>An 32-bit unsigned integer equivalent to the value of this instance.</returns>
        /// <param name="provider">An <see cref="T:System.IFormatProvider"></see> interface implementation that supplies culture-specific formatting information. </param>
        /// <exception cref="T:System.ArgumentException">This instance of <see cref="T:System.ValueType"></see> is <see cref="F:System.Single.NaN"></see> or <see cref="F:System.Double.NaN"></see> </exception>
        /// <exception cref="T:System.OverflowException">This instance of <see cref="T:System.ValueType"></see> is less than <see cref="F:System.UInt32.MinValue"></see> or greater than <see cref="F:System.UInt32.MaxValue"></see> .</exception>
        /// <exception cref="T:System.InvalidCastException">The requested type conversion is not supported.</exception>
        /// <filterpriority>1</filterpriority>
        public uint ToUInt32(IFormatProvider provider)
        {
            // Throws OverflowException for any negative value.
            return Convert.ToUInt32(this.Value, provider);
        }
        /// <summary>Converts the value of this instance to an equivalent 64-bit unsigned integer using the specified culture-specific formatting information.</summary>
        /// <returns>An 64-bit unsigned integer equivalent to the value of this instance.</returns>
        /// <param name="provider">An <see cref="T:System.IFormatProvider"></see> interface implementation that supplies culture-specific formatting information. </param>
        /// <exception cref="T:System.ArgumentException">This instance of <see cref="T:System.ValueType"></see> is <see cref="F:System.Single.NaN"></see> or <see cref="F:System.Double.NaN"></see> </exception>
        /// <exception cref="T:System.OverflowException">This instance of <see cref="T:System.ValueType"></see> is less than <see cref="F:System.UInt64.MinValue"></see> or greater than <see cref="F:System.UInt64.MaxValue"></see>.</exception>
        /// <exception cref="T:System.InvalidCastException">The requested type conversion is not supported.</exception>
        /// <filterpriority>1</filterpriority>
        public ulong ToUInt64(IFormatProvider provider)
        {
            // Throws OverflowException for any negative value.
            return Convert.ToUInt64(this.Value, provider);
        }

        #endregion

        #region IXmlSerializable

        /// <summary>
        /// This method is reserved and should not be used. When implementing the IXmlSerializable interface, you should return null (Nothing in Visual Basic) from this method, and instead, if specifying a custom schema is required, apply the <see cref="T:System.Xml.Serialization.XmlSchemaProviderAttribute" /> to the class.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Xml.Schema.XmlSchema" /> that describes the XML representation of the object that is produced by the <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)" /> method and consumed by the <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)" /> method. 
        /// </returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="T:System.Xml.XmlReader" /> stream from which the object is deserialized. </param>
        public void ReadXml(XmlReader reader)
        {
            // Expects value and weight attributes to be present; a missing one makes the parse
            // throw, and the weight range check of the constructor is not applied here.
            this.value = int.Parse(reader.GetAttribute("value"), CultureInfo.InvariantCulture);
            // A weight written as double.MinValue by WriteXml round-trips with the invariant
            // culture, so HasWeight stays false after reading.
            this.weight = double.Parse(reader.GetAttribute("weight"), CultureInfo.InvariantCulture);
            this.imgdata = reader.GetAttribute("imgdata");
            reader.Skip();
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="T:System.Xml.XmlWriter" /> stream to which the object is serialized. </param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("value", this.value.ToString(CultureInfo.InvariantCulture));
            // The weight is always written, including the no-weight sentinel, unlike
            // BOEnumDef.WriteXml, which omits it.
            writer.WriteAttributeString("weight", this.weight.ToString("R", CultureInfo.InvariantCulture));
            writer.WriteAttributeString("imgdata", this.imgdata);
        }
        #endregion
    }
}
