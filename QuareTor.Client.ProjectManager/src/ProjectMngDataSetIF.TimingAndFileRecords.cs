/*
 * Wraps the project database accessor with query and update calls for playback timing ranges,
 * reference lists, content flags, file records, and the AACS and CPCMF records. Each method locks
 * m_accessor only for the duration of its accessor call or calls, so threads sharing this object
 * never interleave on the accessor. Status-returning methods start from code -1 and move to
 * Success either on a true accessor result or once a void accessor call returns. Object types are
 * translated with ConvertToDbDataObjectType before they reach the accessor. RemoveUnreferencedODS
 * is the one multi-step operation: it gathers IDs, deletes the matching still images, then calls
 * ReturnID with each ID.
 */
using System;
using System.Collections;

using QuareTor.Database;
using QuareTor.Database.DataSet;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Objects;
using QuareTor.Objects.Project;

namespace QuareTor.Client.ProjectManager
{
	public partial class ProjectMngDataSetIF : IProjectMngDBIF
	{
		/// <summary>
		/// Deletes the still image of every ODS ID the accessor reports as unreferenced, then calls
		/// ReturnID for each of those IDs. For example, if the list holds 7 and 9, both images are
		/// removed before ReturnID(7) and then ReturnID(9) run.
		/// </summary>
		public	void	RemoveUnreferencedODS()
		{
			ArrayList	odsIdList	=	null;

			// The ID list is read and every removal is made under one lock, so no other caller
			// can reach the store between reading the list and the removals.
			lock ( m_accessor )
			{
				odsIdList	=	m_accessor.GetUnreferencedODSIdList();

				foreach ( long id in odsIdList )
				{
					m_accessor.RemoveDbStillImageByID( id );
				}
			}

			// This loop runs after the lock is released, over the same list and in the same order
			// as the removals. ReturnID is therefore never called while this method holds
			// m_accessor.
			foreach ( long id in odsIdList )
			{
				ReturnID( id );
			}
		}
		public	ArrayList	GetODSIdList()
		{
			ArrayList	odsIdList	=	null;

			lock ( m_accessor )
			{
				odsIdList	=	m_accessor.GetODSIdList();
			}

			return odsIdList;
		}
		/// <summary>
		/// The three reference-origin lookups differ only in the accessor query they call. Each
		/// passes idRef, the referenced object, and returns the accessor's list as it comes.
		/// </summary>
		public	ArrayList	GetAudioReferenceOriginIdList( long idRef )
		{
			ArrayList	idList	=	null;

			lock ( m_accessor )
			{
				idList	=	m_accessor.GetAudioReferenceOriginIdList( idRef );
			}

			return idList;
		}
		public	ArrayList	GetPgTextStReferenceOriginIdList( long idRef )
		{
			ArrayList	idList	=	null;

			lock ( m_accessor )
			{
				idList	=	m_accessor.GetPgTextStReferenceOriginIdList( idRef );
			}

			return idList;
		}
		public	ArrayList	GetIgReferenceOriginIdList( long idRef )
		{
			ArrayList	idList	=	null;

			lock ( m_accessor )
			{
				idList	=	m_accessor.GetIgReferenceOriginIdList( idRef );
			}

			return idList;
		}

		/// <summary>
		/// Composition and button lookups by reference ID hand back the accessor's list without
		/// changing it.
		/// </summary>
		public	ArrayList	GetDbCompositionObjectByReferenceId( long referenceId )
		{
			ArrayList	paramList	=	null;

			lock ( m_accessor )
			{
				paramList	=	m_accessor.GetDbCompositionObjectByReferenceId( referenceId );
			}

			return paramList;
		}

		public	ArrayList	GetDbButtonObjectByReferenceId( long referenceId )
		{
			ArrayList	paramList	=	null;

			lock ( m_accessor )
			{
				paramList	=	m_accessor.GetDbButtonObjectByReferenceId( referenceId );
			}

			return paramList;
		}

		/// <summary>
		/// A false from the accessor leaves the status at code -1 rather than raising an exception,
		/// so callers must check the code to detect failure.
		/// </summary>
		public	AuthAppResult	SetIsUsedContentFlag( long id, ObjectType type, bool isUsedContent )
		{
			AuthAppResult		retCode		=	new AuthAppResult(( AuthAppResultCode )(-1) );

			lock ( m_accessor )
			{
				// The caller's ObjectType is converted to the database type inside the lock,
				// alongside the update.
				if ( m_accessor.SetIsUsedContentFlag( id, ConvertToDbDataObjectType( type ), isUsedContent ) )
				{
					retCode.Code	=	AuthAppResultCode.Success;
				}
			}

			return	retCode;
		}

		/// <summary>
		/// The false default only survives if the accessor call throws; otherwise the accessor's
		/// answer replaces it.
		/// </summary>
		public	bool	GetIsUsedContentFlag( long id, ObjectType type )
		{
			bool	isUsedContent	=	false;

			lock ( m_accessor )
			{
				isUsedContent	=	m_accessor.GetIsUsedContentFlag( id, ConvertToDbDataObjectType( type ) );
			}

			return	isUsedContent;
		}

		/// <summary>
		/// The ref arguments go straight through to the accessor, and the method returns the
		/// accessor's bool unchanged. The PG, PG epoch, display set and page variants below follow
		/// the same shape.
		/// </summary>
		public	bool	GetStartAndEndTimeOfPG( long id, ref UInt64 startTime, ref UInt64 endTime )
		{
			bool	retCode	=	false;

			lock ( m_accessor )
			{
				retCode	=	m_accessor.GetStartAndEndTimeOfPG( id, ref startTime, ref endTime );
			}

			return	retCode;
		}
		public	bool	GetStartAndEndTimeOfPGEpoch( long id, ref UInt64 startTime, ref UInt64 endTime )
		{
			bool	retCode	=	false;

			lock ( m_accessor )
			{
				retCode	=	m_accessor.GetStartAndEndTimeOfPGEpoch( id, ref startTime, ref endTime );
			}

			return	retCode;
		}
		public	bool	GetStartAndEndTimeOfPGDisplaySet( long id, ref UInt64 startTime, ref UInt64 endTime )
		{
			bool	retCode	=	false;

			lock ( m_accessor )
			{
				retCode	=	m_accessor.GetStartAndEndTimeOfPGDisplaySet( id, ref startTime, ref endTime );
			}

			return	retCode;
		}
		public	bool	GetStartAndEndTimeOfPGPage( long id, ref UInt64 startTime, ref UInt64 endTime )
		{
			bool	retCode	=	false;

			lock ( m_accessor )
			{
				retCode	=	m_accessor.GetStartAndEndTimeOfPGPage( id, ref startTime, ref endTime );
			}

			return	retCode;
		}
		/// <summary>
		/// The IG queries come in two forms: min/max PTS here, and start/end time further down.
		/// </summary>
		public	bool	GetMinAndMaxPtsOfIG( long id, ref UInt64 minPts, ref UInt64 maxPts )
		{
			bool	retCode	=	false;

			lock ( m_accessor )
			{
				retCode	=	m_accessor.GetMinAndMaxPtsOfIG( id, ref minPts, ref maxPts );
			}

			return	retCode;
		}

		public	bool	GetMinAndMaxPtsOfIGEpoch( long id, ref UInt64 minPts, ref UInt64 maxPts )
		{
			bool	retCode	=	false;

			lock ( m_accessor )
			{
				retCode	=	m_accessor.GetMinAndMaxPtsOfIGEpoch( id, ref minPts, ref maxPts );
			}

			return	retCode;
		}

		/// <summary>
		/// Unlike the other timing queries, this one fills a single PTS value rather than a pair.
		/// </summary>
		public	bool	GetPtsOfIGDisplaySet( long id, ref UInt64 pts )
		{
			bool	retCode	=	false;

			lock ( m_accessor )
			{
				retCode	=	m_accessor.GetPtsOfIGDisplaySet( id, ref pts );
			}

			return	retCode;
		}

		public	bool	GetStartAndEndTimeOfTextST( long id, ref UInt64 startTime, ref UInt64 endTime )
		{
			bool	retCode	=	false;

			lock ( m_accessor )
			{
				retCode	=	m_accessor.GetStartAndEndTimeOfTextST( id, ref startTime, ref endTime );
			}

			return	retCode;
		}

		public	bool	GetStartAndEndTimeOfDialogPresentation( long id, ref UInt64 startTime, ref UInt64 endTime )
		{
			bool	retCode	=	false;

			lock ( m_accessor )
			{
				retCode	=	m_accessor.GetStartAndEndTimeOfDialogPresentation( id, ref startTime, ref endTime );
			}

			return	retCode;
		}

		/// <summary>
		/// This IG start/end query and its epoch and display-set variants sit beside the PTS-based
		/// ones above; both forms are exposed.
		/// </summary>
		public	bool	GetStartAndEndTimeOfIG(long id, ref UInt64 startTime, ref UInt64 endTime)
		{
			bool	retCode	=	false;

			lock ( m_accessor )
			{
				retCode	=	m_accessor.GetStartAndEndTimeOfIG(id, ref startTime, ref endTime);
			}

			return	retCode;
		}

		public	bool	GetStartAndEndTimeOfIGEpoch( long id, ref UInt64 startTime, ref UInt64 endTime )
		{
			bool	retCode	=	false;

			lock ( m_accessor )
			{
				retCode	=	m_accessor.GetStartAndEndTimeOfIGEpoch(id, ref startTime, ref endTime);
			}

			return	retCode;
		}

		public	bool	GetStartAndEndTimeOfIGDisplaySet(long id, ref UInt64 startTime, ref UInt64 endTime)
		{
			bool	retCode	=	false;

			lock ( m_accessor )
			{
				retCode	=	m_accessor.GetStartAndEndTimeOfIGDisplaySet(id, ref startTime, ref endTime);
			}

			return	retCode;
		}

		public	string	GetFilePathByID( long id )
		{
			string	filePath	=	null;

			lock ( m_accessor )
			{
				filePath	=	m_accessor.GetFilePathByID( id );
			}

			return filePath;
		}

		/// <summary>
		/// foundObjects is the caller's own list, passed to the accessor. The status becomes
		/// Success only when the accessor returns true.
		/// </summary>
		public	AuthAppResult	GetObjectByName( string name, ObjectType objectType, ArrayList foundObjects )
		{
			AuthAppResult	retCode	=	new AuthAppResult(( AuthAppResultCode )(-1) );

			DbDataObjectType	type	=	ConvertToDbDataObjectType( objectType );

			lock ( m_accessor )
			{
				if ( m_accessor.GetObjectByName( name, type, foundObjects ) )
				{
					retCode.Code	=	AuthAppResultCode.Success;
				}
			}

			return	retCode;
		}

		/// <summary>
		/// This overload searches by name under a parent ID instead of by object type, so no type
		/// conversion is needed.
		/// </summary>
		public	AuthAppResult	GetObjectByName( string name, long parenteID, ArrayList foundObjects )
		{
			AuthAppResult	retCode	=	new AuthAppResult(( AuthAppResultCode )(-1) );

			lock ( m_accessor )
			{
				if ( m_accessor.GetObjectByName( name, parenteID, foundObjects ) )
				{
					retCode.Code	=	AuthAppResultCode.Success;
				}
			}

			return	retCode;
		}

		/// <summary>
		/// The accessor's dictionary for the given types replaces the initial Hashtable.
		/// includesVirtualAssets is passed through unchanged.
		/// </summary>
		public	IDictionary	GetDependentFilePathsByDbDataObjectTypes(DbDataObjectType[] dbObjectTypes, bool includesVirtualAssets)
		{
			IDictionary	retList	=	new Hashtable();

			lock ( m_accessor )
			{
				retList	=	m_accessor.GetDependentFilePathsByTypes(dbObjectTypes, includesVirtualAssets);
			}

			return	retList;
		}

		/// <summary>
		/// Like the by-types variant, includesVirtualAssets is handed to the accessor as is, here
		/// for a single object ID.
		/// </summary>
		public	string[]	GetDependentFilePathsByID( long id, bool includesVirtualAssets ) 
		{
			string[]	dependentFilePaths			=	null;

			lock ( m_accessor )
			{
				dependentFilePaths	=	m_accessor.GetDependentFilePathsByID( id, includesVirtualAssets );
			}

			return dependentFilePaths;
		}

		/// <summary>
		/// Unknown is returned only if the accessor call throws before the assignment.
		/// </summary>
		public	DbEncodeType	GetDbEncodeTypeByID( long id )
		{
			DbEncodeType	dbEncodeType	=	DbEncodeType.Unknown;

			lock ( m_accessor )
			{
				dbEncodeType	=	m_accessor.GetDbEncodeTypeByID( id );
			}

			return dbEncodeType;
		}

		public	DbFileRecord	GetDbFileRecord( string filePath ) 
		{
			DbFileRecord	dbFileRecord	=	null;

			lock ( m_accessor )
			{
				dbFileRecord	=	m_accessor.GetDbFileRecord( filePath );
			}

			return dbFileRecord;
		}

		/// <summary>
		/// SetDbFileRecord gives no result to test, so Success is reported whenever the call
		/// returns. An exception from it propagates to the caller, and the lock statement releases
		/// m_accessor on the way out.
		/// </summary>
		public	AuthAppResult	SetDbFileRecord( DbFileRecord dbFileRecord ) 
		{
			AuthAppResult	retCode	=	new AuthAppResult(( AuthAppResultCode )(-1) );

			lock ( m_accessor )
			{
				m_accessor.SetDbFileRecord( dbFileRecord );
			}

			retCode.Code	=	AuthAppResultCode.Success;

			return retCode;
		}

		/// <summary>
		/// Removal here goes through UnlinkDbFileRecord. IsUnlinkDbFileRecord below queries the
		/// same file path.
		/// </summary>
		public	AuthAppResult	RemoveDbFileRecord( string filePath ) 
		{
			AuthAppResult	retCode	=	new AuthAppResult(( AuthAppResultCode )(-1) );

			lock ( m_accessor )
			{
				m_accessor.UnlinkDbFileRecord( filePath );
			}

			retCode.Code	=	AuthAppResultCode.Success;

			return retCode;
		}

		/// <summary>
		/// Returns the accessor's array of file-record paths without copying or filtering.
		/// </summary>
		public	string[]	GetFilePathsOfFileRecords()
		{
			string[]	filePaths	=	null;

			lock ( m_accessor )
			{
				filePaths	=	m_accessor.GetFilePathsOfFileRecords();
			}

			return filePaths;
		}

		public	bool	IsUnlinkDbFileRecord( string filePath ) 
		{
			bool	isUnlinked	=	false;

			lock ( m_accessor )
			{
				isUnlinked	=	m_accessor.IsUnlinkDbFileRecord( filePath );
			}

			return isUnlinked;
		}

		/// <summary>
		/// AACS info and CPCMF each have get, set and remove calls built the same way. Get returns
		/// the accessor's object, while set and remove report Success as soon as the accessor call
		/// returns.
		/// </summary>
		public	DbAACSInfo	GetDbAACSInfo()
		{
			DbAACSInfo	dbAACSInfo	=	null;

			lock ( m_accessor )
			{
				dbAACSInfo	=	m_accessor.GetDbAACSInfo();
			}

			return dbAACSInfo;
		}

		/// <summary>
		/// aacsInfo is handed to the accessor as given, with no check here.
		/// </summary>
		public	AuthAppResult	SetDbAACSInfo( DbAACSInfo aacsInfo )
		{
			AuthAppResult	retCode	=	new AuthAppResult(( AuthAppResultCode )(-1) );

			lock ( m_accessor )
			{
				m_accessor.SetDbAACSInfo( aacsInfo );
			}

			retCode.Code	=	AuthAppResultCode.Success;

			return retCode;
		}

		public	AuthAppResult	RemoveDbAACSInfo()
		{
			AuthAppResult	retCode	=	new AuthAppResult(( AuthAppResultCode )(-1) );

			lock ( m_accessor )
			{
				m_accessor.RemoveDbAACSInfo();
			}

			retCode.Code	=	AuthAppResultCode.Success;

			return retCode;
		}

		public	DbCPCMF	GetDbCPCMF()
		{
			DbCPCMF	dbCPCMF	=	null;

			lock ( m_accessor )
			{
				dbCPCMF	=	m_accessor.GetDbCPCMF();
			}

			return dbCPCMF;
		}

		/// <summary>
		/// cpCmf is passed straight through, matching SetDbAACSInfo.
		/// </summary>
		public	AuthAppResult	SetDbCPCMF( DbCPCMF cpCmf )
		{
			AuthAppResult	retCode	=	new AuthAppResult(( AuthAppResultCode )(-1) );

			lock ( m_accessor )
			{
				m_accessor.SetDbCPCMF( cpCmf );
			}

			retCode.Code	=	AuthAppResultCode.Success;

			return retCode;
		}

		public	AuthAppResult	RemoveDbCPCMF()
		{
			AuthAppResult	retCode	=	new AuthAppResult(( AuthAppResultCode )(-1) );

			lock ( m_accessor )
			{
				m_accessor.RemoveDbCPCMF();
			}

			retCode.Code	=	AuthAppResultCode.Success;

			return retCode;
		}

	}
}
