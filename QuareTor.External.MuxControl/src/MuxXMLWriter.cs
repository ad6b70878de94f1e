/*
 * Prepares a multiplex run: virtual subtitle and graphics assets are encoded into
 * elementary-stream files, clips and scenarios are checked, MUI files are built, then the MUX
 * descriptor XML files are written and the MUXInfo request flags are set. CreateMuxXMLFiles drives
 * the run. Its first successful call on an instance does the encode, check and MUI steps and then
 * sets m_isCheckedDbInfo, so later calls go straight to the XML step. Each encoder and the MUI
 * builder runs on a worker thread while the UI thread shows a modal progress bar. The worker
 * reports back through NoticeResult, which stores its outcome in the shared m_result field and
 * closes the bar. A user cancel comes back as a Cancel result code, while failures are raised as
 * InvalidDataException or FileOrFolderCannotCreateException.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Library.BD;
using QuareTor.Library.BDNImport;
using QuareTor.Library.EncDec;
using QuareTor.Library.CPS;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Layout;
using QuareTor.Resource;
using QuareTor.Client.ProjectManager;
using QuareTor.Client.EventManager;
using QuareTor.UI.ProgressBar;
using QuareTor.Xml.MuxMaker;
using QuareTor.Common.Interface;
using QuareTor.Common.Exceptions;
using QuareTor.UI.Common;
using QuareTor.UI.Log;
using QuareTor.External.SimulatorDataEngine;
using InvalidDataException = QuareTor.Common.Exceptions.InvalidDataException;
using ProgressBar = QuareTor.UI.ProgressBar.ProgressBar;
using ClipInfo = QuareTor.Objects.BD.ClipInfo;
using PlayItem = QuareTor.Objects.BD.PlayItem;
using SubPath = QuareTor.Objects.BD.SubPath;
using SubPlayItem = QuareTor.Objects.BD.SubPlayItem;
using Directory = System.IO.Directory;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// Summary description for MuxXMLWriter.
	/// </summary>
	public class MuxXMLWriter
	{
		private const string MUX_ROOT_DIR = "MUX";

		private MUXInfo m_muxInfo = null;
		private ProjectMng m_prjMng = null;
		private EventMng m_eventMng = null;
		/// <summary>
		/// The progress dialog that is currently shown. It is non-null only between its creation
		/// and its disposal after ShowDialog returns, and NoticeResult polls this field to find the
		/// dialog to close.
		/// </summary>
		private ProgressBar m_prgBar = null;
		/// <summary>
		/// Outcome shared between the worker threads and the UI thread. NoticeResult overwrites it,
		/// and the UI thread sets it to Cancel when the dialog was cancelled. PGEncode, IGEncode,
		/// TextSTEncode, EncodeAssets and CreateMUIFile read it after the dialog closes.
		/// </summary>
		private AuthAppResult m_result = new AuthAppResult(AuthAppResultCode.Success);
		/// <summary>
		/// Created anew in each CreateMUIFile call and given the current progress bar. The worker
		/// uses it to generate MUI files, and Update is called on it once the dialog has closed.
		/// </summary>
		private PartialMUIManager m_partialMUIManager = null;

		/// <summary>
		/// Kept so that the parameterless thread entry _CreateMUIFile, GetAssociatedMainVideo and
		/// CreateBDCMFInfo_NotCreator can reach the DB access object passed to CreateMUIFile.
		/// </summary>
		private MuxDBAccess m_muxDBAccess = null;

		/// <summary>
		/// Layout file entries given to the constructor. _CreateMUIFile enumerates them as
		/// LayoutFileEntry, and the same list is handed to the partial-information and
		/// project-definition queries.
		/// </summary>
		private ArrayList m_fileList;
		/// <summary>
		/// Backing list for MuiFilePathList; its entries are read back as strings.
		/// </summary>
		private ArrayList m_muiFileList;

		/// <summary>
		/// When this is set, ESEncode saves the project to this path once at least one asset has
		/// been encoded.
		/// </summary>
		private string m_projectFilePath = null;
		/// <summary>
		/// Its ProjectDefinitionFile is filled in by CreateXMLFile only after ProjectDefinition.xml
		/// has been written, so ProjectDefinitionPath is unset before a successful XML pass.
		/// </summary>
		private MuxController.MuxXMLFilePath m_muxXMLFilePath = new MuxController.MuxXMLFilePath();

		/// <summary>
		/// Project Definition File Path.
		/// </summary>
		public string ProjectDefinitionPath{ get{ return m_muxXMLFilePath.ProjectDefinitionFile; } }

		public string[] MuiFilePathList
		{
			get
			{
				// Returns a new array on every read, so callers cannot change the internal list.
				// Each entry is cast to string, and an entry of any other type would raise
				// InvalidCastException here.
				string[] muiFilePathList = new string[m_muiFileList.Count];
				for(int i=0; i<m_muiFileList.Count; ++i )
				{
					muiFilePathList[i] = (string)m_muiFileList[i];
				}
				return muiFilePathList;
			}
		}

		public string ProjectFilePath
		{
			set{ m_projectFilePath = value; }
			get{ return m_projectFilePath; }
		}

		/// <summary>
		/// Becomes true only after every first-pass step in CreateMuxXMLFiles has finished. A
		/// cancel or an exception leaves it false, so the next call repeats encoding, checking and
		/// MUI creation.
		/// </summary>
		bool m_isCheckedDbInfo = false;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="muxInfo"></param>
		/// <param name="eventMng"></param>
		/// <param name="prjMng"></param>
		/// <param name="fileList"></param>
		public MuxXMLWriter( MUXInfo muxInfo, EventMng eventMng, ProjectMng prjMng, ArrayList fileList )
		{
			// The references are stored as given. The MUXInfo object is changed in place later
			// (processing type, request flags, file names) and is saved back through the DB access
			// object.
			m_muxInfo = muxInfo;
			m_eventMng = eventMng; 
			m_prjMng = prjMng;
			m_fileList = fileList;
			m_muiFileList = new ArrayList();
		}

		/// <summary>
		/// Create MUX Output XML Files.
		/// </summary>
		/// <param name="muxFileInfo"></param>
		/// <param name="muxDBAccess"></param>
		/// <returns></returns>
		public AuthAppResult CreateMuxXMLFiles( ref MuxFileInfo muxFileInfo, MuxDBAccess muxDBAccess )
		{
			// Holds the code returned to the caller. A non-cancel failure code from
			// VerifyPresentationTime is kept here and reaches the final return unless the partial
			// branch replaces it.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			// Stays in its default state for full processing, and is still passed to CreateXMLFile
			// in that case.
			MuxUpdateObjectInfo updateMuxInfo = new MuxUpdateObjectInfo();
			try
			{
				if( !m_isCheckedDbInfo )
				{
					// ES Encode
					result = ESEncode(muxDBAccess);
					// A cancel during encoding returns before any DB information is loaded, so no
					// XML is written and the first-pass flag stays false.
					if( result.Code == AuthAppResultCode.Cancel )
					{
						return result;
					}

					// Runs after encoding, because the encode step may change which ODS files are
					// still referenced.
					BdnClass.DeleteAllUnUsedODSFile(m_prjMng);

					// Loads the mux information before the disc type is applied and before the
					// checks below read the clip list.
					muxDBAccess.GetAllMuxInfo();
					muxDBAccess.SetOutputDiscType( m_muxInfo.SelectedOutputDiscType );

					// Check consistency between Clip and it's Scenario, and etc.
					ConsistencyCheck(muxDBAccess);

					// Create MUIs.
					result = CreateMUIFile(muxDBAccess);
					if( result.Code == AuthAppResultCode.Cancel )
					{
						return result;
					}
					
					// Only a Cancel code stops the run here. Other codes fall through with the
					// result kept.
					result = muxDBAccess.VerifyPresentationTime();

					if( result.Code == AuthAppResultCode.Cancel )
					{
						return result;
					}

					muxDBAccess.VerifyBrowsableSlideShow();

					muxDBAccess.SetCreateImageFileOfEachLayer( m_muxInfo.CreateFileOfEachLayer );

					// Set last, so a first pass that fails part-way is repeated in full on the
					// next call.
					m_isCheckedDbInfo = true;
				}

				// Once TS output exists, a change to the keep-same-extent-size setting forces full
				// processing, even if partial processing was selected.
				if( IsChangedKeepSameExtentSizeSetting( m_muxInfo ) )
				{
					m_muxInfo.ProcessingType = (ushort)MUXInfo.MuxProcessType.FULL_PROCESSING;
				}
				
				if( m_muxInfo.ProcessingType == (ushort)MUXInfo.MuxProcessType.PARTIAL_PROCESSING )
				{
					// Fills updateMuxInfo with the clip file IDs and the DB and FS parts that need
					// rebuilding for this output type.
					muxDBAccess.GatherPartialMuxInformation( m_muxInfo.OutputType, m_fileList, out updateMuxInfo );

					// A mismatch between the per-layer setting and the stored layer-1 file name
					// forces the FS part to be rebuilt. For example, per-layer output is requested
					// but no layer-1 file is recorded. This takes precedence over
					// DisableFSProcessing, which is honoured only when the setting and the file
					// name agree.
					if( (m_muxInfo.CreateFileOfEachLayer && m_muxInfo.FSOutputFiles.FSImageLayer1File == null) ||
						(!m_muxInfo.CreateFileOfEachLayer && m_muxInfo.FSOutputFiles.FSImageLayer1File != null) )
					{
						updateMuxInfo.bUpdateFS = true;
					}
					else
					{
						if( m_muxInfo.DisableFSProcessing == true )
						{
							updateMuxInfo.bUpdateFS = false;
						}
					}

					// With no clip, DB or FS change there is nothing to multiplex. The method
					// returns NoNeedForPartialMultiplex without writing XML files or saving the
					// MUXInfo.
					if( updateMuxInfo.ClipFileIDList.Count == 0 && updateMuxInfo.bUpdateDB == false && updateMuxInfo.bUpdateFS == false )
					{
						result.Code = AuthAppResultCode.NoNeedForPartialMultiplex;
						return result;
					}
				}

				// Create MUX output file.
				CreateXMLFile(muxDBAccess, muxFileInfo, updateMuxInfo);

				// Writes INFOforBDCMF.dat after the descriptor XML files; it does nothing unless
				// the output is a disc with FS processing enabled and Creator CMF output.
				CreateBDCMFInfo(muxDBAccess);
			}
			catch( InvalidDataException err )
			{
				// Data errors from any step above are turned into a file-creation error carrying a
				// localized message. Exception types not caught here pass through unchanged.
				string msg = string.Format(MessageResourceAccessor.GetMessage( "CouldNotCreateMUXXMLFile" ), err.Message );
				throw new FileOrFolderCannotCreateException(msg);
			}
			catch( FileOrFolderCannotCreateException )
			{
				throw;
			}

			// The request flags are computed only after the XML files exist, and SetMuxInfo then
			// saves the updated MUXInfo.
			if( m_muxInfo.ProcessingType == (ushort)MUXInfo.MuxProcessType.PARTIAL_PROCESSING )
			{
				MakePartialMuxInfo( updateMuxInfo, muxDBAccess );
			}
			else
			{
				MakeFullMuxInfo(muxDBAccess);
			}

			muxDBAccess.SetMuxInfo(m_muxInfo);
			
			return result;
		}

		/// <summary>
		/// Returns true when the TS output of the current target was made under a different
		/// keep-same-extent-size value than the one now set. Disc output compares the first-target
		/// flags, and only when IsDoneTS is set. Local-storage output compares the _2nd flags, and
		/// only when IsDoneTS_2nd is set. Any other output type returns false. Example: disc
		/// output, IsDoneTS true, stored value true, current value false gives true.
		/// </summary>
		private bool IsChangedKeepSameExtentSizeSetting( MUXInfo muxInfo )
		{
			if( MUXInfo.MuxOutputType.BDDisc == muxInfo.OutputType )
			{
				if( muxInfo.IsDoneTS )
				{
					if( muxInfo.IsSetKeepSameExtentSize != muxInfo.KeepSameAngleExtentSize )
					{
						return true;
					}
				}
			}
			else
			{
				if( muxInfo.IsDoneTS_2nd )
				{
					if( MUXInfo.MuxOutputType.LocalStorage == muxInfo.OutputType )
					{
						if( muxInfo.IsSetKeepSameExtentSize_2nd != muxInfo.KeepSameAngleExtentSize )
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Encode files
		/// </summary>
		/// <returns></returns>
		private AuthAppResult ESEncode(MuxDBAccess muxDBAccess)
		{
			// Encodes each virtual asset of a used clip into an ES file and each virtual BDJ
			// object into a .bdjo file. It returns Cancel when the user stops an encode and throws
			// InvalidDataException on failure.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// Graphics verification and encoding run only if at least one clip is marked as used
			// content. BDJ object encoding does not depend on this flag.
			bool bIsUsedContent = false;
			ArrayList clipInfos = m_prjMng.GetAllClipInfo();
			for( int i = 0; i < clipInfos.Count; ++i )
			{
				ClipInfo clip = (ClipInfo)clipInfos[i];

				if( clip.IsUsedContent )
				{
					bIsUsedContent = true;
					break;
				}
			}
			clipInfos = null;

			// encode assets
			ArrayList encodeInfoList = new ArrayList();

			//make output folder
			if( !Directory.Exists(m_muxInfo.ESOutputFolder) )
			{
				// The ES output folder is created even when nothing turns out to need encoding.
				Directory.CreateDirectory(m_muxInfo.ESOutputFolder);
			}

			if (bIsUsedContent)
			{
				// With the Interrupt option and a mode that skips unused content, verification
				// stops at the first problem and ignores clips that are not in use.
				VerifyClipStream verifyClip = new VerifyClipStream( m_prjMng, BDSpecVerifier.VerifyErrorOption.Interrupt, VerifyMode.CheckWithoutUnusedContent );

				// Check Epoch
				result = verifyClip.CheckEpochContinueCondition();
				// An epoch continuity error stops the run. The message names the offending asset
				// ID.
				if (result.IsResultSuccess == false)
				{
					string msg = string.Format( MessageResourceAccessor.GetMessage( "EpochContinueConditionError" ), result.Message, result.TargetAssetID);
					throw new InvalidDataException(msg);
				}

				ArrayList encodeObjInfList = new ArrayList();

				result = verifyClip.GetEncodeObjectInfList(ref encodeObjInfList);
				if( result.IsResultSuccess == false )
				{
					string msg = string.Format( MessageResourceAccessor.GetMessage( "CouldNotGetEncodeObjectInfoList" ), result.Message );
					throw new InvalidDataException( msg );
				}

				for( int i = 0; i < encodeObjInfList.Count; i++ )
				{
					EncodeObjectInf encodeObjInf = (EncodeObjectInf)encodeObjInfList[i];
					// Only the first value in the encode object's clip table is used to find its
					// clip, and that value is unboxed as a long clip ID.
					IEnumerator clipInfoKeys = ((IEnumerable)encodeObjInf.clipInfoList.Values).GetEnumerator();
					clipInfoKeys.MoveNext();
					long clipInfoKey = (long)clipInfoKeys.Current;
					ClipInfo clip = (ClipInfo)m_prjMng.GetClipInfo(clipInfoKey);

					// Encode objects whose clip is not used content are skipped, so their assets
					// stay virtual.
					if(clip.IsUsedContent)
					{
						ESEncodeInfoStruct encodeESInfo = new ESEncodeInfoStruct();
						encodeESInfo.AssetID = encodeObjInf.CurrentObject.ID;
						encodeESInfo.Asset = encodeObjInf.CurrentObject;
						encodeESInfo.ClipFileName = clip.ClipFileName;
						encodeESInfo.EncodeObjInf = encodeObjInf;

						encodeInfoList.Add( encodeESInfo );
					}
				}
			}

			// Only BDJ objects flagged as virtual are encoded; the others already have their
			// output.
			ArrayList bdjos = new ArrayList();
			bdjos = m_prjMng.GetBDJObjectAll();
			ArrayList encodeBDJOList = new ArrayList();
			foreach( BDJObject bdjo in bdjos )
			{
				if( bdjo.IsVirtual )
				{
					encodeBDJOList.Add( bdjo );
				}
			}

			// With no assets and no BDJ objects to encode, the method returns before the DB state
			// check, so a busy DB does not block the run in that case.
			if( encodeInfoList.Count == 0 && encodeBDJOList.Count == 0 )
			{
				return result;
			}

			// Encoding writes to the project DB, so it is refused while updates are blocked. A
			// block during download gets its own message, and every other blocked state reports
			// that the DB is busy.
			if (!m_prjMng.EnableUpdateDB)
			{
				result = new AuthAppResult(m_prjMng.GetProjectDBStateErrorResultCode());
				if( result.Code == AuthAppResultCode.ProhibitUpdateDBDuringDL )
				{
					throw new InvalidDataException(MessageResourceAccessor.GetMessage("NotPossibleMultiplex_UntilTheEndOfDownloadingIsConfirmed"));
				}
				else
				{
					string errorMsg = string.Format( MessageResourceAccessor.GetMessage("NotPossibleMultiplex_DBIsBusy"));
					throw new InvalidDataException(errorMsg);
				}
			}

			// Records whether any asset was committed, so the finally block saves the project even
			// when a later asset fails or is cancelled.
			bool isContentEncoded = false;
			try
			{
				// encode
				if( m_eventMng.IsDuringEventSequence() == false )
				{
					// Without an open event sequence, this method opens its own and closes it.
					// Inside a caller's sequence, the loop below encodes without opening or
					// closing one.
					m_eventMng.BeginEventSequence();

					for(int i =0 ; i < encodeInfoList.Count ; i++)
					{
						result = EncodeESProc((ESEncodeInfoStruct)encodeInfoList[i]);
						if( result.IsResultSuccess == false )
						{
							if( result.Code == AuthAppResultCode.Cancel)
							{
								// On a user stop, the sequence is ended so already committed
								// encodes are kept; only a failure cancels it.
								m_eventMng.EndEventSequence();
								return result;
							}
							else
							{
								// A failure cancels the sequence this method opened. The empty
								// message is replaced by the wrapping message in
								// CreateMuxXMLFiles.
								m_eventMng.CancelEventSequence();
								throw new InvalidDataException("");
							}
						}
						isContentEncoded = true;
					}
					m_eventMng.EndEventSequence();
				}
				else // during event sequence
				{
					// Inside a caller's sequence, a cancel or failure is passed up and the caller
					// decides what happens to the sequence.
					foreach( ESEncodeInfoStruct encodeESInfo in encodeInfoList )
					{
						result = EncodeESProc( encodeESInfo );

						if( result.IsResultSuccess == false )
						{
							if( result.Code == AuthAppResultCode.Cancel )
							{
								return result;
							}
							else
							{
								throw new InvalidDataException("");
							}
						}
						isContentEncoded = true;
					}
				}
			}
			finally
			{
				// Saving happens on every exit path once something has been committed, so encoded
				// files and their DB records stay in step.
				if( isContentEncoded && m_projectFilePath != null )
				{
					m_eventMng.SaveProject(m_projectFilePath);
				}
			}

			if( encodeBDJOList.Count == 0 )
			{
				return result;
			}

			// The BDJO folder is appended to ESOutputFolder without adding a separator.
			string dstFolder = m_muxInfo.ESOutputFolder + "MUX\\BDJO\\";
			if( !Directory.Exists(dstFolder) )
			{
				Directory.CreateDirectory(dstFolder);
			}
			if( m_eventMng.IsDuringEventSequence() == false )
			{
				m_eventMng.BeginEventSequence();
				foreach( BDJObject bdjo in encodeBDJOList )
				{
					// Output names use the BD ID padded to five digits; for example BD ID 12 is
					// written as 00012.bdjo.
					result = m_eventMng.EncodeBDJO(bdjo, dstFolder + bdjo.BDID.ToString("00000") + ".bdjo", AuthAppUIType.UI_TYPE_MUX_CTRL);
					if( result.IsResultSuccess == false )
					{
						string errorMsg = string.Format( MessageResourceAccessor.GetMessage("EncodeFailed_BDJO"), bdjo.Name, bdjo.BDID.ToString("00000") );
						throw new InvalidDataException(errorMsg);
					}
				}
				m_eventMng.EndEventSequence();
			}
			else // during event sequence
			{
				foreach( BDJObject bdjo in encodeBDJOList )
				{
					result = m_eventMng.EncodeBDJO(bdjo, dstFolder + bdjo.BDID.ToString("00000") + ".bdjo", AuthAppUIType.UI_TYPE_MUX_CTRL);
					if( result.IsResultSuccess == false )
					{
						string errorMsg = string.Format( MessageResourceAccessor.GetMessage("EncodeFailed_BDJO"), bdjo.Name, bdjo.BDID.ToString("00000") );
						throw new InvalidDataException(errorMsg);
					}
				}
			}

			return result;
		}

		private AuthAppResult EncodeESProc( ESEncodeInfoStruct encodeESInfo )
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// Rollback information is started before each asset, so a failed encode can be undone
			// without touching assets committed earlier in the loop.
			m_prjMng.InitRollbackInfo(ObjectType.Unknown);

			result = EncodeAssets(encodeESInfo);

			if(result.IsResultSuccess)
			{
				long revision = m_prjMng.Revision;
				// On success the asset changes are committed first. Pending events are then
				// cleared and an OBJECT_UPDATED broadcast is sent for the encoded asset.
				m_prjMng.CommitChanges();

				m_eventMng.ClearEvent();

				BCEventParams eventParam = new BCEventParams(BCEventReason.Changed, "Encode");
				m_eventMng.SendBCEvent(BC_CODE.OBJECT_UPDATED, encodeESInfo.Asset.ObjectType, encodeESInfo.AssetID, AuthAppUIType.UI_TYPE_MUX_CTRL, eventParam);
			}
			else
			{
				// On failure or cancel the rollback sequence runs and uncommitted changes are
				// discarded.
				m_prjMng.RollBackSequence();
				m_prjMng.DiscardChanges();
			}
			return result;
		}

		/// <summary>
		/// Encode asset
		/// </summary>
		/// <param name="encodeESInfo"></param>
		private AuthAppResult EncodeAssets(ESEncodeInfoStruct encodeESInfo)
		{
			// Catches every exception from the encoders and reports it as an Error code after
			// logging. Only a cancel comes back as Cancel.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			try
			{
				// Encode graphic-asset.
				string esFolder = null;
				// An asset without a file path gets a folder named after its clip file under MUX
				// in the ES output folder; for example, clip 00001.clpi gives MUX\00001. An asset
				// with a path reuses that path's folder.
				if( encodeESInfo.Asset.FilePath == null || encodeESInfo.Asset.FilePath == "" )
				{
					esFolder = m_muxInfo.ESOutputFolder + "MUX\\" + Path.GetFileNameWithoutExtension(encodeESInfo.ClipFileName);
					if( Directory.Exists(esFolder) == false )
					{
						Directory.CreateDirectory(esFolder);
					}
				}
				else
				{
					esFolder = Path.GetDirectoryName(encodeESInfo.Asset.FilePath);
				}

				// At most one of these branches matches, because the coding type is a single
				// value. Other coding types are not encoded and return Success.
				if (encodeESInfo.Asset.CodingType == CodingType.PresentionGraphics)
				{
					PGEncode(encodeESInfo, esFolder);
				}

				if (encodeESInfo.Asset.CodingType == CodingType.InteractiveGraphics)
				{
					IGEncode(encodeESInfo, esFolder);
				}

				if (encodeESInfo.Asset.CodingType == CodingType.TextSubtitle)
				{
					TextSTEncode( (TextSTAsset)encodeESInfo.Asset, esFolder );
				}

				// The encoders signal cancel through m_result rather than by throwing, so a cancel
				// is read from it here and logged as information.
				if( m_result.IsResultSuccess == false)
				{
					if( m_result.Code == AuthAppResultCode.Cancel )
					{
						LogCtrl.OutPut( LogWindowType.External, LogType.Info, m_result.Message );
						result.Code = m_result.Code;
					}
				}
			}
			catch( Exception ex)
			{
				LogCtrl.OutPut( LogWindowType.External, LogType.Error, ex.Message );
				result.Code = AuthAppResultCode.Error;
			}

			return result;
		}

		private void PGEncode(ESEncodeInfoStruct encodeInfo, string esFolder)
		{
			// Gets the ES path for the asset; the MUI path is that path with .mui appended.
			string esFilePath = GetGraphicESFileName( esFolder, (AbstractAsset)encodeInfo.Asset );
			
			PGAsset pgAsset = null;
			// The encoder works on a fully loaded copy of the PG asset, not on the instance held
			// in encodeInfo.
			GetFullPGAsset( (PGAsset)encodeInfo.Asset, out pgAsset );

			PGEncoder pgEnc = new PGEncoder( m_prjMng, pgAsset, esFilePath, esFilePath + ".mui" );
			// NoChangeDuration is set only for PG encoding.
			pgEnc.NoChangeDuration = true;

			// The encoder thread reports progress to the dialog, polls it for cancel, and finishes
			// by calling NoticeResult, which closes the dialog.
			m_prgBar = new ProgressBar();
			m_prgBar.SetDialogResult(DialogResult.None);
	
			//Event attach with Progress bar.
			pgEnc.NoticeProgress += new NoticeProgressAndStatusHandler(m_prgBar.UpdateProgressAndStatus);
			pgEnc.InquireCancel += new InquireCancelHandler(m_prgBar.IsCancel);
			pgEnc.NoticeResult += new NoticeResultHandler(NoticeResult);
			pgEnc.EnableCancel += new ProgressEnableCancelHandler(m_prgBar.ProgressEnableCancel);
			
			Thread thread = new Thread(new ThreadStart(pgEnc.Encode));
			thread.Start();

			// Blocks the UI thread until NoticeResult or the user closes the dialog, so the checks
			// below run after the worker has reported.
			m_prgBar.ShowDialog( ACU.MainForm );
			
			// A cancel on the dialog overrides whatever the worker stored in m_result.
			if( m_prgBar.IsCancel() )
			{
				m_result.Code = AuthAppResultCode.Cancel;
			}

			m_prgBar.Dispose();
			m_prgBar = null;

			pgEnc.Dispose();
			pgEnc = null;

			// A cancel keeps a readable message for EncodeAssets to log. Any other failure throws,
			// and EncodeAssets turns that into an Error result.
			if( m_result.IsResultSuccess == false )
			{
				if( m_result.Code == AuthAppResultCode.Cancel )
				{
					m_result.Message = string.Format(MessageResourceAccessor.GetMessage( "EncodeCanceled_Name" ), encodeInfo.Asset.Name);
				}
				else
				{
					string errorMsg = string.Format(MessageResourceAccessor.GetMessage( "EncodeFailed" ), encodeInfo.Asset.Name);
					throw new InvalidDataException(errorMsg);
				}
			}

			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			if(m_result.IsResultSuccess)
			{	
				// Epochs are removed from the full copy before it is saved when the asset's
				// children are flagged as not displayed.
				if(pgAsset.NonDisplayChildrenFlag)
				{
					// delete epoch
					pgAsset.ClearEpochs();					
				}

				// ESファイルのIEのデュレーションをipgAssetであるVESファイルのIEのデュレーションそのものに更新する。
				// ここで更新されたデータはDBには保存されず、muxで用いられる。
				((PGAsset)encodeInfo.Asset).StartTime = pgAsset.StartTime;
				((PGAsset)encodeInfo.Asset).EndTime = pgAsset.EndTime;

				// The full copy is saved as a real asset pointing at the new ES file. The instance
				// in encodeInfo gets the same flag and path so later steps of this run see the
				// encoded state.
				pgAsset.IsVirtual = false;
				pgAsset.FilePath = esFilePath;
				
				SetAssetTimeStampAndFileSize(pgAsset);
				result = m_prjMng.SetAsset(pgAsset);
				encodeInfo.Asset.IsVirtual = false;
				encodeInfo.Asset.FilePath = esFilePath;

				pgAsset = null;
			}

			// result stays Success when m_result already failed, so this check only reacts to a
			// failed SetAsset.
			if( result.IsResultSuccess == false )
			{
				string msg = string.Format( MessageResourceAccessor.GetMessage( "EncodeFailed_Name" ), encodeInfo.Asset.Name );
				throw new InvalidDataException( msg );
			}
		}

		/// <summary>
		/// Get full pgAsset.if display child is depend on parent PG information as nondisplay.then parent PG has no children info.queto decode process can't decode content.so need get full PGAsset from esFIle.
		/// </summary>
		/// <param name="pgAsset_in"></param>
		/// <param name="pgAsset_out"></param>
		private void GetFullPGAsset( PGAsset pgAsset_in, out PGAsset pgAsset_out )
		{
			// Loads a PG asset with all its children. Assets flagged as having non-displayed
			// children are read back from their ES file, and the rest are loaded from the DB.
			pgAsset_out = null;

			if(pgAsset_in.NonDisplayChildrenFlag)
			{
				// This call also replaces m_result, which the encode steps later read.
				m_result = PGDecoder_NoDB.GetPGFromESFile(m_prjMng, pgAsset_in.ID, out pgAsset_out);
				if(!m_result.IsResultSuccess)
				{
					string errorMsg = string.Format(
						MessageResourceAccessor.GetMessage( "EncodeFailed" ), 
						pgAsset_in.Name);
					throw new InvalidDataException(errorMsg);
				}	
			}
			else
			{
				pgAsset_out = (PGAsset)m_prjMng.GetAssetWithInstance(
					pgAsset_in.ID, 
					ObjectType.PG, 
					3);	// nestLevel 3: epochs, display sets and compositions
				// A null from the DB load is reported as a general application error.
				if (pgAsset_out==null)
				{
					string errorMsg = string.Format(
						MessageResourceAccessor.GetMessage( "ApplicationError" ) );
					throw new InvalidDataException(errorMsg);
				}
			}
		}

		private void IGEncode(ESEncodeInfoStruct encodeInfo, string esFolder)
		{
			// Same thread and dialog pattern as PGEncode, but the IG asset itself is encoded and
			// saved, with no full copy.
			string esFilePath = GetGraphicESFileName( esFolder, (AbstractAsset)encodeInfo.Asset );

			IGEncoder igEnc = new IGEncoder( m_prjMng, (IGAsset)encodeInfo.Asset, esFilePath, esFilePath + ".mui" );

			m_prgBar = new ProgressBar();
			m_prgBar.SetDialogResult(DialogResult.None);

			//Event attach with Progress bar.
			igEnc.NoticeProgress += new NoticeProgressAndStatusHandler(m_prgBar.UpdateProgressAndStatus);
			igEnc.InquireCancel += new InquireCancelHandler(m_prgBar.IsCancel);
			igEnc.NoticeResult += new NoticeResultHandler(NoticeResult);
			igEnc.EnableCancel += new ProgressEnableCancelHandler(m_prgBar.ProgressEnableCancel);

			Thread thread = new Thread(new ThreadStart(igEnc.Encode));
			thread.Start();

			m_prgBar.ShowDialog( ACU.MainForm );
			
			if( m_prgBar.IsCancel() )
			{
				m_result.Code = AuthAppResultCode.Cancel;
			}

			m_prgBar.Dispose();
			m_prgBar = null;

			igEnc.Dispose();
			igEnc = null;

			if( m_result.IsResultSuccess == false )
			{
				if( m_result.Code == AuthAppResultCode.Cancel )
				{
					m_result.Message = string.Format(MessageResourceAccessor.GetMessage( "EncodeCanceled_Name" ), encodeInfo.Asset.Name);
				}
				else
				{
					string errorMsg = string.Format(MessageResourceAccessor.GetMessage( "EncodeFailed" ), encodeInfo.Asset.Name);
					throw new InvalidDataException(errorMsg);
				}
			}
			// The path and flags are set before SetAssetTimeStampAndFileSize, which reads the
			// newly written file.
			if(m_result.IsResultSuccess)
			{
				encodeInfo.Asset.IsVirtual = false;
				encodeInfo.Asset.FilePath = esFilePath;

				SetAssetTimeStampAndFileSize(encodeInfo.Asset);
				AuthAppResult result  = m_prjMng.SetAsset(encodeInfo.Asset);

				if(result.IsResultSuccess == false)
				{
					string msg = string.Format( MessageResourceAccessor.GetMessage( "EncodeFailed_Name" ), encodeInfo.Asset.Name );
					throw new InvalidDataException( msg );					
				}
			}
		}

		private void TextSTEncode( TextSTAsset textST, string esFolder )
		{
			// Same pattern as IGEncode, for a text subtitle asset.
			string esFilePath = GetGraphicESFileName( esFolder, (AbstractAsset)textST );

			TextSTEncoder textST_Enc = new TextSTEncoder( m_prjMng, (TextSTAsset)textST, esFilePath, esFilePath + ".mui" );

			m_prgBar = new ProgressBar();
			m_prgBar.SetDialogResult(DialogResult.None);

			//Event attach with Progress bar.
			textST_Enc.NoticeProgress += new NoticeProgressAndStatusHandler(m_prgBar.UpdateProgressAndStatus);
			textST_Enc.InquireCancel += new InquireCancelHandler(m_prgBar.IsCancel);
			textST_Enc.NoticeResult += new NoticeResultHandler(NoticeResult);
			textST_Enc.EnableCancel += new ProgressEnableCancelHandler(m_prgBar.ProgressEnableCancel);

			Thread thread = new Thread(new ThreadStart(textST_Enc.Encode));
			thread.Start();

			m_prgBar.ShowDialog( ACU.MainForm );
			
			if( m_prgBar.IsCancel() )
			{
				m_result.Code = AuthAppResultCode.Cancel;
			}

			m_prgBar.Dispose();
			m_prgBar = null;

			textST_Enc.Dispose();
			textST_Enc = null;

			if( m_result.IsResultSuccess == false )
			{
				if( m_result.Code == AuthAppResultCode.Cancel )
				{
					m_result.Message = string.Format(MessageResourceAccessor.GetMessage( "EncodeCanceled_Name" ), textST.Name);
				}
				else
				{
					string errorMsg = string.Format(MessageResourceAccessor.GetMessage( "EncodeFailed" ), textST.Name);
					throw new InvalidDataException(errorMsg);
				}
			}
			if(m_result.IsResultSuccess)
			{
				textST.IsVirtual = false;
				textST.FilePath = esFilePath;

				SetAssetTimeStampAndFileSize(textST);
				AuthAppResult result  = m_prjMng.SetAsset(textST);

				if(result.IsResultSuccess == false)
				{
					string msg = string.Format( MessageResourceAccessor.GetMessage( "EncodeFailed_Name" ), textST.Name );
					throw new InvalidDataException( msg );
				}
			}
		}

		/// <summary>
		/// Returns the asset's own path when it has one. Otherwise it builds folder\Name plus .pes,
		/// .ies or .tes by coding type, and returns null for other coding types. On a name clash it
		/// adds a counter: with folder C:\es and name Sub1, an existing C:\es\Sub1.pes leads to
		/// C:\es\Sub1(1).pes, then Sub1(2).pes, and so on.
		/// </summary>
		private string GetGraphicESFileName( string esFolder, AbstractAsset asset )
		{
			string esFilePath = null;
			string esExtension = "";

			//if asset enabled ES, so retrun file path
			if( asset.FilePath != null && asset.FilePath != "")
			{
				return asset.FilePath;
			}

			switch(asset.CodingType)
			{
				case CodingType.PresentionGraphics: esExtension = ".pes";   break;
				case CodingType.InteractiveGraphics: esExtension = ".ies";   break;
				case CodingType.TextSubtitle: esExtension = ".tes";   break;
				default:			return esFilePath;
			}

			esFilePath = esFolder + "\\" + asset.Name;

			FileInfo info = new FileInfo(esFilePath);
			// The extension is not added twice. A name such as Sub1.pes already ends in the right
			// extension and is used as it is.
			if( esExtension != info.Extension )
			{
				esFilePath = esFilePath + esExtension;

			}

			if( asset.FilePath == null || asset.FilePath == ""  )
			{
				int count = 1;
				int maxCount = int.MaxValue;
				while( System.IO.File.Exists(esFilePath ) )
				{
					esFilePath = esFolder + "\\" + asset.Name;
					FileInfo fInfo = new FileInfo(esFilePath);
					if( esExtension ==  fInfo.Extension )
					{
						// On a clash, the extension is cut from the name before the counter is
						// added, so Sub1.pes becomes Sub1(1).pes and not Sub1.pes(1).pes.
						int lastPos = esFilePath.LastIndexOf(esExtension);
						esFilePath = esFilePath.Remove(lastPos, esExtension.Length);
					}
					
					esFilePath = esFilePath + string.Format("({0})" ,count )+ esExtension;
					if( ++count > maxCount ) 
					{
						break;
					}
				}
			}

			return esFilePath;
		}

		/// <summary>
		/// Set TimeStamp of asset file and Asset object&apos;s self
		/// </summary>
		/// <param name="asset">AsserObject</param>
		private void SetAssetTimeStampAndFileSize( AbstractAsset asset )
		{
			// Both values are read from the file on disk, so this must run after the encoder has
			// written the ES file.
			asset.SetLastWriteTime(asset.FilePath);
			asset.SetFileSize(asset.FilePath);
		}

		/// <summary>
		/// Matches the signature of the form's Close, so the close can be marshalled to the UI
		/// thread with Invoke.
		/// </summary>
		private delegate void ProgressBarClose();

		/// <summary>
		/// The result of processing is reported. Because ProgressBar is closed, 
		/// the closing process of the form needs to call the method by the primary thread.  
		/// For details, please refer to the page (.Net Framework Developer&apos;s Guide) of the Control.Disposing Property.
		/// </summary>
		/// <param name="result"></param>
		public void NoticeResult( AuthAppResult result)
		{
			// The result is stored before the dialog is closed, so the UI thread reads the
			// worker's outcome once ShowDialog returns.
			m_result = result;

			// Busy-waits until the dialog's handle exists, because the worker can finish before
			// ShowDialog has created the form. It returns at once when there is no dialog or the
			// dialog is already being disposed.
			while (m_prgBar != null)
			{
				if (m_prgBar.Disposing || m_prgBar.IsDisposed)
				{
					return;
				}
				if (m_prgBar.Created)
				{
					if (m_prgBar.InvokeRequired)
					{
						m_prgBar.Invoke(new ProgressBarClose(m_prgBar.Close));
					}
					else
					{
						m_prgBar.Close();
					}
					break;
				}
			}
		}

		/// <summary>
		/// Check consistency between Clip and it's Scenario.
		/// </summary>
		/// <param name="muxDBAccess"></param>
		private void ConsistencyCheck(MuxDBAccess muxDBAccess)
		{
			// Runs the checks in this order: virtual assets, then play item consistency, then the
			// spec verifier. Each of the first two throws on its first problem.
			SortedList clipList = muxDBAccess.GetClipList();
					
			// Verify VES file, if VES file contain virtual-asset, processing will be finish.
			IsVirtualAssets(muxDBAccess,clipList);

			CheckClipConsistency(clipList);
			
			BDSpecVerifier verifier = new BDSpecVerifier(m_prjMng, LogWindowType.External);
			verifier.ClipList = clipList;
			// The disc type comes from the layout layer, while the media type comes from the mux
			// settings chosen for this run.
			verifier.DiscType = ((LayoutLayerAsset)m_prjMng.GetLayoutLayer()).DiscType;
			verifier.DiscMediaType = m_muxInfo.SelectedOutputDiscType;
	        AuthAppResult r1 = verifier.VerifyStream();
			AuthAppResult r2 = verifier.VerifyScenario();
			AuthAppResult r3 = null;
			// Layout and metadata are verified only for disc output; for other outputs r3 and r4
			// stay null.
			if( m_muxInfo.OutputType == MUXInfo.MuxOutputType.BDDisc )
			{
				r3 = verifier.VerifyLayout();
			}
			AuthAppResult r4 = null;
			if( m_muxInfo.OutputType == MUXInfo.MuxOutputType.BDDisc )
			{
				r4 = verifier.VerifyMetadata();
			}
			
			// ワーニングが1つでもあったら確認ダイアログを出す。
			ArrayList warningList = verifier.GetVerifyErrorList();
			foreach(BDSpecVerifier.ErrorStatus status in warningList)
			{
				// Any entry whose code converts to a value above -10000 aborts with a message
				// naming the failed verify areas; for example, -20 aborts and -10001 does not. The
				// layout text comes from r3, and r4 is consulted only when r3 is null.
				if(Convert.ToInt32(status.errCode) > -10000)
				{
					string msgFormat = MessageResourceAccessor.GetMessage("Invalid_Something");
					string msgClip = "";
					string msgTitle = "";
					string msgLayout = "";
					if(r1.IsResultSuccess == false)
					{
						msgClip =  MessageResourceAccessor.GetMessage("Invalid_ClipStreamData");
					}
					if(r2.IsResultSuccess == false)
					{
						msgTitle = MessageResourceAccessor.GetMessage("Invalid_ScenarioTitle");
					}
					if(r3 != null)
					{
						if(r3.IsResultSuccess == false)
						{
							msgLayout = MessageResourceAccessor.GetMessage("Invalid_Layout");
						}
					}
					else if( r4 != null )
					{
						if( r4.IsResultSuccess == false )
						{
							msgLayout = MessageResourceAccessor.GetMessage( "Invalid_Layout" );
						}
					}
					string errorMsg = string.Format(msgFormat, msgClip, msgTitle, msgLayout);
					throw new InvalidDataException(errorMsg);
				}
			}

			// The entries left at this point are all at or below -10000. Any one of them brings up
			// a Yes/No box, and No aborts the run.
			if(warningList.Count != 0)
			{
				DialogResult ret = MessageBox.Show(
					"Warning was detected!\n"
					+"Do you continue though were detected warning?","Warning",MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if(DialogResult.No == ret)
				{
					throw new InvalidDataException(MessageResourceAccessor.GetMessage("WarningAbort"));
				}
			}
		}

		/// <summary>
		/// Throws when any used clip refers to a virtual asset, listing the asset names separated
		/// by commas.
		/// </summary>
		private void IsVirtualAssets(MuxDBAccess muxDBAccess, SortedList clipList)
		{
			ArrayList virtualAssets = null;
			
			if(IsVirtualAssetsExist(clipList, out virtualAssets) == true)
			{
				string errorMsg = null;

				if(virtualAssets != null)
				{
					errorMsg = MessageResourceAccessor.GetMessage("VirtualAssetIsUsed_NameList");
					System.Text.StringBuilder names = new System.Text.StringBuilder();

					for(int i = 0; i < virtualAssets.Count; ++i )
					{
						if( i != 0 )
						{
							names.Append( ", " );
						}
						names.Append(((AbstractAsset)virtualAssets[i]).Name);
					}
					errorMsg = string.Format(errorMsg, names.ToString());
				}
				else
				{
					errorMsg = MessageResourceAccessor.GetMessage("VirtualAssetIsUsed");
				}
				
				throw new InvalidDataException(errorMsg);
			}
		}

		/// <summary>
		/// Collects the virtual assets of every clip marked as used, across all clips. It throws
		/// when the clip list is null and returns false when no clip uses a virtual asset.
		/// </summary>
		public bool IsVirtualAssetsExist( SortedList clipList, out ArrayList virtualAssets )
		{
			bool bVirtualAssetExist = false;
			virtualAssets = new ArrayList();

			if(clipList == null)
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("ClipListIsNull"));
			}

			ClipStreamLib lib = new ClipStreamLib(m_prjMng);
			for(int i = 0; i < clipList.Count; ++i)
			{
				ClipInfo info = (ClipInfo)clipList.GetByIndex(i);
				if(info.IsUsed == true)
				{
					lib.SetClipInfo(info);
					if(lib.IsClipUseVirtualAsset() == true)
					{
						virtualAssets.AddRange(lib.GetVirtualAssetList());
						bVirtualAssetExist = true;
					}
				}
			}
			return bVirtualAssetExist;
		}

		/// <summary>
		/// bool CheckVirtualAssets()
		/// </summary>
		/// <param name="clip"></param>
		/// <param name="virtualAssets"></param>
		/// <returns></returns>
		public bool IsVirtualAssetsExist( ClipInfo clip, out ArrayList virtualAssets )
		{
			virtualAssets = null;

			if( clip == null )
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("ClipIsNull"));
			}

			ClipStreamLib lib = new ClipStreamLib(m_prjMng);
			lib.SetClipInfo(clip);
			if(lib.IsClipUseVirtualAsset() == true)
			{
				virtualAssets = lib.GetVirtualAssetList();
				return true;
			}

			return false;
		}

		/// <summary>
		/// Check consistency between Clip and it's Scenario.
		/// </summary>
		/// <param name="clipList"></param>
		public void CheckClipConsistency( SortedList clipList)
		{
			// Checks each used clip's compliance between play items and stops at the first clip
			// that fails, with a generic error that does not name the clip.
			if( clipList == null )
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("ClipListIsNull"));
			}

			ClipStreamLib lib = new ClipStreamLib( m_prjMng );

			for(int i = 0; i < clipList.Count; ++i)
			{
				ClipInfo info = (ClipInfo)clipList.GetByIndex(i);
				if(info.IsUsed == true)
				{
					lib.SetClipInfo( info );
					ClipStreamLib.ClipLibStatusCode code = lib.CheckComplianceBetweenPlayItems();
					if( code != ClipStreamLib.ClipLibStatusCode.Success )
					{
						throw new InvalidDataException(MessageResourceAccessor.GetMessage("ClipConsistencyError"));
					}
				}
			}
		}

		/// <summary>
		/// Create MUX Output XML Files.
		/// </summary>
		/// <param name="muxDBAccess"></param>
		/// <param name="muxFileInfo"></param>
		/// <param name="updateMuxInfo"></param>
		private void CreateXMLFile(MuxDBAccess muxDBAccess, MuxFileInfo muxFileInfo, MuxUpdateObjectInfo updateMuxInfo)
		{
			// Create ProjectDefinition.xml
			XmlList xmlList;
			// Builds the project definition writer. Through its out and ref parameters it also
			// supplies the list of descriptor paths and fills muxFileInfo.
			ProjectDefinitionWriter projectDefWriter=
				muxDBAccess.GetProjectDefinitionInfo(m_muxInfo, updateMuxInfo, m_fileList, out xmlList, ref muxFileInfo);
			if(projectDefWriter == null)
			{
				throw new FileOrFolderCannotCreateException(MessageResourceAccessor.GetMessage("CouldNotCreateProjectDefinition"));
			}

			string esFSDescriptorFile = xmlList.GetFsDescriptorFile();
			// All XML files share the FS descriptor's folder, taken up to and including its last
			// backslash. For example, D:\out\xml\FSDescriptor.xml gives D:\out\xml\.
			string xmlBaseFolder = esFSDescriptorFile.Substring(0, esFSDescriptorFile.LastIndexOf('\\')+1);
			// Old files are removed before writing, so a descriptor that this run does not produce
			// is not left over from an earlier run.
			string projectDefinitionPath = xmlBaseFolder + @"ProjectDefinition.xml";

			// Delete exist xml file before new xml files are written.
			DeleteExistMuxXmlFiles(xmlList, projectDefinitionPath);
			
			// Create IndexTable.xml
			IndexTableWriter indexTable = muxDBAccess.GetIndexTableInfo();
			string esIndexTableFile = xmlList.GetIndexTableFile();
			// Each descriptor is written only when both its path and its writer exist. A write
			// failure throws with the target path as the message.
			if(esIndexTableFile != null && indexTable != null)
			{
				if(!indexTable.WriteIndexTable( esIndexTableFile ))
				{
					throw new FileOrFolderCannotCreateException(esIndexTableFile);
				}
			}
			if(indexTable != null)
			{
				indexTable.Dispose();
			}
			
			// Create MovieObject.xml
			MovieObjectFileWriter moWriter = muxDBAccess.GetMovieObjectInfo();
			string esMovieObjectFile = xmlList.GetMovieObjectFile();
			if(esMovieObjectFile != null && moWriter != null)
			{
				if( !moWriter.WriteMovieObjectFile( esMovieObjectFile ) )
				{
					throw new FileOrFolderCannotCreateException( esMovieObjectFile );
				}
			}
			if( moWriter != null )
			{
				moWriter.Dispose();
			}
			
			// Create MoviePlaylist.xml
			MoviePlaylistWriter mplstWriter = muxDBAccess.GetMoviePlayListInfo();
			string esMoviePlayListFile = xmlList.GetMoviePlayListFile();
			if(esMoviePlayListFile != null && mplstWriter != null)
			{
				if(!mplstWriter.WriteMoviePlaylist( esMoviePlayListFile )) 
				{
					throw new FileOrFolderCannotCreateException( esMoviePlayListFile );
				}
			}
			if( mplstWriter != null )
			{
				mplstWriter.Dispose();
			}
			
			// Create CLIPDescriptor.xml
			ClipDescriptorWriter clpDescWriter = muxDBAccess.GetCLIPDescriptorInfo( m_muxInfo.OutputRootFolder );
			string esClipDescriptorFile = xmlList.GetClipDescriptorFile();
			if(esClipDescriptorFile != null && clpDescWriter != null)
			{
				if ( !clpDescWriter.WriteClipDescriptor( esClipDescriptorFile ) )
				{
					throw new FileOrFolderCannotCreateException( esClipDescriptorFile );
				}
			}
			
			if( clpDescWriter != null )
			{
				clpDescWriter.Dispose();
			}

			// Create FSDescriptor.xml
			FsOutputFilename outputFile = new FsOutputFilename();

			FSDescriptorWriter fsWriter = null;
			// The FS descriptor is built only for disc output. It reports the number of FS image
			// files through muxFileInfo and the physical image name through outputFile.
			if( m_muxInfo.OutputType == MUXInfo.MuxOutputType.BDDisc )
			{
				fsWriter = muxDBAccess.GetFSDescriptorInfo( m_muxInfo.DiskImageFolder, m_muxInfo, out muxFileInfo.NumOfFSImageFile, ref outputFile );

				//Initialize Filename to default
				MuxFileUtil.FillInFSOutputFilesAsDefaultOf( m_muxInfo );

				//Overwrite user setting filename if exist.
				MUXInfo.FSOutputFilesStruct outputFileStruct = m_muxInfo.FSOutputFiles;
				// When a physical image name was produced, the layer-1 image names are set to
				// empty strings. The structure is changed as a local copy and then assigned back
				// to the MUXInfo.
				string physicalFile = outputFile.GetImage();
				if(physicalFile != null && physicalFile != "")
				{
					outputFileStruct.FSImageLayer1File = "";
					outputFileStruct.MDCFSImageLayer1File = "";
				}
				m_muxInfo.FSOutputFiles = outputFileStruct;

				// Save MUX info.
				muxDBAccess.SetMuxInfo(m_muxInfo);
			}

			string esFsDescriptorFile = xmlList.GetFsDescriptorFile();
			if(esFsDescriptorFile != null && fsWriter != null)
			{
				if( !fsWriter.WriteFsDescriptor( esFsDescriptorFile ) )
				{
					throw new FileOrFolderCannotCreateException( esFsDescriptorFile );
				}
			}
			if( fsWriter != null )
			{
				fsWriter.Dispose();
			}

			// Create Project Definition XML File.
			if( !projectDefWriter.WriteProjectDefinition(projectDefinitionPath) )
			{
				throw new FileOrFolderCannotCreateException(projectDefinitionPath);
			}
			projectDefWriter.Dispose();
			m_muxXMLFilePath.ProjectDefinitionFile = projectDefinitionPath;

			// BD-CMF フォルダ作成.
			if( MUXInfo.MuxOutputType.BDDisc == m_muxInfo.OutputType && 
				m_muxInfo.DisableFSProcessing == false &&
				MUXInfo.CMFOutputType.Creator == m_muxInfo.CmfOutputType )
			{
				// BDCMF.CMF is written only for disc output with FS processing enabled and Creator
				// CMF output, the same condition that CreateBDCMFInfo uses.
				CreateBDCMFInfo_NotCreator( muxDBAccess );
			}

			// The schema files are copied next to the XML files on every run.
			CopySchemaFile( xmlBaseFolder );
		}

		/// <summary>
		/// Delete exist Mux Xml files.
		/// </summary>
		/// <param name="xmlList">Xml list for ProjectDefinition writer.</param>
		/// <param name="projectDefFile">ProjectDefinition file path.</param>
		private void DeleteExistMuxXmlFiles(XmlList xmlList, string projectDefFile)
		{
			// Null entries are skipped, and delete errors are ignored, so a missing or locked old
			// file does not stop the run.
			string[] xmlFilesDelete = new string[]{	xmlList.GetClipDescriptorFile(),
													   xmlList.GetIndexTableFile(),
													   xmlList.GetMovieObjectFile(),
													   xmlList.GetMoviePlayListFile(),
													   xmlList.GetFsDescriptorFile(),
													   projectDefFile,
												   };
			foreach (string xmlFile in xmlFilesDelete)
			{
				if (xmlFile != null)
				{
					try
					{
						System.IO.File.Delete(xmlFile);
					}
					catch (Exception)
					{
					}
				}
			}
		}

		private AuthAppResult CreateMUIFile(MuxDBAccess muxDBAccess)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// Stored for _CreateMUIFile, which is started as a thread and cannot take parameters.
			m_muxDBAccess = muxDBAccess;

			// Start progressbar to display processing status.
			m_prgBar = new ProgressBar();
			m_prgBar.SetDialogResult(DialogResult.None);

			// The manager receives the same progress bar, so MUI generation can report into the
			// dialog shown below.
			m_partialMUIManager = new PartialMUIManager( m_projectFilePath, m_prjMng, m_prgBar, ModuleType.mux );

			Thread thread = new Thread(new ThreadStart(_CreateMUIFile));
			thread.Start();

			m_prgBar.ShowDialog(ACU.MainForm);

			if( m_prgBar.IsCancel() )
			{
				m_result.Code = AuthAppResultCode.Cancel;
			}

			m_prgBar.Dispose();
			m_prgBar = null;

			// Update runs after the dialog closes, whether MUI creation finished, failed or was
			// cancelled.
			m_partialMUIManager.Update();

			if( m_result.IsResultSuccess == false )
			{
				// A cancel is returned to the caller. Any other failure throws an empty-message
				// data error, which CreateMuxXMLFiles wraps.
				result.Code = m_result.Code;
				if( result.Code == AuthAppResultCode.Cancel )
				{
					return result;
				}
				else
				{
					throw new InvalidDataException( "" );
				}
			}
			return result;
		}

		private void _CreateMUIFile()
		{
			// Runs on the worker thread, and every exit path calls NoticeResult so the UI thread's
			// ShowDialog returns.
			SortedList clipList = m_muxDBAccess.GetClipList();

			// create dictionary of clip information included
			// from "file list".
			ArrayList pathLists = new ArrayList();
			// Collects the distinct .clpi names from the file list, matching the extension without
			// regard to case. Only these clips get MUI files.
			foreach( LayoutFileEntry layoutEntry in m_fileList )
			{
				if( String.Compare( Path.GetExtension( layoutEntry.FileName ), ".clpi", true ) == 0 &&
					!pathLists.Contains( layoutEntry.FileName ) )
				{
					pathLists.Add( layoutEntry.FileName );
				}
			}

			ArrayList clipListValues = new ArrayList();
			clipListValues.AddRange( clipList.Values );
			// The clips are sorted with ClipInfoListKey before processing, so MUI files are
			// generated in a fixed order.
			clipListValues.Sort( new ClipInfoListKey() );
			foreach( ClipInfo clip in clipListValues )
			{
				//file layoutのclipinfを含む場合下i
				if( pathLists.Contains(clip.ClipFileName) )
				{
					// start mui generator. from video,image,text to audio.
					ArrayList[] clipStreamInfoLists = clip.GetClipStreamInfList();
					ClipStreamInfo mainVideo = GetAssociatedMainVideo( clip );
					ArrayList orderOfEncode = new ArrayList();
					// Only these four stream types are processed, in this order; streams of any
					// other type are not handled here.
					orderOfEncode.Add((int)ClipStreamType.Video);
					orderOfEncode.Add((int)ClipStreamType.PG);
					orderOfEncode.Add((int)ClipStreamType.SecondaryVideo);
					orderOfEncode.Add((int)ClipStreamType.TextST);
					for( int i = 0; i < orderOfEncode.Count; ++i )
					{
						int type = (int)orderOfEncode[i];
						ArrayList streamInfoList = clipStreamInfoLists[type];
						for (int j = 0; j < streamInfoList.Count; ++j)
						{
							ClipStreamInfo streamInfo = (ClipStreamInfo)streamInfoList[j];

							ClipStreamInfo.StreamTimeInf timeInf = streamInfo.TimeInf;

							bool cleanBreak = false;
							ulong offsetFromMainVideo = 0;
							// The clean-break check applies only to PG and secondary video
							// streams, and only when the clip has a main video and a seamless
							// connection.
							if (streamInfo.ClipStreamType == ClipStreamType.PG ||
								streamInfo.ClipStreamType == ClipStreamType.SecondaryVideo)
							{
								if (mainVideo != null && IsSeamlessConnectionClip(clip))
								{
									VideoFrameRate frameRateCode = ((VideoAsset)mainVideo.StreamAsset).FrameRateCode;

									// convert actual STC.
									ulong checkDuration = ExternalAdjustTimeLib.ConvertActualSTC(mainVideo.TimeInf.Duration, frameRateCode);

									// VESのPTSを触っていないMUIを作成するとき、
									// 動画以外のストリームはoffsetを407として、PTSをVideoに合わせて変更していない。
									// そのため、VESを準用せずSeamlessConnectionClipのオフセットにはVideoStreamのデュレーションを
									// 足した値が入っているので、判定にVideoStreamのオフセット値を持ってきて判断する。
									// その際、調整処理で切ったアダプテーションフレームの分240[fps換算]が入っているので
									// その処理を考慮している。
									offsetFromMainVideo = ExternalAdjustTimeLib.GetOffsetFromMainVideo(streamInfo, clipList, m_prjMng);
									// A clean break means this stream's offset plus its duration
									// matches the main video's duration within one tick. For
									// example, check duration 90000, offset 30000 and duration
									// 60001 give a difference of 1, which counts as a clean break.
									// When the sum is smaller, the unsigned subtraction wraps and
									// the cast back to long restores the small negative
									// difference, in an unchecked context.
									if (Math.Abs((long)(offsetFromMainVideo + streamInfo.TimeInf.Duration - checkDuration)) <= 1)
									{
										cleanBreak = true;
									}
								}
							}
							// A MUI file is built only for a stream with an offset, with a
							// duration that differs from its end minus its start, or with a clean
							// break. Other streams are skipped.
							if (timeInf.Offset != 0 || timeInf.Duration != (timeInf.EndTime - timeInf.StartTime) || cleanBreak == true)
							{
								// The first failure is logged, at information level for a cancel
								// and at error level otherwise. NoticeResult then closes the
								// dialog and the worker stops.
								m_result = m_partialMUIManager.CreateMUIFileByMUIGenerator(streamInfo, cleanBreak, mainVideo, offsetFromMainVideo);
								if (m_result.IsResultSuccess == false)
								{
									if (m_result.Code == AuthAppResultCode.Cancel)
									{
										LogCtrl.OutPut(LogWindowType.External, LogType.Info, m_result.Message);
									}
									else
									{
										LogCtrl.OutPut(LogWindowType.External, LogType.Error, m_result.Message);
									}
									NoticeResult(m_result);
									return;
								}
							}
						}
					}
				}
			}
			
			// On completion this passes whatever m_result currently holds, which is the last MUI
			// result or its earlier value when no MUI was built.
			NoticeResult(m_result);
		}

		bool IsSeamlessConnectionClip( ClipInfo clip )
		{
			// Play item references are checked first; sub play item references are looked at only
			// when the clip has none. The result is true when the item after the referenced one is
			// connected seamlessly. For example, a clip at index 0 of a three-item playlist looks
			// at index 1, and a clip in the last item looks at nothing.
			if( clip.AllPlayItemRefs.Count > 0)
			{
				for(int i = 0; i < clip.AllPlayItemRefs.Count; ++i )
				{
					ClipInfo.RefPlayItemInfo playItemRef = (ClipInfo.RefPlayItemInfo)clip.AllPlayItemRefs[i];
					PlayList playList =  (PlayList)m_prjMng.GetPlayList( playItemRef.PlayListID );
					int playItemIdx = playList.GetPlayItemIndex( playItemRef.PlayItemID );
					if( playList.Number_of_PlayItems > 1 && playItemIdx < playList.Number_of_PlayItems -1 )
					{
						//PlayItemIDの次のアイテムはPlayItemIDの呼び出しも含まれている。
						//すなわち、PlayIdx＋１されるアイテムりは、PlayIDで呼び出される次のアイテム
						//となる。
						PlayItem nextPrevItem = playList.GetPlayItemByIdx( playItemIdx+1 );
						//一応整合性チェック。
						//BD_XMLSchema_Verifier参酌。
						if( nextPrevItem.Connection_condition == ConnectionCondition.Seamless )
						{
							return true;
						}
					}
				}
			}
			else if( clip.AllSubPlayItemRefs.Count > 0)
			{
				for(int i = 0; i < clip.AllSubPlayItemRefs.Count; ++i )
				{
					ClipInfo.RefSubPlayItemInfo subPlayItemRef = (ClipInfo.RefSubPlayItemInfo)clip.AllSubPlayItemRefs[i];
					PlayList playList =  (PlayList)m_prjMng.GetPlayList( subPlayItemRef.PlayListID );
					SubPath subPath = playList.GetSubPathByID( subPlayItemRef.SubPathID );
					
					int subPlayItemIdx = subPath.GetSubPlayItemIdxByID( subPlayItemRef.SubPlayItemID );
					if( subPath.Number_of_SubPlayItems > 1 && subPlayItemIdx < subPath.Number_of_SubPlayItems - 1 )
					{
						SubPlayItem nextPrevItem = subPath.GetSubPlayItemByIdx( subPlayItemIdx + 1 );
						if( nextPrevItem.Sp_Connection_Condition == SpConnectionCondition.Seamless )
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Checks the ES, VES and MUI files in that order, and throws FileNotFoundException for the
		/// first missing file, with that file's path.
		/// </summary>
		private void IsFilesExist(string vesFilePath,string esFilePath, string muiFilePath)
		{
			if(!this.CheckESFileExist(esFilePath))
			{
				string message = string.Format(MessageResourceAccessor.GetMessage("ESFileIsNotFound"), esFilePath); 
				throw new FileNotFoundException(message,esFilePath);
			}
			if(!this.CheckESFileExist(vesFilePath))
			{
				string message = string.Format(MessageResourceAccessor.GetMessage("VESFileIsNotFound"), vesFilePath); 
				throw new FileNotFoundException(message,vesFilePath);
			}
			if(!this.CheckESFileExist(muiFilePath))
			{
				string message = string.Format(MessageResourceAccessor.GetMessage("MUIFileIsNotFound"), muiFilePath);
				throw new FileNotFoundException(message,muiFilePath);
			}

			return;
		}

		/// <summary>
		/// Get AudioUnit information from PTS.
		/// </summary>
		/// <param name="audioVes">Audio's VES file.</param>
		/// <param name="pts">PTS</param>
		/// <param name="findType">findType</param>
		/// <param name="effectiveRange">effectiveRange</param>
		/// <returns></returns>
		private int GetAudioUnitInfoPTS(MUI.MUIVESInfo audioVes, long pts, MUI.MUIFrameType findType, long effectiveRange)
		{
			// Picks the audio unit for a PTS. A PTS at or after the last unit's PTS gives the last
			// unit. Otherwise the unit found for the PTS is used, unless the last unit is strictly
			// closer. For example, last unit at 1000 and PTS 1200 gives the last unit; PTS 500
			// with a found unit at 480 keeps the found unit.
			int unitID = -1;
			int lastUnitID = audioVes.FindUnit(audioVes.StartPTS+audioVes.Duration, MUI.MUIFrameType.FR_UNKNOWN, effectiveRange);
			MUI.MUIUnitInfo lastUnitInfo = audioVes.GetUnitInfo(lastUnitID);
			
			if( lastUnitInfo.PTS <= pts )
			{
				unitID = lastUnitID;
			}
			else
			{
				unitID = audioVes.FindUnit(pts, findType, effectiveRange);
				MUI.MUIUnitInfo unitInfo = audioVes.GetUnitInfo(unitID);
				ulong diff1 = (ulong)Math.Abs(unitInfo.PTS - pts);
				ulong diff2 = (ulong)Math.Abs(lastUnitInfo.PTS - pts);
				if( diff2 < diff1 )
				{
					unitID = lastUnitID;
				}
			}
			return unitID;
		}

		/// <summary>
		/// Check is exist file
		/// </summary>
		/// <param name="esFile"></param>
		private bool CheckESFileExist(string esFile)
		{

			// Null or empty paths count as missing. Paths that FileInfo rejects with a
			// SystemException also report false instead of throwing.
			if(esFile == null || esFile.Length == 0)
			{
				return false;
			}

			bool isExists = false;
			try
			{
				FileInfo info = new FileInfo(esFile);
				isExists = info.Exists;
			}
			catch(SystemException)
			{
				//incorrect path or filename char.
			}

			return isExists;
		}

		/// <summary>
		/// Create new ves file path
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		private string CreateNewFilePath(string path)
		{
			// Replaces the extension with a dash, a counter and .ves, and returns the first path
			// that does not exist. For example, C:\a\clip.m2v tries C:\a\clip-0.ves, then
			// C:\a\clip-1.ves, and so on.
			for( ulong i = 0; i < ulong.MaxValue; ++i)
			{
				string newPath = Path.GetDirectoryName(path) + "\\" + Path.GetFileNameWithoutExtension(path) + "-" + i.ToString() + ".ves";
				if ( !File.Exists( newPath ) )
				{
					return newPath;
				}
			}

			return null;
		}

		private void CopySchemaFile( string xmlBaseFolder )
		{
			// If exe file run on QuareTorWord then original folder is QuareTorWord.
			// If exe file run on avid._MediaComposerAdapter then original folder is avid._MediaComposerAdapter.
			string exeRunningDir = Application.ExecutablePath;
			string originalFolder;
			// The schema source folder is the executable's folder, unless the executable's file
			// name contains the checked marker, in which case the current directory is used.
			if (-1 == System.IO.Path.GetFileName(Application.ExecutablePath).IndexOf("AvidMediaComposer"))
			{
				originalFolder = System.IO.Path.GetDirectoryName(exeRunningDir);
			}
			else
			{
				originalFolder = System.IO.Directory.GetCurrentDirectory();
			}

			// Adds a trailing backslash when missing so the schema folder name can be appended
			// directly.
			if (!originalFolder[originalFolder.Length - 1].Equals('\\'))
			{
				originalFolder += '\\';
			}
			originalFolder += @"schema\";

			string clipDescriptorFile = originalFolder + "CLIPDescriptor.xsd";
			string indexTableFile = originalFolder + "IndexTable.xsd";
			string movierObjectFile = originalFolder + "MovieObject.xsd";
			string playlistFile = originalFolder + "MoviePlayList.xsd";
			string fsDescriptorFile = originalFolder + "FSDescriptor.xsd";
			string projectDefFile = originalFolder + "ProjectDefinition.xsd";

			System.IO.FileAttributes flgAttr;
			try
			{
				// Overwrites earlier copies. The read-only flag is then cleared on each copy,
				// because File.Copy refuses to overwrite a read-only destination and a read-only
				// source would carry that flag over to the next run.
				System.IO.File.Copy(clipDescriptorFile, xmlBaseFolder + "CLIPDescriptor.xsd", true);
				System.IO.File.Copy(indexTableFile, xmlBaseFolder + "IndexTable.xsd", true);
				System.IO.File.Copy(movierObjectFile, xmlBaseFolder + "MovieObject.xsd", true);
				System.IO.File.Copy(playlistFile, xmlBaseFolder + "MoviePlayList.xsd", true);
				System.IO.File.Copy(fsDescriptorFile, xmlBaseFolder + "FSDescriptor.xsd", true);
				System.IO.File.Copy(projectDefFile, xmlBaseFolder + "ProjectDefinition.xsd", true);
				flgAttr = System.IO.File.GetAttributes(xmlBaseFolder + "CLIPDescriptor.xsd");
				flgAttr &= ~FileAttributes.ReadOnly;
				System.IO.File.SetAttributes(xmlBaseFolder + "CLIPDescriptor.xsd", flgAttr);
				flgAttr = System.IO.File.GetAttributes(xmlBaseFolder + "IndexTable.xsd");
				flgAttr &= ~FileAttributes.ReadOnly;
				System.IO.File.SetAttributes(xmlBaseFolder + "IndexTable.xsd", flgAttr);
				flgAttr = System.IO.File.GetAttributes(xmlBaseFolder + "MovieObject.xsd");
				flgAttr &= ~FileAttributes.ReadOnly;
				System.IO.File.SetAttributes(xmlBaseFolder + "MovieObject.xsd", flgAttr);
				flgAttr = System.IO.File.GetAttributes(xmlBaseFolder + "MoviePlayList.xsd");
				flgAttr &= ~FileAttributes.ReadOnly;
				System.IO.File.SetAttributes(xmlBaseFolder + "MoviePlayList.xsd", flgAttr);
				flgAttr = System.IO.File.GetAttributes(xmlBaseFolder + "FSDescriptor.xsd");
				flgAttr &= ~FileAttributes.ReadOnly;
				System.IO.File.SetAttributes(xmlBaseFolder + "FSDescriptor.xsd", flgAttr);
				flgAttr = System.IO.File.GetAttributes(xmlBaseFolder + "ProjectDefinition.xsd");
				flgAttr &= ~FileAttributes.ReadOnly;
				System.IO.File.SetAttributes(xmlBaseFolder + "ProjectDefinition.xsd", flgAttr);

				// The BDCMF schema goes to the disk image folder, under the same condition as
				// BDCMF.CMF. Its read-only flag is cleared first so the overwrite can succeed.
				if( MUXInfo.MuxOutputType.BDDisc == m_muxInfo.OutputType && 
					m_muxInfo.DisableFSProcessing == false &&
					MUXInfo.CMFOutputType.Creator == m_muxInfo.CmfOutputType )
				{
					string bdcmfFile = originalFolder + "BDCMFschema.xsd";
					string oldBdcmfFile = m_muxInfo.DiskImageFolder + "BDCMFschema.xsd";

					// Change to Normal.
					if( System.IO.File.Exists( oldBdcmfFile ) )
					{
						flgAttr = System.IO.File.GetAttributes(oldBdcmfFile);
						flgAttr &= ~FileAttributes.ReadOnly;
						System.IO.File.SetAttributes(oldBdcmfFile, flgAttr);
					}
					System.IO.File.Copy(bdcmfFile, oldBdcmfFile, true);
				}
			}
			catch (System.IO.FileNotFoundException)
			{
				throw;
			}
			catch (System.IO.IOException)
			{
				throw;
			}
		}


		private void CreateBDCMFInfo( MuxDBAccess muxDBAccess )
		{
			// Only disc output with FS processing enabled and Creator CMF output gets
			// INFOforBDCMF.dat; in every other case this method does nothing.
			if( MUXInfo.MuxOutputType.BDDisc == m_muxInfo.OutputType && 
				m_muxInfo.DisableFSProcessing == false &&
				MUXInfo.CMFOutputType.Creator == m_muxInfo.CmfOutputType )
			{
				SortedList clipList = muxDBAccess.GetClipList();
				ArrayList bdmvContentsClipList = new ArrayList();
				for( int i = 0; i < clipList.Count; ++i )
				{
					ClipInfo clip = (ClipInfo)clipList.GetByIndex(i);
					// Keeps clips whose five-digit stream file name counts as disc contents; for
					// example, BD ID 7 is looked up as 00007.m2ts.
					if( muxDBAccess.IsBDMVDiscContentsFileByFileName( clip.BDID.ToString("00000") + ".m2ts" ) )
					{
						bdmvContentsClipList.Add( clip );
					}
				}

				PlayingTimeInfo playingTimeInfo = new PlayingTimeInfo(m_prjMng);
				// A failed playing time table stops the run with the table builder's own message.
				AuthAppResult ret = playingTimeInfo.MakePlayingTimeTable(bdmvContentsClipList, false);
				if(ret.IsResultSuccess == false)
				{
					throw new InvalidDataException(ret.Message);
				}

				// Set BDJ ContentsInformation
				playingTimeInfo.SetBDJContentInfo();

				// Create INFOforBDCMF.dat
				string fullPath =  m_muxInfo.DiskImageFolder;
				// The file name is appended to DiskImageFolder without adding a separator.
				fullPath += "INFOforBDCMF.dat";
				INFOforBDCMFWriter writer = new INFOforBDCMFWriter();
				writer.SetContents(playingTimeInfo);
				if(!writer.Write(fullPath))
				{
					string errorMsg = string.Format(MessageResourceAccessor.GetMessage("FileCreateFailed_Message"), "INFOforBDCMF.dat");
					throw new QuareTor.Common.Exceptions.FileOrFolderCannotCreateException(errorMsg);
				}
				writer.Dispose();
			}
		}

		private void CreateBDCMFInfo_NotCreator( MuxDBAccess muxDBAccess )
		{
			// Create BDCMF.CMF
			string fullPath =  m_muxInfo.DiskImageFolder;
			fullPath += "BDCMF.CMF";
			// Update AACS information
			muxDBAccess.GetAACSInfoAsset();
			muxDBAccess.BDCMFLib.CPSUnitInfoAssetList = m_muxDBAccess.GetAACSInfoAsset().CPSUnitInfoAssetList;
			
			QuareTor.Xml.BDCMFMaker.BDCMFWriter bdcmfWriter = new QuareTor.Xml.BDCMFMaker.BDCMFWriter();
			// Create BDCMF Information for writing.
			QuareTor.Xml.BDCMFMaker.CMFInfo currentCmfInfo = new QuareTor.Xml.BDCMFMaker.CMFInfo();
			// Set asset data to BDCMF Infomation.
			currentCmfInfo.SetAssetDataToInf( muxDBAccess.BDCMFAsset, muxDBAccess.BDCMFLib );
			// Write BDCMF as *.CMF file.
			if(!bdcmfWriter.Write(fullPath, currentCmfInfo))
			{
				string errorMsg = string.Format(MessageResourceAccessor.GetMessage("FileCreateFailed_Message"), "BDCMF.CMF");
				throw new QuareTor.Common.Exceptions.FileOrFolderCannotCreateException(errorMsg);
			}
		}

		/// <summary>
		/// Make partial MUX processing information.
		/// </summary>
		/// <param name="updateMuxInfo"></param>
		/// <param name="muxDBAccess"></param>
		private void MakePartialMuxInfo( MuxUpdateObjectInfo updateMuxInfo, MuxDBAccess muxDBAccess )
		{
			// The index, movie object, playlist and clip info steps share the single DB update
			// flag.
			m_muxInfo.RequestIndexProcess = updateMuxInfo.bUpdateDB;
			m_muxInfo.RequestMOProcess = updateMuxInfo.bUpdateDB;
			m_muxInfo.RequestMPLSProcess = updateMuxInfo.bUpdateDB;
			m_muxInfo.RequestCLPIProcess = updateMuxInfo.bUpdateDB;

			m_muxInfo.RequestFSProcess = updateMuxInfo.bUpdateFS;

			// Set update files.
			ArrayList updateFileList = new ArrayList();
			for( int i = 0; i < updateMuxInfo.ClipFileIDList.Count; ++i )
			{
				// Each ID becomes a five-digit stream name; for example, 3 becomes 00003.m2ts.
				// Disc output keeps IDs that count as disc contents, local-storage output keeps
				// those that do not, and other output types keep none.
				int fileNumber = (int)updateMuxInfo.ClipFileIDList[i];
				string fileName = fileNumber.ToString("00000") + ".m2ts";
				bool isBdmvContents = muxDBAccess.IsBDMVDiscContentsFileByFileName( fileName );

				if( (MUXInfo.MuxOutputType.BDDisc == m_muxInfo.OutputType && isBdmvContents != false)
					|| (MUXInfo.MuxOutputType.LocalStorage == m_muxInfo.OutputType && isBdmvContents == false) )
				{
					updateFileList.Add(fileNumber.ToString("00000"));
				}
			}
			// TS processing is requested only when at least one file survived the filter.
			if( 0 < updateFileList.Count )
			{
				m_muxInfo.RequestTSProcess = true;
			}
			else
			{
				m_muxInfo.RequestTSProcess = false;
			}

			if( MUXInfo.MuxOutputType.BDDisc == m_muxInfo.OutputType )
			{
				// Disc output fills the first-target list and local storage fills the _2nd list;
				// other output types set neither.
				m_muxInfo.RequestTSFiles = (string[])updateFileList.ToArray( typeof(string) );
			}
			else if( MUXInfo.MuxOutputType.LocalStorage == m_muxInfo.OutputType )
			{
				m_muxInfo.RequestTSFiles_2nd = (string[])updateFileList.ToArray( typeof(string) );
			}
		}

		/// <summary>
		/// Make full MUX processing information.
		/// </summary>
		/// <param name="muxDBAccess"></param>
		private void MakeFullMuxInfo(MuxDBAccess muxDBAccess)
		{
			SortedList clipList = muxDBAccess.GetClipList();

			// Full processing requests every DB step and TS processing, whatever the filtered file
			// list turns out to be.
			m_muxInfo.RequestIndexProcess = true;
			m_muxInfo.RequestMOProcess = true;
			m_muxInfo.RequestMPLSProcess = true;
			m_muxInfo.RequestCLPIProcess = true;
			m_muxInfo.RequestTSProcess = true;

			// Set update files.
			ArrayList fileList = new ArrayList();

			for( int i = 0; i < clipList.Count; ++i )
			{
				ClipInfo clip = (ClipInfo)clipList.GetByIndex(i);
				string fileName = clip.BDID.ToString("00000") + ".m2ts";
				bool isBdmvContents = muxDBAccess.IsBDMVDiscContentsFileByFileName( fileName );

				if( (MUXInfo.MuxOutputType.BDDisc == m_muxInfo.OutputType && isBdmvContents != false)
					|| (MUXInfo.MuxOutputType.LocalStorage == m_muxInfo.OutputType && isBdmvContents == false) )
				{
					fileList.Add(clip.BDID.ToString("00000"));
				}
			}
			
			if( MUXInfo.MuxOutputType.BDDisc == m_muxInfo.OutputType )
			{
				m_muxInfo.RequestTSFiles = (string[])fileList.ToArray( typeof(string) );
			}
			else if( MUXInfo.MuxOutputType.LocalStorage == m_muxInfo.OutputType )
			{
				m_muxInfo.RequestTSFiles_2nd = (string[])fileList.ToArray( typeof(string) );
			}

			// Disc output with FS processing disabled clears RequestFSProcess, and local-storage
			// output clears RequestFSProcess_2nd. Every other case, including disc output with FS
			// enabled, sets RequestFSProcess.
			if(MUXInfo.MuxOutputType.BDDisc == m_muxInfo.OutputType && m_muxInfo.DisableFSProcessing == true)
			{
				m_muxInfo.RequestFSProcess = false;
			}
			else if( MUXInfo.MuxOutputType.LocalStorage == m_muxInfo.OutputType )
			{
				m_muxInfo.RequestFSProcess_2nd = false;
			}
			else
			{
				m_muxInfo.RequestFSProcess = true;
			}
		}

		/// <summary>
		/// Get asset esType
		/// </summary>
		/// <param name="asset">AbstractAsset</param>
		/// <param name="esType">MUIESType</param>
		private void GetESType(AbstractAsset asset , ref MUI.MUIESType esType)
		{
			// Maps the asset's coding type to the MUI ES type. Coding types not listed here throw
			// InvalidESType.
			switch(asset.CodingType)
			{
				case CodingType.Video_MPEG2:
					esType = MUI.MUIESType.MPEG2;  break;
				case CodingType.Video_VC1:
					esType = MUI.MUIESType.VC1;  break;
				case CodingType.Video_MPEG4AVC:
					esType = MUI.MUIESType.AVC;  break;
				case CodingType.Audio_Wave:
					esType = MUI.MUIESType.LPCM;  break;
				case CodingType.Audio_DolbyLossless:
					esType = MUI.MUIESType.DLL;  break;
				case CodingType.Audio_AC3:
					esType = MUI.MUIESType.AC3;  break;
				case CodingType.Audio_DolbyDigitalPlus_Primary:
					esType = MUI.MUIESType.DDP;  break;
				case CodingType.Audio_DTSHD:
					esType = MUI.MUIESType.DTS_HD;  break;
				default:
					throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidESType"));
			}
		}

		/// <summary>
		/// Get ClipStreamInfo of associated main video.
		/// </summary>
		/// <param name="clip">Clip</param>
		/// <returns>ClipStreamInfo of associated main video</returns>
		private ClipStreamInfo GetAssociatedMainVideo(ClipInfo clip)
		{
			ClipStreamInfo mainVideo = null;

			// Movie and browsable slideshow clips use their own video stream. A clip used only
			// through sub paths borrows the video of the clip that its synchronised play item
			// refers to, and only when the next sub play item connects seamlessly. Any other case
			// returns null.
			if (clip.ApplicationType == ClipInfo.ApplicationTypes.MovieApplication ||
				clip.ApplicationType == ClipInfo.ApplicationTypes.BrowsableSlideshow)
			{
				mainVideo = clip.VideoStream;
			}
			else if (clip.ApplicationType == ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath &&
					 clip.AllSubPlayItemRefs.Count > 0)
			{
				for (int i = 0; i < clip.AllSubPlayItemRefs.Count; ++i)
				{
					PlayList playList = (PlayList)m_prjMng.GetPlayList(((ClipInfo.RefSubPlayItemInfo)clip.AllSubPlayItemRefs[i]).PlayListID);

					if (playList.IsUsedContent)
					{
						SubPath subPath = (SubPath)m_prjMng.GetSubPath(((ClipInfo.RefSubPlayItemInfo)clip.AllSubPlayItemRefs[i]).SubPathID);
						SubPlayItem subPlayItem = (SubPlayItem)m_prjMng.GetSubPlayItem(((ClipInfo.RefSubPlayItemInfo)clip.AllSubPlayItemRefs[i]).SubPlayItemID);

						// Only out-of-mux synchronous picture-in-picture sub paths are considered,
						// and the first match found ends the loop.
						if (playList != null && subPath != null && subPlayItem != null && subPath.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES)
						{
							// Get Main Video.
							PlayItem syncPlayItem = playList.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);
							if (syncPlayItem != null && syncPlayItem.HasClip)
							{
								int subPlayItemIdx = subPath.GetSubPlayItemIdxByID(subPlayItem.ID);
								if (subPlayItemIdx < subPath.Number_of_SubPlayItems - 1)
								{
									SubPlayItem nextSubPlayItem = subPath.GetSubPlayItemByIdx(subPlayItemIdx + 1);
									if( nextSubPlayItem.Sp_Connection_Condition == SpConnectionCondition.Seamless )
									{
										SortedList clipList = m_muxDBAccess.GetClipList();
										// The synchronised clip is looked up in the DB clip list
										// by the play item's ClipInfoID; a missing entry leaves
										// the search going on.
										ClipInfo syncClip = (ClipInfo)clipList[syncPlayItem.ClipInfoID];
										if (syncClip != null)
										{
											mainVideo = syncClip.VideoStream;
											break;
										}
									}
								}
							}
						}
					}
				}
			}
			return mainVideo;
		}

		public void test_update()
		{
			// Calls Update on the manager from the last CreateMUIFile call and turns a failed
			// result into UpdateError.
			AuthAppResult result = m_partialMUIManager.Update();
			if( result.IsResultSuccess == false )
			{
				throw new InvalidDataException( MessageResourceAccessor.GetMessage( "UpdateError" ) );
			}
		}

		private void test_mui( ref ClipStreamInfo streamInfo, bool cleanBreak, ClipStreamInfo mainVideo )
		{
			// Calls the three-argument MUI generator overload and turns a failure into an
			// exception instead of a result code.
			AuthAppResult result = m_partialMUIManager.CreateMUIFileByMUIGenerator( streamInfo, cleanBreak, mainVideo );
			if( result.IsResultSuccess == false )
			{
				throw new InvalidDataException( MessageResourceAccessor.GetMessage( "CreateMUIFileByMUIGeneratorError" ) );
			}
		}

		private void test_videoGrid( ClipStreamInfo streamInfo )
		{

		}

		/// <summary>
		/// One entry per asset to encode, built by ESEncode. The asset reference is shared with the
		/// project manager's objects, so EncodeAssets' changes to its path and virtual flag are
		/// visible to later steps of the run.
		/// </summary>
		public struct ESEncodeInfoStruct
		{
			public long AssetID;
			public AbstractAsset Asset;
			public string ClipFileName;
			public EncodeObjectInf EncodeObjInf;
		}
	}
}
