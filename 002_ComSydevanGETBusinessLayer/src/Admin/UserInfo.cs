/*
 * Holds a user account's ID, names, company, department, contact, login, profile and group IDs,
 * status flags, validity and case-management role data, and writes part of this as XML attributes.
 * The parameterless constructor sets sentinel defaults, and the other constructors chain through
 * it via the internal ID constructor. FullName and CompanyDepartment build display text from the
 * stored fields. WriteXml and ReadXml use the same attribute names, so an element written by one
 * can be read by the other.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;

using Com.Sydevan.GET.BusinessLayer.CaseManagement;
using Com.Sydevan.GET.BusinessLayer.Security;

namespace Com.Sydevan.GET.BusinessLayer.Admin
{
    public class UserInfo : IXmlSerializable
    {
        /// <summary>
        /// long.MinValue marks a user whose ID has not been set; the parameterless constructor
        /// starts with it.
        /// </summary>
        public const long NoID = long.MinValue;

        private long id;
        private string firstname;
        private string lastname;
        private string company;
        private string department;
        private string contact;
        private string pwd;
        private string login;
        private int profid;
        private int gpid;
        private bool disabled;
        private bool banned;
        private UserValidityInfo validity;
        private CaseUserRole caseManagementRole;
        private int cmroleid;
        private bool ecas;

        /// <summary>
        /// -1 means the count was not loaded, and WriteXml then leaves out the attribute.
        /// </summary>
        protected int outstandingCases = -1;

        /// <summary>
        /// Fields not set here keep the language defaults: group and role IDs are 0 and the other
        /// strings are null. The profile ID starts at -1.
        /// </summary>
        public UserInfo()
        {
            id = NoID;
            firstname = lastname = pwd = login = null;
            profid = -1;
            banned = disabled = false;
            validity = null;
        }

        internal UserInfo(int id)
            : this()
        {
            // The int argument widens into the long field without loss.
            this.id = id;
        }

        /// <summary>
        /// Used to load only additionnal fields needed in "My Cases" service call
        /// </summary>
        public UserInfo(int id, string login, string first, string last, int outstandingCases )
            : this(id)
        {
            // Fills only the ID, login, names and outstanding case count; the profile stays -1 and
            // the other fields keep their defaults.
            this.login = login;
            this.firstname = first;
            this.lastname = last;
            this.outstandingCases = outstandingCases;
        }

        public UserInfo(int id, string login, string pwd, string firstname, string lastname, string company, string department, string contact, 
            int profid, int gpid, bool disabled, bool banned, UserValidityInfo validity, int cmRoleId, bool ecas, int outstandingCases = 0)
            : this(id)
        {
            // disabled and banned are reset first and then set from the parameters below, so they
            // end up with the passed values. outstandingCases defaults to 0 here, which WriteXml
            // does write, unlike the -1 left by the parameterless constructor. pwd, the group ID,
            // validity and ecas are stored, but WriteXml does not write them.
            this.firstname = firstname;
            this.lastname = lastname;
            this.company = company;
            this.department = department;
            this.contact = contact;
            this.pwd = pwd;
            this.login = login;
            this.profid = profid;
            this.gpid = gpid;
            this.disabled = false;
            this.banned = false;
            this.validity = validity;
            this.cmroleid = cmRoleId;
            this.ecas = ecas;
            this.disabled = disabled;
            this.banned = banned;
            this.outstandingCases = outstandingCases;
        }


        #region Properties
        public long ID
        {
            get
            {
                return id;
            }
        }

        /// <summary>
        /// Joins first and last name with a space and trims the result, so "Ann" with a null last
        /// name gives "Ann". When both are null or empty, the login is returned, and it may itself
        /// be null.
        /// </summary>
        public string FullName
        {
            get
            {
                string s = string.Format("{0} {1}", firstname, lastname).Trim();
		
                if (!string.IsNullOrEmpty(s))
                    return s;
		
                // No Full Name available
                return login;
            }
        }

        /// <summary>
        /// Gives "Acme / Sales" when both are set, only one of them when the other is null or
        /// empty, and an empty string when neither is set.
        /// </summary>
        public string CompanyDepartment
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                if (!string.IsNullOrEmpty(Company))
                {
                    sb.Append(Company);
                    if (!string.IsNullOrEmpty(Department))
                        sb.Append(" / ");
                }
                if (!string.IsNullOrEmpty(Department))
                    sb.Append(Department);
                return sb.ToString().Trim();
            }
        }

        public string FirstName
        {
            get
            {
                return firstname;
            }
            set
            {
                firstname = value;
            }
        }

        public string LastName
        {
            get
            {
                return lastname;
            }
            set
            {
                lastname = value;
            }
        }

        public string Company
        {
            get
            {
                return company;
            }
            set
            {
                company = value;
            }
        }

        public string Department
        {
            get
            {
                return department;
            }
            set
            {
                department = value;
            }
        }

        public string ContactAddress
        {
            get
            {
                return contact;
            }
            set
            {
                contact = value;
            }
        }

        public string Login
        {
            get
            {
                return login;
            }
            set
            {
                login = value;
            }
        }

        public bool Disabled
        {
            get
            {
                return disabled;
            }
            set
            {
                disabled = value;
            }
        }

        public bool Banned
        {
            get
            {
                return banned;
            }
            set
            {
                banned = value;
            }
        }

        public int ProfileID
        {
            get
            {
                return profid;
            }
            set
            {
                profid = value;
            }
        }

        public int GroupID
        {
            get
            {
                return gpid;
            }
            set
            {
                gpid = value;
            }
        }

        public UserValidityInfo Validity
        {
            get
            {
                return validity;
            }
            set
            {
                validity = value;
            }
        }

        [Obsolete("Old case management role, please see CMRoleId for new case management")]
        public CaseUserRole CaseManagementRole
        {
            get
            {
                return caseManagementRole;
            }
            set
            {
                caseManagementRole = value;
            }
        }

        public int CMRoleId
        {
            get
            {
                return cmroleid;
            }
            set
            {
                cmroleid = value;
            }
        }

        public int OutstandingCases
        {
            get
            {
                return outstandingCases;
            }
            set
            {
                outstandingCases = value;
            }
        }
        #endregion

        #region IXmlSerializable Membres

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The id attribute is required: if it is missing, long.Parse throws. Every other attribute
        /// is optional, and a missing one leaves the field's current value, so reading into a
        /// reused object can keep old data. A malformed number or boolean throws. The final Read
        /// moves past the element, which holds only attributes.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            id = long.Parse(reader.GetAttribute("id"));

            if (reader.GetAttribute("banned") != null)
                banned = bool.Parse(reader.GetAttribute("banned"));

            if (reader.GetAttribute("disabled") != null)
                disabled = bool.Parse(reader.GetAttribute("disabled"));

            if (reader.GetAttribute("firstname") != null)
                firstname = reader.GetAttribute("firstname");

            if (reader.GetAttribute("lastname") != null)
                lastname = reader.GetAttribute("lastname");

            if (reader.GetAttribute("company") != null)
                company = reader.GetAttribute("company");

            if (reader.GetAttribute("department") != null)
                department = reader.GetAttribute("department");

            if (reader.GetAttribute("contact") != null)
                contact = reader.GetAttribute("contact");

            if (reader.GetAttribute("login") != null)
                login = reader.GetAttribute("login");

            if (reader.GetAttribute("profid") != null)
                profid = int.Parse(reader.GetAttribute("profid"));

            // The old role is read as a byte, matching the byte cast in WriteXml.
            if (reader.GetAttribute("caseManagementRole") != null)
                caseManagementRole = (CaseUserRole)(byte.Parse(reader.GetAttribute("caseManagementRole")));

            if (reader.GetAttribute("cmroleid") != null)
                cmroleid = int.Parse(reader.GetAttribute("cmroleid"));

            if (reader.GetAttribute("outstandingCases") != null)
                outstandingCases = int.Parse(reader.GetAttribute("outstandingCases"));

            reader.Read();
        }

        /// <summary>
        /// Writes attributes on the element the caller has opened. id, banned, disabled, profid,
        /// caseManagementRole and cmroleid are always written, but null or empty strings are
        /// skipped, so ReadXml leaves those fields as they were. banned and disabled are written as
        /// "True" or "False", which bool.Parse accepts.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("id", id.ToString());
            writer.WriteAttributeString("banned", banned.ToString());
            writer.WriteAttributeString("disabled", disabled.ToString());

            if (!string.IsNullOrEmpty(firstname))
                writer.WriteAttributeString("firstname", firstname);

            if (!string.IsNullOrEmpty(lastname))
                writer.WriteAttributeString("lastname", lastname);

            if (!string.IsNullOrEmpty(login))
                writer.WriteAttributeString("login", login);

            if (!string.IsNullOrEmpty(company))
                writer.WriteAttributeString("company", company);

            if (!string.IsNullOrEmpty(department))
                writer.WriteAttributeString("department", department);

            if (!string.IsNullOrEmpty(contact))
                writer.WriteAttributeString("contact", contact);

            writer.WriteAttributeString("profid", profid.ToString());
            writer.WriteAttributeString("caseManagementRole",((byte)caseManagementRole).ToString());
            writer.WriteAttributeString("cmroleid", cmroleid.ToString());
            if(outstandingCases != -1)
                writer.WriteAttributeString("outstandingCases", outstandingCases.ToString());

        }

        #endregion

        
    }
}
