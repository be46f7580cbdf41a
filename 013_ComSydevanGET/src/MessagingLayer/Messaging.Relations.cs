/*
 * Fetches relations and paged business-object lists from the data proxy for the connected user,
 * and turns each proxy response into a BORelationList or BOList plus a MessagingError. Each public
 * method checks for a connected user and calls EnsureInitialized, directly or through the method
 * it falls back to. It then builds an array of property names, adding the relation weight or
 * entity display fields where needed, calls _dataProxy, and accepts NoError and OutOfBounds as
 * success. Relation results are tied back to the caller's entity instances by ID, so relation ends
 * share the caller's objects. The paging methods overwrite TopRecords on the caller's filter
 * before the call.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Security;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Web.Services.Protocols;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.Exceptions;
using Model.Enumerations;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.MessagingLayer.WSDL;


namespace Com.Sydevan.GET.MessagingLayer
{
    public partial class Messaging
    {
        /// <summary>
        /// Loads relations of relType whose source side is among sourceEntities and/or whose
        /// destination side is among destEntities. When useSourceAsDest is true, destEntities is
        /// ignored and sourceEntities fills both roles. Returned relations get their SourceEntity
        /// and DestEntity replaced by the matching instances from the input lists. On a server
        /// error this returns an empty list with that error, not null.
        /// </summary>
        public static BORelationList GetRelationsFromBothSides(BORelationDef relType,
            BOEntityList sourceEntities, BOEntityList destEntities, bool useSourceAsDest,
            ICollection<BOPropertyDef> properties, bool noLimit, out MessagingError error)
        {
            EnsureInitialized();

            // The connection is checked here and again just before the proxy call.
            if (!UserConnected) throw new AuthenticationException();

            if (_logCalls) TraceLog.Append(Severity.Verbose,
                "BEGIN Messaging::GetRelationsFromBothSides()\t{0}\t{1}\t{2}\t{3}\t{4}",
                relType, sourceEntities, destEntities, useSourceAsDest, properties.Count);

            // Check for a valid method call
            int[] sourceIds;
            // A null list becomes a null ID array, which is passed to the proxy as "no constraint
            // on this side". An empty but non-null list gives a zero-length array and passes the
            // check below.
            if (sourceEntities != null)
            {
                sourceIds = new int[sourceEntities.Count];
                for (int i = 0; i < sourceEntities.Count; i++)
                    sourceIds[i] = sourceEntities[i].ID;
            }
            else
                sourceIds = null;
            int[] destIds;
            // With useSourceAsDest the proxy receives only sourceIds plus the flag. The
            // destination side is then remapped from sourceEntities further down.
            if (useSourceAsDest)
                destIds = null;
            else if (destEntities != null)
            {
                destIds = new int[destEntities.Count];
                for (int i = 0; i < destEntities.Count; i++)
                    destIds[i] = destEntities[i].ID;
            }
            else
                destIds = null;
            // The call is rejected only when neither side has a list. For example, sourceEntities
            // null and useSourceAsDest true leaves both arrays null and throws.
            if (sourceIds == null && destIds == null)
                throw new MessagingException("You must provide at least one source or one desination entity list");

            // Build a List of Property names to simplify and speed up communication
            List<string> propList = new List<string>();
            // Only names are sent to the proxy. Duplicate definitions in properties give duplicate
            // names here, because only the weight name is deduplicated.
            foreach (BOPropertyDef prop in properties)
                propList.Add(prop.Name);
            {
                // Weight property is mandatory if defined
                string weightName;
                // When the relation type defines a weight variable, its name is appended unless
                // already requested. Weighted relations therefore always come back with their
                // weight.
                if (relType.WeightVariable != null)
                {
                    weightName = relType.WeightVariable.Name;
                    if (!propList.Contains(weightName))
                        propList.Add(weightName);
                }
                BORelationList result = null;
                {
                    try
                    {
                        if (!UserConnected) throw new AuthenticationException();

                        DataResponse<ArrayContainer<BORelation>> response =
                            _dataProxy.GetRelationsEx(UserID.Chunk, relType.Name, sourceIds, destIds, useSourceAsDest,
                                                          propList.ToArray(), noLimit);
                        // OutOfBounds counts as success, so a truncated result is still returned,
                        // with a NoError error object.
                        if (!(response.Status == ResponseStatus.NoError ||
                              response.Status == ResponseStatus.OutOfBounds))
                        {
                            error = new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);
                            return new BORelationList();
                        }
                        if (response.HasContent)
                        {
                            // A response without content is treated the same as an empty result,
                            // so result is never null past this point.
                            result = new BORelationList(response.Content.Array);
                        }
                        else
                        {
                            result = new BORelationList();
                        }
                    }
                    catch (MessagingException exc) { throw; }
                    // With zero relations nothing is remapped and the caller gets NothingFound
                    // rather than NoError.
                    if (result.Count == 0)
                    {
                        error = new MessagingError(ResponseStatus.NothingFound, null, "Graph is empty", 0);
                        return result;
                    }

                    // Source ends are remapped only when a source list was given. Relations whose
                    // SourceID is not in the list keep the entity the proxy returned.
                    if (sourceEntities != null) Remap(result, sourceEntities, BORole.Source);
                    {
                        BOEntityList destination = destEntities;
                        // Mirrors the request: with useSourceAsDest the destination IDs were
                        // matched against the source list, so the same list is used to resolve
                        // DestEntity.
                        if (useSourceAsDest) destination = sourceEntities;
                        if (destination != null)  Remap(result, destination, BORole.Dest);
                    
                        if (_logCalls) TraceLog.Append(Severity.Verbose,
                                                       "END Messaging::GetRelationsFromBothSides()\t{0}", result.Count);

                        // Reaching this point means at least one relation was found. The error is
                        // reset to NoError even if the proxy answered OutOfBounds.
                        error = new MessagingError(ResponseStatus.NoError, null, null, 0);
                        return result;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces one end of each relation with the caller's entity that has the same ID, so
        /// later changes go to the caller's instances. Role must be Source or Dest. Entities with a
        /// repeated ID make Dictionary.Add throw ArgumentException.
        /// </summary>
        static void Remap(BORelationList relations, BOEntityList entities, BORole role)
        {
            if (role != BORole.Source && role != BORole.Dest)
                throw new ArgumentException("Role must be either Source or Dest");

            // The dictionary turns the per-relation lookup into a hash probe instead of a scan of
            // entities. For example, 1000 relations against 50 entities cost 1000 probes.
            Dictionary<int, BOEntity> dict = new Dictionary<int, BOEntity>(entities.Count);
            foreach (BOEntity entity in entities)
            {
                dict.Add(entity.ID, entity);
            }

            if (role == BORole.Source)
            {
                foreach (BORelation relation in relations)
                {
                    // IDs missing from the dictionary leave the relation's existing entity in
                    // place instead of setting it to null.
                    if (dict.ContainsKey(relation.SourceID))
                        relation.SourceEntity = dict[relation.SourceID];
                }
            }
            else if (role == BORole.Dest)
            {
                foreach (BORelation relation in relations)
                {
                    if (dict.ContainsKey(relation.DestID))
                        relation.DestEntity = dict[relation.DestID];
                }
            }

            dict.Clear();
        }

        /// <summary>
        /// Loads the relations in which the given entities play role, plus the entities at the
        /// other end, which are loaded with neighboursProperties. When a filter is given, the
        /// filtered-neighbour query is used. Relations touching a Deleted entity are dropped before
        /// returning.
        /// </summary>
        public static BORelationList GetNeighbours(BORelationDef relType, 
            BOEntityList entities, BORole role, 
            ICollection<BOPropertyDef> relProperties, ICollection<BOPropertyDef> neighboursProperties, bool noLimit, BOFilter filter,
            out MessagingError error)
        {
            EnsureInitialized();

            if(!UserConnected) throw new AuthenticationException();

            BORole roleToLoad;
            MessagingError lError = null;
            BOEntityDef neighboursType;
            BOEntityDef entityType;
            // role states which side the given entities are on, and roleToLoad is the opposite
            // side. For example, role Source means entities are sources, so Dest entities are
            // loaded and must be of DestType. Any requires SrcType equal to DestType and loads
            // both sides.
            switch (role)
            {
                case BORole.Any:
                    if (relType.SrcType != relType.DestType)
                        throw new ArgumentException("BORole.Any only applies to symmetric relations", "role");
                    roleToLoad = BORole.Any;
                    neighboursType = relType.SrcType;
                    entityType = relType.SrcType;
                    break;
                case BORole.Source:
                    roleToLoad = BORole.Dest;
                    neighboursType = relType.DestType;
                    entityType = relType.SrcType;
                    break;
                case BORole.Dest:
                    roleToLoad = BORole.Source;
                    neighboursType = relType.SrcType;
                    entityType = relType.DestType;
                    break;
                default:
                    throw new ArgumentException("Unknown BORole: " + role);
            }

            if (_logCalls) TraceLog.Append(Severity.Verbose,
                "BEGIN Messaging::GetNeighbours({0},{1},{2})",
                relType.Name, entities,
                roleToLoad == BORole.Source
                    ? relType.SrcRole
                    : (roleToLoad == BORole.Dest ? relType.DestRole : "Any"));

            // An empty input list returns immediately with NothingFound, before any validation or
            // server call.
            if (entities.Count == 0)
            {
                error = new MessagingError(ResponseStatus.NothingFound, null, null, 0);
                return new BORelationList(0);
            }

            // Check entities and build a Dictionary
            Dictionary<int, BOEntity> dico = new Dictionary<int, BOEntity>(entities.Count);
            foreach (BOEntity entity in entities)
            {
                // Each entity must be defined, of the expected side type, and unique by ID. The
                // first violation throws and nothing is sent.
                if (entity.Status == BOSyncStatus.Undefined)
                    throw new ArgumentException("Undefined BOEntity", "entities");
                if (entity.Type != entityType)
                    throw new ArgumentException("Type mismatch: " + entity.TypeName + " <> " + entityType.Name,
                                                "entities");
                try
                {
                    // Dictionary.Add throws on a repeated ID. That exception is wrapped to report
                    // a duplicate entity instead of a dictionary error.
                    dico.Add(entity.ID, entity);
                }
                catch (ArgumentException exc)
                {
                    throw new ArgumentException("GetNeighbours: An entity may not appear twice in the list", exc);
                }
            }

            // Build the list of IDs
            int[] ids = new int[dico.Count];
            // The IDs come from the dictionary keys, so their order follows the dictionary and not
            // necessarily the input list.
            dico.Keys.CopyTo(ids, 0);

            // Check validity of relProperties
            if (relProperties == null)
                relProperties = new BOPropertyDef[0];
            {
                // Weight property is mandatory if defined
                BOPropertyDef weight = relType.WeightVariable;
                {
                    // Contains on ICollection compares BOPropertyDef instances. A missing weight
                    // is appended in a new list, so the caller's collection is not modified.
                    if (weight != null && !relProperties.Contains(weight))
                    {
                        List<BOPropertyDef> temp = new List<BOPropertyDef>(relProperties.Count + 1);
                        temp.AddRange(relProperties);
                        temp.Add(weight);
                        relProperties = temp;
                    }
                    List<string> properties = new List<string>(relProperties.Count);
                    foreach (BOPropertyDef prop in relProperties)
                    {
                        // Each requested relation property must be declared on relType under the
                        // same name. An unknown one throws before any server call.
                        if (!relType.Properties.ContainsKey(prop.Name))
                            throw new ArgumentException(
                                string.Format("Property '{0}' is not a valid property for {1}", prop.Name, relType.Name));
                        properties.Add(prop.Name);
                    }

                    // Load Relations
                    BORelationList relations = null;
                    {
                        DataResponse<ArrayContainer<BORelation>> response = null;
                        try
                        {
                            if (!UserConnected) throw new AuthenticationException();
                            // Without a filter, noLimit is honoured. The filtered call receives
                            // the filter instead and takes no noLimit argument.
                            if (filter == null)
                            {
                                response = _dataProxy.GetRelations(UserID.Chunk, relType.Name, ids, role,
                                                                             properties.ToArray(), noLimit);
                            }
                            else
                            {
                                response = _dataProxy.GetFilteredNeighbors(UserID.Chunk, relType.Name, ids, role,
                                                                             properties.ToArray(), filter);
                            }
                        }
                        catch (System.Exception e) { throw; }

                        // error is taken from the response status even on success. It stays so
                        // unless the loading step or the empty check below replaces it.
                        error = new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);
                        // On a server error this path returns null. The loading failure further
                        // down returns an empty list instead.
                        if (!(response.Status == ResponseStatus.NoError ||
                              response.Status == ResponseStatus.OutOfBounds))
                            return null;

                        if (response.HasContent)
                        {
                            relations = new BORelationList(response.Content.Array);
                        }
                        else
                        {
                            relations = new BORelationList();
                        }
                        // Both ends of each relation are resolved through one shared dictionary.
                        // An unknown ID is added using the relation's own entity, so later
                        // relations reuse that instance. For example, with A→X and B→X, X from the
                        // first relation also becomes the DestEntity of the second.
                        foreach (BORelation relation in relations)
                        {
                            // Relations have two SIDES
                            if (dico.ContainsKey(relation.SourceID))
                                relation.SourceEntity = dico[relation.SourceID];
                            else
                                dico.Add(relation.SourceID, relation.SourceEntity);

                            if (dico.ContainsKey(relation.DestID))
                                relation.DestEntity = dico[relation.DestID];
                            else
                                dico.Add(relation.DestID, relation.DestEntity);
                        }
                        {
                            // The entities on the neighbour side are collected from the relations
                            // and passed to LoadBOs with the requested neighbour properties. When
                            // there are none, LoadBOs is skipped.
                            BOEntityList loadability = relations.GetEntities(roleToLoad, true);
                            if (loadability.Count > 0)
                            {
                                lError = LoadBOs(loadability, neighboursProperties);
                                // NothingFound from LoadBOs is tolerated. Any other non-NoError
                                // status discards the relations and returns an empty list with
                                // that error.
                                if (!(lError.Status == ResponseStatus.NoError ||
                                      lError.Status == ResponseStatus.NothingFound))
                                {
                                    error = new MessagingError(lError.Status, lError.Exception, lError.Message,
                                                               lError.ExtraValue);
                                    return new BORelationList();
                                }
                            }
                            {
                                // you never know (especially with various Gets on the same entities)
                                List<BORelation> toBeRemoved = new List<BORelation>();
                                // Removal happens after the scan because removing from relations
                                // while enumerating it would break the foreach.
                                foreach (BORelation relation in relations)
                                    if (relation.SourceEntity.Status == BOSyncStatus.Deleted ||
                                        relation.DestEntity.Status == BOSyncStatus.Deleted)
                                        toBeRemoved.Add(relation);
                                foreach (BORelation relation in toBeRemoved)
                                    relations.Remove(relation);

                                // NothingFound is set when no relation survives. Otherwise error
                                // keeps the earlier response status, which may be OutOfBounds.
                                if (relations.Count == 0)
                                    error = new MessagingError(ResponseStatus.NothingFound, null, null, 0);

                                if (_logCalls) TraceLog.Append(Severity.Verbose,
                                                    "END Messaging::GetNeighbours()\t{0}", relations.Count);
                                return relations;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns one page of business objects matching f, with row and page totals from the
        /// server when it offers the filtered-paging function. Otherwise it falls back to offset
        /// paging. pagenumber and rowsperpage select the page on the server path.
        /// </summary>
        public static BOList GetMatchingExWithFilteredPaging(BOFilter f, ICollection<BOPropertyDef> properties,
            bool dispFields, int pageSz, int pageOfs, int pagenumber,int rowsperpage,out MessagingError error, out bool more,out int totalRows ,out int totalPages, RelationsRoleId beneficiaryRoleId = default(RelationsRoleId))
        {
            // Fallback case: the result is one page from GetBOsMatchingExWithPaging. totalPages is
            // fixed at 1 and totalRows is the count returned, so 20 objects give totalRows 20 and
            // totalPages 1.
            if(!disc.FunctionOrTypeExists("GetMatchingExWithFilteredPaging")){
                var info = GetBOsMatchingExWithPaging(f,properties ,dispFields, f.SortProperty,f.SortDirection, pageSz, pageOfs, out error,out more);
                totalPages = 1;
                totalRows = (info!=null && info.Count>0) ? info.Count : 0;
                return info;
            }
            // The out parameters get defaults before the checks so that every path assigns them.
            // more is left true on this path.
            totalRows = 0;
            totalPages = 0;
            more = true;
            if (!UserConnected) throw new AuthenticationException();

            if (f == null) throw new ArgumentNullException("NULL BOFilter f");

            if (_logCalls) TraceLog.Append(Severity.Verbose,
                "BEGIN Messaging::GetBOsMatchingExWithFilteredPaging()\t{0}\t{1}",
                f != null ? f.ToString() : "null", properties.Count);

            EnsureInitialized();
            // An existing TopRecords value is only logged before being overwritten with pageSz on
            // the next line, which changes the caller's filter.
            if (f.TopRecords != BOFilter.NOTOPRECORDS)
            {
                TraceLog.Append(Severity.Verbose, "values : top {0} by {1} {2}", f.TopRecords, f.SortProperty, f.SortDirection);
            }
            f.TopRecords = pageSz ;
            
            List<string> propList = new List<string>(properties.Count);
            foreach (BOPropertyDef prop in properties)
                propList.Add(prop.Name);
            // Display fields of the filtered entity type are appended when asked for, skipping
            // names already requested. Filters over non-entity types ignore dispFields.
            if (dispFields && f.BOType is BOEntityDef)
            {
                foreach (BOPropertyDef prop in (f.BOType as BOEntityDef).DisplayFields)
                    if (!propList.Contains(prop.Name))
                        propList.Add(prop.Name);
            }

            {
                DataResponse<ArrayContainer<BO>> response = null;
                {
                    if (!UserConnected) throw new AuthenticationException();

                    // totalRows and totalPages are filled by the proxy through out parameters. The
                    // client chunk, not UserID.Chunk, identifies the caller here.
                    response = _dataProxy.GetMatchingExWithFilteredPaging(beneficiaryRoleId,ClientChunk, pagenumber,rowsperpage , propList.ToArray(), f,out totalRows,out totalPages);
                }

                BOList result = null;

                error = new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);
                // Only NoError and OutOfBounds produce a list. Any other status leaves result
                // null, and the caller must read error.
                if (response.Status == ResponseStatus.NoError || response.Status == ResponseStatus.OutOfBounds)
                {
                    if (response.HasContent)
                    {
                        result = new BOList(response.Content.Array);
                    }
                    else
                    {
                        result = new BOList();
                    }
                }


                if (_logCalls)
                {
                    if (result != null)
                    {
                        TraceLog.Append(Severity.Verbose,
                                        "END Messaging::GetBOsMatchingExWithFilteredPaging()\t{0}", result.Count);
                    }
                    else
                    {
                        TraceLog.Append(Severity.Verbose,
                            "END Messaging::GetBOsMatchingExWithFilteredPaging()\t{0}", error);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Returns up to pageSz business objects matching f starting at pageOfs, sorted by
        /// sortProperty in direction. more reports whether a further page exists. The filter's
        /// TopRecords and sort list are replaced by these arguments.
        /// </summary>
        public static BOList GetBOsMatchingExWithPaging(BOFilter f, ICollection<BOPropertyDef> properties,
            bool dispFields, BOPropertyDef sortProperty, SortDirection direction,
            int pageSz, int pageOfs, out MessagingError error, out bool more)
        {
            if (!UserConnected) throw new AuthenticationException();

            if (f == null) throw new ArgumentNullException("NULL BOFilter f");

            if (_logCalls) TraceLog.Append(Severity.Verbose,
                "BEGIN Messaging::GetBOsMatchingExWithPaging()\t{0}\t{1}",
                f != null ? f.ToString() : "null", properties.Count);

            EnsureInitialized();
            if (f.TopRecords != BOFilter.NOTOPRECORDS)
            {
                TraceLog.Append(Severity.Warning,
                    "Warning! inside filter values concerning SORT/TOP options will be overriden by function parameters");
                TraceLog.Append(Severity.Verbose, "Old values : top {0} by {1} {2}", f.TopRecords, f.SortProperty, f.SortDirection);
                TraceLog.Append(Severity.Verbose, "New values : top {0} by {1} {2}",
                    pageSz, sortProperty, direction);
            }
            // One extra row is requested to detect a following page without a count query. For
            // example, pageSz 20 asks for 21 rows.
            f.TopRecords = pageSz + 1;
            // Existing sorts are cleared so that sortProperty becomes the only ordering, which
            // keeps pageOfs consistent between calls.
            f.ClearSorts();
            f.AddSort(sortProperty, direction);
            
            List<string> propList = new List<string>(properties.Count);
            foreach (BOPropertyDef prop in properties)
                propList.Add(prop.Name);
            if (dispFields && f.BOType is BOEntityDef)
            {
                foreach (BOPropertyDef prop in (f.BOType as BOEntityDef).DisplayFields)
                    if (!propList.Contains(prop.Name))
                        propList.Add(prop.Name);
            }

            {
                DataResponse<ArrayContainer<BO>> response = null;
                {
                    if (!UserConnected) throw new AuthenticationException();

                    // Unlike the filtered-paging call, the page position is sent as an offset
                    // (pageOfs) and the page size travels in f.TopRecords.
                    response = _dataProxy.GetBOsMatchingExWithPaging(ClientChunk,
                                                                                propList.ToArray(), pageOfs, f);
                }

                BOList result = null;

                error = new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);
                // On a server error result stays null, more is false, and error carries the
                // status.
                if (response.Status == ResponseStatus.NoError || response.Status == ResponseStatus.OutOfBounds)
                {
                    if (response.HasContent)
                    {
                        result = new BOList(response.Content.Array);
                    }
                    else
                    {
                        result = new BOList();
                    }
                    // Getting exactly pageSz + 1 rows means at least one more row exists. The
                    // extra row is dropped so the page holds pageSz items. For example, 21 rows
                    // for pageSz 20 return 20 with more true, while 15 rows return 15 with more
                    // false.
                    if (result.Count == pageSz + 1)
                    {
                        result.RemoveLast();
                        more = true;
                    }
                    else
                    {
                        more = false;
                    }
                }
                else
                {
                    more = false;
                }


                if (_logCalls)
                {
                    if (result != null)
                    {
                        TraceLog.Append(Severity.Verbose,
                                        "END Messaging::GetBOsMatchingExWithPaging()\t{0}", result.Count);
                    }
                    else
                    {
                        TraceLog.Append(Severity.Verbose,
                            "END Messaging::GetBOsMatchingExWithPaging()\t{0}", error);
                    }
                }
                return result;
            }
        }
    }
}
