/*
 * Holds the project data that a multiplexing step works from and checks it before output. The
 * constructor takes a ProjectMng, resets every collection, then builds a default BDCMF asset and a
 * BDCMFLib from the project's used clips. GetAllMuxInfoFromDB then copies first playback, top
 * menu, titles, movie objects, playlists, clips, mux, system, layout, AACS, CPCMF, project, BD-J
 * and JAR data from the manager into fields. The check methods read those fields, so the load (or
 * the matching setters) must run first. VerifyPresentationTime, VerifyBrowsableSlideShow and
 * CheckClipConsistency raise failures as InvalidDataException, except a PTS adjustment warning,
 * which is returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
//
//for external lib functions dealing with media assets
using QuareTor.Library.BD;
//
//Client interface
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.External.SimulatorDataEngine;
//
//Objects
using QuareTor.Common.Exceptions;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Objects.BDCMF;
using QuareTor.Objects.CPS;
using QuareTor.Objects.Layout;
using QuareTor.Objects.Project;

namespace QuareTor.External.MuxControl
{
    ////////////////////////////////////////////////////////////////////////
    // 

    public partial class MuxDBLib
    {
        /// <summary>
        /// Write-only injection points. Each setter rejects null with an InvalidDataException
        /// carrying a resource message, so a field cannot be set to null through its setter.
        /// InitObjectData does reset these same fields to null.
        /// </summary>
        public ProjectMng ProjectMng
        {
            set
            {
                if (value == null)
                {
                    throw new InvalidDataException(Resource.MessageResourceAccessor.GetMessage("ProjectMngObjectIsNull"));
                }
                m_prjMgr = value;
            }
        }
        public FirstPlayback FirstPlaybackObject
        {
            set
            {
                if (value == null)
                {
                    throw new InvalidDataException(Resource.MessageResourceAccessor.GetMessage("FirstPlaybackObjectIsNull"));
                }
                m_objFirstPlayback = value;
            }
        }
        public TopMenu TopMenuObject
        {
            set
            {
                if (value == null)
                {
                    throw new InvalidDataException(Resource.MessageResourceAccessor.GetMessage("TopMenuObjectIsNull"));
                }
                m_objTopMenu = value;
            }
        }
        public LayoutVolumeAsset LayoutVolume
        {
            set
            {
                if (value == null)
                {
                    throw new InvalidDataException(Resource.MessageResourceAccessor.GetMessage("LayoutVolumeObjectIsNull"));
                }
                m_layoutVol = value;
            }
        }
        public LayoutLayerAsset LayoutLayer
        {
            set
            {
                if (value == null)
                {
                    throw new InvalidDataException(Resource.MessageResourceAccessor.GetMessage("LayoutLayerObjectIsNull"));
                }
                m_layoutLayer = value;
            }
        }
        public LayoutDirEntry LayoutLogicalDir
        {
            set
            {
                if (value == null)
                {
                    throw new InvalidDataException(Resource.MessageResourceAccessor.GetMessage("LayoutDirObjectIsNull"));
                }
                m_layoutLogicalDir = value;
            }
        }
        /// <summary>
        /// These getters return the live SortedList instances, not copies. InitObjectData clears
        /// them in place rather than replacing them, so a reference taken here stays attached and
        /// sees later clears.
        /// </summary>
        public SortedList ClipList
        {
            get { return m_listClip; }
        }
        public SortedList PlayListList
        {
            get { return m_listPlayList; }
        }
        public SortedList MovieObjectList
        {
            get { return m_listMObj; }
        }
        public SortedList TitleList
        {
            get { return m_listTitle; }
        }
        public bool CreateImageOfEachLayer
        {
            get { return m_bCreateImageOfEachLayer; }
            set { m_bCreateImageOfEachLayer = value; }
        }
        public AACSInfoAsset AACSInfoAsset
        {
            get { return m_aacsInfo; }
        }

        /// <summary>
        /// Defaults to BDROM, and InitObjectData leaves it unchanged.
        /// </summary>
        public MUXInfo.MuxDiscType OutputDiscType
        {
            get { return m_outputDiscType; }
            set { m_outputDiscType = value; }
        }
        /// <summary>
        /// Filled with default values by InitBDCMF during construction.
        /// </summary>
        public BDCMFAsset BDCMFAsset
        {
            get { return m_BDCMFAsset; }
        }
        /// <summary>
        /// Created and initialized in InitBDCMF. A failed Init aborts the constructor, so any
        /// constructed instance has a library here.
        /// </summary>
        public QuareTor.Library.BD.BDCMFLib BDCMFLib
        {
            get { return m_BDCMFLib; }
        }
        //
        private const string MUXIF_TYPE_INDX = "INDX";
        private const string MUXIF_TYPE_MOBJ = "MOBJ";
        private const string MUXIF_TYPE_MPLS = "MPLS";
        private const string MUXIF_TYPE_CLIP = "HDMV";
        private const string MUXIF_TYPE_M2TS = "M2TS";
        private const string MUXIF_XMLVER = "0099";
        private const string MUXIF_NOPCMD = "000000000000000000000000";
        private const byte MUXIF_CLIPSTREAM_TYPE = 0x01;
        private const byte MUXIF_CLIPVALIDITY_FLAG = 0x80;
        private const UInt16 MUXIF_CLIP_PRGMAP_PID = 0x0100;
        private const string MUXIF_OUTPUT_STREAM = "STREAM"; 
        private const string NO_CP_AACS_FOLDER_NAME = "BBDT";
        private const byte COPY_PERMISSION_INDICATOR_OFF = 0x00;
        private const string MUXIF_INDEXXSD = "IndexTable.xsd";
        private const string MUXIF_MOBJXSD = "MovieObject.xsd";
        private const string MUXIF_MPLSXSD = "MoviePlaylist.xsd";
        private const string MUXIF_CLIPXSD = "CLIPDescriptor.xsd";
        private const string MUXIF_FSDXSD = "FSDescriptor.xsd";
        private const string MUXIF_PRJXSD = "ProjectDefinition.xsd";
        private const string UCD0_FILENAME = "ucd0.dat";
        private const string UCD1_FILENAME = "ucd1.dat";
        private const string CPTBL0_FILENAME = "cptbl0.dat";
        private const string CPTBL1_FILENAME = "cptbl1.dat";
        private const string FAI_FILENAME = "FAI.DAT";
        private const string CP_INFO_VERSION = "0.11";
        private const string DISC_FOLDER = "Disc";
        private const string DB_OUTPUT_FOLDER = "DB";
        private const string TS_INTERMEDIATE_FOLDER = "TSIntermediate";
        private const string FS_EFAULT_VOLUMEID = "BDROM";
        private const string DEFAULT_LANGCODE = "jpn";
        private const long MIN_STARTPTS = 65535;
        private const uint DEFAULT_STC_START_OFFSET = 27000000;
        //
        private ProjectMng m_prjMgr = null;
        private FirstPlayback m_objFirstPlayback = null;
        private TopMenu m_objTopMenu = null;
        //
        private SortedList m_listTitle = null;
        private SortedList m_listMObj = null;
        /// <summary>
        /// Playlists keyed by ID. IsSingleBrowsingUnitInOnePlayItem looks them up by
        /// RefPlayItemInfo.PlayListID, and the SortedList indexer yields null for an absent key.
        /// </summary>
        private SortedList m_listPlayList = null;
        private SortedList m_listAppUOmask = null;
        private ArrayList m_listAsset = null;
        /// <summary>
        /// The check methods walk this list by index with GetByIndex and cast every value to
        /// ClipInfo.
        /// </summary>
        private SortedList m_listClip = null;
        //
        private LayoutVolumeAsset m_layoutVol = null;
        private LayoutLayerAsset m_layoutLayer = null;
        private LayoutDirEntry m_layoutLogicalDir = null;
        private ArrayList m_listATCDelta = null;
        //
        private MUXInfo m_muxInfo = null;
        private SystemInfo m_systemInfo = null;
        /// <summary>
        /// Only GetAllMuxInfoFromDB assigns this, and IsBDMVDiscContentsFileByFileName dereferences
        /// it, so that load must come first.
        /// </summary>
        private LayoutFileEntryListAsset m_layoutFileList = null;
        //
        private bool m_bCreateImageOfEachLayer = false;
        //
        private AACSInfoAsset m_aacsInfo = null;
        private CPCMFAsset m_cpCmfInfo = null;
        //
        private ProjectInfoAsset m_prjInfo = null;
        private ArrayList m_listBDJObject = null;
        private ArrayList m_listJAR = null;
        //
        private ArrayList m_seamlessUnitList = null;
        //output disc type
        private MUXInfo.MuxDiscType m_outputDiscType = MUXInfo.MuxDiscType.BDROM;
        //
        //for BDCMF
        private BDCMFAsset m_BDCMFAsset = null;
        private QuareTor.Library.BD.BDCMFLib m_BDCMFLib = null;
        //
        #region Contructor related

        public MuxDBLib(ProjectMng ProjectMng)
        {
            // InitAll clears m_prjMgr, so the manager has to be assigned after it. InitBDCMF then
            // reads m_prjMgr for clips, playlists and project info, so it must come last.
            InitAll();
            m_prjMgr = ProjectMng;
            //
            InitBDCMF();
        }
        /// <summary>
        /// Drops the project manager as well as all loaded object data. A manager must be supplied
        /// again through SetProjectMgr or the ProjectMng property before anything is loaded from
        /// the DB.
        /// </summary>
        public void InitAll()
        {
            m_prjMgr = null;
            InitObjectData();
        }
        #endregion
        //
        #region Initialize function
        public void InitObjectData()
        {
            // Resets the per-project data. Existing collections are cleared rather than
            // reallocated, which keeps references from ClipList, PlayListList, MovieObjectList and
            // TitleList valid. This method does not touch m_listATCDelta, m_systemInfo, the output
            // disc type, the layer-image flag, or the BDCMF asset and library.
            m_objFirstPlayback = null;
            m_objTopMenu = null;
            //
            if (m_listTitle == null)
            {
                m_listTitle = new SortedList();
            }
            else
            {
                m_listTitle.Clear();
            }
            //
            if (m_listMObj == null)
            {
                m_listMObj = new SortedList();
            }
            else
            {
                m_listMObj.Clear();
            }
            //
            if (m_listPlayList == null)
            {
                m_listPlayList = new SortedList();
            }
            else
            {
                m_listPlayList.Clear();
            }
            //
            if (m_listAppUOmask == null)
            {
                m_listAppUOmask = new SortedList();
            }
            else
            {
                m_listAppUOmask.Clear();
            }
            //
            if (m_listAsset == null)
            {
                m_listAsset = new ArrayList();
            }
            else
            {
                m_listAsset.Clear();
            }
            //
            if (m_listClip == null)
            {
                m_listClip = new SortedList();
            }
            else
            {
                m_listClip.Clear();
            }
            //
            m_layoutVol = null;
            m_layoutLayer = null;
            m_layoutLogicalDir = null;
            m_muxInfo = null;
            m_layoutFileList = null;
            //
            m_aacsInfo = null;
            m_cpCmfInfo = null;
            m_prjInfo = null;
            //
            if (m_listBDJObject == null)
            {
                m_listBDJObject = new ArrayList();
            }
            else
            {
                m_listBDJObject.Clear();
            }
            //
            if (m_listJAR == null)
            {
                m_listJAR = new ArrayList();
            }
            else
            {
                m_listJAR.Clear();
            }
            //
            if (m_seamlessUnitList == null)
            {
                m_seamlessUnitList = new ArrayList();
            }
            else
            {
                m_seamlessUnitList.Clear();
            }
        }
        //
        private void InitBDCMF()
        {
            // Builds a standalone Disc-type BDCMF asset with fresh object and project GUIDs and no
            // parent, marked by folder and object IDs of -1.
            m_BDCMFAsset = new BDCMFAsset(0);
            m_BDCMFAsset.FileVersion = null;
            m_BDCMFAsset.IsVirtual = false;
            m_BDCMFAsset.ObjectGUID = Guid.NewGuid();
            m_BDCMFAsset.ParentFolderID = -1;
            m_BDCMFAsset.ParentObjectID = -1;
            m_BDCMFAsset.ProjectID = Guid.NewGuid();
            m_BDCMFAsset.ProjectType = ProjectType.Disc;
            m_BDCMFAsset.Name = "BDCMF";
            //
            m_BDCMFAsset.BDCMF_ContentProtection.CPType = BDCMF_ContentProtection.CPTypeType.None;
            m_BDCMFAsset.BDCMF_ContentProtection.Option.SRM_DTCP = BDCMFAsset.UseNoneFlg.UseNone.NONE;
            m_BDCMFAsset.BDCMF_ContentProtection.Option.SRM_HDCP = BDCMFAsset.UseNoneFlg.UseNone.NONE;
            //
            m_BDCMFAsset.BDCMF_DiscInfo.BDInfo.BCAInfo.BCADescriptor = BDCMF_DiscInfo_BDInfo_BCAInfo.BCADescriptorType.NoBCACode;
            m_BDCMFAsset.BDCMF_DiscInfo.BDInfo.BCAInfo.BCAID_SN = BDCMF_DiscInfo_BDInfo_BCAInfo.BCAIDType.NONE;
            m_BDCMFAsset.BDCMF_DiscInfo.BDInfo.BCAInfo.BCAID_UD = BDCMF_DiscInfo_BDInfo_BCAInfo.BCAIDType.NONE;
            m_BDCMFAsset.BDCMF_DiscInfo.BDInfo.BCAInfo.BDI = BDCMFAsset.UseNoneFlg.UseNone.NONE;
            m_BDCMFAsset.BDCMF_DiscInfo.BDInfo.BCAInfo.PMSN = BDCMF_DiscInfo_BDInfo_BCAInfo.PMSNType.NONE;
            m_BDCMFAsset.BDCMF_DiscInfo.BDInfo.Density = 25;
            m_BDCMFAsset.BDCMF_DiscInfo.BDInfo.ROM_Mark = BDCMFAsset.UseNoneFlg.UseNone.USE;
            m_BDCMFAsset.BDCMF_DiscInfo.DiscType.BDType = BDCMF_DiscInfo_DiscType.BDTypeType.BD;
            m_BDCMFAsset.BDCMF_DiscInfo.DiscType.DiscSize = 12;
            m_BDCMFAsset.BDCMF_DiscInfo.DiscType.HybridType = BDCMF_DiscInfo_DiscType.HybridTypeType.NOHYBRID;
            m_BDCMFAsset.BDCMF_DiscInfo.Note = "";
            //
            m_BDCMFAsset.BDCMF_General.CMFType = "A";
            m_BDCMFAsset.BDCMF_General.ContentCategory = BDCMF_General.ContentCategoryType.BDROM_Movie_Media;
            // MasterID is stamped with the local date and time to the minute, so assets built
            // within the same minute share a MasterID.
            m_BDCMFAsset.BDCMF_General.MasterID = "DVDit_" + System.DateTime.Now.ToString("yyyyMMdd_HHmm");
            m_BDCMFAsset.BDCMF_General.Note = "";
            m_BDCMFAsset.BDCMF_General.CPS.AACS = BDCMFAsset.UseNoneFlg.UseNone.USE;
            //
            m_BDCMFAsset.BDCMF_ProcessHistory.Facility.Location = "";
            m_BDCMFAsset.BDCMF_ProcessHistory.Facility.Name = "Example Facility";
            m_BDCMFAsset.BDCMF_ProcessHistory.Note = "";
            m_BDCMFAsset.BDCMF_ProcessHistory.Operation.Operator = "";
            m_BDCMFAsset.BDCMF_ProcessHistory.Operation.WorkID = "";
            m_BDCMFAsset.BDCMF_ProcessHistory.Tool.Info1 = "";
            m_BDCMFAsset.BDCMF_ProcessHistory.Tool.Info2 = "";
            //
            m_BDCMFAsset.BDCMF_TitleInfo.ContentInfo.BDLive = BDCMFAsset.UseNoneFlg.UseNone.NONE;
            m_BDCMFAsset.BDCMF_TitleInfo.ContentOwnerNote = "";
            m_BDCMFAsset.BDCMF_TitleInfo.CopyrightNotice = "";
            m_BDCMFAsset.BDCMF_TitleInfo.Note = "";
            m_BDCMFAsset.BDCMF_TitleInfo.Region.A = BDCMF_TitleInfo_Region.Region.RegionType.Allowed;
            m_BDCMFAsset.BDCMF_TitleInfo.Region.B = BDCMF_TitleInfo_Region.Region.RegionType.Allowed;
            m_BDCMFAsset.BDCMF_TitleInfo.Region.C = BDCMF_TitleInfo_Region.Region.RegionType.Allowed;
            m_BDCMFAsset.BDCMF_TitleInfo.TitleName = "";
            //
            ArrayList listClipAll = m_prjMgr.GetAllClipInfo();
            //
            ArrayList listPLAll = m_prjMgr.GetAllPlayList();
            // Playlists are keyed by ID, and a repeated ID is skipped, so SortedList.Add never
            // sees a duplicate key.
            foreach (PlayList pl in listPLAll)
            {
                if (!m_listPlayList.Contains(pl.ID))
                {
                    m_listPlayList.Add(pl.ID, pl);
                }
            }
            //
            SortedList sl = new SortedList(); 
            {
                foreach (ClipInfo ci in listClipAll)
                {
                    if (ci.IsUsedContent)
                    {
                        if (!sl.ContainsKey(ci.ID))
                        {
                            ci.ProjectType = ProjectType.Disc;
                            sl.Add(ci.ID, ci);
                        }
                    }
                }
            }
            m_prjInfo = (ProjectInfoAsset)m_prjMgr.GetProjectInfo();
            //
            m_BDCMFLib = new QuareTor.Library.BD.BDCMFLib(m_prjMgr, sl, m_prjInfo, null);
            //
            AuthAppResult status;
            // A failed Init is turned into a plain System.Exception with the ApplicationError
            // message, and the result's own message is not carried over.
            status = m_BDCMFLib.Init();
            if (!status.IsResultSuccess)
            {
                throw new System.Exception(QuareTor.Resource.MessageResourceAccessor.GetMessage("ApplicationError"));
            }
            // The BD+ flag is known only after Init succeeds, so it is copied into the asset here.
            m_BDCMFAsset.BDCMF_General.IsBDPlusDisc = m_BDCMFLib.IsBDPlusDisc;
            // Leaves the playlist list empty once construction finishes.
            m_listPlayList.Clear();
        }
        #endregion
        //
        #region Set DB related function
        public void SetProjectMgr(ProjectMng prjMgr)
        {
            if (prjMgr == null)
            {
                throw new InvalidDataException(Resource.MessageResourceAccessor.GetMessage("ProjectMngObjectIsNull"));
            }
            m_prjMgr = prjMgr;
        }
        /// <summary>
        /// VerifyPresentationTime reads m_muxInfo.ESOutputFolder, so this must run, directly or
        /// through GetAllMuxInfoFromDB, before that check.
        /// </summary>
        public void SetMUXInfo(MUXInfo objMUXInfo)
        {
            if (objMUXInfo == null)
            {
                throw new InvalidDataException(Resource.MessageResourceAccessor.GetMessage("MUXInfoObjectIsNull"));
            }
            m_muxInfo = objMUXInfo;
        }

        ////////////////////////////////////////////////////////////////////////
        public void GetAllMuxInfoFromDB()
        {
            // Get First Playback and Top Menu
            SetFirstPlayback((FirstPlayback)m_prjMgr.GetFirstPlayback());
            // The load runs in a fixed order: first playback and top menu, then titles, movie
            // objects, playlists and clips, each passed one at a time to its setter, then mux,
            // system and layout data. SetMUXInfo rejects null, so a project without MUXInfo stops
            // the load with InvalidDataException before the layout, AACS and BD-J data are read.
            SetTopMenu((TopMenu)m_prjMgr.GetTopMenu());
            
            ArrayList listTitle = m_prjMgr.GetTitleAll();

            foreach (Title objTitle in listTitle)
            {
                SetTitle(objTitle);
            }

            ArrayList listMObj = m_prjMgr.GetMovieObjectAll();
            // Each element is cast to MovieObject, so an element of any other type throws
            // InvalidCastException.
            for (int i = 0; i < listMObj.Count; i++)
            {
                SetMObj((MovieObject)listMObj[i]);
            }

            ArrayList listPlayList = m_prjMgr.GetPlayListAll();
            for (int i = 0; i < listPlayList.Count; i++)
            {
                SetPlayList((PlayList)listPlayList[i]);
            }

            ArrayList listClip = m_prjMgr.GetAllClipInfo();
            for (int i = 0; i < listClip.Count; i++)
            {
                SetClipInfo((ClipInfo)listClip[i]);
            }

            SetMUXInfo((MUXInfo)m_prjMgr.GetMuxInfo());
            SetSystemInfo(m_prjMgr.GetSystemInfo());
            SetLayoutVolume((LayoutVolumeAsset)m_prjMgr.GetLayoutVolume());
            SetLayoutLayer((LayoutLayerAsset)m_prjMgr.GetLayoutLayer());

            VirtualPackageAsset vp = (VirtualPackageAsset)m_prjMgr.GetVirtualPackageAsset();
            LayoutFileEntryListAsset lst = m_prjMgr.GetLayoutFileEntryListAsset();

            LayoutLib LayoutLibInstance = new LayoutLib(m_prjMgr);
            // The disc directory is worked out by LayoutLib.GetDiscDir from the virtual package
            // directory and the layout file entries.
            SetLayoutDir(LayoutLibInstance.GetDiscDir(vp.VirtualPackageDir, lst));

            // The file entry list kept here is the one IsBDMVDiscContentsFileByFileName searches.
            m_layoutFileList = m_prjMgr.GetLayoutFileEntryListAsset();
            m_aacsInfo = m_prjMgr.GetAACSInfo();
            m_cpCmfInfo = m_prjMgr.GetCPCMF();
            m_prjInfo = (ProjectInfoAsset)m_prjMgr.GetProjectInfo();
            // These assignments replace the lists made in InitObjectData with the lists the
            // manager returns. A later InitObjectData call clears those returned list objects in
            // place.
            m_listBDJObject = m_prjMgr.GetBDJObjectAll();
            m_listJAR = m_prjMgr.GetJarAll();
        }

        ////////////////////////////////////////////////////////////////////////
        #endregion
        //
        #region Check and Adjust function

        public AuthAppResult VerifyPresentationTime()
        {
            // Runs three adjustment passes in order over the loaded playlists and clips. The first
            // is an ES PTS adjustment through ESPTSAdjustCtrl in mux mode under the MUXInfo ES
            // output folder. The second adjusts in-times, and the third adjusts layer break point
            // PTS against m_layoutLayer.
            AuthAppResult result = new AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.Success);
            ESPTSAdjustCtrl adjustCtrl = new ESPTSAdjustCtrl(m_prjMgr, m_listPlayList, m_listClip,  External.SimulatorDataEngine.ModuleType.mux, null, m_muxInfo.ESOutputFolder);
            result = adjustCtrl.Adjust();
            if (!result.IsResultSuccess)
            {
                // Only the first pass has a warning path. Its warning is returned at once, so the
                // other two passes do not run in that case.
                if (result.Code == AuthAppResultCode.Warning)
                {
                    return result;
                }
                else
                {
                    throw new InvalidDataException(result.Message);
                }
            }

            // The later passes throw on any non-success result, warnings included.
            result = ExternalAdjustTimeLib.AdjustInActualTime(m_listPlayList, m_listClip, m_prjMgr);
            if (!result.IsResultSuccess)
            {
                throw new InvalidDataException(result.Message);
            }

            // m_layoutLayer must be loaded before this pass, through the LayoutLayer property or
            // GetAllMuxInfoFromDB.
            result = ExternalAdjustTimeLib.AdjustLayoutLayerBreakPointPTS(m_listClip,m_prjMgr,m_layoutLayer);
            if (!result.IsResultSuccess)
            {
                throw new InvalidDataException(result.Message);
            }
            return result;
        }

        /// <summary>
        /// Checks every browsable slideshow clip that has a video stream. The first play item found
        /// to span more than one browsing unit aborts with InvalidDataException naming that
        /// playlist and play item. Clips of other application types, and slideshow clips without a
        /// video stream, pass unchecked.
        /// </summary>
        public void VerifyBrowsableSlideShow()
        {
            for (int i = 0; i < m_listClip.Count; i++)
            {
                ClipInfo ci = (ClipInfo)m_listClip.GetByIndex(i);
                if (ci.ApplicationType == ClipInfo.ApplicationTypes.BrowsableSlideshow)
                {
                    ClipStreamInfo csi = ci.VideoStream;
                    if (csi != null)
                    {
                        // The stream asset is cast to VideoAsset, and its FilePath is where the
                        // MUI data is read from.
                        VideoAsset va = (VideoAsset)csi.StreamAsset;
                        PlayList pl = null;
                        PlayItem pi = null;

                        if (!IsSingleBrowsingUnitInOnePlayItem(ci, va, ref pl, ref pi))
                        {
                            string sErrorMessage = string.Format(Resource.MessageResourceAccessor.GetMessage("MultiBrowsingUnitInOnePlayItem"),pl.Name , pi.Name);
                            throw new InvalidDataException(sErrorMessage);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the MUI data for the video file and, for each play item that references the clip,
        /// counts units flagged SequenceEnd within that play item's range. On the first play item
        /// with more than one, it disposes the MUI object, fills errorPL and errorPI, and returns
        /// false. Otherwise it returns true. References to playlists absent from m_listPlayList are
        /// skipped.
        /// </summary>
        private bool IsSingleBrowsingUnitInOnePlayItem(ClipInfo clip, VideoAsset video, ref PlayList errorPL, ref PlayItem errorPI)
        {
            MUI.MUIVESInfo muiInfoVes;
            muiInfoVes = new MUI.MUIVESInfo(video.FilePath);

            if (muiInfoVes == null)
            {
                return true;
            }

            //enumerate all the play items with MUI
            //for each play item, verify the ref clipInfo

            for (int j = 0; j < clip.AllPlayItemRefs.Count; j++)
            {
                ClipInfo.RefPlayItemInfo ri = (ClipInfo.RefPlayItemInfo)clip.AllPlayItemRefs[j];
                PlayList pl_for_browsable = (PlayList)m_listPlayList[ri.PlayListID];
                if (pl_for_browsable != null)
                {
                    PlayItem obj_playitem_for_browsable = pl_for_browsable.GetPlayItemByID(ri.PlayItemID);

                    // Clip and play item times are doubled before use, which puts them on the
                    // scale of the MUI PTS values they are added to. ClipStartPTS90kHz holds the
                    // doubled clip duration. Example: PresentationStartTime 1000, IN_time 1500 and
                    // OUT_time 2500 give an in offset of 1000 and a length of 2000. The scan then
                    // covers PTS from StartPTS+1000 up to, but not including, StartPTS+3000.
                    long ClipStartPTS90kHz = (clip.PresentationEndTime - clip.PresentationStartTime) * 2;
                    long in_time_of_palyitem = (obj_playitem_for_browsable.IN_time - clip.PresentationStartTime) * 2;
                    long out_time_of_palyitem = (obj_playitem_for_browsable.OUT_time - obj_playitem_for_browsable.IN_time) * 2;


                    // The scan starts at the unit FindUnit returns for the play item's in point.
                    int indx = muiInfoVes.FindUnit(muiInfoVes.StartPTS + in_time_of_palyitem, MUI.MUIFrameType.FR_UNKNOWN, ClipStartPTS90kHz);

                    MUI.MUIUnitInfo unit_info;

                    unit_info = muiInfoVes.GetUnitInfo(indx);
                    int seq_end_count_of_unit_in_playitem = 0;
                    // The scan stops at the first FR_END unit, at the first unit at or past the
                    // play item's out point, or when GetUnitInfo returns null.
                    while (unit_info != null)
                    {
                        if (unit_info.Type == MUI.MUIFrameType.FR_END)
                        {
                            break;
                        }
                        if (unit_info.PTS - muiInfoVes.StartPTS >= in_time_of_palyitem + out_time_of_palyitem)
                        {
                            break;
                        }
                        if (unit_info.SequenceEnd)
                        {
                            seq_end_count_of_unit_in_playitem++;
                        }
                        indx++;
                        unit_info = muiInfoVes.GetUnitInfo(indx);
                    }

                    // A single sequence end per play item is allowed, and a second one marks a
                    // second browsing unit.
                    if (seq_end_count_of_unit_in_playitem > 1)
                    {
                        muiInfoVes.Dispose();
                        errorPL = pl_for_browsable;
                        errorPI = obj_playitem_for_browsable;
                        return false;
                    }
                }
            }
            // Disposed on the success path as well, after every referencing play item has passed.
            muiInfoVes.Dispose();
            return true;
        }

        /// <summary>
        /// Returns true at the first used clip whose streams use a virtual asset, with
        /// virtualAssets holding that clip's list only. Later clips are not examined. On false,
        /// virtualAssets stays null. Clips not flagged IsUsed are ignored; this is a different flag
        /// from the IsUsedContent that InitBDCMF filters on.
        /// </summary>
        public bool IsVirtualAssetsExist(out ArrayList virtualAssets)
        {
            //
            //check all the used clips to see if any virtual media
            //asset is utilized.
            //
            virtualAssets = null;

            if (m_listClip == null)
            {
                throw new InvalidDataException(Resource.MessageResourceAccessor.GetMessage("ClipListIsNull"));
            }
            // A single ClipStreamLib is reused for all clips by resetting it with SetClipInfo
            // before each query.
            ClipStreamLib CSLInstance = new ClipStreamLib(m_prjMgr);
            for (int i = 0; i < m_listClip.Count; i++)
            {
                ClipInfo ci = (ClipInfo)m_listClip.GetByIndex(i);
                if (ci.IsUsed)
                {
                    CSLInstance.SetClipInfo(ci);
                    if (CSLInstance.IsClipUseVirtualAsset())
                    {
                        virtualAssets = CSLInstance.GetVirtualAssetList();
                        return true;
                    }
                }
            }
            return false;
        }
        ////////////////////////////////////////////////////////////////////////
        //
        public bool IsBDMVDiscContentsFileByFileName(string fileName)
        {
            // A null lookup result means the name is not in the layout and throws, while an empty
            // list returns false. Only the first matching entry's IsDisc decides the answer.
            ArrayList fileList = m_layoutFileList.GetBDFileEntryByName(fileName);
            if (fileList == null)
            {
                throw new InvalidDataException(QuareTor.Resource.MessageResourceAccessor.GetMessage("TheSpecifiedFileNameIsNotInLayoutFile"));
            }
            if (fileList.Count == 0)
            {
                return false;
            }
            LayoutFileEntry le = (LayoutFileEntry)fileList[0];
            return le.IsDisc;
        }

        /// <summary>
        /// Runs CheckComplianceBetweenPlayItems on every used clip and throws on the first status
        /// other than Success. The message is generic and does not say which clip failed.
        /// </summary>
        public void CheckClipConsistency()
        {
            if (m_listClip == null)
            {
                throw new InvalidDataException(Resource.MessageResourceAccessor.GetMessage("ClipListIsNull"));
            }
            ClipStreamLib CSLInstance = new ClipStreamLib(m_prjMgr);
            for (int i = 0; i < m_listClip.Count; i++)
            {
                ClipInfo ci = (ClipInfo)m_listClip.GetByIndex(i);
                if (ci.IsUsed)
                {
                    CSLInstance.SetClipInfo(ci);
                    ClipStreamLib.ClipLibStatusCode status;
                    status = CSLInstance.CheckComplianceBetweenPlayItems();
                    if (status != ClipStreamLib.ClipLibStatusCode.Success)
                    {
                        throw new InvalidDataException(Resource.MessageResourceAccessor.GetMessage("ClipConsistencyError"));
                    }
                }
            }
        }
        ////////////////////////////////////////////////////////////////////////
        #endregion
        ////////////////////////////////////////////////////////////////////////
    }
}
