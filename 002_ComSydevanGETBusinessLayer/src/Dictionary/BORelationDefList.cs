/*
 * Keyed collection of relation definitions stored by name, with XML reading and writing of a
 * Relations element that wraps one Relation element per entry; reading needs the type and entity
 * lists already loaded.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Com.Sydevan.GET.Exceptions;

namespace Com.Sydevan.GET.BusinessLayer.Dictionary
{
    [Serializable] 
    public sealed class BORelationDefList : 
	Dictionary<string, BORelationDef> 
    {
	
	/// <summary>
	/// An empty list gives null, not an empty array, so callers must check for null; otherwise the
	/// entries come out in dictionary enumeration order.
	/// </summary>
	public BORelationDef[] ToArray ()
	{
	    if (this.Count == 0)
		return null;

	    BORelationDef[] res = new BORelationDef[this.Count];

	    int ndx = 0;
	    foreach (BORelationDef def in this.Values) {
		res[ndx++] = def;
	    }

	    return res;
	}


	#region Xml methods --------------------------------------------------------------

	internal void WriteXml (XmlWriter writer)
	{
	    writer.WriteStartElement ("Relations");
	    writer.WriteWhitespace ("\r\n");

	    foreach (BORelationDef def in this.Values)
		def.WriteXml(writer);

	    writer.WriteEndElement ();
	    writer.WriteWhitespace ("\r\n");
	}

	internal static BORelationDefList FromXml (XmlReader reader, BOTypeDefList types,
	    BOEntityDefList entities) 
	{
	    if (! reader.IsStartElement ("Relations"))
		throw new XmlException ("Expecting <Relations> node");

	    BORelationDefList relDefs  = new BORelationDefList ();
	    // Taken before Read, because afterwards the reader is on the next node and the flag no
	    // longer describes Relations.
	    bool isEmpty = reader.IsEmptyElement;

	    reader.Read ();
	    reader.MoveToContent ();

	    // continue if element is not empty

            if (! isEmpty)
		while (reader.NodeType != XmlNodeType.EndElement) {
		    BORelationDef def = BORelationDef.FromXml (reader, types, entities);
		    // Dictionary.Add throws on a repeated relation name, so names in the file must be
		    // unique.
		    relDefs.Add (def.Name, def);
		}

	    reader.ReadEndElement ();
	    reader.MoveToContent ();
	    
	    return relDefs;
	} 

	#endregion ------------------------------------------------------------------------

    }
}
