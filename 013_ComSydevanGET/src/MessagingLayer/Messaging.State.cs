using System;
using System.Collections.Generic;
using System.Net;
using Com.Sydevan.GET.BusinessLayer.Admin;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Other;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.Utilities;
using Com.Sydevan.Utilities.DataStructures;

namespace Com.Sydevan.GET.MessagingLayer
{
    public partial class Messaging
    {
        #region Session state

        /// <summary>
        /// The signed-in user's client id (login and machine id); its chunk goes with every call.
        /// </summary>
        private static ClientID clientid;
        /// <summary>
        /// The token the server issued for this session; the password is scrambled with it.
        /// </summary>
        private static Token token;
        private static UserDescriptor descriptor;
        private static UserInfo userinfo;
        private static List<UserFilter> userfilters;
        private static bool supportsUserFilters;
        private static SettingsData settings;
        /// <summary>
        /// Copy of the user settings kept by BackupUserSettings for RestoreUserSettings.
        /// </summary>
        private static SettingsData backup;
        private static GroupMap groupmap;
        private static List<CmRoleRight> _caseManagementRoleRights;

        #endregion

        #region Service state

        /// <summary>
        /// Service descriptions of the data, authentication and configuration services, read by
        /// Initialize; the features whose functions they don't list are left out.
        /// </summary>
        private static WSDL.Discovery disc;
        private static WSDL.Discovery authdisc;
        private static WSDL.Discovery confdisc;
        /// <summary>
        /// Whether the authentication service offers user settings; unknown until first asked.
        /// </summary>
        private static bool? supset;
        private static bool _logCalls;
        private static TriStateEnum _enableEcas;
        private static string _userAgent;
        private static IWebProxy activeProxy;

        /// <summary>
        /// The oldest service versions this client works with; Initialize refuses older services.
        /// </summary>
        private static readonly Version _MIN_DATA_SERVICE_VERSION = new Version(1, 0);
        private static readonly Version _MIN_CONF_SERVICE_VERSION = new Version(1, 0);
        private static readonly Version _MIN_AUTH_SERVICE_VERSION = new Version(1, 0);
        /// <summary>
        /// Applies instead of _MIN_AUTH_SERVICE_VERSION unless ECAS is disabled.
        /// </summary>
        private static readonly Version _MIN_AUTH_SERVICE_VERSION_ECAS = new Version(1, 1);

        #endregion

        #region Types

        /// <summary>
        /// The services whose version and address the messaging layer reports.
        /// </summary>
        public enum WebServiceEnum
        {
            Config,
            Data,
            Admin,
            Auth,
            Dictionary,
            Persistence,
            MetaData
        }

        /// <summary>
        /// The response statuses that the windows report for their own checks.
        /// </summary>
        public static class Status
        {
            public const ResponseStatus Ok = ResponseStatus.Ok;
            public const ResponseStatus Fault = ResponseStatus.Exception;
            public const ResponseStatus IncorrectData = ResponseStatus.NoValidDataError;
            public const ResponseStatus SessionExpired = ResponseStatus.NotLogged;
        }

        #endregion
    }
}
