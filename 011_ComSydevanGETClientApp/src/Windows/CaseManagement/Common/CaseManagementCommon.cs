using System;
using System.Collections.Generic;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using System.Drawing;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common
{
    /// <summary>
    /// Provides some useful CM functions
    /// </summary>
    public static class CaseManagementCommon
    {
        #region Color cell in grid case

        /// <summary>
        /// The ColorRed grid (Excel)
        /// </summary>
        public static Color ColorRed { get { return ColorTranslator.FromHtml("#FFA1A1"); } }
        /// <summary>
        /// The ColorDarkRed grid (Excel)
        /// </summary>
        public static Color ColorDarkRed { get { return ColorTranslator.FromHtml("#D74741"); } }
        /// <summary>
        /// The ColorBlue grid (Excel)
        /// </summary>
        public static Color ColorBlue { get { return ColorTranslator.FromHtml("#89ACC1"); } }
        /// <summary>
        /// The ColorDarkBlue grid (Excel)
        /// </summary>
        public static Color ColorDarkBlue { get { return ColorTranslator.FromHtml("#4476C3"); } }

        /// <summary>
        /// The ColorGreen grid (Excel)
        /// </summary>
        public static Color ColorGreen { get { return ColorTranslator.FromHtml("#3AC458"); } }
        /// <summary>
        /// The ColorDarkGreen grid (Excel)
        /// </summary>
        public static Color ColorDarkGreen { get { return ColorTranslator.FromHtml("#42B242"); } }

        /// <summary>
        /// The ColorPurple grid (Excel)
        /// </summary>
        public static Color ColorPurple { get { return ColorTranslator.FromHtml("#B4A3FF"); } }
        /// <summary>
        /// The ColorDarkPurple grid (Excel)
        /// </summary>
        public static Color ColorDarkPurple { get { return ColorTranslator.FromHtml("#6C6199"); } }

        #endregion
        #region Enum helpers
        /// <summary>
        /// Gets the enum description
        /// </summary>
        /// <param name="value">The enum value</param>
        /// <returns>Retrurns the enum descrption if exists otherwise return the enum name </returns>
        public static string GetEnumDescription(this Enum value)
        {
            // Finds the enum member's field by its name, so its attributes can be read.
            System.Reflection.FieldInfo fi = value.GetType().GetField(value.ToString());

            var attributes = (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), true);

            // Only the first DescriptionAttribute is used. A member without one falls back to its
            // plain name.
            if (attributes != null && attributes.ToList().Any())
                return attributes.ToList().First().Description;

            return value.ToString();

        }
        #endregion
        #region File management
        /// <summary>
        /// Verify if the path is a file or a directory
        /// </summary>
        /// <param name="path">
        /// The path to verify
        /// </param>
        /// <returns>
        /// null if the file or directory doesn’t exists, true if it is a directory, false if it is a file
        /// </returns>
        public static bool? IsDirFile(this string path)
        {
            // Stays null when the path is neither an existing directory nor an existing file.
            bool? isDirFile = null;
            if (System.IO.Directory.Exists(path) || System.IO.File.Exists(path))
            {
                // Both kinds of path pass the check above, so the Directory attribute flag is what
                // tells them apart.
                System.IO.FileAttributes attr = System.IO.File.GetAttributes(path);

                if (attr.HasFlag(System.IO.FileAttributes.Directory))
                    isDirFile = true; // directory
                else
                    isDirFile = false; // file
            }

            return isDirFile;
        }
        #endregion

        #region Security Country
/// <summary>
/// Get the Country case translated
/// </summary>
/// <param name="cmCase">
/// The case
/// </param>
        /// <returns>
        /// The Country in the translation language 
        /// </returns>
        public static string GetCountryCaseTranslated(CmCase cmCase)
        {
            // Stays empty for other entity types, or when no positive member-state code is found.
            string _country = string.Empty; 
            // validate BOEntity
            
            if (cmCase.TargetBoEntity == null || cmCase.TargetBoEntity.Properties == null || 
                !cmCase.TargetBoEntity.Properties.Any() || 
                (!cmCase.TargetBoEntity.Type.Properties.HasProperty("MS") && !cmCase.TargetBoEntity.Type.Properties.HasProperty("CCT_MemberStates")))
                return string.Empty;

            // Zero means "no member state" and is never translated.
            int MS = 0; 

            // Projects keep the member state in MS and contracts in CCT_MemberStates. Other types
            // keep MS at 0.
            switch (cmCase.TargetBoEntity.Type.Name)
            {
                case "Project": // if Project
                    if (cmCase.TargetBoEntity.Properties.ContainsKey("MS"))
                        MS = Convert.ToInt32(cmCase.TargetBoEntity.Properties["MS"]);
                    break;

                case "Contract":// if Contract
                    if (cmCase.TargetBoEntity.Properties.ContainsKey("CCT_MemberStates"))
                        MS = Convert.ToInt32(cmCase.TargetBoEntity.Properties["CCT_MemberStates"]);
                    break;

                default:
                    _country = string.Empty;
                    break;
            }

            // Only positive codes are turned into a translation key. For example, MS = 5 gives the
            // key "m_Country_5".
            if (MS > 0)
            {
                _country = _T(string.Format("m_Country_{0}", MS));
            }

            return _country;
        }

/// <summary>
/// Get the Country translated from bo entity
/// </summary>
/// <param name="cmCase">
/// The case
/// </param>
/// <returns>
/// The country translated from bo entity
/// </returns>
        public static string GetCountryTranslatedFromBoEntity(CmCase cmCase)
        {
            string _country = string.Empty; 
            // Like GetCountryCaseTranslated, this reads the entity's stored value, but formats it
            // through the type definition of its property.
            BusinessLayer.Dictionary.BOPropertyDef prop = null;
            // validate BOEntity
            if (cmCase.TargetBoEntity == null || cmCase.TargetBoEntity.Properties == null ||
                !cmCase.TargetBoEntity.Properties.Any() ||
                (!cmCase.TargetBoEntity.Type.Properties.HasProperty("MS") && !cmCase.TargetBoEntity.Type.Properties.HasProperty("CCT_MemberStates")))
                return string.Empty;

            // The type name picks which member-state property applies, the same mapping as
            // GetCountryCaseTranslated.
            switch (cmCase.TargetBoEntity.Type.Name)
            {
                case "Project": // if Project
                    if (cmCase.TargetBoEntity.Properties.ContainsKey("MS"))
                    {
                        prop = cmCase.TargetBoEntity.Type.Properties["MS"];
                        // The formatted value, using the program's number format, is itself used
                        // as the translation key.
                        _country = _T(prop.TypeDef.FormatValue(cmCase.TargetBoEntity.Properties["MS"], Program.NumberFormat));
                    }
                    break;

                case "Contract":// if Contract
                    if (cmCase.TargetBoEntity.Properties.ContainsKey("CCT_MemberStates"))
                    {
                        prop = cmCase.TargetBoEntity.Type.Properties["CCT_MemberStates"];
                        _country = _T(prop.TypeDef.FormatValue(cmCase.TargetBoEntity.Properties["CCT_MemberStates"], Program.NumberFormat));
                    }
                    break;

                default:
                    _country = string.Empty;
                    break;
            }

            return _country;
        }

        /// <summary>
        /// Method to get a string translated
        /// </summary>
        /// <param name="name">
        /// Translate key
        /// </param>
        /// <returns>
        /// Returns the String translated
        /// </returns>
        static string _T(string name)
        {
            // Every translated string in this class goes through this single lookup.
            return ConfigurationLayer.TranslationDictionary.TranslateKey(name);
        }

        /// <summary>
        /// Send the BO and return the user info for the role asigned to the user in case of exist
        ///     validate if the BO is a Project or Contract
        ///     validate if the BO is case managed
        /// </summary>
        /// <param name="bo">The BO</param>
/// <returns>Returns the role on the BO for the actual user if exist </returns>
        public static CmUserInfo GetCmRoleFromUsrAndEntity(BOEntity bo)
        {
            // Only Project and Contract entities can carry a case user, and only when their type
            // is case managed.
            if (bo == null || (bo.Type.Name != "Project" && bo.Type.Name != "Contract"))
                return null; // nothing to do

            if (!bo.Type.CaseManaged)
                return null; // nothing to do

            CmUserInfo UserInfo = null;

            List<string> myOpidList = null;

            // validate that the CCT_OPID exists
            bool hasXx_Opid = bo != null && bo.ID > 0 && bo.Properties != null && bo.Properties.Any()
                                && bo.Type.Properties.ContainsKey("CCT_OPID") && bo.Properties.ContainsKey("CCT_OPID")
                            && bo.Properties["CCT_OPID"] != null;
            // validate that the OPID exists
            bool hasOpid = bo != null && bo.ID > 0 && bo.Properties != null && bo.Properties.Any()
                                && bo.Type.Properties.ContainsKey("OPID") && bo.Properties.ContainsKey("OPID")
                            && bo.Properties["OPID"] != null;

            // A contract whose loaded properties lack CCT_OPID gets only that one property
            // requested from the server.
            if (bo.Type.Name == "Contract" && bo.Properties != null && bo.Properties.Any() && !bo.Properties.ContainsKey("CCT_OPID")) //if Contract load OPID
            {
                BusinessLayer.BusinessObjects.BO _bo = new BOEntity();

                // _bo refers to the same object as bo, so the load fills bo in place.
                _bo = bo;

                List<BusinessLayer.Dictionary.BOPropertyDef> props = new List<BusinessLayer.Dictionary.BOPropertyDef>();

                BusinessLayer.Dictionary.BOTypeDef boTypeDef = bo.Tag as BusinessLayer.Dictionary.BOTypeDef;

                props.Add(new BusinessLayer.Dictionary.BOPropertyDef("CCT_OPID", boTypeDef));

                MessagingLayer.MessagingError error;

                MessagingLayer.Messaging.LoadBO(bo, props, out error);

                bo = _bo as BOEntity;

                // Set after the load, from whether CCT_OPID is now present, so the lookup below can read it.
                hasXx_Opid = bo != null && bo.Properties != null && bo.Properties.ContainsKey("CCT_OPID")
                            && bo.Properties["CCT_OPID"] != null;
            }
            else if (bo.Type.Name == "Project" && bo.Properties != null && bo.Properties.Any()
                && !bo.Properties.ContainsKey("OPID")) //if Project load OPID
            {
                BusinessLayer.BusinessObjects.BO _bo = new BOEntity();

                _bo = bo;

                List<BusinessLayer.Dictionary.BOPropertyDef> props = new List<BusinessLayer.Dictionary.BOPropertyDef>();

                BusinessLayer.Dictionary.BOTypeDef boTypeDef = bo.Tag as BusinessLayer.Dictionary.BOTypeDef;

                props.Add(new BusinessLayer.Dictionary.BOPropertyDef("OPID", boTypeDef));

                MessagingLayer.MessagingError error;

                MessagingLayer.Messaging.LoadBO(bo, props, out error);

                bo = _bo as BOEntity;

                hasOpid = bo != null && bo.Properties != null && bo.Properties.ContainsKey("OPID")
                            && bo.Properties["OPID"] != null;
            }

            // With neither identifier there is no key to look up a case user with.
            if (!hasOpid && !hasXx_Opid)
            {
                return null;
            }


            if (hasOpid || hasXx_Opid)
            {
                // CCT_OPID takes priority when both flags are set.
                string _xx_opid = hasXx_Opid ? bo.Properties["CCT_OPID"].ToString() : bo.Properties["OPID"].ToString();

                // An empty identifier would match no case user, so it returns early.
                if (string.IsNullOrEmpty(_xx_opid))
                    return null; // xx_opid not found

                // The lookup takes a list, so the single identifier is wrapped. The first argument
                // is passed as null.
                myOpidList = new List<string>() { _xx_opid };

                // get the case list
                UserInfo = MessagingLayer.Messaging.GetCmUserInfo(null, myOpidList);
            }

            return UserInfo;
        }
        #endregion

        /// <summary>
        /// The case status
        /// </summary>
        public enum MyStatusCase
        {
            /// <summary>
            /// Values are explicit and may be compared or stored as numbers, so keep them fixed
            /// when adding members.
            /// </summary>
            Unassigned = 0,
            Assigned = 1,
            Open = 2,
            Reopen = 3,
            Closing = 4,
            Closed = 5,
            Whiteslisted = 6,
            Blacklisted = 7,
            Cancelled = 8,
        }
    }
}
