// Stand-in for the GET server: the authentication service (AuthService.asmx), with the web methods the client's
// AuthServiceProxy calls. This file: version, status, licence (always refused), sign-in of the data file's users,
// sessions, users and their groups, client updates and exports. The other parts of the class are beside it.
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Services;
using Com.Sydevan.GET.BusinessLayer.Admin;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Communication.Containers;
using Com.Sydevan.GET.BusinessLayer.Other;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.Utilities;

namespace GETServer
{
    [WebService(Namespace = Store.Ns), WebServiceBinding(Name = "AuthServiceSoap", ConformsTo = WsiProfiles.None)]
    public partial class AuthService : Service
    {
        [WebMethod] public string GetVersion() { return Store.Version; }
        [WebMethod] public string GetInstanceName() { return "GETServer stand-in"; }
        [WebMethod] public ServerStatus GetServerStatus() { return ServerStatus.Online; }

        [WebMethod]
        public DataResponse<ClientValidationInfo> GetClientValidationInfo()
        {
            return Ok(new ClientValidationInfo(true, true, new Version(1, 0), true));
        }

        /// <summary>The stand-in has no licence: it always refuses, and the client's licence check stays in force.</summary>
        [WebMethod] public LicenseMode GetLicenseMode() { return LicenseMode.InvalidServerLicense; }

        [WebMethod]
        public byte LoginExists(string cidchunk)
        {
            return (byte)Locked(() => Store.UserOf(cidchunk) != null ? LoginStatusEnum.Valid : LoginStatusEnum.NotFound);
        }

        /// <summary>A fresh random token per sign-in; the password comes back scrambled with it.</summary>
        [WebMethod]
        public Token AskToken(string cidchunk)
        {
            return Locked(() =>
            {
                User u = Store.UserOf(cidchunk);
                Token t = Token.RandomizeToken();
                if (u != null)
                    u.Token = t;
                return t;
            });
        }

        /// <summary>Accepts the data file's password (scrambled with the token) or a desktop ticket of the ECAS stand-in (then
        /// the user's profile is an ECAS one).</summary>
        [WebMethod]
        public UserDescriptor Authenticate(string cidchunk, string scrambledpwd, bool requestLimitedAccess)
        {
            return Locked(() =>
            {
                User u = Store.UserOf(cidchunk);
                if (u == null)
                    return new UserDescriptor(AuthenticationFailErrorCodeEnum.UnknownUserInSystem);
                bool ticket = Cas.TakeDesktopTicket(scrambledpwd) == u.Login;
                if (!ticket && (u.Token == null || u.Token.Unscramble(scrambledpwd) != u.Password))
                    return new UserDescriptor(AuthenticationFailErrorCodeEnum.WrongPasswordForUser);
                u.SignedIn = true;
                u.Notified.Clear();
                return new UserDescriptor((ticket ? u.EcasDescriptor : u.Descriptor).Profile, requestLimitedAccess ? DataAccessLevel.LimitedAccess : u.Descriptor.AccessLevel);
            });
        }

        [WebMethod]
        public bool Disconnect(string cidchunk)
        {
            return Locked(() =>
            {
                User u = Store.UserOf(cidchunk);
                if (u != null)
                    u.SignedIn = false;
                return u != null;
            });
        }

        [WebMethod]
        public DataResponse<BooleanContent> SessionExists(string cidstr)
        {
            return Locked(() => Bool(Store.Session(cidstr) != null));
        }

        /// <summary>SETPWD;old;new (each part and the whole XOR-ed with the machine id): changes the password, no longer forced to
        /// change nor in its grace period, valid again for its full age (the days left, ChangeDelay, back to PasswordAge). A failure
        /// answers a code, which the client shows by its text m_Cmd_&lt;command&gt;_&lt;code&gt;.</summary>
        [WebMethod]
        public UserDescriptor ExecuteCommand(string cidchunk, string command)
        {
            return Do(cidchunk, u =>
            {
                ClientID id = ClientID.DecodeFromChunk(cidchunk);
                string[] parts = id._dtos(command).Split(';');
                if (parts[0] != "SETPWD" || parts.Length != 3)
                    return new UserDescriptor(AuthenticationFailErrorCodeEnum.UnknownCommand, parts[0], "UnknownCommand");
                if (id._dtos(parts[1]) != u.Password)
                    return new UserDescriptor(AuthenticationFailErrorCodeEnum.CommandFailed, parts[0], "WrongPassword");
                u.Password = id._dtos(parts[2]);
                u.Descriptor.Profile.PasswordMustChange = u.Descriptor.Profile.PasswordInGracePeriod = false;
                u.Descriptor.Profile.ChangeDelay = u.Descriptor.Profile.PasswordAge;
                return new UserDescriptor(u.Descriptor.Profile, u.Descriptor.AccessLevel);
            }, new UserDescriptor(AuthenticationFailErrorCodeEnum.AuthenticationRequired));
        }

        /// <summary>The user's groups, one per operating programme of the profile (tagged by it), each with the user's case role on it.</summary>
        [WebMethod]
        public DataResponse<GroupMap> GetUserGroupMap(string cidstr)
        {
            return Run(cidstr, u =>
            {
                GroupMap map = new GroupMap();
                foreach (var op in u.Info.OpidRoleDict)
                    map.Add(new GroupMapElement(map.Elements.Count() + 1, op.Key, op.Key, op.Value, u.Descriptor.Profile.CaseManagementRole.ToString()));
                return Ok(map);
            });
        }

        // export quota: the user's (data file) less what the user exported since the server started
        [WebMethod] public DataResponse<BooleanContent> RequestExports(string cidchunk, int exports) { return Run(cidchunk, u => Bool(exports <= u.Exports)); }
        [WebMethod]
        public bool ConsumeExports(string cidchunk, int exports)
        {
            return Do(cidchunk, u =>
            {
                if (exports > u.Exports)
                    return false;
                u.Exports -= exports;
                return true;
            });
        }

        // client updates: the releases of the data file, each as ReleaseDescriptor's text, Base64-encoded (an empty text
        // when there is none); the updater's address is the release's file under Updates/ on this server
        static string Encoded(ReleaseDescriptor r) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(r == null ? "" : r.ToString())); }
        static string FileUrl(ReleaseDescriptor r) { return r == null ? null : new Uri(HttpContext.Current.Request.Url, "Updates/" + r.FileName).ToString(); }
        static ReleaseDescriptor Latest(Func<ReleaseDescriptor, bool> which) { return Store.Releases.Where(which).OrderBy(r => r.Version).ThenBy(r => r.PatchNumber).LastOrDefault(); }

        [WebMethod] public string LatestReleaseVersion(string clientid) { return Do(clientid, u => Encoded(Latest(r => true))); }
        [WebMethod] public string LatestPatchForRelease(string clientid, string version) { return Do(clientid, u => Encoded(Latest(r => r.PatchNumber > 0 && r.Version == new Version(version)))); }
        [WebMethod] public string UpdaterURL(string clientid) { return Do(clientid, u => FileUrl(Latest(r => true))); }
        [WebMethod] public string UpdaterURLForVersion(string clientid, string version, short patch) { return Do(clientid, u => FileUrl(Latest(r => r.Version == new Version(version) && r.PatchNumber == patch))); }

        [WebMethod] public System.Data.DataSet FetchDataSetGeneric(string cidstr, string opDesc, string spName, string spParams) { return Do(cidstr, u => Procedures.Run(spName, spParams)); }

        // user settings (key and value) and saved filters, per user
        [WebMethod] public int UpdateUserSettings(string clientId, string keyname, string value) { return Do(clientId, u => { u.Settings.SetValue(keyname, value); return 1; }); }
        [WebMethod] public DataResponse<SettingsData> GetUserSettings(string clientId) { return Run(clientId, u => Ok(u.Settings)); }
        [WebMethod] public DataResponse<SettingsData> SaveUserSettings(string clientId, SettingsData settings) { return Run(clientId, u => Ok(u.Settings = settings ?? new SettingsData())); }

        [WebMethod] public DataResponse<ArrayContainer<UserFilter>> LoadUserFilters(string cidstr) { return Run(cidstr, u => List(Store.Filters.Where(f => f.Owner == u.Id).Select(f => f.Filter))); }

        /// <summary>Creates the filter (id -1) or replaces the user's filter of that id.</summary>
        [WebMethod]
        public DataResponse<UserFilter> CreateUpdateFilter(string cidstr, int filterid, string name, UserFilterTask task, string target, string content)
        {
            return Run(cidstr, u =>
            {
                StoredFilter old = Store.Filters.FirstOrDefault(f => f.Filter.ID == filterid);
                if (old != null && old.Owner != u.Id)
                    return No<UserFilter>(ResponseStatus.AccessForbidden, "Not your filter");
                int id = old != null ? filterid : Store.Filters.Select(f => f.Filter.ID).DefaultIfEmpty(0).Max() + 1;
                UserFilter uf = new UserFilter(id, target, task, name, content, old != null ? old.Filter.CreationDate : DateTime.Now, DateTime.Now);
                Store.Filters.Remove(old);
                Store.Filters.Add(new StoredFilter { Owner = u.Id, Filter = uf });
                return Ok(uf);
            });
        }

        [WebMethod] public bool RemoveFilter(string cidstr, int filterid) { return Do(cidstr, u => Store.Filters.RemoveAll(f => f.Owner == u.Id && f.Filter.ID == filterid) > 0); }

        /// <summary>The languages the client's translations come in (those of the data file).</summary>
        [WebMethod] public DataResponse<ArrayContainer<Language>> GetAvailableLanguages() { return Locked(() => List(Store.Languages)); }

        static UserInfo Info(User u)
        {
            return new UserInfo(u.Id, u.Login, u.First, u.Last, Store.Cases.Count(c => CaseBook.IsOpen(c) && c.LatestCaseChange.AssignedUser != null && c.LatestCaseChange.AssignedUser.ID == u.Id));
        }

        [WebMethod] public DataResponse<ArrayContainer<UserInfo>> GetCurrentUserInfo(string clientid) { return Run(clientid, u => List(new[] { Info(u) })); }
        [WebMethod] public DataResponse<ArrayContainer<UserInfo>> GetGroupUsers(string clientid) { return Run(clientid, u => List(Store.Users.Where(x => x.Group == u.Group).Select(Info))); }
    }
}
