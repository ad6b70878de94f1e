/*
 * Prepares and runs multiplexing of a project's layout into disc and local-storage output, either
 * by queueing requests on a MUX remoting server or by running the multiplexer in-process. Execute
 * takes settings from the configuration dialog, verifies the layout, and writes XML files and a DB
 * folder tree for each selected output. It then enqueues one request per output, shows a monitor,
 * and collects results through ConfirmAndCollectResultOfMuxRequest. WriteVolume does the same
 * preparation for disc output only, then blocks on two AutoResetEvents that MuxCallBackProc sets.
 * The methods share no settings cache: each one reads MUXInfo through MuxDBAccess, changes it, and
 * writes it back with SetMuxInfo. The font, BDJ object and JAR lists hold values only while
 * LocateBDMVFiles runs.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Threading;

using QuareTor.Objects;
using QuareTor.Client.ProjectManager;
using QuareTor.Client.EventManager;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Common.Error;
using QuareTor.Library.BD;
using QuareTor.Library.CPS;
using QuareTor.Library.SequenceKey;
using QuareTor.Library.BDNImport;
using QuareTor.Library.Mui;
using QuareTor.Objects.BD;
using QuareTor.Objects.CPS;
using QuareTor.Objects.Layout;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Project;
using QuareTor.UI.Common;
using QuareTor.Environment;
using QuareTor.Resource;
using QuareTor.Xml;
using QuareTor.Xml.BDCMFMaker;

using QuareTor.External.MuxRemoting;
using QuareTor.External.MuxRemoting.Client;
using QuareTor.External.MuxControl;
using QuareTor.UI.Log;

using QuareTor.Common.Exceptions;
using QuareTor.UI.ProgressBar;

using InvalidDataException = QuareTor.Common.Exceptions.InvalidDataException;



namespace QuareTor.External.MuxControl
{

	/// <summary>
	/// One instance serves one project manager; the configuration dialog is built once in the
	/// constructor and shown again on every Execute call.
	/// </summary>
	public class MuxController
	{
		private ProjectMng      m_projectMgr;
		private EventMng        m_eventMgr;
		/// <summary>
		/// Every public entry point re-reads MUXInfo through this object rather than keeping a
		/// copy, so request IDs and done flags written by one call are seen by the next.
		/// </summary>
		private MuxDBAccess		m_muxDBAccess;
		private MuxConfigDialog m_muxConfigDlg;

		/// <summary>
		/// May be null; Execute then uses the output root folder as the writer's project file path.
		/// </summary>
		private IAppCenter		m_appCenter = null;

		/// <summary>
		/// These lists are filled at the start of LocateBDMVFiles and reset to null when it ends,
		/// on success or failure; CopyFontFile, CopyBdjoFile and CopyJarFile iterate them, so those
		/// helpers work only inside that window.
		/// </summary>
		private ArrayList m_fontAssetList = null;
		private ArrayList m_bdjoAssetList = null;
		private ArrayList m_jarAssetList  = null;

		public const string INDEX_TABLE_FILE_NAME  = "IndexTable.xml";
		public const string MOVIE_OBJECT_FILE_NAME = "MovieObject.xml";
		public const string MOVIE_PLAYLIST_FILE_NAME = "MoviePlayList.xml";
		public const string CLIP_DESCRIPTOR_FILE_NAME = "CLIPDescriptor.xml";
		public const string FS_DESCRIPTOR_FILE_NAME = "FSDescriptor.xml";

		public const string CLIP_DESCRIPTOR_SCHEMA = "CLIPDescriptor.xsd";
		public const string INDEX_TABLE_SCHEMA = "IndexTable.xsd";
		public const string MOVIE_OBJECT_SCHEMA = "MovieObject.xsd";
		public const string MOVIE_PLAYLIST_SCHEMA = "MoviePlayList.xsd";
		public const string FS_DESCRIPTOR_SCHEMA = "FSDescriptor.xsd";
		public const string PROJECT_DEFINITION_SCHEMA = "ProjectDefinition.xsd";
		public const string BDCMFSchema = "BDCMFschema.xsd";
		public const string FAISchema = "FAIschema.xsd";

		public const string SCHEMA_SRC_FOLDER = "schema";

		/// <summary>
		/// Matched with GetProcessesByName, which takes the process name without its extension, to
		/// decide whether a local server has to be started.
		/// </summary>
		private const string MUXSERVER_PROC = "MuxRemotingServer";
		private const string MUXSERVER_EXT = ".exe";
		private const string MUXSERVER_SEARCH_SQL = "SELECT Path FROM Win32_SoftwareElement WHERE Path LIKE '%MuxRemotingServer.exe'";
		private const long SERVER_SEARCH_TIMEOUT = 50000000L;

		// 暗号化オフの情報ファイルのフォルダ名
		private const string NO_CP_AACS_FOLDER_NAME = "BBDT";

		public struct MuxXMLFilePath
		{
			public string ProjectDefinitionFile;
			public string CLIPDescriptorFile;
			public string IndexTableFile;
			public string MovieObjectFile;
			public string MoviePlayListFile;
			public string FSDescriptorFile;
		};

		/// <summary>
		/// Ties a request to its output: bDisc true means the disc output, which uses MuxRequestID
		/// and ESFilePaths, and false means local storage, which uses the _2nd fields. Execute
		/// fills only projectDefinitionPath and bDisc; ConfirmAndCollectResultOfMuxRequest fills
		/// only requestID and bDisc.
		/// </summary>
		private struct RequestSet
		{
			public Guid requestID;
			public string projectDefinitionPath;
			public bool bDisc;
		};

		/// <summary>
		/// Throws if no stored MUX settings can be read, so no controller exists without them; the
		/// dialog starts from those settings plus project info, output type and layout layer.
		/// </summary>
		public MuxController( IAppCenter appCenter, EventMng eventManager, ProjectMng projectManager )
		{
			m_eventMgr = eventManager;
			m_projectMgr = projectManager;
			m_appCenter = appCenter;

			m_muxDBAccess = new MuxDBAccess( m_projectMgr );

			MUXInfo muxInfo = m_muxDBAccess.GetMuxInfo();

			if( muxInfo == null )
			{
				throw new System.Exception( MessageResourceAccessor.GetMessage( "CouldNotGetMuxInfo" ) );
			}

			ProjectInfoAsset projInfo = ( ProjectInfoAsset ) m_projectMgr.GetProjectInfo();
			LayoutLayerAsset layerInfo = ( LayoutLayerAsset )m_projectMgr.GetLayoutLayer();
			m_muxConfigDlg = new MuxConfigDialog( muxInfo, projInfo, m_muxDBAccess.GetOutputType(), layerInfo );
		}

		/// <summary>
		/// Returns 0 when the requests were sent, or when nothing was left to send or a pending
		/// request was fully collected; 1 when the user cancels or a pending request isn't fully
		/// collected; -1 on any failure.
		/// </summary>
		public int Execute()
		{
			bool res;
			// A request still marked as muxing blocks a new one: the user either watches and
			// collects it, or the call ends with 1. No configuration dialog is shown on this path.
			res = CheckExistingLastMuxRequest();

			if ( res )
			{
				DialogResult result = MessageBox.Show( "Last MUX request is still processing. Confirm it?", "Confirm last request", MessageBoxButtons.YesNo, MessageBoxIcon.Question );

				if ( result == DialogResult.Yes )
				{
					this.ShowMonitorDialogWithLastMuxRequest();
				}
				else
				{
					return 1;
				}

				// Returns 0 only when each stored request was settled; otherwise 1, and the stored
				// IDs remain for a later check.
				if ( this.ConfirmAndCollectResultOfMuxRequest() )
				{
					return 0;
				}
				else
				{
					return 1;
				}
			}

			SystemInfo sysInfo = m_projectMgr.GetSystemInfo();
			// MUXサーバー情報を与える
			m_muxConfigDlg.MuxServers = sysInfo.MUX.GetMuxPCList();
			m_muxConfigDlg.REDiscFunctionEnabled = m_projectMgr.IsEnableTestOutput;

			DialogResult r = m_muxConfigDlg.ShowDialog();
			
			// MUXサーバー情報を戻す
			sysInfo.MUX.SetMuxPCList( m_muxConfigDlg.MuxServers );
			// Saved whatever the dialog result is, so edits to the server list persist even when
			// the user cancels.
			m_projectMgr.SetSystemInfo( sysInfo );

			if ( r == DialogResult.OK )
			{
				Cursor.Current = Cursors.WaitCursor;

				// ダイアログの設定された値の取得
				MUXInfo info = m_muxConfigDlg.GetUserConfigInfo();
				// ES output always goes to an ES subfolder of the chosen root; trailing
				// backslashes are trimmed first, so C:\Out\ and C:\Out both give C:\Out\ES\.
				info.ESOutputFolder = info.OutputRootFolder.TrimEnd( '\\' ) + @"\ES\";

				// ダイアログで入力された値をlist.txtに格納
				if ( m_muxDBAccess.SetMuxInfo( info ) == -1 )
				{
					LogCtrl.OutPutByKey( LogWindowType.Result, LogType.Error, "CannotSaveDialogSettingValues_MUX" );
					return -1;
				}

				Cursor.Current = Cursors.WaitCursor;

				// 選択された情報でベリファイやってあげる - #8267対応のため修正
				VerifyLayout check = new VerifyLayout( m_projectMgr, BDSpecVerifier.VerifyErrorOption.Interrupt );
				check.VerifySelectedContents();

				// Any verify error stops the run before any file is written; the collected errors
				// go to the log.
				if( check.ErrorList.Count > 0 )
				{
					check.OutPutLog();
					return -1;
				}

				MuxFileInfo pathInfo = new MuxFileInfo();
				// OutputType is a flag set, for example BDDisc|LocalStorage. The loop below
				// overwrites info's type and root on each pass, so the originals are kept here and
				// restored before settings are saved or requests are sent.
				MUXInfo.MuxOutputType orgoutputType   = info.OutputType;
				MUXInfo.MuxOutputType processingOutpuType = info.OutputType;

				// orgOutputRootも同様
				string orgOutputRoot = info.OutputRootFolder;

				// レイアウトファイル情報の取得(ファイル名など)
				LayoutFileEntryListAsset layFileList 
					= m_projectMgr.GetLayoutFileEntryListAsset();

				if( layFileList == null )
				{
					LogCtrl.OutPutByKey( LogWindowType.Result, LogType.Error, "InvalidLayoutFile" );
					return -1;
				}

				ArrayList fileEntryList = layFileList.LayoutFileEntryList;

				// MUXファイルコントロールクラスのインスタンス化
				MuxXMLWriter xmlWriter = new MuxXMLWriter(info, m_eventMgr, m_projectMgr, fileEntryList );
				// プロジェクトのファイルパスを保持しておくフィールド
				// Without an app centre (the automation API's dialog), as WriteVolume sets it.
				xmlWriter.ProjectFilePath = ( m_appCenter != null ) ? m_appCenter.ProjectFilePath : info.OutputRootFolder;

				// EventMngをクリアしておく
				m_eventMgr.ClearEvent();

				ArrayList requestSetList = new ArrayList();
				// Each pass handles one output, disc before local storage. It points info at that
				// output's folder, writes the XML files and the DB tree, then clears the bit. For
				// BDDisc|LocalStorage, pass 1 handles BDDisc and pass 2 LocalStorage, and None
				// then ends the loop; any other leftover bit breaks out.
				while( processingOutpuType != MUXInfo.MuxOutputType.None )
				{
					if( ( processingOutpuType & MUXInfo.MuxOutputType.BDDisc ) == MUXInfo.MuxOutputType.BDDisc )
					{
						// The disc folder is taken from the original root, not from a value
						// changed by an earlier pass; its name depends on whether RE output mode
						// applies, and the image folder is derived from it.
						info.OutputRootFolder	= MuxDBAccess.GetDiscFolder( orgOutputRoot, IsREDiscOutputMode(m_projectMgr.IsEnableTestOutput, info.SelectedOutputDiscType) ); 
						info.OutputType			= MUXInfo.MuxOutputType.BDDisc;
                        info.DiskImageFolder	= MuxDBAccess.GetImageFolder( info.OutputRootFolder );
					}
					else if( ( processingOutpuType & MUXInfo.MuxOutputType.LocalStorage ) == MUXInfo.MuxOutputType.LocalStorage )
					{
						info.OutputRootFolder	= MuxDBAccess.GetLocalFolder( orgOutputRoot );
						info.OutputType			= MUXInfo.MuxOutputType.LocalStorage;
					}
					else
					{
						break;
					}
		
					try
					{
						// The writer fills MuiFilePathList and ProjectDefinitionPath, which are
						// read below; pathInfo is passed by ref and carries over from the disc
						// pass to the local-storage pass.
						AuthAppResult t = xmlWriter.CreateMuxXMLFiles(ref pathInfo, m_muxDBAccess);

						if( t.Code == AuthAppResultCode.Fail_DI_Parameter )
						{
							// Java起動に失敗した場合処理中断
							return -1;
						}
						else if ( t.Code == AuthAppResultCode.Budata_CreateFile_Not_Found )
						{
		                    string message = @"The update data is not found. MUX request is cancelled.";
		                    string messageTitle = string.Format( "Partial MUX ({0})", info.OutputType.ToString() );

			                MessageBox.Show( message, messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information );
							processingOutpuType &= ~info.OutputType;
							continue;
						}
			
						// The disc output's intermediate paths go to ESFilePaths and the
						// local-storage paths to ESFilePaths_2nd; collection and cleanup read them
						// back by the same split.
						if( info.OutputType == MUXInfo.MuxOutputType.BDDisc )
						{
							info.ESFilePaths = xmlWriter.MuiFilePathList;
						}
						else
						{
							info.ESFilePaths_2nd = xmlWriter.MuiFilePathList;
						}

						// Requests are only recorded here. None goes to the server until every
						// output's files are in place, so a failure in a later pass leaves nothing
						// queued.
						RequestSet requestSet = new RequestSet();
						requestSet.projectDefinitionPath = xmlWriter.ProjectDefinitionPath;
						requestSet.bDisc = ( info.OutputType == MUXInfo.MuxOutputType.BDDisc );
						requestSetList.Add( requestSet );
					}
					catch( Exception e )
					{
						// Restores the original type and root before saving so the stored settings
						// don't keep the per-pass folder. It then removes the intermediate files
						// written so far for both outputs and for the current writer.
						info.OutputType       = orgoutputType;
						info.OutputRootFolder = orgOutputRoot;
						m_muxDBAccess.SetMuxInfo( info );

						this.DeleteMuiFile( info.ESFilePaths );
						this.DeleteMuiFile( info.ESFilePaths_2nd );
						this.DeleteMuiFile( xmlWriter.MuiFilePathList );

						string message = "";
						if( e is System.IO.FileNotFoundException )
						{
							message = "A file is not found. - ";
						}
						message = message + e.Message;

						LogCtrl.OutPutByKey( LogWindowType.Result, LogType.Error, "CannotWriteMUXFiles", message );
						return -1;
					}

					// XMLファイル用ディレクトリ構造をつくり、
					// 必要なファイルを配置
					int bdmvStatus = LocateBDMVFiles( info, fileEntryList, info.OutputType );

					if( bdmvStatus != 0 )
					{
						info.OutputType       = orgoutputType;
						info.OutputRootFolder = orgOutputRoot;
						m_muxDBAccess.SetMuxInfo( info );

						this.DeleteMuiFile( info.ESFilePaths );
						this.DeleteMuiFile( info.ESFilePaths_2nd );
						this.DeleteMuiFile( xmlWriter.MuiFilePathList );
						return -1;
					}

					processingOutpuType &= ~info.OutputType;
				}

				// Restored before requests are sent and settings are saved, so the stored root
				// stays the one the user chose, not a per-output subfolder.
				info.OutputType       = orgoutputType;
				info.OutputRootFolder = orgOutputRoot;

				foreach( RequestSet requestSet in requestSetList )
				{
					// RequestToMUXServer stores each returned ID in info. On the first failure,
					// info is saved with the IDs stored by any earlier request in this loop, and
					// -1 is returned.
					if( this.RequestToMUXServer( info, requestSet ) != 0 )
					{
						this.DeleteMuiFile( info.ESFilePaths );
						this.DeleteMuiFile( info.ESFilePaths_2nd );
						m_muxDBAccess.SetMuxInfo( info );
						return -1;
					}
				}
				
				// 最後に書き出した先を指し示す変数に格納する
				info.LastOutputDiscType = info.SelectedOutputDiscType;

				// list.txtに書き出し
				m_muxDBAccess.SetMuxInfo( info );

				// No requests means every output was skipped for lack of update data; there is
				// nothing to monitor and the call returns 0.
				if( requestSetList.Count == 0 )
				{
					return 0;
				}

				// サーバへの MUX リクエストが終了して、監視ダイアログを表示
				ShowMonitorDialog( info );
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				// The result is not used; Execute goes on to return 0 whether or not the requests
				// were settled.
				if( this.ConfirmAndCollectResultOfMuxRequest() )
				{
					
				}
			}
			else if( r == DialogResult.Cancel )
			{
				return 1;
			}
			else
			{
				return -1;
			}
			Cursor.Current = Cursors.Default;
			return 0;
		}

		/// <summary>
		/// Reads the stored settings on each call, so it reflects state saved by an earlier Execute
		/// or collection.
		/// </summary>
		public bool CheckExistingLastMuxRequest()
		{
			MUXInfo muxInfo = m_muxDBAccess.GetMuxInfo();

			if( muxInfo.IsMuxing )
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Builds a list of the stored disc ID and local-storage ID, skipping Guid.Empty, and asks
		/// the server about each one in turn. For a finished request it copies done flags and
		/// completed TS files into the settings, deletes that output's intermediate files, clears
		/// the ID and saves. Returns true only when every listed ID was settled; with IsMuxing set
		/// but both IDs empty, both lists are empty and the result is true.
		/// </summary>
		public bool ConfirmAndCollectResultOfMuxRequest()
		{
			MUXInfo muxInfo = m_muxDBAccess.GetMuxInfo();

			if( muxInfo == null )
			{
				return false;
			}

			if( !muxInfo.IsMuxing )
			{
				return false;
			}

			MuxRequestInfo requestInfo = null;

			MuxRemotingClient client = new MuxRemotingClient();
			// Uses the server stored with the request, not the one currently selected in the
			// dialog.
			client.ConnectToService( muxInfo.MuxServer );

			ArrayList requestIDList = new ArrayList();
			ArrayList doneIDList = new ArrayList();
			
			RequestSet requestSet = new RequestSet();
			if (!muxInfo.MuxRequestID.Equals( Guid.Empty ) )
			{
				requestSet.requestID = muxInfo.MuxRequestID;
				requestSet.bDisc = true;
				// Adding to the ArrayList boxes a copy of the struct, so reusing requestSet for
				// the second entry leaves the first entry unchanged.
				requestIDList.Add(requestSet);
			}
			
			if (!muxInfo.MuxRequestID_2nd.Equals( Guid.Empty ) )
			{
				requestSet.requestID = muxInfo.MuxRequestID_2nd;
				requestSet.bDisc = false;
				requestIDList.Add( requestSet );
			}

			for ( int i = 0; i < requestIDList.Count; i++ )
			{
				requestSet = (RequestSet)requestIDList[i];
				try
				{
					requestInfo = client.GetRequestInfo( requestSet.requestID );
				}
				catch ( Exception ex )
				{
					LogCtrl.OutPutByKey( LogWindowType.Result, LogType.Error, "Remote_FailedToGetRequestInformation_MUX", ex.Message );

					DialogResult result = MessageBox.Show("Cannot check the last MUX request, because it is unable to connect to the server [" + muxInfo.MuxServer + "]\r\nYou can discard the last MUX reaquest. Discard it?\r\n(Or Choose 'No' and check the server again.)", "Confirm to discard", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

					if( result == DialogResult.Yes )
					{
						this.DeleteMuiFile( muxInfo.ESFilePaths );
						this.DeleteMuiFile( muxInfo.ESFilePaths_2nd );
						muxInfo.ClearAllResults();
						m_muxDBAccess.SetMuxInfo( muxInfo );
						return true;
					}

					return false;
				}


				if( requestInfo != null )
				{
					// イベントの待ちが一番この場合に近いと考える
					if( ( requestInfo.Status & MuxRequestStatus.EndFlag ) == 0 )
					{
						return false;
					}

					if( requestInfo.Status == MuxRequestStatus.Processed )
					{
						// A failed Confirm is only logged; the results are still collected.
						try
						{
							client.Confirm( requestInfo.Guid );
						}
						catch ( Exception ex )
						{
							LogCtrl.OutPutByKey( LogWindowType.Result, LogType.Info, "Remote_FailedToGetConfirmation", ex.Message );
						}

						string[] esFiles;
						// With ProcessingType 2, flags are copied only for the steps that were
						// requested, and TS files already listed in CompletedFiles aren't added
						// again. With any other value, all three flags are copied and every
						// completed file is appended.
						if( muxInfo.ProcessingType == 2 )
						{
							if( requestSet.bDisc == true )
							{
								if( muxInfo.RequestTSProcess )
								{
									muxInfo.IsDoneTS = requestInfo.IsDoneTS;
									muxInfo.IsSetKeepSameExtentSize = muxInfo.RequestKeepSameExtentSize;

									// eq is reset after each file. For example, with completed
									// files A and B where only A is already listed, only B is
									// added.
									bool eq = false;
									foreach( string completedFile in requestInfo.TSCompletedFiles )
									{
										for ( int j = 0; j < muxInfo.CompletedFiles.Count; j++ ) 
										{
											MUXInfo.OutputFileInfoStruct outputStruct = (MUXInfo.OutputFileInfoStruct)( muxInfo.CompletedFiles[j] );
											if( outputStruct.FilePath.Equals( completedFile ) )
											{
												eq = true;
												break;
											}
										}

										if( !eq )
										{
											DateTime t = new DateTime( 2005, 1 ,1 );
											muxInfo.AddCompletedFileInfo( completedFile, t, MUXInfo.OutputFileType.ES, MUXInfo.FileUseType.BDMV );
										}
										eq = false;
									}
								}
								if( muxInfo.RequestIndexProcess || muxInfo.RequestMOProcess || muxInfo.RequestMPLSProcess || muxInfo.RequestCLPIProcess )
								{
									muxInfo.IsDoneDB = requestInfo.IsDoneDB;
								}
								if( muxInfo.RequestFSProcess )
								{
									muxInfo.IsDoneFS = requestInfo.IsDoneFS;
								}
                                esFiles = muxInfo.ESFilePaths;
							}
							else
							{
								if( muxInfo.RequestTSProcess_2nd )
								{
									muxInfo.IsDoneTS_2nd = requestInfo.IsDoneTS;
									muxInfo.IsSetKeepSameExtentSize_2nd = muxInfo.RequestKeepSameExtentSize_2nd;

									bool eq = false;
									foreach( string completedFile in requestInfo.TSCompletedFiles )
									{
										for ( int j = 0; j < muxInfo.CompletedFiles.Count; j++ ) 
										{
											MUXInfo.OutputFileInfoStruct outputStruct = (MUXInfo.OutputFileInfoStruct)( muxInfo.CompletedFiles[j] );
											if( outputStruct.FilePath.Equals( completedFile ) )
											{
												eq = true;
												break;
											}
										}

										if( !eq )
										{
											DateTime t = new DateTime( 2005, 1 ,1 );
											muxInfo.AddCompletedFileInfo( completedFile, t, MUXInfo.OutputFileType.ES, MUXInfo.FileUseType.OnBoard );
										}
										eq = false;
									}
								}
								if( muxInfo.RequestIndexProcess || muxInfo.RequestMOProcess || muxInfo.RequestMPLSProcess || muxInfo.RequestCLPIProcess )
								{
									muxInfo.IsDoneDB_2nd = requestInfo.IsDoneDB;
								}
								if( muxInfo.RequestFSProcess )
								{
									muxInfo.IsDoneFS_2nd = requestInfo.IsDoneFS;
								}
								esFiles = muxInfo.ESFilePaths_2nd;
							}
						}
						else
						{
							if( requestSet.bDisc == true )
							{
								muxInfo.IsDoneTS = requestInfo.IsDoneTS;
								muxInfo.IsDoneDB = requestInfo.IsDoneDB;
								muxInfo.IsDoneFS = requestInfo.IsDoneFS;
								// The keep-same-extent setting captured at request time counts as
								// applied only when the TS step actually finished.
								if( requestInfo.IsDoneTS )
								{
									muxInfo.IsSetKeepSameExtentSize = muxInfo.RequestKeepSameExtentSize;
								}
								for ( int j = 0; j < requestInfo.TSCompletedFiles.Length; j++ ) 
								{
										DateTime t = new DateTime( 2005, 1 ,1 );
										muxInfo.AddCompletedFileInfo( requestInfo.TSCompletedFiles[j], t, MUXInfo.OutputFileType.ES, MUXInfo.FileUseType.BDMV );
								}
								esFiles = muxInfo.ESFilePaths;
							}							
							else
							{
								muxInfo.IsDoneTS_2nd = requestInfo.IsDoneTS;
								muxInfo.IsDoneDB_2nd = requestInfo.IsDoneDB;
								muxInfo.IsDoneFS_2nd = requestInfo.IsDoneFS;
								if( requestInfo.IsDoneTS )
								{
									muxInfo.IsSetKeepSameExtentSize_2nd = muxInfo.RequestKeepSameExtentSize_2nd;
								}
								for ( int j = 0; j < requestInfo.TSCompletedFiles.Length; j++ ) 
								{
									// #8530対応
									// onBoardフォルダのストリーム登録したかったのかもしれないが、
									// Info.listにUseTypeがNoneとして登録されてたので、タイプをOnBoardに修正 
									DateTime t = new DateTime( 2005, 1 ,1 );
									muxInfo.AddCompletedFileInfo( requestInfo.TSCompletedFiles[j], t, MUXInfo.OutputFileType.ES, MUXInfo.FileUseType.OnBoard );
								}
								esFiles = muxInfo.ESFilePaths_2nd;
							}
						}

						// Deletes only the intermediate files of the output just collected; the
						// other output's files are left for its own entry in the list.
						this.DeleteMuiFile( esFiles );

						// Clearing the ID marks this output as collected. DB files are reproduced
						// only for the disc output, and only when the server's last status is
						// Process_Finish_OK.
						if( requestSet.bDisc == true )
						{
							muxInfo.MuxRequestID = Guid.Empty;
							if ( MuxCommon.MuxStatusCode.Process_Finish_OK == requestInfo.LastMuxStatusCode )
							{
								ReproduceDBFiles( muxInfo.OutputRootFolder, muxInfo );
							}
						}
						else
						{
							muxInfo.MuxRequestID_2nd = Guid.Empty;
						}
						m_muxDBAccess.SetMuxInfo( muxInfo );
						// Called after saving, with the same settings object, so that only the
						// update flags of the output just collected are cleared.
						m_muxDBAccess.ClearUpdateFlags( requestSet.bDisc, muxInfo );
						
						// Only the count of this list is used, and it is compared with the number
						// of IDs at the end.
						doneIDList.Add( true );
					}
					else if( requestInfo.Status == MuxRequestStatus.Canceled )
					{
						try
						{

							if( requestSet.bDisc == true )
							{
								this.DeleteMuiFile( muxInfo.ESFilePaths );
							}
							else
							{
								this.DeleteMuiFile( muxInfo.ESFilePaths_2nd );
							}
							client.Confirm( requestSet.requestID );
						}

						catch ( Exception ex )
						{
							LogCtrl.OutPutByKey( LogWindowType.Result, LogType.Info, "Remote_FailedToGetConfirmation", ex.Message );
						}
						muxInfo.ClearResults( requestSet.bDisc );
						m_muxDBAccess.SetMuxInfo( muxInfo );
							
						doneIDList.Add( true );
					}
				}
				else
				{
					// The server no longer knows the ID. Intermediate files of both outputs are
					// deleted, but results are cleared only for this output, and the request
					// counts as settled.
					MessageBox.Show("The MUX request is not found in the server.\r\nTherefore, it has been cancelled.", "Request discarded", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.DeleteMuiFile( muxInfo.ESFilePaths );
					this.DeleteMuiFile( muxInfo.ESFilePaths_2nd );
					muxInfo.ClearResults( requestSet.bDisc );
					m_muxDBAccess.SetMuxInfo( muxInfo );
					doneIDList.Add( true );
				}
			}

            if (requestIDList.Count == doneIDList.Count)
            {
                return true;
            }
            else
            {
                return false;
            }
            
        }

		/// <summary>
		/// Does nothing unless a request is marked as running; the monitor gets freshly read
		/// settings.
		/// </summary>
		public void ShowMonitorDialogWithLastMuxRequest()
		{
			MUXInfo muxInfo = m_muxDBAccess.GetMuxInfo();

			if( !muxInfo.IsMuxing )
			{
				return;
			}

			ShowMonitorDialog( muxInfo );
		}

		// MUXサーバに子結合や暗号化要求を出す
		private int RequestToMUXServer( MUXInfo muxInfo, RequestSet requestSet )
		{
			MuxRemotingClient client = null;
			// サーバを強制的に起動する
			if ( !AutoLaunchMUXServer( muxInfo.MuxServer ) )
			{
				LogCtrl.OutPutByKey( LogWindowType.Result, LogType.Error, "Remote_FailedToRequestToTheServer_NotFoundMuxRemotingServerExectionInLocalhost" );
				return -1;
			}

			Guid requestID;

			if( requestSet.bDisc == true )
			{
				// With ProcessingType 2, only the old ID is cleared and earlier results stay; any
				// other value clears the disc output's results before enqueueing.
				if( muxInfo.ProcessingType == 2 )
				{
					muxInfo.MuxRequestID = Guid.Empty;
				}
				else
				{
					muxInfo.ClearResults( true );
				}

				client = new MuxRemotingClient();
				client.ConnectToService( muxInfo.MuxServer );
				try
				{
					string log = requestSet.projectDefinitionPath;

					// もしもTSファイル数が、総入力ファイル数だったとしても一行足りない（BDCMFだけのぶんがたりない）
					int total_line_number = muxInfo.RequestTSFiles.Length;
					// If Enqueue throws, no ID is stored and the failure is logged as -1; the
					// cleared ID or results set above remain.
					requestID = client.Enqueue( new MuxEnqueueStruct( log, total_line_number ) );
					
				}
				catch ( Exception e )
				{
					LogCtrl.OutPutByKey( LogWindowType.Result, LogType.Error, "Remote_FailedToRequestToTheServer_MUX", e.Message );
					return -1;
				}

				muxInfo.MuxRequestID = requestID;
				// Recorded apart from the live setting so that collection applies it only after
				// the TS step of this request finishes.
				muxInfo.RequestKeepSameExtentSize = muxInfo.KeepSameAngleExtentSize;
			}
			else
			{
				// Same rule as for the disc output, applied to the local-storage fields.
				if ( muxInfo.ProcessingType == 2 )
				{
					muxInfo.MuxRequestID_2nd = Guid.Empty;
				}
				else
				{
					muxInfo.ClearResults( false );
				}
				
				client = new MuxRemotingClient();
				client.ConnectToService( muxInfo.MuxServer );
				try
				{
					string log = requestSet.projectDefinitionPath;
					
					
					// もしもTSファイル数が、総入力ファイル数だったとしても一行足りない（BDCMFだけのぶんがたりない）
					int total_line_number = muxInfo.RequestTSFiles_2nd.Length;

					requestID = client.Enqueue( new MuxEnqueueStruct( log, total_line_number ) );
				}
				catch ( Exception e )
				{
					LogCtrl.OutPutByKey( LogWindowType.Result, LogType.Error, "Remote_FailedToRequestToTheServer_MUX", e.Message );
					return -1;
				}

				muxInfo.MuxRequestID_2nd = requestID;
				muxInfo.RequestKeepSameExtentSize_2nd = muxInfo.KeepSameAngleExtentSize;
			}

			return 0;
		}

		/// <summary>
		/// For each path it deletes the file itself and a .mui file with the same base name. It
		/// then deletes either the .xui file or, for multichannel LPCM, one file per XUI path. That
		/// file name is the XUI path with the ES path removed, appended to the base name. For
		/// example, base D:\ES\a, ES path x.wav and XUI x.wav_1.xui give D:\ES\a_1.xui. A null
		/// array is ignored, and failures are logged as info.
		/// </summary>
		public void DeleteMuiFile( string[] muiPaths )
		{
			if( muiPaths == null )
			{
				return;
			}

			foreach( string _muiPath in muiPaths )
			{
				ArrayList xuis = null;
				string del_es = null;

				MuiXuiVesInfo mxVesInfo = new MuiXuiVesInfo( _muiPath );
				if( mxVesInfo.IsMultiChannelLPCM() )
				{
					del_es = (string)mxVesInfo.GetAllESPathMultiChannelLPCM()[0];
					xuis = mxVesInfo.GetAllXUIPathMultiChannelLPCM();
				}
				// The LPCM paths are read before Dispose; the deletes below use only the strings
				// saved here.
				mxVesInfo.Dispose();

				// Each group of deletes has its own try, so a failure on one file doesn't stop the
				// others; inside the XUI loop, though, one failure skips the remaining XUI files
				// of that path.
				try
				{
					File.Delete( _muiPath );
				}
				catch
				{
					LogCtrl.OutPutByKey( LogWindowType.Result, LogType.Info, "CouldNotDeleteFile", _muiPath );
				}
				try
				{
					File.Delete( Path.GetDirectoryName( _muiPath ) + @"\" + Path.GetFileNameWithoutExtension( _muiPath ) + ".mui" );
				}
				catch
				{
					LogCtrl.OutPutByKey( LogWindowType.Result, LogType.Info, "CouldNotDeleteFile", _muiPath );
				}
				try
				{
					if ( xuis != null )
					{
						foreach(string del_xui in xuis )
						{
							string path = Path.GetDirectoryName( _muiPath ) + @"\" + Path.GetFileNameWithoutExtension( _muiPath ) + del_xui.Replace( del_es, "" );
							File.Delete( path );
						}
					}
					else
					{
						File.Delete( Path.GetDirectoryName( _muiPath ) + @"\" + Path.GetFileNameWithoutExtension( _muiPath ) + ".xui" );
					}
				}
				catch
				{
					LogCtrl.OutPutByKey( LogWindowType.Result, LogType.Info, "CouldNotDeleteFile", _muiPath );
				}
			}
		}

		/// <summary>
		/// Shown modally; the call returns only when the dialog closes, and the result is not used.
		/// </summary>
		private void ShowMonitorDialog( MUXInfo muxInfo )
		{
			MuxMonitorDialog muxMonitorDialog = new MuxMonitorDialog( muxInfo );
			DialogResult res = muxMonitorDialog.ShowDialog();
		}

		/// <summary>
		/// Loads the font, BDJ object and JAR lists that the copy helpers need, builds the DB tree,
		/// and nulls the lists on both success and failure. Any exception is logged with a [MUX]
		/// prefix and becomes -1.
		/// </summary>
		private int LocateBDMVFiles( MUXInfo muxInfo, ArrayList fileList, MUXInfo.MuxOutputType processingOutputType ) 
		{
			try
			{
				// bdmvのフォルダツリー構築に使用するフォントファイルを取得する
				m_fontAssetList = m_muxDBAccess.GetAllFontFiles();
				// bdmvのフォルダツリー構築に使用するBDJファイルを取得する
				m_bdjoAssetList = m_muxDBAccess.GetAllBDJObject();
				// bdmvのフォルダツリー構築に使用するJARファイルを取得する
				m_jarAssetList  = m_muxDBAccess.GetAllJARObject();
				
				CreateDBDirStruct( muxInfo.OutputRootFolder, processingOutputType, IsREDiscOutputMode(m_projectMgr.IsEnableTestOutput, muxInfo.SelectedOutputDiscType) );
			}
			catch( Exception e )
			{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, "[MUX] " + e.Message );
				m_fontAssetList = null;
				m_bdjoAssetList = null;
				m_jarAssetList  = null;
				return -1;
			}

			m_fontAssetList = null;
			m_bdjoAssetList = null;
			m_jarAssetList  = null;
			return 0;
		}

		#region RemoteProcessLaunch

		/// <summary>
		/// ローカルのサーバ指定時、MUXサーバのプロセスが無ければ起動させる
		/// </summary>
		/// <param name="srvName">対象サーバ名</param>
		/// <returns>サーバが利用可能な場合</returns>
		private bool AutoLaunchMUXServer( string srvName )
		{
			// Servers whose name doesn't start with localhost, in any case, return true without
			// any check; the process is looked for only for a local name.
			bool ret = true;
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			string svr = srvName.ToLower();

			// ローカルで起動する場合のみ、 
			// 「"サービス"として起動」ではなく、「プロセスとして起動」する。
			if( !svr.StartsWith( "localhost" ) )
			{
				return ret;
			}

			Process[] muxsrvrproc = Process.GetProcessesByName( MUXSERVER_PROC );

			// A start is attempted only when no process of that name is running; a process that is
			// already running is not probed.
			if( muxsrvrproc.Length == 0 )
			{
                string serverPath = GetRemotingServerPath();

				if( File.Exists( serverPath ) )
				{
					Process appProc = new Process();
					try
					{
						// プロセス起動情報の設定
						appProc.StartInfo.FileName = serverPath;
						
						// プロセスの起動
						appProc.Start();
						// Waits up to 100 × 500 ms = 50 s for the new server to take connections.
						for (int i = 0; i < 100; i++)
						{
							if ( RemotingServer.Answers( srvName, MuxRemotingConsts.MuxServiceDefaultPort ) )
							{
								break;
							}
							Thread.Sleep( 500 );
						}
						// The last probe decides the result, so a server that answers on the final
						// attempt still counts as available.
						if ( !RemotingServer.Answers( srvName, MuxRemotingConsts.MuxServiceDefaultPort ) )
						{
							ret = false;
						}
					}
					catch
					{
						// Any failure to start releases the Process handle and reports the server
						// as unavailable.
						if( appProc != null )
						{
							appProc.Close();
						}
						
						ret = false;
					}
					appProc = null;
				}
				else
				{
					ret = false;

				}
			}
			muxsrvrproc = null;
			System.Windows.Forms.Cursor.Current = Cursors.Default;
			return ret;
		}

		/// <summary>
		/// MuxRemotingServerファイルのパスを取得
		/// </summary>
		/// <returns></returns>
		private string GetRemotingServerPath()
		{
			return AppEnv.MuxRemortingServerPath;
		}

		#endregion RemoteProcessLaunch

		/// <summary>
		/// Builds the DB folder under the root. For disc output it copies the BDMV subtree from the
		/// layout, writes protection files when the CP mode is use_AACS, and then copies the AACS
		/// subtree; for local storage only the BDMV subtree is copied. It throws
		/// InvalidDataException when the virtual package or the file entry list is missing.
		/// </summary>
		private void CreateDBDirStruct(string outputRootPath, MUXInfo.MuxOutputType outputType , bool bREDiscOutput )
		{
			LayoutLib layLib  = new LayoutLib( m_projectMgr );
			VirtualPackageAsset vpAsset = m_projectMgr.GetVirtualPackageAsset();
			if ( vpAsset == null )
			{
				string message = string.Format( MessageResourceAccessor.GetMessage( "DBFileCannotBeCreated_LogicalFileUnsuitable" ) );
				throw new InvalidDataException( message );
			}
			LayoutFileEntryListAsset listAsset = m_projectMgr.GetLayoutFileEntryListAsset();
			if ( listAsset == null )
			{
				string message = string.Format( MessageResourceAccessor.GetMessage( "DBFileCannotBeCreated_FileEntryUnsuitable" ) );
				throw new InvalidDataException( message );
			}
			// DB用出力フォルダのフォルダ構造のみを作成する
			string outputPath = outputRootPath + @"DB\";

			if( MUXInfo.MuxOutputType.BDDisc == outputType )
			{
				LayoutDirEntry discDirEntry = layLib.GetDiscDir( vpAsset.VirtualPackageDir, listAsset );

				// BDMVフォルダ
				LayoutDirEntry bdmvDirEntry = vpAsset.GetSeekDirEntry( discDirEntry, 1 );
				this.CreationDirStructure( outputPath, bdmvDirEntry, listAsset );

				// AACSフォルダの内容を作成
				CPCMFAsset cpcmfAsset = m_projectMgr.GetCPCMF();
				if ( cpcmfAsset.CpMode == DefineCpsValue.CP_Mode.use_AACS )
				{
					// Runs before the AACS layout entries are copied, so an entry with a source
					// path overwrites a generated file of the same name.
					CreationAACSFiles( outputPath , bREDiscOutput );
				}

				// AACSフォルダ
				LayoutDirEntry aacsDirEntry = vpAsset.GetSeekDirEntry( discDirEntry, 11 );
				this.CreationDirStructure( outputPath, aacsDirEntry, listAsset );
			}
			else
			{
				LayoutDirEntry localDirEntry 
					= layLib.GetLocalStorageDir( vpAsset.VirtualPackageDir, listAsset );

				// BDMVフォルダ
				LayoutDirEntry bdmvDirEntry = vpAsset.GetSeekDirEntry( localDirEntry, 1 );

				this.CreationDirStructure( outputPath, bdmvDirEntry, listAsset );
			}

		}

		// LayoutFileEntryListAssetのリストとディレクトリエントリから出力フォルダを作成する
		private void CreationDirStructure( string outputPath, LayoutDirEntry currentDirEntry, LayoutFileEntryListAsset listAsset )
		{
			LayoutFileEntry currentEntry = listAsset[ currentDirEntry.DirID ];
			string currentPath = outputPath;

			// Adds a separator only when one is missing, so C:\DB and C:\DB\ both give C:\DB\BDMV.
			if( currentPath[ currentPath.Length - 1 ] != '\\' ) 
			{
				currentPath += @"\";
			}

			currentPath += currentEntry.FileName;

			if( currentEntry.IsDir == true )
			{
				// ディレクトリでありディレクトリがない時は作成する
				if ( !Directory.Exists( currentPath ) ) 
				{
					Directory.CreateDirectory( currentPath );
				}
				for( int i=0 ; i< ( int )currentDirEntry.DirList.Count ; i++ ) 
				{
					LayoutDirEntry cde = ( LayoutDirEntry )( currentDirEntry.DirList[ i ] );
					CreationDirStructure( currentPath, cde, listAsset );
				}
			}
			else
			{
				if( currentEntry.SourcePath != null && "" != currentEntry.SourcePath )
				{
					#region [#8366] BD-ROM作成（再）時のdb\BDMVフォルダ内のファイルの読み取り専用属性の解除
					// すでにファイルがあれば属性を外す 
					if ( File.Exists( currentPath ) ) 
					{	
						// File.Copy with overwrite fails on a read-only target, so the attribute
						// is removed first.
						FileAttributes attributes = File.GetAttributes( currentPath );
						attributes &= ~FileAttributes.ReadOnly;
						File.SetAttributes( currentPath , attributes );
					}
					#endregion
					File.Copy( currentEntry.SourcePath, currentPath, true );
				}
				else
				{
                    switch( currentEntry.FileType )
                    {
                        // サウンドの作成
                        case BDROM_FILETYPE.SOUND:
                            // モジュールの出力
                            DirectoryInfo folderInfo = Directory.GetParent( currentPath );
                            // The generator writes into the entry's parent folder, not to the
                            // entry path; a result of zero sound waves counts as success, like
                            // Success.
                            AuthAppResult soundResult = SoundBdmv.CreateFile( m_projectMgr, folderInfo.FullName );
                            if( soundResult.Code == AuthAppResultCode.Success
                                || soundResult.Code == AuthAppResultCode.NumOfSoundWaveZeroError )
                            {
                                break;
                            }
                            else
                            {
                                string wordDescription = string.Format( MessageResourceAccessor.GetMessage( "CanNotOutput_Sound_BDMV" ), soundResult.Code.ToString() );
                                throw new InvalidDataException( wordDescription );
                            }
                            
                        case BDROM_FILETYPE.CERTIFICATES:
                            DirectoryInfo folderInfo_ = Directory.GetParent( currentPath );
                            AuthAppResult IDResult = IDBdmv.CreateFile( m_projectMgr, folderInfo_.FullName );
                            if ( IDResult.Code == AuthAppResultCode.Success )
                                break;
                            else
                            {
                                string wordDescription = string.Format( MessageResourceAccessor.GetMessage( "CanNotOutput_ID_BDMV" ) );
                                throw new InvalidDataException( wordDescription );
                            }

                        
				    		// フォントファイルならば出力先で生成する
						    case BDROM_FILETYPE.FONT:
							    // ファイルの出力
							    if( true == CopyFontFile( currentPath, currentEntry ) )
							    {
								    break;
							    }
							    else
							    {
								    // FontAssetのリストから、出力先を生成できず
								    string wordDescription = string.Format( MessageResourceAccessor.GetMessage( "NotFoundOriginalFileOfFont" ), currentEntry.FileName );
								    throw new InvalidDataException( wordDescription );
							    }
						
						    //　bdjoファイルならば出力先で生成する
						    case BDROM_FILETYPE.BDJO:
							    // ファイルの出力
							    if( true == CopyBdjoFile( currentPath, currentEntry ) )
							    {
								    break;
							    }
							    else
							    {
								    // bdjoAssetのリストから、出力先を生成できず
								    string wordDescription = string.Format( MessageResourceAccessor.GetMessage( "NotFoundOriginalFileOfBDJO" ), currentEntry.FileName );
								    throw new InvalidDataException( wordDescription );
							    }
						
						    //　jarファイルならば出力先で生成する
						    case BDROM_FILETYPE.JAR:
							    // ファイルの出力
							    if( true == CopyJarFile( currentPath, currentEntry ) )
							    {
								    break;
							    }
							    else
							    {
								    // jarAssetのリストから、出力先を生成できず
								    string wordDescription = string.Format( MessageResourceAccessor.GetMessage( "NotFoundOriginalFileOfJAR" ), currentEntry.FileName );
								    throw new InvalidDataException( wordDescription );
							    }
					    }
				    }
			    }
		    }
		
		    // フォントファイルを生成する
		    private bool CopyFontFile( string outputPath, LayoutFileEntry fileEntry )
		    {
			    string fontPath = null;
			    foreach( FontAsset asset in m_fontAssetList )
			    {

//#8132それぞれのフォントアセットはPaddingで0がつかないOTFになっているので0でパディングして名前比較
				    if( string.Compare( fileEntry.FileName, asset.FontFileNameID.ToString(@"00000") + ".otf", true ) == 0 )
				    {
					    fontPath = asset.FilePath;
					    break;
				    }
			    }

			    if( null == fontPath )
			    {
				    return false;
			    }

			    #region [#8233]Output時にファイル属性を読み取り専用に解除

			    // すでにファイルがあれば属性を外す 
			    if ( File.Exists( outputPath ) ) 
			    {	
				    // Same read-only clearing as in CreationDirStructure, so that overwriting an
				    // earlier output works.
				    FileAttributes attributes = File.GetAttributes( outputPath );
				    attributes &= ~FileAttributes.ReadOnly;
				    File.SetAttributes( outputPath , attributes );
			    }

			    #endregion

			    File.Copy( fontPath, outputPath, true );
			    return true;
		    }

		    // bdjoファイルを生成する
		    private bool CopyBdjoFile( string outputPath, LayoutFileEntry fileEntry )
		    {
			    string bdjoPath = null;
			    foreach( BDJObject bdjo in m_bdjoAssetList )
			    {
				    if( string.Compare( fileEntry.FileName, bdjo.BDID.ToString(@"00000") + ".bdjo", true ) == 0 )
				    {
					    bdjoPath = bdjo.FilePath;
					    break;
				    }
			    }

			    if( null == bdjoPath )
			    {
				    return false;
			    }

			    #region [#8233]Output時にファイル属性を読み取り専用に解除

			    // すでにファイルがあれば属性を外す 
			    if ( File.Exists( outputPath ) ) 
			    {	
				    FileAttributes attributes = File.GetAttributes( outputPath );
				    attributes &= ~FileAttributes.ReadOnly;
				    File.SetAttributes( outputPath , attributes );
			    }

			    #endregion

			    File.Copy( bdjoPath, outputPath, true );

			    return true;
		    }

		    // jarファイルを生成する
		    private bool CopyJarFile( string outputPath, LayoutFileEntry fileEntry )
		    {
			    string jarPath = null;
			    foreach( Jar jar in m_jarAssetList )
			    {
				    if( string.Compare( fileEntry.FileName, jar.BDID.ToString(@"00000") + ".jar", true ) == 0 )
				    {
					    jarPath = jar.FilePath;
					    break;
				    }
			    }

			    if( null == jarPath )
			    {
				    return false;
			    }

                #region [#8233]Output時にファイル属性を読み取り専用に解除

                // すでにファイルがあれば属性を外す 
                if ( File.Exists( outputPath ) ) 
                {	
                    FileAttributes attributes = File.GetAttributes( outputPath );
                    attributes &= ~FileAttributes.ReadOnly;
                    File.SetAttributes( outputPath , attributes );
                }

                #endregion

				File.Copy( jarPath, outputPath, true );

                return true;
		    }

		    // XMLファイル用ディレクトリ構造をつくる（多Volume化に伴い、DBファイルのコピー以外使用されない）
		    // ディスクに直接MUXされる場合には、MUXサーバがPlaylist,CLIPInfoをディスク上にコピーするので、本メソッドは、
		    //   その範囲を境界として、その後のDBファイル再現を実施する。
		private void ReproduceDBFiles( string rootPath, MUXInfo muxInfo )
		{
			string strPlaylist = @"PLAYLIST\";
			string strClipinf  = @"CLIPINF\";

			LayoutLib layLib  = new LayoutLib( m_projectMgr );
			VirtualPackageAsset vpAsset = m_projectMgr.GetVirtualPackageAsset();
			LayoutFileEntryListAsset listAsset = m_projectMgr.GetLayoutFileEntryListAsset();

			try
			{
				// BDMV, PLAYLIST, CLIPINFの各フォルダ
				LayoutDirEntry discDirEntry   = layLib.GetDiscDir( vpAsset.VirtualPackageDir, listAsset );
				LayoutDirEntry bdmvDirEntry   = vpAsset.GetSeekDirEntry( discDirEntry, 1 );
				LayoutDirEntry playlistEntry  = vpAsset.GetSeekDirEntry( discDirEntry, 4 ); 
				LayoutDirEntry clipinfoEntry  = vpAsset.GetSeekDirEntry( discDirEntry, 5 );

				// ROOT～BDMV
				string outputPath = MuxDBAccess.GetDiscFolder( rootPath, IsREDiscOutputMode(m_projectMgr.IsEnableTestOutput, muxInfo.LastOutputDiscType) );
				outputPath += @"\DB\BDMV\";
				string backupPath = outputPath + @"BACKUP\";

				// index.bdmv, MovieObject.bdmv
				CopyEntriedFile( bdmvDirEntry, outputPath, backupPath, listAsset );
				// PLAYLIST
				CopyEntriedFile( playlistEntry, outputPath + strPlaylist, backupPath + strPlaylist, listAsset );
				// CLIPINF
				CopyEntriedFile( clipinfoEntry, outputPath + strClipinf, backupPath + strClipinf, listAsset );
			}
			catch
			{
				// DBファイルのバックアップ
				LogCtrl.OutPutByKey( LogWindowType.Result, LogType.Error, "TheDuplicateOfBackupOfDBFileFailed" );
			}
		}

		/// <summary>
		/// Both directory paths must end with a backslash, because file names are appended
		/// directly; only file entries are copied and directory entries are skipped.
		/// </summary>
		private void CopyEntriedFile( LayoutDirEntry dirEntry, string sourceDirPath, string destDirPath, LayoutFileEntryListAsset listAsset )
		{
			for ( int i = 0; i < dirEntry.DirList.Count; i++ )
			{
				LayoutDirEntry currentDirEntry = (LayoutDirEntry)( dirEntry.DirList[i] );
				LayoutFileEntry currentEntry   = listAsset[ currentDirEntry.DirID ];

				if ( !currentEntry.IsDir )
				{
					string sourcePath = sourceDirPath + currentEntry.FileName;
					string destPath   = destDirPath   + currentEntry.FileName;
					#region [#8366] BD-ROM作成（再）時のdb\BDMVフォルダ内のファイルの読み取り専用属性の解除
					// すでにファイルがあれば属性を外す 
					if ( File.Exists( destPath ) ) 
					{	
						FileAttributes attributes = File.GetAttributes( destPath );
						attributes &= ~FileAttributes.ReadOnly;
						File.SetAttributes( destPath , attributes );
					}
					#endregion
					File.Copy( sourcePath, destPath, true );
				}
			}
		}

		// 著作権保護情報ファイルを出力 
		private void CreationAACSFiles( string rootPath, bool bREDiscOutput )
		{
			// 入力データ情報
			AACSInfoAsset cciInfo = m_muxDBAccess.GetAACSInfoAsset();
			if ( cciInfo == null )
			{ 
				string wordDescription = string.Format( MessageResourceAccessor.GetMessage( "DBFileCannotBeCreated_CPCMFUnsuitable" ) );
				throw new InvalidDataException( wordDescription );
			}

			//★ SKB番号を1スタートチェック
			Object cps_info = m_projectMgr.GetSkInfo();
			// 取得できていれば
			if( cps_info is SK_Info )
			{
				// ダウンキャスト
				SK_Info skInfo = (SK_Info)cps_info;
                // With SKB_count 3, GetBasePlayList must return something other than -1 for 1, 2
                // and 3; the first -1 stops the whole DB build.
                for (int i = 0; i < skInfo.SKB_count;i++ )
                {
                    if( -1 == skInfo.GetBasePlayList( i + 1 ) )
                    {
                        string wordDescription = string.Format( MessageResourceAccessor.GetMessage( "DBFileCannotBeCreated_SKBIDIsNotAscendingFrom1" ) );
                        throw new InvalidDataException( wordDescription );
                    }
                }
			}

			// AACSフォルダのパス
			string outputPath = rootPath;
			#region [#8104]暗号化オフの情報ファイルのフォルダ名は"BBDT"、暗号化オンのフォルダ名は"AACS"
			if ( bREDiscOutput )
			{
				outputPath = outputPath + NO_CP_AACS_FOLDER_NAME;
			}
			else
			{
				outputPath = outputPath + "AACS";
			}
			#endregion
			if ( !Directory.Exists( outputPath ) ) 
			{
				Directory.CreateDirectory( outputPath );
			}
			// 保護情報ファイル作成
			CPSFile	cpsFile				= new CPSFile();
			AuthAppResult createResult	= cpsFile.CreateAllAACSFile( cciInfo, outputPath );
			// The message is built before the check; for Success it is an empty string and is not
			// used.
			string wordDescription2		= GetCreateAACSResultMessage( createResult.Code );
			if ( createResult.Code != AuthAppResultCode.Success )
			{
				throw new InvalidDataException( wordDescription2 );
			}

			if ( cciInfo.IsUseSKBFlag() )
			{
				// SKBファイル作成
				SegmentKeyFile	skFile = new SegmentKeyFile();
				createResult = skFile.CreateFile( m_projectMgr, outputPath );
				if ( createResult.Code != AuthAppResultCode.Success )
				{
					wordDescription2 = MessageResourceAccessor.GetMessage( "DBFilesCannotBeCreated_SKBInformationSegmentInvalid" );
					throw new InvalidDataException( wordDescription2 );
				}
				//PlayERでセグメントキーファイルをコピィしてるフォルダがある(MPF用) #7655対応
				try
				{
					string SKFileName = "Segment_Key.inf";
					string SKFilePath = outputPath + @"\" + SKFileName;
					string SKFileCopyPath = outputPath + @"\DUPLICATE\" + SKFileName;
					File.Copy( SKFilePath, SKFileCopyPath, true );
				}
				catch
				{
					wordDescription2 = MessageResourceAccessor.GetMessage( "DBFilesCannotBeCreated_SKBInformationSegmentInvalid" );
					throw new InvalidDataException( wordDescription2 );
				}
			}

		}

		/// <summary>
		/// Maps each listed AACS result code to the message resource of the same name. Success maps
		/// to an empty string and any other code to the general CPS setting error.
		/// </summary>
		private string GetCreateAACSResultMessage( AuthAppResultCode resultCode )
		{
			string message;
			switch ( (int)resultCode )
			{
				case (int)AuthAppResultCode.AACS_InvalidCCIAndOtherInfoType: 		
					message = string.Format( MessageResourceAccessor.GetMessage( "AACS_InvalidCCIAndOtherInfoType" ) );
					break;
				case (int)AuthAppResultCode.AACS_InvalidSKBNumber:
					message = string.Format( MessageResourceAccessor.GetMessage( "AACS_InvalidSKBNumber" ) );
					break;
                case (int)AuthAppResultCode.AACS_InvalidBasicCCIForAACS:
					message = string.Format( MessageResourceAccessor.GetMessage( "AACS_InvalidBasicCCIForAACS" ) );
					break;

				case (int)AuthAppResultCode.AACS_InvalidCPSUnitUsageFile:
					message = string.Format( MessageResourceAccessor.GetMessage( "AACS_InvalidCPSUnitUsageFile" ) );
					break;

				case (int)AuthAppResultCode.AACS_InvalidCPSUnitInfoAsset:
					message = string.Format( MessageResourceAccessor.GetMessage( "AACS_InvalidCPSUnitInfoAsset" ) );
					break;

				case (int)AuthAppResultCode.AACS_InvalidNumofCPSUnit:
					message = string.Format( MessageResourceAccessor.GetMessage( "AACS_InvalidNumofCPSUnit" ) );
					break;

				case (int)AuthAppResultCode.AACS_InvalidTitleInfo:
					message = string.Format( MessageResourceAccessor.GetMessage( "AACS_InvalidTitleInfo" ) );
					break;

				case (int)AuthAppResultCode.AACS_InvalidCPSUnitnumber: 
					message = string.Format( MessageResourceAccessor.GetMessage( "AACS_InvalidCPSUnitnumber" ) );
					break;

				case (int)AuthAppResultCode.AACS_InvalidUnitkeyBlockStartAddress: 
					message = string.Format( MessageResourceAccessor.GetMessage( "AACS_InvalidUnitkeyBlockStartAddress" ) );
					break;				
			
				case (int)AuthAppResultCode.AACS_InvalidCPSUnitKeyFile:
					message = string.Format( MessageResourceAccessor.GetMessage( "AACS_InvalidCPSUnitKeyFile" ) );
					break;

				case (int)AuthAppResultCode.AACS_InvalidContentRevocationListFileSize:
					message = string.Format( MessageResourceAccessor.GetMessage( "AACS_InvalidContentRevocationListFileSize" ) );
					break;

				case (int)AuthAppResultCode.AACS_InvalidLayerNumber: 
					message = string.Format( MessageResourceAccessor.GetMessage( "AACS_InvalidLayerNumber" ) );
					break;

				case (int)AuthAppResultCode.AACS_InvalidTotalNumberofLayers: 
					message = string.Format( MessageResourceAccessor.GetMessage( "AACS_InvalidTotalNumberofLayers" ) );
					break;

				case (int)AuthAppResultCode.AACS_InvalidContentCertificate: 
					message = string.Format( MessageResourceAccessor.GetMessage( "AACS_InvalidContentCertificate" ) );
					break;

                case (int)AuthAppResultCode.AACS_FileAccessError_ManagedCopyManifestFile:
					message = string.Format( MessageResourceAccessor.GetMessage( "AACS_FileAccessError_ManagedCopyManifestFile" ) );
					break;

				case (int)AuthAppResultCode.AACS_FileAccessError_SequenceKeyBlock: 
					message = string.Format( MessageResourceAccessor.GetMessage( "AACS_FileAccessError_SequenceKeyBlock" ) );
					break;

				case (int)AuthAppResultCode.AACS_FileAccessError_CPSUnitUsageFile: 
					message = string.Format( MessageResourceAccessor.GetMessage( "AACS_FileAccessError_CPSUnitUsageFile" ) );
					break;

				case (int)AuthAppResultCode.AACS_FileAccessError_CPSUnitKeyFile: 
					message = string.Format( MessageResourceAccessor.GetMessage( "AACS_FileAccessError_CPSUnitKeyFile" ) );
					break;

				case (int)AuthAppResultCode.AACS_FileAccessError_MediaKeyBlock: 
					message = string.Format( MessageResourceAccessor.GetMessage( "AACS_FileAccessError_MediaKeyBlock" ) );
					break;

				case (int)AuthAppResultCode.AACS_FileAccessError_ContentHashTable: 
					message = string.Format( MessageResourceAccessor.GetMessage( "AACS_FileAccessError_ContentHashTable" ) );
					break;

				case (int)AuthAppResultCode.AACS_FileAccessError_ContentRevocationList: 
					message = string.Format( MessageResourceAccessor.GetMessage( "AACS_FileAccessError_ContentRevocationList" ) );
					break;

				case (int)AuthAppResultCode.AACS_FileAccessError_ContentCertificate: 
					message = string.Format( MessageResourceAccessor.GetMessage( "AACS_FileAccessError_ContentCertificate" ) );
					break;
				
				default:
					// エラーではない場合
					if ( resultCode == AuthAppResultCode.Success ) 
					{
						message = "";
					}
					else
					{	// CPSエラーのどれにも当てはまらないエラー
						message = string.Format( MessageResourceAccessor.GetMessage( "CPSSettingError" ) );
					}
					break;
			}
			return message;
		}

		// 暗号化をしないディスク形態出力に対応
		private bool IsREDiscOutputMode( bool bREDiscFuncEnabled, MUXInfo.MuxDiscType muxDiscType )
		{
			if ( bREDiscFuncEnabled && ( muxDiscType == MUXInfo.MuxDiscType.BDRE ) )
			{
				return true;
			}
			return false;
		}

		// [Delegate]進捗ダイアログ初期化時に呼ばれるデリゲート
		public delegate void BeginProgressTarget( string msg );
		// [Event]進捗ダイアログ初期化
		public event BeginProgressTarget BeginProgress;
		// [Delegate]進捗ダイアログ更新時に呼ばれるデリゲート
		public delegate void NoticeProgressTarget( int percentage );
		// [Event]進捗ダイアログ更新
		public event NoticeProgressTarget NoticeProgress;
		// [Delegate]進捗ダイアログ中断通知に呼ばれるデリゲート
		public delegate bool InquireCancelTarget();
		// [Event]進捗ダイアログ中断ボタン押下
		public event InquireCancelTarget InquireCancel;
		// 中断イベント
		private AutoResetEvent m_eventCancelRequest = new AutoResetEvent( false );
		// 正常終了イベント
		private AutoResetEvent m_eventEndMessageReceived = new AutoResetEvent( false );
		// コールバックから進捗率を取得する
		private double m_percentage = -1;

		// コールバック関数
		// コールバック関数の中にいる間 mux.NET(dll) は reentrance しない
		private ArrayList m_tsCompletedFiles = new ArrayList();
		/// <summary>
		/// Holds the status of the latest callback; WriteVolume treats any value other than
		/// Process_Finish_OK, once the end event fires, as failure.
		/// </summary>
		private MuxCommon.MuxStatusCode m_lastStatusCode = MuxCommon.MuxStatusCode.Process_Stop_Aborted;
		/// <summary>
		/// Called by the library for each status message and on WriteVolume's error paths.
		/// Questions, errors and the finish status end the run by setting the end event. Other
		/// messages drive the progress events and record completed TS files, and the cancel query
		/// is polled on each such call. The int returned is a DialogResult value.
		/// </summary>
		private int MuxCallBackProc( Ctrl.StatusMsg statusMsg )
		{
			m_lastStatusCode = statusMsg.StatusNum;

			if( statusMsg.MsgType == Ctrl.MessageType.QUESTION )
			{
				// A Yes answer lets the library continue; No both answers and ends the wait in
				// WriteVolume.
				if( DialogResult.Yes == MessageBox.Show( statusMsg.pMsgStr, statusMsg.pFileName, MessageBoxButtons.YesNo ) )
				{
					return ( int )DialogResult.Yes;
				}
				else
				{
					m_eventEndMessageReceived.Set();
					return ( int )DialogResult.No;
				}
			}
			if( statusMsg.MsgType == Ctrl.MessageType.ERROR )
			{
				// Errors always end the wait; the status recorded above tells WriteVolume that the
				// run failed.
				m_eventEndMessageReceived.Set();
				return ( int )DialogResult.No;
			}
			if( statusMsg.StatusNum == MuxCommon.MuxStatusCode.Process_Finish_OK )
			{
				m_eventEndMessageReceived.Set();
				return ( int )DialogResult.OK;
			}

			if( statusMsg.Perc >= 0 )
			{
				// m_percentage of -1 means no progress phase is active, so BeginProgress fires
				// once per phase. The Perc sequence -1, 0.0, 0.5, -1, 0.1 raises it at 0.0 and at
				// 0.1, reports 0, 50, 100 and 10, and the 100 comes from the -1 that closes the
				// first phase.
				if( m_percentage == -1 && BeginProgress != null )
				{
					string msg = statusMsg.pMsgStr;
					if( statusMsg.StatusNum == MuxCommon.MuxStatusCode.Status_08_MPEG_TS )
					{
						msg = string.Format("{0} {1}",statusMsg.pMsgStr, Path.GetFileName( statusMsg.pFileName ) );
					}
					BeginProgress( msg );
				}
				if( NoticeProgress != null )
				{
					// Perc is a fraction, so 0.42 is reported as 42.
					NoticeProgress( ( int )( statusMsg.Perc * 100 ) );
				}
			}
			else if( m_percentage != -1 && NoticeProgress != null )
			{
				NoticeProgress( 100 );
			}

			// 完了したTSファイルを記録する
			if (statusMsg.StatusNum == MuxCommon.MuxStatusCode.Status_08_MPEG_TS && statusMsg.Perc == -1)
			{
				m_tsCompletedFiles.Add( statusMsg.pFileName );
			}

			m_percentage = statusMsg.Perc;

			// 中止ボタン押下イベント
			if( InquireCancel != null && InquireCancel() == true )
			{
				m_eventCancelRequest.Set();
			}
			return ( int )DialogResult.OK;
		}
		/// <summary>
		/// Synchronous, in-process alternative to Execute for disc output only. It forces the local
		/// server, ProcessingType 1 and the full CMF option, and saves those settings. It writes
		/// the XML files and the DB tree, starts the library with MuxCallBackProc, and blocks until
		/// cancel or end. Returns UsrCancel values cast to int, or -1 for preparation failures.
		/// </summary>
		public int WriteVolume( string inVolumePath, bool bCreateImage, bool bCreateFileOfEachLayer )
		{
			// MUX.NETのlist.txtのセットと現在の値の退歩
			MUXInfo muxInfo = m_muxDBAccess.GetMuxInfo();
			

			// Ensures a trailing backslash: D:\Vol and D:\Vol\ both give D:\Vol\, which the image
			// and ES folders below rely on.
			if( inVolumePath[ inVolumePath.Length - 1 ] != '\\' ) 
			{
				muxInfo.OutputRootFolder = inVolumePath +  @"\";
			}
			else
			{
				muxInfo.OutputRootFolder = inVolumePath;

			}
			
			muxInfo.DiskImageFolder 	= muxInfo.OutputRootFolder + @"image\";
			muxInfo.ESOutputFolder 		= muxInfo.OutputRootFolder + @"ES\";

			muxInfo.MuxServer			= @"localhost";
			muxInfo.ProcessingType		= 1;
			muxInfo.OutputType 			= MUXInfo.MuxOutputType.BDDisc;

			// オプション設定を行う
			muxInfo.CreateFileOfEachLayer	= bCreateFileOfEachLayer;				// Multi VolumeをMux.netに作ってもらう？
			muxInfo.DisableFSProcessing		= ! bCreateImage;						// ImageAll作ってもらう？
			
			muxInfo.CmfOutputType	= MUXInfo.CMFOutputType.FullOption;		// いつもオプション
	        
			// list.txtに書き出し
			if( m_muxDBAccess.SetMuxInfo( muxInfo ) == -1 )
			{
				return -1;
			}
			
			MuxFileInfo pathInfo = new MuxFileInfo();
			MUXInfo.MuxOutputType orgoutputType   = muxInfo.OutputType;
			MUXInfo.MuxOutputType ProcessingOutpuType = muxInfo.OutputType;
			
			// orgOutputRootも同様
			string orgOutputRoot = muxInfo.OutputRootFolder;

			// レイアウトファイル情報の取得(ファイル名など)
			LayoutFileEntryListAsset layFileList 
				= m_projectMgr.GetLayoutFileEntryListAsset();

			if( layFileList == null )
			{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, "[MUX] Invalid Layout File" );
				return -1;
			}

			ArrayList fileEntryList = layFileList.LayoutFileEntryList;

			// MUXファイルコントロールクラスのインスタンス化
			MuxXMLWriter xmlWriter = new MuxXMLWriter(muxInfo, m_eventMgr, m_projectMgr, fileEntryList );
			// プロジェクトのファイルパスを保持しておくフィールド
			xmlWriter.ProjectFilePath = muxInfo.OutputRootFolder;

			// EventMngをクリアしておく
			m_eventMgr.ClearEvent();

			// The disc folder here is always chosen with RE mode off.
			muxInfo.OutputRootFolder	= MuxDBAccess.GetDiscFolder( orgOutputRoot, false ); 
			muxInfo.OutputType			= MUXInfo.MuxOutputType.BDDisc;
            muxInfo.DiskImageFolder		= MuxDBAccess.GetImageFolder( muxInfo.OutputRootFolder );

			try
			{
				AuthAppResult t = xmlWriter.CreateMuxXMLFiles(ref pathInfo, m_muxDBAccess);
                // An unsuccessful result only shows a message; processing continues and the ES
                // paths are still taken.
                if ( !t.IsResultSuccess )
                {
                    string message = @"The update data is not found. MUX request is cancelled.";
		            string messageTitle = string.Format( "Partial MUX ({0})", muxInfo.OutputType.ToString() );

			        MessageBox.Show( message, messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information );
                }
                
                muxInfo.ESFilePaths = xmlWriter.MuiFilePathList;
			}
			catch( Exception e )
			{
				muxInfo.OutputType       = orgoutputType;
				muxInfo.OutputRootFolder = orgOutputRoot;
				m_muxDBAccess.SetMuxInfo( muxInfo );

				this.DeleteMuiFile( muxInfo.ESFilePaths );
				this.DeleteMuiFile( muxInfo.ESFilePaths_2nd );
				this.DeleteMuiFile( xmlWriter.MuiFilePathList );

				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, "[MUX] Can not write MUX file(s) : " + e.Message );
				return -1;
			}

			// XMLファイル用ディレクトリ構造をつくり、
			// 必要なファイルを配置
			int bdmvStatus = LocateBDMVFiles( muxInfo, fileEntryList, muxInfo.OutputType );

			if( bdmvStatus != 0 )
			{
				muxInfo.OutputType       = orgoutputType;
				muxInfo.OutputRootFolder = orgOutputRoot;
				m_muxDBAccess.SetMuxInfo( muxInfo );

				this.DeleteMuiFile( muxInfo.ESFilePaths );
				this.DeleteMuiFile( muxInfo.ESFilePaths_2nd );
				this.DeleteMuiFile( xmlWriter.MuiFilePathList );
				return -1;
			}

			// Restored before the run so that ReproduceDBFiles, which derives the disc folder from
			// the root itself, gets the original root.
			muxInfo.OutputType       = orgoutputType;
			muxInfo.OutputRootFolder = orgOutputRoot;
			Interop plugin = new Interop();
			try
			{
				// 監視対象のイベントを指定
				Ctrl.MuxEvent statusValue = Ctrl.MuxEvent.MP_EventSourceData |
					Ctrl.MuxEvent.MP_EventESProgress |
					Ctrl.MuxEvent.MP_EventMPToolStatus |
					Ctrl.MuxEvent.MP_EventCmdStatus |
					Ctrl.MuxEvent.MP_EventErrorCode |
					Ctrl.MuxEvent.MP_EventMonitoring |
					Ctrl.MuxEvent.MP_EventBDCompPath |
					Ctrl.MuxEvent.MP_EventOutPathInfo |
					Ctrl.MuxEvent.MP_EventPacketSize ;
				
				// コールバックメソッドwrapperのデリゲータ化
				Ctrl.CallBackFunc callback = new Ctrl.CallBackFunc( MuxCallBackProc );

				// A status other than NoError is turned into MuxDllFailureException, which the
				// catch below reports through the callback; a successful run completes through the
				// callback, so the thread then waits on the events.
				MuxCommon.MuxStatusCode statusCode =
					plugin.Start(
								 xmlWriter.ProjectDefinitionPath, // プロジェクトファイルのパス
								 callback, // コールバック関数
								 statusValue  // 監視対象のイベントを指定
								);

				if( statusCode != MuxCommon.MuxStatusCode.NoError )
				{
					Ctrl.StatusMsg sMsg = plugin.MuxGetStatus();
					string error_string = string.Format("MUX DLL Start() Error(Code:{0}:{1}:{2})",
						statusCode, sMsg.pFileName , sMsg.pMsgStr );
					throw new MuxDllFailureException( error_string );

				}

				// Index 0 is cancel and 1 is end. WaitAny has no timeout and, if both are set,
				// returns the lowest index, so cancel wins.
				WaitHandle[] waitHandles = { m_eventCancelRequest, m_eventEndMessageReceived};
				// 終了かCancelのどちらかを待つ
				int returnValue = WaitHandle.WaitAny( waitHandles );

				Thread.Sleep( 0 );

				// On cancel, nothing is recorded in the settings and no DB files are reproduced.
				if( returnValue == 0 )
				{
					// ここで、 mux.NET に cancel を通知
					plugin.Cancel();
					return ( int )UsrCancel.UserCancel;
				}
				else if( returnValue == 1 )
				{
					// MUX終了時

					// MuXで、XMLに物理ファイルを接続できなかったらここに来る。
					// この状態では、MuxFolderはOKでDBのみファイル名がおかしい
					if( m_lastStatusCode != MuxCommon.MuxStatusCode.Process_Finish_OK )
					{
						string errorDescription = string.Format( "MuxStatusCode: {0} , {1}" , m_lastStatusCode.ToString(), plugin.GetStatusString( m_lastStatusCode ) );
						MessageBox.Show( errorDescription, "MuxController", MessageBoxButtons.OK, MessageBoxIcon.Error );
						return ( int )UsrCancel.Fail;
					}

					

					// The FS step counts as done only when an image was requested.
					muxInfo.IsDoneTS  = true;
					muxInfo.IsDoneDB  = true;
					muxInfo.IsDoneFS  = bCreateImage;

					foreach( string volume in m_tsCompletedFiles )
					{
						DateTime t = new DateTime( 2005, 1 ,1 );
						muxInfo.AddCompletedFileInfo( volume, t,
							MUXInfo.OutputFileType.ES, MUXInfo.FileUseType.BDMV );
					}

					// Clearing the ID keeps a later Execute from treating this in-process run as a
					// pending server request.
					muxInfo.MuxRequestID = Guid.Empty;

					ReproduceDBFiles( muxInfo.OutputRootFolder, muxInfo );

					m_muxDBAccess.SetMuxInfo( muxInfo );

					m_muxDBAccess.SetMuxInfo( muxInfo );
					// Clears the disc output's update flags after the settings are saved.
					m_muxDBAccess.ClearUpdateFlags( true, muxInfo );

					return ( int )UsrCancel.Success;
				}
			}
			catch( ThreadAbortException e ) 
			{
				// MuXに終了通知出すのはもはや不可能。
				Ctrl.StatusMsg errorMessage = new Ctrl.StatusMsg();
				errorMessage.MsgType    = Ctrl.MessageType.ERROR;
				// MUXがアボート終了ステータスを認識する方法は、これしかない
				errorMessage.StatusNum  = MuxCommon.MuxStatusCode.Process_Stop_Aborted;
				errorMessage.Perc       = -1;
				errorMessage.pMsgStr    = e.Message;
				MuxCallBackProc( errorMessage );

				plugin.Cancel();

				// DB再構築は行っていない
			}
			catch( System.DllNotFoundException e ) 
			{
				// MuXに終了通知出すのはもはや不可能。
				Ctrl.StatusMsg errorMessage = new Ctrl.StatusMsg();
				errorMessage.MsgType    = Ctrl.MessageType.ERROR;
				errorMessage.StatusNum  = MuxCommon.MuxStatusCode.Process_Stop_MPToolProcessingError;
				errorMessage.Perc       = -1;
				errorMessage.pMsgStr    = e.Message;
				MuxCallBackProc( errorMessage );

				// DB再構築は行っていない
			}
			catch (MuxDllFailureException e)
			{
				// Reports Start's failure through the callback; the status read from the library
				// is in the message.
				Ctrl.StatusMsg errorMessage = new Ctrl.StatusMsg();
				errorMessage.MsgType    = Ctrl.MessageType.ERROR;
				errorMessage.StatusNum  = MuxCommon.MuxStatusCode.Process_Stop_MPToolProcessingError;
				errorMessage.Perc       = -1;
				errorMessage.pMsgStr    = e.Message;
				MuxCallBackProc( errorMessage );
			}
			catch( Exception e )
			{
				// DLLに投げて中止済みだが、プロセス自体は残っている
				Ctrl.StatusMsg errorMessage = new Ctrl.StatusMsg();
				errorMessage.MsgType    = Ctrl.MessageType.ERROR;
				errorMessage.StatusNum  = MuxCommon.MuxStatusCode.OSError;
				errorMessage.Perc       = -1;
				errorMessage.pMsgStr    = e.Message;
				errorMessage.pMsgStr2	= "test";
				MuxCallBackProc( errorMessage );
			}

			// Every handled exception ends here as Fail.
			return ( int )UsrCancel.Fail;

		}
	}
}
