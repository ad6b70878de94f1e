/*
 * Gathers project-manager operations that sit on top of the access data layer. It copies stored
 * system settings into a SystemInfo, makes asset names unique, and saves and restores project
 * state for rollback and cancel. It also converts navigation command lists and registers between
 * database records and client objects. Most read-all methods loop over an ID list from access,
 * load each item through a per-item getter and skip nulls, returning null if anything throws.
 * Public methods that write through access first check EnableUpdateDB, map exceptions to result
 * codes with ConvertExceptionToPmngCode, and mark the project Updated through SetProjectState on
 * success.
 */
using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Common.Error;
using QuareTor.Environment;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.Database;
using System.Xml.Schema;
using System.Xml;
using QuareTor.Xml;
using System.IO;
using QuareTor.Resource;
using QuareTor.Library;
using QuareTor.Library.FileTracking;
using QuareTor.Xml.SysInfoMaker;

namespace QuareTor.Client.ProjectManager
{
	public partial class ProjectMngCore
	{
        /// <summary>
        /// Builds a fresh SystemInfo from the stored DbSystemInfo record. Optional values are
        /// copied only when their matching Is...Flg check is true, so unset ones keep SystemInfo's
        /// own defaults. List values are copied only when they are non-null.
        /// </summary>
        public SystemInfo GetSystemInfo()
        {
            SystemInfo systemInfo = null;

			// Any exception is swallowed. If it happens before the SystemInfo is created the
			// caller gets null; otherwise it gets an object filled only up to the failing step.
			try
			{
                DbSystemInfo getInfo = this.systemInfoAccess.GetSystemInfo();

                systemInfo = new SystemInfo();
				systemInfo.Culture = getInfo.GetCulture();
				systemInfo.UserInformationFilePath = getInfo.GetFilePath();

                // The MUX, DL and safety-area blocks are each optional. A null block leaves the
                // matching part of systemInfo untouched, and within a block each size or area is
                // copied only if its own flag is set.
                MUX_BlockInfo mux = null;
                mux = getInfo.GetMUX_Block();
				if( mux!= null ){
					if( mux.IsLocal_IOSizeFlg() ){
						systemInfo.MUX.SetLocalIOSize( mux.GetLocal_IOSize() );
					}
					if( mux.IsNetwork_IOSizeFlg() ){
						systemInfo.MUX.SetNetworkIOSize( mux.GetNetwork_IOSize() );
					}
					if( mux.GetMUXPCList()!= null ){
						systemInfo.MUX.SetMuxPCList( mux.GetMUXPCList() );
					}
				}

                DL_BlockInfo dl = null;
                dl = getInfo.GetDL_Block();
				if( dl!= null && dl.GetDLPCList()!= null ){
					systemInfo.DL.SetDLPCList( dl.GetDLPCList() );
				}

                SafetyAreaInfo area = null;
                area = getInfo.GetSafety_Area();
				if( area!= null ){
					if( area.IsTitleAreaFlg() ){
						systemInfo.SafetyArea.TitleArea = area.GetTitleArea();
					}
					if( area.IsAction_AreaFlg() ){
						systemInfo.SafetyArea.ActionArea = area.GetActionArea();
					}
				}
				if( getInfo.IsAutoBackupIntervalFlg() ){
					systemInfo.AutoBackupInterval = getInfo.GetAutoBackupInterval();
				}
				if( getInfo.IsIsLoggingFlg() ){
					systemInfo.IsLogging = getInfo.GetIsLogging();
				}
				// LogFilePath and ProjectBackupPath, like Culture and UserInformationFilePath
				// above, are assigned with no flag check, so whatever the record returns, null
				// included, is stored.
				systemInfo.LogFilePath = getInfo.GetLogFilePath();
				if( getInfo.IsNumBackupPrjOpenedFlg() ){
					systemInfo.NumBackupPrjOpened = getInfo.GetNumBackupPrjOpened();
				}
				systemInfo.ProjectBackupPath = getInfo.GetProjectBackupPath();
				if( getInfo.IsNumberingTypeFlg() ){
					// The stored numbering type is cast straight to SystemInfo.NumberingIDType; no
					// range check is made on the value.
					systemInfo.NumberingType = (SystemInfo.NumberingIDType)getInfo.GetNumberingType();
				}
				if( getInfo.GetExtentionList()!= null ){
					systemInfo.ExtentionList = getInfo.GetExtentionList();
				}

                // Install folder, parameter and PSR are taken whenever the simulator block exists;
                // only the save-data setting is guarded by its own flag.
                SimulatorBlockInfo sim = getInfo.GetSimulatorBlockInfo();
				if( sim != null ){
					systemInfo.Simulator.SimulatorInstallFolder = sim.GetSimulatorInstallFolder();
					systemInfo.Simulator.SimulatorParameter = sim.GetSimulatorParameter();
					systemInfo.Simulator.PSR = sim.GetPSR();
					if( sim.IsIsSaveSmulatorData() ){
						systemInfo.Simulator.IsSaveSimulatorData = sim.GetIsSaveSmulatorData();
					}
				}
				if( getInfo.IsAPIntervalPGAutoEncodeFlg() ){
					systemInfo.APInterval_PG_AutoEncode = getInfo.GetAPIntervalPGAutoEncode();
				}
			}
			catch( Exception )
			{
			}

			return systemInfo;

		}

        //-------------------------------------------------------------- function


		protected bool SetUniqueAssetName( long id, long parentId, bool isFolder, ref string name )
		{
			bool bRet = false;

			// Trimming first means both branches below work on the name without surrounding
			// spaces, and that trimmed form is what gets written back through ref. A null name
			// throws here, to the caller.
			name = name.Trim();

			// A template name is never sent to access.SetUniqueAssetName. Instead, NameBuilder
			// derives an ordered name from the template and the sibling names read for parentId
			// and isFolder, and that replaces name.
			if( NameBuilder.IsTemplateName(name) )
			{
				// 名前にテンプレート名が指定された場合は常に成功する。
				string[] childenNames = access.GetChildNames( parentId, isFolder );
				string uniqueName = NameBuilder.GetNewOrderedName( name, childenNames );
				name = uniqueName;

				return true;
			}

            // For any other name, access decides uniqueness and may rewrite name through ref; its
            // boolean is returned unchanged.
            bRet = access.SetUniqueAssetName(id, parentId, isFolder, ref name);
			return bRet;

		}


		/// <summary>
		/// Applies the same rule as SetUniqueAssetName to an asset object. The asset must implement
		/// IAssetObject and derive from AbstractAsset, or the casts throw InvalidCastException to
		/// the caller.
		/// </summary>
		protected bool SetUniqueAssetNameAndFilePath( object asset, long parentId, bool isFolder )
		{
			bool bRet = false;
			string name = ((IAssetObject)asset).Name;

			name = name.Trim();

			// In the template branch only Name is written back to the asset; FilePath is left as
			// it was.
			if( NameBuilder.IsTemplateName(name) )
			{
				// 名前にテンプレート名が指定された場合は常に成功する。
				string[] childenNames = access.GetChildNames( parentId, isFolder );
				string uniqueName = NameBuilder.GetNewOrderedName( name, childenNames );
				name = uniqueName;
				((AbstractAsset)asset).Name = name;

				return true;
			}

			string filePath = ((AbstractAsset)asset).FilePath;
            // access may change the name and the file path together. They are copied back to the
            // asset only when it reports success, so on failure the asset keeps its original Name
            // (untrimmed) and FilePath.
            bRet = access.SetUniqueAssetNameAndFilePath(((AbstractAsset)asset).ID, parentId, isFolder, ref name, ref filePath);
			if( bRet ){
				((AbstractAsset)asset).Name = name;
				((AbstractAsset)asset).FilePath = filePath;
			}

			return bRet;

		}

		/// <summary>
		/// Maps an exception to a result code by its type, tested in the order shown. Any type not
		/// listed becomes the generic Error, including IOException subclasses other than the three
		/// path and file ones.
		/// </summary>
		protected AuthAppResultCode ConvertExceptionToPmngCode( Exception e )
		{
			AuthAppResultCode code;
			if( e is System.Xml.XmlException )
				code = AuthAppResultCode.XmlError;
			else if( e is DirectoryNotFoundException )
				code = AuthAppResultCode.DirectoryNotFound;
			else if( e is FileNotFoundException )
				code = AuthAppResultCode.FileNotFound;
			else if( e is PathTooLongException )
			    code = AuthAppResultCode.PathTooLong;
			else
				code = AuthAppResultCode.Error;

			return code;

		}

		#region //---RollBack初期処理---
		/// <summary>
		/// RollBack初期処理を行います。
		/// </summary>
		/// <param name="objType">編集対象のオブジェクトタイプ</param>
		/// <param name="takesPreSnapshot">事前スナップショットを取るか否か(場合はtrue)</param>
		public AuthAppResult InitRollbackInfo( QuareTor.Common.ObjectType objType, bool takesPreSnapshot )
		{
			// Saves the current project state into m_projectStateInfoRB, which RollBackSequence
			// later restores. When takesPreSnapshot is true, access also takes a snapshot before
			// the edit. A throw in either step sets DBRollBackFailed.
			AuthAppResult rc = new AuthAppResult( AuthAppResultCode.Error );

			try{
				// ロールバック情報の取得
				m_projectStateInfoRB = m_projectStateInfo;

				// スナップショット情報の取得
				if ( takesPreSnapshot )
				{
					access.CreateSnapshot();
				}

			}					
			catch
			{
				rc.Code = AuthAppResultCode.DBRollBackFailed;
			}
			return rc;
		}
		
		/// <summary>
		/// 事後スナップショットを取得する。
		/// </summary>
		/// <param name="objType">編集対象のオブジェクトタイプ</param>
		public AuthAppResult StorePostSnapshot( QuareTor.Common.ObjectType objType )
		{
			// Takes the after-edit snapshot, the counterpart of the optional before-edit snapshot
			// in InitRollbackInfo; a throw sets DBRollBackFailed.
			AuthAppResult rc = new AuthAppResult( AuthAppResultCode.Error );

			try{
				access.CreateSnapshot();
			}					
			catch
			{
				rc.Code = AuthAppResultCode.DBRollBackFailed;
			}
			
			return rc;

		}
		#endregion


		#region //---RollBackシーケンス---
		/// <summary>
		/// RollBack処理を行います。
		/// </summary>
		/// <returns>ロールバック処理の結果情報</returns>
		public AuthAppResult RollBackSequence( )
		{
			AuthAppResult rc = new AuthAppResult( AuthAppResultCode.Error );

			try{
				// ロールバック情報の取得
				rc.Code = AuthAppResultCode.DBRollBackFailed;
				// Copies the state saved by InitRollbackInfo back into m_projectStateInfo.
				// Listeners get a state-changed event only when SetProjectStateInfo returns true.
				if ( m_projectStateInfo.SetProjectStateInfo( m_projectStateInfoRB ) )
				{
					SendProjectStateChangedEvent( m_projectStateInfo );
				}
			}					
			catch
			{
				rc.Code = AuthAppResultCode.DBRollBackFailed;
			}

			// InitLayoutInstance sits after the try block, so the layout instance is
			// re-initialised even when restoring the state threw.
			InitLayoutInstance();

			return rc;
		}
		#endregion

		#region //---CancelEvent用プロジェクト状態情報の初期化---
		/// <summary>
		/// キャンセル操作用プロジェクト状態情報の初期化をする。
		/// </summary>
		public void SetProjectStateBeginEvent()
		{
            // ProjectStateInfo is a struct: this takes a copy of m_projectStateInfo.
            // RollBackProjectStateCancelEvent copies it back into m_projectStateInfo.
            m_projectStateInfoBeginEvent = m_projectStateInfo;
		}

		/// <summary>
		/// RollBack処理を行います。
		/// </summary>
		/// <returns>ロールバック処理の結果情報</returns>
		public AuthAppResult RollBackProjectStateCancelEvent()
		{
			AuthAppResult rc = new AuthAppResult( AuthAppResultCode.Error );

			try
			{
				// ロールバック情報の取得
				rc.Code = AuthAppResultCode.DBRollBackFailed;
				// Restores the state captured by SetProjectStateBeginEvent, not the one from
				// InitRollbackInfo, so it undoes only what changed since the last
				// SetProjectStateBeginEvent call.
				if ( m_projectStateInfo.SetProjectStateInfo( m_projectStateInfoBeginEvent ) )
				{
					SendProjectStateChangedEvent( m_projectStateInfo );
				}
			}					
			catch
			{
				rc.Code = AuthAppResultCode.DBRollBackFailed;
			}
			return rc;
		}
		#endregion

		#region BackupNumbering関連

		#region //---BackupNumbering初期処理---
		/// <summary>
		/// BackupNumbering初期処理を行います。
		/// </summary>
		/// <returns>BackupNumbering初期処理の結果情報</returns>
		public AuthAppResult StartBackupNumbering( )
		{
			AuthAppResult rc = new AuthAppResult( AuthAppResultCode.Error );

			try
			{
				rc.Code = AuthAppResultCode.Success;
			}					
			catch
			{
				rc.Code = AuthAppResultCode.DBRollBackFailed;
			}
			
			return rc;

		}
		#endregion


		#region //---BackupNumberingシーケンス---
		/// <summary>
		/// BackupNumbering処理を行います。
		/// </summary>
		/// <returns>BackupNumbering処理の結果情報</returns>
		public AuthAppResult RollBackSequenceNumbering( )
		{
			AuthAppResult rc = new AuthAppResult( AuthAppResultCode.Error );

			try{
				// ロールバック情報の取得
				rc.Code = AuthAppResultCode.DBRollBackFailed;
}					
			catch
			{
				rc.Code = AuthAppResultCode.DBRollBackFailed;
			}
			return rc;
		}
		#endregion

		#endregion
		#region //---Asset取得---
		#region 取得系メソッド
		/// <summary>
		/// プレイリストの情報をすべて取得します。
		/// </summary>
		/// <returns>プレイリスト中情報(object[])</returns>
		public ArrayList GetPlayListAll( )
		{

			// Playlists whose per-ID load returns null are skipped. Any exception aborts the whole
			// load and returns null, so callers must tell null (failure) apart from an empty list
			// (no playlists).
			ArrayList playListAll = new ArrayList();

			try 
			{
				// Unlike GetMovieObjectAll, a null ID list is not checked here; foreach throws on
				// it and the catch turns that into a null result.
				ArrayList list      = access.GetPlayListIdList();
				foreach( long id in list )
				{
					PlayList playListClass = (PlayList)GetPlayList(id);
					if (playListClass != null)
					{
						playListAll.Add(playListClass);
					}
				}
			}
			catch
			{
				return null;
			}

			return playListAll;
		}
		
		/// <summary>
		/// プレイリストマークの情報をすべて取得します。
		/// </summary>
		/// <returns>プレイリスト中情報(object[])</returns>
		public ArrayList GetPLMarkAll( )
		{

			ArrayList plMarkAll = new ArrayList();
			
			try 
			{
				ArrayList list      = access.GetPlMarkIdList();
				foreach( long id in list )
				{
					// Each mark comes through GetPLMark and is cast to PlayList.PlayListMarkData.
					// An object of another type throws on the cast, which makes the whole result
					// null.
					PlayList.PlayListMarkData plmarkClass = (PlayList.PlayListMarkData)GetPLMark(id);
					if (plmarkClass != null)
						plMarkAll.Add(plmarkClass);
				}
			}
			catch
			{
				return null;
			}

			return plMarkAll;
		}		

		/// <summary>
		/// MovieObjectの情報をすべて取得します。
		/// </summary>
		/// <returns>ムービーオブジェクト情報(object[])</returns>
		public ArrayList GetMovieObjectAll( )
		{
			// A null ID list yields an empty list rather than null; null comes back only when an
			// exception is thrown.
			ArrayList movieObjAll = null;
			try 
			{
				movieObjAll = new ArrayList();
				ArrayList list = access.GetMovieObjectIdList();
				if( list != null )
				{
					foreach( long id in list )
					{
						MovieObject movie = (MovieObject)GetMovieObject(id);
						if ( movie != null )
							movieObjAll.Add(movie);
					}
				}
			}
			catch
			{
				return null;
			}

			return movieObjAll;
		}

		
		/// <summary>
		/// ナビゲーションコマンドリストの情報をすべて取得します。
		/// </summary>
		/// <returns>ナビゲーションコマンドリスト情報(object[])</returns>
		public ArrayList GetNaviCmdListAll( )
		{
			ArrayList cmdListAll = null;
			try 
			{
				cmdListAll = new ArrayList();
				ArrayList list = access.GetNaviCmdListIdList();
				if( list != null )
				{
					foreach( long id in list )
					{
						// 名前のみ取得
						NaviCmdList cmdList = (NaviCmdList)GetNaviCmdList(id);
						if ( cmdList != null )
							cmdListAll.Add(cmdList);
					}
				}
			}
			catch
			{
				return null;
			}

			return cmdListAll;
		}

		/// <summary>
		/// ナビゲーションコマンドリスト情報を取得します。
		/// </summary>
		/// <returns>ナビゲーションコマンドリスト情報</returns>
		protected object GetNaviCmdList( long id )
		{
			// Reads the CmdList record for id and converts it through GetNaviCmdListProc. Any
			// exception, including a failed cast of the record, leaves the result null.
			NaviCmdList naviCmdListClass = null;
			AuthAppResult appResult = new AuthAppResult( AuthAppResultCode.Error );

			try
			{
				CmdList cmdList = (CmdList)access.GetNaviCmdList( id );
				naviCmdListClass = (NaviCmdList)this.GetNaviCmdListProc( cmdList );
			}
			catch( Exception e )
			{
                appResult.Code = ConvertExceptionToPmngCode(e);
			}
			return naviCmdListClass;
		}

		/// <summary>
		/// Finds a command list through its owner: a button through its NaviCmdListIdRef, or a
		/// movie object through its CmdListId. Returns null at once when the owner record itself is
		/// missing.
		/// </summary>
		public object GetNaviCmdListByParentInfo( long parentObjectId, QuareTor.Common.ObjectType parentObjectType )
		{
			NaviCmdList naviCmdListClass = null;
            AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Error);

			try{
				CmdList dbObj = null;
			
				if( parentObjectType == QuareTor.Common.ObjectType.IGButton ){
					DbButton dbButton = access.GetButton( parentObjectId );
					if( dbButton == null )
						return null;
					if( dbButton.IsNaviCmdListIdRefFlg() ){
						dbObj = (CmdList)access.GetNaviCmdList( dbButton.GetNaviCmdListIdRef() );
					}
				}
				else if( parentObjectType == QuareTor.Common.ObjectType.MovieObject ){
					DbMovieObject mov = access.GetMovieObject( parentObjectId );
					if( mov == null )
						return null;
					if( mov.IsCmdListIdFlg() ){
						dbObj = (CmdList)access.GetNaviCmdList( mov.GetCmdListId() );
					}
				}
				
				// dbObj stays null for any other parent type, or when the owner has no list
				// reference. GetNaviCmdListProc then throws on the null record and catches it
				// itself, so the result is null.
				naviCmdListClass = (NaviCmdList)this.GetNaviCmdListProc( dbObj );
			}
			catch( Exception e )
			{
				appResult.Code = this.ConvertExceptionToPmngCode(e);
			}
			return naviCmdListClass;		
		}
		
		/// <summary>
		/// Converts a record already read from access, so no database read happens here.
		/// </summary>
		protected object GetNaviCmdList( object dbObj )
		{
			return GetNaviCmdListProc( dbObj );
		}

		/// <summary>
		/// ナビゲーションコマンドリスト情報を取得します。
		/// </summary>
		/// <returns>ナビゲーションコマンドリスト情報</returns>
		protected object GetNaviCmdListProc( object dbObj )
		{
			// A NaviCmdList is created only when the record's ID flag is set. Without it the
			// method returns null and none of the other fields are read.
			NaviCmdList naviCmdListClass = null;
			AuthAppResult appResult = new AuthAppResult( AuthAppResultCode.Error );

			// If reading the commands or labels throws after the object was created, the partly
			// filled object is still returned.
			try
			{
				CmdList cmdList = (CmdList)dbObj;
				if ( cmdList.IsIdFlg() )
					naviCmdListClass = new NaviCmdList( cmdList.GetId(),cmdList.GetName() );

				if ( naviCmdListClass != null )
				{
					if ( cmdList.IsParentObjectIdFlg() )
						naviCmdListClass.ParentObjectID = cmdList.GetParentObjectId();

					if ( cmdList.IsMovieOrBurronFlg() )
						naviCmdListClass.MovieOrButton = (MovieOrButton)cmdList.GetMovieOrBurron();

					ArrayList cmdArray = cmdList.GetCmdList();
					if ( cmdArray != null )
					{
						// Each Cmd contributes only its operation code, appended in the order the
						// record stores them.
						foreach( Cmd nvCmd in cmdArray )
						{
							naviCmdListClass.AddNaviCmd_MuxPara( nvCmd.GetOperationCode() );
						}
					}
					ArrayList lableInfoArray = cmdList.GetLabelInfoList();
					if ( lableInfoArray != null )
					{
						// Labels without a command ID are dropped, so the result can hold fewer
						// labels than the record.
						foreach( LabelInfo lblInf in lableInfoArray )
						{
							if ( lblInf.IsCommandIdFlg() )
								naviCmdListClass.AddLabelInf( lblInf.GetName() ,lblInf.GetCommandId() );
						}
					}
				}
			}
			catch( Exception e )
			{
				appResult.Code = ConvertExceptionToPmngCode(e);
			}
			return naviCmdListClass;
		}

		
		
		#endregion

		#region 設定系メソッド

		/// <summary>
		/// ナビゲーションコマンドリスト情報を設定します。
		/// </summary>
		/// <param name="naviCmdListClass">ナビゲーションコマンドリストクラスオブジェクト</param>
		/// <returns>設定処理の結果情報</returns>
		public AuthAppResult SetNaviCmdList( object naviCmdListClass )
		{
			// Checks run in order: database writable, name length, then the save itself. Only
			// after a successful save are the list's update flag set and the project marked
			// Updated.
			AuthAppResult rc = new AuthAppResult( AuthAppResultCode.Error );
		
			try
			{
				if ( !this.EnableUpdateDB )
				{
					rc.Code = this.GetProjectDBStateErrorResultCode();
					return rc;
				}

				if ( IsNameTooLong(((IAssetObject)naviCmdListClass).Name) )
				{
					rc.Code = AuthAppResultCode.NameErrorTooLong;
					return rc;
				}

				rc = this.SetNaviCmdListProc( naviCmdListClass );

				if (rc.IsResultSuccess)
				{
					NaviCmdList newClass = (NaviCmdList)naviCmdListClass;
					// SetUpdateFlag may redirect this flag to another object through
					// GetDstUpdateObject.
					this.SetUpdateFlag( newClass.ID,QuareTor.Common.ObjectType.NaviCmdList, true );
					this.SetProjectState( ProjectState.Updated );
				}

			}
			catch( Exception e )
			{
				rc.Code = this.ConvertExceptionToPmngCode(e);
			}
			return rc;
		}


		/// <summary>
		/// ナビゲーションコマンドリスト情報を設定します。(本体処理)
		/// </summary>
		/// <param name="naviCmdListClass">ナビゲーションコマンドリストクラスオブジェクト</param>
		/// <returns>設定処理の結果情報</returns>
		protected AuthAppResult SetNaviCmdListProc( object naviCmdListClass )
		{
			AuthAppResult rc = new AuthAppResult( AuthAppResultCode.Error );
		
			try
			{
				NaviCmdList cmdListClass             = (NaviCmdList)naviCmdListClass;
				CmdList dbCmdList                    = new CmdList();

				// number_of_navicmd lives outside the loop so the check below can tell whether
				// every command converted. For example, with Number_of_NaviCmd = 3 and the second
				// code rejected by SetOperationCode, the loop stops at 1; 1 != 3, so nothing is
				// saved and rc stays Error.
				int number_of_navicmd = 0;
				for( ; number_of_navicmd < cmdListClass.Number_of_NaviCmd;
					 number_of_navicmd ++ )
				{
					Cmd dbCmd = new Cmd();
					if ( ! dbCmd.SetOperationCode( cmdListClass.GetNaviCmd_MuxPara( number_of_navicmd ) ) )
					{
						break;
					}
					dbCmdList.SetCmd( dbCmd );
				}
				// ラベル情報のセット
				if ( cmdListClass.GetLabelInfArray() != null )
				{
					// Labels are copied in any case, but they reach the database only if every
					// command converted.
					foreach( LabelInf labelInf in cmdListClass.GetLabelInfArray() )
					{
						LabelInfo dbLabelInf = new LabelInfo();
						dbLabelInf.SetName( (string)labelInf.Name );
						dbLabelInf.SetCommandId( (int)labelInf.CommandId );
						dbCmdList.AddLabelInfo(  dbLabelInf );
					}
				}


				// ID, name, owner kind and parent are set only on this path, just before the save,
				// and the result from access replaces the initial Error.
				if ( number_of_navicmd == cmdListClass.Number_of_NaviCmd )
				{ // all convert cmd
					dbCmdList.SetId(cmdListClass.ID);
					dbCmdList.SetName(cmdListClass.Name);
					dbCmdList.SetMovieOrBurron( (int)cmdListClass.MovieOrButton );
					dbCmdList.SetParentObjectId( cmdListClass.ParentObjectID );
					rc = access.SetNaviCmdList(dbCmdList);
				}

			}
			catch( Exception e )
			{
				rc.Code = this.ConvertExceptionToPmngCode(e);
			}
			return rc;
		}
		#endregion
	
		#region NaviRegister
		/// <summary>
		/// ナビゲーションレジスタ情報を取得します。
		/// </summary>
		/// <returns>ナビゲーションレジスタ情報</returns>
		public object GetNaviRegisterList( )
		{
			NaviRegisterList naviRegisterList = null; 

			try 
			{
				// The list is always created with RegisterType.PSR. Each stored register is loaded
				// by ID, and items that come back null are left out; a null ID list throws and
				// gives null.
				naviRegisterList = new NaviRegisterList( RegisterType.PSR );
				ArrayList IdList = access.GetNaviRegisterIdList();
				foreach( long id in IdList )
				{					
					NaviRegisterItem naviRegisterItemClass = (NaviRegisterItem)this.GetNaviRegister(id);
					if (naviRegisterItemClass != null){
						naviRegisterList.SetNaviRegisterItem( naviRegisterItemClass ); 
					}
				}
			}
			catch
			{
				return null;
			}

			return naviRegisterList;
		}



		/// <summary>
		/// These ID-list getters pass straight through to access with no try/catch, so any
		/// exception from the data layer reaches the caller.
		/// </summary>
		public ArrayList GetPlayListBDIDList()
		{
			return access.GetPlayListBDIDList();
		}

		public ArrayList GetTitleBDIDList()
		{
			return access.GetTitleBDIDList();
		}

		public ArrayList GetMovieObjectBDIDList()
		{
			return access.GetMovieObjectBDIDList();
		}

		public ArrayList GetTitleIDList()
		{
			return access.GetTitleIdList();
		}

		public ArrayList GetMovieObjectIDList()
		{
			return access.GetMovieObjectIdList();
		}

		public ArrayList GetSoundIDList()
		{
			return access.GetSoundIdList();
		}

		/// <summary>
		/// ナビゲーションレジスタ情報を取得します。(本体処理)
		/// </summary>
		/// <param name="id">ナビゲーションレジスタのID</param>
		/// <returns>ナビゲーションレジスタクラスオブジェクト</returns>
		protected object GetNaviRegister( long id )
		{
			// A record without its ID flag gives null, and a throw, such as from a null record,
			// also gives null. Every item built here gets RegisterAttri.SystemOnly, and its long
			// ID is cast to int, so IDs must fit in int.
			NaviRegisterItem naviRegisterItemClass = null;

			try
			{
				DbNaviRegister dbNaviRegister = access.GetNaviRegister( id );
				if ( dbNaviRegister.IsIdFlg() )
				{
					naviRegisterItemClass = new NaviRegisterItem( (int)dbNaviRegister.GetId(), dbNaviRegister.GetName(), dbNaviRegister.GetExplanation(), RegisterAttri.SystemOnly );
				}
			}
			catch
			{
				return null;
			}
			return naviRegisterItemClass;
		}
		
		/// <summary>
		/// ナビゲーションレジスタ情報を設定します。
		/// </summary>
		/// <param name="naviRegisterItemClass">ナビゲーションレジスタ項目クラスオブジェクト</param>
		/// <returns>設定処理の結果情報</returns>
		public AuthAppResult SetNaviRegister( NaviRegisterItem naviRegisterItemClass )
		{
			AuthAppResult rc = new AuthAppResult( AuthAppResultCode.Error );

			try
			{
				if ( !this.EnableUpdateDB )
				{
					rc.Code = this.GetProjectDBStateErrorResultCode();
					return rc;
				}
				NaviRegisterItem naviRegisterItem = naviRegisterItemClass;
				DbNaviRegister dbNaviRegister     = new DbNaviRegister();

				// Only ID, name and explanation are written to the record; the item's attribute is
				// not stored.
				dbNaviRegister.SetId((long)naviRegisterItem.ID);
				dbNaviRegister.SetName(naviRegisterItem.Name);
				dbNaviRegister.SetExplanation(naviRegisterItem.Explanation);
				rc = access.SetNaviRegister(dbNaviRegister);
				if( rc.IsResultSuccess )
				{
					// On success, m_isDoneRedoUndoExclusionEvent is raised here and in
					// RemoveNaviRegister before the state becomes Updated.
					m_isDoneRedoUndoExclusionEvent = true;
					this.SetProjectState( ProjectState.Updated );
				}

			}
			catch( Exception e )
			{
				rc.Code = this.ConvertExceptionToPmngCode(e);
			}
			return rc;
		}
		
		/// <summary>
		/// ナビゲーションレジスタ情報を削除します。
		/// </summary>
		/// <param name="id">ナビゲーションレジスタのID</param>
		/// <returns>削除処理の結果情報</returns>
		public AuthAppResult RemoveNaviRegister( long id )
		{
			AuthAppResult rc = new AuthAppResult( AuthAppResultCode.Error );

			try
			{
				if ( !this.EnableUpdateDB )
				{
					rc.Code = this.GetProjectDBStateErrorResultCode();
					return rc;
				}
				// Deletes by ID through access with the same writable check and the same success
				// handling as SetNaviRegister.
				rc = access.RemoveNaviRegister( id );
				if( rc.IsResultSuccess )
				{
					m_isDoneRedoUndoExclusionEvent = true;
					this.SetProjectState( ProjectState.Updated );
				}
			}
			catch( Exception e )
			{
				rc.Code = this.ConvertExceptionToPmngCode(e);
			}
			return rc;
		}
		#endregion

		#region Font
		
		/// <summary>
		/// フォントの情報をすべて取得します。
		/// </summary>
		/// <returns>フォント情報(object[])</returns>
		public ArrayList GetFontAll( )
		{
			ArrayList fontAll = null;
			try 
			{
				fontAll = new ArrayList();
				ArrayList list = access.GetFontIdList();

				if( list != null )
				{
					foreach( long id in list )
					{
						// Fonts load through the generic GetAsset with ObjectType.Font. A result
						// that is not a FontAsset throws on the cast, and the whole call returns
						// null.
						FontAsset font = (FontAsset)GetAsset(id, QuareTor.Common.ObjectType.Font);
						if ( font != null ) fontAll.Add(font);
					}
				}
			}
			catch
			{
				return null;
			}
			return fontAll;
		}

		/// <summary>
		/// Looks fonts up by BDID rather than internal ID. An unknown BDID gives a null record and
		/// so a null result, the same as a failure.
		/// </summary>
		public object GetFontByBDID( long bdid )
		{
			FontAsset fontAsset = null;
			try 
			{
				DbFont dbFont = access.GetFontByBDID( bdid );
				if( dbFont != null )
				{
					fontAsset = (FontAsset)GetFont( dbFont );
				}
			}
			catch
			{
				return null;
			}
			return fontAsset;
		}
		#endregion

		#region SoundObject

		/// <summary>
		/// サウンドオブジェクトボタンの情報をすべて取得します。
		/// </summary>
		/// <returns>ボタンオブジェクト情報(object[])</returns>
		public ArrayList GetSoundAll( )
		{
			ArrayList soundObjAll = null;

			try 
			{
				soundObjAll = new ArrayList();
				ArrayList list = access.GetSoundIdList();
				if( list != null )
				{
					foreach( long id in list )
					{
						// Sounds are added as GetAsset returns them, with no cast, so any non-null
						// object is accepted.
						object obj = GetAsset( id, QuareTor.Common.ObjectType.Sound );
						if ( obj != null )
							soundObjAll.Add( obj );
					}
				}
			}
			catch
			{
				return null;
			}

			return soundObjAll;
		}

		#endregion
		#region BDJObject

		/// <summary>
		/// BDJObjectの情報をすべて取得します。
		/// </summary>
		/// <returns>BDJObject情報(object[])</returns>
		public ArrayList GetBDJObjectAll( )
		{
			ArrayList bdjObjAll = null;
			try 
			{
				bdjObjAll = new ArrayList();
				ArrayList list = access.GetBDJObjectIdList();
				if( list != null )
				{
					foreach( long id in list )
					{
						// Each object comes through GetBDJObject and is cast to BDJObject; a null
						// ID list yields an empty list.
						BDJObject bdjObj = (BDJObject)GetBDJObject(id);
						if ( bdjObj != null )
							bdjObjAll.Add(bdjObj);
					}
				}
			}
			catch
			{
				return null;
			}

			return bdjObjAll;
		}
		#endregion
		#region Jar

		/// <summary>
		/// Jarの一覧を取得
		/// </summary>
		/// <remarks>
		/// データベースからJarの一覧を取得します。
		/// </remarks>
		/// <returns>Jarオブジェクトの配列</returns>
		public ArrayList GetJarAll()
		{
			ArrayList jarAll = null;
			try 
			{
				jarAll = new ArrayList();
				ArrayList list = access.GetJarIdList();
				if( list != null )
				{
					foreach( long jarId in list )
					{
						// Jars load through the generic GetAsset with ObjectType.Jar; a result of
						// another type throws on the cast and makes the whole result null.
						Jar jarObj = (Jar)GetAsset( jarId, ObjectType.Jar );
						if (jarObj != null)
							jarAll.Add(jarObj);
					}
				}
			}
			catch
			{
				return null;
			}

			return jarAll;
		}

		#endregion

		#endregion
		//---------------------------------------------------------------

		#region UpdateFlag
		public AuthAppResult SetUpdateFlag( long objectId, QuareTor.Common.ObjectType objectType, bool flag )
		{
			AuthAppResult rc = new AuthAppResult( AuthAppResultCode.Error );

			try
			{
				if ( !this.EnableUpdateDB )
				{
					rc.Code = this.GetProjectDBStateErrorResultCode();
					return rc;
				}

				// GetDstUpdateObject may redirect the flag to a different object and type. When it
				// returns false nothing is written and rc stays Error.
				long updateId           = objectId;
				ObjectType updateType   = objectType;
				if ( GetDstUpdateObject(  objectId, objectType, ref updateId, ref updateType ) )
				{
					rc = access.SetUpdateFlag( updateId, updateType, flag );
					// レイアウトインスタンスに反映する
					if(rc.IsResultSuccess) 
					{
						// Only after the database write succeeds is the flag mirrored into the
						// layout instance for updateType and the project marked Updated.
						this.UpdateLayoutInstance(updateType, flag);
						this.SetProjectState( ProjectState.Updated );
					}
				}
			}
			catch( Exception e )
			{
				rc.Code = this.ConvertExceptionToPmngCode(e);
			}

			return rc;
		}
		
		public ArrayList GetUpdateList( object newObject, ObjectType objectType )
		{
			ArrayList updateList = new ArrayList();
			// The result is empty for types MuxLib does not need to check, for objects whose
			// UpdateFlag is false, and when the old version can't be loaded. Otherwise MuxLib
			// compares the old object loaded by ID with newObject.
			if ( MuxLib.IsNeedUpdateCheck(objectType) )
			{
				switch( objectType )
				{
					case QuareTor.Common.ObjectType.PlayItem:
						if ( ((PlayItem)newObject).UpdateFlag )
						{
							PlayItem oldObject = (PlayItem)this.GetPlayItem( ((PlayItem)newObject).ID );
							if ( oldObject == null )
								break;
							// PlayItem and SubPlayItem comparisons also get their ClipInfo, looked
							// up by ClipInfoID; a ClipInfo is compared with null as that extra
							// argument.
							ClipInfo clopInf = (ClipInfo)this.GetClipInfo( ((PlayItem)newObject).ClipInfoID );
							updateList = MuxLib.GetUpdateObjectList( oldObject, newObject, objectType, clopInf );
						}
						break;
					case QuareTor.Common.ObjectType.SubPlayItem:
						if ( ((SubPlayItem)newObject).UpdateFlag )
						{
							SubPlayItem oldObject = (SubPlayItem)this.GetSubPlayItem( ((SubPlayItem)newObject).ID );
							if ( oldObject == null )
								break;
							ClipInfo clopInf = (ClipInfo)this.GetClipInfo( ((SubPlayItem)newObject).ClipInfoID );
							updateList = MuxLib.GetUpdateObjectList( oldObject, newObject, objectType, clopInf );
						}
						break;
					case QuareTor.Common.ObjectType.ClipInfo:
						if ( ((ClipInfo)newObject).UpdateFlag )
						{
							ClipInfo oldObject = (ClipInfo)this.GetClipInfo( ((ClipInfo)newObject).ID );
							if ( oldObject == null )
								break;
							updateList = MuxLib.GetUpdateObjectList( oldObject, newObject, objectType, null );
						}
						break;
					default:
						break;
				}
			}

			return updateList;
		}
		public void SetUpdateFlagSequence( ArrayList updateList )
		{
			// Acts only on ClipInfo entries of the list from GetUpdateList. Each gets its update
			// flag set, plus its TS flag when TSUpdateFlag is set, and entries of other object
			// types are passed over.
			foreach( MuxLib.UpdateObject updObj in updateList )
			{
				if ( updObj.objectType == ObjectType.ClipInfo )
				{
					this.SetUpdateFlag( updObj.AssetID, ObjectType.ClipInfo, true );
					if ( updObj.TSUpdateFlag )
						this.SetTSUpdateFlag( updObj.AssetID, true );
				}
			}
		}

		/// <summary>
		/// TSファイルの変更フラグを設定する。
		/// </summary>
		/// <param name="clipId">クリップのID。</param>
		/// <param name="flag">変更フラグの値。</param>
		public AuthAppResult SetTSUpdateFlag( long clipId, bool flag )
		{
			AuthAppResult rc = new AuthAppResult( AuthAppResultCode.Error );

			try
			{
				if ( !this.EnableUpdateDB )
				{
					rc.Code = this.GetProjectDBStateErrorResultCode();
					return rc;
				}

				// Unlike SetUpdateFlag, the clip ID is used as given, with no GetDstUpdateObject
				// redirection and no layout update.
				rc = access.SetTSUpdateFlag( clipId, flag );
				if( rc.IsResultSuccess )
				{
					this.SetProjectState( ProjectState.Updated );
				}
			}
			catch( Exception e )
			{
				rc.Code = this.ConvertExceptionToPmngCode(e);
			}

			return rc;
		}

		#endregion//UpdateFlag

        public bool GetUpdateFlag( long objectId, ObjectType objectType, ref long dstId, ref ObjectType dstType )
        {
            // Defaults to true, so when GetDstUpdateObject returns false or anything throws, the
            // object is reported as updated. dstId and dstType return to the caller whatever
            // GetDstUpdateObject wrote into them.
            bool res = true;

            try
            {
                if (GetDstUpdateObject(objectId, objectType, ref dstId, ref dstType))
                {
                    res = access.GetUpdateFlag(dstId, dstType);
                }
            }
            catch
            {
                res = true;
            }

            return res;
        }

	}
}
