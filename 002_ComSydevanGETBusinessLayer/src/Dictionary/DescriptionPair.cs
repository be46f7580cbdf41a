/*
 * Holds the description text for one property of one business object. It serializes itself as an
 * element whose boname and pname attributes identify the property and whose text content is the
 * description.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Com.Sydevan.GET.BusinessLayer.Dictionary
{
    public sealed class DescriptionPair : IXmlSerializable
    {
        private string boName;
        private string propName;
        private string propDesc;

	#region Constructors

	/// <summary>
	/// XmlSerializer needs a parameterless constructor to create the instance before it calls
	/// ReadXml.
	/// </summary>
	public DescriptionPair ()
	{
	}

	public DescriptionPair (string boName, string propName, string propDesc)
	{
	    this.boName = boName;
	    this.propDesc = propDesc;
	    this.propName = propName;
	}

	#endregion Constructors

	#region Other methods

	public string BOName
	{
	    get { return boName; }
	    private set { boName = value; }
	}

	public string PropertyName
	{
	    get { return propName; }
	    private set { propName = value; } 
	}

	public string Description
	{
	    get { return propDesc; }
	    private set { propDesc = value; } 
	}

	#endregion Other methods

	public override string ToString ()
	{
	    return string.Format ("{0}.{1}", BOName, PropertyName);
	}

	#region Xml serialization methods

	public XmlSchema GetSchema ()
	{
	    // No schema, we don't need one
	    return null;
	}

	/// <summary>
	/// The attributes are read before ReadString, which moves the reader through the element's text
	/// content.
	/// </summary>
	public void ReadXml (XmlReader reader)
	{
	    this.BOName = reader.GetAttribute ("boname");
	    this.PropertyName = reader.GetAttribute ("pname");
	    this.Description = reader.ReadString ();
	}

	/// <summary>
	/// The serializer has already opened the element, so this writes only its attributes and text,
	/// using the same names that ReadXml expects.
	/// </summary>
	public void WriteXml (XmlWriter writer)
	{
	    writer.WriteAttributeString ("boname", this.BOName);
	    writer.WriteAttributeString ("pname", this.PropertyName);
	    writer.WriteString (propDesc);
	}
	#endregion Xml serialization methods

    }

}
