/*
 * Describes a user for case management and converts values to and from XML. CmHelper's extension
 * methods send any value through DataContractSerializer as UTF-8 text. CmUserInfo writes its name,
 * company and contact fields as attributes and two permission dictionaries as child elements, and
 * it reads them back in the same order. CmUserInfoHelper filters those dictionaries against a list
 * of operation ids and returns the matches as new dictionaries.
 */
namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities
{
    #region Usings

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    using global::Com.Sydevan.GET.BusinessLayer.Other;

    #endregion

    public static class CmHelper
    {
        public static T XmlDeserialize<T>(this string input)
        {
            // The input must be DataContract XML for T, such as the output of XmlSerialize. A null
            // string makes GetBytes throw ArgumentNullException.
            using (MemoryStream stream = new MemoryStream(new UTF8Encoding().GetBytes(input)))
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                return (T)serializer.ReadObject(stream);
            }
        }

        public static string XmlSerialize(this object input)
        {
            using (var stream = new MemoryStream())
            {
                // Uses the runtime type, and a nullable with a value boxes to its underlying type.
                // So DateTimeOffset? is written as a DateTimeOffset that
                // XmlDeserialize<DateTimeOffset> can read. A null input throws
                // NullReferenceException at GetType.
                DataContractSerializer serializer = new DataContractSerializer(input.GetType());
                serializer.WriteObject(stream, input);
                // ToArray copies every written byte whatever the stream position is, so no rewind
                // is needed.
                return new UTF8Encoding().GetString(stream.ToArray());
            }
        }
    }

    [Serializable]
    [XmlRoot]
    public class CmUserInfo : IXmlSerializable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CmUserInfo"/> class.
        /// </summary>
        public CmUserInfo()
        {
            this.ID = null;
            // Empty strings and empty dictionaries are the defaults, so WriteXml leaves them out
            // and ReadXml can call ReadXml on the dictionaries without a null check.
            FirstName = string.Empty;
            LastName = string.Empty;
            ContactAddress = string.Empty;
            Company = string.Empty;
            Department = string.Empty;
            this.OpidRoleDict = new SerializableDictionary<string, int>();
            this.GroupOpIdDict = new SerializableDictionary<int, string>();
        }

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        public long? ID { get; set; }
        public string FirstName { get; set; }   
        public string LastName { get; set; }   
        /// <summary>
        /// Joins the two parts with " / " only when both are present. Company "X" and Department
        /// "Sales" give "X / Sales", Department alone gives "Sales", and neither gives "".
        /// </summary>
        public string CompanyDepartment
        {
            get
            {
                var fullCompanyDepartment = new StringBuilder();

                if (!string.IsNullOrEmpty(Company))
                {
                    fullCompanyDepartment.Append(Company);

                    if (!string.IsNullOrEmpty(Department))
                        fullCompanyDepartment.Append(" / ");
                }

                if (!string.IsNullOrEmpty(Department))
                {
                    fullCompanyDepartment.Append(Department);
                }

                return fullCompanyDepartment.ToString().Trim();
            }
        }   
        /// <summary>
        /// Puts the last name first: FirstName "A" and LastName "B" give "B A", one name alone is
        /// returned by itself, and neither gives "".
        /// </summary>
        public string FullName
        {
            get
            {
                var fullName = new StringBuilder();

                if (!string.IsNullOrEmpty(FirstName) || !string.IsNullOrEmpty(LastName))
                {
                    if (!string.IsNullOrEmpty(LastName))
                    {
                        fullName.Append(LastName);
                    }

                    if (!string.IsNullOrEmpty(FirstName))
                    {
                        if (!string.IsNullOrEmpty(LastName))
                            fullName.Append(" ");
                        fullName.Append(FirstName);
                    }
                }

                return fullName.ToString();

            }
        }   
        public string ContactAddress { get; set; }   
        public string Company { get; set; }   
        public string Department { get; set; }   
        public SerializableDictionary<string, int> OpidRoleDict { get; set; }   
        public SerializableDictionary<int, string> GroupOpIdDict { get; set; }

        /// <summary>
        /// This method is reserved and should not be used. When implementing the 
        /// IXmlSerializable interface, you should return null from this method, and 
        /// instead, if specific serialization is neccessary, use the ReadXml and 
        /// WriteXml methods.
        /// </summary>
        /// <returns>An <see cref="T:System.Xml.Schema.XmlSchema"/> that describes the XML 
        /// representation of the object that is produced by the 
        /// <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)"/> method and consumed by the 
        /// <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)"/> method.
        /// </returns>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the attributes while the reader is still on the element's start tag. Missing
        /// attributes keep the constructor defaults, and long.Parse throws if ID is not a whole
        /// number.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.GetAttribute("ID") != null)
            {
                this.ID = long.Parse(reader.GetAttribute("ID").ToString());
            }

            if (reader.GetAttribute("FirstName") != null)
            {
                this.FirstName = (reader.GetAttribute("FirstName").ToString());
            }

            if (reader.GetAttribute("LastName") != null)
            {
                this.LastName = (reader.GetAttribute("LastName").ToString());
            }

            if (reader.GetAttribute("Company") != null)
            {
                this.Company = (reader.GetAttribute("Company").ToString());
            }

            if (reader.GetAttribute("Department") != null)
            {
                this.Department = (reader.GetAttribute("Department").ToString());
            }

            if (reader.GetAttribute("ContactAddress") != null)
            {
                this.ContactAddress = (reader.GetAttribute("ContactAddress").ToString());
            }

            // A self-closing element has no dictionaries, so it is consumed and both stay as they
            // were.
            if (reader.IsEmptyElement) { reader.Read(); return; }
            reader.ReadStartElement();

            // Each dictionary is looked for once, in the order WriteXml writes them, so a document
            // with them in the other order would not load both.
            if (reader.IsStartElement("OpidRoleDict"))
            {
                this.OpidRoleDict.ReadXml(reader);
            }

            if (reader.IsStartElement("GroupOpIdDict"))
            {
                this.GroupOpIdDict.ReadXml(reader);
            }

            // Consumes this element's closing tag, so the caller's reader continues after the
            // user.
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {

            if (this.ID.HasValue)
            {
                writer.WriteAttributeString("ID", ID.ToString());
            }

            if (!string.IsNullOrEmpty(FirstName))
            {
                writer.WriteAttributeString("FirstName", FirstName);
            }

            if (!string.IsNullOrEmpty(LastName))
            {
                writer.WriteAttributeString("LastName", LastName);
            }

            if (!string.IsNullOrEmpty(Company))
            {
                writer.WriteAttributeString("Company", Company);
            }

            if (!string.IsNullOrEmpty(Department))
            {
                writer.WriteAttributeString("Department", Department);
            }

            if (!string.IsNullOrEmpty(ContactAddress))
            {
                writer.WriteAttributeString("ContactAddress", ContactAddress);
            }

            // Empty dictionaries are skipped, so after reading, the empty ones made by the
            // constructor are still in place.
            if (this.OpidRoleDict != null && this.OpidRoleDict.Any())
            {
                writer.WriteStartElement("OpidRoleDict");
                this.OpidRoleDict.WriteXml(writer);
                writer.WriteEndElement();
            }

            if (this.GroupOpIdDict != null && this.GroupOpIdDict.Any())
            {
                writer.WriteStartElement("GroupOpIdDict");
                this.GroupOpIdDict.WriteXml(writer);
                writer.WriteEndElement();
            }
        }
    }
    
    public static class CmUserInfoHelper
    {
        /// <summary>
        /// Returns the Operation ID that can be called by the logged on user for the current case.
        /// </summary>
        public static SerializableDictionary<string, int> GetOpIdRolesFromOpidList(CmUserInfo cmUserInfo, List<string> opIdList)
        {
            // Copies the role for each listed id that the user's dictionary contains. Ids the user
            // lacks are skipped, and repeated ids are added once. For example, list [a, b, a] with
            // {a:1, c:2} gives {a:1}. A null user or a null or empty list gives an empty
            // dictionary.
            var matches = new SerializableDictionary<string, int>();

            if (cmUserInfo == null || opIdList == null || !opIdList.Any())
            {
                return new SerializableDictionary<string, int>();
            }

            //retrive based on user roles association to Case types
            if (cmUserInfo.OpidRoleDict != null && cmUserInfo.OpidRoleDict.Any() && opIdList.Any())
            {
                opIdList.ForEach(x =>
                {
                    if (!matches.ContainsKey(x) && cmUserInfo.OpidRoleDict.ContainsKey(x)) matches.Add(x, cmUserInfo.OpidRoleDict[x]);
                });
            }

            return matches;
        }
        /// <summary>
        /// Returns the Operation ID that can be called by the logged on user for the current case.
        /// </summary>
        public static SerializableDictionary<int, string> GetGroupIdOpIdFromOpidList(CmUserInfo cmUserInfo, List<string> opIdList)
        {
            // Looks up in reverse: for each listed id it finds a group key whose value is that id.
            // With {1:a, 2:a, 3:b} and list [a, c, b] the result is {1:a, 3:b}.
            var matches = new SerializableDictionary<int, string>();

            if (cmUserInfo == null || opIdList == null || !opIdList.Any())
            {
                return new SerializableDictionary<int, string>();
            }

            //retrive based on user roles association to Case types
            if (cmUserInfo.GroupOpIdDict != null && cmUserInfo.GroupOpIdDict.Any() && opIdList.Any())
            {
                opIdList.ForEach(x =>
                    {
                        // This takes the first group mapped to the operation id. Ids that no
                        // group maps to are skipped. When several ids share a group, only the first
                        // one in the list is kept.
                        if (!cmUserInfo.GroupOpIdDict.Keys.Any(y => cmUserInfo.GroupOpIdDict[y] == x))
                            return;
                        // The Any check above makes sure a matching key exists, so FirstOrDefault
                        // never falls back to the default 0 here.
                        var groupId = int.Parse(cmUserInfo.GroupOpIdDict.Keys.Where(y => cmUserInfo.GroupOpIdDict[y] == x).FirstOrDefault().ToString());
                        if (!matches.ContainsKey(groupId))
                            matches.Add(groupId, x);
                    }
                    );
            }

            return matches;
        }
    }
}
