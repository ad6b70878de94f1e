/*
 * Converts the project data held in MuxDBLib fields (layout layers, layout file list, clips, mux,
 * AACS and CP/CMF info) into the mux interface objects: seamless connection units, layer break,
 * layer size, output file paths and copy-protection info. It also provides helpers for PTS
 * conversion, UO mask mapping, LPCM payload size, ISRC conversion and file checks. Each
 * GetMUXIF_Fs* method reads these shared fields and throws InvalidDataException when a field it
 * checks is null, so callers must fill them first. Lookups of layout entries by BDID go through
 * GetFileEntryByBDID, which loads m_layoutFileList from the project manager on first use and keeps
 * it in the field.
 */
namespace QuareTor.External.MuxControl
{
	using System;
	using System.IO;
	using System.Collections;
	using System.Windows.Forms;
	using QuareTor.Client.ProjectManager;
	using QuareTor.Common;
	using QuareTor.Objects.Asset;
	using QuareTor.Objects.Layout;
	using QuareTor.Library.CPS;
	using QuareTor.Objects.CPS;
	using QuareTor.Objects.BD;
	using QuareTor.Objects;
	using QuareTor.Xml;
	using QuareTor.Xml.MuxMaker;
	using QuareTor.Xml.BDCMFMaker;
	using QuareTor.Library;
	using QuareTor.Library.BD;
	using QuareTor.Resource;
	using InvalidDataException = QuareTor.Common.Exceptions.InvalidDataException;
	using ClipInfo = QuareTor.Objects.BD.ClipInfo;

	/// <summary>
	/// MuxDBLib の概要の説明です。
	/// </summary>
	public partial class MuxDBLib{

		#region Method


		/// <summary>
		/// Builds one Previous per seamless unit whose previous clip's stream file is in the layout
		/// list, and returns null when the unit list is empty. Stream names are the BDID padded to
		/// five digits plus ".m2ts", so BDID 12 is looked up as "00012.m2ts". Only the first
		/// matching layout entry is used. Units whose previous clip has no entry are skipped.
		/// SetCurrentFileId is called once for each current clip that has an entry.
		/// </summary>
		public SeamlessConnectionUnit GetMUXIF_FsSeamless(){
			// A null list is an error, while an empty list only yields a null result.
			if(m_seamlessUnitList == null){
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("SeamlessUnitObjectIsNull"));
			}

			SeamlessConnectionUnit seamless = null;

			if(m_seamlessUnitList.Count > 0){
				seamless = new SeamlessConnectionUnit();

				foreach(MuxDBFsPrevious seamlessUnit in m_seamlessUnitList){
					Previous unitPrevious = new Previous();
					ArrayList arrayPreClip = m_layoutFileList.GetBDFileEntryByName(seamlessUnit.prevClip.BDID.ToString("00000") + ".m2ts");
					if(arrayPreClip.Count > 0){
						unitPrevious.SetFileId((uint)((LayoutFileEntry)arrayPreClip[0]).FileID);

						foreach(ClipInfo currClip in seamlessUnit.currentClipList){
							ArrayList arrayCurClip = m_layoutFileList.GetBDFileEntryByName(currClip.BDID.ToString("00000") + ".m2ts");
							if(arrayCurClip.Count > 0){
								unitPrevious.SetCurrentFileId((uint)((LayoutFileEntry)arrayCurClip[0]).FileID);
							}
						}

						seamless.SetPrevious(unitPrevious);
					}
				}

			}

			return seamless;
		}

		/// <summary>
		/// Returns a layer object whose LayerBreak stays unset unless a break file ID is above zero
		/// or the break is PTS based.
		/// </summary>
		public MuxDBFsLayer GetMUXIF_FsLayer(){
			if(m_layoutLayer == null){
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("LayoutLayerObjectIsNull"));
			}

			MuxDBFsLayer muxDBFsLayer = new MuxDBFsLayer();

			if((m_layoutLayer.LayerBreakPTSFileID > 0) || (m_layoutLayer.IsLayerBreakByPTS)){
				LayerBreak layerBreak = new LayerBreak();
				// A PTS break carries file, PTS, STC ID and tolerance. Otherwise only the file the
				// break must come before is set, reusing the same file ID field.
				if(m_layoutLayer.IsLayerBreakByPTS){
					layerBreak.SetFileId(m_layoutLayer.LayerBreakPTSFileID);
					layerBreak.SetLayerBreakPts(m_layoutLayer.LayerBreakPTS);
					// The STC ID is narrowed to ushort, so values above 65535 wrap.
					layerBreak.SetStcId((ushort)m_layoutLayer.LayerBreakPTSSTCID);
					layerBreak.SetPermissionScope(m_layoutLayer.LayerBreakPTSTolerance);
				}else{
					layerBreak.SetBreakBeforeFileId(m_layoutLayer.LayerBreakPTSFileID);
				}

				muxDBFsLayer.LayerBreak = layerBreak;
			}

			return muxDBFsLayer;
		}

		/// <summary>
		/// Converts the layer's maximum byte size into a count of size units. A size of zero leaves
		/// LayerInfo untouched.
		/// </summary>
		public LayerInfo GetMUXIF_FsLayerInfo(){
			if(m_layoutLayer == null){
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("LayoutLayerObjectIsNull"));
			}

			LayerInfo layerInfo = new LayerInfo();

			if(m_layoutLayer.LayerMaxSize > 0){
				ulong unitSize = 65536;
				ulong fileSize = m_layoutLayer.LayerMaxSize;
				// For an unknown disc type the unit drops to 32768 bytes, and a two-layer layout
				// ignores LayerMaxSize in favour of 4250000000. That gives 4250000000 / 32768 =
				// 129699, with the remainder discarded by integer division.
				if(m_layoutLayer.DiscType == LayoutDiscType.unknown){
					unitSize = 32768; // 1 block = 32KBytes
					if(m_layoutLayer.NumberOfLayer == 2){
						fileSize = 4250000000;
					}
				}

				// The quotient is cast to uint, so a quotient above uint.MaxValue would be
				// truncated.
				layerInfo.SetLayerMaxSize((uint)(fileSize / unitSize));
			}

			return layerInfo;
		}

		/// <summary>
		/// Builds absolute paths in diskImageFolder for every file system output. A null folder
		/// throws NullReferenceException at TrimEnd.
		/// </summary>
		public FsOutputFilename GetMUXIF_FsOutputFile(string diskImageFolder){
			if(m_layoutLayer == null){
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("LayoutLayerObjectIsNull"));
			}
			if(m_muxInfo == null){
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("MUXInfoObjectIsNull"));
			}

			FsOutputFilename fsOutputFilename = new FsOutputFilename();

			string layer0ImageFullPath = "";
			string layer1ImageFullPath = "";
			string picInfoMuxFullPath = "";
			string fileAddrMapFullPath = "";

			string mdcImageLayer0FullPath = "";
			string mdcImageLayer1FullPath = "";

			string ucdFullPath = "";
			string ucd0FullPath = "";
			string ucd1FullPath = "";

			string cptblFullPath = "";
			string cptbl0FullPath = "";
			string cptbl1FullPath = "";

			string bdcmfFullPath = "";
			string faiFullPath = "";

			// Default names come from a fresh MUXInfo filled by MuxFileUtil, not from m_muxInfo,
			// which only decides the CMF type below.
			MUXInfo fsOutputFilePath = new MUXInfo();
			MuxFileUtil.FillInFSOutputFilesAsDefaultOf(fsOutputFilePath);

			// Trailing backslashes on the folder and leading ones on each name are trimmed, so
			// exactly one separator joins them: "D:\img\" and "\a.img" give "D:\img\a.img".
			string cleanFolderPath = diskImageFolder.TrimEnd('\\');

			picInfoMuxFullPath = cleanFolderPath + "\\" + fsOutputFilePath.FSOutputFiles.PicInfoMuxFile.TrimStart('\\');
			fileAddrMapFullPath = cleanFolderPath + "\\" + fsOutputFilePath.FSOutputFiles.FileAddrMapFile.TrimStart('\\');

			// Separate layer 0 and layer 1 images, including MDC images, are named only when
			// per-layer images are requested and there is more than one layer. Otherwise a single
			// image uses the layer 0 names.
			if(m_bCreateImageOfEachLayer && (m_layoutLayer.NumberOfLayer > 1)){
				layer0ImageFullPath = cleanFolderPath + "\\" + fsOutputFilePath.FSOutputFiles.FSImageLayer0File.TrimStart('\\');
				layer1ImageFullPath = cleanFolderPath + "\\" + fsOutputFilePath.FSOutputFiles.FSImageLayer1File.TrimStart('\\');
				mdcImageLayer0FullPath = cleanFolderPath + "\\" + fsOutputFilePath.FSOutputFiles.MDCFSImageLayer0File.TrimStart('\\');
				mdcImageLayer1FullPath = cleanFolderPath + "\\" + fsOutputFilePath.FSOutputFiles.MDCFSImageLayer1File.TrimStart('\\');
				fsOutputFilename.SetImage0(layer0ImageFullPath);
				fsOutputFilename.SetMdcImage0(mdcImageLayer0FullPath);
				fsOutputFilename.SetImage1(layer1ImageFullPath);
				fsOutputFilename.SetMdcImage1(mdcImageLayer1FullPath);
			}else{
				layer0ImageFullPath = cleanFolderPath + "\\" + fsOutputFilePath.FSOutputFiles.FSImageLayer0File.TrimStart('\\');
				mdcImageLayer0FullPath = cleanFolderPath + "\\" + fsOutputFilePath.FSOutputFiles.MDCFSImageLayer0File.TrimStart('\\');
				fsOutputFilename.SetImage(layer0ImageFullPath);
				fsOutputFilename.SetMdcImage(mdcImageLayer0FullPath);
			}

			// ucd files are split per layer only for multi-layer non-BDCMF output. BDCMF output
			// always gets a single ucd0.dat, even with two layers.
			if((m_layoutLayer.NumberOfLayer > 1) && (m_muxInfo.CmfOutputType != MUXInfo.CMFOutputType.BDCMF)){
				ucd0FullPath = cleanFolderPath + "\\" + "ucd0.dat";
				ucd1FullPath = cleanFolderPath + "\\" + "ucd1.dat";
				fsOutputFilename.SetUcd0(ucd0FullPath);
				fsOutputFilename.SetUcd1(ucd1FullPath);
			}else{
				ucdFullPath = cleanFolderPath + "\\" + "ucd0.dat";
				fsOutputFilename.SetUcd(ucdFullPath);
			}

			// BDCMF output names BDCMF.CMF and FAI.DAT and no cptbl files. The other type names
			// cptbl files, one per layer when there are several layers.
			if(m_muxInfo.CmfOutputType == MUXInfo.CMFOutputType.BDCMF){
				fsOutputFilename.SetCMFType(CMFType.BDCMF);
				bdcmfFullPath = cleanFolderPath + "\\" + "BDCMF.CMF";
				faiFullPath = cleanFolderPath + "\\" + "FAI.DAT";
				fsOutputFilename.SetBDCMF(bdcmfFullPath);
				fsOutputFilename.SetFAI(faiFullPath);
			}else{
				fsOutputFilename.SetCMFType(CMFType.SonyCMF);
				if(m_layoutLayer.NumberOfLayer > 1){
					cptbl0FullPath = cleanFolderPath + "\\" + "cptbl0.dat";
					cptbl1FullPath = cleanFolderPath + "\\" + "cptbl1.dat";
					fsOutputFilename.SetCptbl0(cptbl0FullPath);
					fsOutputFilename.SetCptbl1(cptbl1FullPath);
				}else{
					cptblFullPath = cleanFolderPath + "\\" + "cptbl0.dat";
					fsOutputFilename.SetCptbl(cptblFullPath);
				}
			}

			// The picture info and address map paths are set in every case.
			fsOutputFilename.SetPicInfoMux(picInfoMuxFullPath);
			fsOutputFilename.SetFileAddrMap(fileAddrMapFullPath);

			return fsOutputFilename;
		}

		/// <summary>
		/// Collects copy-protection settings and one CpsFile per on-disc stream file of each clip
		/// that has a CPS unit. Five fields must be non-null, and m_prjMgr is used without a check.
		/// </summary>
		public CpInfo GetMUXIF_FsCPInfo(){
			if(m_listClip == null){
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("ClipInfoObjectIsNull"));
			}
			if(m_muxInfo == null){
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("MUXInfoObjectIsNull"));
			}
			if(m_aacsInfo == null){
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("AACSInfoObjectIsNull"));
			}
			if(m_cpCmfInfo == null){
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("CPCMFInfoObjectIsNull"));
			}
			if(m_layoutFileList == null){
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("LayoutFileInfoObjectIsNull"));
			}

			CpInfo cpInfo = new CpInfo();

			// Converts output type
			if(m_muxInfo.CmfOutputType == MUXInfo.CMFOutputType.BDCMF){
				// Version, BCA flag and CP mode are set only for the non-BDCMF type. Unique ID and
				// region code are set for both types.
				cpInfo.SetCMFType(CMFType.BDCMF);
			}else{
				cpInfo.SetCMFType(CMFType.SonyCMF);
				// version
				cpInfo.SetVersion(m_cpCmfInfo.CptblVer);
				// SKB_flag
				cpInfo.SetBcaFlag((byte)m_cpCmfInfo.BCA_Flag);
				// CP_mode
				cpInfo.SetCpMode((byte)m_cpCmfInfo.CpMode);
			}

			// unique ID
			cpInfo.SetUniqueId(m_cpCmfInfo.UniqueID);
			// region code
			cpInfo.SetRegionCode((byte)m_cpCmfInfo.RegionCode);

			// SKB page information
			SK_Info skInfo = (SK_Info)m_prjMgr.GetSkInfo();

			// The virtual package asset is fetched once and passed to every stream lookup, rather
			// than fetched per call as the single-argument overloads do.
			VirtualPackageAsset vpAsset = m_prjMgr.GetVirtualPackageAsset();
			for(int i=0; i<m_listClip.Count; i++){
				CpsFile cpsFile = new CpsFile();
				ClipInfo clip = (ClipInfo)m_listClip.GetByIndex(i);
				LayoutFileEntry layoutEntry = GetStreamFileEntryByBDID(clip.BDID, vpAsset);
				// Entries that are not on the disc add nothing to the list.
				if(layoutEntry.IsDisc){
					CPSUnitInfoAsset cpsUnitInfo = m_aacsInfo.GetCPSUnitInfoAssetFromClipBDID(clip.BDID);
					// Clips without a CPS unit are skipped without error.
					if(cpsUnitInfo == null){
						continue;
					}

					cpsFile.SetFileId((uint)layoutEntry.FileID);
					cpsFile.SetCpsUnitNo((ushort)cpsUnitInfo.CpsUnitNo);

					// SKB, segment and variation numbers are looked up by clip ID, not BDID, and
					// only when the SKB flag is in use. Each value is narrowed to byte.
					if(m_aacsInfo.IsUseSKBFlag()){
						// SKB setting
						int skbNumber = 0;
						int segNumber = 0;
						int varNumber = 0;
						skInfo.GetSkbNumberByClipID(clip.ID, out skbNumber, out segNumber, out varNumber);
						cpsFile.SetSkbNo((byte)skbNumber);
						cpsFile.SetSegmentNo((byte)segNumber);
						cpsFile.SetVariationNo((byte)varNumber);
					}

					cpsFile.SetIsPlainFile(cpsUnitInfo.EncriptedFlag);

					cpInfo.AddCpsFileList(cpsFile);
				}
			}

			return cpInfo;
		}

		/// <summary>
		/// Each public lookup fixes the BD-ROM file type and delegates. All of them except the
		/// stream lookup fetch the virtual package asset on each call.
		/// </summary>
		public LayoutFileEntry GetPlayListFileEntryByBDID(int bdid){
			return GetFileEntryByBDID(bdid, BDROM_FILETYPE.PLAYLIST);
		}

		public LayoutFileEntry GetSClipInfoFileEntryByBDID(int bdid){
			return GetFileEntryByBDID(bdid, BDROM_FILETYPE.CLIPINF);
		}

		public LayoutFileEntry GetStreamFileEntryByBDID(int bdid, VirtualPackageAsset vpAsset){
			return GetFileEntryByBDID(bdid, BDROM_FILETYPE.M2TS, vpAsset);
		}

		public LayoutFileEntry GetBdjoFileEntryByBDID(int bdid){
			return GetFileEntryByBDID(bdid, BDROM_FILETYPE.BDJO);
		}

		public LayoutFileEntry GetJarFileEntryByBDID(int bdid){
			return GetFileEntryByBDID(bdid, BDROM_FILETYPE.JAR);
		}

		private LayoutFileEntry GetFileEntryByBDID(int bdid, BDROM_FILETYPE fileType){
			VirtualPackageAsset vpAsset = m_prjMgr.GetVirtualPackageAsset();
			return GetFileEntryByBDID(bdid, fileType, vpAsset);
		}

		/// <summary>
		/// Returns null when there is no project manager. Otherwise it gathers all non-directory
		/// entries of the given type whose TitleName equals the five-digit BDID, such as 7 becoming
		/// "00007". LayoutLib then chooses among these candidates using the virtual package asset.
		/// </summary>
		private LayoutFileEntry GetFileEntryByBDID(int bdid, BDROM_FILETYPE fileType, VirtualPackageAsset vpAsset){
			if(m_prjMgr == null){
				return null;
			}
			// Loading the list here also caches it in the field, and other methods that read
			// m_layoutFileList directly depend on that.
			if(m_layoutFileList == null){
				m_layoutFileList = m_prjMgr.GetLayoutFileEntryListAsset();
			}

			LayoutLib layoutLib = new LayoutLib(m_prjMgr);

			ArrayList bdidList = new ArrayList();
			for(int i=0; i<m_layoutFileList.LayoutFileEntryList.Count; i++){
				LayoutFileEntry entry = (LayoutFileEntry)m_layoutFileList.LayoutFileEntryList[i];

				if((!entry.IsDir) && (entry.FileType == fileType) && (entry.TitleName == bdid.ToString("00000"))){
					bdidList.Add(entry);
				}
			}

			return layoutLib.GetOrignalFileEntry(bdidList, fileType, vpAsset);
		}

		/// <summary>
		/// Returns true when the server name starts with "localhost" in any case, when the server
		/// and file hosts resolve to the same DNS host name, or when any exception occurs. It
		/// returns false only when both resolve to different names.
		/// </summary>
		private bool IsFileOnLocalStorage(string serverName, string fileUri){
			try{
				string serverUri = serverName.ToLower();
				if(serverUri.StartsWith("localhost")){
					// Local machine
					return true;
				}
				if(!(serverUri.StartsWith("tcp://") || serverUri.StartsWith("http://"))){
					serverUri = "tcp://" + serverUri;
				}
				Uri uriServer = new Uri(serverUri);
				System.Net.IPHostEntry entryClient = System.Net.Dns.GetHostByName(uriServer.Host);

				Uri uriFile = new Uri(fileUri);
				System.Net.IPHostEntry entryServer = System.Net.Dns.GetHostByName(uriFile.Host);

				if(entryClient.HostName.Equals(entryServer.HostName)){
					return true;
				}
			}catch(Exception ex){
				ex.ToString();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Fetches an asset by ID and type. A result that is not an AbstractAsset throws
		/// InvalidCastException at the cast.
		/// </summary>
		private object GetAssetObj(long asset_id, ObjectType objectType){
			AbstractAsset asset = (AbstractAsset)m_prjMgr.GetAsset(asset_id, objectType);
			return asset;
		}

		/// <summary>
		/// Maps each of 28 UO mask entries to a bool on the mux table. Only Mask.Prohibited gives
		/// true, and any other mask value gives false. Adding a UO type needs its own get-and-set
		/// pair here.
		/// </summary>
		private UoMaskTable ConvertMuxUOmask(UOMaskTable adbUoMask){
			UoMaskTable uoMaskTable = new UoMaskTable();

			bool tmpFlag;
			Mask maskTemp;
			
			// 1. UO_activatebuttonmask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.ACTIVATE_BUTTON_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetActivateButtonMask(tmpFlag);

			// 2. UO_anglechangemask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.ANGLE_NUMBER_CHANGE_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetAngleChangeMask(tmpFlag);

			// 3. UO_audiochangemask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.PRIMARY_AUDIO_STREAM_NUMBER_CHANGE_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetAudioChangeMask(tmpFlag);

			// 4. UO_backwardplaymask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.BACKWARD_PLAY_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetBackwardPlayMask(tmpFlag);

			// 5. UO_chaptersearchmask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.CHAPTER_SEARCH_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetChapterSearchMask(tmpFlag);

			// 6. UO_forwardplaymask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.FORWARD_PLAY_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetForwardPlayMask(tmpFlag);

			// 7. UO_movedownselectedbuttonmask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.MOVE_DOWN_SELECTTED_BUTTON_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetMoveDownSelectedButtonMask(tmpFlag);

			// 8. UO_moveleftselectedbuttonmask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.MOVE_LEFT_SELECTTED_BUTTON_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetMoveLeftSelectedButtonMask(tmpFlag);

			// 9. UO_moverightselectedbuttonmask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.MOVE_RIGHT_SELECTTED_BUTTON_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetMoveRightSelectedButtonMask(tmpFlag);

			// 10.UO_moveupselectedbuttonmask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.MOVE_UP_SELECTTED_BUTTON_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetMoveUpSelectedButtonMask(tmpFlag);

			// 11.UO_pauseonmask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.PAUSE_ON_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetPauseOnMask(tmpFlag);

			// 12.UO_popupoffmask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.POPUP_OFF_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetPopupOffMask(tmpFlag);

			// 13.UO_popnupmask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.POPUP_ON_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetPopupOnMask(tmpFlag);

			// 14.UO_resumemask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.RESUME_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetResumeMask(tmpFlag);

			// 15.UO_selectandactivatemask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.SELECT_BUTTON_AND_ACTIVATE_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetSelectAndActivateMask(tmpFlag);

			// 16.UO_selectbuttonmask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.SELECT_BUTTON_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetSelectButtonMask(tmpFlag);

			// 17.UO_skipbacktopreviouspointmask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.SKIP_BACK_TO_PREVIOUS_POINT_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetSkipBackToPreviousPointMask(tmpFlag);

			// 18.UO_skiptonextpointmask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.SKIP_TO_NEXT_POINT_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetSkipToNextPointMask(tmpFlag);

			// 19.UO_stilloffmask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.STILL_OFF_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetStillOffMask(tmpFlag);

			// 20.UO_stopmask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.STOP_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetStopMask(tmpFlag);

			// 21.UO_timesearchmask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.TIME_SEARCH_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetTimeSearchMask(tmpFlag);

			// 22.UO_pg_textst_enabledisablemask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.PG_TEXTST_ENABLE_DISABLE_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetPgTextStEnableDisableMask(tmpFlag);

			// 23.UO_pg_textst_streamnumberchangemask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.PG_TEXTST_STREAM_NUMBER_CHANGE_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetPgTextStStreamNumberChangeMask(tmpFlag);

			// 24.UO_secondaryvideoenabledisablemask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.SECONDARY_VIDEO_ENABLE_DISABLE_MAMSK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetSecondaryVideoEnableDisableMask(tmpFlag);

			// 25.UO_secondaryvideostreamnumberchangemask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.SECONDARY_VIDEO_STREAM_NUMBER_CHANGE_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetSecondaryVideoStreamNumberChangeMask(tmpFlag);

			// 26.UO_secondaryaudioenabledisablemask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.SECONDARY_AUDIO_ENABLE_DISABLE_MAMSK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetSecondaryAudioEnableDisableMask(tmpFlag);

			// 27.UO_secondaryaudiostreamnumberchangemask
			maskTemp = adbUoMask.GetMaskValue(UO_Type.SECONDARY_AUDIO_STREAM_NUMBER_CHANGE_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetSecondaryAudioStreamNumberChangeMask(tmpFlag);

			// The PiP PG/TextST stream change mask follows the same Prohibited-only rule.
			maskTemp = adbUoMask.GetMaskValue(UO_Type.PIP_PG_TEXTST_STREAM_NUMBER_CHANGE_MASK);
			tmpFlag = (maskTemp == Mask.Prohibited) ? true : false;
			uoMaskTable.SetPipPgTextStStreamNumberChangeMask(tmpFlag);

			return uoMaskTable;
		}


		/// <summary>
		/// 「時・分・秒」で入力された時間を90KHzを単位にしたクロック値(PTS)に変換する
		/// </summary>
		/// <returns>入力された時間の90KHzクロック値(PTS)</returns>
		private ulong TimeCodeToPTS32(TimeCode timeCode, VideoFrameRate frameRate){
			// Halves the 90 kHz value by integer division, dropping an odd tick. 1 second gives
			// 90000 ticks and so 45000.
			return (TimeCodeToPTS(timeCode, frameRate)/2);
		}

		/// <summary>
		/// 「フレーム数」で入力された時間を90KHzを単位にしたクロック値(PTS)に変換する
		/// </summary>
		/// <returns>入力された時間の90KHzクロック値(PTS)</returns>
		private ulong FrameToPTS32(long numOfFrames, VideoFrameRate frameRate){
			// Same halving as TimeCodeToPTS32, applied to a frame count.
			return (FrameToPTS(numOfFrames, frameRate)/2);
		}

		/// <summary>
		/// 「時・分・秒」で入力された時間を90KHzを単位にしたクロック値(PTS)に変換する
		/// </summary>
		/// <returns>入力された時間の90KHzクロック値(PTS)</returns>
		private ulong TimeCodeToPTS(TimeCode timeCode, VideoFrameRate frameRate){
			ulong PTS1;
			ulong PTS2;
			// Total whole seconds: (hours × 60 + minutes) × 60 + seconds.
			PTS1 = ((ulong)timeCode.Hours*60 + (ulong)timeCode.Minutes) * 60 + (ulong)timeCode.Seconds;
			// Adds frame ticks, truncated when cast from float. At 23.976 fps, 00:00:01 frame 12
			// gives 90000 + 12 × 3753.75 = 135045, and the halved form is 67522.
			PTS2 = PTS1*90000 + (ulong)(timeCode.Frames * FrameByPTS(frameRate));
			return PTS2;
		}

		/// <summary>
		/// 「フレーム数」で入力された時間を90KHzを単位にしたクロック値(PTS)に変換する
		/// </summary>
		/// <returns>入力された時間の90KHzクロック値(PTS)</returns>
		private ulong FrameToPTS(long numOfFrames, VideoFrameRate frameRate){
			// The product is a float, and the cast truncates any fractional tick. 3 frames at
			// 59.94 fps give 4504.5, which becomes 4504.
			return (ulong)(numOfFrames * FrameByPTS(frameRate));
		}

		/// <summary>
		/// Returns 90 kHz ticks per frame: 90000 / 25 = 3600 at 25 fps and 90000 / 24 = 3750 at 24
		/// fps. Rates not listed fall back to the 24 fps value.
		/// </summary>
		private float FrameByPTS(VideoFrameRate frameRate){
			float frameByPTS = 0;
			switch(frameRate){
				case VideoFrameRate.Rate_23_97:
					frameByPTS = 3753.75f;
					break;
				case VideoFrameRate.Rate_24_00:
					frameByPTS = 3750.00f;
					break;
				case VideoFrameRate.Rate_25_00:
					frameByPTS = 3600.00f;
					break;
				case VideoFrameRate.Rate_29_97:
					frameByPTS = 3003.00f;
					break;
				case VideoFrameRate.Rate_50_00:
					frameByPTS = 1800.00f;
					break;
				case VideoFrameRate.Rate_59_94:
					frameByPTS = 1501.50f;
					break;
				default:
					frameByPTS = 3750.00f;
					break;
			}
			return frameByPTS;
		}

		/// <summary>
		/// All four ISRC fields are copied only when the country code is non-null. The other fields
		/// are not checked individually.
		/// </summary>
		private Isrc AssetISRCToMux(ISRC objISRC){
			Isrc isrc = new Isrc();
			if(objISRC.CountryCode != null){
				isrc.SetCountryCode(objISRC.CountryCode);
				isrc.SetCopyrightHolder(objISRC.CopyrightHolder);
				isrc.SetRecordingYear(objISRC.RecordingYear);
				isrc.SetRecordingNumber(objISRC.RecordingNumber);
			}else{
				// A missing country code yields all-zero codes of the widths the comments give.
				isrc.SetCountryCode("00"); //ISO 3166, 2 bytes code
				isrc.SetCopyrightHolder("000"); //3 bytes code
				isrc.SetRecordingYear("00");
				isrc.SetRecordingNumber("00000"); // 00001 - 99999 number code
			}
			return isrc;
		}

		/// <summary>
		/// Multiplies a channel count derived from the assignment code by a per-channel value
		/// chosen by sample frequency and bits code. For example, code 0x3 (2 channels) at 48000 Hz
		/// with bits code 2 gives 720 × 2 = 1440.
		/// </summary>
		private ushort GetLPCMPayloadSize(
			int channelAssignment
			, byte bitsPerSampleCode
			, ulong sampleFrequency){

			int nums_channel = 0;
			int iByte_Samples_Sec = 0;

			// Assignment codes outside 0x1 to 0xb leave the channel count at 0, and so return 0.
			switch(channelAssignment){
				case 0x1:
				case 0x2:
				case 0x3:
					nums_channel = 2;
					break;
				case 0x4:
				case 0x5:
				case 0x6:
				case 0x7:
					nums_channel = 4;
					break;
				case 0x8:
				case 0x9:
					nums_channel = 6;
					break;
				case 0xa:
				case 0xb:
					nums_channel = 8;
					break;
			}

			iByte_Samples_Sec  = 0;
			// Frequencies other than 48000, 96000 and 192000, or bits codes other than 1 to 3,
			// leave the value at 0.
			switch(sampleFrequency){
				case 48000 :
					switch(bitsPerSampleCode){
						case 1 :
							iByte_Samples_Sec = 480;
							break;
						case 2 :
						case 3 :
							iByte_Samples_Sec = 720;
							break;
					}
					break;
				case 96000 :
					switch(bitsPerSampleCode){
						case 1 :
							iByte_Samples_Sec = 960;
							break;
						case 2 :
						case 3 :
							iByte_Samples_Sec = 1440;
							break;
					}
					break;
				case 192000 :
					switch(bitsPerSampleCode){
						case 1 :
							iByte_Samples_Sec = 1920;
							break;
						case 2 :
						case 3 :
							iByte_Samples_Sec = 2880;
							break;
					}
					break;
			}

			// The largest product, 2880 × 8 = 23040, fits in ushort.
			return (ushort)(iByte_Samples_Sec*nums_channel);

		}

		/// <summary>
		/// Returns false for a null or empty path, for a file that does not exist, or when FileInfo
		/// throws a SystemException, for example on an invalid path.
		/// </summary>
		private bool CheckESFileExist(string esFile){

			if(esFile == null || esFile.Length == 0){
				return false;
			}

			bool isExist = false;

			try{
				FileInfo fileInfo = new FileInfo(esFile);
				isExist = fileInfo.Exists;
			}catch(SystemException sysEx){
				sysEx.ToString();
			}

			return isExist;
		}

		/// <summary>
		/// Gives the same results as CheckESFileExist for each input, returning directly from
		/// inside the try block.
		/// </summary>
		private bool CheckMUIFileExist(string muiFile){
			if(muiFile == null || muiFile.Length == 0){
				return false;
			}

			try{
				FileInfo fileInfo = new FileInfo(muiFile);
				if(fileInfo.Exists){
					return true;
				}else{
					return false;
				}
			}catch(SystemException sysEx){
				sysEx.ToString();
			}

			return false;
		}

		#endregion

	}
}
