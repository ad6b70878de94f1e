/*
 * Gathers the playlists and clips to be simulated into ID-keyed sorted lists, checks them, builds
 * cut-down partial clips and partial MUI files, and writes the BDMV index, movie object, playlist,
 * sound, certificate, font index and JAR files under the simulator root folder. Collection must
 * run first: it sets the output paths, creates the folders and fills m_playListList and
 * m_clipList, which Verify, InterfaceGenerator and the partial steps all read. CreatePartialClips
 * builds the PartialClip helper, whose list is then needed by PartialClipList, GetPartialClipInfo,
 * GetStreamAsset, IsValidAsset and PartialEncode. In Save mode many failures are logged as
 * warnings and reported as success so output can continue; in Simulate mode they are errors. The
 * nested GraphicAssetExtension and ClipExtension classes keep per-asset and per-clip flags and
 * times in extension fields.
 */
using System;
using System.Collections;
using System.IO;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Common.Interface;
using QuareTor.External.SimulatorProgressBar;
using QuareTor.Library.BD;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Objects.Layout;
using QuareTor.Objects.Project;
using QuareTor.Resource;
using QuareTor.UI.Log;
using QuareTor.UI.ProgressBar;
using InvalidDataException = QuareTor.Common.Exceptions.InvalidDataException;

/// <summary>
/// external Simulator Application制御レイヤー ASSET情報 Class
/// </summary> 
namespace QuareTor.External.SimulatorDataEngine{
    /// <summary>
    /// Simulator用ASSET実体Class
    /// </summary>
    public class SimulationAsset
    {
        #region Constant Strings
        /// <summary>
        /// Projectの情報がない場合のSTCのoffset(Defactol値)
        /// </summary>
        public const uint DEFAULT_STC_START_OFFSET = 27000000;
        #endregion

        #region Constants
        /// <summary>
        /// Mode.Simulate:SimulatorとしてFileを展開する
        /// Mode.Save    :Save as用のFileを展開する
        /// </summary>
        public enum CreateSimulatorFileMode 
        {
            /// <summary>
            /// Simulate treats failures as errors and requires at least one playlist and one clip
            /// after collection. Save lets Collection continue with empty lists, and turns most
            /// caught exceptions into warnings with a success result.
            /// </summary>
            Simulate=0,
            Save
        }
        #endregion

        #region Structures
        /// <summary>
        /// AssetのStruct
        /// </summary>
        public struct StreamAssetInfStruct
        {
            //Assetの実体
            public AbstractAsset asset;
            /// <summary>
            /// .aumapの位置(Widout File Name)
            /// </summary>
            public string aumapFilePath;
        }
        #endregion

        #region Instance Variables

        /// <summary>
        /// Progress Bar
        /// </summary>
        private SimulatorProgressBar.SimulatorProgressBar m_progress;

        /// <summary>
        /// Project情報
        /// </summary>
        private ProjectMng m_projectMgr = null;

        /// <summary>
        /// 起動Object ID
        /// </summary>
        private long m_objectId = 0;
        /// <summary>
        /// Cast directly from the constructor's integer editType. Collection uses it to choose
        /// scenario mode (every project playlist), stream mode (one playlist) or to reject the data
        /// mode and any other value; Generate_IndexFile and Generate_MovieObjectFile also branch on
        /// it.
        /// </summary>
        private BDSM_INIT_MODE m_editorType;

        /// <summary>
        /// SimulatorとしてFileを展開するか？
        /// </summary>
        private CreateSimulatorFileMode m_mode;
        
        /// <summary>
        /// Simulatorで生成するFile情報を格納しているTable
        /// </summary>
        private ESGroupInfo m_esGroupInfo = null;

        /// <summary>
        /// Simulate対象になるplaylistのlist
        /// </summary>
		private SortedList m_playListList = null;

        /// <summary>
        /// Simulator failのroot folder
        /// </summary>
        private String m_simulatorRootPath = null;
        /// <summary>
        /// bdmv folderのPath
        /// </summary>
        private string m_bdmvPath = null;
        /// <summary>
        /// Sound Filesの格納場所
        /// </summary>
        private string m_soundPath = null;
        /// <summary>
        /// Simulatorのencode場所
        /// </summary>
        private string m_encodePath = null;
        /// <summary>
        /// Simulatorのcertificate場所
        /// </summary>
        private string m_certPath = null;

        /// <summary>
        /// 起動Objectの情報
        /// </summary>
        private ObjectType m_objectType = ObjectType.Unknown;

        /// <summary>
        /// おきどころ的に情報を確保しておきたかったりしたため残しておく情報たち
        /// </summary>
        private int m_playItemIdx = -1;
        
        /// <summary>
        /// Simulate対象の拡張子Playlist
        /// </summary>
        private SortedList m_titleList = null;

        /// <summary>
        /// Simulate対象の拡張子ClipInformation
        /// </summary>
        private SortedList m_clipList = null;

        /// <summary>
        /// ClipStream向けVerifier
        /// </summary>
		private VerifyClipStream m_streamVerifier = null;

        /// <summary>
        /// Partial部分のMUI管理したり、生成部分を管理する
        /// </summary>
        private PartialMUIManager m_partialMUIManager = null;

		/// <summary>
        /// ES PTS Adjust Control(SV10,11専用)
        /// </summary>
        private ESPTSAdjustCtrl m_esPTSAdjustCtrl = null;

        /// <summary>
        /// MUIが無いStream向けに作成するPartial清流管理
        /// </summary>
        private PartialClip m_partialClip = null;

        /// <summary>
        /// Partial MUIのList(NoCP format向け。TSRecorderに格納するため)
        /// </summary>
        private ArrayList m_partialStreamInfoList = null;

        #endregion


        /// <summary>
        /// 引数のtype、IDから対象になるObjectを決める
        /// </summary>
        #region Constructor
        public SimulationAsset(ProjectMng projectManager,SimulatorProgressBar.SimulatorProgressBar progressBar, ObjectType objectType, long objectId, int editType, CreateSimulatorFileMode mode)
        {
            // The constructor only stores its arguments and creates empty containers; output paths
            // stay null until Collection runs. m_titleList is filled only by Generate_IndexFile in
            // scenario mode, and m_partialClip stays null until CreatePartialClips, so members
            // that read it need that call first.
            m_projectMgr = projectManager;
            m_progress = progressBar;
            m_objectType = objectType;
            m_objectId = objectId;
            m_editorType = (BDSM_INIT_MODE)editType;
            // Both lists are keyed by the project object ID, so walking them with GetByIndex
            // always visits entries in ascending ID order, which later steps depend on when they
            // pick the first used playlist.
            m_playListList = new SortedList();
            m_clipList = new SortedList();
            m_mode = mode;
            // Collects the partial ClipStreamInfo entries added by CreatePartialMUI;
            // PartialAssetList hands out a new ArrayList holding these entries.
            m_partialStreamInfoList = new ArrayList();
        }
        #endregion

        #region Properties
        /// <summary>
        /// bdmv folder pathにアクセス
        /// </summary>
        public string BDMVPath { get { return m_bdmvPath; } }
        /// <summary>
        /// sound folder pathにアクセス
        /// </summary>
        public string SoundPath { get { return m_soundPath; } }
        /// <summary>
        /// encode folder pathにアクセス
        /// </summary>
        public string EncodePath { get { return m_encodePath; } }
        /// <summary>
        /// AUXDATA Folder PathにAccess
        /// </summary>
        public string AUXDataPath { get { return m_bdmvPath + "\\AUXDATA"; } }
        /// <summary>
        /// Clip リストにアクセス
        /// </summary>
        public SortedList ClipList { get { return m_clipList; } }
        /// <summary>
        /// Stream Verifier にアクセス
        /// </summary>
        public VerifyClipStream StreamVerifier { get { return m_streamVerifier; } }
        
        /// <summary>
        /// Playlist リストにアクセス
        /// </summary>
        public SortedList PlayListList { get { return m_playListList; } }
        #endregion

        #region Public Methods
        /// <summary>
        /// Simulator生成Fileの初期Collection情報を取得
        /// </summary>
        /// <returns></returns>
        public AuthAppResult Collection()
        {
            // Starts as success; each later failure replaces it or returns a new error result, so
            // a success here means every step passed or, in Save mode, was downgraded to a
            // warning.
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);

            // Projectから情報を取得する。
            ProjectInfoAsset projectInfo = (ProjectInfoAsset)m_projectMgr.GetProjectInfo();
            
            // 出力先フォルダのパスを生成する
            m_simulatorRootPath = projectInfo.SimulatePath;
            // Paths are joined with a backslash, so SoundPath and AUXDataPath both resolve to the
            // same BDMV\AUXDATA folder under the simulator root.
            m_bdmvPath = m_simulatorRootPath + "\\BDMV";
            m_soundPath = m_bdmvPath + "\\AUXDATA";
            m_encodePath = projectInfo.EncodePath;
            // The certificate folder sits beside BDMV under the simulator root, not inside it;
            // MakeBDMVFolder creates it with a BACKUP subfolder.
            m_certPath = m_simulatorRootPath + "\\CERTIFICATE";

            // Dir作成
            if (MakeBDMVFolder() != 0) {
                // MakeBDMVFolder has already logged the reason; returning here leaves
                // m_esGroupInfo null and both lists empty.
                return new AuthAppResult(AuthAppResultCode.Error);
            }

			// 以降では、BD構造を示すための様々な情報を収集し、必要に応じてAssetのコピー,aumap作成をを行う
            { //Memory Release Scope
                // Get es demux list(Authenware)
                m_esGroupInfo = new ESGroupInfo(m_projectMgr, m_progress, this);
            } // Memory Release Scope End

            // Any exception thrown while registering playlists or clips lands in the catch below,
            // where Save mode turns it into a warning with a success code.
            try {                
                // Scenario mode registers every playlist in the project; stream mode registers
                // only the one the launching object belongs to.
                if (m_editorType == BDSM_INIT_MODE.BDSM_MODE_SCENARIO) {
                    // Storyboard起動の場合 
                    if (!(ret = RegistPlayListAll()).IsResultSuccess) { return ret; }
                } else if (m_editorType == BDSM_INIT_MODE.BDSM_MODE_STREAM) {
                    // Stream Editor起動の場合のはじまり

                    // 対象となるPlayListを取得
                    PlayList targetPlayList = null;
                    // In stream mode the object ID names either a playlist directly or a play
                    // item, whose parent playlist is then looked up; a missing object or a
                    // playlist with zero play items stops collection with an error.
                    if (m_objectType == ObjectType.PlayList) {
                        targetPlayList = (PlayList)m_projectMgr.GetPlayList(m_objectId);
                        if (targetPlayList == null) {
                            LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "PlayListNotFound", m_objectId);
                            return new AuthAppResult(AuthAppResultCode.Error);
                        }
                        if (targetPlayList.Number_of_PlayItems == 0) {
                            LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "ThereIsNoPlayItemsInAPlayList");
                            return new AuthAppResult(AuthAppResultCode.Error);
                        }
                    } else {
                        PlayItem targetPlayItem = (PlayItem)m_projectMgr.GetPlayItem(m_objectId);
                        if (targetPlayItem == null) {
                            LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "PlayItemNotFound", m_objectId);
                            return new AuthAppResult(AuthAppResultCode.Error);
                        }
                        targetPlayList = (PlayList)m_projectMgr.GetPlayList(targetPlayItem.ParentObjectID);
                        if (targetPlayList == null) {
                            LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "ParentPlayListNotFound", targetPlayItem.ParentObjectID);
                            return new AuthAppResult(AuthAppResultCode.Error);
                        }
                        // Remembers the play item's position so Generate_MovieObjectFile can build
                        // a command that starts playback at that item; when a playlist was the
                        // target the field keeps its initial -1.
                        m_playItemIdx = targetPlayList.GetPlayItemIndex(targetPlayItem.ID);
                    }

                    // 対象になるPlayListをRegistする。
                    RegistPlayList(targetPlayList);
                    // Stream Editor起動の場合のおわり
                } else if (m_editorType == BDSM_INIT_MODE.BDSM_MODE_DATA) {
                    // The data editor mode is rejected in the same way as an unknown mode, with
                    // the same log key.
                    LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "UnsupportedSimulationObject");
                    return new AuthAppResult(AuthAppResultCode.Error);
                } else {
                    LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "UnsupportedSimulationObject");
                    return new AuthAppResult(AuthAppResultCode.Error);
                }

                // Both emptiness checks apply only in Simulate mode; in Save mode collection goes
                // on with zero playlists or clips.
                if (m_playListList.Count == 0 && m_mode == CreateSimulatorFileMode.Simulate) {
                    LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "ThereIsNoValidPlayListsToSimulate");
                    return new AuthAppResult(AuthAppResultCode.Error);
                }

                // clip infoの情報を取得
                GetClipInfoList();
                // GetClipInfoList has just filled m_clipList from every play item, angle, sub play
                // item and multi-clip entry of the registered playlists.
                if (m_clipList.Count == 0 && m_mode == CreateSimulatorFileMode.Simulate) {
                    LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "ThereIsNoValidClipsToSimulate");
                    return new AuthAppResult(AuthAppResultCode.Error);
                }

                // 既存の処理で使うVerifyClipStreamをnew
                m_streamVerifier = new VerifyClipStream( m_projectMgr, BDSpecVerifier.VerifyErrorOption.Interrupt );
                // Routes the verifier's log output to the simulate log window, matching every
                // other message here.
                m_streamVerifier.OutputLogWindowType = LogWindowType.Simulate;
                m_streamVerifier.ClipList = m_clipList;
            }
            catch (Exception e) {
                // Save as の場合は、IASの出力は必ずしも必要ないので、警告発信だけにする
                if (m_mode == CreateSimulatorFileMode.Simulate) {
                    // Simulate mode reports the exception text as an error and fails the result.
                    LogCtrl.OutPut(LogWindowType.Simulate, LogType.Error, e.Message);
                    ret.Code = AuthAppResultCode.Error;
                } else {
                    // Save mode logs the same text as a warning and forces success, so later file
                    // output still runs.
                    LogCtrl.OutPut(LogWindowType.Simulate, LogType.Warning, e.Message);
                    ret.Code = AuthAppResultCode.Success;
                }
            }

			// Returns success, the error set in the catch, or the forced success of Save mode.
			return ret;
        }
        /// <summary>
        /// Simulator生成File情報の再Collectionを実施する(CheckVerify時もOKなように再度Collectionする)
        /// </summary>
        /// <returns></returns>
        public AuthAppResult ReCollection() 
        {
            // Swaps every cached playlist and clip for the object the project currently returns
            // for the same ID, so a later verify works on fresh data; it stops at the first ID the
            // project no longer knows, with earlier entries already replaced.
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);	//返却値

            //PlayListの参照先をすべてProjectから取得しなおす
            for (int i=0; i<m_playListList.Count; i++) {
                // Only the cached object's ID is used; the refreshed object replaces it in the
                // list.
                PlayList playList = (PlayList)m_playListList.GetByIndex(i);
                playList = (PlayList)m_projectMgr.GetPlayList(playList.ID);
                if (playList == null) {
                    LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "InternalError_GetPlayList");
                    ret.Code = AuthAppResultCode.Error;
                    return ret;
                }
                // MUIを生成しているのでIsUsed設定が必要
                playList.IsUsed = true;
                // Writing through an existing key replaces the value without changing the count or
                // the order, so the index-based loop stays valid; every refreshed playlist is
                // marked used, including ones GetPlayList had added as unused.
                m_playListList[playList.ID] = playList;
            }

            //ClipInfoの参照先をすべてProjectから取得しなおす
            for (int i=0; i<m_clipList.Count; i++) {
                ClipInfo clipInfo = (ClipInfo)m_clipList.GetByIndex(i);
                clipInfo = (ClipInfo)m_projectMgr.GetClipInfo(clipInfo.ID);
                if (clipInfo == null) {
                    LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "InternalError_GetClipInfo");
                    ret.Code = AuthAppResultCode.Error;
                    return ret;
                }
                // A new ClipExtension resets the partial, referred and time fields that earlier
                // steps may have set on this clip.
                clipInfo.SimulatorExtension = new ClipExtension();
                m_clipList[clipInfo.ID] = clipInfo;
            }

            return ret;
        }
        /// <summary>
        /// Simulator生成Fileの妥当性確認を行う
        /// </summary>
        /// <returns></returns>
        public AuthAppResult Verify()
        {
            // Starts as success; each step below replaces it, and the first failing step ends the
            // method with its result.
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);	//返却値

            // Steps run in a fixed order: scenario spec check, playlist verify, partial MUI
            // creation, ES PTS adjustment, time code adjustment and finally the mux analyze check;
            // each later step works on what the earlier ones produced, and any failure stops the
            // chain.
            try {
                // Storboard起動の時は、BD-ROMの仕様制限チェックする
                if (m_editorType == BDSM_INIT_MODE.BDSM_MODE_SCENARIO && m_mode == CreateSimulatorFileMode.Simulate) {
                    // The BD-ROM scenario limits are checked only for scenario launches in
                    // Simulate mode, against the clip list gathered by Collection.
                    VerifyScenario verifier = new VerifyScenario( m_projectMgr );
                    verifier.OutputLogWindowType = LogWindowType.Simulate;
                    verifier.ClipList = m_clipList;
                    ret = verifier.VerifyBDSpecScenario();
                    // A failing code at or above -10000 is returned at once; a code below -10000
                    // is reset to success and the remaining steps still run.
                    if (!ret.IsResultSuccess) {
                        // 仕様制限をNGだった場合は、そのまま処理を抜ける
                        if (Convert.ToInt32(ret.Code) >= -10000) {
                            // 仕様制限に対して、Analyzeが不正だった場合はそのまま抜ける
                            return ret;
                        }
                        ret.Code = AuthAppResultCode.Success;
                    }
                }

                // PlayList の Verifyを実施する
                if (!(ret = VerifyPlayLists()).IsResultSuccess) { return ret; }

                // Partial MUIを生成する
                if (!(ret = CreatePartialMUI()).IsResultSuccess) { return ret; }
                
                // Partial部分を含めてESのPTSをなおす
                if (!(ret = AdjustESPTS()).IsResultSuccess) { return ret; }

                // Timecode adjust 処理を実施する
                if (!(ret = AdjustTimeCode()).IsResultSuccess) { return ret; }

                // mux.exe analyze処理を実施する
                if (!(ret = MuxAnalyze.MuxMoviePlayListCheck(m_playListList, m_clipList, m_projectMgr)).IsResultSuccess) {
                    // The mux analyze result is turned into a readable message and logged before
                    // the failing result is returned.
                    string errorMessage = MuxAnalyze.SetMuxAnalyzeErrorMessage(ret);
                    LogCtrl.OutPut(LogWindowType.Simulate, LogType.Error, errorMessage);
                    return ret;
                }
            }
            catch (Exception e) {
                // Save as の場合は、IASの出力は必ずしも必要ないので、警告発信だけにする
                if (m_mode == CreateSimulatorFileMode.Simulate) {
                    // As in Collection, an exception fails the result only in Simulate mode.
                    LogCtrl.OutPut(LogWindowType.Simulate, LogType.Error, e.Message);
                    ret.Code = AuthAppResultCode.Error;
                } else {
                    // In Save mode the exception text becomes a warning and the result is forced
                    // to success.
                    LogCtrl.OutPut(LogWindowType.Simulate, LogType.Warning, e.Message);
                    ret.Code = AuthAppResultCode.Success;
                }
            }
			
            // Holds the last step's result, or the code chosen in the catch.
            return ret;
        }

        /// <summary>
        /// Interface Generator
        /// </summary>
        /// <returns></returns>
        public int InterfaceGenerator()
        {
            // Return codes: 0 for success, -1 when playlist writing was cancelled, -2 when an
            // exception occurred in Simulate mode; in Save mode an exception gives 0.
            int ret = 0;

            // The index, movie object and playlist files are written first, then the sound file,
            // then the multipath files; an exception in any step skips every step after it, while
            // a cancel during playlist writing only sets -1 and the remaining steps still run.
            try {
                // 各Fileの作成
                Generate_IndexFile();
                // Movie object ordering here matches the object numbers the index file refers to,
                // so both are written from the same editor mode.
                Generate_MovieObjectFile();
                ret = Generate_PlayListFile();
                CreateSoundFile();
                {
					// -- Multipath Information -- CERTIFICATE, FONT.INDEX, JAR 
                    LayoutFileEntryListAsset layoutFileList = m_projectMgr.GetLayoutFileEntryListAsset();
                    // One LayoutLib and the virtual package's disc root entry are shared by the
                    // certificate, font index and JAR copy steps, which all resolve disc paths
                    // through them.
                    LayoutLib layoutLib = new LayoutLib(m_projectMgr);
                    VirtualPackageAsset vp = m_projectMgr.GetVirtualPackageAsset();
                    // The root directory entry is resolved once from the layout file list and
                    // passed to each copy helper, which search its children for their own folders.
                    LayoutDirEntry rootDirEntry = layoutLib.GetDiscDir(vp.VirtualPackageDir, layoutFileList);
                    CreateCertificateFile(vp, layoutLib, rootDirEntry, layoutFileList);
					CreateFontIndex(vp,layoutLib,rootDirEntry,layoutFileList);
					CreateJARFiles(vp,layoutLib,rootDirEntry,layoutFileList);
                }
            }
            catch (Exception e) {
                // Performance Checkのために、Buildエラーは継続する設定(2007/12/11)
                LogType tmpLogType;
                // Simulate mode reports an error and returns -2; Save mode reports a warning and
                // returns 0.
                if (m_mode == CreateSimulatorFileMode.Simulate) {
                    tmpLogType = LogType.Error;
                    ret = -2;
                } else {
                    tmpLogType = LogType.Warning;
                    ret = 0;
                }

                LogCtrl.OutPut(LogWindowType.Simulate, tmpLogType, e.Message);
                // A second, fixed message is logged after the exception text in both modes.
                LogCtrl.OutPutByKey(LogWindowType.Simulate, tmpLogType, "CannotCreateMultiPathFile");
            }

            return ret;
        }

        /// <summary>
        /// ESGroup情報のAccessor
        /// </summary>
        /// <returns></returns>
		public CEsGroup GetEsGroup()
        {
			// Stays null when the lookup throws, so callers must handle a null group;
			// m_esGroupInfo itself is created in Collection.
			CEsGroup ret = null;

            try {
                ret = m_esGroupInfo.GetESGroup();
            }
            catch (Exception e) {
                // Performance Checkのために、Buildエラーは継続する設定(2007/12/11)
                LogType tmpLogType;
                // Only the log level depends on the mode; the returned value is null in both cases
                // after an exception.
                if (m_mode == CreateSimulatorFileMode.Simulate) {
                    tmpLogType = LogType.Error;
                } else {
                    tmpLogType = LogType.Warning;
                }

                LogCtrl.OutPut(LogWindowType.Simulate, tmpLogType, e.Message);
                LogCtrl.OutPutByKey(LogWindowType.Simulate, tmpLogType, "CannotCreateESGroupInformation");
            }

			return ret;
        }

		/// <summary>
        ///  部分AVC MUIファイルから作成されるPARTIAL clipの作成 2007/07/06
        /// </summary>
        /// <returns></returns>
        public AuthAppResult CreatePartialClips() 
        {
            // Must run after Collection, because PartialClip copies its initial list from ClipList
            // and walks PlayListList.
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);	//返却値

            try {
                // Each call builds a new PartialClip, so the partial clip list and the invalid
                // asset list start over from the current clip list.
                m_partialClip = new PartialClip(m_projectMgr,this);
                m_partialClip.CreatePartialClipList();
            }
            catch (Exception e) {
                // Performance Checkのために、Buildエラーは継続する設定(2007/12/11)
                LogType tmpLogType;
                // Only Simulate mode fails the result; in Save mode the result stays success after
                // the warning.
                if (m_mode == CreateSimulatorFileMode.Simulate) {
                    tmpLogType = LogType.Error;
                    ret.Code = AuthAppResultCode.Error;
                } else {
                    tmpLogType = LogType.Warning;
                }

                LogCtrl.OutPut(LogWindowType.Simulate, tmpLogType, e.Message);
                LogCtrl.OutPutByKey(LogWindowType.Simulate, tmpLogType, "CanNotCreatePartialClips");
            }
            
            return ret;
        }

		/// <summary>
        /// PARTIAL Encode対象部分だけエンコードして、再度MUIを上書きする
        /// </summary>
        /// <returns></returns>
        public AuthAppResult PartialEncode()
        {
            // Starts as success and is replaced by the encode control's result.
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);	//返却値

            try {
                // PartialClipList reads the PartialClip helper, so CreatePartialClips must have
                // run before this call.
                ESPartialEncodeCtrl control = new ESPartialEncodeCtrl(m_projectMgr, m_playListList, this.PartialClipList, null, m_progress.ProgressBar);
                ret = control.PartialEncode();
            }
            catch (Exception e) {
                // Performance Checkのために、Buildエラーは継続する設定(2007/12/11)
                LogType tmpLogType;
                // Only Simulate mode fails the result; Save mode keeps the result from before the
                // exception.
                if (m_mode == CreateSimulatorFileMode.Simulate) {
                    tmpLogType = LogType.Error;
                    ret.Code = AuthAppResultCode.Error;
                } else {
                    tmpLogType = LogType.Warning;
                }

                LogCtrl.OutPut(LogWindowType.Simulate, tmpLogType, e.Message);
                // Uses the same log key as CreatePartialClips.
                LogCtrl.OutPutByKey(LogWindowType.Simulate, tmpLogType, "CanNotCreatePartialClips");
            }
            
            return ret;
        }

        /// <summary>
        /// ESGroup情報のAccessor(ESSpecVerifierで利用)
        /// </summary>
        /// <returns></returns>
	    public SortedList GetStreamAssetList()
        {
            // Stays null when the lookup throws; unlike GetEsGroup, the failure is always logged
            // as an error regardless of mode.
            SortedList ret = null;

            try {
                ret = m_esGroupInfo.GetStreamAssetList();
            }
            catch (Exception e) {
                LogCtrl.OutPut(LogWindowType.Simulate, LogType.Error, e.Message);
                LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "CannotCreateESAssetList");
            }

            return ret;
        }


        /// <summary>
        /// ESGroup情報のEncode対象Asset情報を取得する(ESSpecVerifierで利用)
        /// </summary>
        public ArrayList GetEncodeAssetList() {
			// Returns null after an exception, which is always logged as an error here.
			ArrayList ret = null;

            try
            {
                ret = m_esGroupInfo.GetEncodeAssetList();
            }
            catch (Exception e) {
                LogCtrl.OutPut(LogWindowType.Simulate, LogType.Error, e.Message);
                LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "CannotCreateESAssetList");
            }
            return ret;
        }

		#endregion
        
        #region Private Methods
        //------------------------------------------
        //Collection関連
        //------------------------------------------
        /// <summary>
        /// ClipInfo情報を取得
        /// 　Remark);内部の配列は製品マネージャを使った
        /// </summary>
        private void GetClipInfoList()
        {
            // Visits every registered playlist in ID order; each GetClipInfo call registers a clip
            // the first time it is seen, so a clip shared by several items appears once in
            // m_clipList.
            for (int i=0; i<m_playListList.Count; i++) {
                PlayList playlist = (PlayList)m_playListList.GetByIndex(i);

                //PlayItemを順に処理
                for (int j=0; j<playlist.Number_of_PlayItems; j++) {
                    //Playitem情報のRegist
                    PlayItem playitem = playlist.GetPlayItemByIdx(j);
                    // A clip that neither the cache nor the project knows makes GetClipInfo throw,
                    // which Collection catches.
                    GetClipInfo(playitem);

                    //Playitem-angle 情報のRegist
                    for (int k=0; k<playitem.Number_of_angles; k++) {
                        PlayItem.Angle angleInfo = playitem.GetAngle(k);
                        // Each angle's clip is registered as well, starting from angle index 0.
                        GetClipInfo(angleInfo);
                    }
                }
                
                // subpathから情報を取得する
                for (int j=0; j<playlist.Number_of_SubPaths; j++) {
                    //subpath情報のRegist
                    SubPath sub = playlist.GetSubPathByIdx(j);
                        
                    //Playitem情報の処理
                    for (int k=0; k<sub.Number_of_SubPlayItems; k++) {
                        //Playitem情報のRegist
                        SubPlayItem subplayitem = sub.GetSubPlayItemByIdx(k);
                        // Sub path items are registered the same way as main path items.
                        GetClipInfo(subplayitem);

                        // Multi Clip Entriesの情報もRegist
                        if (subplayitem.IsMultiClipEntries) {
                            // The loop runs Number_of_Clip_entries - 1 times after the sub play
                            // item's own clip above; for 3 clip entries it reads multi-clip
                            // indexes 0 and 1.
                            for (int m=0;m<subplayitem.Number_of_Clip_entries - 1;m++) {
                                GetClipInfo(subplayitem.GetMultiClipEntriesByIdx(m));
                            }
                        }
                    }
                }// subpathのloop
            }
        }

        /// <summary>
        /// BDMV File Folderを作成
        /// </summary>
        /// <returns>0：ok、-1：ng</returns>
        private int MakeBDMVFolder()
        {
            // Creates only folders that are missing, so existing output is kept, except that files
            // directly inside TEMPAUMAP are deleted.
            try {
                if (!Directory.Exists(m_bdmvPath)) {
                    Directory.CreateDirectory(m_bdmvPath);
                }
                if (!Directory.Exists(m_bdmvPath + "\\PLAYLIST")) {
                    Directory.CreateDirectory(m_bdmvPath + "\\PLAYLIST");
                }
                if (!Directory.Exists(m_bdmvPath + "\\AUXDATA")) {
                    Directory.CreateDirectory(m_bdmvPath + "\\AUXDATA");
                }
                if (!Directory.Exists(m_bdmvPath + "\\STREAM")) {
                    Directory.CreateDirectory(m_bdmvPath + "\\STREAM");
                }
                if (!Directory.Exists(m_bdmvPath + "\\CLIPINF")) {
                    Directory.CreateDirectory(m_bdmvPath + "\\CLIPINF");
                }
                if (!Directory.Exists(m_bdmvPath + "\\META")) {
                    Directory.CreateDirectory(m_bdmvPath + "\\META");
                }
                if (!Directory.Exists(m_bdmvPath + "\\BDJO")) {
                    Directory.CreateDirectory(m_bdmvPath + "\\BDJO");
                }
                if (!Directory.Exists(m_bdmvPath + "\\JAR")) {
                    Directory.CreateDirectory(m_bdmvPath + "\\JAR");
                }
                if (!Directory.Exists(m_bdmvPath + "\\BACKUP")) {
                    Directory.CreateDirectory(m_bdmvPath + "\\BACKUP");
                }
                //TempAumap Folder創設
                string tempAumapPath = m_bdmvPath + "\\TEMPAUMAP";
                // An existing TEMPAUMAP keeps its subfolders; only the files directly inside it
                // are removed.
                if (Directory.Exists(tempAumapPath)) {
                    //Folder配下にある全Fileを削除する
                    DirectoryInfo di = new DirectoryInfo(tempAumapPath);
                    FileInfo[] sTargetFiles = di.GetFiles();
                    foreach (FileInfo tFile in sTargetFiles) {
                        // The delete path is rebuilt from the folder path and the bare file name.
                        string delTarget = tempAumapPath + "\\" + tFile.Name;
                        File.Delete(delTarget);
                    }
                }
                else {
                    // A missing TEMPAUMAP is simply created empty.
                    Directory.CreateDirectory(tempAumapPath);
                }

                // Certificate Folder
                if (!Directory.Exists(m_certPath)) {
                    // The certificate folder and its BACKUP subfolder are created here for
                    // CreateCertificateFile, which writes and backs up id.bdmv.
                    Directory.CreateDirectory(m_certPath);
                }
                if (!Directory.Exists(m_certPath + "\\BACKUP")) {
                    Directory.CreateDirectory(m_certPath + "\\BACKUP");
                }
            }
            catch {
                // Any exception from the checks, creates or deletes ends the method with -1;
                // folders made before the failure are left in place.
                LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "CanNotCreateSimulatorWorkFolder", m_bdmvPath);
                return -1;
            }
            return 0;
        }

        //------------------------------------------
        //Interface Generator関連
        //------------------------------------------

        /// <summary>
        /// Index File作成
        /// </summary>
        /// <remarks>
        /// モジュール化で再作成されるため、MovieObject.bdmvの作成時に使うために作成する
        /// </remarks>
        private void Generate_IndexFile()
        {
            // -- Index --
            byte[] provideridentifier = new byte[32];	// empty data
            // In scenario mode the first playback, top menu and titles come from the project;
            // otherwise first playback, top menu and a single title point at movie objects 0, 1
            // and 2, the three objects Generate_MovieObjectFile writes in that mode.
            Index_bdmvWriter indexFile = new Index_bdmvWriter();
            // Providerの情報生成
            indexFile.SetProviderIdentifier(provideridentifier);
            ProjectInfoAsset projectInfo = (ProjectInfoAsset)m_projectMgr.GetProjectInfo();
            // The BD-ROM version stored in the project information is written into the index file.
            indexFile.VersionNumber = projectInfo.BDROMVersion;     // Project情報からVersionは取得

            // first play back
            if (m_editorType == BDSM_INIT_MODE.BDSM_MODE_SCENARIO) {
                //Index情報の取得
                FirstPlayback firstPlayback = (FirstPlayback)m_projectMgr.GetFirstPlayback();
                // A missing first playback record throws; InterfaceGenerator catches it and stops
                // generating the remaining files.
                if (firstPlayback == null) {
                    throw new DataNotFoundException("Failed in PMNG GetFirstPlayback().");
                }
                // The first playback starts either a movie object, by its BDID, or a BD-J object,
                // by its file name.
                if (firstPlayback.IndexObjectType == IndexObjectType.MovieObject) {
                    //MovieObjectで起動する指定の場合
                    MovieObject mo = firstPlayback.MO;
                    if (mo != null) {
                        indexFile.SetFirstPlayback_HDMV(firstPlayback.HDMVTitlePlaybackType, (ushort)mo.BDID);
                    }
                    else {
                        // 無かった場合は、0xFFFFを書いて警告を出す
                        if (m_objectType == ObjectType.FirstPlayback) {
                            // A missing movie object is fatal only when the launching object is
                            // the first playback itself; otherwise 0xFFFF is written and a warning
                            // logged.
                            throw new DataNotFoundException("Movie Object of FirstPlayback is unregistered.");
                        }
                        indexFile.SetFirstPlayback_HDMV(TitlePlaybackType.MovieTitle, 0xFFFF);
                        LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Warning, "MovieObjectOfFirstPlaybackIsUnregistered");
                    }
                }
                else {
                    //BD-Javaで起動する指定の場合
                    BDJObject bdjo = firstPlayback.BDJO;
                    if (bdjo != null) {
                        // The BD-J entry is written by name, but the .bdjo file is copied only for
                        // non-virtual objects.
                        indexFile.SetFirstPlayback_BDJ(firstPlayback.BDJTitlePalybackType, bdjo.GetBDJOFileName());
                        // Virtual BDJが使われている場合は、Copyしない(Fileは無いはずなので)
                        if (!bdjo.IsVirtual) {
                            CopyBDJFile( bdjo );
                        }
                    }
                    else {
                        // 無かった場合は、0xFFFFを書いて警告を出す
                        if (m_objectType == ObjectType.FirstPlayback) {
                            throw new DataNotFoundException("BD-J Object of FirstPlayback is unregistered.");
                        }
                        // A missing BD-J object is still written as an HDMV entry with 0xFFFF,
                        // unless the first playback was the launching object, in which case it
                        // throws.
                        indexFile.SetFirstPlayback_HDMV(TitlePlaybackType.MovieTitle, 0xFFFF);
                        LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Warning, "BDJObjectOfFirstPlaybackIsUnregistered");
                    }
                }

                //TopMenuの情報の取得
                TopMenu tm = (TopMenu)m_projectMgr.GetTopMenu();
                // The top menu follows the same rules as the first playback, with its own
                // launching object type check.
                if (tm == null) {
                    throw new DataNotFoundException("Internal Error. Failed in PMNG GetTopMenu().");
                }                
                if (tm.IndexObjectType == IndexObjectType.MovieObject) {
                    //MovieObjectで起動する指定の場合
                    MovieObject mo = tm.MO;
                    if (mo != null) {
                        // The movie object's BDID is narrowed to 16 bits for the index entry.
                        indexFile.SetTopMenu_HDMV((ushort)mo.BDID);
                    }
                    else {
                        // 無かった場合は、0xFFFFを書いて警告を出す
                        if (m_objectType == ObjectType.TopMenu) {
                            throw new DataNotFoundException("Movie Object of TopMenu is unregistered.");
                        }
                        indexFile.SetTopMenu_HDMV(0xFFFF);
                        LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Warning, "MovieObjectOfTopMenuIsUnregistered");
                    }
                }
                else {
                    //BD-Javaで起動する指定の場合
                    BDJObject bdjo = tm.BDJO;
                    if (bdjo != null) {
                        // Non-virtual BD-J objects are copied into BDMV\BDJO as they are
                        // referenced, so each referenced file exists when the simulator starts.
                        indexFile.SetTopMenu_BDJ(bdjo.GetBDJOFileName());
                        if (!bdjo.IsVirtual) {
                            CopyBDJFile( bdjo );
                        }
                    }
                    else {
                        // 無かった場合は、0xFFFFを書いて警告を出す
                        if (m_objectType == ObjectType.TopMenu) {
                            throw new DataNotFoundException("BD-J Object of TopMenu is unregistered.");
                        }
                        indexFile.SetTopMenu_HDMV(0xFFFF);
                        LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Warning, "BDJObjectOfTopMenuIsUnregistered");
                    }
                }

                //Titleの情報を全取得する
                ArrayList titleAll = m_projectMgr.GetTitleAll();

                // Title情報のListにaddする
                m_titleList = new SortedList();
                // Titles are keyed by BDID; two titles with the same BDID make SortedList.Add
                // throw an ArgumentException.
                for (int count = 0; count < titleAll.Count; count++) {
                    QuareTor.Objects.BD.Title title = (Title)titleAll[count];
                    m_titleList.Add(title.BDID, title);
                }
               
                //TitleList(管理製品マネージャにあるIDごとに取得した配列)配列の数だけ回す
                int idx = 0;    //index number of title list
                // Title numbers start at 1; any BDID gap gets prohibited, not displayed entries,
                // so the n-th written entry matches title n.
                int num = 1;    //counter of title number
                // For title BDIDs 1, 2 and 5: titles 1 and 2 are written, then num is 3, so two
                // prohibited entries fill numbers 3 and 4 before title 5.
                while (idx < m_titleList.Count) {
                    Title title = (Title)m_titleList.GetByIndex(idx);

                    //store empty title number 
                    if (num < title.BDID) {
                        while(num<title.BDID) {
                            indexFile.SetTitle_HDMV(TitleAccessType.Prohibited_NotDisplay, TitlePlaybackType.MovieTitle, 0xFFFF);
                            num++;
                        }
                    }

                    // Each title is written with its own access and playback types, whether it
                    // starts a movie object or a BD-J object.
                    if (title.IndexObjectType == IndexObjectType.MovieObject) {
                        //MovieObjectで起動する指定の場合
                        MovieObject mo = title.MO;
                        if (mo != null) {
                            indexFile.SetTitle_HDMV(title.Title_access_type, title.Title_playback_type, (ushort)mo.BDID);
                        }
                        else {
                            // A title without a movie object is still written, with 0xFFFF, and a
                            // warning naming it.
                            indexFile.SetTitle_HDMV(title.Title_access_type, title.Title_playback_type, 0xFFFF);
                            LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Warning, "ThereIsNoTitleMovieObject", title.Name);
                        }
                    }
                    else {
                        BDJObject bdjo = title.BDJO;
                        if (bdjo != null) {
                            indexFile.SetTitle_BDJ(title.Title_access_type, title.Title_playback_type, bdjo.GetBDJOFileName());
                            if (!bdjo.IsVirtual) {
                                CopyBDJFile( bdjo );
                            }
                            else {
                                // A virtual BD-J object is referenced in the index but not copied,
                                // and a warning names it.
                                LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Warning, "VirtualBDJObjectIsUsed", bdjo.Name);
                            }
                        }
                        else {
                            // A title without a BD-J object is written with a null file name and a
                            // warning.
                            indexFile.SetTitle_BDJ(title.Title_access_type, title.Title_playback_type, null);
                            LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Warning, "ThereIsNoTitleBDJObject", title.Name);
                        }
                    }
                    idx++;
                    num++;
                }
            }
            // シミュレートのみの場合
            else {
                // 動かないBD-ROMを作っておいて、PlayList Viewで起動->再生を実施するのがいいだろう
                // Firstplayback
                indexFile.SetFirstPlayback_HDMV(TitlePlaybackType.MovieTitle, 0x0000);
                // top menu
                indexFile.SetTopMenu_HDMV(0x0001);
                // Title
                indexFile.SetTitle_HDMV(TitleAccessType.Prohibited_NotDisplay,TitlePlaybackType.MovieTitle, 0x0002);
            }


            //
            // Index出力
            //
            indexFile.Write(m_bdmvPath);
        }

        /// <summary>
        /// Movie Object File作成
        /// </summary>
        /// <remarks>
        ///  最低限の値を入れておけば大丈夫 
        ///  ・MovieObject file format version
        ///  ・restore playback immediately after the suspend or RSM operation
        ///  ・Menu call masks Vs. Title search masks
        ///  　Title単位の有効化&無効化
        /// </remarks>
        private void Generate_MovieObjectFile()
        {
            // A single 12-byte zero command, used for every movie object that has no commands and
            // for every filler slot.
            byte[] emptybytes = new byte[12];	//size = 12 byte
            ArrayList emptylist = new ArrayList();
            emptylist.Add(emptybytes);

            //
            // Set movie object
            //
            MovieObject_bdmvWriter movieobjFile = new MovieObject_bdmvWriter();
            // The movie object file takes the same BD-ROM version as the index file.
            ProjectInfoAsset projectInfo = (ProjectInfoAsset)m_projectMgr.GetProjectInfo();
            movieobjFile.VersionNumber = projectInfo.BDROMVersion;     // Project情報からVersionは取得

            // pseudo movie object
            if (m_editorType == BDSM_INIT_MODE.BDSM_MODE_SCENARIO) {
                //
                // Movie objectの取得
                //
                ArrayList movieObjList = m_projectMgr.GetMovieObjectAll();

                //存在するすべてのID順にソートする
                SortedList movieSortedList = new SortedList();
                // Sorted by BDID; two movie objects with the same BDID make SortedList.Add throw
                // an ArgumentException.
                for (int count = 0; count < movieObjList.Count; count++) {
                    MovieObject mo = (MovieObject)movieObjList[count];
                    movieSortedList.Add(mo.BDID, mo);
                }

                //MovieObjectList配列の数だけ回す
                int idx = 0;    //index number of title list
                // Unlike titles, movie object numbering starts at 0, so for BDIDs 0 and 3 the
                // objects 1 and 2 are filled with SetMovieObject(0, 1, 1, emptylist) before object
                // 3 is written.
                int num = 0;    //counter of title number
                while (idx < movieSortedList.Count) {
                    MovieObject movieobject = (MovieObject)movieSortedList.GetByIndex(idx);

                    //store empty title number 
                    if (num < movieobject.BDID) {
                        while(num < movieobject.BDID) {
                            movieobjFile.SetMovieObject(0, 1, 1,emptylist);
                            num++;
                        }
                    }

                    //Command情報
                    NaviCmdList cmdlist = movieobject.NaviCmdList;
                    // Objects with commands store each one as 12 bytes; objects without any get
                    // the single empty command.
                    if (cmdlist.Number_of_NaviCmd != 0) {
                        //コマンドがあるのであれば入れておく
                        ArrayList commands = new ArrayList();
                        for (int i=0; i<cmdlist.Number_of_NaviCmd; i++) {
                            // Each command comes back as a hex string read in pairs: characters
                            // 0-1 become byte 0 and characters 22-23 byte 11; a shorter string
                            // makes Substring throw, and a non-hex pair makes Convert.ToByte
                            // throw.
                            string cmd = cmdlist.GetNaviCmd_MuxPara(i);
                            //コマンドを取得してByte配列に変換
                            byte[] cmdarr = new byte[12];
                            for (int j=0; j<12; j++) {
                                cmdarr[j] = Convert.ToByte(cmd.Substring(j*2, 2), 16);
                            }
                            commands.Add(cmdarr);
                        }
                        // The resume flag, menu call mask and title search mask are passed as
                        // unsigned values together with the converted commands.
                        movieobjFile.SetMovieObject((uint)movieobject.Resume_intention_flag,(uint)movieobject.Menu_call_mask,(uint)movieobject.Title_search_mask,commands);
                    }
                    else {
                        movieobjFile.SetMovieObject((uint)movieobject.Resume_intention_flag,(uint)movieobject.Menu_call_mask,(uint)movieobject.Title_search_mask, emptylist);
                    }
                    idx++;
                    num++;
                }
            }
            // psudo movie object
            else {
                // Stream Editor起動か、PlayList Edit表示起動の場合
                // とりうる情報)
                //   SetMovieObject(memOpt1, memOpt2, memOpt3, cmdlist);
                //   memOpt1：m_Resume_intention_flag
                //　memOpt2:　m_Menu_call_mask
                //  memOpt3:　m_Title_search_mask

                // 引数：
                // memOpt1)FALSEの場合、レジューム再生とするようにBDMVに書き込む。
                // memOpt2)Menu callがUOで許可されるように0
                // memOpt3)title searchがUOで許可されるように0

                // PlayListを再生するコマンド
                byte[] dat1 = new byte[12];
                // The first two bytes are fixed; bytes 4 to 7 receive the target playlist's BDID
                // below.
                dat1[0] = 0x22;
                dat1[1] = 0x80;

                // PlayListのPlayItemを指定して再生するコマンド
                byte[] dat2 = new byte[12];
                // Bytes 4 to 7 receive the playlist BDID and bytes 8 to 11 the play item index.
                dat2[0] = 0x42;
                dat2[1] = 0xC1;

                ArrayList cmdlist = new ArrayList();
                // Stays 0 when no registered playlist is marked used.
                int targetID = 0;

                // 内部的に一番上に存在するメインが起動される
                // select playlist #
                foreach (PlayList playListTmp in m_playListList.Values) {
                    // Takes the first used playlist in ascending ID order; playlists added by
                    // GetPlayList as unused are skipped.
                    if (playListTmp.IsUsed) {
                        targetID = playListTmp.BDID;
                        break;
                    }
                }

                if (m_objectType == ObjectType.PlayList) {
                    // 対象のPlayListを再生にset
                    for (int i=0; i < 4; i++) {
                        // Writes the BDID big-endian: i = 0 shifts by 24, i = 3 by 0, so a BDID of
                        // 0x0102 gives bytes 00 00 01 02.
                        dat1[ 4 + i ] = (byte)( targetID >> ( 8* (3 - i)  ) );
                    }
                    cmdlist.Add(dat1);
                } else {
                    // 指定IDのplaylistを再生にset
                    for (int i=0; i < 4; i++) {
                        dat2[ 4 + i ] = (byte)( targetID >> ( 8* (3 - i)  ) );
                    }
                    // 指定IDのplayitemを再生にset
                    for (int i=0;i<4;i++) {
                        // The play item index from Collection is written the same big-endian way
                        // into bytes 8 to 11.
                        dat2[ 8 + i ] = (byte)( m_playItemIdx >> ( 8* (3 - i)  ) );
                    }
                    cmdlist.Add(dat2);
                }

                // Three movie objects in this order: object 0 carries the play command and objects
                // 1 and 2 are empty, matching the first playback, top menu and title numbers in
                // the index file.
                movieobjFile.SetMovieObject(0, 1, 1, cmdlist);
                movieobjFile.SetMovieObject(0, 1, 1, emptylist);
                movieobjFile.SetMovieObject(0, 1, 1, emptylist);
            }

            //
            // Write movie object
            //
            movieobjFile.Write(m_bdmvPath);
        }

        /// <summary>
        /// Playlist File作成
        /// </summary>
        /// <returns></returns>
        private int Generate_PlayListFile()
        {
            //
            // Create playlist file
            //
	        int ret = 0;
            // The writer receives this object as well, so it can read simulator state while
            // writing each playlist.
            MoviePlayListWriter moviePlaylistFile = new MoviePlayListWriter(this);

            // Project情報からVersionは取得
            ProjectInfoAsset projectInfo = (ProjectInfoAsset)m_projectMgr.GetProjectInfo();
            // Playlists take the same BD-ROM version as the index and movie object files.
            moviePlaylistFile.VersionNumber = projectInfo.BDROMVersion;     

            // The progress total counts every registered playlist, including unused ones that are
            // skipped.
            m_progress.SetNumberOfTotalTransaction("Writing PlayList files...", (uint)m_playListList.Count);

            for (int count = 0; count < m_playListList.Count; count++) {
                // A cancel stops the loop, logs an info message and returns -1; playlists already
                // written stay on disk.
                if (m_progress.IsCancel()) {
                    LogCtrl.OutPutByKey(LogWindowType.Simulate,LogType.Info, "MakingOfPlaylistsWasCanceled" );
                    ret=-1;
                    break;
                }
                try {
                    PlayList playlist_t2 = (PlayList)m_playListList.GetByIndex(count);
                    //使用されているPlayListのみ出力する
                    if (playlist_t2.IsUsed) {
                        // Only used playlists are written, each into BDMV\PLAYLIST.
                        moviePlaylistFile.Write(m_bdmvPath + "\\PLAYLIST", playlist_t2);
                    }
                }
                catch (Exception e) {
                    // Save as の場合は、PlaylistのFileが必ずしも必要ないので、continueする
                    if (m_mode == CreateSimulatorFileMode.Simulate) {
                        // In Simulate mode the exception leaves the loop and reaches
                        // InterfaceGenerator's catch; in Save mode it is dropped and the next
                        // playlist is tried.
                        throw e;
                    }
                }
                // Progress advances once per entry, whether the playlist was written, skipped or
                // failed.
                m_progress.UpdateProgressWappar();
            }

            return ret;
        }

        /// <summary>
        /// Sound File作成
        /// </summary>
        private void CreateSoundFile()
        {
            // The sound file is written into BDMV\AUXDATA from the project's data.
            SoundBdmv.CreateFile( m_projectMgr, m_soundPath );
        }

        /// <summary>
        ///  Certificate フォルダのファイル作成
        /// </summary>
        /// <remarks>
        /// Certificateフォルダのfileを作成して自分の作番で上書きするようにする
        /// </remarks>
        private void CreateCertificateFile( VirtualPackageAsset vp, LayoutLib layoutLib, LayoutDirEntry rootDirEntry, LayoutFileEntryListAsset fileList )
        {
            // id.bdmv is generated into the certificate folder first, then any other certificate
            // files from the layout are copied next to it.
            string exceptionMsg;

            // Certificate と id.bdmvが同じファイルを扱うようにするため
            if( !IDBdmv.CreateFile( m_projectMgr, m_certPath ).IsResultSuccess ) {
                // A failing id.bdmv write throws, which stops InterfaceGenerator's remaining
                // steps.
                exceptionMsg = string.Format("Can not output id.bdmv" );
                throw new InvalidDataException( exceptionMsg );
            }
            // The fresh id.bdmv is also copied into CERTIFICATE\BACKUP, replacing any earlier
            // copy.
            File.Copy( m_certPath + "\\id.bdmv", m_certPath + "\\BACKUP\\id.bdmv", true );


            //Search CERTIFICATE directory
            LayoutDirEntry certificateDir = null;
            // Looks only among the root's direct children for a folder named exactly CERTIFICATE,
            // with a case-sensitive comparison.
            for (int i=0; i<rootDirEntry.DirList.Count; i++) 
            {
                LayoutFileEntry fileEntry = fileList[((LayoutDirEntry)rootDirEntry.DirList[i]).DirID];
                if (fileEntry.IsDir) 
                {
                    if (fileEntry.FileName.Equals("CERTIFICATE")) 
                    {
                        certificateDir = (LayoutDirEntry)rootDirEntry.DirList[i];
                        break;
                    }                    
                }
            }
            if (certificateDir == null) 
            {
                // Without a CERTIFICATE folder in the layout nothing more is copied; the generated
                // id.bdmv and its backup remain.
                return;    //directory not found
            }

            //Get Certificate File
            ArrayList certificateFileList = new ArrayList();
            // Files directly in CERTIFICATE and files one folder level below it are collected;
            // anything deeper is ignored.
            for (int i = 0;i < certificateDir.DirList.Count;i++) {
                LayoutFileEntry fileEntry = fileList[((LayoutDirEntry)certificateDir.DirList[i]).DirID];
                if (fileEntry.IsDir) {
                    //Sub Folder配下のFile情報を取る
                    LayoutDirEntry subDir = (LayoutDirEntry)certificateDir.DirList[i];
                    for (int j = 0; j < subDir.DirList.Count; j++) {
                        LayoutFileEntry subFileEntry = fileList[((LayoutDirEntry)subDir.DirList[j]).DirID];
                        //さらに下のサブフォルダは扱わない
                        if (!subFileEntry.IsDir) {
                            string sourceFile_t = subFileEntry.SourcePath;
                            // The disc-relative path from the layout decides where under the
                            // simulator root the file lands.
                            string discSubCertificateFile_t = layoutLib.GetDiscFullPathName(subFileEntry.FileID, vp.VirtualPackageDir, fileList);
                            string execSubCertificateFile_t = this.m_simulatorRootPath;
                            // id.bdmvはspecialなので、ここで扱わない
                            if (!discSubCertificateFile_t.EndsWith("id.bdmv")) {
                                // A backslash is added only when the root path does not already
                                // end with one, so the join never doubles it.
                                if (!(execSubCertificateFile_t[execSubCertificateFile_t.Length - 1]).Equals( '\\' )) {
                                    execSubCertificateFile_t += "\\";
                                }
                                execSubCertificateFile_t += discSubCertificateFile_t;
                                // Each entry is a two-element array: index 0 the source file and
                                // index 1 the destination under the simulator root.
                                string[] subSourceDest = new string[2];
                                subSourceDest[0] = sourceFile_t;
                                subSourceDest[1] = execSubCertificateFile_t;
                                certificateFileList.Add(subSourceDest);
                            }
                        }
                    }
                }
                else {
                    //general file
                    string[] sourceDest = new string[2];
                    //source file
                    sourceDest[0] = fileEntry.SourcePath; 
                    //destination file
                    string discCertificateFile_t = layoutLib.GetDiscFullPathName(fileEntry.FileID, vp.VirtualPackageDir, fileList);
                    // Same join as in the subfolder branch; files whose disc path ends with
                    // id.bdmv are skipped because that file was generated above.
                    string execCertificateFile_t = this.m_simulatorRootPath;
                    // id.bdmvはspecialなので、ここで扱わない
                    if (!discCertificateFile_t.EndsWith("id.bdmv")) {
                        // If the last character of execCertificateFile_t is not equal '\\' ,to connect
                        if (!(execCertificateFile_t[execCertificateFile_t.Length - 1]).Equals( '\\' )) {
                            execCertificateFile_t += "\\";
                        }
                        execCertificateFile_t += discCertificateFile_t;
                        sourceDest[1] = execCertificateFile_t;
                        certificateFileList.Add(sourceDest);
                    }
                }                    
            }

            //copy file
            if (certificateFileList.Count > 0) {
                for (int i=0;i<certificateFileList.Count;i++) {
                    string[] sourceDest = (string[])certificateFileList[i];
                    // Clears the read-only attribute on an existing destination first, because
                    // File.Copy with overwrite fails on a read-only target.
                    if (File.Exists(sourceDest[1])) {
                        //read only属性を削除
                        FileAttributes attributes = File.GetAttributes(sourceDest[1]);
                        attributes = attributes & ~FileAttributes.ReadOnly;
                        File.SetAttributes(sourceDest[1],attributes);
                    }
                    // Copies with overwrite; a missing source or destination folder makes
                    // File.Copy throw into InterfaceGenerator's catch.
                    File.Copy(sourceDest[0],sourceDest[1],true);
                }
            }
        }

        /// <summary>
        /// FONT.INDEX(dvb.fontindex)のコピー処理
        /// </summary>
        private void CreateFontIndex( VirtualPackageAsset vp, LayoutLib layoutLib, LayoutDirEntry rootDirEntry, LayoutFileEntryListAsset fileList )
        {
            //Search BDMV directory
            LayoutDirEntry bdmvDir_t = null;
            // The extra loop condition ends the outer loop once the inner search has found
            // BDMV\AUXDATA, since the inner break leaves only the inner loop.
            for (int i=0; i<rootDirEntry.DirList.Count && bdmvDir_t == null; i++) 
            {
                LayoutFileEntry fileEntry = fileList[((LayoutDirEntry)rootDirEntry.DirList[i]).DirID];
                if (fileEntry.IsDir) 
                {
                    if (fileEntry.FileName.Equals("BDMV")) 
                    {
                        LayoutDirEntry dirEntry_t = (LayoutDirEntry)rootDirEntry.DirList[i];
                        for (int j=0; j < dirEntry_t.DirList.Count; j++) 
                        {
                            LayoutFileEntry fileEntry_t = fileList[((LayoutDirEntry)dirEntry_t.DirList[j]).DirID];
                            if (fileEntry_t.IsDir) 
                            {
                                if (fileEntry_t.FileName.Equals("AUXDATA")) 
                                {
                                    bdmvDir_t = (LayoutDirEntry)dirEntry_t.DirList[j];
                                    break;
                                }                    
                            }
                        }
                    }                    
                }
            }
            if (bdmvDir_t == null) 
            {
                // Without BDMV\AUXDATA in the layout there is nothing to copy.
                return;    //directory not found
            }
            
            for (int i = 0; i < bdmvDir_t.DirList.Count; i++) {
                LayoutFileEntry fileEntry = fileList[((LayoutDirEntry)bdmvDir_t.DirList[i]).DirID];
                // Entries with a null source path are skipped; only the first source ending with
                // dvb.fontindex is copied, then the loop ends.
                if (fileEntry.SourcePath != null && fileEntry.SourcePath.EndsWith("dvb.fontindex")) {
                    string discFontIndexFile = layoutLib.GetDiscFullPathName( fileEntry.FileID, vp.VirtualPackageDir, fileList );
                    // Unlike the certificate copy, a backslash is always inserted between the root
                    // and the disc path.
                    string execFontDirName = this.m_simulatorRootPath + "\\" + discFontIndexFile;
                    // Read-only is cleared on an existing target so the overwriting copy can
                    // succeed.
                    if (File.Exists(execFontDirName)) {
                        //read only属性を削除
                        FileAttributes attributes = File.GetAttributes(execFontDirName);
                        attributes = attributes & ~FileAttributes.ReadOnly;
                        File.SetAttributes(execFontDirName,attributes);
                    }
                    File.Copy(fileEntry.SourcePath,execFontDirName,true);
                    break;
                }                    
            }
        }

        /// <summary>
        /// BDJ Fileのコピー処理
        /// </summary>
        /// <param name="bdjo">BDJ Object 情報</param>
        private void CopyBDJFile( BDJObject bdjo)
        {
            // A missing .bdjo source only logs a warning; index generation carries on without the
            // file.
            if(System.IO.File.Exists(bdjo.FilePath))
            {
                string copyTarget;
                // The destination is BDMV\BDJO, named from the object's BDJO file name plus .bdjo,
                // and any existing file is replaced.
                copyTarget = m_bdmvPath + "\\BDJO\\" + bdjo.GetBDJOFileName() + ".bdjo";
                File.Copy(bdjo.FilePath, copyTarget, true);
            }
            else
            {
                LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Warning, "BDJObjectFileNotFound", bdjo.FilePath);
            }
        }

        /// <summary>
        /// JAR Fileのコピー処理
        /// </summary>
        /// <param name="vp">ボリューム情報</param>
        /// <param name="layoutLib">Multipath解析Class</param>
        /// <param name="rootDirEntry">Multipath Directory情報</param>
        /// <param name="fileList">Multipath File情報</param>
        private void CreateJARFiles( VirtualPackageAsset vp, LayoutLib layoutLib, LayoutDirEntry rootDirEntry, LayoutFileEntryListAsset fileList )
        {
            //Search JAR File
            LayoutDirEntry jFile = vp.GetDirEntry((int)DefaultDiscEntryID.JAR);
            // Without the JAR entry in the virtual package there is nothing to copy.
            if (jFile == null) {
                return;    //Not found JAR directory
            }
            //ProjectからJAR一覧を取得
            ArrayList jarFiles = m_projectMgr.GetJarAll();

            //Get JAR File
            ArrayList jarAssetList = new ArrayList();
            // Files directly in the JAR folder and in its direct subfolders are collected; deeper
            // levels are skipped.
            for (int i = 0; i < jFile.DirList.Count; i++) {
                LayoutFileEntry fileEntry = fileList[((LayoutDirEntry)jFile.DirList[i]).DirID];

                //Directory Case
                if (fileEntry.IsDir) {
                    //xxxx Folder ansのための制御
                    string createTargetDirPath = m_bdmvPath + "\\JAR\\" + fileEntry.FileName;
                    // Each layout subfolder gets a folder of the same name under BDMV\JAR before
                    // its files are copied.
                    if (!Directory.Exists(createTargetDirPath)) {
                        Directory.CreateDirectory(createTargetDirPath);
                    }

                    //Sub Folder配下のFile情報を取る
                    LayoutDirEntry sFile = (LayoutDirEntry)jFile.DirList[i];
                    for(int j = 0; j < sFile.DirList.Count; j++) {
                        LayoutFileEntry sFileE = fileList[((LayoutDirEntry)sFile.DirList[j]).DirID];
                        //サブフォルダは存在しない仕様のため、再取得しない
                        if (sFileE.IsDir) {
                            LayoutDirEntry sFileC = (LayoutDirEntry)sFile.DirList[j];
                        }
                        else {
                            string sourceJarFilePath;
                            // Files of the JAR type take their source from the matching project
                            // JAR; other files use their own source path from the layout.
                            if (sFileE.FileType == BDROM_FILETYPE.JAR) {
                                sourceJarFilePath = GetJarFilePath(jarFiles, sFileE);
                            }
                            else {
                                sourceJarFilePath = sFileE.SourcePath;
                            }

                            string discJarFilePath = layoutLib.GetDiscFullPathName( sFileE.FileID, vp.VirtualPackageDir, fileList );
                            // The destination joins the simulator root and the disc path with a
                            // backslash.
                            string execJarFilePath = this.m_simulatorRootPath + "\\" + discJarFilePath;
                            string[] sourceDest = new string[2];
                            sourceDest[0] = sourceJarFilePath;
                            sourceDest[1] = execJarFilePath;
                            jarAssetList.Add( sourceDest );
                        }
                    }
                }
                else {
                    // Files directly in the JAR folder are always resolved as project JARs, so a
                    // name matching no project JAR throws.
                    string sourceJarFilePath = GetJarFilePath(jarFiles, fileEntry);
                    string discJarFilePath = layoutLib.GetDiscFullPathName( fileEntry.FileID, vp.VirtualPackageDir, fileList );
                    string execJarFilePath = this.m_simulatorRootPath + "\\" + discJarFilePath;
                    string[] sourceDest = new string[2];
                    sourceDest[0] = sourceJarFilePath;
                    sourceDest[1] = execJarFilePath;
                    jarAssetList.Add( sourceDest );
                }
            }
            
            //copy file
            if (jarAssetList.Count > 0) {
                //JAR のみCopyして終わり。
                for (int i=0;i<jarAssetList.Count;i++) {
                    string[] sourceDest = (string[])jarAssetList[i];
                    // Read-only is cleared on an existing destination so the overwriting copy
                    // succeeds.
                    if (File.Exists(sourceDest[1])) {
                        //read only属性を削除
                        FileAttributes attributes = File.GetAttributes( sourceDest[1] );
                        attributes = attributes & ~FileAttributes.ReadOnly;
                        File.SetAttributes( sourceDest[1], attributes );
                    }
                    File.Copy( sourceDest[0], sourceDest[1], true );
                }
            }
        }
        
        /// <summary>
        /// JARのIDを探索してPath情報を取得
        /// </summary>
        /// <param name="jarAssetList">JARアセット一覧</param>
        /// <param name="fileEntry">JAR情報</param>
        /// <returns>JAR File Path</returns>
        private string GetJarFilePath(ArrayList jarAssetList, LayoutFileEntry fileEntry)
        {
            // Stays null unless some project JAR's name matches the layout file name.
            string sourceJarFilePath = null;
            //JAR File名が製品マネージャにあるJAR Fileと一致するか
            foreach (Jar jarFile in jarAssetList) {
                // Compares case-insensitively against the JAR's BDID as five digits plus .jar, so
                // BDID 42 matches 00042.jar; the first match wins.
                if (string.Compare( fileEntry.FileName, jarFile.BDID.ToString( "00000" ) + ".jar", true ) == 0)
                {
                    sourceJarFilePath = jarFile.FilePath;
                    break;
                }                    
            }

            //原本が見つからないといけないはずだからExceptionにしておけ
            if (sourceJarFilePath == null) {
                // No matching project JAR throws, which ends the JAR copy and InterfaceGenerator's
                // try block.
                string exceptionMsg = string.Format("Not found a original JAR file[{0}]", fileEntry.FileName);
                throw new InvalidDataException(exceptionMsg);
            }

            return sourceJarFilePath;
        }

        /// <summary>
        /// Playlist Verify
        /// </summary>
        private AuthAppResult VerifyPlayLists()
        {
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);   //返却値

            // The loop also ends as soon as the verifier returns a failing result for a playlist.
            for (int count = 0; count < m_playListList.Count && ret.IsResultSuccess; count++) {
                //Verify対象のPlayListのClipListになるように毎度更新する(ClipのClip構造変更でVerify Error対応。
                m_streamVerifier.ClipList = m_clipList;
                PlayList targetPlayList = (PlayList)m_playListList.GetByIndex(count);

                //to use stream
                if ( targetPlayList.IsUsed ) {
                    // Verify PlayList
                    ret = m_streamVerifier.VerifyBDSpecPlayList(targetPlayList);

                    // A non-empty error list is logged in full before deciding whether the
                    // playlist fails.
                    if (m_streamVerifier.ErrorList.Count != 0) {
                        //エラーが出ていたら、Logを出力する
                        m_streamVerifier.OutPutLog();

                        //目的の箇所だけ例外にし、目的以外の場所がエラーになっている場合は表示を抑制させるためのFlag
                        bool isOccurOtherError = true;
                        // The flag stays true only when every error has the code
                        // Verify_ClusterError_NbOfClusterError; then only the verifier's log is
                        // shown and this method does not add its own error.
                        foreach (BDSpecVerifier.ErrorStatus errstate in m_streamVerifier.ErrorList) {
                            if (errstate.errCode != AuthAppResultCode.Verify_ClusterError_NbOfClusterError) {
                                isOccurOtherError = false;
                                break;
                            }
                        }

                        if (!isOccurOtherError) {
                            // Any other error code logs a playlist verify error naming the
                            // playlist.
                            LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "PlayListVerifyError", targetPlayList.Name);

                            // シミュレータの場合は、エラーならば停止させる
                            if (m_mode == CreateSimulatorFileMode.Simulate) {
                                // Only Simulate mode fails the result and stops; in Save mode the
                                // loop continues with the verifier's result.
                                ret.Code = AuthAppResultCode.Error;
                                break;
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Time code処理(仕様で時間が狂わないようにする)
        /// </summary>
        private AuthAppResult AdjustTimeCode()
        {
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);	//返却値

            // Only used playlists take part in the time adjustment; all registered clips are
            // passed along.
            try {
                // time adjust 処理用にPlaylistのListを作成する
                SortedList usedPlayListList = new SortedList();

                // to use playlist 
                IDictionaryEnumerator pEnumed = m_playListList.GetEnumerator();
                while (pEnumed.MoveNext()) {
                    PlayList playList = (PlayList)pEnumed.Value;
                    if (playList.IsUsed) {
                        // Keyed by playlist ID, so the adjustment sees them in the same order as
                        // m_playListList.
                        usedPlayListList.Add(playList.ID, playList);
                    }
                }
                
                // time code adjust
                if (!(ret = ExternalAdjustTimeLib.AdjustInActualTime( usedPlayListList, m_clipList, m_projectMgr )).IsResultSuccess) {
                    // Throwing routes the library's failure message through the mode-dependent
                    // handling in the catch.
                    throw new InvalidDataException(ret.Message);
                }
            }
            catch (Exception e) {
                // Save as の場合は、IASの出力は必ずしも必要ないので、警告発信だけにする
                if (m_mode == CreateSimulatorFileMode.Simulate) {
                    // In Simulate mode the failure is logged and the result fails.
                    LogCtrl.OutPut(LogWindowType.Simulate, LogType.Error, e.Message);
                    ret.Code = AuthAppResultCode.Error;
                } else {
                    // In Save mode the failure is only a warning, and the failure code returned by
                    // the library gives way to success.
                    LogCtrl.OutPut(LogWindowType.Simulate, LogType.Warning, e.Message);
                    ret.Code = AuthAppResultCode.Success;
                }
            }

            return ret;
        }

		/// <summary>
        /// 指定されたPlayListをm_playListListにRegistする
        /// </summary>
        /// <remarks>
        /// 既に追加されている場合は、Registしない
        /// </remarks>
        private void RegistPlayList(PlayList playList)
        {
            // A playlist already in the list is left as it is, including its IsUsed flag, so one
            // added as unused by GetPlayList stays unused here.
            if (!m_playListList.Contains(playList.ID)) {
                m_playListList.Add(playList.ID, playList);
                playList.IsUsed = true;
            }
        }

        /// <summary>
        /// 指定されたClipInfoをm_clipListにRegistする
        /// </summary>
        private void RegistClip(ClipInfo clipInfo)
        {
            //--------
            // Warning
            //--------
            // 仕様上あるべきStreamが無い場合があるので、記載しておく
            // MUX向けにDefactolでStreamが生成されるので、それ向けの処理は必要ない。
            if (clipInfo.ApplicationType == ClipInfo.ApplicationTypes.MovieApplication
                || clipInfo.ApplicationType == ClipInfo.ApplicationTypes.MovieApplication
                || clipInfo.ApplicationType == ClipInfo.ApplicationTypes.MovieApplication) {
                // A clip missing the stream its application type expects only gets a warning; it
                // is still registered below.
                if (clipInfo.VideoStreamNum == 0) {
                    LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Warning, "NoValidVideoAssetIsRegisteredInClip", clipInfo.Name);
                }
            }
            else if (clipInfo.ApplicationType == ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath) {
                // Element-stream path clips are expected to carry a primary audio stream.
                if (clipInfo.PrimaryAudioStreamNum == 0) {
                    LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Warning, "NoValidPrimaryAudioAssetIsRegisteredInClip", clipInfo.Name);
                }
            }
            else if (clipInfo.ApplicationType == ClipInfo.ApplicationTypes.PopupMenu) {
                // Popup menu clips are expected to carry an interactive graphics stream.
                if (clipInfo.IGStreamNum == 0) {
                    LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Warning, "NoValidIGAssetIsRegisteredInClip", clipInfo.Name);
                }
            }
            else if (clipInfo.ApplicationType == ClipInfo.ApplicationTypes.TextSubtitle) {
                // Text subtitle clips are expected to carry a text subtitle stream.
                if (clipInfo.TextSTStreamNum == 0) {
                    LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Warning, "NoValidTextSTAssetIsRegisteredInClip", clipInfo.Name);
                }
            }

            //SimulatorClipのExtensionにnewする
            m_clipList.Add(clipInfo.ID, clipInfo);
            // Every registered clip gets a new ClipExtension, so SetReferred, SetPartial and
            // SetMainPathPresentationStartTime can later cast and write it; callers check Contains
            // first because SortedList.Add throws on a duplicate ID.
            clipInfo.SimulatorExtension = new ClipExtension();
        }
        #endregion

        #region Public Methods 2

        /// <summary>
        /// 指定されたStreamObjectのAssetを返却
        /// </summary>
        public AbstractAsset GetStreamAsset(PlayList playList,PlayItem playItem,PlayItemStreamInf streamInf)
        {
            //同期した結果のClipInfoを取得
            ClipInfo clipInfo = null;
            // Stays null unless one of the three known entry types matches.
            ClipStreamInfo clipStreamInfo = null;
            // Stream entries used by the play item read the clip from PartialClipList, where the
            // play item's clip ID may already point at a partial clip made by PartialClip.
            if (streamInf.StreamEntry.EntryType == StreamEntryType.UsedByPlayItem) {
                //type1ならば、playitemから取る
                clipInfo = this.GetPartialClipInfo(playItem);
                // The stream is found in that clip by the PID the stream entry refers to.
                clipStreamInfo = clipInfo.GetClipStreamInfo(streamInf.StreamEntry.Type1Inf.ref_to_stream_PID_of_mainClip);
            }
            else if (streamInf.StreamEntry.EntryType == StreamEntryType.UsedBySubPath) {
                // Sub path entries resolve their clip stream through ClipStreamLib, which receives
                // the partial clip list by reference.
                SortedList list = PartialClipList;
                clipStreamInfo = ClipStreamLib.GetClipStreamInfoFromStreamEntry(playList, playItem, streamInf.StreamEntry, m_projectMgr, ref list);
            }
            else if (streamInf.StreamEntry.EntryType == StreamEntryType.UsedBySubPathInMux) {
                SortedList list = PartialClipList;
                clipStreamInfo = ClipStreamLib.GetClipStreamInfoFromStreamEntry(playList, playItem, streamInf.StreamEntry, m_projectMgr, ref list);
            }
            else {
                // Any other entry type throws, naming the stream entry's PID.
                throw new InvalidDataException(string.Format("ESPID={0}. Detected entry that entry type is other what expected", streamInf.StreamEntryType_PID));
            }
            // The asset of the chosen clip stream is returned as it is.
            return (AbstractAsset)clipStreamInfo.StreamAsset;
        }

        /// <summary>
        /// 対象Assetが含まれているClipIdを元に、ClipList(製品管理マネージャからとったもの)からclipinfo情報を取得する
        /// </summary>
        /// <param name="asset">Assetクラスの派生(playitemクラスとかsubplayitemクラスとか)</param>
        /// <returns></returns>
        public ClipInfo GetClipInfo(object asset)
        {
            ClipInfo clipinfo = null;
            // Only play items, sub play items, angles and multi-clip entries supply an ID; any
            // other object leaves the ID at 0.
            long targetID = 0;
            if (asset is PlayItem) {
                targetID = ( (PlayItem)asset ).ClipInfoID;
            }
            else if (asset is SubPlayItem) {
                targetID = ( (SubPlayItem)asset ).ClipInfoID;
            }
            else if (asset is PlayItem.Angle) {
                targetID = ( (PlayItem.Angle)asset ).ClipInfoID;
            }
            else if (asset is SubPlayItem.MultiClipEntries) {
                targetID = ( (SubPlayItem.MultiClipEntries)asset ).ClipInfoID;
            }

            // The collected list is checked first, so a clip is fetched from the project and
            // registered only once.
            if( m_clipList.Contains( targetID ) )
            {
                clipinfo = (ClipInfo)m_clipList[targetID];
            }
            else {
                clipinfo = (ClipInfo)m_projectMgr.GetClipInfo(targetID);
                if (clipinfo != null) {
                    // A clip fetched from the project is registered at once, which gives it a
                    // ClipExtension and adds it to m_clipList.
                    RegistClip(clipinfo);
                }
            }

            if (clipinfo == null) {
                // When no clip exists the message is built from the object's name through
                // IAssetObject, logged as an error, and thrown as DataNotFoundException.
                string msg = string.Format(MessageResourceAccessor.GetMessage("DoesNotHaveClip"),((IAssetObject)asset).Name);
                LogCtrl.OutPut(LogWindowType.Simulate, LogType.Error, msg);
                throw new DataNotFoundException(msg);
            }
            return clipinfo;
        }

        /// <summary>
        /// 対象Assetが含まれているClipIdを元に、ClipList(Partial Clip情報そのものを取得する)
        /// </summary>
        /// <param name="asset">Assetクラスの派生(playitemクラスとかsubplayitemクラスとか)</param>
        /// <returns></returns>
        public ClipInfo GetPartialClipInfo(object asset)
        {
            ClipInfo clipinfo = null;
            long targetID = 0;
            // Same ID selection as GetClipInfo, but the lookup below is in the partial clip list
            // only.
            if (asset is PlayItem) {
                targetID = ( (PlayItem)asset ).ClipInfoID;
            }
            else if (asset is SubPlayItem) {
                targetID = ( (SubPlayItem)asset ).ClipInfoID;
            }
            else if (asset is PlayItem.Angle) {
                targetID = ( (PlayItem.Angle)asset ).ClipInfoID;
            }
            else if (asset is SubPlayItem.MultiClipEntries) {
                targetID = ( (SubPlayItem.MultiClipEntries)asset ).ClipInfoID;
            }

            // The partial list starts with every collected clip under its own ID, so unchanged
            // clips are found here too; there is no fallback to the project.
            if( PartialClipList.Contains( targetID ) )
            {
                clipinfo = (ClipInfo)PartialClipList[targetID];
            }
            else {
                // A missing clip is logged and thrown as an internal error naming the object.
                string msg = string.Format(MessageResourceAccessor.GetMessage("InternalError_ItemClipNotFound"),((IAssetObject)asset).Name);
                LogCtrl.OutPut(LogWindowType.Simulate, LogType.Error, msg);
                throw new DataNotFoundException(msg);
            }
            return clipinfo;
        }

        /// <summary>
        /// MUIファイル名を取得
        /// </summary>
        /// <remarks>
        /// Graphics系Streamとそれ以外のStreamはfile名が異なる
        /// </remarks>
        public static string GetMUIFilePath(AbstractAsset asset) {
            // Graphics and text subtitle assets keep their full file name and add .mui; other
            // assets replace their last four characters.
            string muiFilePath = null;
            
            // getmuifilepath the graphics stream
            if (asset.CodingType == CodingType.InteractiveGraphics
                || asset.CodingType == CodingType.PresentionGraphics
                    || asset.CodingType == CodingType.TextSubtitle
                )
            {
                // For example, a path ending in subtitle.xml becomes subtitle.xml.mui.
                muiFilePath = asset.FilePath + ".mui";
            }

            // other streams
            else
            {
                // For example, video.avc becomes video.mui; a path shorter than four characters
                // makes Substring throw.
                muiFilePath = asset.FilePath.Substring(0, asset.FilePath.Length - 4) + ".mui";
            }

            return muiFilePath;
        }

        /// <summary>
        /// 指定したPlayListを取得(ローカルキー検索あり)
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="isLocalOnly">内部キャッシュのみから返信するか</param>
        /// <returns>Playlist object</returns>
        public PlayList GetPlayList(long ID, bool isLocalOnly)
        {
            PlayList pl = null;
            // The local cache is checked first; a cached playlist is returned whatever its IsUsed
            // flag.
            if (m_playListList.Contains(ID)) {
                pl = (PlayList)m_playListList[ID];
            }
            else if (!isLocalOnly) {
                // Only when local lookups are not forced is the project asked; the result is
                // cached and marked unused, so the file writers and movie object selection skip
                // it.
                pl = (PlayList)m_projectMgr.GetPlayList(ID);
                m_playListList.Add(ID, pl);
                pl.IsUsed = false;
            }

            return pl;
        }
        #endregion

        #region Instance Method

        /// <summary>
        /// Projectに存在するすべてのPlayListをRegistする
        /// </summary>
        private AuthAppResult RegistPlayListAll()
        {
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);

            // PlayList情報の取得
            // 存在するPlayList分回す
            int playListCount = m_projectMgr.GetNumberOfPlayLists();
            // Project playlist IDs need not be contiguous, so IDs are probed upward from 0 until
            // as many playlists as the project reports have been found.
            int currentPlayListNum = 0;
            long playListId = 0;
            // With a count of 3 and IDs 0, 2 and 5, IDs 0 through 5 are probed and IDs 1, 3 and 4
            // return null and are skipped.
            while (currentPlayListNum < playListCount) {
                PlayList listTmp = (PlayList)m_projectMgr.GetPlayList(playListId);
                if (listTmp != null) {
                    RegistPlayList(listTmp);
                    currentPlayListNum++;
                }
                playListId++;
            }
            return ret;
        }

		/// <summary>
        /// Partial High Profile 対応部分
        /// </summary>
        private AuthAppResult CreatePartialMUI()
        {
            // Stays success unless a MUI generation fails, which ends the stream scan.
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);

            // The manager collects every MUI request below and writes the results in Update at the
            // end.
            m_partialMUIManager = new PartialMUIManager(m_projectMgr,m_progress.ProgressBar, ModuleType.simulate);

            // not used playlist header info
            Hashtable notUsedPlayListList = new Hashtable();
            // Projectの全clipが対象
            ArrayList allClipList = m_projectMgr.GetAllClipInfo();
            // Every clip in the project is scanned, not only those collected for simulation.
            foreach (ClipInfo clip_org in allClipList) {
                ClipInfo clip_new = null;
                bool isPlayItemRef = false;
                // The collected instance is preferred, and only collected clips count as
                // referenced by a play item for the NoCP list below.
                if (m_clipList.Contains(clip_org.ID)) {
                    clip_new = (ClipInfo)m_clipList[clip_org.ID];
                    isPlayItemRef = true;
                }
                else {
                    clip_new = clip_org;
                }

                // SeamlessConnectionで参照されるClipかどうか判定する
				bool isSeamlessConnectionClip = IsSeamlessConnectionClip(clip_new, notUsedPlayListList);

                // The stream lists are indexed by stream type number; only the indexes in typeList
                // are scanned.
                ArrayList[] streamInfoLists = clip_new.GetClipStreamInfList();

                // The main video is resolved once per clip and is used both for the clean break
                // test and for MUI generation.
                ClipStreamInfo associatedMainVideo = GetAssociatedMainVideo(clip_new);
                ArrayList typeList = new ArrayList();
                typeList.Add(0);    //Video
                typeList.Add(1);    //Audio
                typeList.Add(5);    //Text Subtitle
                typeList.Add(6);    //IG

                // Once a generation fails, the remaining types of this clip and, through this same
                // condition, all later clips are skipped.
                for (int count = 0; count < typeList.Count && ret.IsResultSuccess; count++) {
                    int objectType = (int)typeList[count];
                    ArrayList streamInfoList = streamInfoLists[objectType];
                    for (int i = 0; i < streamInfoList.Count; i++) {
                        ClipStreamInfo stream = (ClipStreamInfo)streamInfoList[i];
                        ClipStreamInfo.StreamTimeInf timeInf = stream.TimeInf;

                        bool isCleanBreak = false;
                        
                        //* PartialGenerateをする前にCleanBreakOffsetを算出する
                        if (isSeamlessConnectionClip && ( stream.StreamObjectType == ObjectType.Audio ) ) {
                            // Only audio streams of clips in a seamless connection are tested for
                            // a clean break.
                            isCleanBreak = IsCleanBreak(associatedMainVideo, stream);
                        }

                        // A MUI is generated when the stream's time range is partial or the audio
                        // ends exactly with the main video.
                        if (IsPartial(timeInf) || isCleanBreak) {
                            ret = m_partialMUIManager.CreateMUIFileByMUIGenerator(stream, isCleanBreak, associatedMainVideo);
                            if (!ret.IsResultSuccess) {
                                // A not-supported result is logged as info, yet it still counts as
                                // a failure and ends the scan.
                                if (ret.Code == AuthAppResultCode.Simurator_NotSupportedError) {
                                    LogCtrl.OutPut(LogWindowType.Simulate, LogType.Info, ret.Message);
                                    break;
                                }
                                else {
                                    // Any other failure is logged as an error and also ends the
                                    // scan.
                                    LogCtrl.OutPut(LogWindowType.Simulate, LogType.Error, ret.Message);
                                    break;
                                }
                            }

                            // NoCP format向けに、Partial Clipならば、Partial Stream情報をRegist
                            if (isPlayItemRef) {
                                // Only streams of collected clips are kept for PartialAssetList.
                                m_partialStreamInfoList.Add(stream);
                            }
                        }
                    } // for
                } // for
            }

            // Runs even after a failure, so MUI requests made so far are still processed.
            m_partialMUIManager.Update();

            return ret;
        }

        /// <summary>
        /// CleanBreakOffsetを算出するための事前処理
        /// </summary>
        private bool IsCleanBreak(ClipStreamInfo mainVideo, ClipStreamInfo audio)
        {
            bool isCleanBreak = false;

            // Without a main video the audio is never a clean break.
            if (mainVideo != null) {
                VideoFrameRate vrate = ((VideoAsset)mainVideo.StreamAsset).FrameRateCode;
                // The video duration is converted by its frame rate into the time base the audio
                // values are compared in.
                ulong videoTime = ExternalAdjustTimeLib.ConvertActualSTC(mainVideo.TimeInf.Duration, vrate);

                // Needs exact equality: a converted video time of 900000 with audio offset 1500
                // and duration 898500 counts as a clean break, one unit less does not.
                if (videoTime == audio.TimeInf.OffsetFromVideo + audio.TimeInf.Duration) {
                    isCleanBreak = true;
                }
            }

            return isCleanBreak;
        }

        /// <summary>
        /// 指定されたClipがPlayItemから参照される場合にSeamlessConnectionClipかどうかを判定する
        /// </summary>
        private bool IsSeamlessConnectionClip(ClipInfo clip, Hashtable notUsedPlayListList)
        {
            // Play item references are checked first; sub play item references are looked at only
            // when the clip has no play item reference at all.
            if (clip.AllPlayItemRefs.Count > 0) {
                for (int playItemRefNum = 0; playItemRefNum < clip.AllPlayItemRefs.Count; playItemRefNum++) {
                    ClipInfo.RefPlayItemInfo playItemRef = (ClipInfo.RefPlayItemInfo)clip.AllPlayItemRefs[playItemRefNum];

                    PlayList playList = GetPlayListForSeamlessConnectionCheck(playItemRef.PlayListID, notUsedPlayListList);
                    int playItemIdx = playList.GetPlayItemIndex(playItemRef.PlayItemID);
                    // The clip counts as seamless when the item after it connects seamlessly; with
                    // three items, an item at index 1 checks item 2, while the last item checks
                    // nothing.
                    if (playList.Number_of_PlayItems > 1 && playItemIdx < playList.Number_of_PlayItems - 1) {
                        PlayItem nextPlayItem = playList.GetPlayItemByIdx(playItemIdx + 1);
                        if (nextPlayItem.Connection_condition == ConnectionCondition.Seamless) {
                            return true;
                        }
                    }
                }
            }
            else if (clip.AllSubPlayItemRefs.Count > 0) {
                for (int subPlayItemRefNum = 0; subPlayItemRefNum < clip.AllSubPlayItemRefs.Count; subPlayItemRefNum++) {
                    // The reference relationships are only correct with SubPath 
                    ClipInfo.RefSubPlayItemInfo subPlayItemRef = (ClipInfo.RefSubPlayItemInfo)clip.AllSubPlayItemRefs[subPlayItemRefNum];

                    PlayList playList = GetPlayListForSeamlessConnectionCheck(subPlayItemRef.PlayListID, notUsedPlayListList);
                    // The sub path and item index are looked up by the IDs stored in the
                    // reference.
                    SubPath targetSubPath = playList.GetSubPathByID(subPlayItemRef.SubPathID);
                    int subPlayItemIdx = targetSubPath.GetSubPlayItemIdxByID(subPlayItemRef.SubPlayItemID);

                    if (targetSubPath.Number_of_SubPlayItems > 1 && subPlayItemIdx < targetSubPath.Number_of_SubPlayItems - 1) {
                        SubPlayItem nextSubPlayItem = targetSubPath.GetSubPlayItemByIdx(subPlayItemIdx + 1);
                        // Same rule for sub paths: the following sub play item's connection
                        // condition decides.
                        if (nextSubPlayItem.Sp_Connection_Condition == SpConnectionCondition.Seamless) {
                            return true;
                        }
                    }
                }
            }

            // No seamless following item was found in any reference.
            return false;
        }

        /// <summary>
        ///  Seamless判定用にPlayListを取得する(非使用PlayListはローカルに保持する)
        /// </summary>
        private PlayList GetPlayListForSeamlessConnectionCheck(long id, Hashtable notUsedPlayListList)
        {
            // The local-only lookup never adds to m_playListList or touches IsUsed.
            PlayList playList = this.GetPlayList(id, true);
            if (playList == null) {
                if (notUsedPlayListList.Contains(id)) {
                    playList = (PlayList)notUsedPlayListList[id];
                }
                else {
                    // A playlist not registered for simulation is fetched once and kept in the
                    // table for the rest of this CreatePartialMUI run.
                    playList = (PlayList)m_projectMgr.GetPlayList(id);
                    notUsedPlayListList.Add(id, playList);
                }
            }
            return playList;
        }

        /// <summary>
        /// 指定されたClipに対して、紐づくMainVideoを取得する
        /// </summary>
        private ClipStreamInfo GetAssociatedMainVideo(ClipInfo clip)
        {
            ClipStreamInfo mainVideoStream = null;
            // For movie application clips the clip's own video stream is the main video.
            if (clip.ApplicationType == ClipInfo.ApplicationTypes.MovieApplication || clip.ApplicationType == ClipInfo.ApplicationTypes.MovieApplication) {
                mainVideoStream = clip.VideoStream;
            }
            else if (clip.ApplicationType == ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath) {
                // In any case, assigned mainVideo will be single.
                if (clip.AllSubPlayItemRefs.Count != 0) {
                    // Only the first sub play item reference is used; the non-local lookup may add
                    // that playlist to m_playListList marked unused.
                    PlayList playList = this.GetPlayList(((ClipInfo.RefSubPlayItemInfo)clip.AllSubPlayItemRefs[0]).PlayListID, false);
                    SubPath subPath = playList.GetSubPathByID(((ClipInfo.RefSubPlayItemInfo)clip.AllSubPlayItemRefs[0]).SubPathID);
                    SubPlayItem subPlayItem = subPath.GetSubPlayItemByID(((ClipInfo.RefSubPlayItemInfo)clip.AllSubPlayItemRefs[0]).SubPlayItemID);
                    // Only the out-of-mux synchronous picture-in-picture sub path type gets a main
                    // video from another clip.
                    if (playList != null && subPath != null && subPlayItem != null && subPath.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES) {
                        // The synchronised play item is taken by its index in the main path.
                        PlayItem syncPlayItem = playList.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);
                        if (syncPlayItem != null && syncPlayItem.HasClip) {
                            // GetClipInfo registers the main clip in m_clipList if it was not
                            // collected yet, and throws if it does not exist.
                            ClipInfo mainClip = this.GetClipInfo(syncPlayItem);
                            if (mainClip != null) {
                                int subPlayItemIdx = subPath.GetSubPlayItemIdxByID(subPlayItem.ID);
                                // The main clip's video is returned only when the next sub play
                                // item connects seamlessly; otherwise the result stays null.
                                if (subPlayItemIdx < subPath.Number_of_SubPlayItems - 1) {
                                    SubPlayItem nextSubPlayItem = subPath.GetSubPlayItemByIdx(subPlayItemIdx + 1);
                                    if (nextSubPlayItem.Sp_Connection_Condition == SpConnectionCondition.Seamless) {
                                        mainVideoStream = mainClip.VideoStream;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return mainVideoStream;
        }

        /// <summary>
        /// PESが壊れた状態で出力されるのでESを置き換えてやる。
        /// </summary>
        /// <returns></returns>
        private AuthAppResult AdjustESPTS()
        {
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);

            // The control works on all registered playlists and clips, including the partial MUIs
            // made just before in Verify.
            m_esPTSAdjustCtrl = new ESPTSAdjustCtrl(m_projectMgr,m_playListList, m_clipList, ModuleType.simulate, m_progress.ProgressBar);
            if (!(ret = m_esPTSAdjustCtrl.Adjust()).IsResultSuccess) {
                // A not-supported result is logged as info and other failures as errors; either
                // way the failing result goes back to Verify, which stops.
                if (ret.Code == AuthAppResultCode.Simurator_NotSupportedError) {
                    LogCtrl.OutPut(LogWindowType.Simulate, LogType.Info, ret.Message);
                }
                else {
                    LogCtrl.OutPut(LogWindowType.Simulate, LogType.Error, ret.Message);
                }   
            }

            return ret;
        }

        /// <summary>
        /// Public: 生成したPartialClip情報List
        /// </summary>
        public SortedList PartialClipList { get { return m_partialClip.PartialClipList; } }

        /// <summary>
        /// Returns a new ArrayList each time, so callers can change the list without affecting
        /// m_partialStreamInfoList; the entries themselves are the same objects.
        /// </summary>
        public ArrayList PartialAssetList {
            get {
                ArrayList retArray = new ArrayList();

                foreach (ClipStreamInfo info in m_partialStreamInfoList) {
                    retArray.Add(info);
                }

                return retArray;
            }
        }

        /// <summary>
        /// Asset情報が正しいかどうかを確認する
        /// </summary>
        /// <param name="asset">対象Asset</param>
        /// <returns>Asset情報が正しいか</returns>
        public bool IsValidAsset(AbstractAsset asset)
        {
            // Delegates to the PartialClip helper, so CreatePartialClips must have run first.
            return m_partialClip.IsValidAsset(asset);
        }

        /// <summary>
        /// Partial MUIのOffset修正処理
        /// </summary>
        /// <param name="streamInfo">MUI情報</param>
        public static void ResetOffsetInfOfPartialMUI(ClipStreamInfo streamInfo)
        {
            // Folds the offset into the start time and resets it, so a partial stream afterwards
            // describes its range from StartTime alone.
            ClipStreamInfo.StreamTimeInf timeInf = streamInfo.TimeInf;
            if (IsPartial(timeInf)) {
                // With StartTime 1000, Offset 200, Duration 500 and EndTime 1600: StartTime
                // becomes 1200 and Offset 0.
                timeInf.StartTime = timeInf.StartTime + timeInf.Offset;
                timeInf.Offset = 0;
                // End minus start is then 400, not 500, so EndTime becomes 1700; an end that
                // already matches is kept.
                if (timeInf.EndTime - timeInf.StartTime != timeInf.Duration) {
                    timeInf.EndTime = timeInf.StartTime + timeInf.Duration;
                }

                // The changed values are written back through SetTimeInfo; streams that are not
                // partial are left untouched.
                streamInfo.SetTimeInfo(timeInf);
            }
        }

        /// <summary>
        /// TimeInf情報を参考にしてPartial情報か否かを取得する
        /// </summary>
        /// <param name="timeInf">時刻情報</param>
        /// <returns>Partialならばtrue</returns>
        public static bool IsPartial(ClipStreamInfo.StreamTimeInf timeInf)
        {
            // Not partial only when there is no offset and the duration fills the whole
            // start-to-end range: start 0, end 900, duration 900 and offset 0 gives false, while
            // offset 10 gives true.
            if ( timeInf.Offset == 0 && timeInf.Duration == ( timeInf.EndTime - timeInf.StartTime ) ) {
                return false;
            }
            return true;
        }
        #endregion

        #region .....Class Object from here as for not arranged
        /// <summary>
        /// Keeps the simulator's own clip list, seeded from the collected clips, and adds a
        /// separate clip for each play item whose IN/OUT range differs from its clip's presentation
        /// range.
        /// </summary>
        private class PartialClip
        {
            /// <summary>
            /// The owning SimulationAsset supplies the playlist and clip lists and the GetClipInfo
            /// lookup.
            /// </summary>
            private SimulationAsset m_parent = null;
            private ProjectMng m_pmng = null;

            /// <summary>
            /// 切断情報を加味したList
            /// </summary>
            private SortedList m_partialClipList = null;
            /// <summary>
            /// Keyed by clip ID: collected clips under their own IDs plus partial clips under newly
            /// allocated IDs.
            /// </summary>
            public SortedList PartialClipList { get { return m_partialClipList; } }

            //  PlayItemのIN/OUT time情報と、ClipInfoのPresentationTime情報とが一致しない場合に
            //  Partial再生となるため、それをチェックする。
            //  　　１）PlayItem[]-IN!=ClipInfo-Presentation StartTime
            //  　　２）PlayItem[]-Out!=ClipInfo-Presentation EndTime
            //
            // Partialという名称で指しているのは、一部切出しを行う対象であることを示している。
            //
            /// <summary>
            /// IN-OUT部分から外れて無効になったAssetのList
            /// </summary>
            private ArrayList m_notValidAssetList = null;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="pmng">製品マネージャ</param>
            /// <param name="parent">指定のclass</param>
            public PartialClip(ProjectMng pmng, SimulationAsset parent)
            {
                // Both lists start empty and are filled only by CreatePartialClipList.
                m_pmng = pmng;
                m_parent = parent;
                m_partialClipList = new SortedList();
                m_notValidAssetList = new ArrayList();
            }

            /// <summary>
            /// partial clipの作成
            /// </summary>
            public void CreatePartialClipList()
            {
                //初期Listの作成
                CreateInitialPartialClipList();

                // PlayItemが参照しているClipのうち、切り抜く必要が有る所は切り抜く。
                IDictionaryEnumerator pEnumed = m_parent.PlayListList.GetEnumerator();
                // Only used playlists are cut; unused playlists cached by GetPlayList are skipped.
                while (pEnumed.MoveNext()) {
                    PlayList playList = (PlayList)pEnumed.Value;
                    if (playList.IsUsed) {
                        CreatePartialClipList_ofPlayItem(playList);
                    }
                }
            }

            /// <summary>
            /// 初期(clipinfoのlist)状態
            /// </summary>
            private void CreateInitialPartialClipList()
            {
                // The initial list holds the same ClipInfo objects as ClipList under the same
                // keys, so a new partial ID never collides with a collected clip ID.
                IDictionaryEnumerator enumed = m_parent.ClipList.GetEnumerator();
                while (enumed.MoveNext()) {
                    ClipInfo clip = (ClipInfo)enumed.Value;
                    m_partialClipList.Add(clip.ID, clip);
                }
            }

			/// <summary>
            /// 部分再生になるPlayItem情報を設定する
            /// </summary>
            private void CreatePartialClipList_ofPlayItem(PlayList playList)
            {
                for (int playItemNum = 0; playItemNum < playList.Number_of_PlayItems; playItemNum++) {
                    PlayItem playItem = playList.GetPlayItemByIdx(playItemNum);
                    // The clip is looked up through the parent before the play item's clip ID is
                    // replaced below.
                    ClipInfo mainClip = m_parent.GetClipInfo(playItem);
                    //Partial再生になるように設定する
                    if (playItem.IN_time != mainClip.PresentationStartTime || playItem.OUT_time != mainClip.PresentationEndTime) {
                        // The play item is pointed at the new partial clip's ID, which is later
                        // found through GetPartialClipInfo.
                        playItem.ClipInfoID = CreatePartialClip(mainClip, playItem.IN_time, playItem.OUT_time);

                        // Every angle with a clip is cut to the same IN/OUT times as the main play
                        // item.
                        for (int angleCount = 0; angleCount < playItem.Number_of_angles; angleCount++) {
                            PlayItem.Angle playitemAngleClip = playItem.GetAngle(angleCount);
                            if (playitemAngleClip.HasClip) {
                                ClipInfo angleClip = m_parent.GetClipInfo(playitemAngleClip);
                                playitemAngleClip.ClipInfoID = CreatePartialClip(angleClip, playItem.IN_time, playItem.OUT_time);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// 必要に応じてサブパス用に部分再生を作成する。
            /// </summary>
            /// <param name="playList"></param>
			private void CreatePartialClipList_ofSubPath(PlayList playList)
            {
                // Cuts sub path clips the same way as play item clips.
                for (int subPlayNum = 0; subPlayNum < playList.Number_of_SubPaths; subPlayNum++) {
                    SubPath subPath = playList.GetSubPathByIdx(subPlayNum);
                    // Out-of-mux synchronous picture-in-picture sub paths are left uncut.
                    if (subPath.SubPathType != SubPathType.OutOfMux_Sync_PiP_MoreES) {
                        for (int subPlayItemNum = 0; subPlayItemNum < subPath.Number_of_SubPlayItems; subPlayItemNum++) {
                            SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx(subPlayItemNum);
                            ClipInfo subClip = m_parent.GetClipInfo(subPlayItem);
                            //Partial再生になるように設定する
                            if (subPlayItem.SubPlayItem_IN_time != subClip.PresentationStartTime ||
                                subPlayItem.SubPlayItem_OUT_time != subClip.PresentationEndTime) {
                                // The sub play item is pointed at its partial clip, cut to the sub
                                // play item's own IN/OUT times.
                                subPlayItem.ClipInfoID = CreatePartialClip(subClip, subPlayItem.SubPlayItem_IN_time, subPlayItem.SubPlayItem_OUT_time);
                                // Multi Clip Entriesも同様に設定する
                                if (subPlayItem.IsMultiClipEntries) {
                                    // Multi-clip entries use the same IN/OUT times as their sub
                                    // play item.
                                    for (int innerSubPlayItemNum = 0; innerSubPlayItemNum < subPlayItem.Number_of_Clip_entries - 1; innerSubPlayItemNum++) {
                                        SubPlayItem.MultiClipEntries tmpSubMultiClip = subPlayItem.GetMultiClipEntriesByIdx(innerSubPlayItemNum);
                                        ClipInfo tmpSubClip = m_parent.GetClipInfo(tmpSubMultiClip);
                                        //Partial再生になるように設定する
                                        tmpSubMultiClip.ClipInfoID = CreatePartialClip(tmpSubClip, subPlayItem.SubPlayItem_IN_time, subPlayItem.SubPlayItem_OUT_time);
                                    }
                                }
                            }
                        }
                    } // browsable subpath case
                }   // subpath case
            }

            /// <summary>
            /// Partial再生になるように設定
            /// </summary>
            /// <remarks>
            /// 方針　: 製品マネージャの情報そのものを変化させない
            ///     　Simulator用にClipInfo情報のコピーを取る
            /// </remarks>
            /// <param name="clipInfo_org">製品管理マネージャのClipInfo</param>
            /// <param name="inTime">In time</param>
            /// <param name="outTime">Out time</param>
            private long CreatePartialClip(ClipInfo clipInfo_org, uint inTime, uint outTime)
            {
                // The project's clip for the same ID becomes the partial clip's object; it gets a
                // new ClipExtension so SetPartial below can write to it.
                ClipInfo clipInfo_new = (ClipInfo)m_pmng.GetClipInfo(clipInfo_org.ID);
                clipInfo_new.SimulatorExtension = new ClipExtension();

                //ClipinfoのPresentation情報は一旦元の値にしておく。Partial再生の範囲はIN/OUTで決定する
                clipInfo_new.PresentationStartTime = clipInfo_org.PresentationStartTime;
                // The original presentation range is set first, because SetPartial measures the
                // item offset from this start; the IN/OUT times replace it at the end.
                clipInfo_new.PresentationEndTime = clipInfo_org.PresentationEndTime;

                ArrayList[] streamInfoLists_org = clipInfo_org.GetClipStreamInfList();
                // Streams in the two clips are matched by type and position in their lists.
                ArrayList[] streamInfoLists_new = clipInfo_new.GetClipStreamInfList();

                ArrayList typeList = new ArrayList();
                // Only stream type indexes 0, 1, 5 and 6 are scanned, as in CreatePartialMUI.
                typeList.Add(0);    //Video
                typeList.Add(1);    //Audio
                typeList.Add(5);    //Text Subtitle
                typeList.Add(6);    //IG
                for ( int count = 0; count < typeList.Count ; count++) {
                    int objectType = (int)typeList[count];
                    ArrayList streamInfoList_org = streamInfoLists_org[objectType];
                    ArrayList streamInfoList_new = streamInfoLists_new[objectType];
                    
                    //ClipList配下のすべてのStreamInfでRegist処理等をする
                    for (int i=0; i<streamInfoList_org.Count; i++) {
                        ClipStreamInfo stream_org = (ClipStreamInfo)streamInfoList_org[i];
                        ClipStreamInfo stream_new = (ClipStreamInfo)streamInfoList_new[i];
                        
                        //Video・Audio・Text subtitle・IGならば
                        if (stream_org.ClipStreamType == ClipStreamType.Video ||
                            stream_org.ClipStreamType == ClipStreamType.PrimaryAudio ||
                            stream_org.ClipStreamType == ClipStreamType.TextST ||
                            stream_org.ClipStreamType == ClipStreamType.IG
                            ) {
                            AbstractAsset asset_org = (AbstractAsset)stream_org.StreamAsset;
                            AbstractAsset asset_tmp = (AbstractAsset)stream_new.StreamAsset;

                            //仮のAssetをメインのPathにする(Partial焼成を行うときに、元ファイルパスをベースに出力できるように仕組む)
                            asset_tmp.FilePath = asset_org.FilePath;

                            // Starts at -1 and is replaced by the video frame rate code or the
                            // audio frame rate.
                            VideoFrameRate frameRate = (VideoFrameRate)(-1);
                            if (stream_org.StreamObjectType == ObjectType.Video) {
                                frameRate = ((VideoAsset)asset_org).FrameRateCode;
                            }
                            else {
                                frameRate = ((AudioAsset)asset_org).FrameRate;
                            }

                            //時間情報をコピーする
                            ClipStreamInfo.StreamTimeInf timeInfo_tmp = stream_new.TimeInf;
                            ClipStreamInfo.StreamTimeInf timeInfo_org = stream_org.TimeInf;

                            // Presentation開始からIN点までの時間と、IN-OUT間の時間
                            ulong inOffset = inTime * 2ul - clipInfo_org.PresentationStartTime * 2ul;
                            ulong itemDuration = outTime * 2ul - inTime * 2ul;
                            ulong streamDuration = timeInfo_org.Duration;
                            ulong offsetFromVideo = timeInfo_org.OffsetFromVideo;

                            if (stream_org.StreamObjectType == ObjectType.Video) {
                                // The video duration is converted by frame rate into the same time
                                // base as inOffset.
                                streamDuration = ExternalAdjustTimeLib.ConvertActualPTS(streamDuration, frameRate);

                                //IN点がVideoの範囲外ならばエラー
                                if (inOffset >= streamDuration) {
                                    // An IN point at or past the end of the video throws, which
                                    // CreatePartialClips catches.
                                    string msg = string.Format("IN_time is outside of video duration. {0}",clipInfo_org.Name);
                                    throw new InvalidDataException(msg);
                                }

                                //Starttimeを増やしておく
                                timeInfo_tmp.StartTime = timeInfo_tmp.StartTime + timeInfo_tmp.Offset;

                                //OFFSET書き換え
                                timeInfo_tmp.Offset = inOffset;

                                // The IN-OUT range is cut to the video: with streamDuration 35000,
                                // inOffset 10000 and itemDuration 30000, the range overruns, so
                                // the duration becomes 25000.
                                if (inOffset + itemDuration <= streamDuration) {
                                    //IN-OUT部分がおさまっているので、そのまま入れる
                                    timeInfo_tmp.Duration = itemDuration;
                                }
                                else {
                                    //IN-OUT部分が範囲からはみ出すので小さくする
                                    timeInfo_tmp.Duration = streamDuration - inOffset;
                                }
                            }
                            else {
                                //IN-OUT部分とStreamが重ならない場合は無効なAssetとする
                                if (inOffset >= offsetFromVideo + streamDuration) {
                                    // A stream that ends at or before the IN point is recorded as
                                    // not valid and keeps its timing.
                                    m_notValidAssetList.Add(asset_tmp);
                                    continue;
                                }
                                // A stream that starts at or after the OUT point is also recorded
                                // as not valid.
                                if (inOffset + itemDuration <= offsetFromVideo) {
                                    m_notValidAssetList.Add(asset_tmp);
                                    continue;
                                }

                                // Stream starting at or after IN: with inOffset 10000,
                                // itemDuration 30000, offsetFromVideo 15000 and streamDuration
                                // 40000, the OUT point comes first, so the duration is 25000,
                                // OffsetFromVideo becomes 5000 and Offset 0.
                                if (offsetFromVideo >= inOffset) {
                                    //StreamがIN点以降から始まる場合
                                    if (inOffset + itemDuration < offsetFromVideo + streamDuration) {
                                        // The stream is cut at the OUT point, measured from where
                                        // the stream starts.
                                        timeInfo_tmp.Duration = inOffset + itemDuration - offsetFromVideo;
                                    }
                                    else {
                                        timeInfo_tmp.Duration = streamDuration;
                                    }
                                    timeInfo_tmp.OffsetFromVideo = offsetFromVideo - inOffset;
                                    timeInfo_tmp.Offset = 0;
                                }
                                else {
                                    //StreamがIN点より前から始まる場合
                                    if (inOffset + itemDuration < offsetFromVideo + streamDuration) {
                                        // Stream starting before IN: it begins at the IN point
                                        // with Offset inOffset - OffsetFromVideo, and lasts the
                                        // whole item when it outlasts OUT.
                                        timeInfo_tmp.Duration = itemDuration;
                                    }
                                    else {
                                        // With offsetFromVideo 5000, streamDuration 20000,
                                        // inOffset 10000 and itemDuration 30000, the stream ends
                                        // first, so the duration is 15000, Offset 5000 and
                                        // OffsetFromVideo 0.
                                        timeInfo_tmp.Duration = offsetFromVideo + streamDuration - inOffset;
                                    }
                                    timeInfo_tmp.Offset = inOffset - timeInfo_org.OffsetFromVideo;
                                    timeInfo_tmp.OffsetFromVideo = 0;
                                }
                            }
            
                            //Partial再生情報を書く
                            stream_new.SetTimeInfo(timeInfo_tmp);
                        }
                    }
                }

                //切り出しの場所を指示する
                ClipExtension.SetPartial(clipInfo_new, inTime, outTime);

                //提示開始位置をIN/OUTに書き換える
                clipInfo_new.PresentationStartTime = inTime;   
                // SetPartial has already used the original presentation start for itemOffset, so
                // the IN/OUT times can now replace the presentation range.
                clipInfo_new.PresentationEndTime = outTime;

                // Registration assigns the new ID and BDID, and the ID is returned for the play
                // item to refer to.
                return RegistPartialClip(clipInfo_new);
            }
            
            /// <summary>
            /// 指定Assetが有効かどうかの確認
            /// </summary>
            public bool IsValidAsset(AbstractAsset asset)
            {
                // Only assets flagged in CreatePartialClip are not valid; assets of uncut clips
                // always count as valid.
                if (m_notValidAssetList.Contains(asset)) {
                    return false;
                }

                return true;
            }

            /// <summary>
            /// 指定した情報をinstance listにregistする
            /// </summary>
            /// <remarks>
            /// 未使用のBDIDと未使用のIDを探して登録する
            /// </remarks>
            /// <param name="clipInfo_new">NEWで作ったClipのPointer</param>
            /// <returns>登録したClipId</returns>
            private long RegistPartialClip(ClipInfo clipInfo_new)
            {
                // The new clip gets the lowest BDID no listed clip uses and the lowest ID not yet
                // a key; with keys 0, 1 and 3 and BDIDs 0, 1 and 2, it receives ID 2 and BDID 3.
                bool isRegist = false;
                long registedId = 0;
                int targetBDID = 0;

                //新たにRegistする時に空いているBDIDを探す
                while (isRegist == false) {
                    //このBDIDまだ登録していない場合
                    if (!isExistSpecifiedBDIDClip(targetBDID)) {
                        //空いているIDを探す
                        registedId = 0;
                        // Probes keys upward from 0; the first free key is used.
                        while (true) {
                            if (!m_partialClipList.Contains((Int64)registedId)) {
                                //空いているIDでAddする
                                m_partialClipList.Add((Int64)registedId, clipInfo_new);
                                clipInfo_new.ID = registedId;
                                clipInfo_new.BDID = targetBDID;
                                isRegist = true;
                                break;
                            }
                            registedId++;
                        }
                    }
                    // Advances past BDIDs already in use; after registration the outer loop ends
                    // because isRegist is true.
                    targetBDID++;
                }
                return registedId;
            }

            /// <summary>
            /// indicatedBDIDのclipがそんざいするかどうか確認する
            /// </summary>
            private bool isExistSpecifiedBDIDClip(int BDID){
                // Scans every listed clip, so the cost grows with the list size for each BDID
                // tried.
                bool ret = false;

                //既に登録されているAssetが存在しているかどうか
                IDictionaryEnumerator sEnumed = m_partialClipList.GetEnumerator();
                while (sEnumed.MoveNext()) {
                    ClipInfo clip = (ClipInfo)sEnumed.Value;
                    if (clip.BDID == BDID) {
                        ret = true;
                        break;
                    }
                }

                return ret;
            }
        }
        #endregion

        #region Refact
        /// <summary>
        /// Graphics Stream用SimulatorExtension
        /// </summary>
        public class GraphicAssetExtension
        {
            /// <summary>
            /// Set by SetAdjusted and read by IsAdjusted.
            /// </summary>
            public bool adjusted = false;
            /// <summary>
            /// Set by SetNoValidDisplaySet; makes IsValid return false.
            /// </summary>
            public bool noValidDisplaySet = false;
            public ulong offset = 0;

            // 調整済みフラグ
            public static bool IsAdjusted(AbstractAsset asset) {
                // False when the asset has no extension yet or is not a graphics or text subtitle
                // asset.
                bool ret = false;

                GraphicAssetExtension extension = GetExtension(asset);
                if (extension != null) {
                    ret = extension.adjusted;
                }

                return ret;
            }

            /// <summary>
            /// Get a value that indicates it is valid Asset or not.
            /// </summary>
            /// <param name="asset">Asset</param>
            /// <returns>if it is valid Asset,true</returns>
            public static bool IsValid(AbstractAsset asset) {
                // True unless the asset's extension carries the no-valid-display-set mark; assets
                // without an extension count as valid.
                bool ret = true;

                GraphicAssetExtension extension = GetExtension(asset);
                if (extension != null) {
                    if (extension.noValidDisplaySet) {
                        ret = false;
                    }
                }

                return ret;
            }

            /// <summary>
            ///　ExtensionFieldにマークを設定する
            /// </summary>
            /// <param name="asset">ExtensionFiledにマークを書き込みたいAsset</param>
            public static void SetAdjusted(AbstractAsset asset) {
                // Allocates the extension on first use; callers must pass a PG, IG or text
                // subtitle asset, because Alloc returns null for any other kind.
                GraphicAssetExtension extension = GetExtension(asset);
                if (extension == null) {
                    extension = Alloc(asset);
                }

                extension.adjusted = true;
            }

            /// <summary>
            /// ExtensionFieldにマークを設定する
            /// </summary>
            /// <param name="asset">ExtensionFieldにマークを書き込みたいAsset</param>
            public static void SetNoValidDisplaySet(AbstractAsset asset) {
                // Same first-use allocation and asset-kind requirement as SetAdjusted.
                GraphicAssetExtension extension = GetExtension(asset);
                if (extension == null) {
                    extension = Alloc(asset);
                }

                extension.noValidDisplaySet = true;
            }

            /// <summary>
            /// 対象AssetのExtensionFieldを割り当てる
            /// </summary>
            /// <param name="asset">対象アセット(絵)</param>
            /// <returns>割り当てたExtension。対象外のAssetならばnull</returns>
            public static GraphicAssetExtension Alloc(AbstractAsset asset) {
                // Always stores a new extension, replacing any existing one and so clearing its
                // flags and offset.
                if (asset.CodingType == CodingType.PresentionGraphics || asset.CodingType == CodingType.InteractiveGraphics)
                {
                    GraphBaseAsset graph = (GraphBaseAsset)asset;
                    graph.Extension = new GraphicAssetExtension();
                    return (GraphicAssetExtension)graph.Extension;
                }
                else if (asset.CodingType == CodingType.TextSubtitle) {
                    // Text subtitle assets keep the extension in their own Extension field,
                    // separate from the graphics base class.
                    TextSTAsset textst = (TextSTAsset)asset;
                    textst.Extension = new GraphicAssetExtension();
                    return (GraphicAssetExtension)textst.Extension;
                }

                // NG
                return null;
            }

            /// <summary>
            /// AbstractAssetの拡張フィールド取得
            /// </summary>
            /// <remarks>
            /// グラフィックス系Stream以外は、Synchro Searchの対象外のため
            /// </remarks>
            /// <param name="asset"></param>
            /// <returns></returns>
            private static GraphicAssetExtension GetExtension(AbstractAsset asset) {
                // Returns null for assets other than PG, IG and text subtitle, and for graphics
                // assets that have no extension yet.
                GraphicAssetExtension extension = null;
                if (asset.CodingType == CodingType.PresentionGraphics || asset.CodingType == CodingType.InteractiveGraphics)
                {
                    extension = (GraphicAssetExtension)((GraphBaseAsset)asset).Extension;
                }
                else if (asset.CodingType == CodingType.TextSubtitle) {
                    extension = (GraphicAssetExtension)((TextSTAsset)asset).Extension;
                }

                return extension;
            }
        }

        /// <summary>
        /// Clip Info 対象拡張Informaibon
        /// </summary>
        /// <remarks>
        /// 本来は、ClipInfoの拡張フィールドを使うのが作法的ですが
        /// 時間がありませんでした
        /// </remarks>
        public class ClipExtension
        {
            /// <summary>
            /// Set by SetPartial when the clip is a cut copy for a play item's IN/OUT range.
            /// </summary>
            public bool isPartial = false;     // 部分再生か。
            public ulong item_IN_time = 0;     // PlayItemのIN_time
            public ulong item_OUT_time = 0;    // PlayItemのOUT_time
            /// <summary>
            /// Stored doubled, like the IN and OUT times.
            /// </summary>
            public ulong itemOffset = 0;       // PlayItemのOffset(IN_time - Presentational-startime)
            public bool isReferred = false;    // 参照されているか
            /// <summary>
            /// Written only through SetMainPathPresentationStartTime.
            /// </summary>
            public uint mainPathPresentationStartTime = 0;  //   MainPathから参照される場合のPresentationStartTime(Mainviewからの参照か否かを判断できる)
            public ClipInfo clipInfo = null;//   Clipの向こう側に繋がっているClipInfo情報

            /// <summary>
            /// ClipInfo情報に参照フラグを設定する
            /// </summary>
            /// <param name="clipInfo"></param>
            public static void SetReferred(ClipInfo clipInfo) {
                // The clip must already carry a ClipExtension, as set by RegistClip, ReCollection
                // or CreatePartialClip; otherwise the cast yields null and the write below throws.
                ClipExtension extension = (ClipExtension)clipInfo.SimulatorExtension;
                //参照されたフラグの設定
                extension.isReferred = true;
            }

            /// <summary>
            /// ClipInfo情報に部分再生フラグを設定する
            /// </summary>
            /// <param name="clipInfo"></param>
            public static void SetPartial(ClipInfo clipInfo, uint item_IN_time, uint item_OUT_time) {
                ClipExtension extension = (ClipExtension)clipInfo.SimulatorExtension;
                
                //参照されたフラグの設定
                extension.isReferred = true;
                extension.isPartial = true;
                // IN 45000, OUT 60000 and presentation start 40000 store 90000, 120000 and an item
                // offset of 10000.
                extension.item_IN_time = item_IN_time*2ul;
                extension.item_OUT_time = item_OUT_time*2ul;
                extension.itemOffset = (item_IN_time - clipInfo.PresentationStartTime)*2ul;
            }

            /// <summary>
            /// ClipInfoのMainPath-PresentationStartTimeを再登録する。
            /// </summary>
            /// <param name="clipInfo"></param>
            /// <param name="mainPathPresentationStartTime"></param>
            public static void SetMainPathPresentationStartTime(ClipInfo clipInfo, uint mainPathPresentationStartTime) {
                // Requires a ClipExtension on the clip, as SetReferred does; the value is stored
                // without scaling.
                ClipExtension extension = (ClipExtension)clipInfo.SimulatorExtension;
                extension.mainPathPresentationStartTime = mainPathPresentationStartTime;
            }
        }
        #endregion
    }
}
