/*
 * Builds in-memory graphs of business objects from the data proxy: a group's member companies with
 * the legal links among them, an affinity graph around one person, and a graph of groups linked to
 * a given group. Each method calls EnsureInitialized first and returns PermissionDeniedError
 * unless the descriptor grants full data access. Every step reports failure through a
 * MessagingError, and the method returns as soon as a step does not succeed. The affinity and
 * group-group loaders fetch link IDs first, then the link objects, then merge endpoints by ID so
 * that links sharing an endpoint refer to one entity object before those entities are loaded in a
 * single batch.
 */
using System;
using System.Collections.Generic;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.Utilities;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Communication.Containers;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.MessagingLayer.NonGeneric;

namespace Com.Sydevan.GET.MessagingLayer
{
	public partial class Messaging
	{
		/// <summary>
		/// Appends the group's member companies to companies and their legal links to links, then
		/// returns the member company whose ID equals the group's UOID property, or null. Because
		/// the caller's lists are appended to rather than replaced, pre-filled lists only trigger a
		/// logged warning.
		/// </summary>
		public static BOEntity GetWholeGroup(
			int groupID,
			BOEntityList companies,
			BORelationList links,
			out MessagingError error
		)
		{
			EnsureInitialized();
			if ( Descriptor.AccessLevel != DataAccessLevel.Full )
			{
				error = new MessagingError( ResponseStatus.PermissionDeniedError, null );
				return null;
			}
			if( _logCalls )
				TraceLog.Append( Severity.Debug, "BEGIN GetWholeGroup({0})", groupID );
			if( _logCalls )
				if( companies.Count > 0 || links.Count > 0 )
					TraceLog.Append( Severity.Warning, "GetWholeGroup(): companies or legalLinks are not empty" );
			BOEntity group = new BOEntity( MessagingSettings.DefaultGroupEntityName, groupID );
			// The UOID property is added to the group's default columns because its value is read
			// and cast to int at the end to pick the returned company.
			List<BOPropertyDef> columnsDeterminingGroup = new List<BOPropertyDef>( UserSettings.DefaultColumnsFor( group.TypeName ).Values );
			if ( !columnsDeterminingGroup.Contains(
					group.Type.Properties[MessagingSettings.DefaultGroupUOIDPropertyName]
			) )
				columnsDeterminingGroup.Add( group.Type.Properties[MessagingSettings.DefaultGroupUOIDPropertyName] );
			LoadBO( group, columnsDeterminingGroup, out error );
			if ( error.Status != ResponseStatus.Success )
				return null;
			BOEntityDef companyDef = BODictionary.GetEntityDef( MessagingSettings.DefaultCompanyEntityName );
			BORelationDef membershipRelationDef = BODictionary.GetRelationDef( MessagingSettings.DefaultMembershipRelationName );
			BORelationDef legalLinkDef = BODictionary.GetRelationDef( MessagingSettings.DefaultLegalLinkRelationName );
			ICollection<BOPropertyDef> columnsDeterminingCompanies = new List<BOPropertyDef>( UserSettings.GetColumnsForAggregate( companyDef.Name ) );
			if ( columnsDeterminingCompanies.Count == 0 )
				columnsDeterminingCompanies = null;
			// Membership links are read with the group in the Source role, so the member companies
			// are taken from the Destination side of each link.
			BORelationList membershipLinks = GetNeighbours( membershipRelationDef, group, BORole.Source, null, columnsDeterminingCompanies, true, out error );
			// The error from LoadBO is checked above, before it is overwritten here.
			if ( error.Status != ResponseStatus.Success )
				return null;
			companies.AddRange( membershipLinks.GetEntities( BORole.Destination, true ) );
			// Dictionary.Add throws on a repeated key, so every company in the list, including any
			// the caller passed in, must have a distinct ID.
			Dictionary<int, BOEntity> uoidToCompany = new Dictionary<int, BOEntity>( companies.Count );
			foreach ( BOEntity company in companies )
				uoidToCompany.Add( company.ID, company );
			List<BOPropertyDef> columnsDeterminingFlap = new List<BOPropertyDef>();
			columnsDeterminingFlap.AddRange( UserSettings.DefaultColumnsFor( legalLinkDef.Name ).Values );
			// The relation's weight variable is always requested, even when it is not among the
			// user's default columns for legal links.
			if ( !columnsDeterminingFlap.Contains( legalLinkDef.WeightVariable ) )
				columnsDeterminingFlap.Add( legalLinkDef.WeightVariable );
			// Which query path is used depends on whether the server reports the GetRelationsEx
			// function.
			if ( FunctionExists( "GetRelationsEx" ) )
			{
				if( _logCalls )
					TraceLog.Append( Severity.Debug, "\tNEW CODE CALL" );
				BORelationList new_links = GetRelationsFromBothSides(
					legalLinkDef,
					companies,
					null,
					true,
					columnsDeterminingFlap,
					true,
					out error
				);
				// Clearing here also discards any links the caller passed in, whereas the other
				// paths only append.
				if ( error.Status == ResponseStatus.NoValidDataError )
				{
					// singleton link graph
					links.Clear();
					error = new MessagingError( ResponseStatus.Success, null, "Singleton graph", 0 );
					// Empty result from the both-sides query is treated as success with no links;
					// the first company is returned, or null when the membership query found no
					// company.
					return companies.Count > 0 ? companies[0] : null;
				}
				if ( error.Status != ResponseStatus.Success )
					return null;
				links.AddRange( new_links );
			}
			else
			{
				if( _logCalls )
					TraceLog.Append( Severity.Debug, "\tOLD CODE CALL" );
				// The old path asks for legal links touching any member company in any role. It
				// then keeps only links whose DestID is a member, so a link from an outside
				// company 5 to member 9 is kept, while a link from member 9 to outside company 5
				// is dropped.
				BORelationList allManagementInvolvedLinks = GetNeighbours( legalLinkDef, companies, BORole.None, null, null, true, null, out error );
				if ( error.Status != ResponseStatus.Success )
					return null;
				foreach ( BORelation link in allManagementInvolvedLinks )
					if ( uoidToCompany.ContainsKey( link.DestID ) )
						links.Add( link );
				links.TrimExcess();
				// Links returned by GetNeighbours are loaded again here to fill the weight and
				// default columns.
				error = LoadBOs( links, columnsDeterminingFlap );
				if ( error.Status != ResponseStatus.Success )
					return null;
			}
			object uoid = group[MessagingSettings.DefaultGroupUOIDPropertyName];
			if( _logCalls )
				TraceLog.Append( Severity.Debug, "END GetWholeGroup()" );
			BOEntity groupOrEmpty = null;
			// Example: if the UOID property holds 42 and a member company has ID 42, that company
			// is returned. Otherwise the result is null even though error reports Success. The
			// cast requires the property value to be a boxed int.
			if( uoidToCompany.ContainsKey((int)uoid ) )
				groupOrEmpty = uoidToCompany[(int)uoid];
			return groupOrEmpty;
		}

		/// <summary>
		/// Asks the proxy for the link IDs around a person within the jump and size limits in g. It
		/// loads those links and their endpoint entities, fills g, and returns the person's entity.
		/// </summary>
		public static BOEntity LoadAffinityGraph(
			int personID,
			AffinityGraph g,
			out MessagingError error
		)
		{
			EnsureInitialized();
			if( Descriptor.AccessLevel != DataAccessLevel.Full )
			{
				error = new MessagingError( ResponseStatus.PermissionDeniedError, null );
				return null;
			}
			int[] legalLinkUOIDs;
			int[] managementLinkUOIDs;
			var r = _dataProxy.GetAffinityGraph( 
				UserID.Chunk, 
				personID, 
				g.NofAffinityJumps,
				g.NofLegalJumps,
				g.MaxNofPeople,
				g.MaxNofCompanies,
				out legalLinkUOIDs, 
				out managementLinkUOIDs
			);
			error = new MessagingError( r.Status, r.Exception, r.Message, r.ExtraValue );
			if ( r.Status != ResponseStatus.Success )
				return null;
			// The first element of the response array is the number of affinity jumps the server
			// actually used, which is written back into g at the end.
			int reportedNofAffJumps = r.Content.Array[0];
			string legalLinkWACVarName = BODictionary.GetRelationDef( MessagingSettings.DefaultLegalLinkRelationName ).WeightVariable.Name;
			BORelationList legalLinks = null;
			BORelationList managementLinks = null;

			DataResponse<ArrayContainer<BO>> rDRRAC;
			// An empty ID array skips the proxy call and yields an empty list. Legal links are
			// fetched with only their weight variable, and management links with no properties.
			if( legalLinkUOIDs.Length > 0 )
			{
				rDRRAC = _dataProxy.GetBOs( UserID.Chunk, MessagingSettings.DefaultLegalLinkRelationName,
											legalLinkUOIDs, new [] { legalLinkWACVarName }, false );
				error = new MessagingError( rDRRAC.Status, rDRRAC.Exception, rDRRAC.Message, rDRRAC.ExtraValue );
				if ( rDRRAC.Status != ResponseStatus.Success )
					return null;
				legalLinks = (BORelationList)new BOList( rDRRAC.Content.Array );
			}
			else
				legalLinks = new BORelationList();

			if( managementLinkUOIDs.Length > 0 )
			{
				rDRRAC = _dataProxy.GetBOs( UserID.Chunk, MessagingSettings.DefaultPrivateRelationName,
											managementLinkUOIDs, new string[0], false );
				error = new MessagingError( rDRRAC.Status, rDRRAC.Exception, rDRRAC.Message, rDRRAC.ExtraValue );
				if( rDRRAC.Status != ResponseStatus.Success )
					return null;
				managementLinks = (BORelationList)new BOList( rDRRAC.Content.Array );
			}
			else
				managementLinks = new BORelationList();
			// replace copies with shared objects
			Dictionary<int,BOEntity> uoid2company = new Dictionary<int,BOEntity>();
			// Example: for links A→B and B→C, the first link registers B, and the second link's
			// SourceEntity is replaced by that same B object.
			foreach( BORelation legalLink in legalLinks )
			{
				if( uoid2company.ContainsKey( legalLink.SourceID ) )
					legalLink.SourceEntity = uoid2company[legalLink.SourceID];
				else
					uoid2company.Add( legalLink.SourceID, legalLink.SourceEntity );
				if( uoid2company.ContainsKey( legalLink.DestID ) )
					legalLink.DestEntity = uoid2company[legalLink.DestID];
				else
					uoid2company.Add( legalLink.DestID, legalLink.DestEntity );
			}
			// Management links point at companies, so their destinations share the company map
			// with the legal-link endpoints.
			foreach( BORelation managementLink in managementLinks )
			{
				if( uoid2company.ContainsKey( managementLink.DestID ) )
					managementLink.DestEntity = uoid2company[managementLink.DestID];
				else
					uoid2company.Add( managementLink.DestID, managementLink.DestEntity );
			}
			Dictionary<int,BOEntity> uoid2person = new Dictionary<int, BOEntity>();
			// first add the person
			uoid2person.Add( personID, new BOEntity( MessagingSettings.DefaultPersonEntityName, personID ) );
			foreach( BORelation managementLink in managementLinks )
			{
				if( uoid2person.ContainsKey( managementLink.SourceID ) )
					managementLink.SourceEntity = uoid2person[managementLink.SourceID];
				else
					uoid2person.Add( managementLink.SourceID, managementLink.SourceEntity );
			}
			// Companies are loaded without naming a property, while people are loaded only with
			// the flag that marks a person as a company.
			error = LoadBOs( new BOEntityList( uoid2company.Values ), (BOPropertyDef)null );
			if ( error.Status != ResponseStatus.Success )
				return null;
			error = LoadBOs( new BOEntityList( uoid2person.Values ), BODictionary.GetEntityDef( MessagingSettings.DefaultPersonEntityName ).Properties[MessagingSettings.PersonAsCompanyFlagPropertyName] );
			if( error.Status != ResponseStatus.Success )
				return null;
			// g is modified only after every fetch and load has succeeded, so an early return
			// leaves it unchanged.
			g.NofAffinityJumps = reportedNofAffJumps;
			g.LegalLinks.AddRange( legalLinks );
			g.ManagementLinks.AddRange( managementLinks );
			g.Companies.AddRange( uoid2company.Values );
			g.People.AddRange( uoid2person.Values );

			return uoid2person[personID];
		}

		/// <summary>
		/// Fills g with the groups reachable from g.GroupID and the weighted links between them,
		/// within the jump, weight and count limits.
		/// </summary>
		public static MessagingError LoadGroupGroupGraph( GroupGroupGraph g )
		{
			EnsureInitialized();
			if( Descriptor.AccessLevel != DataAccessLevel.Full )
			{
				return new MessagingError( ResponseStatus.PermissionDeniedError, null );
			}
			int[] groupGroupLinkUOIDs;
			var r = _dataProxy.GetGroupGroupGraph( UserID.Chunk, g.GroupID, g.MaxNofJumps, g.MinWeight, g.MaxNofGroups,
												   out groupGroupLinkUOIDs );
			if( r.Status != ResponseStatus.Success )
				return new MessagingError( r.Status, r.Exception, r.Message, r.ExtraValue );
			int reportedNofJumps = r.Content.Array[0];
			string groupGroupWACVarName;
			BO[] ggLinks = null;
			// An empty link set is reported as NoValidDataError before any objects are fetched,
			// and g is left untouched.
			if( groupGroupLinkUOIDs.Length == 0 )
				return new MessagingError( ResponseStatus.NoValidDataError, null );
			groupGroupWACVarName = BODictionary.GetRelationDef( MessagingSettings.DefaultGroupGroupRelationName ).WeightVariable.Name;
			var r2 = _dataProxy.GetBOs( UserID.Chunk, MessagingSettings.DefaultGroupGroupRelationName, groupGroupLinkUOIDs,
										new [] { groupGroupWACVarName }, false );

			if( r2.Status != ResponseStatus.Success )
				return new MessagingError( r2.Status, r2.Exception, r2.Message, r2.ExtraValue );
			ggLinks = r2.Content.Array;
			BORelationList links = (BORelationList)new BOList( ggLinks );
			// replace copies with shared objects
			Dictionary<int, BOEntity> uoid2group = new Dictionary<int, BOEntity>();
			// Endpoints are merged by ID as in LoadAffinityGraph, so each group appears once in
			// g.Groups and is shared by all its links.
			foreach( BORelation link in links )
			{
				if( uoid2group.ContainsKey( link.SourceID ) )
					link.SourceEntity = uoid2group[link.SourceID];
				else
					uoid2group.Add( link.SourceID, link.SourceEntity );
				if( uoid2group.ContainsKey( link.DestID ) )
					link.DestEntity = uoid2group[link.DestID];
				else
					uoid2group.Add( link.DestID, link.DestEntity );
			}
			// Group entities are loaded only after the merge, so each distinct group is loaded
			// once.
			MessagingError error = LoadBOs( new BOEntityList( uoid2group.Values ), (BOPropertyDef)null );
			if( error.Status != ResponseStatus.Success )
				return error;
			g.GroupLegalLinks.AddRange( links );
			g.Groups.AddRange( uoid2group.Values );

			return new MessagingError( ResponseStatus.Success, null );
		}
	}
}
