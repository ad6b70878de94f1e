/*
 * Turns project assets into the objects the multiplexer interface writes out. Per-codec builders
 * copy an MPEG-2, MPEG-4 AVC or VC-1 video asset into a mux stream object; for MPEG-2 the resolved
 * format code also fixes the picture size. Per-clip getters walk m_listClip to produce CPI entries
 * and stream output directory entries. The layout setters store volume, layer, directory and
 * file-list assets in fields that the GetMUXIF_Fs getters check and read, so the setters must run
 * first. GetMUXIF_FsDir builds the clip directory list, passes it to a recursive logical-directory
 * walk that gives each M2TS file its intermediate folder, and then fills the physical interleave
 * groups.
 */
namespace QuareTor.External.MuxControl
{
	using System;

	using QuareTor.Objects;
	using QuareTor.Objects.Asset;
	using QuareTor.Objects.BD;
	using QuareTor.Objects.Layout;

	using QuareTor.Client.ProjectManager;

	using QuareTor.Xml.MuxMaker;

	using QuareTor.Common.Exceptions;
	using QuareTor.Resource;

	using ClipInfo = QuareTor.Objects.BD.ClipInfo;
	using PlayItem = QuareTor.Objects.BD.PlayItem;

	/// <summary>
	/// データベース転送用クラス
	/// </summary>
	public partial class MuxDBLib
	{
		/// <summary>
		/// MPEG2 Video Streamの値設定
		/// </summary>
		/// <param name="videoAsset">Videoアセットクラス</param>
		/// <returns>VideoStreamBase型</returns>
		private VideoStreamBase SetMPEG2StreamCodingInfo(VideoMPEG2 videoAsset)
		{
			Mpeg2VideoStreamCL videoMuxIf = new Mpeg2VideoStreamCL();
			// The resolved format code drives the size table below and is the value SetVideoFormat
			// receives.
			byte videoFormat = (byte)videoAsset.VideoFormat;
			// 0x00の場合はビデオインテグレータで設定した値で判断する
			if (videoFormat == 0x00)
			{
				videoFormat = GetMpeg2VideoFormat(videoAsset);
			}

			// HorizontalSizeとVerticalSizeの値設定
			ushort horizontalSize = (ushort)videoAsset.HorizontalSize;
			ushort verticalSize = (ushort)videoAsset.VerticalSize;
			// The resolved format overrides the asset's own size: 0x01 and 0x03 give 0x02D0 by
			// 0x01E0 (720 by 480), 0x02 gives 720 by 576, 0x05 gives 1280 by 720, and 0x04 or 0x06
			// give height 1080; any other code keeps the asset's width and height unchanged.
			if (videoFormat == 0x01 || videoFormat == 0x03)
			{
				horizontalSize = 0x02D0;
				verticalSize = 0x01E0;
			}
			else if (videoFormat == 0x02)
			{
				horizontalSize = 0x02D0;
				verticalSize = 0x0240;
			}
			else if (videoFormat == 0x05)
			{
				horizontalSize = 0x0500;
				verticalSize = 0x02D0;
			}
			else if (videoFormat == 0x04 || videoFormat == 0x06)
			{
				// For these two codes a width of 0x05A0 (1440) is the only asset width kept;
				// anything else, e.g. 1280, becomes 0x0780 (1920).
				if (horizontalSize != 0x05A0)
					horizontalSize = 0x0780;
				verticalSize = 0x0438;
			}

			// Muxの情報に設定
			videoMuxIf.SetVideoFormat(videoFormat);
			videoMuxIf.SetFrameRate((byte)videoAsset.FrameRateCode);

			// Aspect ratio code 0x01 is sent as 0x03; every other code passes through unchanged,
			// so e.g. 0x02 stays 0x02.
			byte aspectRate = (byte)videoAsset.AspectRatioCode;
			if (aspectRate == 0x01)
				aspectRate = 0x03;

			videoMuxIf.SetAspectRatio(aspectRate);
			videoMuxIf.SetCcFlag(videoAsset.ClosedCaptionInsertFlag);

			// ISRCの値をXML出力用にセットする
			Isrc videoIsrc = AssetISRCToMux(videoAsset.Isrc);
			// The ISRC is converted and set whether or not closed captions are present; only the
			// caption fields depend on the flag.
			videoMuxIf.SetIsrc(videoIsrc);

			// Closed Caption情報の設定
			if (videoAsset.ClosedCaptionInsertFlag == true)
			{
				// 各値の参照は、Language Code辞書より参照。
				// "eng"
				videoMuxIf.SetLanguage(videoAsset.ClosedCaptionInfo.Lauguage);
				// CCタイプは1～5に設定 （5はTIMEDTEXTのみ）
				videoMuxIf.SetCcType(videoAsset.ClosedCaptionInfo.bCCType);
				// Line21filed1
				videoMuxIf.SetLine21Field(videoAsset.ClosedCaptionInfo.bLine21Number);
				// CaptionServiceNumber
				videoMuxIf.SetCaptionServiceNumber(videoAsset.ClosedCaptionInfo.CaptionServiceNumber);
				// easy_readerの設定　：　0か1に設定
				videoMuxIf.SetEasyReader(videoAsset.ClosedCaptionInfo.bEasyReader);
				// WideAspectRatioの設定　：　0か1に設定
				videoMuxIf.SetWideAspectRatio(videoAsset.ClosedCaptionInfo.bWideAspectRatio);
			}

			videoMuxIf.SetHorizontalSizeValue(horizontalSize);
			videoMuxIf.SetVerticalSizeValue(verticalSize);

			// プロファイルおよびレベル関連
			videoMuxIf.SetProfileAndLevelIndicator(videoAsset.ProfileAndLevel);
			// Profile/level and the progressive flag are copied straight from the asset, with no
			// check against the resolved format.
			videoMuxIf.SetProgressiveSequence(videoAsset.ProgressiveSequence);

			// 戻り値
			return videoMuxIf;
		}

		/// <summary>
		/// MPEG4 AVC Video Streamの値設定
		/// </summary>
		/// <param name="videoAsset">Videoアセットクラス</param>
		/// <returns>VideoStreamBase型</returns>
		private VideoStreamBase SetMPEG4AVCStreamCodingInfo(VideoMPEG4AVC videoAsset)
		{
			// Follows the MPEG-2 flow, but the aspect ratio is passed through without the 0x01
			// remap, and the result carries AVC profile, level, frame_mbs_only and GOP fields
			// instead.
			Mpeg4VideoStreamCL videoMuxIf = new Mpeg4VideoStreamCL();
			byte videoFormat = (byte)videoAsset.VideoFormat;
			// 0x00の場合はビデオインテグレータで設定した値で判断する
			if (videoFormat == 0x00)
			{
				videoFormat = GetAVCVideoFormat(videoAsset);
			}

			// HorizontalSizeの値設定
			ushort horizontalSize = (ushort)videoAsset.HorizontalSize;
			if (videoFormat == 0x01 || videoFormat == 0x03)
			{
				horizontalSize = 0x02D0;
			}
			else if (videoFormat == 0x02)
			{
				horizontalSize = 0x2D0;
			}
			else if (videoFormat == 0x05)
			{
				horizontalSize = 0x0500;
			}
			else if (videoFormat == 0x04 || videoFormat == 0x06)
			{
				if (horizontalSize != 0x05A0)
					horizontalSize = 0x0780;
			}

			// Muxの情報に設定
			videoMuxIf.SetVideoFormat(videoFormat);
			videoMuxIf.SetFrameRate((byte)videoAsset.FrameRateCode);
			videoMuxIf.SetAspectRatio((byte)videoAsset.AspectRatioCode);
			videoMuxIf.SetCcFlag(videoAsset.ClosedCaptionInsertFlag);

			// ISRCの値をXML出力用にセットする
			Isrc videoIsrc = AssetISRCToMux(videoAsset.Isrc);
			videoMuxIf.SetIsrc(videoIsrc);

			// Closed Caption情報の設定
			if (videoAsset.ClosedCaptionInsertFlag == true)
			{
				// 各値の参照は、Language Code辞書より参照。
				// "eng"
				videoMuxIf.SetLanguage(videoAsset.ClosedCaptionInfo.Lauguage);
				// CCタイプは1～5に設定 （5はTIMEDTEXTのみ）
				videoMuxIf.SetCcType(videoAsset.ClosedCaptionInfo.bCCType);
				// Line21filed1
				videoMuxIf.SetLine21Field(videoAsset.ClosedCaptionInfo.bLine21Number);
				// CaptionServiceNumber
				videoMuxIf.SetCaptionServiceNumber(videoAsset.ClosedCaptionInfo.CaptionServiceNumber);
				// easy_readerの設定　：　0か1に設定
				videoMuxIf.SetEasyReader(videoAsset.ClosedCaptionInfo.bEasyReader);
				// WideAspectRatioの設定　：　0か1に設定
				videoMuxIf.SetWideAspectRatio(videoAsset.ClosedCaptionInfo.bWideAspectRatio);
			}

			// プロファイルおよびレベル関連
			videoMuxIf.SetProfileIdc((byte)videoAsset.Profile);
			videoMuxIf.SetLevelIdc((byte)videoAsset.Level);
			videoMuxIf.SetFrameMbsOnlyFlag(videoAsset.FrameMbsOnlyFlag);

			// GOP関連
			videoMuxIf.SetLongGOP(videoAsset.LongGOP);

			// AVCビデオディスクリプタの設定
			if (videoAsset.AVCVideoDescriptor.bAVCStillPresent == true)
			{
				// 情報を格納する
				AvcVideoDescriptor avcDesc = new AvcVideoDescriptor();
				// Reached only when bAVCStillPresent is true; otherwise no AVC video descriptor is
				// attached, whatever the other descriptor flags say. Profile and level come from
				// the same asset fields as the stream's own, so both places carry the same values.
				avcDesc.SetProfileIdc((byte)videoAsset.Profile);
				avcDesc.SetLevelIdc((byte)videoAsset.Level);
				avcDesc.SetConstraintSet0Flag(videoAsset.AVCVideoDescriptor.bConstraintSet0Flag);
				avcDesc.SetConstraintSet1Flag(videoAsset.AVCVideoDescriptor.bConstraintSet1Flag);
				avcDesc.SetConstraintSet2Flag(videoAsset.AVCVideoDescriptor.bConstraintSet2Flag);
				avcDesc.SetAvcCompatibleFlags(videoAsset.AVCVideoDescriptor.AVCCompatibleFlags);
				avcDesc.SetAvcStillPresent(videoAsset.AVCVideoDescriptor.bAVCStillPresent);
				avcDesc.SetAvc24HourPictureFlag(videoAsset.AVCVideoDescriptor.bAVC24HourPictureFiag);
				videoMuxIf.SetAvcVideoDescriptor(avcDesc);
			}

			// 戻り値
			return videoMuxIf;
		}

		/// <summary>
		/// VC1 Video Streamの値設定
		/// </summary>
		/// <param name="vc1Video">Videoアセットクラス</param>
		/// <returns>VideoStreamBase型</returns>
		private VideoStreamBase SetVC1StreamCodingInfo(VideoVC1 vc1Video)
		{
			// No size table is applied for VC-1; only format, frame rate, aspect ratio, captions,
			// ISRC and PROFILE, LEVEL and LongEPS are passed on.
			VC1VideoStreamCL videoMuxIf = new VC1VideoStreamCL();
			byte videoFormat = (byte)vc1Video.VideoFormat;
			// 0x00の場合はビデオインテグレータで設定した値で判断する
			if (videoFormat == 0x00)
			{
				videoFormat = GetVC1VideoFormat(vc1Video);
			}

			// Muxの情報に設定
			videoMuxIf.SetVideoFormat(videoFormat);
			videoMuxIf.SetFrameRate((byte)vc1Video.FrameRateCode);
			videoMuxIf.SetAspectRatio((byte)vc1Video.AspectRatioCode);
			videoMuxIf.SetCcFlag(vc1Video.ClosedCaptionInsertFlag);

			// ISRCの値をXML出力用にセットする
			Isrc videoIsrc = AssetISRCToMux(vc1Video.Isrc);
			videoMuxIf.SetIsrc(videoIsrc);

			// Closed Caption情報の設定
			if (vc1Video.ClosedCaptionInsertFlag == true)
			{
				// 各値の参照は、Language Code辞書より参照。
				// "eng"
				videoMuxIf.SetLanguage(vc1Video.ClosedCaptionInfo.Lauguage);
				// CCタイプは1～5に設定 （5はTIMEDTEXTのみ）
				videoMuxIf.SetCcType(vc1Video.ClosedCaptionInfo.bCCType);
				// Line21filed1
				videoMuxIf.SetLine21Field(vc1Video.ClosedCaptionInfo.bLine21Number);
				// CaptionServiceNumber
				videoMuxIf.SetCaptionServiceNumber(vc1Video.ClosedCaptionInfo.CaptionServiceNumber);
				// easy_readerの設定　：　0か1に設定
				videoMuxIf.SetEasyReader(vc1Video.ClosedCaptionInfo.bEasyReader);
				// WideAspectRatioの設定　：　0か1に設定
				videoMuxIf.SetWideAspectRatio(vc1Video.ClosedCaptionInfo.bWideAspectRatio);
			}


			// Profile関連
			videoMuxIf.SetProfile((byte)vc1Video.PROFILE);
			videoMuxIf.SetLevel((byte)vc1Video.LEVEL);
			videoMuxIf.SetLongEPS(vc1Video.LongEPS);

			// 戻り値
			return videoMuxIf;
		}

		/// <summary>
		/// CPIデータの取得
		/// </summary>
		/// <returns>Chip情報に基づく、CPIの情報</returns>
		public System.Collections.ArrayList GetMUXIF_CPI()
		{
			// Produces one MuxDBCpi per clip, in m_listClip index order, each tagged with the
			// clip's BDID and holding a newly constructed Cpi with no fields set here; an empty
			// clip list yields an empty ArrayList.
			System.Collections.ArrayList retCpi = new System.Collections.ArrayList();
			for (int i = 0; i < m_listClip.Count; ++i)
			{
				ClipInfo bdClip = (ClipInfo)m_listClip.GetByIndex(i);
				// A null slot aborts the whole call with InvalidDataException, so no partial list
				// is returned.
				if (bdClip == null)
					throw new InvalidDataException(MessageResourceAccessor.GetMessage("ClipInfoIsNotFound"));
				Cpi muxCpi = new Cpi();
				MuxDBCpi dbCpi = new MuxDBCpi(bdClip.BDID);
				dbCpi.Cpi = muxCpi;
				retCpi.Add(dbCpi);
			}
			return retCpi;
		}

		/// <summary>
		/// 出力ディレクトリ情報の生成
		/// </summary>
		/// <param name="dbBDMVFolder">出力BDMVデータベースフォルダ</param>
		/// <param name="imfFolder">出力BDMV中間データベースフォルダ</param>
		/// <param name="outputRootFolder">出力ROOTディレクトリ</param>
		/// <returns>出力ディレクトリ情報格納クラス</returns>
		public System.Collections.ArrayList GetMUXIF_M2TsDir(
			string dbBDMVFolder,
			string imfFolder,
			string outputRootFolder
			)
		{

			// m_muxInfo supplies the mux server used below to choose between local and network
			// buffer sizes.
			if (m_muxInfo == null)
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("MUXInfoObjectIsNull"));

			System.Collections.ArrayList m2TsDirList = new System.Collections.ArrayList();

			for (int i = 0; i < m_listClip.Count; ++i)
			{
				// Every clip shares the same stream output folder; only the intermediate folder
				// differs per clip.
				string dstIOPath = dbBDMVFolder + MUXIF_OUTPUT_STREAM;
				ClipInfo bdClip = (ClipInfo)m_listClip.GetByIndex(i);
				if (bdClip == null)
					throw new InvalidDataException(MessageResourceAccessor.GetMessage("ClipObjectIsNotFound"));

				// The BDID is zero-padded to five digits and appended with no separator, e.g. BDID
				// 12 gives imfFolder + "00012"; GetMUXIF_FsLogicalDir later matches M2TS title
				// names against this same five-digit form.
				string dstIntermediatePath = imfFolder + bdClip.BDID.ToString("00000");
				Xml.MuxMaker.M2TsDirectoryList directoryList = new Xml.MuxMaker.M2TsDirectoryList();
				directoryList.SetTsIntermediatefileDir(dstIntermediatePath);
				directoryList.SetTsM2TsOutputDir(dstIOPath);

				// Defaults to the local I/O size and switches to the network size when
				// IsFileOnLocalStorage reports the intermediate path as not local to the mux
				// server; only the intermediate path is tested, yet the result sets both buffers.
				uint directorySize = m_systemInfo.MUX.Local_IO_Size;
				if (this.IsFileOnLocalStorage(m_muxInfo.MuxServer, dstIntermediatePath) == false)
				{
					directorySize = m_systemInfo.MUX.Network_IO_Size;
				}

				directoryList.SetTsIntermediatefileRwBufferSize(directorySize);
				directoryList.SetTsM2TSOutputRwBufferSize(directorySize);

				MuxDBM2TsDir dbM2TSDir = new MuxDBM2TsDir(bdClip.BDID);
				dbM2TSDir.M2TsDirectoryList = directoryList;

				m2TsDirList.Add(dbM2TSDir);
			}
			return (m2TsDirList);
		}

		/// <summary>
		/// レイアウトボリュームの設定
		/// </summary>
		/// <param name="objLayoutVolume">レイアウトボリュームアセット</param>
		public void SetLayoutVolume(LayoutVolumeAsset objLayoutVolume)
		{
			if (objLayoutVolume == null)
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("LayoutVolumeObjectIsNull"));

			// GetMUXIF_FsDescriptor and GetMUXIF_FsVolume throw InvalidDataException until this
			// has been called.
			m_layoutVol = objLayoutVolume;
		}

		/// <summary>
		/// レイアウトレイヤの設定
		/// </summary>
		/// <param name="objLayoutLayer">レイアウトレイヤアセット</param>
		public void SetLayoutLayer(LayoutLayerAsset objLayoutLayer)
		{
			if (objLayoutLayer == null)
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("LayoutLayerObjectIsNull"));

			// Of the methods shown, only GetMUXIF_FsDescriptor checks this field.
			m_layoutLayer = objLayoutLayer;
		}

		/// <summary>
		/// レイアウトディレクトリの設定
		/// </summary>
		/// <param name="objLayoutDir">ディレクトリエントリクラス</param>
		public void SetLayoutDir(LayoutDirEntry objLayoutDir)
		{
			if (objLayoutDir == null)
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("LayoutDirObjectIsNull"));

			// Root of the tree walked by GetMUXIF_FsDir; both it and GetMUXIF_FsDescriptor refuse
			// to run while this is null.
			m_layoutLogicalDir = objLayoutDir;
		}

		/// <summary>
		/// レイアウトファイルリストの設定
		/// </summary>
		/// <param name="objLayoutFileList">ファイルエントリリストアセット</param>
		public void SetLayoutFileList(LayoutFileEntryListAsset objLayoutFileList)
		{
			if (objLayoutFileList == null)
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("LayoutFileListObjectIsNull"));

			// GetMUXIF_FsPhysicalDir indexes this list by file ID, so it must be set before that
			// call; the logical walk instead reads its file list from m_prjMgr.
			m_layoutFileList = objLayoutFileList;
		}

		/// <summary>
		/// IF XML(fsDescriptor)の値設定
		/// </summary>
		/// <returns>FsDescriptor</returns>
		public FsDescriptor GetMUXIF_FsDescriptor()
		{
			// All four checks must pass even though only the constant version and schema location
			// are written, so the call also fails early when layout or mux state is incomplete.
			if (m_layoutVol == null)
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("LayoutVolumeObjectIsNull"));

			if (m_layoutLayer == null)
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("LayoutLayerObjectIsNull"));

			if (m_layoutLogicalDir == null)
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("LayoutDirObjectIsNull"));

			if (m_muxInfo == null)
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("MUXInfoObjectIsNull"));

			FsDescriptor fsDescriptor = new FsDescriptor();
			fsDescriptor.SetVersion(MUXIF_XMLVER);
			fsDescriptor.SetSchemaLocation(MUXIF_FSDXSD);

			return (fsDescriptor);
		}

		/// <summary>
		/// IF XML(forBDCMFCreator)の値設定
		/// </summary>
		/// <returns>ForBDCMFCreator</returns>
		public Xml.MuxMaker.ForBDCMFCreator GetMUXIF_FsBDCMFCreator()
		{
			// Only version, software and note from the project info are copied, each as stored.
			if (m_prjInfo == null)
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("ProjectInfoAsesetObjectIsNull"));

			Xml.MuxMaker.ForBDCMFCreator creator = new Xml.MuxMaker.ForBDCMFCreator();
			Xml.MuxMaker.ApplicationInfo appInfo = new Xml.MuxMaker.ApplicationInfo();
			appInfo.SetVersion(m_prjInfo.Version);
			appInfo.SetSoftware(m_prjInfo.Software);
			appInfo.SetNote(m_prjInfo.Note);
			creator.SetApplicationInfo(appInfo);

			return (creator);
		}

		/// <summary>
		/// IF XML(fsDescriptor/volume)の値設定
		/// </summary>
		/// <returns>Volume</returns>
		public Volume GetMUXIF_FsVolume()
		{
			if (m_layoutVol == null)
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("LayoutVolumeObjectIsNull"));

			Volume volume = new Volume();
			string strUse;
			// A null VolumeID is treated as empty so the trim below never sees null.
			if (m_layoutVol.VolumeID == null)
				strUse = "";
			else
				strUse = m_layoutVol.VolumeID;

			// Trimming both ends makes a blank ID such as "   " count as empty, which falls back
			// to FS_EFAULT_VOLUMEID.
			strUse = strUse.TrimStart();
			strUse = strUse.TrimEnd();

			if (strUse.Length == 0)
				strUse = FS_EFAULT_VOLUMEID;

			volume.SetVolumeId(strUse);
			// The resolved volume ID becomes the fallback for the volume set, logical volume and
			// file set IDs.
			string volumeId = strUse;

			// Example: VolumeID " DISC1 " with VolumeSetID "   " resolves both to "DISC1"; a null
			// VolumeSetID gives the same result.
			if (m_layoutVol.VolumeSetID != null)
			{
				strUse = m_layoutVol.VolumeSetID;
				strUse = strUse.TrimStart();
				strUse = strUse.TrimEnd();
				if (strUse.Length == 0)
					strUse = volumeId;
			}
			else
				strUse = volumeId;
			volume.SetVolumeSetId(strUse);
			// Application ID, implementation ID and implementation use are passed as stored, with
			// no trim or fallback.
			volume.SetApplicationId(m_layoutVol.ApplicationID);
			volume.SetImplementationId(m_layoutVol.ImplementationID);
			volume.SetImplementationUse(m_layoutVol.ImplementationUse);
			if (m_layoutVol.LogicalVolumeID != null)
			{
				strUse = m_layoutVol.LogicalVolumeID;
				strUse = strUse.TrimStart();
				strUse = strUse.TrimEnd();
				if (strUse.Length == 0)
					strUse = volumeId;
			}
			else
				strUse = volumeId;
			volume.SetLogicalVolumeId(strUse);
			if (m_layoutVol.FileSetID != null)
			{
				strUse = m_layoutVol.FileSetID;
				strUse = strUse.TrimStart();
				strUse = strUse.TrimEnd();
				if (strUse.Length == 0)
					strUse = volumeId;
			}
			else
				strUse = volumeId;
			volume.SetFileSetId(strUse);

			return (volume);
		}

		/// <summary>
		/// IF XML(fsDescriptor/logicalDir, physicalDir)の値設定
		/// </summary>
		/// <param name="dbFolder">出力データベースフォルダ</param>
		/// <param name="imfFolder">出力中間フォルダ</param>
		/// <param name="outputRootFolder">出力ROOTディレクトリ</param>
		/// <returns>MuxDBFsDir</returns>
		public MuxDBFsDir GetMUXIF_FsDir(
			string dbFolder,
			string imfFolder,
			string outputRootFolder)
		{
			if (m_layoutLogicalDir == null)
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("LayoutDirObjectIsNull"));

			if (m_muxInfo == null)
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("MUXInfoObjectIsNull"));

			// DB出力先フォルダ
			string dstFolder = MuxDBAccess.GetDBBDMVPath(outputRootFolder);

			// 中間出力先フォルダ
			string imfMainFolder = MuxDBAccess.GetTSIntermediatePath(outputRootFolder);

			// ストリームディレクトリ情報データ
			System.Collections.ArrayList m2TsDirs = this.GetMUXIF_M2TsDir(dstFolder, imfMainFolder, outputRootFolder);

			// Output paths are derived from outputRootFolder through MuxDBAccess, and the M2TS
			// directory list is built first because the logical walk copies each clip's
			// intermediate folder out of it.
			MuxDBFsDir dbFsDir = new MuxDBFsDir();
			dbFsDir.logicalDir = new System.Collections.ArrayList();
			// This file list comes from the project manager, not from the m_layoutFileList stored
			// by SetLayoutFileList.
			LayoutFileEntryListAsset fl = m_prjMgr.GetLayoutFileEntryListAsset();

			string dstRootFolder = MuxDBAccess.GetDBRootPath(outputRootFolder);

			// The walk appends Directory objects to dbFsDir.logicalDir through the ref argument;
			// the physical groups are filled afterwards and do not read the logical result.
			this.GetMUXIF_FsLogicalDir(fl,
				m_layoutLogicalDir,
				dstRootFolder,
				m2TsDirs,
				ref dbFsDir.logicalDir);
			this.GetMUXIF_FsPhysicalDir(ref dbFsDir);

			return (dbFsDir);
		}

		/// <summary>
		/// IF XML(fsDescriptor/logicalDir)の値設定
		/// </summary>
		/// <param name="fl">ファイルエントリクラス</param>
		/// <param name="dirEntry">ディレクトリエントリクラス</param>
		/// <param name="dbRootPath">出力Databaseフォルダのパス</param>
		/// <param name="muxM2TsDirs">ストリーム（クリップ）の出力情報</param>
		/// <param name="muxDBFsDir">Directoryエントリ</param>	
		public void GetMUXIF_FsLogicalDir(
			LayoutFileEntryListAsset fl,
			LayoutDirEntry dirEntry,
			string dbRootPath,
			System.Collections.ArrayList muxM2TsDirs,
			ref System.Collections.ArrayList muxDBFsDir)
		{
			QuareTor.Library.BD.LayoutLib layoutLib = new QuareTor.Library.BD.LayoutLib(m_prjMgr);

			VirtualPackageAsset vpAsset = m_prjMgr.GetVirtualPackageAsset();

			Xml.MuxMaker.Directory docDir = new Xml.MuxMaker.Directory();
			// Element 0 of DirList is read, so dirEntry must have at least one child; the
			// recursive call below only descends into entries whose DirList is non-empty.
			LayoutDirEntry currentDir = (LayoutDirEntry)dirEntry.DirList[0];
			// The Directory is added before any child directory is visited, so a parent always
			// precedes the directories beneath it in the output list.
			docDir.SetFileId((uint)dirEntry.DirID);
			muxDBFsDir.Add(docDir);

			for (int i = 0; i < dirEntry.DirList.Count; i++)
			{
				// Each child's DirID is also the index into the file entry list, so a directory
				// entry and its file entry share one ID.
				LayoutFileEntry aFileEntry = fl[((LayoutDirEntry)dirEntry.DirList[i]).DirID];

				Xml.MuxMaker.FileEntry docFileEntry = new Xml.MuxMaker.FileEntry();
				docFileEntry.SetFileId((uint)aFileEntry.FileID);
				docFileEntry.SetFileName(aFileEntry.FileName);
				docFileEntry.SetIsDir(aFileEntry.IsDir);

				// DirectoryではなければSourcePathを設定(Directoryの場合は、不要)
				if (aFileEntry.IsDir == false)
				{
					string srcPath;
					if (aFileEntry.IsUser == false)
					{
						// dbRootPathと　ｽﾄﾘｰﾑ（View）Entryから通知されるルートパスを組み合わせてパスを作る

						string rootPath;
						string path;
						rootPath = dbRootPath;

						// Non-user files are sourced from the database root plus the disc path
						// that LayoutLib builds under the virtual package directory.
						path = layoutLib.GetDiscFullPathName(aFileEntry.FileID, vpAsset.VirtualPackageDir, fl);

						// Only the first "/BACKUP" found after position 0 is cut, all seven
						// characters, e.g. "BDMV/BACKUP/index.bdmv" becomes "BDMV/index.bdmv"; a
						// path starting with it is left as is.
						int iOffset = path.IndexOf("/BACKUP");	// "/BACKUP"の文字列は剥がす
						if (iOffset > 0)
							path = path.Remove(iOffset, 7);

						// For external discs the leading four characters "AACS" are replaced by
						// NO_CP_AACS_FOLDER_NAME, e.g. "AACS/x" becomes NO_CP_AACS_FOLDER_NAME +
						// "/x"; the AACS directory entry is renamed the same way below, so folder
						// and files agree.
						if (this.OutputDiscType == MUXInfo.MuxDiscType.External && path.StartsWith("AACS"))		// かつ"AACS"から始まるパス
						{
							path = path.Remove(0, 4);
							path = NO_CP_AACS_FOLDER_NAME + path;
						}

						// Root and disc path are joined as they are, with no separator added.
						srcPath = rootPath + path;
					}
					else
					{
						// USER上に置くデータの場合
						srcPath = aFileEntry.SourcePath;

						// User files keep their own SourcePath unless their disc path starts with
						// AACS, the font index, META or JAR; those are read from dbRootPath
						// instead, with a backslash ensured between root and disc path.
						string pathType = layoutLib.GetDiscFullPathName(aFileEntry.FileID, vpAsset.VirtualPackageDir, fl);
						if (pathType.StartsWith("AACS") || pathType.StartsWith("BDMV/AUXDATA/dvb.fontindex") || pathType.StartsWith("BDMV/META/") || pathType.StartsWith("BDMV/JAR/"))
						{
							// USER上にあるプロジェクトデータのパスをストレージ上のパスへ変更
							srcPath = dbRootPath;
							// Reads the last character, so dbRootPath must be non-empty here.
							if (srcPath[srcPath.Length - 1].Equals('\\') == false)
								srcPath += "\\";

							if (this.OutputDiscType == MUXInfo.MuxDiscType.External && pathType.StartsWith("AACS"))		// かつ"AACS"から始まるパス
							{
								pathType = pathType.Remove(0, 4);
								pathType = NO_CP_AACS_FOLDER_NAME + pathType;
							}
							srcPath += pathType;
						}
					}

					// ContentHash000.tbl and ContentHash001.tbl of type AACS are dropped: continue
					// skips SetFileEntry, so they never appear in the directory;
					// GetMUXIF_FsPhysicalDir drops the same two names.
					if (aFileEntry.FileType == BDROM_FILETYPE.AACS && (srcPath.EndsWith("ContentHash000.tbl") || srcPath.EndsWith("ContentHash001.tbl")))
					{
						continue;
					}

					docFileEntry.SetSourcePath(srcPath);

					// M2TSファイルなら中間ディレクトリ情報を格納する
					if (aFileEntry.FileType == BDROM_FILETYPE.M2TS)
					{
						// The folder comes from the clip whose five-digit BDID equals the file's
						// TitleName, e.g. "00012"; if several match the last wins, and if none
						// match an empty string is set.
						string path = "";
						foreach (MuxDBM2TsDir m2Tsdir in muxM2TsDirs)
						{
							string strClipID = m2Tsdir.clip_id.ToString("00000");
							if (aFileEntry.TitleName.Equals(strClipID) == true)
							{
								path = m2Tsdir.M2TsDirectoryList.GetTsIntermediatefileDir();
							}
						}
						docFileEntry.SetTsIntermediatefileDir(path);
					}
				}
				else
				{
					// AACSのディレクトリを検出したら、noCPAACSフォルダに書き換える。
					if (this.OutputDiscType == MUXInfo.MuxDiscType.External && aFileEntry.FileName.Equals("AACS"))
					{
						docFileEntry.SetFileName(NO_CP_AACS_FOLDER_NAME);
					}
				}

				docDir.SetFileEntry(docFileEntry);
			}

			// 再帰をする条件文
			for (int i = 0; i < dirEntry.DirList.Count; i++)
			{
				// Subdirectories are visited in DirList order only after every entry of this
				// directory has been set, giving a pre-order list: a directory, then each child
				// subtree in turn.
				LayoutDirEntry recursiveDir = (LayoutDirEntry)dirEntry.DirList[i];
				if (recursiveDir.DirList.Count != 0)
				{
					this.GetMUXIF_FsLogicalDir(
						fl,
						recursiveDir,
						dbRootPath,
						muxM2TsDirs,
						ref muxDBFsDir);
				}
			}
		}

		/// <summary>
		/// IF XML(fsDescriptor/physicalDir)の値設定
		/// </summary>
		/// <param name="muxDBFsDir">Directoryエントリ</param>	
		public void GetMUXIF_FsPhysicalDir(
			ref MuxDBFsDir muxDBFsDir)
		{
			// physicalDir is replaced by a new list first, so a missing interleave grouping asset
			// leaves it empty rather than null.
			muxDBFsDir.physicalDir = new System.Collections.ArrayList();

			InterleaveGroupingAsset layoutAsset = m_prjMgr.GetInterleaveGroupingAsset();

			// インタリーブマルチ対応
			if (layoutAsset == null)
				return;

			System.Collections.ArrayList interleaveGroupList = layoutAsset.InterleaveGroupList;
			// Seamless-angle clips are gathered once and reused for every interleave group.
			System.Collections.ArrayList seamlessMultiAngleClips = this.GetSeamlessMultiAngleClipList();

			for (int i = 0; i < interleaveGroupList.Count; ++i)
			{
				MuxDBPhysicalDir dbPhysicalDir = null;
				LayoutGroupEntry groupEntry = (LayoutGroupEntry)interleaveGroupList[i];
				System.Collections.ArrayList muxFileIDList = groupEntry.FileIDList;

				// Sequence groups yield MuxDBPhysicalDir(true) holding one SequenceUnit and
				// interleave groups yield MuxDBPhysicalDir(false) holding one InterleavedUnit; for
				// any other group type dbPhysicalDir stays null and null is added to the list.
				if (groupEntry.GroupType == InterGroupType.Sequence)
				{
					dbPhysicalDir = new MuxDBPhysicalDir(true);
					dbPhysicalDir.list = new System.Collections.ArrayList();

					Xml.MuxMaker.SequenceUnit docSeq = new Xml.MuxMaker.SequenceUnit();
					dbPhysicalDir.list.Add(docSeq);
					for (int j = 0; j < muxFileIDList.Count; j++)
					{
						int fileID = (int)muxFileIDList[j];
						// File IDs index m_layoutFileList, so SetLayoutFileList must have been
						// called before this.
						LayoutFileEntry fileEntry = m_layoutFileList[fileID];
						if (fileEntry.FileType == BDROM_FILETYPE.AACS && (fileEntry.FileName == "ContentHash000.tbl" || fileEntry.FileName == "ContentHash001.tbl"))
						{
							continue;
						}

						Xml.MuxMaker.SequenceFileId docID = new Xml.MuxMaker.SequenceFileId();

						docID.SetFileId((uint)fileID);
						docSeq.SetSequenceFileId(docID);
					}
				}//UnitGroup
				else if (groupEntry.GroupType == InterGroupType.Interleave)
				{
					dbPhysicalDir = new MuxDBPhysicalDir(false);
					dbPhysicalDir.list = new System.Collections.ArrayList();

					Xml.MuxMaker.InterleavedUnit docIndirection = new Xml.MuxMaker.InterleavedUnit();

					// The group's M2TS files are mapped to clip numbers; if any belongs to a clip
					// used by a seamless-angle-change play item the unit is flagged, and the
					// search stops at the first hit.
					System.Collections.ArrayList fileIdList = this.GetClipBDIDList(muxFileIDList);
					foreach (ClipInfo clip in seamlessMultiAngleClips)
					{
						if (fileIdList.Contains(clip.BDID))
						{
							docIndirection.SetSeamlessAngleChange(true);
							break;
						}
					}
					for (int j = 0; j < muxFileIDList.Count; j++)
					{
						int fileID = (int)muxFileIDList[j];
						LayoutFileEntry fileEntry = m_layoutFileList[fileID];
						if (fileEntry.FileType == BDROM_FILETYPE.AACS && (fileEntry.FileName == "ContentHash000.tbl" || fileEntry.FileName == "ContentHash001.tbl"))
						{
							continue;
						}

						Xml.MuxMaker.InterleavedFileId docID = new Xml.MuxMaker.InterleavedFileId();

						docID.SetFileId((uint)fileID);
						docIndirection.SetInterleavedFileId(docID);
					}
					// Unlike the sequence case, this unit is added to the list only after its file
					// IDs are set.
					dbPhysicalDir.list.Add(docIndirection);
				}//Indirection

				muxDBFsDir.physicalDir.Add(dbPhysicalDir);
			}
		}

		/// <summary>
		/// Collects, for every play item of every playlist whose seamless angle change flag is set,
		/// the clip it references; a clip used by several such play items appears once per use.
		/// </summary>
		private System.Collections.ArrayList GetSeamlessMultiAngleClipList()
		{
			System.Collections.ArrayList ret = new System.Collections.ArrayList();

			for (int i = 0; i < m_listPlayList.Count; ++i)
			{
				PlayList playList = (PlayList)m_listPlayList.GetByIndex(i);
				for (int j = 0; j < playList.Number_of_PlayItems; ++j)
				{
					PlayItem playItem = playList.GetPlayItemByIdx(j);
					if (playItem.Is_seamless_angle_change == true)
					{
						// The clip is looked up by ClipInfoID as a key, not by position as in the
						// GetByIndex loops above.
						ClipInfo clip = (ClipInfo)m_listClip[playItem.ClipInfoID];
						ret.Add(clip);
					}//if
				}//for 
			}//for

			return (ret);
		}

		/// <summary>
		/// Maps file IDs to clip numbers: only M2TS entries count, and their TitleName is parsed as
		/// an integer, e.g. "00012" gives 12; a non-numeric title makes Convert.ToInt32 throw
		/// FormatException, and non-M2TS IDs are skipped, so the result can be shorter than the
		/// input.
		/// </summary>
		private System.Collections.ArrayList GetClipBDIDList(System.Collections.ArrayList fileIDList)
		{
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			LayoutFileEntryListAsset fileEntryList = m_prjMgr.GetLayoutFileEntryListAsset();

			for (int i = 0; i < fileIDList.Count; ++i)
			{
				LayoutFileEntry fileEntry = fileEntryList[(int)fileIDList[i]];
				if (fileEntry.FileType == BDROM_FILETYPE.M2TS)
				{
					list.Add(Convert.ToInt32(fileEntry.TitleName));
				}
			}

			return (list);
		}
		
	}
}
