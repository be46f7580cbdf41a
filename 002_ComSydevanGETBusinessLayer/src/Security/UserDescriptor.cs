/*
 * Carries the outcome of an authentication request: whether the user is authenticated, a failure
 * code, an optional user profile, an optional payload of any IXmlSerializable type from this
 * assembly, an access level, and a command with its error text. Failure constructors leave the
 * user unauthenticated with no profile, while profile constructors mark the user authenticated
 * with NoError. WriteXml writes a UDesc element with attributes, then an optional UserProfile
 * element and an optional Data element naming the payload's concrete type. ReadXml reads that
 * layout back and creates the payload by reflection.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Text;
using System.Reflection;
using Com.Sydevan.GET.BusinessLayer.Security;

namespace Com.Sydevan.GET.BusinessLayer.Security
{
    /// <summary>
    /// This class offer an easy encapsulation of User information as asked and returned by ligth authentication functions
    /// </summary>
    public sealed class UserDescriptor : IXmlSerializable
    {
        /// <summary>
        /// Public so callers can locate the element by name; ReadXml also skips forward to it.
        /// </summary>
        public const string _xmlElementName = "UDesc";
        private const string _xmlAttrAuthenticated = "auth";
        private const string _xmlAttrErrorCode = "err";
        private const string _xmlAttrHasData = "hasdata";
        private const string _xmlElmtData = "Data";
        private const string _xmlAttrDataType = "type";
        private const string _xmlAttrCommand = "cmd";
        private const string _cmlAttrCmdError = "cmderr";
        /// <summary>
        /// Legacy boolean attribute; ReadXml uses it only when the lev attribute is absent.
        /// </summary>
        private const string _xmlAttrLimitedAccess = "la";
        private const string _xmlAttrAccessLevel = "lev";

        public UserDescriptor()
        {
            authenticated = false;
            error = AuthenticationFailErrorCodeEnum.NoError;
            profile = null;
            level = DataAccessLevel.Unknown;
        }

        public UserDescriptor(AuthenticationFailErrorCodeEnum error)
            : this(error, null, null)
        {
        }

        /// <summary>
        /// Failure constructor: no profile or data, and command and commandError supply the
        /// EcasError text.
        /// </summary>
        public UserDescriptor(AuthenticationFailErrorCodeEnum error, string command, string commandError)
        {
            authenticated = false;
            this.error = error;
            profile = null;
            data = null;
            this.command = command;
            this.commandError = commandError;
        }

        /// <summary>
        /// Maps the boolean flag onto the enum: true gives LimitedAccess and false gives
        /// FullAccess.
        /// </summary>
        [Obsolete("Use constructor using DataAccessLevel enum instead")]
        public UserDescriptor(UserProfile profile, bool limitedAccess)
        {
            authenticated = true;
            error = AuthenticationFailErrorCodeEnum.NoError;
            this.profile = profile;
            data = null;
            level = limitedAccess ? DataAccessLevel.LimitedAccess : DataAccessLevel.FullAccess;
        }

        public UserDescriptor(UserProfile profile, DataAccessLevel level)
        {
            authenticated = true;
            error = AuthenticationFailErrorCodeEnum.NoError;
            this.profile = profile;
            data = null;
            this.level = level;
        }

        /// <summary>
        /// Descriptor carrying a payload instead of a profile; an unauthenticated one is given
        /// AccessDeniedEcas, so Succeeded is false.
        /// </summary>
        public UserDescriptor(bool authenticated, IXmlSerializable data)
        {
            this.authenticated = authenticated;
            this.data = data;
            profile = null;
            error = authenticated ? AuthenticationFailErrorCodeEnum.NoError : AuthenticationFailErrorCodeEnum.AccessDeniedEcas;
        }

        private bool authenticated;
        private AuthenticationFailErrorCodeEnum error;
        private IXmlSerializable data;
        private UserProfile profile;
        private string command;
        private string commandError;
        private DataAccessLevel level;

        public DataAccessLevel AccessLevel { get { return level; } }
        //is this instance of UserDescriptor holding authenticated user data
        public bool IsAuthenticated { get { return authenticated; } }
        public string Command { get { return command; } }
        public string CommandError { get { return commandError; } }
        public bool IsEcasError { get { return error == AuthenticationFailErrorCodeEnum.EcasError; } }
        /// <summary>
        /// Combines Command and CommandError into one message, only when Error is EcasError; in
        /// every other case it returns null.
        /// </summary>
        public string EcasError
        {
            get
            {
                if(IsEcasError)
                { return string.Format("ERR={0} MDG={1}", Command, CommandError); }
                else
                { return null; }
            }
        }
        public AuthenticationFailErrorCodeEnum Error { get { return error; } }
        /// <summary>
        /// True only for NoError, and independent of IsAuthenticated.
        /// </summary>
        public bool Succeeded { get { return Error == AuthenticationFailErrorCodeEnum.NoError; } }
        public UserProfile Profile { get { return profile; } }
        public bool HasProfile { get { return Profile != null; } }
        public IXmlSerializable Data { get { return data; } }
        public bool HasData { get { return Data != null; } }

        /// <summary>
        /// Replaces whatever level a constructor or ReadXml set.
        /// </summary>
        public void ForceAccessLevel(DataAccessLevel dataAccessLevel) { level = dataAccessLevel; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("UDESC{");
            sb.AppendFormat("Auth={0}", authenticated);
            sb.AppendFormat("Err={0}", error.ToString());
            sb.AppendFormat("Profile={0}", profile);
            return sb.ToString();
        }

        #region IXmlSerializable Membins

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Lets reading start either on the UDesc element or anywhere before it, for example on
            // an outer wrapper element.
            if (!reader.IsStartElement(_xmlElementName))
            { reader.ReadToFollowing(_xmlElementName); }

            //Read descriptor attributes
            authenticated = bool.Parse(reader.GetAttribute(_xmlAttrAuthenticated));
            // cmd and cmderr are optional; when absent, the fields keep their current values.
            if (reader.GetAttribute(_xmlAttrCommand) != null)
            { command = reader.GetAttribute(_xmlAttrCommand); }
            if (reader.GetAttribute(_cmlAttrCmdError) != null)
            { commandError = reader.GetAttribute(_cmlAttrCmdError); }
            // Access level resolution: lev (an enum member name) wins; otherwise la="true" gives
            // LimitedAccess and la="false" gives FullAccess; with neither attribute the level is
            // FullAccess.
            if (reader.GetAttribute(_xmlAttrAccessLevel) != null)
            { level = (DataAccessLevel)(Enum.Parse(typeof(DataAccessLevel), reader.GetAttribute(_xmlAttrAccessLevel))); }
            else if (reader.GetAttribute(_xmlAttrLimitedAccess) != null)
            {
                bool limitedAccess = bool.Parse(reader.GetAttribute(_xmlAttrLimitedAccess));
                level = limitedAccess ? DataAccessLevel.LimitedAccess : DataAccessLevel.FullAccess;
            }
            else { level = DataAccessLevel.FullAccess; } // defaut value if not found
            // The hasdata value is parsed only so that a malformed value throws; whether data
            // exists is decided by the presence of the Data element below.
            string hasData = reader.GetAttribute(_xmlAttrHasData);
            if (hasData != null)
            { bool.Parse(hasData); } // test read of bool for node standard conformity                            
            // The err attribute is required; Enum.Parse throws when it is missing or is not a
            // member name.
            error = (AuthenticationFailErrorCodeEnum)(Enum.Parse(typeof(AuthenticationFailErrorCodeEnum), reader.GetAttribute(_xmlAttrErrorCode)));
            // Attributes and emptiness are read before ReadStartElement because that call moves
            // the reader past the start tag; an empty UDesc has no profile, no data and no end
            // tag.
            bool isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement(_xmlElementName);
            if (isEmptyElement)
            { return; }

            // The profile is read before Data, matching the order in which WriteXml emits them.
            if (reader.IsStartElement("UserProfile"))
            {
                profile = new UserProfile();
                profile.ReadXml(reader);
            }

            if (reader.IsStartElement(_xmlElmtData))
            {
                string typename = reader.GetAttribute(_xmlAttrDataType);
                // Looks up the full type name case-sensitively in this assembly only, returning
                // null instead of throwing when the type is not found.
                Type dataType = Assembly.GetExecutingAssembly().GetType(typename, false, false);
                // Only a concrete, closed type that implements IXmlSerializable is accepted; any
                // other type fails with XmlException before an instance is created.
                if (dataType == null || dataType.IsAbstract || dataType.ContainsGenericParameters
                    || !typeof(IXmlSerializable).IsAssignableFrom(dataType))
                { throw new XmlException("Cannot parse data in UserDescriptor"); }
                // Activator.CreateInstance needs a public parameterless constructor on the payload
                // type.
                IXmlSerializable obj = (IXmlSerializable)Activator.CreateInstance(dataType);
                reader.ReadStartElement(_xmlElmtData);
                obj.ReadXml(reader);
                // Closes the Data element, so the payload's ReadXml must leave the reader on that
                // end tag.
                reader.ReadEndElement();
                data = obj;
            }
            reader.ReadEndElement();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Writes its own UDesc element, so the output is the whole element and not just the
            // contents of an element the caller opened.
            writer.WriteStartElement(_xmlElementName);
            writer.WriteAttributeString(_xmlAttrAuthenticated, authenticated.ToString());
            writer.WriteAttributeString(_xmlAttrErrorCode, error.ToString());
            // The level is always written as lev, so ReadXml's fallback to la only applies to XML
            // without lev.
            writer.WriteAttributeString(_xmlAttrAccessLevel, level.ToString());
            // Empty strings are treated like null and omitted, and ReadXml then leaves those
            // fields unset.
            if (!string.IsNullOrEmpty(command))
            { writer.WriteAttributeString(_xmlAttrCommand, command); }
            if (!string.IsNullOrEmpty(commandError))
            { writer.WriteAttributeString(_cmlAttrCmdError, commandError); }
            writer.WriteAttributeString(_xmlAttrHasData, (data == null ? bool.FalseString : bool.TrueString));
            if (profile != null)
            { profile.WriteXml(writer); }
            if (data != null)
            {
                writer.WriteStartElement(_xmlElmtData);
                // ReadXml resolves this full runtime type name in this assembly, so the payload
                // can be read back only if its type lives there.
                writer.WriteAttributeString(_xmlAttrDataType, data.GetType().FullName);
                data.WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        #endregion
    }
}
