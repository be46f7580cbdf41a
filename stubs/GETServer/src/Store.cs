// Stand-in for the GET server: the data it serves, held in memory and loaded at start from GETServer.data.xml
// (business dictionary, entities and relations and the other names of relation types, users and their settings,
// notifications, releases, languages, alert descriptions, case rights and cases, filters, upload schemas and uploads), the
// details of alerts, and the sessions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Com.Sydevan.GET.BusinessLayer.Admin;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Helpers;
using Com.Sydevan.GET.BusinessLayer.Other;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.Utilities;

namespace GETServer
{
    /// <summary>A user of the data file, with the descriptor that its sign-in answers.</summary>
    public class User
    {
        public int Id;
        public string Login, Password, First, Last;
        public int Group;
        public int Exports; // how many records the user may still export (its quota, less those exported)
        public UserDescriptor Descriptor, EcasDescriptor; // the profile a sign-in answers, and the same as an ECAS profile
        public Token Token;
        public bool SignedIn;
        public SettingsData Settings;
        /// <summary>The notifications (by their place in Store.Notifications) carried to the user in this session.</summary>
        public readonly HashSet<int> Notified = new HashSet<int>();

        /// <summary>The user's operating programmes: the tags of its profile.</summary>
        public string[] OpIds
        {
            get { return Descriptor.Profile.AllTags.Split(';'); }
        }

        /// <summary>The user as cases name it, with its role (supervisor 3, guest 1) on each of its operating programmes.</summary>
        public CmUserInfo Info
        {
            get
            {
                CmUserInfo i = new CmUserInfo { ID = Id, FirstName = First, LastName = Last, Company = "Stand-in", Department = "Group " + Group,
                    OpidRoleDict = new SerializableDictionary<string, int>() };
                foreach (string op in OpIds)
                    i.OpidRoleDict[op] = Descriptor.Profile.CaseManagementRole.ToString() == "Supervisor" ? 3 : 1;
                return i;
            }
        }
    }

    /// <summary>A notification of the data file and the users it is for (all when none are named).</summary>
    public class Notice
    {
        public NotificationType Type;
        public string Title, Text;
        public string[] Users;
    }

    /// <summary>A saved user filter and its owner.</summary>
    public class StoredFilter
    {
        public int Owner;
        public UserFilter Filter;
    }

    /// <summary>An uploaded file: what BeginDataUpload announced, and the bytes received so far.</summary>
    public class Upload
    {
        public int Id, Owner, Xsd;
        public string Name, Path, Description, OpId, Computer;
        public string Error; // why the upload is in error (bad checksum, or its file fails its schema); null when not
        public byte[] Checksum;
        public long Size;
        public DateTime Modified, Created, Uploaded;
        public DateTime Touched = DateTime.Now; // when it was announced or last got a chunk
        public MemoryStream Data = new MemoryStream();
        public bool Complete, Deleted;
    }

    public static class Store
    {
        public const string Ns = "http://GET.sydevan.com/";
        public const string Version = "1.1.0.1600";

        /// <summary>Every web method runs under this lock: the data is shared by all requests.</summary>
        public static readonly object Lock = new object();

        public static BODictionary Dictionary;
        public static string DictionaryHash;
        public static readonly List<BOEntity> Entities = new List<BOEntity>();
        public static readonly List<BORelation> Relations = new List<BORelation>();
        public static readonly List<User> Users = new List<User>();
        public static readonly List<CmCase> Cases = new List<CmCase>();
        public static readonly List<StoredFilter> Filters = new List<StoredFilter>();
        public static readonly Dictionary<int, string[]> Xsds = new Dictionary<int, string[]>();
        public static readonly List<Upload> Uploads = new List<Upload>();
        public static readonly List<CaseMgmtFilterEntry> CaseFilters = new List<CaseMgmtFilterEntry>();
        public static readonly List<Notice> Notifications = new List<Notice>();
        public static readonly List<ReleaseDescriptor> Releases = new List<ReleaseDescriptor>();
        public static readonly List<Language> Languages = new List<Language>();
        public static readonly List<DescriptionPair> AlertDescriptions = new List<DescriptionPair>();
        public static readonly List<CmRoleRight> RoleRights = new List<CmRoleRight>();
        /// <summary>The other names of relation types: their relations are copies, left out of walks over every type.</summary>
        public static readonly HashSet<string> OtherNames = new HashSet<string>();

        static Store()
        {
            Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GETServer.data.xml"));
        }

        public static void Load(string file)
        {
            XDocument doc = XDocument.Load(file);
            XElement root = doc.Root;

            // each other name of a relation type is a copy of its definition (ends swapped for a reverse one)
            XElement relationDefs = root.Element("BODictionary").Element("Relations");
            foreach (XElement n in root.Element("RelationNames").Elements("Name"))
            {
                XElement def = new XElement(relationDefs.Elements("Relation").Single(r => (string)r.Attribute("name") == (string)n.Attribute("of")));
                def.SetAttributeValue("name", (string)n.Attribute("name"));
                if ((bool?)n.Attribute("reverse") == true)
                    foreach (string[] ends in new[] { new[] { "source", "target" }, new[] { "sourceRole", "targetRole" } })
                    {
                        string s = (string)def.Attribute(ends[0]);
                        def.SetAttributeValue(ends[0], (string)def.Attribute(ends[1]));
                        def.SetAttributeValue(ends[1], s);
                    }
                relationDefs.Add(def);
                OtherNames.Add((string)n.Attribute("name"));
            }

            Dictionary = Read<BODictionary>(root.Element("BODictionary"));
            BODictionary.Instance = Dictionary;
            DictionaryHash = BODictionary.InstanceHash;

            Entities.AddRange(Read<ArrayContainer<BO>>(root.Element("Entities")).Array.Cast<BOEntity>());
            // an alert's details, its "<alert>_XML" property, in the client's alert-details form 1.0: the entity's other scores
            // of the alert's family (its name up to the last "_", e.g. AR_PRJ_)
            foreach (BOEntity e in Entities)
                foreach (string xml in e.Type.Properties.Keys.Where(k => k.EndsWith("_XML")).ToList())
                {
                    string alert = xml.Substring(0, xml.Length - 4), family = alert.Substring(0, alert.LastIndexOf('_') + 1);
                    if (e.HasPropertyValue(alert) && e[alert] != null)
                        e.Properties[xml] = new XElement("Data", new XAttribute("version", "1.0"), new XElement("Values", e.Properties
                            .Where(p => p.Key.StartsWith(family) && p.Key != alert && !p.Key.EndsWith("_XML") && p.Value != null).Select(p => new XElement("Value",
                                new XAttribute("name", "m_property_" + p.Key), new XAttribute("type", "float"), Convert.ToString(p.Value, CultureInfo.InvariantCulture))))).ToString(SaveOptions.DisableFormatting);
                }
            foreach (BORelation r in Read<ArrayContainer<BO>>(root.Element("Relations")).Array.Cast<BORelation>())
            {
                // the relation's ends become the stored entities, so that filters on them see their properties
                r.SourceEntity = Entity(r.SourceID) ?? r.SourceEntity;
                r.DestEntity = Entity(r.DestID) ?? r.DestEntity;
                Relations.Add(r);
            }
            foreach (XElement n in root.Element("RelationNames").Elements("Name"))
            {
                BORelationDef def = Dictionary.Relations[(string)n.Attribute("name")];
                bool reverse = (bool?)n.Attribute("reverse") == true;
                foreach (BORelation r in Relations.Where(x => x.TypeName == (string)n.Attribute("of")).ToList())
                {
                    BORelation copy = new BORelation(def, r.ID, reverse ? r.DestEntity : r.SourceEntity, reverse ? r.SourceEntity : r.DestEntity);
                    foreach (var p in r.Properties)
                        copy.Properties[p.Key] = p.Value;
                    Relations.Add(copy);
                }
            }

            SettingsData defaults = Read<SettingsData>(root.Element("DefaultSettings"));

            foreach (XElement u in root.Element("Users").Elements("User"))
            {
                // the profile carries the password rule as the client reads it: Base64 of its UTF-16 text
                u.Element("UDesc").Element("UserProfile").SetAttributeValue("pwdrule", Convert.ToBase64String(Encoding.Unicode.GetBytes((string)u.Attribute("pwdrule"))));
                User user = new User
                {
                    Id = (int)u.Attribute("id"), Login = (string)u.Attribute("login"), Password = (string)u.Attribute("password"),
                    First = (string)u.Attribute("first"), Last = (string)u.Attribute("last"), Group = (int)u.Attribute("group"), Exports = (int)u.Attribute("exports"),
                    Descriptor = Read<UserDescriptor>(u.Element("UDesc")), Settings = (SettingsData)defaults.Clone(),
                };
                user.Settings.SetValue("General.LastLoginName", user.Login);
                // the user's own settings, over the defaults
                foreach (XElement s in u.Elements("Settings").Elements("Entry"))
                    user.Settings.Add((string)s.Attribute("key"), (string)s.Attribute("type"), s.Value);
                u.Element("UDesc").Element("UserProfile").SetAttributeValue("ecas", true);
                user.EcasDescriptor = Read<UserDescriptor>(u.Element("UDesc"));
                Users.Add(user);
            }

            foreach (XElement n in root.Element("Notifications").Elements("Notification"))
                Notifications.Add(new Notice
                {
                    Type = (NotificationType)Enum.Parse(typeof(NotificationType), (string)n.Attribute("type")), Title = (string)n.Attribute("title"),
                    Text = n.Value, Users = ((string)n.Attribute("users") ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries),
                });

            foreach (XElement r in root.Element("Releases").Elements("Release"))
                Releases.Add(new ReleaseDescriptor((string)r.Attribute("version"), (short)(int)r.Attribute("patch"), (DateTime)r.Attribute("date"), (string)r.Attribute("file"), r.Value));

            Languages.AddRange(root.Element("Languages").Elements("Language").Select(l => new Language((string)l.Attribute("code"), l.Value)));
            AlertDescriptions.AddRange(root.Element("AlertDescriptions").Elements("Description").Select(d => new DescriptionPair((string)d.Attribute("type"), (string)d.Attribute("property"), d.Value)));

            foreach (XElement r in root.Element("CaseRoleRights").Elements("Role"))
                foreach (string f in ((string)r.Attribute("functions")).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    RoleRights.Add(new CmRoleRight
                    {
                        RoleRightId = RoleRights.Count + 1, RoleType = new CmRoleType { RoleTypeId = (int)r.Attribute("id"), Name = (string)r.Attribute("name") },
                        Function = new CmFunction { FunctionId = RoleRights.Count + 1, Name = f, Description = "m_" + f, IsAllowedFunctionByDefault = true },
                    });

            foreach (XElement c in root.Element("Cases").Elements("Case"))
            {
                User creator = UserById((int)c.Attribute("creator"));
                CmCase cm = CaseBook.New(creator, (string)c.Attribute("botype"), (int)c.Attribute("boid"), ((string)c.Attribute("title")).EncodeToBase64String(),
                    ((string)c.Attribute("description")).EncodeToBase64String(), (string)c.Attribute("opid"), DateTimeOffset.Parse((string)c.Attribute("created")));
                foreach (XElement m in c.Elements("Comment"))
                    cm.CaseCommentList.Add(new CmCaseComment { CommentTitle = (string)m.Attribute("title"), CommentDescription = m.Value,
                        CommentDate = DateTimeOffset.Parse((string)m.Attribute("date")), UserCommentInfo = UserById((int)m.Attribute("user")).Info });
            }

            foreach (XElement f in root.Element("Filters").Elements("Filter"))
                Filters.Add(new StoredFilter
                {
                    Owner = (int)f.Attribute("user"),
                    Filter = new UserFilter((int)f.Attribute("id"), (string)f.Attribute("target"),
                        (UserFilterTask)Enum.Parse(typeof(UserFilterTask), (string)f.Attribute("task")), (string)f.Attribute("name"),
                        Convert.ToBase64String(Encoding.UTF8.GetBytes(f.Value)), DateTime.Now, DateTime.Now),
                });

            foreach (XElement x in root.Element("UploadXsds").Elements("Xsd"))
                Xsds[(int)x.Attribute("id")] = new[] { (string)x.Attribute("name"), x.Value, (string)x.Attribute("type") ?? "0" };

            // files uploaded before the server started, as the client sends them (zipped), processed
            foreach (XElement x in root.Element("Uploads").Elements("Upload"))
            {
                DateTime date = (DateTime)x.Attribute("date");
                Upload up = new Upload { Id = (int)x.Attribute("id"), Owner = (int)x.Attribute("user"), Xsd = (int)x.Attribute("xsd"), OpId = (string)x.Attribute("opid"),
                    Name = (string)x.Attribute("name"), Size = Encoding.UTF8.GetByteCount(x.Value), Modified = date, Created = date, Uploaded = date, Complete = true };
                byte[] zip = Zip(up.Name, x.Value);
                up.Data.Write(zip, 0, zip.Length);
                using (MD5 md5 = MD5.Create())
                    up.Checksum = md5.ComputeHash(up.Data.ToArray());
                up.Error = AuthService.Process(up);
                Uploads.Add(up);
            }
        }

        /// <summary>A zip archive of one text file, as the client sends files and reads schemas.</summary>
        public static byte[] Zip(string name, string text)
        {
            MemoryStream zip = new MemoryStream();
            using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            using (StreamWriter w = new StreamWriter(archive.CreateEntry(name).Open(), new UTF8Encoding(false)))
                w.Write(text);
            return zip.ToArray();
        }

        /// <summary>Reads an element of the data file with the wire type's own reader.</summary>
        public static T Read<T>(XElement e) where T : System.Xml.Serialization.IXmlSerializable, new()
        {
            T t = new T();
            using (XmlReader reader = XmlReader.Create(new StringReader(e.ToString()), new XmlReaderSettings { IgnoreWhitespace = true, IgnoreComments = true }))
            {
                reader.MoveToContent();
                t.ReadXml(reader);
            }
            return t;
        }

        public static BOEntity Entity(int id)
        {
            return Entities.FirstOrDefault(e => e.ID == id);
        }

        public static User UserById(long? id)
        {
            return Users.FirstOrDefault(u => u.Id == id);
        }

        /// <summary>The user that the client's session chunk names (login and machine id), or null.</summary>
        public static User UserOf(string cid)
        {
            try
            {
                string login = ClientID.DecodeFromChunk(cid).Login;
                return Users.FirstOrDefault(u => string.Equals(u.Login, login, StringComparison.OrdinalIgnoreCase));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>The signed-in user of the session, or null.</summary>
        public static User Session(string cid)
        {
            User u = UserOf(cid);
            return u != null && u.SignedIn ? u : null;
        }
    }
}
