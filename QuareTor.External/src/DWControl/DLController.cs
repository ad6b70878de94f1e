using System;
using System.IO;
using QuareTor.External.DWRemoting;
using QuareTor.External.DWRemoting.Client;
using QuareTor.Xml.DWMaker;
using QuareTor.Objects;
using QuareTor.Objects.CPS;
using QuareTor.Objects.Layout;
using QuareTor.Objects.Project;
using QuareTor.Client.ProjectManager;
using QuareTor.UI.Log;
using QuareTor.External.MuxControl;
using QuareTor.Library.SequenceKey;
using QuareTor.Common.Error;

namespace QuareTor.External.DWControl
{
	/// <summary>
	/// Controls the downloader process.
	/// </summary>
	public class DLController
	{
		#region Constant values
		public const string SCHEMA_SRC_FOLDER = "schema";
		public const string DL_DEFINITION_SCHEMA = "DLDefinition.xsd";
		public const string IG_DEFINITION_SCHEMA = "IGDefinition.xsd";
		public const string DW_DEFINITION_SCHEMA = "DWDefinition.xsd";
		public const string DL_DEFINITION = "DLDefinition.xml";
		public const string IG_DEFINITION = "IGDefinition.xml";
		public const string DW_DEFINITION = "DWDefinition.xml";
		
		private const string DWSERVER_PROC = "DWRemotingServer";
		private const string DWSERVER_EXT = ".exe";
		private const string DWSERVER_SEARCH_SQL = "SELECT Path FROM Win32_SoftwareElement WHERE Path LIKE '%DWRemotingServer.exe'";
		private const long SERVER_SEARCH_TIMEOUT = 50000000;
		#endregion

		#region Private Variables
		private ProjectMng m_projectManager;
		private DLDBAccess m_dlDBAccess;
		private DLConfigDialog m_dlConfigDialog;
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="projectManager">an instance of ProjectManager class</param>
		public DLController( ProjectMng projectManager )
		{
			m_projectManager = projectManager;
			
			m_dlDBAccess = new DLDBAccess( m_projectManager );
			m_dlDBAccess.InitLayoutLayer();

			// get the default info for downloader
			DownloaderInfo defaultDLInfo = new DownloaderInfo();
			FillInWithDefaultValues( defaultDLInfo );

			// get the previous info
			DownloaderInfo dlInfo = (DownloaderInfo)m_projectManager.GetDownloaderInfo();

			// if non previous info, set default info
			if ( dlInfo == null )
			{
				dlInfo = defaultDLInfo;
			}
				// if there are previous info, overwrite some fields.
			else
			{
				// Only these fields carry over from the saved settings; every other field, such as
				// disc-information header counts and BD9 info, is rebuilt from the current layout
				// so a layer change takes effect.
				defaultDLInfo.OutputPath = dlInfo.OutputPath;
				defaultDLInfo.DWServer = dlInfo.DWServer;
				defaultDLInfo.DownloaderResult = dlInfo.DownloaderResult;
				defaultDLInfo.DWRequestID = dlInfo.DWRequestID;
				
				// Cps
				DownloaderInfo.CPSSectorStruct cpsSector = defaultDLInfo.CPSSector;
				cpsSector.romMarkFlag = dlInfo.CPSSector.romMarkFlag;
				defaultDLInfo.CPSSector = cpsSector;

				defaultDLInfo.DWInfo = dlInfo.DWInfo;

				// DiscInformationUnit0
				DownloaderInfo.DiscInformationUnit du0 = defaultDLInfo.DiscInformationUnit0;
				du0.listHeader.configurationFlag = dlInfo.DiscInformationUnit0.listHeader.configurationFlag;
				du0.discInformationData.channelBitLength = dlInfo.DiscInformationUnit0.discInformationData.channelBitLength;
				du0.discInformationData.ppPolarityFlagsBits = dlInfo.DiscInformationUnit0.discInformationData.ppPolarityFlagsBits;
				defaultDLInfo.DiscInformationUnit0 = du0;

				// DiscInformationUnit1
				DownloaderInfo.DiscInformationUnit du1 = defaultDLInfo.DiscInformationUnit1;
				du1.listHeader.configurationFlag = dlInfo.DiscInformationUnit1.listHeader.configurationFlag;
				du1.discInformationData.channelBitLength = dlInfo.DiscInformationUnit1.discInformationData.channelBitLength;
				du1.discInformationData.ppPolarityFlagsBits = dlInfo.DiscInformationUnit1.discInformationData.ppPolarityFlagsBits;
				defaultDLInfo.DiscInformationUnit1 = du1;

				dlInfo = defaultDLInfo;
			}
			
			CPCMFAsset cpcmf =
				m_projectManager.GetCPCMF();
			MUXInfo muxInfo =
				(MUXInfo)m_projectManager.GetMuxInfo();
			ProjectInfoAsset projectInfo =
				(ProjectInfoAsset)m_projectManager.GetProjectInfo();

			// Create a dialog
			m_dlConfigDialog = new DLConfigDialog( dlInfo, cpcmf, m_dlDBAccess.IsBD9DiscType(), muxInfo, projectInfo );
			m_dlConfigDialog.LayoutLayer =
				(LayoutLayerAsset)m_projectManager.GetLayoutLayer();
		}

		/// <summary>
		/// Fill in the default value
		/// </summary>
		/// <param name="dlInfo">Instance of DownloaderInfo class</param>
		private void FillInWithDefaultValues( DownloaderInfo dlInfo )
		{
			// Check BD or BD9
			bool isBD9 = m_dlDBAccess.IsBD9DiscType();

			//Check Capacity 25GB or 27GB
			ulong capacity = this.m_dlDBAccess.GetLayerSize();

			CPCMFAsset contents = this.m_projectManager.GetCPCMF();

			//Check Bit 16bit or 32bit
			byte ChannelBitLength = 16;
			// The capacity must match one of these two byte counts exactly; any other size keeps
			// the 16 default.
			if(capacity == 25025314816UL)
			{
				ChannelBitLength = 16;
			}
			else if(capacity == 27020099584UL)
			{
				ChannelBitLength = 32;
			}
			
			bool isDL = (this.m_dlDBAccess.GetLayerNum() == LayerType.LayerNum2) ? true : false;

			// 1)DiscInformationUnit0
			// DWInfo0
			DownloaderInfo.DiscInformationUnit du0 = new DownloaderInfo.DiscInformationUnit();
			du0.listHeader = new DownloaderInfo.ListHeader();
			du0.listHeader.discInformationIdentifier = "DI";
			du0.listHeader.diFormat = 1;
			// A dual-layer layout uses two DI units per block and a single layer uses one; unit 1
			// below is always filled in as the second unit of two, even on a single layer.
			du0.listHeader.numOfDiUnitsInEachDiBlock = (byte)(isDL ? 2 : 1);
			du0.listHeader.numOfLayerToWhichThisDiUnitApplies = 0;
			du0.listHeader.diUnitSeqNumInDiBlock = 0;
			du0.listHeader.configurationFlag = 0;
			du0.listHeader.numOfBiBytesInUseInThisDiUnit = 32;
			{
				DownloaderInfo.DiscInformationData idata = new DownloaderInfo.DiscInformationData();
				idata.discTypeIdentifier = "BDO";
				idata.discSize = 0;
				idata.discClass = 0;
				idata.discVersion = 1;
				idata.discStructureNumOfRecLayer = (byte)(isDL ? 2 : 1);
				idata.discStructureTypeOfRecLayer = 1;
				idata.channelBitLength = ChannelBitLength;
				idata.ppPolarityFlagsBits = 1;
				idata.bcaDescriptor = 0;
				// The BCA descriptor follows the CPCMF BCA flag and stays 0 when there is no
				// CPCMF.
				if(contents != null && contents.BCA_Flag == DefineCpsValue.BCAFlag.Use_PMSN)
				{
					idata.bcaDescriptor = 1;
				}
				idata.maxTransRateOfApp = 0;
				idata.dataZoneAllocAUN = 1048576;

				du0.discInformationData = idata;
			
				dlInfo.DiscInformationUnit0 = du0;
			
				// 2)DiscInformationUnit1
				// DWInfo1
				DownloaderInfo.DiscInformationUnit du1 = new DownloaderInfo.DiscInformationUnit();
				du1.listHeader = new DownloaderInfo.ListHeader();
				du1.listHeader.discInformationIdentifier = "DI";
				du1.listHeader.diFormat = 1;
				du1.listHeader.numOfDiUnitsInEachDiBlock = 2;
				du1.listHeader.numOfLayerToWhichThisDiUnitApplies = 1;
				du1.listHeader.diUnitSeqNumInDiBlock = 1;
				du1.listHeader.configurationFlag = 0;
				du1.listHeader.numOfBiBytesInUseInThisDiUnit = 32;
				{
					DownloaderInfo.DiscInformationData idata2 = new DownloaderInfo.DiscInformationData();
					idata2.discTypeIdentifier = "BDO";
					idata2.discSize = 0;
					idata2.discClass = 0;
					idata2.discVersion = 1;
					idata2.discStructureNumOfRecLayer = 2;
					idata2.discStructureTypeOfRecLayer = 1;
					idata2.channelBitLength = ChannelBitLength;
					idata2.ppPolarityFlagsBits = 1;
					idata2.bcaDescriptor = 0;
					if(contents != null && contents.BCA_Flag == DefineCpsValue.BCAFlag.Use_PMSN)
					{
						idata2.bcaDescriptor = 1;
					}
					idata2.maxTransRateOfApp = 0;
					idata2.dataZoneAllocAUN = 32505854;

					du1.discInformationData = idata2;

					dlInfo.DiscInformationUnit1 = du1;
				}
			}
			// BD9 info is set only for BD9 discs with multiplex info present; otherwise BD9Info
			// keeps the value DownloaderInfo was created with.
			if(isBD9)
			{
				MUXInfo muxInfo = (MUXInfo)m_projectManager.GetMuxInfo();

				if(muxInfo != null)
				{
					// A single layer gets TypeA with the 0.133 bit length and the PTP track path;
					// any other layer count gets TypeC with 0.147 and OTP.
					if(m_dlDBAccess.GetLayerNum() == LayerType.LayerNum1)
					{
						DownloaderInfo.BD9InfoStruct bd9Info = new DownloaderInfo.BD9InfoStruct();

						bd9Info.discType =  DownloaderInfo.BD9DiscType.TypeA;
						bd9Info.channelBitLength = DownloaderInfo.BD9ChannelBitLength.Length_0_133;
						bd9Info.trackPath = DownloaderInfo.BD9TrackPath.PTP;

						bd9Info.BCAFlag = false;
						if(contents != null && contents.BCA_Flag == DefineCpsValue.BCAFlag.Use_PMSN)
						{
							bd9Info.BCAFlag = true;
						}

						dlInfo.BD9Info = bd9Info;
					}
					else
					{
						DownloaderInfo.BD9InfoStruct bd9Info = new DownloaderInfo.BD9InfoStruct();

						bd9Info.discType = DownloaderInfo.BD9DiscType.TypeC;
						bd9Info.channelBitLength = DownloaderInfo.BD9ChannelBitLength.Length_0_147;
						bd9Info.trackPath = DownloaderInfo.BD9TrackPath.OTP;

						bd9Info.BCAFlag = false;
						if(contents != null && contents.BCA_Flag == DefineCpsValue.BCAFlag.Use_PMSN)
						{
							bd9Info.BCAFlag = true;
						}

						dlInfo.BD9Info = bd9Info;
					}
				} // muxInfo
			} // if(isBD9)

			// 3)CPCMF
			{
				// romMarkFlag defaults to true; the constructor overrides it with the saved value
				// when settings exist.
				DownloaderInfo.CPSSectorStruct cpsSector = dlInfo.CPSSector;
				cpsSector.romMarkFlag = true;
				dlInfo.CPSSector = cpsSector;

				//4)Process Info
				DownloaderInfo.ProcessInfoStruct processInfo = new DownloaderInfo.ProcessInfoStruct();
				processInfo.downloadProcess = true;
				processInfo.verifyProcess = true;
				dlInfo.ProcessInfo = processInfo;
					
				// 5)DW Info
				DownloaderInfo.DWInfoStruct dwInfo = new DownloaderInfo.DWInfoStruct();
				dwInfo.destinationDevice = "HDD";
				dwInfo.sourceDevice = "HDD";
				dlInfo.DWInfo = dwInfo;
			}

		}

		/// <summary>
		/// Execute the downloader
		/// </summary>
		/// <returns>If this process has succeeded, then 0 will be returned . If it has failed, then -1 will be returned.</returns>
		public int Execute()
		{
			// Check if last DW process has finished,
			// if not show still monitoring with the a message box.
			if ( CheckExistingLastDWRequest() )
			{
				System.Windows.Forms.DialogResult res = System.Windows.Forms.MessageBox.Show(
					"Last DW request is still processing. Confirm it?",
					"Confirm last request",
					System.Windows.Forms.MessageBoxButtons.YesNo,
					System.Windows.Forms.MessageBoxIcon.Question );
				if ( res == System.Windows.Forms.DialogResult.Yes )
				{
					ShowMonitorDialogWithLastDWRequest();
				}
				else
				{
					return 1;
				}

				// check if the request has been finished,
				// and confirm the server.
				if ( ConfirmAndCollectReesultOfDWRequest() )
				{
					return 0;
				}
				else
				{
					return 1;
				}
			}

			MUXInfo muxInfo = (MUXInfo)m_projectManager.GetMuxInfo();
			if ( muxInfo == null )
			{
				LogCtrl.OutPutByKey( LogWindowType.External, LogType.Error,
					"MUXInfoIsEmpty" );
				return -1;
			}
			// Multiplex output made for BD-R / BD-RE is refused here with -1.
			if ( muxInfo.LastOutputDiscType == MUXInfo.MuxDiscType.BDRE )
			{
				LogCtrl.OutPutByKey( LogWindowType.External, LogType.Error,
					"MUXOutputIsForBDR_BDRE" );
				return -1;
			}
			
			//
			// added for 28->29 data diff
			//
			if(MuxDBAccess.IsDiscPackageUpdate(m_projectManager))
			{
				LogCtrl.OutPutByKey( LogWindowType.External, LogType.Error, 
					"DiscPackageIsUpdated" );
				return -1;
			}
			// Any of the three image files missing or unnamed is logged under the same key as an
			// updated disc package.
			if(!IsMuxOutputImageFiles(muxInfo))
			{
				LogCtrl.OutPutByKey( LogWindowType.External, LogType.Error, 
					"DiscPackageIsUpdated" );
				return -1;
			}
				
			
			//
			// Show configuration dialog
			//
			SystemInfo systemInfo =
				m_projectManager.GetSystemInfo();
			m_dlConfigDialog.DWServers =
				systemInfo.DL.GetDLPCList();
			m_dlConfigDialog.LayerType =
				m_dlDBAccess.GetLayerNum();
			System.Windows.Forms.DialogResult res0 = m_dlConfigDialog.ShowDialog();
			// The server list is saved even when the dialog is cancelled, so server edits made in
			// it are kept.
			systemInfo.DL.SetDLPCList( m_dlConfigDialog.DWServers );
			m_projectManager.SetSystemInfo( systemInfo );

			if ( res0 == System.Windows.Forms.DialogResult.OK )
			{
				// Get info
				DownloaderInfo dlInfo =
					m_dlConfigDialog.GetDlInfo();
				
				// store the setting values
				if(m_dlDBAccess.SetDLInfo(dlInfo) == -1)
				{
					LogCtrl.OutPutByKey( LogWindowType.External, LogType.Error,
						"CannotSaveDialogSettingValues_Downloader" );
					return -1;
				}

				// Save the output path
				string outputPath = null;
				outputPath = dlInfo.OutputPath;
				// set the dw output path
				dlInfo.OutputPath = m_dlDBAccess.GetDWOutputPath( dlInfo.OutputPath );

				// create XML module leave
				DLDefinitionWriter dlDefinitionWriter =
					m_dlDBAccess.GetDLDefinition( dlInfo, DL_DEFINITION_SCHEMA, muxInfo );
				DWWriter dwWriter =
					m_dlDBAccess.GetDW( dlInfo, DW_DEFINITION_SCHEMA, muxInfo );
				IGDefinitionWriter igDefinitionWriter =
					m_dlDBAccess.GetIGDefinition( dlInfo, IG_DEFINITION_SCHEMA, muxInfo );

				// Check validee of the XML module leaves
				if ( dlDefinitionWriter == null || dwWriter == null || igDefinitionWriter == null )
				{
					LogCtrl.OutPutByKey( LogWindowType.External, LogType.Error,
						"ErrorOccurredInGatheringDownloaderInfoProcess" );
					return -1;
				}

				// write the xml files
				string xmlPath = "";
				if ( !OutputXmlFile( dlInfo, ref xmlPath, dlDefinitionWriter, dwWriter, igDefinitionWriter ) )
				{
					LogCtrl.OutPutByKey( LogWindowType.External, LogType.Error,
						"CannotWriteDownloaderXMLFiles" );
					return -1;
				}


				// check BDCMF環境確認
				AuthAppResult appResult = LocateBDCMFInfo(dlInfo.OutputPath, muxInfo);
				if(appResult.IsResultSuccess != true)
				{
					LogCtrl.OutPutByKey( LogWindowType.External, LogType.Error,
						"BDCMFInfoFileWasNotFound" );
					return -1;
				}


				// set the IG file number
				DLFileInfo dlFileInfo;
				dlFileInfo.NumOfIgFile = (uint)1;
				dlFileInfo.NumOfDwFile = (uint)1;

				if(m_dlDBAccess.IsSKExist())
				{
					// Request 4500 sec 対応（全タイトル対象）
					if(CreateSKTBLFile(muxInfo) == false)
					{
						LogCtrl.OutPutByKey( LogWindowType.External, LogType.Error,
							"CannotOutputSKTBL_DAT" );
						return -1;
					}
				}

				// copy schema files to the output destination
				if ( !CopySchemaFile( dlInfo ) )
				{
					LogCtrl.OutPutByKey( LogWindowType.External, LogType.Error,
						"CannotCopyDownloaderXMLSchemaFiles" );
					return -1;
				}

				// clear the past result
				dlInfo.ClearResults();
				
				// ローカルマシンに接続する場合、DWRemotingServerの自動立ち上げを試みる
				AutoLaunchDWServer( dlInfo.DWServer );
				
				// request the downloading
				QuareTor.External.DWRemoting.Client.DWRemotingClient dwRemotingClient = new QuareTor.External.DWRemoting.Client.DWRemotingClient();
				dwRemotingClient.ConnectToService( dlInfo.DWServer );
				Guid requestID;
				try
				{
					// The server receives the path of the DL definition; the other files are
					// expected beside it in the same folder.
					requestID = dwRemotingClient.Enqueue( Path.Combine( dlInfo.OutputPath, DL_DEFINITION ) );
				}
				catch ( Exception e )
				{
					LogCtrl.OutPutByKey( LogWindowType.External, LogType.Error,
						"Remote_FailedToRequestToTheServer_Downloader", e.Message );
					return -1;
				}
				dlInfo.DWRequestID = requestID;
				// The user's own path is restored so the stored settings and the next dialog show
				// what was entered, not the derived DW path.
				dlInfo.OutputPath = outputPath;

				// store the setting values
				m_dlDBAccess.SetDLInfo(dlInfo);

				ShowMonitorDialog( dlInfo );

				// The result is collected once after the monitor closes; if the job is still
				// running, it stays saved and is picked up on the next Execute.
				if ( ConfirmAndCollectReesultOfDWRequest() )
				{
				}
			}
			else if ( res0 == System.Windows.Forms.DialogResult.Cancel )
			{
				// Cancel returns 1, any other dialog result returns -1.
				return 1;
			}
			else
			{
				return -1;
			}
			return 0;
		}

		/// <summary>
		/// Check if the previous Download request has finished.
		/// </summary>
		/// <returns>if it has finished. true. otherwise, false.</returns>
		public bool CheckExistingLastDWRequest()
		{
			DownloaderInfo dlInfo = m_dlDBAccess.GetDLInfo();
			if ( dlInfo != null && dlInfo.IsDownloading )
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// If the previous request of DW has succeeded, this function will confirm the server
		/// and collect the DW result.
		/// </summary>
		/// <returns>True: If the previous request has finished. False: If it is still processing or the request is being processed.</returns>
		public bool ConfirmAndCollectReesultOfDWRequest()
		{
			DownloaderInfo dlInfo = m_dlDBAccess.GetDLInfo();
			if ( dlInfo == null )
			{
				return false;
			}

			if ( !dlInfo.IsDownloading )
			{
				return false;
			}

			DWRemotingClient dwClient = new DWRemotingClient();
			dwClient.ConnectToService( dlInfo.DWServer );

			// The previous DW request is done.
			DWRequestInfo reqInfo = null;
			try
			{
				reqInfo = dwClient.GetRequestInfo( dlInfo.DWRequestID );
			}
			catch ( Exception e )
			{
				LogCtrl.OutPutByKey( LogWindowType.External, LogType.Error,
					"Remote_FailedToGetRequestInformation_Downloader",
					e.Message );

				System.Windows.Forms.DialogResult res =
					System.Windows.Forms.MessageBox.Show(
					"Cannot check the last Download request, because it is unable to connect to the server ["
					+ dlInfo.DWServer + "]\r\n" +
					"You can discard the last Download reaquest. Discard it?\r\n" + 
					"(Or Choose 'No' and check the server again.)",
					"Confirm to discard",
					System.Windows.Forms.MessageBoxButtons.YesNo,
					System.Windows.Forms.MessageBoxIcon.Warning );
				// Yes drops the saved request without reaching the server; No keeps it so it can
				// be checked again later.
				if ( res == System.Windows.Forms.DialogResult.Yes )
				{
					dlInfo.ClearResults();
					m_dlDBAccess.SetDLInfo( dlInfo );
					return true;
				}
				else
				{
					return false;
				}
			}

			// if the request exists,
			if ( reqInfo != null )
			{
				// if it is still running,
				if ( ( reqInfo.Status & DWRequestStatus.EndFlag ) == 0 )
				{
					return false;
				}
					// If completed, get result and update database.
				else if ( reqInfo.Status == DWRequestStatus.Processed )
				{
					// confirm the server
					try
					{
						// A failed Confirm is logged as a failure only; the result is recorded
						// anyway.
						dwClient.Confirm( dlInfo.DWRequestID );
					}
					catch ( Exception e )
					{
						LogCtrl.OutPutByKey( LogWindowType.External, LogType.Warning,
							"Remote_FailedToSetToConfirmed", e.Message );
					}

					// update the database
					DownloaderInfo.DownloaderResultData resultData;
					resultData = new DownloaderInfo.DownloaderResultData();
					{
						resultData.isDoneBDCMFProcess = reqInfo.IsDoneBDCMF;
						resultData.isDoneCONTROLProcess = reqInfo.IsDoneCONTROL;
						resultData.isDonePICProcess = reqInfo.IsDonePIC;
						resultData.isDoneDownloadProcess = reqInfo.IsDoneDownload;
						resultData.isDoneVerifyProcess = reqInfo.IsDoneVerify;
					}
					dlInfo.DownloaderResult = resultData;

					dlInfo.DWRequestID = Guid.Empty;

					m_dlDBAccess.SetDLInfo( dlInfo );
					return true;
				}
					// If aborted or failed, update database.
				else if ( reqInfo.Status == DWRequestStatus.Canceled )
				{
					// confirm the server
					try
					{
						dwClient.Confirm( dlInfo.DWRequestID );
					}
					catch ( Exception e )
					{
						LogCtrl.OutPutByKey( LogWindowType.External, LogType.Warning,
							"Remote_FailedToSetToConfirmed", e.Message );
					}

					dlInfo.ClearResults();
					m_dlDBAccess.SetDLInfo( dlInfo );
				
					return true;
				}
			}
				// If request is not found,
				// update the value so that this process dosn't process it.
				// cancel any way
			else
			{
				System.Windows.Forms.MessageBox.Show(
					"The Download request is not found in the server.\r\nTherefore, it has been cancelled.",
					"Request discarded",
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Warning );

				dlInfo.ClearResults();
				m_dlDBAccess.SetDLInfo( dlInfo );
				return true;
			}

			// Reached only for a completed status other than success or aborted; the request is
			// kept and reported as not finished.
			return false;
		}


		/// <summary>
		/// If the previous DW request has succeeded, This function just show the monitor dialog.
		/// </summary>
		public void ShowMonitorDialogWithLastDWRequest()
		{
			DownloaderInfo dlInfo = m_dlDBAccess.GetDLInfo();
			// GetDLInfo must not return null here; callers check CheckExistingLastDWRequest first.
			if ( !dlInfo.IsDownloading )
			{
				return;
			}

			ShowMonitorDialog( dlInfo );
		}

		/// <summary>
		/// Show monitor until the request finishes.
		/// </summary>
		private void ShowMonitorDialog( DownloaderInfo dlInfo )
		{
			DWMonitorDialog monitorDialog = new DWMonitorDialog( dlInfo );
			
			monitorDialog.ShowDialog();
		}

		/// <summary>
		/// checks whether the output data files of Authoring are all existing.
		/// </summary>
		/// <param name="muxInfo"></param>
		/// <returns></returns>
		private bool IsMuxOutputImageFiles( MUXInfo muxInfo )
		{
			string diskImageFolder = muxInfo.DiskImageFolder;
			if ( muxInfo.FSOutputFiles.PicInfoMuxFile == null
				|| muxInfo.FSOutputFiles.PicInfoMuxFile == ""
				|| muxInfo.FSOutputFiles.MDCFSImageLayer0File == null
				|| muxInfo.FSOutputFiles.MDCFSImageLayer0File == ""
				|| muxInfo.FSOutputFiles.FSImageLayer0File == null
				|| muxInfo.FSOutputFiles.FSImageLayer0File == "")
			{
				return false;
			}
	
			// The image folder is joined by plain concatenation, so DiskImageFolder must already
			// end with a separator.
			if ( System.IO.File.Exists( diskImageFolder + muxInfo.FSOutputFiles.PicInfoMuxFile )
				!= true
				|| System.IO.File.Exists( diskImageFolder + muxInfo.FSOutputFiles.MDCFSImageLayer0File )
				!= true
				|| System.IO.File.Exists( diskImageFolder + muxInfo.FSOutputFiles.FSImageLayer0File )
				!= true)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// create XML output files
		/// </summary>
		/// <param name="dlInfo"></param>
		/// <param name="dlPath"></param>
		/// <param name="dlDefinitionWriter"></param>
		/// <param name="dwWriter"></param>
		/// <param name="igDefinitionWriter"></param>
		/// <returns></returns>
		private bool OutputXmlFile( DownloaderInfo dlInfo, ref string dlPath, DLDefinitionWriter dlDefinitionWriter, DWWriter dwWriter, IGDefinitionWriter igDefinitionWriter )
		{
			string outputPath;
			// Indexes the last character, so an empty OutputPath throws here rather than returning
			// false; the value built below always ends in one backslash, e.g. "D:\out" becomes
			// "D:\out\" and "D:\out\" is kept.
			if ( dlInfo.OutputPath[dlInfo.OutputPath.Length-1] != '\\' )
			{
				outputPath = dlInfo.OutputPath.Insert( dlInfo.OutputPath.Length, "\\" );
			}
			else
			{
				outputPath = dlInfo.OutputPath;
			}

			// create the output destinations
			if ( !CreateDWOutput( dlInfo ) )
			{
				return false;
			}

			// write the xml file
			dlPath = outputPath.Insert( outputPath.Length, DL_DEFINITION );
			if ( !dlDefinitionWriter.WriteDLDefinition( dlPath ) )
			{
				return false;
			}

			string dwPath = outputPath.Insert( outputPath.Length, DW_DEFINITION );
			if ( !dwWriter.WriteDW( dwPath ) )
			{
				return false;
			}

			string igPath = outputPath.Insert( outputPath.Length, IG_DEFINITION );
			if ( !igDefinitionWriter.WriteIGDefinition( igPath ) )
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// copy the schema file to the directory which contains downloader definitions
		/// </summary>
		/// <param name="dlInfo"></param>
		/// <returns></returns>
		private bool CopySchemaFile( DownloaderInfo dlInfo )
		{
			string outputPath = dlInfo.OutputPath;

			string schemaDir = Path.GetDirectoryName( System.Windows.Forms.Application.ExecutablePath );
			// The executable folder is given a trailing backslash before the schema folder name is
			// added.
			if ( schemaDir[schemaDir.Length-1] != '\\' )
			{
				schemaDir += '\\';
			}
			schemaDir += SCHEMA_SRC_FOLDER;

			string srcDLDefSchemaFile = schemaDir + @"\" + DL_DEFINITION_SCHEMA;
			string srcIGDefSchemaFile = schemaDir + @"\" + IG_DEFINITION_SCHEMA;
			string srcDWDefSchemaFile = schemaDir + @"\" + DW_DEFINITION_SCHEMA;
			// OutputPath here already ends in a backslash, so the joined path holds a doubled
			// separator, which Windows path handling accepts.
			string dstDLDefSchemaFile = outputPath + @"\" + DL_DEFINITION_SCHEMA;
			string dstIGDefSchemaFile = outputPath + @"\" + IG_DEFINITION_SCHEMA;
			string dstDWDefSchemaFile = outputPath + @"\" + DW_DEFINITION_SCHEMA;


			try
			{
				File.Copy( srcDLDefSchemaFile, dstDLDefSchemaFile, true );
				File.Copy( srcIGDefSchemaFile, dstIGDefSchemaFile, true );
				File.Copy( srcDWDefSchemaFile, dstDWDefSchemaFile, true );

				// The copies may keep a read-only flag from the source; it is cleared so the next
				// run can overwrite them.
				FileAttributes fileAttributes = File.GetAttributes( dstDLDefSchemaFile );
				fileAttributes &= (~FileAttributes.ReadOnly);
				File.SetAttributes( dstDLDefSchemaFile, fileAttributes );
				fileAttributes = File.GetAttributes( dstIGDefSchemaFile );
				fileAttributes &= (~FileAttributes.ReadOnly);
				File.SetAttributes( dstIGDefSchemaFile, fileAttributes );
				fileAttributes = File.GetAttributes( dstDWDefSchemaFile );
				fileAttributes &= (~FileAttributes.ReadOnly);
				File.SetAttributes( dstDWDefSchemaFile, fileAttributes );
			}
			catch ( System.IO.FileNotFoundException )
			{
				return false;
			}
			catch ( System.IO.IOException )
			{
				return false;
			}
			catch ( Exception )
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Create an SK-TBL file
		/// </summary>
		/// <param name="muxInfo">Multiplex information</param>
		/// <returns>If this process has succeeded, then true will be returned. If not, then false will be returned.</returns>
		private bool CreateSKTBLFile(MUXInfo muxInfo)
		{
			QuareTor.Library.SequenceKey.SkTable skTable = new SkTable();
			AuthAppResult appResult = skTable.CreateFile(this.m_projectManager , muxInfo.DiskImageFolder);
			if(appResult.Code != AuthAppResultCode.Success)
			{
				return false;
			}
	
			return true;
		}

		/// <summary>
		/// this function creates the output folder of the DW result files.
		/// </summary>
		/// <returns>successed or failed.</returns>
		private bool CreateDWOutput( DownloaderInfo dlInfo )
		{
			// Empty or null paths are skipped, so a single-layer job with no Dst1 creates only the
			// folders it needs.
			if ( dlInfo.OutputPath != null && dlInfo.OutputPath != "" )
			{
				if ( !CreateFolder( dlInfo.OutputPath ) )
				{
					return false;
				}
			}
			if ( dlInfo.DWInfo.destinationName0 != null )
			{
				if ( dlInfo.DWInfo.destinationName0 != "" )
				{
					if ( !CreateFolder( dlInfo.DWInfo.destinationName0 ) )
					{
						return false;
					}
				}
			}
			if ( dlInfo.DWInfo.destinationName1 != null )
			{
				if ( dlInfo.DWInfo.destinationName1 != "" )
				{
					if ( !CreateFolder( dlInfo.DWInfo.destinationName1 ) )
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Creates a folder if it does not exist.
		/// </summary>
		/// <param name="outputPath"></param>
		/// <returns></returns>
		private bool CreateFolder( string outputPath )
		{
			// An existing folder counts as success; any creation error gives false instead of an
			// exception.
			if ( !Directory.Exists( outputPath ) )
			{
				try
				{
					Directory.CreateDirectory( outputPath );
				}
				catch
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// ローカルマシンでDWRemotingServerが実行されていない場合、
		/// 自動で立ち上げる。
		/// </summary>
		/// <returns></returns>
		private bool AutoLaunchDWServer( string srvName )
		{
			bool ret = true;
			
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			
			// localhostならローカルマシンなので対象
			string srvNameLower = srvName.ToLower();
			// This early return skips resetting the cursor at the end; WaitCursor was set just
			// before.
			if(!srvNameLower.StartsWith( "localhost" ))
			{
				return ret;
			}

			// DWRemotingServerが起動していなければ起動
			System.Diagnostics.Process[] procs = System.Diagnostics.Process.GetProcessesByName( DWSERVER_PROC );
			
			// DWRemotingServerの起動確認
			if(procs.Length == 0)
			{
				string svrPath = GetRemotingServerPath();
				if(System.IO.File.Exists( svrPath ))
				{
					// 起動実行
					System.Diagnostics.Process proc = new System.Diagnostics.Process();
					try
					{
						proc.StartInfo.FileName = svrPath;
						proc.Start();

						// 起動確認時間割当て
						for(int i = 0; i < 100; ++i)
						{
							if(QuareTor.Common.RemotingServer.Answers( srvName, DWRemotingConsts.DWServiceDefaultPort ))
							{
								break;
							}
							System.Threading.Thread.Sleep( 500 );
						}

						// 起動確認
						if(!QuareTor.Common.RemotingServer.Answers( srvName, DWRemotingConsts.DWServiceDefaultPort ))
						{
							ret = false;
						}
					}
					catch
					{
						if(proc != null)
						{
							proc.Close();
						}
						ret = false;
					}
					proc = null;
				}
				else
				{
					ret = false;
				}
			}
			
			procs = null;
		
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

			return ret;
		}

		/// <summary>
		/// DWRemotingServerのパスを取得する。
		/// </summary>
		/// <returns>DWRemotingServerのパス</returns>
		private string GetRemotingServerPath()
		{
			return QuareTor.Environment.AppEnv.DWRemortingServerPath;
		}

		/// <summary>
		/// INFOforBDCMF.datが存在するか調べる
		/// </summary>
		/// <param name="outputPath"></param>
		/// <param name="muxInfo"></param>
		/// <returns></returns>
		private AuthAppResult LocateBDCMFInfo( string outputPath, MUXInfo muxInfo )
		{
			AuthAppResult appResult
				= new AuthAppResult( AuthAppResultCode.Success );

			// Only the BDCMF-assertion output type needs the info file; other types return success
			// without copying.
			if ( MUXInfo.CMFOutputType.OUTPUT_FOR_BDCMFASSERTION
				== muxInfo.CmfOutputType )
			{
				// check existing file.
				// 上流のMUXAPでINFOforBDCMF.datは作られる
				string srcBDCMFInfoFile = muxInfo.DiskImageFolder + "INFOforBDCMF.dat";
				// copy the file to the output destination
				if(System.IO.File.Exists(srcBDCMFInfoFile))
				{
					try
					{
						// The source file's read-only flag is cleared so the overwrite copy and
						// later runs are not blocked.
						FileAttributes fileAttributes = File.GetAttributes( srcBDCMFInfoFile );
						fileAttributes &= (~FileAttributes.ReadOnly);
						File.SetAttributes( srcBDCMFInfoFile, fileAttributes );
						// outputPath must end with a separator, because the file name is appended
						// directly.
						File.Copy( srcBDCMFInfoFile, outputPath + "INFOforBDCMF.dat", true );
					}
					catch
					{
						appResult.Code = (AuthAppResultCode)(-1);
					}
				}
				else
				{
					appResult.Code = (AuthAppResultCode)(-1);
				}
			}

			return appResult;
		}

		#region public method AIAV
		public int WriteDLFile(string inCMFPath, string inOutputPath)
		{
			// Check if last DW process has finished,
			// if not show still monitoring with the a message box.
			if (CheckExistingLastDWRequest())
			{
				return -1;
			}

			MUXInfo muxInfo = (MUXInfo)m_projectManager.GetMuxInfo();
			if ( muxInfo == null )
			{
				LogCtrl.OutPut( LogWindowType.External, LogType.Error,
					"[Downloader]MUXInfo is empty. Multiplex it, first." );
				return -1;
			}
			
			//
			// added for 28->29 data diff
			//
			if(MuxDBAccess.IsDiscPackageUpdate(m_projectManager))
			{
				LogCtrl.OutPut( LogWindowType.External, LogType.Error,
					"[Downloader]Disc Package is updated. Multiplex it, first." );
				return -1;
			}
			if(!IsMuxOutputImageFiles(muxInfo))
			{
				LogCtrl.OutPut( LogWindowType.External, LogType.Error,
					"[Downloader]Disc Package is updated. Multiplex it, first.");
				return -1;
			}
				
			// get the previous info
			DownloaderInfo dlInfo = m_dlDBAccess.GetDLInfo();

			// if non previous info, set default info
			if ( dlInfo == null )
			{
				dlInfo = new DownloaderInfo();
				FillInWithDefaultValues( dlInfo );
			}
				// if there are previous info, overwrite some fields.
			dlInfo.DWServer = "localhost";
			// The CMF path is given a trailing backslash so the definition files land inside it,
			// e.g. "C:\cmf" gives "C:\cmf\"; an empty inCMFPath throws at the index.
			if(inCMFPath[inCMFPath.Length - 1] != '\\')
			{
				dlInfo.OutputPath = inCMFPath + "\\";
			}
			else
			{
				dlInfo.OutputPath = inCMFPath;
			}

			DownloaderInfo.DWInfoStruct dwInfo = new DownloaderInfo.DWInfoStruct();
			dwInfo.IGOutputDirectory = dlInfo.OutputPath;
			dwInfo.sourceDevice = "HDD";
			// The destination folders are built from the raw inCMFPath, e.g. "C:\cmf" gives
			// "C:\cmf\Dst0" and "C:\cmf\Dst1".
			dwInfo.destinationName0 = inCMFPath + "\\Dst0";
			if(this.m_dlDBAccess.GetLayerNum() == LayerType.LayerNum2)
			{
			    dwInfo.destinationName1 = inCMFPath + "\\Dst1";
			}
			else
			{
				dwInfo.destinationName1 = "";
			}
			dwInfo.destinationDevice = "HDD";
			dlInfo.DWInfo = dwInfo;
				
			// store the setting values
			if(m_dlDBAccess.SetDLInfo(dlInfo) == -1)
			{
				LogCtrl.OutPut( LogWindowType.External, LogType.Error,
					"[Downloader] Cannot save dialog setting values." );
				return -1;
			}


			// create XML module leave
			DLDefinitionWriter dlDefinitionWriter =
				m_dlDBAccess.GetDLDefinition( dlInfo, DL_DEFINITION_SCHEMA, muxInfo );
			DWWriter dwWriter =
				m_dlDBAccess.GetDW( dlInfo, DW_DEFINITION_SCHEMA, muxInfo );
			IGDefinitionWriter igDefinitionWriter =
				m_dlDBAccess.GetIGDefinition( dlInfo, IG_DEFINITION_SCHEMA, muxInfo );
				
			// Check validee of the XML module leaves
			if ( dlDefinitionWriter == null || dwWriter == null || igDefinitionWriter == null )
			{
				LogCtrl.OutPut( LogWindowType.External, LogType.Error,
					"[Downloader] Error occurred in gathering downloader info process" );
				return -1;
			}

			// CreateDirectory is not wrapped here, so a bad inOutputPath throws to the caller
			// instead of returning -1.
			if(Directory.Exists(inOutputPath) != true)
			{
				Directory.CreateDirectory(inOutputPath);
			}
			// write the xml files
			string xmlPath = "";
			if ( !OutputXmlFile( dlInfo, ref xmlPath, dlDefinitionWriter, dwWriter, igDefinitionWriter ) )
			{
				LogCtrl.OutPut( LogWindowType.External, LogType.Error,
					"[Downloader] Cannot write downloader XML file(s)" );
				return -1;
			}

			
			if(this.m_dlDBAccess.IsSKExist())
			{
				if(CreateSKTBLFile(muxInfo) == false)
				{
					LogCtrl.OutPut( LogWindowType.External, LogType.Error,
						"[Downloader] Cannot output SKTBL.DAT ." );
					return -1;
				}
			}

			// copy schema files to the output destination
			if ( !CopySchemaFile( dlInfo ) )
			{
				LogCtrl.OutPut( LogWindowType.External, LogType.Error,
					"[Downloader] Cannot copy downloader XML schema file(s)" );
				return -1;
			}		
			return 0;
		}
		#endregion

	}
}
