/*
 * Wraps each read, write and removal of a project's playlist marks, sub paths, sub play items,
 * clip info, down-mix coefficients, titles, movie objects and menu records around one accessor
 * object held in m_accessor. Every method locks m_accessor before the call, so calls made through
 * this class are serialized on that object. Read methods return the accessor's value as is and let
 * its exceptions reach the caller. Write and remove methods report through an AuthAppResult that
 * starts as Error and swallow exceptions. InitProjectDB builds a new accessor over fresh datasets,
 * and all later calls reach the data through it.
 */
using System.Collections;
using System.Xml.Serialization;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Database;
using QuareTor.Database.DataSet;
using QuareTor.Xml.SysInfoMaker;
using QuareTor.Library.FileTracking;


namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// テストプロジェクトの部分を司る定義
	/// </summary>
	public partial class ProjectMngDataSetIF : IProjectMngDBIF {
		#region Interface IProjectMngDBIf メンバ
		/// <summary>
		/// The count comes straight from the accessor. There is no exception handling here, so a
		/// failure inside the accessor reaches the caller instead of becoming a result code.
		/// </summary>
		public int GetNumberOfSubPaths(long playListId) {
			int num;
			lock( m_accessor ) {
				num = m_accessor.GetNumberOfSubPaths( playListId );
			}
			return num;
		}

		public int GetNumberOfPlMarks(long playListId) {
			int num;
			lock( m_accessor ) {
				num = m_accessor.GetNumberOfPlMarks( playListId );
			}
			return num;
		}

		/// <summary>
		/// The type comes back through the ref argument and the accessor's bool is returned
		/// unchanged, so callers should read playListType only together with that bool.
		/// </summary>
		public bool GetPlayListType( long id, ref int playListType ) {
			bool bRetCode;
			lock( m_accessor ) {
				bRetCode = m_accessor.GetPlayListTypeByID( id, ref playListType );
			}
			return bRetCode;
		}

		public DbPlMark GetPLMark( long plmarkId ) {
			DbPlMark dbPlMark;
			lock( m_accessor ) {
				dbPlMark = m_accessor.GetDbPlMarkByID( plmarkId );
			}
			return dbPlMark;
		}

		public AuthAppResult SetPLMark( DbPlMark dbPlMark) {
			// Starting as Error means both a false return from the accessor and an exception
			// caught below leave Error. Only a true return turns it to Success: SetDbPlMark
			// returning false gives Error, and returning true gives Success.
			AuthAppResult theRet = new AuthAppResult( AuthAppResultCode.Error );
			try {
				lock( m_accessor ) {
					if( m_accessor.SetDbPlMark( dbPlMark ) ) {
						theRet.Code = AuthAppResultCode.Success;
					}
				}
			}
			catch {
				;
			}
			return theRet;
		}
	
		public AuthAppResult RemovePLMark(long id) {
			AuthAppResult theRet = new AuthAppResult( AuthAppResultCode.Error );
			try {
				lock( m_accessor ) {
					// No return value of the accessor is examined here. Success is reported
					// whenever this call comes back without throwing.
					m_accessor.RemoveDbPlMarkByID( id );
				}
				// This line is reached only when the removal did not throw, so the code becomes
				// Success after the lock has been released.
				theRet.Code = AuthAppResultCode.Success;
			}
			catch {
				;
			}
			return theRet;
		}

		public DbSubPlayItem GetSubPlayItem( long subPlayItemId ) {
			DbSubPlayItem dbSubPlayItem;
			lock( m_accessor ) {
				dbSubPlayItem = m_accessor.GetDbSubPlayItemByID( subPlayItemId );
			}
			return dbSubPlayItem;
		}

		/// <summary>
		/// The list is used by the caller after the lock is released, and this method makes no copy
		/// of its own.
		/// </summary>
		public ArrayList GetSubPlayItemAll() {
			ArrayList al;
			lock( m_accessor ) {
				al = m_accessor.GetDbSubPlayItemAll();
			}
			return al;
		}

		/// <summary>
		/// An entry is addressed by the owning sub play item's id plus a ushort entry number, not
		/// by an id of its own.
		/// </summary>
		public SubClipEntry GetSubClipEntry(long subPlayItemId, ushort subClipEntryId) {
			SubClipEntry entry;
			lock( m_accessor ) {
				entry = m_accessor.GetSubClipEntry( subPlayItemId, subClipEntryId );
			}
			return entry;
		}

		public AuthAppResult SetSubPlayItem( DbSubPlayItem dbSubPlayItem ) {
			AuthAppResult theRet = new AuthAppResult( AuthAppResultCode.Error );
			try {
				lock( m_accessor ) {
					if( m_accessor.SetDbSubPlayItem( dbSubPlayItem ) ) {
						theRet.Code = AuthAppResultCode.Success;
					}
				}
			}
			catch {
				;
			}
			return theRet;
		}

		/// <summary>
		/// Writes the entry under the given item id and index. As with the other setters, only a
		/// true from the accessor gives Success.
		/// </summary>
		public AuthAppResult SetSubClipEntry(
			SubClipEntry dbSubClipEntry,
			long playItemId,
			ushort index) {
			AuthAppResult theRet = new AuthAppResult( AuthAppResultCode.Error );
			try {
				lock( m_accessor ) {
					if( m_accessor.SetSubClipEntry( dbSubClipEntry, playItemId, index ) ) {
						theRet.Code = AuthAppResultCode.Success;
					}
				}
			}
			catch {
				;
			}
			return theRet;
		}
	
		public AuthAppResult RemoveSubPlayItem( long id ) {
			AuthAppResult theRet = new AuthAppResult( AuthAppResultCode.Error );
			try {
				lock( m_accessor ) {
					// Same rule as RemovePLMark: Success unless this call throws.
					m_accessor.RemoveDbSubPlayItemByID( id );
				}
				theRet.Code = AuthAppResultCode.Success;
			}
			catch {
				;
			}
			return theRet;
		}

		public DbSubPath GetSubPath( long subPathId ) {
			DbSubPath dbSubPath;
			lock( m_accessor ) {
				dbSubPath = m_accessor.GetDbSubPathByID( subPathId );
			}
			return dbSubPath;
		}

		public AuthAppResult SetSubPath( DbSubPath dbSubPath ) {
			AuthAppResult theRet = new AuthAppResult( AuthAppResultCode.Error );
			try {
				lock( m_accessor ) {
					if( m_accessor.SetDbSubPath( dbSubPath ) ) {
						theRet.Code = AuthAppResultCode.Success;
					}
				}
			}
			catch {
				;
			}
			return theRet;
		}
	
		public AuthAppResult RemoveSubPath( long id ) {
			AuthAppResult theRet = new AuthAppResult( AuthAppResultCode.Error );
			try {
				lock( m_accessor ) {
					m_accessor.RemoveDbSubPathByID( id );
				}
				theRet.Code = AuthAppResultCode.Success;
			}
			catch {
				;
			}
			return theRet;
		}

		public DbClipInfo GetClipInfo( long id ) {
			DbClipInfo dbClipInfo;
			lock( m_accessor ) {
				dbClipInfo = m_accessor.GetDbClipInfoByID( id );
			}
			return dbClipInfo;
		}

		/// <summary>
		/// The BDID-to-ID conversion and the lookup run under one lock, so no other call through
		/// this class can change the data between the two steps. The converted id is passed on
		/// without a check, so the result for an unknown BDID is whatever GetDbClipInfoByID returns
		/// for that id.
		/// </summary>
		public DbClipInfo GetClipInfoByBDID( int bdid ) {
			long id;
			DbClipInfo dbClipInfo;
			lock( m_accessor ) {
				id = m_accessor.ConvertUniqueIDToID( bdid, UniqueIDType.ClipInfoBDID );
				dbClipInfo = m_accessor.GetDbClipInfoByID( id );
			}
			return dbClipInfo;
		}

		/// <summary>
		/// The result is a list rather than a single record, handed over after the lock is
		/// released.
		/// </summary>
		public ArrayList GetClipInfoByReferenceId( long referenceId ) {
			ArrayList dbClipInfoList;
			lock( m_accessor ) {
				dbClipInfoList = m_accessor.GetDbClipInfoByReferenceId( referenceId );
			}
			return dbClipInfoList;
		}

		public AuthAppResult SetClipInfo( DbClipInfo dbClipInfo ) {
			AuthAppResult theRet = new AuthAppResult( AuthAppResultCode.Error );
			try {
				lock( m_accessor ) {
					if( m_accessor.SetDbClipInfo( dbClipInfo ) ) {
						theRet.Code = AuthAppResultCode.Success;
					}
				}
			}
			catch {
				;
			}
			return theRet;
		}

		/// <summary>
		/// Calls a different accessor routine than SetClipInfo for the same record type, with the
		/// same Error-unless-true rule.
		/// </summary>
		public AuthAppResult SetRefOfClipInfo( DbClipInfo dbClipInfo ) {
			AuthAppResult theRet = new AuthAppResult( AuthAppResultCode.Error );
			try {
				lock( m_accessor ) {
					if( m_accessor.SetDbRefOfClipInfo( dbClipInfo ) ) {
						theRet.Code = AuthAppResultCode.Success;
					}
				}
			}
			catch {
				;
			}
			return theRet;
		}
	
		/// <summary>
		/// The four values together name one play item reference, including its angle, on the clip
		/// info. Success is reported only when the accessor returns true.
		/// </summary>
		public AuthAppResult AddPlayItemRefOfClipInfo( long clipInfoId, long playListId, long playItemId, int angleId ) {
			AuthAppResult theRet = new AuthAppResult( AuthAppResultCode.Error );
			try {
				lock( m_accessor ) {
					if( m_accessor.AddPlayItemRefOfClipInfo( clipInfoId, playListId, playItemId, angleId ) ) {
						theRet.Code = AuthAppResultCode.Success;
					}
				}
			}
			catch {
				;
			}
			return theRet;
		}
		
		/// <summary>
		/// Sub play item counterpart of AddPlayItemRefOfClipInfo: a sub path and sub play item id
		/// take the place of the play item and angle.
		/// </summary>
		public AuthAppResult AddSubPlayItemRefOfClipInfo( long clipInfoId, long playListId, long subPathId, long subPlayItemId ) {
			AuthAppResult theRet = new AuthAppResult( AuthAppResultCode.Error );
			try {
				lock( m_accessor ) {
					if( m_accessor.AddSubPlayItemRefOfClipInfo( clipInfoId, playListId, subPathId, subPlayItemId ) ) {
						theRet.Code = AuthAppResultCode.Success;
					}
				}
			}
			catch {
				;
			}
			return theRet;
		}

		/// <summary>
		/// Unlike the other Remove methods here, this one and RemoveSubPlayItemRefOfClipInfo check
		/// the accessor's bool, so a false return yields Error even though nothing threw.
		/// </summary>
		public AuthAppResult RemovePlayItemRefOfClipInfo( long clipInfoId, long playListId, long playItemId, int angleId ) {
			AuthAppResult theRet = new AuthAppResult( AuthAppResultCode.Error );
			try {
				lock( m_accessor ) {
					if( m_accessor.RemovePlayItemRefOfClipInfo( clipInfoId, playListId, playItemId, angleId ) ) {
						theRet.Code = AuthAppResultCode.Success;
					}
				}
			}
			catch {
				;
			}
			return theRet;
		}
		
		public AuthAppResult RemoveSubPlayItemRefOfClipInfo( long clipInfoId, long playListId, long subPathId, long subPlayItemId ) {
			AuthAppResult theRet = new AuthAppResult( AuthAppResultCode.Error );
			try {
				lock( m_accessor ) {
					if( m_accessor.RemoveSubPlayItemRefOfClipInfo( clipInfoId, playListId, subPathId, subPlayItemId ) ) {
						theRet.Code = AuthAppResultCode.Success;
					}
				}
			}
			catch {
				;
			}
			return theRet;
		}

		public AuthAppResult RemoveClipInfo( long id ) {
			AuthAppResult theRet = new AuthAppResult( AuthAppResultCode.Error );
			try {
				lock( m_accessor ) {
					m_accessor.RemoveDbClipInfoByID( id );
				}
				theRet.Code = AuthAppResultCode.Success;
			}
			catch {
				;
			}
			return theRet;
		}

		/// <summary>
		/// Returned as long, while the title and movie object counts below are int.
		/// </summary>
		public long GetNumberOfClipInfos() {
			long numberOfClipInfos;
			lock( m_accessor ) {
				numberOfClipInfos = m_accessor.GetNumberOfClipInfos();
			}
			return numberOfClipInfos;
		}

		/// <summary>
		/// Takes no id, and Success means only that the accessor call did not throw.
		/// </summary>
		public AuthAppResult RemoveMuxInfo() {
			AuthAppResult theRet = new AuthAppResult( AuthAppResultCode.Error );
			try {
				lock( m_accessor ) {
					m_accessor.RemoveDbMuxInfo();
				}
				theRet.Code = AuthAppResultCode.Success;
			}
			catch {
				;
			}
			return theRet;
		}

		public AuthAppResult RemoveDownloaderInfo() {
			AuthAppResult theRet = new AuthAppResult( AuthAppResultCode.Error );
			try {
				lock( m_accessor ) {
					m_accessor.RemoveDbDownloaderInfo();
				}
				theRet.Code = AuthAppResultCode.Success;
			}
			catch {
				;
			}
			return theRet;
		}

		/// <summary>
		/// Read path with no try/catch, like the other getters.
		/// </summary>
		public DbDownMixCoefficient GetDownMixCoefficient( long id ) {
			DbDownMixCoefficient dbDownMixCoefficient;
			lock( m_accessor ) {
				dbDownMixCoefficient = m_accessor.GetDbDownMixCoefficient( id );
			}
			return dbDownMixCoefficient;
		}

		public AuthAppResult SetDownMixCoefficient( DbDownMixCoefficient dbCoeff ) {
			AuthAppResult theRet = new AuthAppResult( AuthAppResultCode.Error );
			try {
				lock( m_accessor ) {
					if( m_accessor.SetDbDownMixCoefficient( dbCoeff ) ) {
						theRet.Code = AuthAppResultCode.Success;
					}
				}
			}
			catch {
				;
			}
			return theRet;
		}

		public AuthAppResult RemoveDownMixCoefficient( long id ) {
			AuthAppResult theRet = new AuthAppResult( AuthAppResultCode.Error );
			try {
				lock( m_accessor ) {
					m_accessor.RemoveDbDownMixCoefficient( id );
				}
				theRet.Code = AuthAppResultCode.Success;
			}
			catch {
				;
			}
			return theRet;
		}

		public AuthAppResult InitProjectDB() {
			// Nothing below sets Error again, and there is no try/catch, so this returns Success
			// or throws.
			AuthAppResult theRet = new AuthAppResult( AuthAppResultCode.Error );
			
			// DB DataSet 確保
			m_authDBDataSet			= new AuthDBDataSet();
			// Both datasets have to exist before the accessor is constructed, because it is built
			// over them.
			m_authDBFileTrackDataSet= new AuthDBFileRecordsDataSet();

			// Every other method reads m_accessor afresh each time it locks, so once the field
			// holds the new accessor, all later calls work on these new datasets.
			lock( m_accessor ) {
				// DataSetAccessor 確保
				m_accessor = new DataSetAccessor( m_authDBDataSet, m_authDBFileTrackDataSet);
			}

			theRet.Code = AuthAppResultCode.Success;
			return theRet;
		}

		/// <summary>
		/// Same result rule as the other setters: Success only when the accessor returns true.
		/// </summary>
		public AuthAppResult SetProjectDesc( ProjectDesc dbProjectDesc ){
			AuthAppResult theRet = new AuthAppResult( AuthAppResultCode.Error );
			try {
				lock( m_accessor ) {
					if( m_accessor.SetProjectDesc( dbProjectDesc ) ) {
						theRet.Code = AuthAppResultCode.Success;
					}
				}
			}
			catch {
				;
			}
			return theRet;
		}

		public DbFirstPlayback GetFirstPlayback() {
			DbFirstPlayback dbFirstPlayback;
			lock( m_accessor ) {
				dbFirstPlayback = m_accessor.GetDbFirstPlayback();
			}
			return dbFirstPlayback;
		}

		public long GetFirstPlaybackID() {
			long id;
			lock( m_accessor ) {
				id = m_accessor.GetDbFirstPlaybackID();
			}
			return id;
		}

		public DbTopMenu GetTopMenu() {
			DbTopMenu dbTopMenu;
			lock( m_accessor ) {
				dbTopMenu = m_accessor.GetDbTopMenu();
			}
			return dbTopMenu;
		}

		public long GetTopMenuID() {
			long id;
			lock( m_accessor ) {
				id = m_accessor.GetDbTopMenuID();
			}
			return id;
		}

		/// <summary>
		/// Same Error-unless-true rule as SetTopMenu below.
		/// </summary>
		public AuthAppResult SetFirstPlayback(DbFirstPlayback obj) {
			AuthAppResult theRet = new AuthAppResult( AuthAppResultCode.Error );
			try {
				lock( m_accessor ) {
					if( m_accessor.SetDbFirstPlayback( obj ) ) {
						theRet.Code = AuthAppResultCode.Success;
					}
				}
			}
			catch {
				;
			}
			return theRet;
		}

		public AuthAppResult SetTopMenu(DbTopMenu obj) {
			AuthAppResult theRet = new AuthAppResult( AuthAppResultCode.Error );
			try {
				lock( m_accessor ) {
					if( m_accessor.SetDbTopMenu( obj ) ) {
						theRet.Code = AuthAppResultCode.Success;
					}
				}
			}
			catch {
				;
			}
			return theRet;
		}

		public DbTitle GetTitle( long titleId ) {
			DbTitle dbTitle;
			lock( m_accessor ) {
				dbTitle = m_accessor.GetDbTitleByID( titleId );
			}
			return dbTitle;
		}

		/// <summary>
		/// Same two-step lookup under one lock as GetClipInfoByBDID, converting with the title BDID
		/// kind.
		/// </summary>
		public DbTitle GetTitleByBDID( int bdid ) {
			long id;
			DbTitle dbTitle;
			lock( m_accessor ) {
				id = m_accessor.ConvertUniqueIDToID( bdid, UniqueIDType.TitleBDID );
				dbTitle = m_accessor.GetDbTitleByID( id );
			}
			return dbTitle;
		}

		public int GetNumberOfTitles() {
			int nTitles;
			lock( m_accessor ) {
				nTitles = m_accessor.GetNumberOfTitles();
			}
			return nTitles;
		}

		public int GetNumberOfMovieObjects() {
			int nMovieObjects;
			lock( m_accessor ) {
				nMovieObjects = m_accessor.GetNumberOfMovieObjects();
			}
			return nMovieObjects;
		}

		public DbMovieObject GetMovieObject( long movieObjectId ) {
			DbMovieObject dbMovieObject;
			lock( m_accessor ) {
				dbMovieObject = m_accessor.GetDbMovieObjectByID( movieObjectId );
			}
			return dbMovieObject;
		}

		/// <summary>
		/// Same pattern again, using the movie object BDID kind.
		/// </summary>
		public DbMovieObject GetMovieObjectByBDID( int bdid ) {
			long id;
			DbMovieObject dbMovieObject;
			lock( m_accessor ) {
				id = m_accessor.ConvertUniqueIDToID( bdid, UniqueIDType.MovieObjectBDID );
				dbMovieObject = m_accessor.GetDbMovieObjectByID( id );
			}
			return dbMovieObject;
		}

		public string GetObjectName(long id) {
			string objectName;
			lock( m_accessor ) {
				objectName = m_accessor.GetDbObjectName( id );
			}
			return objectName;
		}

		/// <summary>
		/// General form of the BDID conversions above: the caller chooses the id kind, and uniqueId
		/// is passed through as the object given.
		/// </summary>
		public long ConvertUniqueIDToID( object uniqueId, UniqueIDType idType ) {
			long id;
			lock( m_accessor ) {
				id = m_accessor.ConvertUniqueIDToID( uniqueId, idType );
			}
			return id;
		}

		/// <summary>
		/// Maps a position within a playlist to an id, as does GetPlmarkIDFromIndex. The three
		/// IndexFromID methods below go the other way and return int instead of long.
		/// </summary>
		public long GetPlayItemIDFromIndex( long playListId, long playItemIndex ) {
			long id;
			lock( m_accessor ) {
				id = m_accessor.GetPlayItemIDFromIndex( playListId, playItemIndex );
			}
			return id;
		}

		public long GetPlmarkIDFromIndex( long playListId, long plmarkIndex ) {
			long id;
			lock( m_accessor ) {
				id = m_accessor.GetPlmarkIDFromIndex( playListId, plmarkIndex );
			}
			return id;
		}

		public int GetPlayItemIndexFromID( long playListId, long playItemId ) {
			int index;
			lock( m_accessor ) {
				index = m_accessor.GetPlayItemIndexFromID( playListId, playItemId );
			}
			return index;
		}

		public int GetSubPathIndexFromID( long playListId, long subPathId ) {
			int index;
			lock( m_accessor ) {
				index = m_accessor.GetSubPathIndexFromID( playListId, subPathId );
			}
			return index;
		}

		public int GetPlMarkIndexFromID( long playListId, long plmarkId ) {
			int index;
			lock( m_accessor ) {
				index = m_accessor.GetPlMarkIndexFromID( playListId, plmarkId );
			}
			return index;
		}

		/// <summary>
		/// parentId is assigned by the accessor call inside the lock, which meets C#'s rule that an
		/// out parameter be assigned before returning. The bool returned is the accessor's own.
		/// </summary>
		public bool GetParentID( long id, out long parentId ) {
			bool bRetCode;
			lock( m_accessor ) {
				bRetCode = m_accessor.GetParentID( id, out parentId );
			}
			return bRetCode;
		}

		/// <summary>
		/// Same out pattern, with parentType passed on to the accessor together with the starting
		/// id.
		/// </summary>
		public bool GetParentObjectIDReflexive( long id, DbDataObjectType parentType, out long parentId ) {
			bool bRetCode;
			lock( m_accessor ) {
				bRetCode = m_accessor.GetParentObjectIDReflexive( id, parentType, out parentId );
			}
			return bRetCode;
		}

		/// <summary>
		/// Last setter in the file, with the same rule: a false return and a caught exception both
		/// leave Error.
		/// </summary>
		public AuthAppResult SetTitle( DbTitle dbTitle ) {
			AuthAppResult theRet = new AuthAppResult( AuthAppResultCode.Error );
			try {
				lock( m_accessor ) {
					if( m_accessor.SetDbTitle( dbTitle ) ) {
						theRet.Code = AuthAppResultCode.Success;
					}
				}
			}
			catch {
				;
			}
			return theRet;
		}

		#endregion
	}
}
