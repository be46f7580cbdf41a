/*
 * Walks a control's object graph by reflection and, for each field carrying
 * CmAuthorizationAttribute whose operations the user's role lacks, sets the attribute's named
 * property on the field's value. When the caller passes no role, it is resolved from the case
 * through the messaging layer and then handed down the recursion unchanged. A shared list of hash
 * codes records visited objects, so cycles and shared children are processed once. Access comes
 * from matching the role's rights in Messaging.CaseManagementRoleRights against the attribute's
 * operation names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Attributes;
using Com.Sydevan.GET.MessagingLayer;


namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common
{
    public static class CmControlSecurity
    {
        /// <summary>
        /// The list collects visited hash codes and must be the same instance through the whole
        /// walk. The role lookup runs before the null check, so a null control with no role still
        /// queries the messaging layer when caseId is set.
        /// </summary>
        public static void SetSecurityBaseOnAttribute(object control, long? caseId, CmRoleTypeEnum? role, List<int> alreadyProcessedControls)
        {
            if (role == null)
            {
                role = GetCurrentRole(caseId);
            }
            if (control == null)
                return;

            var hashCode = control.GetHashCode();

            // control was already modified so leave it untouched
            var controlProcessed = false;
            foreach (var item in alreadyProcessedControls)
            {
                if (item == hashCode)
                {
                    controlProcessed = true;
                    break;
                }
            }

            if (controlProcessed)
                return;

            // The object is recorded before its fields are visited, so a child field pointing back
            // to it stops at the check above instead of recursing forever.
            alreadyProcessedControls.Add(hashCode);

            var fields = control.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.CreateInstance);

            foreach (FieldInfo field in fields)
            {
                // Only what the project's own types hold is walked: the framework's own fields (under Mono, a text
                // box's document, whose enumerator throws) hold no component to secure.
                if (field.DeclaringType.Assembly.GlobalAssemblyCache)
                    continue;

                var attributes = field.GetCustomAttributes(typeof(CmAuthorizationAttribute), false);

                if (attributes.Length > 0)
                {
                    var attribute = (CmAuthorizationAttribute)attributes[0];

                    // Any failure here, such as a null field value or a property that rejects the
                    // value, is swallowed, and the field is still walked below.
                    try
                    {
                        if (!HasAccess(role.Value, attribute.Operations))
                        {
                            var c = field.GetValue(control);
                            var t = c.GetType().GetProperty(attribute.PropertyName);

                            if (t != null)
                            {
                                t.SetValue(c, attribute.PropertyValue, null);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                if (field.GetType().IsClass)
                {
                    var generic = field.GetValue(control);

                    // Components are walked recursively; other enumerable values are searched one
                    // level deep, and each component found in them is then walked.
                    if (generic is Component)
                        SetSecurityBaseOnAttribute(generic, caseId, role, alreadyProcessedControls);
                    else if (generic is IEnumerable)
                    {
                        foreach (var item in (IEnumerable)generic)
                        {
                            if (item is Component)
                                SetSecurityBaseOnAttribute(item, caseId, role, alreadyProcessedControls);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every result other than Unknown requires thisUserWorkCase. A supervisor gets CeSuprv
        /// whether or not assigned, and an assigned non-supervisor gets CE. Otherwise the first
        /// role id in the user's own details decides: SUPERVISOR maps to CeSuprv and GUEST to
        /// Admin.
        /// </summary>
        private static CmRoleTypeEnum GetCurrentRole(long? caseId)
        {
            CmRoleTypeEnum userRole = CmRoleTypeEnum.Unknown;

            if (caseId == null)
                return userRole;

            var isSupervisor = Messaging.IsUserCaseSupervisor(caseId);
            var isAssigned = Messaging.IsUserAssignedToCase(caseId);
            CmUserInfo user = Messaging.GetUserDetails(null, (int?)caseId);
            MessagingError messagingError;
            CmCase caseInformation = Messaging.GetCaseInformation((int?)caseId, out messagingError);

            if (caseInformation == null)
            {
                TraceLog.Append(Severity.Warn, "Case ID #{0} was not found in database", caseId);
                return CmRoleTypeEnum.Unknown;
            }

            // Check that have right to modify this case.
            CmUserInfo caseUser = Messaging.GetCmUserInfo(null, new List<string> { caseInformation.OpProgId });
            // True only when the user info fetched for the case's OpProgId has at least one role
            // value above zero.
            var thisUserWorkCase = caseUser != null && caseUser.OpidRoleDict != null && caseUser.OpidRoleDict.Any() && caseUser.OpidRoleDict.Values.Any() && caseUser.OpidRoleDict.Values.Count(x => x > 0) > 0;
            // Takes the value of the first entry the dictionary enumerates. It is null when the
            // dictionary is missing or empty, which rules out the last two checks.
            int? userRoleId = user.OpidRoleDict == null || !user.OpidRoleDict.Any() ? (int?)null : user.OpidRoleDict.First().Value;

            if (isSupervisor && isAssigned)
            {
                if (thisUserWorkCase)
                {
                    userRole = CmRoleTypeEnum.CeSuprv;
                    return userRole;
                }
            }

            if (isSupervisor && !isAssigned)
            {
                if (thisUserWorkCase)
                {
                    userRole = CmRoleTypeEnum.CeSuprv;
                    return userRole;
                }
            }

            if (!isSupervisor && isAssigned)
            {
                if (thisUserWorkCase)
                {
                    userRole = CmRoleTypeEnum.CE;
                    return userRole;
                }
            }

            if (userRoleId.HasValue && userRoleId.Value.Equals((int)CmRoleTypeEnum.SUPERVISOR))
            {
                if (thisUserWorkCase)
                {
                    userRole = CmRoleTypeEnum.CeSuprv;
                    return userRole;
                }
            }

            if (userRoleId.HasValue && userRoleId.Value.Equals((int)CmRoleTypeEnum.GUEST))
            {
                if (thisUserWorkCase)
                {
                    userRole = CmRoleTypeEnum.Admin;
                    return userRole;
                }
            }

            return CmRoleTypeEnum.Unknown;
        }

        /// <summary>
        /// Collects the functions of every right whose RoleType id equals the role's numeric value.
        /// Access is granted if any function name appears in operations, so an empty operations
        /// array always denies, and the attribute's property gets set.
        /// </summary>
        private static bool HasAccess(CmRoleTypeEnum userRole, string[] operations)
        {
            // fetch from messaging layer
            // fetch roll/right from backend service for this app:
            var roleRights = Messaging.CaseManagementRoleRights;
            var validRights = roleRights.Where(c => c.RoleType != null && c.RoleType.RoleTypeId == (int)userRole).Select(c => c.Function);
            return validRights.Any(f => operations.Contains(f.Name));
        }
    }
}
