using System;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;
using Com.Sydevan.GET.BusinessLayer.CaseManagement;

namespace Com.Sydevan.GET.BusinessLayer.Security
{
    /// <summary>
    /// Container class for XMLized definition of user rights profile.
    /// </summary>
    public sealed class UserProfile : IXmlSerializable
    {
        /// <summary>
        /// XML element name for serialization
        /// </summary>
        public const string _xmlElementName = "UserProfile";

        /// <summary>
        /// Attribute names for serialization
        /// </summary>
        const string _xmlAttrType = "type";
        const string _xmlAttrName = "name";
        const string _xmlAttrDomain = "domain";
        const string _xmlAttrPwdChange = "pwdchange";
        const string _xmlAttPwdGrace = "ingrace";
        const string _xmlAttrPwdRule = "pwdrule";
        const string _xmlAttrDelay = "delay";
        const string _xmlAttrPwdExpires = "pwdage";
        const string _xmlAttrECAS = "ecas";
        const string _xmlAtteCMRole = "cmrole";
        const string _xmlAttrAllTags = "alltags";

        /// <summary>
        /// Profile type
        /// </summary>
        UserProfileTypeEnum type;

        /// <summary>
        /// End-user function rights
        /// </summary>
        FunctionRights<EUFunctionsEnum> functionRights;

        /// <summary>
        /// Data rights
        /// </summary>
        DataRights dataRights;

        /// <summary>
        /// Customer Administration function rights
        /// </summary>
        FunctionRights<CAFunctionsEnum> custAdminRights;

        /// <summary>
        /// System Administration function rights
        /// </summary>
        FunctionRights<SAFunctionsEnum> sysAdminRights;

        /// <summary>
        /// Internal user name
        /// </summary>
        string name;

        /// <summary>
        /// Profile group identification
        /// </summary>
        UserGroupInfo gpInfo;

        /// <summary>
        /// Number of days of password validity
        /// </summary>
        int pwdAge;

        /// <summary>
        /// Number of days of password change delay
        /// </summary>
        int pwdChangeDelay;

        /// <summary>
        /// Password must be changed next time user logs in
        /// </summary>
        bool pwdmustchange;

        /// <summary>
        /// User's password is in its grace period
        /// </summary>
        bool inGracePeriod;

        /// <summary>
        /// Password format rule
        /// </summary>
        string pwdrule;

        /// <summary>
        /// This profile is an ECAS profile
        /// </summary>
        bool ecas;

        /// <summary>
        /// CM role
        /// </summary>
        CaseUserRole cmRole;

        /// <summary>
        /// User additional group
        /// </summary>
        UserGroupInfo[] usrgrpInfo;

        /// <summary>
        /// User tags
        /// </summary>
        string alltags;

        #region Constructors for user profile handling classes

        /// <summary>
        /// Constructor that sets all rights to false.
        /// </summary>
        internal UserProfile()
        {
            // Every rights field starts null; only the end-user function rights are always
            // created, at the end of this constructor.
            functionRights = null;
            dataRights = null;
            custAdminRights = null;
            sysAdminRights = null;
            gpInfo = null;
            usrgrpInfo = null;
            pwdmustchange = false;
            pwdrule = string.Empty;
            pwdAge = 0;
            inGracePeriod = false;

            // At least function rights must be created
            functionRights = new FunctionRights<EUFunctionsEnum>();
        }

        /// <summary>
        /// Constructor for a complete user. Only user admin should call this!
        /// </summary>
        /// <param name="name">Internal user name</param>
        /// <param name="type">Profile type</param>
        /// <param name="gpInfo">User profile information</param>
        /// <param name="pwdmustchange">True if password should be changed next time user logs in</param>
        /// <param name="pwdAge">Number of days of password validity</param>
        /// <param name="pwdRule">Password formatting rule</param>
        /// <param name="ecas">This profile is an ECAS profile</param>
        /// <param name="cmRole">CM specific role</param>
        public UserProfile(string name, UserProfileTypeEnum type, UserGroupInfo gpInfo, bool pwdmustchange, int pwdAge, int pwdChangeDelay, string pwdRule, bool ecas, CaseUserRole cmRole)
            : this()
        {
            this.name = name;
            this.type = type;
            this.pwdmustchange = pwdmustchange;
            this.pwdAge = pwdAge;
            this.pwdChangeDelay = pwdChangeDelay;
            this.gpInfo = gpInfo;
            this.pwdrule = pwdRule;
            this.ecas = ecas;
            this.cmRole = cmRole;

            // The type is a flag set, so one profile can hold end-user, customer-admin and
            // system-admin rights together; each rights object exists only when its flag is set.
            if ((type & UserProfileTypeEnum.ENDUSER) != 0)
                this.dataRights = new DataRights();

            if ((type & UserProfileTypeEnum.CUSTOMERADMIN) != 0)
                this.custAdminRights = new FunctionRights<CAFunctionsEnum>();

            if ((type & UserProfileTypeEnum.SYSTEMADMIN) != 0)
                this.sysAdminRights = new FunctionRights<SAFunctionsEnum>();
        }

        /// <summary>
        /// Constructor for a basic user
        /// </summary>
        public UserProfile(UserProfileTypeEnum type, UserGroupInfo gpInfo)
            : this("Default", type, gpInfo, false, 0, 0, null, false, CaseUserRole.None)
        { }

        /// <summary>
        /// Copy constructor with template user profile.
        /// Template should also be of type UserProfile.
        /// </summary>
        public UserProfile(UserProfile templateProfile)
        {
            // This does not chain to the parameterless constructor. Only the type, the additional
            // groups and the rights matching the type flags are copied. Name, group info and
            // password settings keep their field defaults (null, zero, false). The
            // additional-group array is the same instance as the template's.
            CopyFrom(templateProfile);
        }

        void CopyFrom(UserProfile templateProfile)
        {
            this.type = templateProfile.type;
            this.usrgrpInfo = templateProfile.usrgrpInfo;

            if ((type & UserProfileTypeEnum.ENDUSER) != 0)
            {
                // The template must hold non-null rights for every flag set in its type, or Clone
                // is called on null.
                functionRights = templateProfile.functionRights.Clone() as FunctionRights<EUFunctionsEnum>;
                dataRights = templateProfile.dataRights.Clone() as DataRights;
            }

            if ((type & UserProfileTypeEnum.CUSTOMERADMIN) != 0)
                this.custAdminRights = templateProfile.custAdminRights.Clone() as FunctionRights<CAFunctionsEnum>;

            if ((type & UserProfileTypeEnum.SYSTEMADMIN) != 0)
                this.sysAdminRights = templateProfile.sysAdminRights.Clone() as FunctionRights<SAFunctionsEnum>;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Username (read-only)
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// All the tags of the user
        /// </summary>
        public string AllTags
        {
            get { return this.alltags; }
            set { this.alltags = value; }
        }

        /// <summary>
        /// Additional User Groups
        /// </summary>
        public UserGroupInfo[] UserGroupInfo
        {
            get { return this.usrgrpInfo; }
            set { this.usrgrpInfo = value; }
        }

        /// <summary>
        /// Checks if the user's tags contain the specified tag
        /// </summary>
        /// <param name="tag"></param>
        public bool MatchTag(string tag)
        {
            // AllTags must be non-null here. Tags are split on ';' and matched exactly and
            // case-sensitively: for "a;b", "b" matches but "a;b" does not.
            HashSet<string> tagsList = new HashSet<string>(AllTags.Split(';'));
            return tagsList.Contains(tag);
        }

        /// <summary>
        /// True if user should change password next time he logs in
        /// </summary>
        public bool PasswordMustChange
        {
            get { return pwdmustchange; }
            set { pwdmustchange = value; }
        }

        /// <summary>
        /// Time before new password can be changed
        /// </summary>
        public int ChangeDelay
        {
            get { return pwdChangeDelay; }
            set { pwdChangeDelay = value; }
        }

        /// <summary>
        /// Get the password formatting rule
        /// </summary>
        public string PasswordFormatRule
        {
            get { return pwdrule; }
        }

        /// <summary>
        /// Get the password formatting policy
        /// </summary>
        public Admin.PasswordPolicy PasswordFormatPolicy
        {
            get
            {
                Admin.PasswordPolicy p = null;
                // Yields null when the rule is missing or does not parse.
                if (Admin.PasswordPolicy.TryParse(PasswordFormatRule, out p))
                    return p;
                else
                    return null;
            }
        }

        /// <summary>
        /// True if user is in the first N days of his password's grace period.
        /// </summary>
        public bool PasswordInGracePeriod
        {
            get { return this.inGracePeriod; }
            set { this.inGracePeriod = value; }
        }

        /// <summary>
        /// Number of days before password will expire
        /// </summary>
        public int PasswordAge
        {
            get { return pwdAge; }
        }

        /// <summary>
        /// Password format rule
        /// </summary>
        string PasswordValidationRule
        {
            get { return pwdrule; }
        }

        /// <summary>
        /// Profile type
        /// </summary>
        public UserProfileTypeEnum ProfileType
        {
            get { return this.type; }
        }

        /// <summary>
        /// Contains true if this profile is part of an ECAS group managed by CM
        /// Contains false if this profile is part of a standard GET group
        /// </summary>
        public bool ECASProfile
        {
            get { return this.ecas; }
        }

        /// <summary>
        /// Profile CM role
        /// </summary>
        /// <value>The CM role.</value>
        public CaseUserRole CaseManagementRole
        {
            get { return this.cmRole; }
        }

        /// <summary>
        /// Get end-user rights
        /// </summary>
        public FunctionRights<EUFunctionsEnum> EndUserFunctionRights
        {
            get { return functionRights; }
        }

        /// <summary>
        /// Get customer admin rights
        /// </summary>
        public FunctionRights<CAFunctionsEnum> CustomerAdminFunctionRights
        {
            get { return custAdminRights; }
        }

        /// <summary>
        /// Get system admin rights
        /// </summary>
        public FunctionRights<SAFunctionsEnum> SystemAdminFunctionRights
        {
            get { return sysAdminRights; }
        }

        /// <summary>
        /// Get data object rights
        /// </summary>
        public DataRights DataObjectsRights
        {
            get { return dataRights; }
        }

        #endregion

        /// <summary>
        /// Returns true if password given parameter is true.
        /// According to defined regex rule.
        /// </summary>
        public bool PasswordMatchesRule(string pwd)
        {
            Admin.PasswordPolicy p = null;
            // A missing or unparseable rule accepts any password.
            if (Admin.PasswordPolicy.TryParse(PasswordValidationRule, out p))
                return p.IsValid(pwd);
            else
                return true;
        }

        #region IXmlSerializable Membres

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Accepts a reader placed on the profile element or anywhere before it.
            if (!reader.IsStartElement(_xmlElementName))
                reader.ReadToDescendant(_xmlElementName);

            // Get main attributes
            this.type = (UserProfileTypeEnum)Enum.Parse(typeof(UserProfileTypeEnum), reader.GetAttribute(_xmlAttrType));
            this.name = reader.GetAttribute(_xmlAttrName);
            // Each optional attribute that is absent falls back to a default instead of failing.
            // The type attribute is required, and Enum.Parse throws without it.
            if (reader.GetAttribute(_xmlAttrPwdChange) == null)
                this.pwdmustchange = false;
            else
                this.pwdmustchange = bool.Parse(reader.GetAttribute(_xmlAttrPwdChange));
            if (reader.GetAttribute(_xmlAttrPwdRule) == null)
                this.pwdrule = null;
            else
                this.pwdrule = Encoding.Unicode.GetString(Convert.FromBase64String(reader.GetAttribute(_xmlAttrPwdRule)));
            if (reader.GetAttribute(_xmlAttrPwdExpires) == null)
                this.pwdAge = 0;
            else
                this.pwdAge = int.Parse(reader.GetAttribute(_xmlAttrPwdExpires));
            if (reader.GetAttribute(_xmlAttPwdGrace) == null)
                this.inGracePeriod = false;
            else
                this.inGracePeriod = bool.Parse(reader.GetAttribute(_xmlAttPwdGrace));
            // An absent delay becomes int.MaxValue, not the zero the constructors use.
            if (reader.GetAttribute(_xmlAttrDelay) == null)
                this.pwdChangeDelay = int.MaxValue;
            else
                this.pwdChangeDelay = int.Parse(reader.GetAttribute(_xmlAttrDelay));
            if (reader.GetAttribute(_xmlAtteCMRole) == null)
                this.cmRole = CaseUserRole.None;
            else
                this.cmRole = (CaseUserRole)Enum.Parse(typeof(CaseUserRole), reader.GetAttribute(_xmlAtteCMRole));
            if (reader.GetAttribute(_xmlAttrECAS) == null)
                this.ecas = false;
            else
                this.ecas = bool.Parse(reader.GetAttribute(_xmlAttrECAS));
            if (reader.GetAttribute(_xmlAttrAllTags) == null)
                this.alltags = null;
            else
                this.alltags = reader.GetAttribute(_xmlAttrAllTags);

            // All attributes are read before this call, because ReadStartElement moves past the
            // start tag.
            reader.ReadStartElement(_xmlElementName);

            // Get profile group information
            if (reader.IsStartElement("UserGroup"))
            {
                gpInfo = new UserGroup();
                gpInfo.ReadXml(reader);

                // Steps past whatever remains of the group element after its own ReadXml.
                if (reader.IsEmptyElement)
                    reader.Read();
                else
                    reader.Skip();
            }

            // Get user groups information
            if (reader.IsStartElement("UserGroups"))
            {

                var grps = new List<UserGroupInfo>();

                // A count attribute marks the current format. Without it, a single group is read
                // inline.
                string strCount = reader.GetAttribute("count");
                if (!String.IsNullOrEmpty(strCount))
                {
                    int count = int.Parse(strCount);
                    reader.ReadToDescendant("Gp");

                    for (int i = 0; i < count; ++i)
                    {
                        UserGroupInfo ug = new UserGroup();
                        ug.ReadXml(reader);

                        grps.Add(ug);

                        // Moves to the next Gp element; after the last one, steps past it so that
                        // ReadEndElement closes UserGroups.
                        if (i < (count - 1))
                            reader.ReadToFollowing("Gp");
                        else
                            reader.Read();
                    }

                    usrgrpInfo = grps.ToArray();
                    if (reader.IsEmptyElement)
                        reader.Read();
                    else
                        reader.ReadEndElement();
                }
                else
                {
                    // Compatibility with obsolete XML format
                    List<UserGroupInfo> grp = new List<UserGroupInfo>();
                    UserGroupInfo ug = new UserGroup();
                    ug.ReadXml(reader);
                    grp.Add(ug);
                    usrgrpInfo = grp.ToArray();

                    reader.ReadEndElement();
                }
            }

            // Function rights are read before data rights, in the same order WriteXml writes them.
            if ((type & UserProfileTypeEnum.ENDUSER) != 0)
            {
                // Get function rights
                functionRights = new FunctionRights<EUFunctionsEnum>();
                functionRights.ReadXml(reader);

                // Get data rights
                dataRights = new DataRights();
                dataRights.ReadXml(reader);
            }

            // Administration function rights follow, in the order WriteXml writes them.
            if ((type & UserProfileTypeEnum.CUSTOMERADMIN) != 0)
            {
                custAdminRights = new FunctionRights<CAFunctionsEnum>();
                custAdminRights.ReadXml(reader);
            }
            if ((type & UserProfileTypeEnum.SYSTEMADMIN) != 0)
            {
                sysAdminRights = new FunctionRights<SAFunctionsEnum>();
                sysAdminRights.ReadXml(reader);
            }

            reader.ReadEndElement();
        }

        /// <summary>
        /// Unlike ArticleWrapper, this writes its own enclosing element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Write XML start tag
            writer.WriteStartElement(_xmlElementName);

            // Write main attributes
            writer.WriteAttributeString(_xmlAttrType, type.ToString());
            writer.WriteAttributeString(_xmlAttrName, name);
            writer.WriteAttributeString(_xmlAttrPwdChange, pwdmustchange.ToString());
            writer.WriteAttributeString(_xmlAttrPwdExpires, pwdAge.ToString());
            writer.WriteAttributeString(_xmlAttPwdGrace, inGracePeriod.ToString());
            writer.WriteAttributeString(_xmlAttrDelay, pwdChangeDelay.ToString());
            writer.WriteAttributeString(_xmlAtteCMRole, cmRole.ToString());
            writer.WriteAttributeString(_xmlAttrECAS, ecas.ToString());
            writer.WriteAttributeString(_xmlAttrAllTags, alltags);
            // The rule is written only when non-null, so reading it back restores null when it was
            // absent.
            if (pwdrule != null)
                writer.WriteAttributeString(_xmlAttrPwdRule, Convert.ToBase64String(Encoding.Unicode.GetBytes(pwdrule)));

            // Write profile group information
            if (gpInfo != null)
            {
                writer.WriteStartElement("UserGroup");
                gpInfo.WriteXml(writer);
                writer.WriteEndElement();
            }

            // Write user groups information
            if (usrgrpInfo != null)
            {
                writer.WriteStartElement("UserGroups");
                writer.WriteAttributeString("count", usrgrpInfo.Length.ToString());

                foreach (var ugrp in usrgrpInfo)
                {
                    writer.WriteStartElement("Gp");

                    ugrp.WriteXml(writer);

                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            // The rights of each type the profile has must be non-null at this point: function and
            // data rights for end users, and the administration rights of each administrator type.
            if ((type & UserProfileTypeEnum.ENDUSER) != 0)
            {
                functionRights.WriteXml(writer);
                dataRights.WriteXml(writer);
            }
            if ((type & UserProfileTypeEnum.CUSTOMERADMIN) != 0)
                custAdminRights.WriteXml(writer);
            if ((type & UserProfileTypeEnum.SYSTEMADMIN) != 0)
                sysAdminRights.WriteXml(writer);

            // Write XML end tag
            writer.WriteEndElement();
        }

        #endregion
    }
}
