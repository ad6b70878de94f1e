using System;
using System.Collections;

using QuareTor.Common.Error;
using QuareTor.Database;
using QuareTor.Database.DataSet;

namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// Summary description for ProjectMngDataSetIF.
	/// </summary>
	public partial class ProjectMngDataSetIF : IProjectMngDBIF
	{
		#region member method

		// BindingConfig++

		/// <summary>
		/// Set a Binding unit information in a project
		/// </summary>
		/// <param name="dbDirStruct"></param>
		/// <returns></returns>
		public AuthAppResult SetBindingUnitList(BindingUnitDirStruct dbDirStruct) 
		{
			// Every call on this class locks m_accessor, so only one thread reaches the data store
			// at a time. Fail is the default, and the result changes to OK only when the store
			// reports success. This method has no try, so an exception from the store reaches the
			// caller instead of becoming Fail.
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			lock ( m_accessor ) {
				if (m_accessor.SetBindingUnitList(dbDirStruct)) 
				{
					authAppResult.Code = AuthAppResultCode.Success;
				}
			}
			return authAppResult;
		}
		public AuthAppResult RemoveBindingUnitDirEntry(DirEntry dbParentDirEntry, uint dirId)
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			lock ( m_accessor ) {
				// Removes the binding-unit directory entry dirId under dbParentDirEntry. OK only
				// when the store reports the removal succeeded.
				if (m_accessor.RemoveBindingUnitDirEntry(dbParentDirEntry,dirId))
				{
					authAppResult.Code = AuthAppResultCode.Success;
				}
			}
			return authAppResult;
		}
		// BindingConfig--

		/// <summary>
		/// Set a Interleave group information in a project
		/// </summary>
		/// <param name="dbInterleave"></param>
		/// <returns></returns>
		public AuthAppResult SetInterleaveGroup(InterleaveGroupingStruct dbInterleave) 
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			lock ( m_accessor ) {
				if (m_accessor.SetInterleaveGroup(dbInterleave)) 
				{
					authAppResult.Code = AuthAppResultCode.Success;
				}
			}
			return authAppResult;
		}

		// BDMV Index Editor++
		/// <summary>
		/// Set a Title Contents in a project
		/// </summary>
		/// <param name="dbIndexTitle"></param>
		/// <returns></returns>
		public AuthAppResult SetTitleContents(IndexTitleContents dbIndexTitle) 
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			lock ( m_accessor ) {
				if (m_accessor.SetTitleContents(dbIndexTitle)) 
				{
					authAppResult.Code = AuthAppResultCode.Success;
				}
			}
			return authAppResult;
		}
		/// <summary>
		/// Update a Title Contents in a project
		/// </summary>
		/// <param name="titleContents"></param>
		public AuthAppResult UpdateTitleContents(TitleContents titleContents) 
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			lock ( m_accessor ) {
				if (m_accessor.UpdateTitleContents(titleContents)) 
				{
					authAppResult.Code = AuthAppResultCode.Success;
				}
			}
			return authAppResult;
		}

		/// <summary>
		/// Set a Progressive Play List in a project
		/// </summary>
		/// <param name="dbpPlayList"></param>
		public AuthAppResult SetProgressivePlayList(ProgressivePlayList dbpPlayList)
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			lock ( m_accessor ) {
				if (m_accessor.SetProgressivePlayList(dbpPlayList)) 
				{
					authAppResult.Code = AuthAppResultCode.Success;
				}
			}
			return authAppResult;
		}

		/// <summary>
		/// Remove a Progressive Play List from a project
		/// </summary>
		/// <param name="fileId"></param>
		public AuthAppResult RemoveProgressivePlayList(uint fileId)
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			lock ( m_accessor ) {
				if (m_accessor.RemoveProgressivePlayList(fileId)) 
				{
					authAppResult.Code = AuthAppResultCode.Success;
				}
			}
			return authAppResult;
		}
		// BDMV Index Editor--

		/// <summary>
		/// get a Project information from a Project
		/// </summary>
		/// <returns>ProjectDesc</returns>
		public ProjectDesc GetProjectInfo() 
		{
			ProjectDesc dbProjectDesc;
			lock ( m_accessor ){
				// The reference is fetched under the lock and returned after the lock is released.
				dbProjectDesc = m_accessor.GetProjectDesc();
			}
			return dbProjectDesc;
		}

		/// <summary>
		/// Runs the store's organization-ID update under the lock. Nothing is returned, so any
		/// failure surfaces only as an exception.
		/// </summary>
		public void UpdateProjectInfoOrganizationID()
		{
			lock ( m_accessor )
			{
				m_accessor.UpdateProjectInfoOrganizationID();
			}
		}

		/// <summary>
		/// get a Mux information from a Project
		/// </summary>
		/// <returns> object </returns>
		public DbMuxInfo GetMuxInfo() 
		{
			DbMuxInfo dbMuxInfo;
			lock ( m_accessor ) {
				dbMuxInfo = m_accessor.GetDbMuxInfo();
			}
			return dbMuxInfo;
		}

		/// <summary>
		/// Set a Mux information from a Project
		/// </summary>
		/// <param name="dbMuxInfo"></param>
		/// <returns> object </returns>
		public AuthAppResult SetMuxInfo(DbMuxInfo dbMuxInfo) 
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			// Unlike SetBindingUnitList and the other methods above, any exception from the store
			// is caught here and reported as Fail.
			try {
				lock ( m_accessor ) {
					if (m_accessor.SetDbMuxInfo(dbMuxInfo))
					{
						authAppResult.Code = AuthAppResultCode.Success;	
					}
				}
			}
			catch{}
			return authAppResult;
		}

		/// <summary>
		/// get a downloader information from a Project
		/// </summary>
		/// <returns></returns>
		public DbDownloaderInfo GetDownloaderInfo() 
		{
			DbDownloaderInfo dbDlInfo;
			lock ( m_accessor ) {
				dbDlInfo = m_accessor.GetDbDownloaderInfo();
			}
			return dbDlInfo;
		}

		/// <summary>
		/// Set a downloader info in a project
		/// </summary>
		/// <param name="dbDLInfo"></param>
		/// <returns></returns>
		public AuthAppResult SetDownloaderInfo(DbDownloaderInfo dbDLInfo) 
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			try {
				lock ( m_accessor ) {
					if (m_accessor.SetDbDownloaderInfo(dbDLInfo))
					{
						authAppResult.Code = AuthAppResultCode.Success;	
					}
				}
			}
			catch{}
			return authAppResult;
		}

		/// <summary>
		/// get all Scenario information in a Project
		/// </summary>
		/// <returns>ArrayList</returns>
		public ArrayList GetAllScenarioInfo() 
		{
			ArrayList infos;
			lock ( m_accessor ) {
				infos = m_accessor.GetAllScenarioInfo();
			}
			return infos;
		}

		/// <summary>
		/// get one Scenario information Object in a Project
		/// </summary>
		/// <param name="id"></param>
		/// <param name="type"></param>
		/// <param name="parentId"></param>
		/// <param name="parentType"></param>
		/// <param name="index"></param>
		/// <returns>DbScenarioObjectInfo</returns>
		public DbScenarioObjectInfo GetScenarioInfo(long id, DbDataObjectType type, long parentId, DbDataObjectType parentType, int index) 
		{
			DbScenarioObjectInfo info;
			lock ( m_accessor ) {
				info = m_accessor.GetDbScenarioObjectInfo(id,type,parentId, parentType, index); 
			}
			return info;
		}


		/// <summary>
		/// Update One Scenario information
		/// </summary>
		/// <param name="info"></param>
		/// <returns></returns>
		public AuthAppResult SetScenarioInfo(DbScenarioObjectInfo info) 
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			try {
				lock ( m_accessor ) {
					if ( m_accessor.SetDbScenarioObjectInfo(info) )
					{
						authAppResult.Code = AuthAppResultCode.Success;	
					}
				}
			}
			catch{}
			return authAppResult;
		}

		/// <summary>
		/// Remove one Scenario information
		/// </summary>
		/// <param name="id"></param>
		/// <param name="type"></param>
		/// <param name="parentId"></param>
		/// <param name="parentType"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		public AuthAppResult RemoveScenarioInfo(long id, DbDataObjectType type, long parentId, DbDataObjectType parentType, int index) 
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			try {
				lock ( m_accessor ) {
					// The store's result is not checked here. OK is set whenever the call returns
					// without throwing, and only an exception yields Fail.
					m_accessor.RemoveDbScenarioObjectInfo(id,type,parentId,parentType, index); 
				}
				// This line is reached only if the removal did not throw, and it runs after the
				// lock has been released.
				authAppResult.Code = AuthAppResultCode.Success;	
			}
			catch{}
			return authAppResult;
		}

		public AuthAppResult RemoveChildScenarioInfo(long parentId) 
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			try {
				lock ( m_accessor ) {
					// As in RemoveScenarioInfo, success here means only that no exception was
					// thrown.
					m_accessor.RemoveDbChildScenarioObjectInfoByParentID(parentId);
				}
				authAppResult.Code = AuthAppResultCode.Success;	
			}
			catch{}
			return authAppResult;
		}
		/// <summary>
		/// Set Audio at Project
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetAudio(object obj)
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			try {
				lock ( m_accessor ) {
					if ( m_accessor.SetDbAudio(obj) )
					{
						authAppResult.Code = AuthAppResultCode.Success;	
					}
				}
			}
			catch{}
			return authAppResult;
		}

		/// <summary>
		/// Set Video at Project
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetVideo(object obj)
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			try {
				lock ( m_accessor ) {
					// SetDbVideo takes the untyped object, but the lines below cast it to DbVideo.
					// If obj is another type, the cast throws after the store has already been
					// written, and the catch returns Fail.
					if ( m_accessor.SetDbVideo(obj) )
					{
						// When the stored video is virtual, back-colour references to its id are
						// cleared in the same lock. No other thread can see the new video while
						// those references still point to it.
						if(((DbVideo)obj).GetIsVirtual() == true)
							m_accessor.ClearBackColorInfoVideoRefs(((DbVideo)obj).GetId());
						authAppResult.Code = AuthAppResultCode.Success;	
					}
				}
			}
			catch{}
			return authAppResult;
		}

		/// <summary>
		/// Set Pg at Project
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetPg(object obj)
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			try {
				lock ( m_accessor ) {
					// If obj is not a DbPresentationGraphics, the cast throws
					// InvalidCastException. The empty catch turns that into Fail, and the store is
					// not touched.
					if ( m_accessor.SetDbPresentationGraphics( (DbPresentationGraphics)obj) )
					{
						authAppResult.Code = AuthAppResultCode.Success;	
					}
				}
			}
			catch{}
			return authAppResult;
		}

		/// <summary>
		/// Set Ig at Project
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetIg(object obj)
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			try {
				lock ( m_accessor ) {
					if ( m_accessor.SetDbInteractiveGraphics( (DbInteractiveGraphics)obj) )
					{
						authAppResult.Code = AuthAppResultCode.Success;	
					}
				}
			}
			catch{}
			return authAppResult;
		}

		/// <summary>
		/// Set Sound at Project
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetSound(object obj)
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			try {
				lock ( m_accessor ) {
					if ( m_accessor.SetDbSound( (DbSound)obj) )
					{
						authAppResult.Code = AuthAppResultCode.Success;	
					}
				}
			}
			catch{}
			return authAppResult;
		}

		/// <summary>
		/// Set StillImage at Project
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetStillImage(object obj)
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			try {
				lock ( m_accessor ) {
					// The store write comes first. For a virtual still image, back-colour
					// references to its id are then cleared inside the same lock.
					if ( m_accessor.SetDbStillImage( (DbStillImage)obj) )
					{
						if(((DbStillImage)obj).GetIsVirtual() == true)
							m_accessor.ClearBackColorInfoStillImageRefs(((DbStillImage)obj).GetId());
						authAppResult.Code = AuthAppResultCode.Success;	
					}
				}
			}
			catch{}
			return authAppResult;
		}

		/// <summary>
		/// Set Font at Project
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetFont(object obj)
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			try {
				lock ( m_accessor ) {
					if ( m_accessor.SetDbFont( (DbFont)obj) )
					{
						authAppResult.Code = AuthAppResultCode.Success;	
					}
				}
			}
			catch{}
			return authAppResult;
		}

		/// <summary>
		/// Get  Navigation Command  at Project
		/// </summary>
		/// <param name="id"></param>
		public object GetNaviCmdList(long id)
		{
			object obj;
			lock ( m_accessor ) 
			{
				obj = m_accessor.GetCmdListByID(id);
			}
			return obj;
		}

		/// <summary>
		/// Set NaviCmd at Project
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetNaviCmdList(object obj)
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			try {
				lock ( m_accessor ) {
					// A caller passing anything other than a CmdList gets Fail from the swallowed
					// cast exception, not an error.
					if ( m_accessor.SetCmdList((CmdList)obj) )
					{
						authAppResult.Code = AuthAppResultCode.Success;	
					}
				}
			}
			catch{}
			return authAppResult;
		}

		/// <summary>
		/// Get  Navi Register  at Project
		/// </summary>
		/// <param name="id"></param>
		public DbNaviRegister GetNaviRegister(long id)
		{
			DbNaviRegister reg;
			lock ( m_accessor ) 
			{
				reg = m_accessor.GetDbNaviRegisterByNaviRegisterID(id);
			}
			return reg;
		}

		/// <summary>
		/// Set NaviRegister at Project
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetNaviRegister(object obj)
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			try {
				lock ( m_accessor ) {
					if ( m_accessor.SetDbNaviRegister((DbNaviRegister)obj) )
					{
						authAppResult.Code = AuthAppResultCode.Success;	
					}
				}
			}
			catch{}
			return authAppResult;
		}

		/// <summary>
		///	Remove Navi Register
		/// </summary>
		/// <param name="id"></param>
		public AuthAppResult RemoveNaviRegister(long id)
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			try {
				lock ( m_accessor ) 
				{
					// The return of the removal is ignored. OK means only that no exception was
					// thrown.
					m_accessor.RemoveDbNaviRegisterByNaviRegisterID(id);
				}
				authAppResult.Code = AuthAppResultCode.Success;	
			}
			catch{}
			return authAppResult;
		}
		
		/// <summary>
		/// Get  UoMaskTable  at Project
		/// </summary>
		/// <param name="uoMaskTableId"></param>
		public object GetUoMaskTable(long uoMaskTableId)
		{
			object obj;
			lock ( m_accessor ) 
			{
				obj = m_accessor.GetDbUoMaskTableByID(uoMaskTableId);
			}
			return obj;
		}

		/// <summary>
		/// Set UoMaskTable at Project
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetUoMaskTable(object obj)
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			try {
				lock ( m_accessor ) {
					if ( m_accessor.SetDbUoMaskTable((DbUoMaskTable)obj) )
					{
						authAppResult.Code = AuthAppResultCode.Success;	
					}
				}
			}
			catch{}
			return authAppResult;
		}

		/// <summary>
		///	Remove UoMaskTable
		/// </summary>
		/// <param name="id"></param>
		public AuthAppResult RemoveUoMaskTable(long id)
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			try {
				lock ( m_accessor ) 
				{
					// Same rule as the other Remove methods: OK unless the removal throws.
					m_accessor.RemoveDbUoMaskTableByID(id);
				}
				authAppResult.Code = AuthAppResultCode.Success;	
			}
			catch{}
			return authAppResult;
		}

		/// <summary>
		/// Get  PiPMetadataBlock at Project
		/// </summary>
		/// <param name="pipMetadataId"></param>
		public object GetPiPMetadataBlock(long pipMetadataId)
		{
			object obj;
			lock ( m_accessor ) 
			{
				obj = m_accessor.GetDbPiPMetadataBlockByID(pipMetadataId);
			}
			return obj;
		}

		/// <summary>
		/// Set PiPMetadataBlock at Project
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetPiPMetadata(object obj)
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			try {
				lock ( m_accessor ) {
					if ( m_accessor.SetDbPiPMetadataBlock((DbPiPMetadataBlock)obj) )
					{
						authAppResult.Code = AuthAppResultCode.Success;	
					}
				}
			}
			catch{}
			return authAppResult;
		}

		/// <summary>
		///	Remove PiPMetadataBlock
		/// </summary>
		/// <param name="id"></param>
		public AuthAppResult RemovePiPMetadata(long id)
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			try {
				lock ( m_accessor ) 
				{
					// OK unless RemoveDbPiPMetadataBlockByID throws.
					m_accessor.RemoveDbPiPMetadataBlockByID(id);
				}
				authAppResult.Code = AuthAppResultCode.Success;	
			}
			catch{}
			return authAppResult;
		}

		/// <summary>
		/// Get Navi SkInfo  at Project
		/// </summary>
		public object GetSkInfo()
		{
			object obj;
			lock ( m_accessor ) 
			{
				obj = m_accessor.GetDbSkInfo();
			}
			return obj;
		}

		/// <summary>
		/// Set SkInfo at Project
		/// </summary>
		/// <param name="obj"></param>
		public AuthAppResult SetSkInfo(object obj)
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			try {
				lock ( m_accessor ) {
					if ( m_accessor.SetDbSkInfo((DbSkInfo)obj) )
					{
						authAppResult.Code = AuthAppResultCode.Success;	
					}
				}
			}
			catch{}
			return authAppResult;
		}

		/// <summary>
		///	Remove Navi SkInfo
		/// </summary>
		public AuthAppResult RemoveSkInfo()
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
			try {
				lock ( m_accessor ) 
				{
					// OK unless RemoveDbSkInfo throws.
					m_accessor.RemoveDbSkInfo();
				}
				authAppResult.Code = AuthAppResultCode.Success;	
			}
			catch{}
			return authAppResult;
		}		

		/// <summary>
		///	get the skbID related to the folderID
		/// </summary>
		/// <param name="folderID"></param>
		public int GetSKBIDbyFolderID(long folderID)
		{
			int id;
			lock ( m_accessor ) 
			{
				// Returns whatever id the store maps the folder to. No range check or not-found
				// handling is done here.
				id = m_accessor.GetSKBIDbyFolderID(folderID);
			}
			return id;
		}

		/// <summary>
		///	get the start SK PlayList BD ID related to the skbID
		/// </summary>
		/// <param name="skbID"></param>
		public int GetStartSKPlayListBDID(int skbID)
		{
			int id;
			lock ( m_accessor ) 
			{
				id = m_accessor.GetStartSKPlayListBDID(skbID);
			}
			return id;
		}

		/// <summary>
		///	get the skb Number
		/// </summary>
		public byte GetSkbNumber()
		{
			byte id;
			lock ( m_accessor ) 
			{
				id = m_accessor.GetSkbNumber();
			}
			return id;
		}


		/// <summary>
		/// get the DbDataObjectType by ID
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public DbDataObjectType GetDbDataObjectTypeFromID(long id) 
		{
			DbDataObjectType objType;
			lock ( m_accessor ) 
			{
				objType = m_accessor.GetDbDataObjectTypeByID(id);
			}
			return objType;
		}

		/// <summary>
		/// get the ObjectType by ID
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public QuareTor.Common.ObjectType GetObjectTypeFromID(long id) 
		{
			// The lock is held only inside GetDbDataObjectTypeFromID. The conversion runs without
			// it, because it does not touch the store.
			return ConvertToObjectType(GetDbDataObjectTypeFromID(id));
		}

		public AuthAppResult SaveXml(string filePath) 
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			DateTime startTime = DateTime.Now;
			ProjectWriter writer = null;
			lock( m_accessor )  {
				// The write runs entirely inside the lock, so the saved file reflects one
				// consistent state. Every other call on this class blocks until the save finishes.
				// Any write exception becomes Fail, and its detail is discarded.
				writer = new ProjectWriter(m_accessor);
				try {
					writer.Write(filePath);
					result.Code = AuthAppResultCode.Success;
				}
				catch(Exception ) {
				}
			}
			return result;
		}  

		public AuthAppResult LoadProject(string filePath, ProjectReader.ProcessingHandler handler) 
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			DateTime startTime = DateTime.Now;
			ProjectReader reader = null;
			try {
				// The project DB is reset before the lock is taken. Another thread can briefly see
				// the emptied store before the reader starts filling it. If the reset throws,
				// reader is still null and no message is attached to the result.
				InitProjectDB();
				lock( m_accessor )  {
					// The reader fills m_accessor directly, so the whole read stays under the
					// lock. Readers on other threads then wait instead of seeing a half-loaded
					// project.
					reader = new ProjectReader(m_accessor);
					reader.RegisterProcessingHandler( handler );
					reader.Read(filePath);
					result.Code = AuthAppResultCode.Success;
				}
			}
			catch(Exception ) {
				// reader is null when the failure came from InitProjectDB. Only a reader that was
				// created can supply an error text. The Message is left unset when it reports
				// none.
				if( reader != null ) {
					string message = reader.GetLastErrorMessage();
					if( message != null ) {
						result.Message = message;
					}
				}
			}
			return result;
		}

		public AuthAppResult ExportDBFileForBDJEditor(string filePath)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			BDJProjectWriter writer = null;
			lock( m_accessor )  {
				// Only the writer's construction is locked. The write below runs unlocked, so
				// changes from other threads made during the export may be partly included.
				writer = new BDJProjectWriter(m_accessor);
			}
			try {
				// Exceptions from the export are swallowed and reported as Fail with no message.
				writer.Write(filePath);
				result.Code = AuthAppResultCode.Success;
			}catch{
			}
			return result;
		}
		/// <summary>
		/// get folderId list in db.
		/// </summary>
		/// <returns>ArrayList</returns>
		public ArrayList GetFolderIdList() 
		{
			ArrayList arrList;
			lock ( m_accessor ) {
				arrList = m_accessor.GetFolderIdList();
			}
			return arrList;
		}

		public ArrayList GetIGIdList() 
		{
			ArrayList arrList;
			lock(m_accessor) {
				// The list is obtained under the lock, then handed to the caller after the lock is
				// released.
				arrList = m_accessor.GetDbIGIdList();
			}
			return arrList;
		}


		#endregion member method
	}
}
