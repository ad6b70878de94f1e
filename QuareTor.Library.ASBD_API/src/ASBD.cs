/*
 * Exposes the authoring project as a flat, ID-based COM API, relaying each call to a ProjectMng
 * and an EventMng that ASBD_Init creates. Most public methods look objects up by their long ID,
 * change them, commit the change through EventMng (UpdateObject or an Add call) and convert the
 * AuthAppResult into ASBD_Error. Navigation commands are built as operands and all pass through
 * NewNaviCmd. NewNaviCmd also uses up the one-shot settings (next label, insert position, register
 * compare) that the SetNextCmd calls leave in fields, so those calls must come right before the
 * command they apply to. IG and PG trees are built top-down through AddVirtualAsset, and
 * ASBD_IGPG_Encode collects the encoder's outcome in m_result. The write methods sort for a layer
 * break if one was requested, snapshot the layout, strip copy-protection file entries, check the
 * size against layer capacity, mux into a ".tmp" folder, move the output into place and restore
 * the snapshot.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;

using QuareTor.Environment;
using QuareTor.UI.Common;
using QuareTor.Common.Error;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Client.EventManager;
using QuareTor.Database;
using QuareTor.Client.ProjectManager;
using QuareTor.External.DWControl;
using QuareTor.External.MuxControl;

using QuareTor.Objects.Project;
using QuareTor.Objects.BD;
using QuareTor.Objects.Layout;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.CPS;

using QuareTor.Library;
using QuareTor.Library.BD;
using QuareTor.Library.CPS;
using QuareTor.Library.EncDec;

using QuareTor.UI.ProgressBar;



namespace QuareTor.Library.ASBD_API
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM clients reach this
    /// object only through IASBD; the fixed Guid keeps the COM class identity stable between
    /// builds.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [GuidAttribute("AC162554-A4C1-41fb-BE1C-5BB3FBE8CF06")]
    public class ASBD : IASBD
    {
        /// <summary>
        /// Path segments joined with backslashes beneath a mux output folder: the write methods
        /// look for tempPath\MUX\Disc\DB for volume folders and for tempPath\MUX\Disc\image for the
        /// disc image.
        /// </summary>
        const string DISC_FOLDER = @"MUX\Disc";
        const string DB_OUTPUT_FOLDER = @"DB";
        const string DB_BDMV_FOLDER = @"BDMV";
        const string IMAGE_FOLDER = @"image";
        /// <summary>
        /// The progress delegates are kept out of the COM type library, so only .NET callers can
        /// subscribe to the events built on them.
        /// </summary>
        [ComVisible(false)]
        public delegate void BeginProgressTarget(string msg);
        [ComVisible(false)]
        public delegate void NoticeProgressTarget(int percentage);
        [ComVisible(false)]
        public delegate bool InquireCancelTarget();

        #region " Event  Managers "
        /// <summary>
        /// Progress and cancel hooks for .NET subscribers; the Fire_ methods below raise them and
        /// do nothing when no handler is attached.
        /// </summary>
        public event BeginProgressTarget BeginProgress;
        public event NoticeProgressTarget UpdateProgress;
        public event InquireCancelTarget InquireCancel;

        public void Fire_BeginProgress(string msg)
        {
            if (BeginProgress != null)
            {
                BeginProgress(msg);
            }
        }

        public void Fire_UpdateProgress(int percentage)
        {
            if (UpdateProgress != null)
            {
                UpdateProgress(percentage);
            }
        }

        /// <summary>
        /// A cancel query with no subscriber answers false, which means "carry on". With several
        /// handlers attached, a multicast delegate returns the value of the last handler called.
        /// </summary>
        public bool Fire_InquireCancel()
        {
            bool bRet = false;
            if (InquireCancel != null)
            {
                bRet = InquireCancel();
            }
            return bRet;
        }
        #endregion


  

        /// <summary>
        /// Both managers are created together in ASBD_Init and set to null by ASBD_Quit. Every
        /// other public method dereferences them, so calls between Quit and the next Init fail.
        /// </summary>
        private EventMng m_eventManager = null;
        private ProjectMng m_projectManager = null;
        /// <summary>
        /// Written by NoticeResult while an encoder runs and read by ASBD_IGPG_Encode once Encode
        /// returns. It keeps the last result reported until the next encode or SetAsset replaces
        /// it.
        /// </summary>
        protected AuthAppResult m_result = new AuthAppResult(AuthAppResultCode.Success);
        /// <summary>
        /// Copy-protection settings saved by ASBD_Project_SetCPInfo and read only by
        /// ASBD_Project_WriteCMF, so SetCPInfo has to run first for a CMF write to carry them.
        /// </summary>
        private string m_ISAN;
        private bool m_IsDigitalOnly;
        private bool m_IsPMSN;
        private string m_UniqueID;
        /// <summary>
        /// Gives callers such as MuxProcess and DWProcess, which receive this object, access to the
        /// managers; the property returns null after ASBD_Quit.
        /// </summary>
        public ProjectMng ProjectManger
        {
            get { return m_projectManager; }
        }

        public EventMng EventManger
        {
            get { return m_eventManager; }
        }

        /// <summary>
        /// Pending label for the next inserted command, set by ASBD_NaviCmd_SetNextCmdLabel.
        /// NewNaviCmd clears it only after a successful insert, so after a failed insert it stays
        /// pending for the following command.
        /// </summary>
        private bool m_bSetLabel = false;
        private string m_setLablename = null;

        /// <summary>
        /// Pending insert position from ASBD_NaviCmd_SetNextCmdInsertPos. NewNaviCmd uses it in
        /// place of any cmdId it is given, and clears it as soon as the target object's command
        /// list is found, even if the insert then fails.
        /// </summary>
        private bool m_bCmdInertPos = false;
        private int m_cmdInertPos = 0;

        /// <summary>
        /// Pending compare command from the SetNextCmdCompare calls: m_compareType is cast straight
        /// to NaviCmdType, m_GPRId becomes the register operand and m_compareValue the immediate
        /// operand. The flag clears after one compare insert attempt, whether it worked or not.
        /// </summary>
        private bool m_bCmdCompGPR = false;
        private NaviCmdCompareType m_compareType = NaviCmdCompareType.EQ;
        private UInt32 m_GPRId = 4091;
        private UInt32 m_compareValue = 0;
        /// <summary>
        /// Layer-break request: set by ASBD_Project_SetLayerBreak, cleared by NewProject and
        /// Project_Close, and read by the write methods to decide on sorting and on the one- or
        /// two-layer size limit.
        /// </summary>
        private bool m_bSetLayerBreak = false;

        /// <summary>
        /// The constructor runs ASBD_Init, so a new instance already has both managers; COM clients
        /// can still call ASBD_Init again without losing them.
        /// </summary>
        public ASBD()
        {
            ASBD_Init();
        }


        /// <summary>
        /// Handed to EventMng.AddAsset by ASBD_Project_ImportMedia. When the importer reports a
        /// data type it cannot identify, the import is cancelled; any other reason is left as the
        /// importer decided.
        /// </summary>
        private void DataTypeResolve(object sender, DataTypeResolveEventArgs e)
        {
            if (e.Reason == DataTypeResolveEventReason.DataTypeUnknown)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Lists the node types that live inside an IG or PG graphics tree, together with
        /// navigation command lists and commands. AddVirtualAsset refreshes the enclosing asset
        /// only for these types, so a new child type needs adding here or its parent asset will not
        /// be updated.
        /// </summary>
        private bool IsGraphicChild(ObjectType objectType)
        {
            switch (objectType)
            {
                case ObjectType.NaviCmdList: return true;
                case ObjectType.NaviCmd: return true;

                case ObjectType.IGEpoch: return true;
                case ObjectType.IGDisplaySet: return true;
                case ObjectType.IGPage: return true;
                case ObjectType.IG_ICS: return true;
                case ObjectType.IGButtonOverlapGroup: return true;
                case ObjectType.IGButton: return true;

                case ObjectType.PGEpoch: return true;
                case ObjectType.PGDisplaySet: return true;
                case ObjectType.IGPGPalette: return true;
                case ObjectType.StreamRef: return true;
                case ObjectType.IGEffectSequence: return true;
                case ObjectType.IGEffect: return true;
                case ObjectType.IGPGWindow: return true;
                case ObjectType.IGPGCompositionObject: return true;
                case ObjectType.PGPage: return true;
                default: return false;
            }
        }

        private void NoticeProgress(int percentage)
        {
        }

        /// <summary>
        /// Subscribed to the encoder's NoticeResult in ASBD_IGPG_Encode; whatever the encoder
        /// reports last is what Encode checks after it returns.
        /// </summary>
        private void NoticeResult(AuthAppResult ret)
        {
            m_result = ret;
        }

        /// <summary>
        /// Adds the stream extension for the graphics kind, e.g. "menu" with IG gives "menu.ies"
        /// and with PG gives "menu.pes". Any other type returns null, which ASBD_IGPG_Encode turns
        /// into ErrCodingContentTypeIDNotSetup.
        /// </summary>
        private string GetEncodePath(string srcFilePath, ObjectType objectType)
        {
            if (objectType == ObjectType.IG)
                return srcFilePath + ".ies";
            else if (objectType == ObjectType.PG)
                return srcFilePath + ".pes";

            return null;
        }

        /// <summary>
        /// Shared by all the ASBD_IG_New and ASBD_PG_New child creators: EventMng adds the virtual
        /// node under the parent and writes the new node's ID into objectID, which the callers
        /// return to their own clients.
        /// </summary>
        private AuthAppResult AddVirtualAsset(ObjectType objectType, CodingType codingType, long parentInfoId, AuthAppUIType uiType, ref long objectID)
        {
            // The parent is fetched with ObjectType.Unknown so any kind of node ID (asset, epoch,
            // display set, page) can serve as parent.
            IAssetObject parent = (IAssetObject)m_projectManager.GetAsset(parentInfoId, ObjectType.Unknown);
            AuthAppResult ret = m_eventManager.AddVirtualAsset(objectType, codingType, parent, uiType, ref objectID);

            // After adding a graphic child node, the enclosing upstream asset is updated so its
            // coding data is refreshed. A missing parent or a non-asset parent skips this refresh
            // and still returns success.
            if (ret.IsResultSuccess && IsGraphicChild(objectType))
            {
                // The upstream lookup starts from the new child's ID, not from parentInfoId, so
                // the refresh reaches the top-level asset of the tree even when the direct parent
                // is several levels down.
                object parentObject = m_projectManager.GetUpstreamAssetObject(objectID, objectType, ObjectType.Unknown);

                if (parentObject == null || !(parentObject is AbstractAsset))
                {
                    return ret;
                }

                m_eventManager.UpdateObject(parentObject, uiType);
            }
            return ret;
        }

        /// <summary>
        /// Creates an empty IG or PG asset, fills in its video geometry, frame rate and language,
        /// then adds it under parentId. The language string is normalised in place before use; any
        /// objectType other than IG or PG leaves result at Error and returns without creating
        /// anything.
        /// </summary>
        private AuthAppResult NewIGPGAsset(long parentId, ObjectType objectType, UInt16 videoWidth, UInt16 videoHeight, VideoFrameRate videoFrameRate, string language, ref long assetId)
        {
            LanguageCode.VerifyLanguage(ref language);
            object resultAsset = null;
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            if (objectType == ObjectType.IG)
            {
                result = m_projectManager.NewAsset(ObjectType.IG, CodingType.InteractiveGraphics, true, null, ref resultAsset);
            }
            else if (objectType == ObjectType.PG)
            {
                result = m_projectManager.NewAsset(ObjectType.PG, CodingType.PresentionGraphics, true, null, ref resultAsset);
            }

            // Both a failed creation and an object that is not an AbstractAsset come back as a
            // plain Error code, so callers cannot tell which one happened.
            if (!result.IsResultSuccess || !(resultAsset is AbstractAsset))
            {
                result.Code = AuthAppResultCode.Error;

                return result;
            }

            AbstractAsset abstractAsset = (AbstractAsset)resultAsset;
            // The parent folder has to be set before AddAsset, because AddAsset is the step that
            // places the asset in the project tree and returns its ID.
            abstractAsset.ParentFolderID = parentId;

            // IG and PG assets both derive from GraphBaseAsset, so one cast covers either kind.
            GraphBaseAsset graphBaseAsset = (GraphBaseAsset)resultAsset;
            graphBaseAsset.VideoWidth = videoWidth;
            graphBaseAsset.VideoHeight = videoHeight;
            // The API enum and the object-model enum convert by numeric value, so the two
            // VideoFrameRate enums must keep matching values.
            graphBaseAsset.FrameRate = (QuareTor.Objects.Asset.VideoFrameRate)videoFrameRate;
            graphBaseAsset.LanguageCode = language;

            result = m_projectManager.AddAsset(resultAsset, ref assetId);

            if (!result.IsResultSuccess)
            {
                result.Code = AuthAppResultCode.Error;

                return result;
            }

            return result;

        }

        /// <summary>
        /// Adds a clip under the folder and, only if that worked and a concrete type was asked for,
        /// sets its application type; Unknown leaves the clip with whatever type AddClip gave it. A
        /// failed SetApplicationType is returned even though the clip was already added.
        /// </summary>
        private AuthAppResult NewClip(long parentFolderId, AuthAppUIType uiType, ref long clipInfoId, ClipInfo.ApplicationTypes applicationType)
        {
            AuthAppResult result = m_eventManager.AddClip(parentFolderId, uiType, ref clipInfoId);
            if (result.IsResultSuccess && applicationType != ClipInfo.ApplicationTypes.Unknown)
            {
                result = m_eventManager.SetApplicationType(clipInfoId, uiType, applicationType);
            }
            return result;
        }

        /// <summary>
        /// Only movie objects and IG buttons own a NaviCmdList; for any other type, or when the
        /// lookup returns nothing, it returns false and leaves both out parameters as they were.
        /// Callers start them at null and check them, not the return value.
        /// </summary>
        private bool GetObjectAndCmdList(long objectId, ref IAssetObject outObject, ref NaviCmdList outCmdList)
        {
            ObjectType objType = m_projectManager.GetObjectType(objectId);
            IAssetObject assetObj = null;
            NaviCmdList cmdList = null;

            if (objType == ObjectType.MovieObject)
            {
                assetObj = (IAssetObject)m_projectManager.GetMovieObject(objectId);
                MovieObject movieObj = (MovieObject)assetObj;
                cmdList = movieObj.NaviCmdList;
            }
            else if (objType == ObjectType.IGButton)
            {
                assetObj = (IAssetObject)m_projectManager.GetAsset(objectId, ObjectType.IGButton);
                Button button = (Button)assetObj;
                cmdList = button.NaviCmdList;
            }

            if (assetObj != null && cmdList != null)
            {
                outObject = assetObj;
                outCmdList = cmdList;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Scans the command indices 0 to Number_of_NaviCmd-1 and returns the first whose label
        /// matches, so with duplicate names the lowest index wins. Indices whose label lookup fails
        /// are skipped, and -1 means no command list or no match.
        /// </summary>
        private int GetCmdIdByLabelName(long objectId, string inLabelName)
        {
            IAssetObject assetObj = null;
            NaviCmdList cmdList = null;

            GetObjectAndCmdList(objectId, ref assetObj, ref cmdList);
            if (assetObj != null && cmdList != null)
            {
                LabelInf labelInf = null;
                for (int i = 0; cmdList.Number_of_NaviCmd > i; ++i )
                {
                    AuthAppResult rst = cmdList.GetLabelInf(i, ref labelInf);
                    if(rst.IsResultSuccess)
                    {
                        if ( inLabelName == labelInf.Name )
                        {
                            return i;
                        }
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Attaches a label to an existing command index; -1 means the position just past the last
        /// command, e.g. 6 for a list of 6 commands. Without a command list the result stays at
        /// Error and nothing changes.
        /// </summary>
        private AuthAppResult SetLableName(long objectId, int cmdId, string inlabelName)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            IAssetObject assetObj = null;
            NaviCmdList cmdList = null;

            GetObjectAndCmdList(objectId, ref assetObj, ref cmdList);
            if (assetObj != null && cmdList != null)
            {
                if (cmdId == -1)
                {
                    cmdId = cmdList.Number_of_NaviCmd;
                }

                // set label, on the compare when the command shares its line with one
                cmdList.AddLabelInf(inlabelName, cmdList.IsCommandIdWithCompare(cmdId) ? cmdId - 1 : cmdId);

                // The owning movie object or button is committed through EventMng so the edited
                // command list is saved and the scenario tree view refreshes.
                result = m_eventManager.UpdateObject(assetObj, AuthAppUIType.UI_TYPE_TREE_SCENARIO);
            }

            return result;  
        }


        /// <summary>
        /// Central insert routine used by every ASBD_NaviCmd_New method. The position is chosen in
        /// this order: a pending insert position, then the cmdId given, where -1 means append. An
        /// optional compare command goes in first, then the command, then any pending label, and
        /// finally the owner is committed. If the object has no command list the pending settings
        /// are left in place and Error is returned.
        /// </summary>
        private AuthAppResult NewNaviCmd(long objectId, int cmdId, NaviCmdType naviCmdType, NaviCmdOperand operand1, NaviCmdOperand operand2)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            IAssetObject assetObj = null;
            NaviCmdList cmdList = null;

            GetObjectAndCmdList(objectId, ref assetObj, ref cmdList);
            if (assetObj != null && cmdList != null)
            {
                if (m_bCmdInertPos == true)
                {
                    cmdId = m_cmdInertPos;
                    m_bCmdInertPos = false;
                }
                else if (cmdId == -1)
                {
                    cmdId = cmdList.Number_of_NaviCmd;
                }

                // For an immediate GoTo, operand1.Val is a command index. The label name at that
                // index is read before inserting, because inserting may shift indices; afterwards
                // the name is looked up again so the jump follows the labelled command to wherever
                // it ends up.
                string label = null;
                if (naviCmdType == NaviCmdType.GoTo
                    && operand1.OperandType == NaviCmdOperandType.ImmediateValue)
                {
                    LabelInf labelInf = null;
                    cmdList.GetLabelInf((int)operand1.Val, ref labelInf);
                    label = labelInf.Name;
                }

                // The compare goes into the requested slot and the real command after it. For
                // example, appending to a list of 4 commands puts the compare at 4 and the command
                // at 5. If the compare insert fails, the command is not inserted and its error is
                // returned.
                if( m_bCmdCompGPR == true )
                {
                    NaviCmdOperand goTomp = new NaviCmdOperand();
                    goTomp.OperandType = NaviCmdOperandType.GPR;
                    goTomp.Val = m_GPRId;
                    NaviCmdOperand jumpomp = new NaviCmdOperand();
                    jumpomp.OperandType = NaviCmdOperandType.ImmediateValue;
                    jumpomp.Val = m_compareValue;
                    result = cmdList.InsertNaviCmd(cmdId, (NaviCmdType)m_compareType, goTomp, jumpomp);
                    m_bCmdCompGPR = false;
                    if(! result.IsResultSuccess )
                    {
                        return result;
                    }
                    if (cmdId != -1)
                    {
                        ++cmdId;
                    }
                }

                // set command
                result = cmdList.InsertNaviCmd(cmdId, naviCmdType, operand1, operand2);

                // The GoTo fix-up, pending label and commit below run only after a successful
                // insert; on failure the insert's error is returned and m_bSetLabel stays set.
                if (result.IsResultSuccess)
                {
                    // update goto id
                    if (naviCmdType == NaviCmdType.GoTo && operand1.OperandType == NaviCmdOperandType.ImmediateValue)
                    {
                        LabelInf labelInf = null;
                        cmdList.GetLabelInf(label, ref labelInf);
                        cmdList.UpdateGoToJumpID(cmdId, labelInf.CommandId);
                    }

                    // set label
                    if (m_bSetLabel == true)
                    {
                        // When a compare was inserted for this command, the label goes on the
                        // compare (cmdId - 1) so a jump to the label also runs the test. In the
                        // append example above, the label lands on index 4.
                        cmdList.AddLabelInf(m_setLablename, cmdList.IsCommandIdWithCompare(cmdId) ? cmdId - 1 : cmdId);
                        m_bSetLabel = false;
                    }

                    result = m_eventManager.UpdateObject(assetObj, AuthAppUIType.UI_TYPE_TREE_SCENARIO);
                }
            }

            return result;
        }

        /// <summary>
        /// With cmdId -1 this appends, unless a pending insert position overrides it.
        /// </summary>
        private AuthAppResult NewNaviCmd(long objectId, NaviCmdType naviCmdType, NaviCmdOperand operand1, NaviCmdOperand operand2)
        {
            return NewNaviCmd(objectId, -1, naviCmdType, operand1, operand2);
        }

        /// <summary>
        /// Registers the object as a scenario unit through EventMng; an object whose type is
        /// unknown returns Error without registering. With bsetparent, a movie object, playlist or
        /// play item also registers its parent with bextend set. That inner call passes bsetparent
        /// false, so the walk goes up one level only, and its result replaces this call's result.
        /// </summary>
        private AuthAppResult WriteScenarioUnitObjectInfo(long assetobjectId, bool bextend, bool bsetparent)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            ObjectType objectType = m_projectManager.GetObjectType(assetobjectId);
            if (objectType == ObjectType.Unknown)
            {
                return result;
            }

            ScenarioUnitObjectInfo scenarioUnitObjectInfo = new ScenarioUnitObjectInfo(objectType,
                assetobjectId, ObjectType.Unknown, -1, 0, 0, bextend);
            result = m_eventManager.SetScenarioUnitObjectInfo(scenarioUnitObjectInfo, false, false);

            if (bsetparent == true)
            {
                IAssetObject parentobj = null;
                // TopMenu and FirstPlayback have no parent registration, so for them only their
                // own registration result is returned.
                if (objectType != ObjectType.TopMenu && objectType != ObjectType.FirstPlayback)
                {
                    if ( objectType == ObjectType.MovieObject )
                    {
                        parentobj = (IAssetObject)m_projectManager.GetMovieObject(assetobjectId);
                    }
                    else if ( objectType == ObjectType.PlayList )
                    {
                        parentobj = (IAssetObject)m_projectManager.GetPlayList(assetobjectId);
                    }

                    else if ( objectType == ObjectType.PlayItem )
                    {
                        parentobj = (IAssetObject)m_projectManager.GetPlayItem(assetobjectId);
                    }
                }
                if ( parentobj != null )
                {
                    result = WriteScenarioUnitObjectInfo(parentobj.ParentObjectID, true, false);
                }
            }
            return result;
        }

        /// <summary>
        /// Playlist number as used in command operands, or -1 when the ID is not a playlist. The
        /// New command methods cast it to UInt32, so -1 reaches the operand as 4294967295.
        /// </summary>
        private int GetNaviCmdPlayListID(long ID)
        {
            PlayList playlist = (PlayList)m_projectManager.GetPlayList(ID);
            if (playlist == null)
            {
                return -1;
            }
            return playlist.BDID;
        }

        /// <summary>
        /// TopMenu and FirstPlayback are fetched without their ID because each project has one of
        /// each. Any other type is treated as a title ID, and -1 comes back when nothing is found.
        /// </summary>
        private int GetNaviCmdTitleID(long ID)
        {

            ObjectType objectType = m_projectManager.GetObjectType(ID);
            if (objectType == ObjectType.TopMenu)
            {
                TopMenu topMenu = (TopMenu)m_projectManager.GetTopMenu();
                if (topMenu != null)
                {
                    return topMenu.BDID;
                }
            }
            else if (objectType == ObjectType.FirstPlayback)
            {
                FirstPlayback firstPlayback = (FirstPlayback)m_projectManager.GetFirstPlayback();
                if (firstPlayback != null)
                {
                    return firstPlayback.BDID;
                }
            }
            else
            {
                Title title = (Title)m_projectManager.GetTitle(ID);
                if (title != null)
                {
                    return title.BDID;
                }
            }
            return -1;
        }

        /// <summary>
        /// Movie object number for CallObject and JumpObject operands, or -1 when the ID is not a
        /// movie object.
        /// </summary>
        private int GetNaviCmdMovieObjectID(long ID)
        {
            MovieObject item = null;
            item = (MovieObject)m_projectManager.GetMovieObject(ID);
            if (item == null)
            {
                return -1;
            }
            return item.BDID;
        }

        /// <summary>
        /// Maps an ID of any known type to its object through the matching ProjectMng getter; types
        /// not listed return null. The Jar case passes the object ID to GetJarByBDID as it stands.
        /// </summary>
        protected object GetAssetObject(long inObjectId)
        {
            ObjectType objectType = m_projectManager.GetObjectType(inObjectId);
            object result = null;
            switch (objectType)
            {
                case ObjectType.Folder: result = m_projectManager.GetFolder(inObjectId); break;
                case ObjectType.Video: result = m_projectManager.GetAsset(inObjectId, objectType); break;
                case ObjectType.PG: result = m_projectManager.GetAsset(inObjectId, objectType); break;
                case ObjectType.IG: result = m_projectManager.GetAsset(inObjectId, objectType); break;
                case ObjectType.Audio: result = m_projectManager.GetAsset(inObjectId, objectType); break;
                case ObjectType.StillImage: result = m_projectManager.GetAsset(inObjectId, objectType); break;

                case ObjectType.StreamRef: result = m_projectManager.GetAsset(inObjectId, objectType); break;
                case ObjectType.IG_ICS: result = m_projectManager.GetAsset(inObjectId, objectType); break;
                case ObjectType.IGPage: result = m_projectManager.GetAsset(inObjectId, objectType); break;
                case ObjectType.IGEpoch: result = m_projectManager.GetAsset(inObjectId, objectType); break;
                case ObjectType.IGDisplaySet: result = m_projectManager.GetAsset(inObjectId, objectType); break;
                case ObjectType.IGPGPalette: result = m_projectManager.GetAsset(inObjectId, objectType); break;
                case ObjectType.IGButtonOverlapGroup: result = m_projectManager.GetAsset(inObjectId, objectType); break;
                case ObjectType.IGButton: result = m_projectManager.GetAsset(inObjectId, objectType); break;
                case ObjectType.IGEffectSequence: result = m_projectManager.GetAsset(inObjectId, objectType); break;
                case ObjectType.IGEffect: result = m_projectManager.GetAsset(inObjectId, objectType); break;
                case ObjectType.IGPGWindow: result = m_projectManager.GetAsset(inObjectId, objectType); break;
                case ObjectType.IGPGCompositionObject: result = m_projectManager.GetAsset(inObjectId, objectType); break;
                case ObjectType.PGEpoch: result = m_projectManager.GetAsset(inObjectId, objectType); break;
                case ObjectType.PGDisplaySet: result = m_projectManager.GetAsset(inObjectId, objectType); break;
                case ObjectType.IGPGObject: result = m_projectManager.GetAsset(inObjectId, objectType); break;
                case ObjectType.PGPage: result = m_projectManager.GetAsset(inObjectId, objectType); break;

                case ObjectType.PlayList: result = m_projectManager.GetPlayList(inObjectId); break;
                case ObjectType.PlayItem: result = m_projectManager.GetPlayItem(inObjectId); break;
                case ObjectType.Title: result = m_projectManager.GetTitle(inObjectId); break;
                case ObjectType.MovieObject: result = m_projectManager.GetMovieObject(inObjectId); break;
                case ObjectType.SubPath: result = m_projectManager.GetSubPath(inObjectId); break;
                case ObjectType.SubPlayItem: result = m_projectManager.GetSubPlayItem(inObjectId); break;
                case ObjectType.PlayListMarkData: result = m_projectManager.GetPLMark(inObjectId); break;
                case ObjectType.NaviCmdList: result = m_projectManager.GetNaviCmdList(inObjectId); break;
                case ObjectType.FirstPlayback: result = m_projectManager.GetFirstPlayback(); break;
                case ObjectType.TopMenu: result = m_projectManager.GetTopMenu(); break;

                case ObjectType.BDJObject: result = m_projectManager.GetBDJObject(inObjectId); break;
                case ObjectType.Jar: result = m_projectManager.GetJarByBDID(inObjectId); break;
                case ObjectType.ClipInfo: result = m_projectManager.GetClipInfo(inObjectId); break;

            }
            return result;
        }

        /// <summary>
        /// Confirms the registration video type.
        /// </summary>  
        /// <param name="clipInfoId"></param>      
        /// <returns>The AuthAppResult</returns>
        public AuthAppResult ConfirmRegistrationVideoType(long clipInfoId, ref bool refIsSecVideo)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            ClipInfo targetClipInfo = (ClipInfo)m_projectManager.GetClipInfo(clipInfoId);
            if (targetClipInfo == null)
            {
                result.Code = AuthAppResultCode.Error;
                return result;
            }
            if ((targetClipInfo.ApplicationType == ClipInfo.ApplicationTypes.MovieApplication) ||
            (targetClipInfo.ApplicationType == ClipInfo.ApplicationTypes.MovieApplication))
            {
                if (targetClipInfo.HasVideoStream)
                {
                    refIsSecVideo = true;
                }
                else
                {
                    refIsSecVideo = false;
                }
            }
            else if (targetClipInfo.ApplicationType == ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath)
            {
                refIsSecVideo = true;
            }
            else if (targetClipInfo.ApplicationType == ClipInfo.ApplicationTypes.TimebaseSlideshow)
            {
                refIsSecVideo = false;
            }
            else
            {
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            return result;
        }

        /// <summary>
        /// Init Authoring System
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF00)
        /// </summary>        
        /// <returns>The ASBD_Error</returns>
        public ASBD_Error ASBD_Init()
        {
            if (m_eventManager == null)
            {
                m_projectManager = new ProjectMng();
            }
            if (m_eventManager == null)
            {
                m_eventManager = new EventMng(m_projectManager, null);
            }
            AppEnv.Init();
            return ASBD_Error.Success;
        }

        /// <summary>
        /// Quit Authoring System
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF01)
        /// </summary>        
        /// <returns>The ASBD_Error</returns>
        public ASBD_Error ASBD_Quit()
        {
            m_eventManager = null;
            m_projectManager = null;
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            return ASBD_Error.Success;
        }

        /// <summary>
        /// Create a new project
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF02)
        /// </summary>
        /// <param name="inFilePath">and UTF-8 full path name have no extension of xml</param>       
        /// <param name="inProjectName">UTF-8 no strick, for example, disc name of DVD</param>
        /// <param name="inOrganizeID">UTF-8 assume input Organization name</param>         
        /// <param name="inDiscID">UTF-8 assume input DVD Disc Id</param>
        /// <returns>The ASBD_Error</returns>
        public ASBD_Error ASBD_NewProject(string inFilePath, string inProjectName, string inOrganizeID, string inDiscID)
        {

            ProjectInfoAsset projectInfo = new ProjectInfoAsset();
            projectInfo.ProjectName = inProjectName;
            projectInfo.OrganizationID = inOrganizeID;
            projectInfo.DiscID = inDiscID;
            projectInfo.OutputPath = Path.GetDirectoryName(inFilePath);
            projectInfo.SimulatePath = Path.GetDirectoryName(inFilePath);
            projectInfo.EncodePath = Path.GetDirectoryName(inFilePath);
            projectInfo.LanguageCode = "eng";
            m_bSetLayerBreak = false;
           
            return ErrorCodeConverter.CovErrorAppResult(
                m_eventManager.NewProject(inFilePath, projectInfo,
                AuthAppUIType.BC_UNKNOWN));
        }

        /// <summary>
        /// Open an existing project
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF03)
        /// </summary>    
        /// <param name="inFilePath">UTF-8 full path name of project have no extension of xml</param>        
        /// <returns>The ASBD_Error</returns>        
        public ASBD_Error ASBD_Project_Open(string inFilePath)
        {

            return ErrorCodeConverter.CovErrorAppResult(
                m_projectManager.LoadProject(inFilePath, null));

        }

        /// <summary>
        /// Save an existing project to a different location
        /// for save as
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF04)
        /// </summary>      
        /// <param name="inFilePath">assume UTF-8 text</param>    
        /// <returns>The ASBD_Error</returns>        
        public ASBD_Error ASBD_Project_Save(string inFilePath)
        {

            return ErrorCodeConverter.CovErrorAppResult(
                m_projectManager.SaveProject(inFilePath, true));
        }

        /// <summary>
        /// Close an existing project        
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF05)
        /// </summary>
        /// <returns>The ASBD_Error</returns>        
        public ASBD_Error ASBD_Project_Close()
        {
            m_bSetLayerBreak = false;
            return ErrorCodeConverter.CovErrorAppResult(
                m_eventManager.CloseProject(AuthAppUIType.BC_UNKNOWN));
        }

        /// <summary>
        /// Get FirstPlayback ID        
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF11)
        /// </summary>
        /// <param name="outFirstPlaybackId">outFirstPlaybackId</param>
        /// <returns>The ASBD_Error</returns>        
        public ASBD_Error ASBD_Project_GetFirstPlayback(ref long outFirstPlaybackId)
        {
            // Casts the singleton straight to IAssetObject and reads its ID, so an open project is
            // required; the method reports Success without checking anything.
            outFirstPlaybackId =
                ((IAssetObject)m_projectManager.GetFirstPlayback()).ID;
            return ASBD_Error.Success;
        }

        /// <summary>
        /// Get TopMenu ID
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF12)
        /// </summary>
        /// <param name="outTopMenuId">outTopMenuId</param>
        /// <returns>The ASBD_Error</returns>        
        public ASBD_Error ASBD_Project_GetTopMenu(ref long outTopMenuId)
        {
            outTopMenuId =
                ((IAssetObject)m_projectManager.GetTopMenu()).ID;
            return ASBD_Error.Success;
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF13)
        /// Set language
        /// </summary>
        /// <param name="inAssetId">Authoring assetID</param>
        /// <param name="inLanguage"> assume input Language String text</param> 
        /// <returns>The ASBD_Error</returns>
        public ASBD_Error ASBD_Project_SetLanguageCode(long inAssetId, string inLanguage)
        {
            // The language string is normalised in place first, so the stored code may differ from
            // the argument.
            LanguageCode.VerifyLanguage(ref inLanguage);
            
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            IAssetObject targetObj = (IAssetObject)m_projectManager.GetAsset(inAssetId, ObjectType.Unknown);
            if (targetObj == null)
            {
                return ErrorCodeConverter.CovErrorAppResult(result);
            }
            // For video, the language goes into the closed-caption info, which is read into a
            // local, changed and assigned back whole. For audio it becomes the track language. Any
            // other asset type leaves result at Error.
            switch (targetObj.ObjectType)
            {
                case ObjectType.Video:
                    VideoAsset targetDialogObj = (VideoAsset)targetObj;
                    ClosedCaptionInfoStruct struClosedCaptionInfo = targetDialogObj.ClosedCaptionInfo;
                    struClosedCaptionInfo.Lauguage = inLanguage;
                    targetDialogObj.ClosedCaptionInfo = struClosedCaptionInfo;
                    result = m_eventManager.UpdateObject(targetDialogObj, AuthAppUIType.UI_TYPE_PG);
                    break;

                case ObjectType.Audio:
                    AudioAsset targetAudioObj = (AudioAsset)targetObj;
                    targetAudioObj.LanguageCode = inLanguage;
                    result = m_eventManager.UpdateObject(targetAudioObj, AuthAppUIType.UI_TYPE_PG);
                    break;
            }
            return ErrorCodeConverter.CovErrorAppResult(result);
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF14)
        /// Change Object Name
        /// </summary>
        /// <param name="inObjectId">Object Id</param>
        /// <param name="inName"> assume input Language String text</param> 
        /// <returns>The ASBD_Error</returns>
        public ASBD_Error ASBD_Project_RenameObject(long inObjectId, string inName)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // GetAssetObject is used instead of GetAsset so folders and scenario objects (titles,
            // playlists, movie objects) can be renamed as well as media.
            IAssetObject targetObj = (IAssetObject)GetAssetObject(inObjectId);

            if (targetObj == null)
            {
                return ErrorCodeConverter.CovErrorAppResult(result);
            }

            result = m_eventManager.RenameObject(targetObj, inName,
                AuthAppUIType.UI_TYPE_TREE_DATA);

            return ErrorCodeConverter.CovErrorAppResult(result);
        }
        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF15)
        /// Import Video
        /// </summary>
        /// <param name="inParentId">Authoring project or sub folder ParentId</param>
        /// <param name="inFilePath">MPEG video bitstream file name  of UTF-8 full path</param> 
        /// <param name="inVideoType">EditAssetNode.xml for xml temple for data</param> 
        /// <param name="outMediaId">Output Video Id</param> 
        public ASBD_Error ASBD_Project_ImportVideo(long inParentId,
            string inFilePath, VideoType inVideoType, ref long outMediaId,
            IASBDTickler inTickler)
        {
            // Import Video Bitstream
            ASBD_Error result = ASBD_Project_ImportMedia(inParentId, inFilePath, ref outMediaId, inTickler);

            if (ASBD_Error.Success == result)
            {
                IAssetObject assetObject = (IAssetObject)m_projectManager.GetAsset(outMediaId, ObjectType.Video);
                if (assetObject != null)
                {
                    VideoAsset videoAsset = (VideoAsset)assetObject;
                    videoAsset.VideoType = (QuareTor.Objects.Asset.VideoType)inVideoType;
                    result = ErrorCodeConverter.CovErrorAppResult(
                        m_eventManager.UpdateObject(videoAsset,
                            AuthAppUIType.UI_TYPE_PG));
                }
            }
            return result;
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF16)
        /// Import Media
        /// </summary>
        /// <param name="inParentId">Authoring project or sub folder ParentId</param>
        /// <param name="inFilePath">Media file name  of UTF-8 full path</param> 
        /// <param name="outMediaId">Output Media Id</param> 
        /// <param name="inTickler">IASBDTickler</param> 
        public ASBD_Error ASBD_Project_ImportMedia(long inParentId,
            string inFilePath, ref long outMediaId, IASBDTickler inTickler)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // Create MUI file
            string muiPath = string.Format("{0}.ves", inFilePath);
            MUIControl muiControl = new MUIControl();
            if (false == File.Exists(muiPath))
            {
                muiControl.CreateMUI(inFilePath, inTickler);
            }
            else if (File.GetLastWriteTime(muiPath) < File.GetLastWriteTime(inFilePath))
            {
                Console.WriteLine("Regenerating = {0}", muiPath);
                muiControl.CreateMUI(inFilePath, inTickler);
            }

            if (true == File.Exists(muiPath))
            {
                result = m_eventManager.AddAsset(inParentId, muiPath,
                    AuthAppUIType.BC_UNKNOWN, ref outMediaId,
                    new DataTypeResolveEventHandler(DataTypeResolve));
                // -2 in the out ID tells the caller that an asset for this file already exists
                // with a different data type.
                if (result.Code == AuthAppResultCode.ErrAssetExistDataTypeNotMatch)
                {
                    outMediaId = -2;//Show Error
                }
            }

            return ErrorCodeConverter.CovErrorAppResult(result);
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF17)
        /// Add common Asset
        /// </summary>
        /// <param name="inParentId">Authoring project or sub folder ParentId</param>
        /// <param name="inFilePath">file name  of UTF-8 full path</param> 
        /// <param name="outAssetId">Output Asset Id</param> 
        public ASBD_Error ASBD_Project_AddAsset(long inParentId,
            string inFilePath, ref long outAssetId)
        {
            return ErrorCodeConverter.CovErrorAppResult(
                m_eventManager.AddAsset(inParentId, inFilePath,
                AuthAppUIType.BC_UNKNOWN, ref outAssetId,
                null));

        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF18)
        /// Create New Title Object.
        /// </summary>
        /// <param name="outTitleId">Title Id</param> 
        /// <param name="outTitleMOId">MovieObject Id</param> 
        public ASBD_Error ASBD_Project_NewTitle(ref long outTitleId, ref long outTitleMOId)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            result = m_eventManager.AddTitle(true, AuthAppUIType.UI_TYPE_NAVICOMMAND, ref outTitleId);
            if (result.IsResultSuccess)
            {
                Title title = (Title)m_projectManager.GetTitle(outTitleId);
                outTitleMOId = title.MO.ID;
                WriteScenarioUnitObjectInfo(outTitleMOId, false, true);
            }
            return ErrorCodeConverter.CovErrorAppResult(result);
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF19)
        /// Create New MovieObject.
        /// </summary>
        /// <param name="inParentObject">Title node or Top menu node</param> 
        /// <param name="outMovieObjectId">MovieObject Id</param> 
        public ASBD_Error ASBD_Title_NewMovieObject(long inParentObjectId, ref long outMovieObjectId)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            if (inParentObjectId == -1)
            {
                result = m_eventManager.AddMovieObject(AuthAppUIType.UI_TYPE_NAVICOMMAND, ref outMovieObjectId);
            }
            else
            {
                result = m_eventManager.AddMovieObject(inParentObjectId, AuthAppUIType.UI_TYPE_NAVICOMMAND, ref outMovieObjectId);
            }

            if (result.IsResultSuccess)
            {
                result = WriteScenarioUnitObjectInfo(outMovieObjectId, false, true);
            }
            return ErrorCodeConverter.CovErrorAppResult(result);
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF20)
        /// Set TitlePlaybackType.
        /// </summary>
        /// <param name="inTitleId">Title object Id</param> 
        /// <param name="titlePlaybackType">Title object type</param> 
        public ASBD_Error ASBD_Title_SetPlaybackType(long inTitleId, TitlePlaybackType titlePlaybackType)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // FirstPlayback, TopMenu and Title each keep the playback type in their own property;
            // any other object type returns Error at once, and a missing object leaves result at
            // Error.
            ObjectType objectType = m_projectManager.GetObjectType(inTitleId);
            switch (objectType)
            {
                case ObjectType.FirstPlayback:
                    FirstPlayback fp = (FirstPlayback)m_projectManager.GetFirstPlayback();
                    if (fp != null)
                    {
                        fp.TitlePalybackType = (QuareTor.Objects.BD.TitlePlaybackType)titlePlaybackType;
                        result = m_eventManager.UpdateObject(fp, AuthAppUIType.UI_TYPE_TREE_SCENARIO);
                    }
                    break;
                case ObjectType.TopMenu:
                    TopMenu tm = (TopMenu)m_projectManager.GetTopMenu();
                    if (tm != null)
                    {
                        tm.TitlePalybackType = (QuareTor.Objects.BD.TitlePlaybackType)titlePlaybackType;
                        result = m_eventManager.UpdateObject(tm, AuthAppUIType.UI_TYPE_TREE_SCENARIO);
                    }
                    break;
                case ObjectType.Title:
                    Title title = (Title)m_projectManager.GetTitle(inTitleId);
                    if (title != null)
                    {
                        title.Title_playback_type = (QuareTor.Objects.BD.TitlePlaybackType)titlePlaybackType;
                        result = m_eventManager.UpdateObject(title, AuthAppUIType.UI_TYPE_TREE_SCENARIO);
                    }
                    break;
                default:
                    return ASBD_Error.Error;
            }

            return ErrorCodeConverter.CovErrorAppResult(result);
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF21)
        /// Set ResumeIntemtionFlag.
        /// </summary>
        /// <param name="inMovieObjectId">MovieObject Id</param>         /// <param name="inFlag">flag setting</param> 
        public ASBD_Error ASBD_MovieObject_SetResumeIntentionFlag(long inMovieObjectId, ResumeIntentionFlag inFlag)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            // An ID that is not a movie object yields null and Error; the flag is converted from
            // the API enum by numeric value.
            MovieObject movieObject = (MovieObject)m_projectManager.GetMovieObject(inMovieObjectId);
            if (movieObject == null)
            {
                return ErrorCodeConverter.CovErrorAppResult(result);
            }

            movieObject.Resume_intention_flag = (QuareTor.Objects.BD.ResumeIntentionFlag)inFlag;
            result = m_eventManager.UpdateObject(movieObject, AuthAppUIType.UI_TYPE_PG);
            return ErrorCodeConverter.CovErrorAppResult(result);
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF22)
        /// Create New IG Empty Asset under Project tree
        /// </summary>
        /// <param name="inParentId">Project tree Project/Folder ID</param>
        /// <param name="inVideoWidth">Video Width</param>
        /// <param name="inVideoHeight">Video Height</param>
        /// <param name="inVideoFrameRate"></param>
        /// <param name="inLanguage">Video language code</param>
        /// <param name="outIGId">"IG Asset ID</param>
        public ASBD_Error ASBD_Project_NewIGAsset(long inParentId, UInt16 inVideoWidth, UInt16 inVideoHeight, VideoFrameRate inVideoFrameRate, string inLanguage, ref long outIGId)
        {

            // NewIGPGAsset does the work; the PG creator below differs only in the object type it
            // passes.
            return ErrorCodeConverter.CovErrorAppResult(NewIGPGAsset(inParentId, ObjectType.IG, inVideoWidth, inVideoHeight, inVideoFrameRate, inLanguage, ref outIGId));
        }

        /// <summary>
        ///  (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF23)
        /// Create New PG Empty Asset under Project tree
        /// </summary>
        /// <param name="inParentId">Project tree Project/Folder ID</param>
        /// <param name="inVideoWidth">Video Width</param>
        /// <param name="inVideoHeight">Video Height</param>
        /// <param name="inVideoFrameRate"></param>
        /// <param name="inLanguage">Video language code</param>
        /// <param name="outPGId">"PG Asset ID</param>
        public ASBD_Error ASBD_Project_NewPGAsset(long inParentId, UInt16 inVideoWidth, UInt16 inVideoHeight, VideoFrameRate inVideoFrameRate, string inLanguage, ref long outPGId)
        {

            return ErrorCodeConverter.CovErrorAppResult(NewIGPGAsset(inParentId, ObjectType.PG, inVideoWidth, inVideoHeight, inVideoFrameRate, inLanguage, ref outPGId));
        }

        /// <summary>
        ///  (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF24)
        /// Create new IG Epoch Empty Graph.
        /// </summary>  
        /// <param name="inIGId">IG Asset ID</param>       
        /// <param name="outEpochId">out epoch ID</param>
        public ASBD_Error ASBD_IG_NewEpoch(long inIGId, ref long outEpochId)
        {

            // The epoch is added as a virtual child of the IG asset, and AddVirtualAsset refreshes
            // the IG asset afterwards.
            return ErrorCodeConverter.CovErrorAppResult(AddVirtualAsset(ObjectType.IGEpoch,
                CodingType.Unknown, inIGId, AuthAppUIType.UI_TYPE_TREE_DATA, ref outEpochId));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF25)
        ///  Create new IG Display Set Empty Graph.
        /// </summary>  
        /// <param name="inEpochId">epoch ID</param>       
        /// <param name="inPts"> Start of Epoch.</param> 
        /// <param name="inPtsSelectionTO">End of Selection Timeout</param> 
        /// <param name="inPtsCompositionTO">End of Composition Timeout</param> 
        /// <param name="inEpochFlag"></param>
        /// <param name="outDespSetId">out displayset ID</param>       
        public ASBD_Error ASBD_IG_NewDisplaySet(long inEpochId, string inPts, string inPtsSelectionTO, string inPtsCompositionTO,
            EpochFlag inEpochFlag, ref long outDespSetId)
        {
            AuthAppResult result = AddVirtualAsset(ObjectType.IGDisplaySet, CodingType.Unknown, inEpochId, AuthAppUIType.UI_TYPE_TREE_DATA, ref outDespSetId);
            long igId = 0;
            if (result.IsResultSuccess)
            {
                // The epoch's parent is the IG asset whose frame rate governs the timecode
                // conversion.
                m_projectManager.GetParentID(inEpochId, out igId); // cannot result a fail in here
                IGAsset igGraph = (IGAsset)m_projectManager.GetAsset(igId, ObjectType.IG);
                IGDisplaySet displaySet = (IGDisplaySet)m_projectManager.GetAsset(outDespSetId, ObjectType.IGDisplaySet);
                if (igGraph == null || displaySet == null)
                {
                    result.Code = AuthAppResultCode.Error;
                    return ErrorCodeConverter.CovErrorAppResult(result);
                }

                // One ConvertTime per value, each built for the IG's frame mode, because each
                // holds one timecode and gives back its PTSClock equivalent.
                TCFrameMode frameMode = FrameRateConverter.CnvTimeCodeFrameRate(igGraph.FrameRate);
                ConvertTime timeConvertPts = new ConvertTime(frameMode);
                ConvertTime timeConvertSelectionTO = new ConvertTime(frameMode);
                ConvertTime timeConvertCompositionTO = new ConvertTime(frameMode);
                timeConvertPts.StringTimeCode = inPts;
                timeConvertSelectionTO.StringTimeCode = inPtsSelectionTO;
                timeConvertCompositionTO.StringTimeCode = inPtsCompositionTO;

                displaySet.SetPts(igGraph.FrameRate, timeConvertPts.PTSClock);
                displaySet.SetSelectionTimeoutPts(igGraph.FrameRate, timeConvertSelectionTO.PTSClock);
                displaySet.SetCompositionTimeoutPts(igGraph.FrameRate, timeConvertCompositionTO.PTSClock);
                displaySet.EpochFlag = (QuareTor.Objects.Asset.EpochFlag)inEpochFlag;
                m_eventManager.UpdateObject(displaySet, AuthAppUIType.UI_TYPE_PG);
            }
            return ErrorCodeConverter.CovErrorAppResult(result);
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF26)
        /// Create new IG Palette Empty Graph.
        /// </summary>  
        /// <param name="inDisplaySetId">Display Set ID</param>       
        /// <param name="outPaletteId">out palette ID</param>
        public ASBD_Error ASBD_IG_NewPalette(long inDisplaySetId, ref long outPaletteId)
        {
            return ErrorCodeConverter.CovErrorAppResult(AddVirtualAsset(ObjectType.IGPGPalette,
                CodingType.Unknown, inDisplaySetId, AuthAppUIType.UI_TYPE_TREE_DATA, ref outPaletteId));
        }

        /// <summary>
        ///  (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF27)
        /// Create new IG Page Empty Graph.
        /// </summary>  
        /// <param name="inDeisplaySetId">Display Set ID</param>       
        /// <param name="outPageId">out page ID</param>
        public ASBD_Error ASBD_IG_NewPage(long inDeisplaySetId, ref long outPageId)
        {
            return ErrorCodeConverter.CovErrorAppResult(AddVirtualAsset(ObjectType.IGPage,
                CodingType.Unknown, inDeisplaySetId, AuthAppUIType.UI_TYPE_TREE_DATA, ref outPageId));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF28)
        ///  Create new IG Empty Button Overlap Group.
        /// </summary>  
        /// <param name="inPageId">Page ID</param>       
        /// <param name="outBOGId">out BOG ID</param>
        public ASBD_Error ASBD_IG_NewButtonOverlapGroup(long inPageId, ref long outBOGId)
        {
            return ErrorCodeConverter.CovErrorAppResult(AddVirtualAsset(ObjectType.IGButtonOverlapGroup,
                CodingType.Unknown, inPageId, AuthAppUIType.UI_TYPE_TREE_DATA, ref outBOGId));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF29)
        ///  Create new Button.
        /// </summary>  
        /// <param name="inBOGId">Button Overlap GroupID</param>       
        /// <param name="outButtonId">out BOG ID</param>
        public ASBD_Error ASBD_IG_NewButton(long inBOGId, ref long outButtonId)
        {
            return ErrorCodeConverter.CovErrorAppResult(AddVirtualAsset(ObjectType.IGButton,
                CodingType.Unknown, inBOGId, AuthAppUIType.UI_TYPE_TREE_DATA, ref outButtonId));
        }


        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF30)
        /// IG Button Set Poition.
        /// </summary>  
        /// <param name="inIGId">IG Asset</param>       
        /// <param name="inButtonId">Button Id</param>
        /// <param name="inHorizontalPos">HorizontalPos</param>
        /// <param name="inVerticalPos">VerticalPos</param>
        public ASBD_Error ASBD_IGButton_SetPosition(long inIGId, long inButtonId,
            UInt16 inHorizontalPos, UInt16 inVerticalPos)
        {
            IGAsset igAsset = (IGAsset)m_projectManager.GetAsset(inIGId, ObjectType.IG);
            if (igAsset == null)
            {
                return ASBD_Error.Error;
            }

            Button button = (Button)m_projectManager.GetAsset(inButtonId, ObjectType.IGButton);
            if (button == null)
            {
                return ASBD_Error.Error;
            }
            ButtonPositionStruct buttonPos = button.GetButtonPosition();
            buttonPos.HorizontalPosition = inHorizontalPos;
            buttonPos.VerticalPosition = inVerticalPos;
            button.SetButtonPosition(buttonPos, igAsset.VideoWidth,
                igAsset.VideoHeight);
            return ErrorCodeConverter.CovErrorAppResult(
                m_eventManager.UpdateObject(button,
                AuthAppUIType.UI_TYPE_IG));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF31)
        /// IG Button Set Neigbor.
        /// </summary>  
        /// <param name="inIGId">IG Asset</param>       
        /// <param name="inButtonId">Button Id</param>
        /// <param name="inUpBtnId">Up neighbor button Id</param>
        /// <param name="inDonwBtnId">Down neighbor button Id</param>
        /// <param name="inLeftBtnId">Left neighbor button Id</param>
        /// <param name="inRightBtnId">Down neighbor button Id</param>
        public ASBD_Error ASBD_IGButton_SetNeigbor(long inIGId, long inButtonId,
            long inUpBtnId, long inDownBtnId, long inLeftBtnId, long inRightBtnId)
        {
            IGAsset igAsset = (IGAsset)m_projectManager.GetAsset(inIGId, ObjectType.IG);
            if (igAsset == null)
            {
                return ASBD_Error.Error;
            }

            Button button = (Button)m_projectManager.GetAsset(inButtonId, ObjectType.IGButton);
            if (button == null)
            {
                return ASBD_Error.Error;
            }

            NeigborInfoStruct nei = button.GetNeigborInfo();
            Button tempButton = null;
            tempButton = (Button)m_projectManager.GetAsset(inUpBtnId, ObjectType.IGButton);
            if (tempButton != null)
            {
                nei.UpperButtonRef = tempButton;
            }
            tempButton = (Button)m_projectManager.GetAsset(inDownBtnId, ObjectType.IGButton);
            if (tempButton != null)
            {
                nei.LowerButtonRef = tempButton;
            }
            tempButton = (Button)m_projectManager.GetAsset(inLeftBtnId, ObjectType.IGButton);
            if (tempButton != null)
            {
                nei.LeftButtonRef = tempButton;
            }
            tempButton = (Button)m_projectManager.GetAsset(inRightBtnId, ObjectType.IGButton);
            if (tempButton != null)
            {
                nei.RightButtonRef = tempButton;
            }

            button.SetNeigborInfo(nei);

            return ErrorCodeConverter.CovErrorAppResult(
                m_eventManager.UpdateObject(button, AuthAppUIType.UI_TYPE_IG));
        }
        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF32)
        /// IG Button Set Selected Value (Animation offset between normal state and selected state).
        /// </summary>  
        /// <param name="inIGId">IG Asset</param>       
        /// <param name="inButtonId">Button Id</param>
        /// <param name="inSelectedValue">Selected value</param>
        public ASBD_Error ASBD_IGButton_SetSelectedValue(long inIGId,
            long inButtonId,
            UInt16 inSelectedValue)
        {
            IGAsset igAsset = (IGAsset)m_projectManager.GetAsset(inIGId, ObjectType.IG);
            if (igAsset == null)
            {
                return ASBD_Error.Error;
            }

            Button button = (Button)m_projectManager.GetAsset(inButtonId, ObjectType.IGButton);
            if (button == null)
            {
                return ASBD_Error.Error;
            }

            button.ButtonNumericSelectValue = inSelectedValue;

            return ErrorCodeConverter.CovErrorAppResult(
                m_eventManager.UpdateObject(button, AuthAppUIType.UI_TYPE_IG));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF33)
        /// IG Button Set Auto Action.
        /// </summary>  
        /// <param name="inIGId">IG Asset</param>       
        /// <param name="inButtonId">Button Id</param>
        /// <param name="inAutoAction">Is auto action</param>
        public ASBD_Error ASBD_IGButton_SetAutoAction(long inIGId, long inButtonId,
            bool inAutoAction)
        {
            IGAsset igAsset = (IGAsset)m_projectManager.GetAsset(inIGId, ObjectType.IG);
            if (igAsset == null)
            {
                return ASBD_Error.Error;
            }

            Button button = (Button)m_projectManager.GetAsset(inButtonId, ObjectType.IGButton);
            if (button == null)
            {
                return ASBD_Error.Error;
            }

            // The boolean maps onto the two auto-action values: true gives Automatically, false
            // gives NonAutomatically.
            if (inAutoAction == true)
            {
                button.AutoActionFlag = AutoActionFlagType.Automatically;
            }
            else
            {
                button.AutoActionFlag = AutoActionFlagType.NonAutomatically;
            }

            return ErrorCodeConverter.CovErrorAppResult(
                m_eventManager.UpdateObject(button, AuthAppUIType.UI_TYPE_IG));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF34)
        /// IG Page Set Palette.
        /// </summary>  
        /// <param name="inPageId">Page Id</param>       
        /// <param name="inPaletteId">IG Palette Id</param>
        public ASBD_Error ASBD_IGPage_SetPalette(long inPageId,
            long inPaletteId)
        {
            IGPage igPage = (IGPage)m_projectManager.GetAsset(inPageId, ObjectType.IGPage);
            if (igPage == null)
            {
                return ASBD_Error.Error;
            }

            IGPGPalette palette = (IGPGPalette)m_projectManager.GetAsset(inPaletteId, ObjectType.IGPGPalette);
            if (palette != null)
            {
                igPage.PaletteRef = palette;
            }

            return ErrorCodeConverter.CovErrorAppResult(
                m_eventManager.UpdateObject(igPage, AuthAppUIType.UI_TYPE_PG));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF35)
        /// IG Page Set Selected Button.
        /// </summary>  
        /// <param name="inPageId">Page Id</param>       
        /// <param name="inButtonId">IG Button Id</param>
        public ASBD_Error ASBD_IGPage_SetSelectedButton(long inPageId,
            long inButtonId)
        {
            IGPage igPage = (IGPage)m_projectManager.GetAsset(inPageId, ObjectType.IGPage);
            if (igPage == null)
            {
                return ASBD_Error.Error;
            }

            Button igButton = (Button)m_projectManager.GetAsset(inButtonId, ObjectType.IGButton);
            igPage.SelectedButtonRef = igButton;

            return ErrorCodeConverter.CovErrorAppResult(
                m_eventManager.UpdateObject(igPage, AuthAppUIType.UI_TYPE_PG));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF36)
        /// IG Page Set Activated Button.
        /// </summary>  
        /// <param name="inPageId">Page Id</param>       
        /// <param name="inButtonId">IG Button Id</param>
        public ASBD_Error ASBD_IGPage_SetActivatedButton(long inPageId,
            long inButtonId)
        {
            IGPage igPage = (IGPage)m_projectManager.GetAsset(inPageId, ObjectType.IGPage);
            if (igPage == null)
            {
                return ASBD_Error.Error;
            }

            Button igButton = (Button)m_projectManager.GetAsset(inButtonId, ObjectType.IGButton);
            igPage.SetDefaultActivatedButton(DefaultActivatedButtonState.ButtonID, igButton);

            return ErrorCodeConverter.CovErrorAppResult(
                m_eventManager.UpdateObject(igPage, AuthAppUIType.UI_TYPE_PG));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF37)
        /// IG Button Set Default Button.
        /// </summary>  
        /// <param name="inBogId">BOG Id</param>       
        /// <param name="inButtonId">IG Button Id</param>
        public ASBD_Error ASBD_IGBog_SetDefaultButton(long inBogId,
            long inButtonId)
        {
            ButtonOverlapGroup bog =
                (ButtonOverlapGroup)m_projectManager.GetAsset(inBogId, ObjectType.IGButtonOverlapGroup);
            if (bog == null)
            {
                return ASBD_Error.Error;
            }

            Button defaultButton = (Button)m_projectManager.GetAsset(inButtonId, ObjectType.IGButton);
            bog.DefaultValidButtonRef = defaultButton;

            return ErrorCodeConverter.CovErrorAppResult(
                m_eventManager.UpdateObject(bog, AuthAppUIType.UI_TYPE_PG));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF38)
        /// Palette Load File.
        /// </summary>  
        /// <param name="inPaletteId">IG Palette Id</param>
        /// <param name="inFilePath">Palette file path</param>        
        public ASBD_Error ASBD_Palette_LoadPalette(long inPaletteId,
            string inFilePath)
        {
            YUVPalette yuvPalette = new YUVPalette();
            PngAsset pngAsset = new PngAsset(0, null, false, inFilePath);
            pngAsset.ReadFile(inFilePath);
            pngAsset.ColorMode = ColorMode.ITUR_BT709;
            pngAsset.GetPaletteData(out yuvPalette);

            IGPGPalette igPalette = (IGPGPalette)m_projectManager.GetAsset(inPaletteId, ObjectType.IGPGPalette);
            if (igPalette == null)
            {
                return ASBD_Error.Error;
            }

            igPalette.YUVPalette = yuvPalette;
            return ErrorCodeConverter.CovErrorAppResult(
                m_eventManager.UpdateObject(igPalette, AuthAppUIType.UI_TYPE_PG));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF39)
        /// Add Image to Button.
        /// </summary>  
        /// <param name="inButtonId">IG Button Id</param>        
        /// <param name="inImageId">Image Id</param>
        /// <param name="inButtonState">State</param>
        public ASBD_Error ASBD_IGButton_AddImage(long inButtonId, long inImageId, ButtonState inButtonState)
        {
            Button igButton = (Button)m_projectManager.GetAsset(inButtonId, ObjectType.IGButton);
            if (igButton == null)
            {
                return ASBD_Error.Error;
            }

            StillImage lObject = (StillImage)m_projectManager.GetAsset(inImageId, ObjectType.StillImage);
            if (lObject != null)
            {
                switch (inButtonState)
                {
                    case ButtonState.NormalState:
                        igButton.GetNormalStateInfo().ObjectRef.Add(lObject);
                        break;
                    case ButtonState.SelectedState:
                        igButton.GetSelectedStateInfo().ObjectRef.Add(lObject);
                        break;
                    case ButtonState.ActivatedState:
                        igButton.GetActivatedStateInfo().ObjectRef.Add(lObject);
                        break;
                }
            }
            return ErrorCodeConverter.CovErrorAppResult(
                m_eventManager.UpdateObject(igButton, AuthAppUIType.UI_TYPE_PG));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF40)
        /// Create new PG Epoch Empty Graph.
        /// </summary>  
        /// <param name="inPGId">PG Asset ID</param>       
        /// <param name="outEpochId"></param>       
        /// <param name="outWindowId"></param>     
        public ASBD_Error ASBD_PG_NewEpoch(long inPGId, ref long outEpochId, ref long outWindowId)
        {
            AuthAppResult result = AddVirtualAsset(ObjectType.PGEpoch,
                CodingType.Unknown, inPGId, AuthAppUIType.UI_TYPE_TREE_DATA, ref outEpochId);
            if (result.IsResultSuccess)
            {
                PGEpoch pgEpoch = (PGEpoch)m_projectManager.GetAssetWithInstance(outEpochId, ObjectType.PGEpoch, 1);
                Window window = (Window)pgEpoch.Windows[0];
                outWindowId = window.ID;
            }
            return ErrorCodeConverter.CovErrorAppResult(result);
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF41)
        ///  Create new PG Display Set Empty Graph.
        /// </summary>  
        /// <param name="inEpochId">epoch ID</param>       
        /// <param name="inStartTime"> Start of Page.</param> 
        /// <param name="inEndTime">EndTime of Page</param> 
        /// <param name="inPaletteFilePath">Palette file path</param>
        /// <param name="inEpochFlag"></param>
        /// <param name="outDispId">out displayset ID</param>       
        public ASBD_Error ASBD_PG_NewDisplaySet(long inEpochId, string inStartTime,
            string inEndTime, string inPaletteFilePath, EpochFlag inEpochFlag, ref long outDispId)
        {
            AuthAppResult result = AddVirtualAsset(ObjectType.PGDisplaySet, CodingType.Unknown,
                inEpochId, AuthAppUIType.UI_TYPE_TREE_DATA, ref outDispId);
            long pgId = 0;
            if (result.IsResultSuccess)
            {
                m_projectManager.GetParentID(inEpochId, out pgId); // cannot result a fail in here
                PGDisplaySet displaySet = (PGDisplaySet)m_projectManager.GetAssetWithInstance(outDispId,
                    ObjectType.PGDisplaySet, 1);
                // The PG asset is found by walking up from the display set's page, not from
                // inEpochId.
                PGAsset pgGraph = m_projectManager.GetUpstreamAssetObject(displaySet.Page.ID,
                    ObjectType.IGPGObject, ObjectType.PG) as PGAsset;
                if (pgGraph == null || displaySet == null)
                {
                    result.Code = AuthAppResultCode.Error;
                    return ErrorCodeConverter.CovErrorAppResult(result);
                }

                TCFrameMode frameMode = FrameRateConverter.CnvTimeCodeFrameRate(pgGraph.FrameRate);
                ConvertTime timeConvertStartTime = new ConvertTime(frameMode);
                ConvertTime timeConvertEndTime = new ConvertTime(frameMode);
                timeConvertStartTime.StringTimeCode = inStartTime;
                timeConvertEndTime.StringTimeCode = inEndTime;

                displaySet.Page.StartTime = timeConvertStartTime.PTSClock;
                displaySet.Page.EndTime = timeConvertEndTime.PTSClock;
                m_eventManager.UpdateObject(displaySet.Page, AuthAppUIType.UI_TYPE_PG);
                // The page times change first, so UpdatePGStartEndTime sees the new page when it
                // recomputes the asset-wide times.
                m_eventManager.UpdatePGStartEndTime(pgGraph, AuthAppUIType.UI_TYPE_PG);

                YUVPalette yuvPalette = new YUVPalette();
                PngAsset pngAsset = new PngAsset(0, null, false, inPaletteFilePath);
                pngAsset.ReadFile(inPaletteFilePath);
                pngAsset.ColorMode = ColorMode.ITUR_BT709;
                pngAsset.GetPaletteData(out yuvPalette);

                displaySet.PaletteRef.YUVPalette = yuvPalette;
                m_eventManager.UpdateObject(displaySet.PaletteRef, AuthAppUIType.UI_TYPE_PG);
                displaySet.EpochFlag = (QuareTor.Objects.Asset.EpochFlag)inEpochFlag;
                m_eventManager.UpdateObject(displaySet, AuthAppUIType.UI_TYPE_PG);
            }
            return ErrorCodeConverter.CovErrorAppResult(result);
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF42)
        /// Create new PG Epoch Window Graph.
        /// </summary>  
        /// <param name="inEpochId">Epoch Id</param>             
        /// <param name="outWindowId">out displayset ID</param>       
        public ASBD_Error ASBD_PG_NewWindow(long inEpochId, ref long outWindowId)
        {
            return ErrorCodeConverter.CovErrorAppResult(AddVirtualAsset(ObjectType.IGPGWindow,
                CodingType.Unknown, inEpochId, AuthAppUIType.UI_TYPE_TREE_DATA, ref outWindowId));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF43)
        /// Create new PG Epoch Composition Object.
        /// </summary>  
        /// <param name="inDispId">Display Id</param>       
        /// <param name="inImageId">Still Image Id</param> 
        /// <param name="inWindowId">Window Id</param>
        /// <param name="outCompositionId">Output Composition ID</param>       
        public ASBD_Error ASBD_PG_NewCompositionObjectAsset(long inDispId, long inImageId, long inWindowId, ref long outCompositionId)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            PGDisplaySet displaySet = (PGDisplaySet)m_projectManager.GetAssetWithInstance(inDispId, ObjectType.PGDisplaySet, 1);
            if (displaySet == null || displaySet.PaletteRef == null)
            {
                result.Code = AuthAppResultCode.Error;
                return ErrorCodeConverter.CovErrorAppResult(result);
            }

            StillImage stillImg = (StillImage)m_projectManager.GetAsset(inImageId, ObjectType.StillImage);
            if (stillImg == null)
            {
                result.Code = AuthAppResultCode.Error;
                return ErrorCodeConverter.CovErrorAppResult(result);
            }   

            object virtualObject = new object();

            // NewAsset only constructs the object; it enters the project through
            // AddPGCompositionObject below, so an early return for a missing window leaves nothing
            // in the project.
            m_projectManager.NewAsset(ObjectType.IGPGCompositionObject, CodingType.PresentionGraphics, true, null, ref virtualObject);
            CompositionObject compObject = (CompositionObject)virtualObject;
            compObject.ObjectRef = stillImg;
            compObject.WindowRef = (Window)m_projectManager.GetAsset(inWindowId, ObjectType.IGPGWindow);
            if (compObject.WindowRef == null)
            {
                result.Code = AuthAppResultCode.Error;
                return ErrorCodeConverter.CovErrorAppResult(result);
            }

            CompositionPosition struCompositionPosition = new CompositionPosition();
            AWindow rect = compObject.WindowRef.GetWindowRect();
            struCompositionPosition.HorizontalPosition = rect.HorizontalPosition;
            struCompositionPosition.VerticalPosition = rect.VerticalPosition;
            compObject.CompositionPosition = struCompositionPosition;            
           
            // The image height is passed narrowed to UInt16, so heights above 65535 would wrap.
            result = m_eventManager.AddPGCompositionObject(inDispId, compObject, (UInt16)stillImg.Height, AuthAppUIType.UI_TYPE_PG);
            if (result.IsResultSuccess)
            {
                outCompositionId = compObject.ID;
            }

            return ErrorCodeConverter.CovErrorAppResult(result);
        }


        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF44)
        /// PG Composition Object Set Poition.
        /// </summary>
        /// <param name="inPGId">PG Asset</param> 
        /// <param name="inCompositionId">Composition Object Id</param>       
        /// <param name="inHorizontalPos">HorizontalPos</param>     
        /// <param name="inVerticalPos">VerticalPos</param>
        public ASBD_Error ASBD_PGCOM_SetPosition(long inPGId, long inCompositionId,
            UInt16 inHorizontalPos, UInt16 inVerticalPos)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            PGAsset pgAsset = (PGAsset)m_projectManager.GetAssetWithInstance(inPGId, ObjectType.PG, 1);
            if (pgAsset == null)
            {
                return ErrorCodeConverter.CovErrorAppResult(result);
            }
            CompositionObject compositionObject = (CompositionObject)m_projectManager.GetAsset(inCompositionId, ObjectType.IGPGCompositionObject);
            if (compositionObject == null)
            {
                return ErrorCodeConverter.CovErrorAppResult(result);
            }
            CompositionPosition struCompositionPosition = new CompositionPosition();
            struCompositionPosition.HorizontalPosition = inHorizontalPos;
            struCompositionPosition.VerticalPosition = inVerticalPos;
            compositionObject.CompositionPosition = struCompositionPosition;

            result = m_eventManager.UpdateObject(compositionObject, AuthAppUIType.UI_TYPE_PG);

            return ErrorCodeConverter.CovErrorAppResult(result);

        }


        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF45)
        /// Encode IGPGAsset.
        /// </summary>
        /// <param name="inIGPGId">IG PG Asset ID</param> 
        /// <param name="inEncodeFilePath">Encode data path</param>
        /// <param name="inTickler">IASBDTickler</param>       
        /// <returns>The ASBD_Error</returns>         
        public ASBD_Error ASBD_IGPG_Encode(long inIGPGId,
            string inEncodeFilePath, IASBDTickler inTickler)
        {
            ASBDTicklerContext context = new ASBDTicklerContext(inTickler);
            NoticeProgressAndStatusHandler noticeProgressHandler =
                new NoticeProgressAndStatusHandler(context.Tickle);
            InquireCancelHandler inquireCancelHandler =
                new InquireCancelHandler(context.IsCancelled);
            // When database updates are disabled, nothing is encoded and Error is returned before
            // any rollback point is set.
            if (false == m_projectManager.EnableUpdateDB)
            {
                return ASBD_Error.Error;
            }

            // Initialize
            m_projectManager.InitRollbackInfo(ObjectType.Unknown);

            // Get Asset
            object asset = m_projectManager.GetAsset(inIGPGId, ObjectType.Unknown);
            ObjectType objType = ((IAssetObject)asset).ObjectType;
            if (objType != ObjectType.IG && objType != ObjectType.PG)
            {
                m_result.Code = AuthAppResultCode.Error;
                return ErrorCodeConverter.CovErrorAppResult(m_result);
            }

            // A PG whose children are not kept as display nodes is rebuilt by decoding its
            // elementary-stream file; otherwise the full asset is loaded with its child instances
            // so the encoder sees the whole tree.
            if (objType == ObjectType.PG)
            {
                PGAsset pgAsset = asset as PGAsset;
                if (null != pgAsset && pgAsset.NonDisplayChildrenFlag)
                {

                    if (false == PGDecoder_NoDB.GetPGFromESFile(m_projectManager, inIGPGId,
                        out pgAsset).IsResultSuccess)
                    {
                        return ASBD_Error.Error;
                    }
                    asset = pgAsset;
                }
                else if (null != pgAsset)
                {
                    asset = m_projectManager.GetAssetWithInstance(inIGPGId,
                        ObjectType.PG, 4);
                    if (null == asset)
                    {
                        return ASBD_Error.Error;
                    }
                }
            }

            GraphBaseAsset graphAsset = (GraphBaseAsset)asset;
            graphAsset.FilePath = GetEncodePath(inEncodeFilePath, objType);
            if (graphAsset.FilePath == null)
            {
                m_result.Code = AuthAppResultCode.ErrCodingContentTypeIDNotSetup;
                return ErrorCodeConverter.CovErrorAppResult(m_result);
            }
            // e.g. inEncodeFilePath "menu" for IG gives stream "menu.ies" and info file
            // "menu.ies.mui".
            string muiPath = graphAsset.FilePath + ".mui";

            Encoder encoder = null;
            if (objType == ObjectType.IG)
            {
                encoder = new IGEncoder(m_projectManager, (IGAsset)graphAsset,
                    graphAsset.FilePath, muiPath);
            }
            else if (objType == ObjectType.PG)
            {
                encoder = new PGEncoder(m_projectManager, (PGAsset)graphAsset,
                    graphAsset.FilePath, muiPath);
            }

            // Setup event handling
            encoder.NoticeProgress += noticeProgressHandler;
            encoder.InquireCancel += inquireCancelHandler;
            encoder.NoticeResult += new NoticeResultHandler(NoticeResult);

            // Perform coding process
            if (objType == ObjectType.IG)
            {
                ((IGEncoder)encoder).Encode();
            }
            else if (objType == ObjectType.PG)
            {
                ((PGEncoder)encoder).Encode();
            }

            // No Error, assuming File already generated, we can change the checksume
            if ((m_result.IsResultSuccess == false))
            {
                return ErrorCodeConverter.CovErrorAppResult(m_result);
            }

            // Mark as not virtual anymore
            graphAsset.IsVirtual = false;
            // The asset is saved with IsVirtual false; if that save fails, the changes are rolled
            // back to the point set at the start and discarded.
            m_result = m_projectManager.SetAsset(graphAsset);

            if (m_result.IsResultSuccess == false)
            {
                m_projectManager.RollBackSequence();
                m_projectManager.DiscardChanges();
            }

            return ErrorCodeConverter.CovErrorAppResult(m_result);
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF50)
        /// Create New Clip.
        /// </summary>      
        /// <param name="inParentId"></param>        
        /// <param name="inApplicationType"></param>
        /// <param name="outClipId"></param>
        public ASBD_Error ASBD_Project_NewClip(long inParentId, ApplicationTypes inApplicationType, ref long outClipId)
        {
            // The API application type converts by numeric value to ClipInfo.ApplicationTypes;
            // Unknown creates the clip without setting a type.
            return ErrorCodeConverter.CovErrorAppResult(NewClip(inParentId, AuthAppUIType.UI_TYPE_CLIP, ref outClipId, (ClipInfo.ApplicationTypes)inApplicationType));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF51)
        /// ClipInfo Add mux asset.
        /// </summary>
        /// <param name="inClipId">ClipInfo Id</param> 
        /// <param name="inAssetId">Asset Id</param>       
        public ASBD_Error ASBD_Clip_AddAsset(long inClipId, long inAssetId)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            
            ClipInfo clipInfo = (ClipInfo)m_projectManager.GetClipInfo(inClipId);
            if (clipInfo == null)
            {
                return ErrorCodeConverter.CovErrorAppResult(result);
            }

            AbstractAsset muxAsset =m_projectManager.GetAsset(inAssetId, ObjectType.Unknown) as AbstractAsset;
            if (muxAsset == null)
            {
                return ErrorCodeConverter.CovErrorAppResult(result);
            }

            ObjectType objType = muxAsset.ObjectType;
            ClipStreamType streamType = ClipInfo.GetStreamType(muxAsset.CodingType, false);
            // ClipStreamType.Num is the answer for a coding type that has no clip stream type, so
            // such assets are refused with Error.
            if (streamType == ClipStreamType.Num)
            {
                return ErrorCodeConverter.CovErrorAppResult(result);
            }

            int mpNum = clipInfo.GetStreamNum(streamType);

            bool IsSecVideo = false;
            if (m_projectManager.GetObjectType(inAssetId) == ObjectType.Video)
            {
                result = ConfirmRegistrationVideoType(inClipId, ref IsSecVideo);
                if (result.Code == AuthAppResultCode.Error || result.Code == AuthAppResultCode.ErrClipInfoIDNotSet)
                {
                    return ErrorCodeConverter.CovErrorAppResult(result);
                }
            }
            result = m_eventManager.AddAssetToClip(clipInfo.ID, objType, inAssetId, mpNum, streamType, AuthAppUIType.UI_TYPE_CLIP);
            
            return ErrorCodeConverter.CovErrorAppResult(result);
        }


        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF52)
        /// Set ClipInfo Time.
        /// </summary>
        /// <param name="inClipId">ClipInfo Id</param>  
        /// <param name="inAssetId">Asset Id</param>       
        /// <param name="inOffsetTime">Current Display Time</param>       
        /// <param name="inDurationTime">offset plus duration Time</param>        
        public ASBD_Error ASBD_Clip_SetAssetESTime(long inClipId, long inAssetId, int inStreamIdx, bool inIsSecVideo, string inOffsetTime, string inDurationTime)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            
            ClipInfo clipInfo = (ClipInfo)m_projectManager.GetClipInfo(inClipId);
            if (clipInfo == null)
            {
                return ErrorCodeConverter.CovErrorAppResult(result);
            }

            ObjectType objType = m_projectManager.GetObjectType(inAssetId);
            IAssetObject assetObject = (IAssetObject)m_projectManager.GetAsset(inAssetId, objType);
            if (assetObject == null)
            {
                return ErrorCodeConverter.CovErrorAppResult(result);
            }

            QuareTor.Objects.Asset.VideoFrameRate frameRate;
            switch (assetObject.ObjectType)
            {
                case ObjectType.Video:
                    VideoAsset videoAsset = (VideoAsset)assetObject;
                    frameRate = videoAsset.FrameRateCode;
                    break;
                case ObjectType.Audio:
                    AudioAsset audioAsset = (AudioAsset)assetObject;
                    frameRate = audioAsset.FrameRate;
                    break;
                default:
                    return ASBD_Error.Error;
            }

            TCFrameMode frameMode = FrameRateConverter.CnvTimeCodeFrameRate(frameRate);
            ConvertTime timeConvertOffsetTime = new ConvertTime(frameMode);
            ConvertTime timeConvertDurattionTime = new ConvertTime(frameMode);
            timeConvertOffsetTime.StringTimeCode = inOffsetTime;
            timeConvertDurattionTime.StringTimeCode = inDurationTime;

            result = m_eventManager.SetEsTime(inClipId,
                objType,
                inAssetId,
                inStreamIdx,
                inIsSecVideo,
                timeConvertOffsetTime.PTSClock,
                timeConvertDurattionTime.PTSClock,
                AuthAppUIType.UI_TYPE_CLIP);

            return ErrorCodeConverter.CovErrorAppResult(result);
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF53)
        /// Set ClipInfo OffsetTime From Others.
        /// </summary>
        /// <param name="inClipId">ClipInfo Id</param> 
        /// <param name="inAssetId">Asset Id</param>       
        /// <param name="inStreamIdx">Stream index</param>       
        /// <param name="inVideoOffset">Offset time from video</param>        
        public ASBD_Error ASBD_Clip_SetESOffsetTimeFromVideo(long inClipId,
            long inAssetId, int inStreamIdx, string inVideoOffset)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            ClipInfo clipInfo = (ClipInfo)m_projectManager.GetClipInfo(inClipId);
            if (clipInfo == null)
            {
                return ErrorCodeConverter.CovErrorAppResult(result);
            }

            ObjectType objType = m_projectManager.GetObjectType(inAssetId);
            IAssetObject assetObject = (IAssetObject)m_projectManager.GetAssetWithInstance(inAssetId, objType, 1);
            if (assetObject == null)
            {
                return ErrorCodeConverter.CovErrorAppResult(result);
            }

            QuareTor.Objects.Asset.VideoFrameRate frameRate;
            switch (assetObject.ObjectType)
            {
                case ObjectType.Audio:
                    AudioAsset audioAsset = (AudioAsset)assetObject;
                    frameRate = audioAsset.FrameRate;
                    break;
                case ObjectType.PG:
                    PGAsset pgOffset = (PGAsset)assetObject;
                    frameRate = pgOffset.FrameRate;
                    break;
                case ObjectType.IG:
                    IGAsset igOffset = (IGAsset)assetObject;
                    frameRate = igOffset.FrameRate;
                    break;

                default:
                    return ASBD_Error.Error;
            }

            TCFrameMode frameMode = FrameRateConverter.CnvTimeCodeFrameRate(frameRate);
            ConvertTime timeConvertVideoOffsetTime = new ConvertTime(frameMode);
            timeConvertVideoOffsetTime.StringTimeCode = inVideoOffset;
            result = m_eventManager.SetEsOffsetTimeFromVideo(
                inClipId, objType, inAssetId, inStreamIdx, false,
                timeConvertVideoOffsetTime.PTSClock, AuthAppUIType.UI_TYPE_CLIP);

            return ErrorCodeConverter.CovErrorAppResult(result);
        }
        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd PlayPL command.
        /// </summary> 
        /// <param name="inObjectId">MOObject Id</param> 
        /// <param name="inPlaylistId">PlayList Id</param>        
        public ASBD_Error ASBD_NaviCmd_NewPlayPL(long inObjectId, long inPlaylistId)
        {
            if (m_projectManager.GetObjectType(inObjectId) != ObjectType.MovieObject)
            {
                return ASBD_Error.Error;
            }
            PlayList playlist = (PlayList)m_projectManager.GetPlayList(inPlaylistId);
            if (playlist == null)
            {
                return ASBD_Error.Error;
            }
            NaviCmdOperand operand = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (uint)playlist.BDID);

            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.PlayPL, operand, null));
        }
        
        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd PlayPI command.
        /// </summary> 
        /// <param name="inObjectId">MOObject Id</param> 
        /// <param name="inPlayitemId">PlayItem Id</param>        
        public ASBD_Error ASBD_NaviCmd_NewPlayPI(long inObjectId, long inPlayitemId)
        {
            if (m_projectManager.GetObjectType(inObjectId) != ObjectType.MovieObject)
            {
                return ASBD_Error.Error;
            }
            PlayItem playitem = (PlayItem)m_projectManager.GetPlayItem(inPlayitemId);
            if (playitem == null)
            {
                return ASBD_Error.Error;
            }
            int playlistID = GetNaviCmdPlayListID(playitem.ParentObjectID);
            int playitemIndex = m_projectManager.GetPlayItemIndexFromID(playitem.ParentObjectID, playitem.ID);
            NaviCmdOperand operand1 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (UInt32)playlistID);
            NaviCmdOperand operand2 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (UInt32)playitemIndex);

            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.PlayPLatPI, operand1, operand2));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd PlayPM command.
        /// </summary> 
        /// <param name="inObjectId">MOObject Id</param> 
        /// <param name="inPlaymarkId">PlayMark Id</param>        
        public ASBD_Error ASBD_NaviCmd_NewPlayPM(long inObjectId, long inPlaymarkId)
        {
            if (m_projectManager.GetObjectType(inObjectId) != ObjectType.MovieObject)
            {
                return ASBD_Error.Error;
            }
            PlayList.PlayListMarkData plMark = (PlayList.PlayListMarkData)m_projectManager.GetPLMark(inPlaymarkId);
            if (plMark == null)
            {
                return ASBD_Error.Error;
            }
            int playlistId = GetNaviCmdPlayListID(plMark.ParentObjectID);
            int plmarkId = m_projectManager.GetPlMarkIndexFromID(plMark.ParentObjectID, plMark.ID);
            NaviCmdOperand operand1 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (UInt32)playlistId);
            NaviCmdOperand operand2 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (UInt32)plmarkId);

            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.PlayPLatMK, operand1, operand2));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd CallTitle command.
        /// </summary> 
        /// <param name="inObjectId">MOObject Id</param> 
        /// <param name="inTitleId">Title Id</param>        
        public ASBD_Error ASBD_NaviCmd_NewCallTitle(long inObjectId, long inTitleId)
        {
            int targetTitleID = GetNaviCmdTitleID(inTitleId);
            NaviCmdOperand operand = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (UInt32)targetTitleID);

            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.CallTitle, operand, null));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd CallObject command.
        /// </summary> 
        /// <param name="inObjectId">MOObject Id</param> 
        /// <param name="inMOId">MOObject Id</param>        
        public ASBD_Error ASBD_NaviCmd_NewCallObject(long inObjectId, long inMOId)
        {
            NaviCmdOperand operand = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (UInt32)GetNaviCmdMovieObjectID(inMOId));

            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.CallObject, operand, null));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd JumpTitle command.
        /// </summary> 
        /// <param name="inObjectId">MOObject Id</param> 
        /// <param name="inTitleId">Title Id</param>        
        public ASBD_Error ASBD_NaviCmd_NewJumpTitle(long inObjectId, long inTitleId)
        {
            int targetTitleID = GetNaviCmdTitleID(inTitleId);
            NaviCmdOperand operand = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (UInt32)targetTitleID);

            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.JumpTitle, operand, null));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd JumpObject command.
        /// </summary> 
        /// <param name="inObjectId">MOObject Id</param> 
        /// <param name="inMOId">MOObject Id</param>        
        public ASBD_Error ASBD_NaviCmd_NewJumpObject(long inObjectId, long inMOId)
        {
            NaviCmdOperand operand = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (UInt32)GetNaviCmdMovieObjectID(inMOId));

            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.JumpObject, operand, null));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd LinkPI command.
        /// </summary> 
        /// <param name="inObjectId">MOObject Id</param> 
        /// <param name="inPlayitemId">PlayItem Id</param>        
        public ASBD_Error ASBD_NaviCmd_NewLinkPI(long inObjectId, long inPlayitemId)
        {
            if (m_projectManager.GetObjectType(inObjectId) != ObjectType.IGButton)
            {
                return ASBD_Error.Error;
            }
            PlayItem playitem = (PlayItem)m_projectManager.GetPlayItem(inPlayitemId);
            if (playitem == null)
            {
                return ASBD_Error.Error;
            }
            int playlistID = GetNaviCmdPlayListID(playitem.ParentObjectID);
            int playitemIndex = m_projectManager.GetPlayItemIndexFromID(playitem.ParentObjectID, playitem.ID);
            NaviCmdOperand operand1 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (UInt32)playlistID);
            NaviCmdOperand operand2 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (UInt32)playitemIndex);

            // LINK_PI carries only the item index, as LINK_PM the mark index: the link stays
            // within the current playlist.
            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.LinkPI, operand2, null));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd LinkPM command.
        /// </summary> 
        /// <param name="inObjectId">MOObject Id</param> 
        /// <param name="inPlaymarkId">PlayMark Id</param>        
        public ASBD_Error ASBD_NaviCmd_NewLinkPM(long inObjectId, long inPlaymarkId)
        {
            if (m_projectManager.GetObjectType(inObjectId) != ObjectType.IGButton)
            {
                return ASBD_Error.Error;
            }
            PlayList.PlayListMarkData plMark = (PlayList.PlayListMarkData)m_projectManager.GetPLMark(inPlaymarkId);
            if (plMark == null)
            {
                return ASBD_Error.Error;
            }
            int targetPlayitemID = m_projectManager.GetPlMarkIndexFromID(plMark.ParentObjectID, plMark.ID);
            NaviCmdOperand operand = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, (UInt32)targetPlayitemID);

            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.LinkMK, operand, null));

        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd SelectButton command.
        /// </summary> 
        /// <param name="inObjectId">MOObject Id</param> 
        /// <param name="inButtonId">Buttons Id</param>        
        public ASBD_Error ASBD_NaviCmd_NewSelectButton(long inObjectId, long inButtonId)
        {
            NaviCmdOperand operand1 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, 0);
            SetBtnPageExpandInf pageInfo1 = new SetBtnPageExpandInf();        


            pageInfo1.SetFlg = SetBtnPageExpandInf.SetFlag.Set;

            operand1.SetBtnPageExpandInfo = pageInfo1;

            operand1.OperandType = NaviCmdOperandType.ImmediateValue;
            Button button = (Button)m_projectManager.GetAsset(inButtonId, ObjectType.IGButton);
            operand1.Val = (UInt32)button.ButtonID;

            NaviCmdOperand operand2 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, 0);
            SetBtnPageExpandInf pageInfo2 = new SetBtnPageExpandInf();
            operand2.SetBtnPageExpandInfo = pageInfo2;
            operand2.OperandType = NaviCmdOperandType.ImmediateValue;
            operand2.Val = 0;

            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.SetButtonPage, operand1, operand2));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd SelectButton command.
        /// </summary> 
        /// <param name="inObjectId">MOObject Id</param> 
        /// <param name="inGPRId">GP Register Id</param>        
        public ASBD_Error ASBD_NaviCmd_NewSelectButtonAtGPRegister(long inObjectId, UInt32 inGPRId)
        {
            NaviCmdOperand operand1 = new NaviCmdOperand(NaviCmdOperandType.GPR, 0);
            SetBtnPageExpandInf pageInfo1 = new SetBtnPageExpandInf();

            pageInfo1.SetFlg = SetBtnPageExpandInf.SetFlag.Set;

            operand1.SetBtnPageExpandInfo = pageInfo1;

            operand1.OperandType = NaviCmdOperandType.GPR;
            operand1.Val = inGPRId;

            NaviCmdOperand operand2 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, 0);
            SetBtnPageExpandInf pageInfo2 = new SetBtnPageExpandInf();
            operand2.SetBtnPageExpandInfo = pageInfo2;
            operand2.OperandType = NaviCmdOperandType.ImmediateValue;
            operand2.Val = 0;

            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.SetButtonPage, operand1, operand2));
        }

         /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd Audio and Subtitle command.
        /// </summary> 
        /// <param name="inObjectId">MOObject Id</param> 
        /// <param name="inAudioPar">Audio parameter</param>        
        /// <param name="inPgPar">PG parameter</param>        
        /// <param name="inbPgDisplaySet">"Subtitle display(true) or Subtitle not display(false)</param>        
        public ASBD_Error ASBD_NaviCmd_NewSetStream(long inObjectId, UInt32 inAudioParam, UInt32 inPgParam, bool inbPgDisplaySet)
        {
            NaviCmdOperand operand1 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, 0);
            SetStreamExpandInf[] opd1StreamInfoAry = new SetStreamExpandInf[2];

            opd1StreamInfoAry[0] = new SetStreamExpandInf(SetStreamExpandInf.StreamType.Audio);
            if (inAudioParam >= 1 && inAudioParam <= 32)
            {
                opd1StreamInfoAry[0].SetFlg = SetStreamExpandInf.SetFlag.Set;
                opd1StreamInfoAry[0].Val = inAudioParam;
            }

            opd1StreamInfoAry[1] = new SetStreamExpandInf(SetStreamExpandInf.StreamType.PG_TextST);
            if (inPgParam >= 1 && inPgParam <= 255)
            {
                opd1StreamInfoAry[1].SetFlg = SetStreamExpandInf.SetFlag.Set;
                opd1StreamInfoAry[1].Val = inPgParam;

                if (inbPgDisplaySet == true)
                {
                    opd1StreamInfoAry[1].TextST_DispFlag = SetStreamExpandInf.SetFlag.Set;
                }
                else
                {
                    opd1StreamInfoAry[1].TextST_DispFlag = SetStreamExpandInf.SetFlag.NotSet;
                }
            }
            operand1.SetStreamExpandInfo = opd1StreamInfoAry;

            NaviCmdOperand operand2 = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, 0);
            SetStreamExpandInf[] opd2StreamInfoAry = new SetStreamExpandInf[2];

            opd2StreamInfoAry[0] = new SetStreamExpandInf(SetStreamExpandInf.StreamType.IG);
            opd2StreamInfoAry[1] = new SetStreamExpandInf(SetStreamExpandInf.StreamType.Angle);

            operand2.SetStreamExpandInfo = opd2StreamInfoAry;
            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.SetStream, operand1, operand2));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd Subtitle command.
        /// </summary> 
        /// <param name="inObjectId">MOObject Id</param> 
        /// <param name="inPgPar">PG parameter</param>        
        /// <param name="inbPgDisplaySet">"Subtitle display(true) or Subtitle not display(false)</param>        
        public ASBD_Error ASBD_NaviCmd_NewPG(long inObjectId, UInt32 inPgParam, bool inbDisplaySet)
        {
            // Audio 0 is outside 1 to 32, so only the subtitle part of the set-stream command is
            // filled in.
            return ASBD_NaviCmd_NewSetStream(inObjectId, 0, inPgParam, inbDisplaySet);
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd NOP command.
        /// </summary> 
        /// <param name="inObjectId">MOObject Id</param> 
        public ASBD_Error ASBD_NaviCmd_NewNop(long inObjectId)
        {
            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.Nop, null, null));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd Resume command.
        /// </summary> 
        /// <param name="inObjectId">MOObject Id</param> 
        public ASBD_Error ASBD_NaviCmd_NewResume(long inObjectId)
        {
            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.Resume, null, null));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd GoToLabel command.
        /// </summary> 
        /// <param name="inObjectId">MOObject Id</param> 
        /// <param name="inLabelName">Label name</param> 
        public ASBD_Error ASBD_NaviCmd_NewGoToLabel(long inObjectId, string inLabelName)
        {
            NaviCmdOperand operand = new NaviCmdOperand();
            operand.OperandType = NaviCmdOperandType.ImmediateValue;
            int id = GetCmdIdByLabelName(inObjectId, inLabelName);
            if (id < 0 ) {
                return ASBD_Error.Error;
            }
            operand.Val = (UInt32)id;
            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.GoTo, operand, null));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd Set GPR command.
        /// </summary> 
        /// <param name="inObjectId">"MOObject Id</param> 
        /// <param name="inGPRId">GP Register ID</param>        
        /// <param name="inValue">value</param>        
        public ASBD_Error ASBD_NaviCmd_NewSetGPRValue(long inObjectId, SYS_GPRID inGPRId, UInt32 inValue)
        {
            NaviCmdOperand operand1 = new NaviCmdOperand();
            operand1.OperandType = NaviCmdOperandType.GPR;
            operand1.Val = (UInt32)inGPRId;

            NaviCmdOperand operand2 = new NaviCmdOperand();
            operand2.OperandType = NaviCmdOperandType.ImmediateValue;
            operand2.Val = inValue;

            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.Move, operand1, operand2));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd Set GPR command.
        /// </summary> 
        /// <param name="inObjectId">"MOObject Id</param> 
        /// <param name="inGPRId">GP Register ID</param>        
        /// <param name="inValue">value</param>        
        public ASBD_Error ASBD_NaviCmd_NewSetGPRegisterValue(long inObjectId, UInt32 inGPRId, UInt32 inValue)
        {
            NaviCmdOperand operand1 = new NaviCmdOperand();
            operand1.OperandType = NaviCmdOperandType.GPR;
            operand1.Val = inGPRId;

            NaviCmdOperand operand2 = new NaviCmdOperand();
            operand2.OperandType = NaviCmdOperandType.ImmediateValue;
            operand2.Val = inValue;

            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.Move, operand1, operand2));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd PlayPM At GP Register command.
        /// </summary> 
        /// <param name="inObjectId">"MOObject Id</param> 
        /// <param name="inPLGPRId">PlayList GP Register ID</param>        
        /// <param name="inPMGPRId">Playmark GP Register ID</param>        
        public ASBD_Error ASBD_NaviCmd_NewPlayPMAtGPR(long inObjectId, SYS_GPRID inPLGPRId, SYS_GPRID inPMGPRId)
        {
            NaviCmdOperand operand1 = new NaviCmdOperand();
            operand1.OperandType = NaviCmdOperandType.GPR;
            operand1.Val = (UInt32)inPLGPRId;

            NaviCmdOperand operand2 = new NaviCmdOperand();
            operand2.OperandType = NaviCmdOperandType.GPR;
            operand2.Val = (UInt32)inPMGPRId;

            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.PlayPLatMK, operand1, operand2));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd JumpTitle At GP Register command.
        /// </summary> 
        /// <param name="inObjectId">"MOObject Id</param> 
        /// <param name="inGPRId">GP Register Id</param>        
        public ASBD_Error ASBD_NaviCmd_NewJumpTitleAtGPR(long inObjectId, SYS_GPRID inGPRId)
        {
            NaviCmdOperand operand1 = new NaviCmdOperand();
            operand1.OperandType = NaviCmdOperandType.GPR;
            operand1.Val = (UInt32)inGPRId;

            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.JumpTitle, operand1, null));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd JumpTitle At GP Register command.
        /// </summary> 
        /// <param name="inObjectId">"MOObject Id</param> 
        /// <param name="inGPRId">GP Register Id</param>        
        public ASBD_Error ASBD_NaviCmd_NewJumpTitleAtGPRegister(long inObjectId, UInt32 inGPRId)
        {
            NaviCmdOperand operand1 = new NaviCmdOperand();
            operand1.OperandType = NaviCmdOperandType.GPR;
            operand1.Val = inGPRId;

            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.JumpTitle, operand1, null));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd JumpObject At GP Register command.
        /// </summary> 
        /// <param name="inObjectId">"MOObject Id</param> 
        /// <param name="inGPRId">GP Register Id</param>        
        public ASBD_Error ASBD_NaviCmd_NewJumpObjectAtGPR(long inObjectId, SYS_GPRID inGPRId)
        {
            // The movie object number is read from the register at run time; the UInt32 overload
            // below builds the same command.
            NaviCmdOperand operand1 = new NaviCmdOperand();
            operand1.OperandType = NaviCmdOperandType.GPR;
            operand1.Val = (UInt32)inGPRId;

            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.JumpObject, operand1, null));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd JumpObject At GP Register command.
        /// </summary> 
        /// <param name="inObjectId">"MOObject Id</param> 
        /// <param name="inGPRId">GP Register Id</param>        
        public ASBD_Error ASBD_NaviCmd_NewJumpObjectAtGPRegister(long inObjectId, UInt32 inGPRId)
        {
            NaviCmdOperand operand1 = new NaviCmdOperand();
            operand1.OperandType = NaviCmdOperandType.GPR;
            operand1.Val = inGPRId;

            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.JumpObject, operand1, null));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd goToLabel At GP Register command.
        /// </summary> 
        /// <param name="inObjectId">"MOObject Id</param> 
        /// <param name="inGPRId">GP Register Id</param>        
        public ASBD_Error ASBD_NaviCmd_NewGoToLabelAtGPRegister(long inObjectId, UInt32 inGPRId)
        {
            NaviCmdOperand operand1 = new NaviCmdOperand();
            operand1.OperandType = NaviCmdOperandType.GPR;
            operand1.Val = inGPRId;

            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.GoTo, operand1, null));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd Set GPR command.
        /// </summary> 
        /// <param name="inObjectId">"MOObject Id</param> 
        /// <param name="inAudioGPR">GP Register Id for Audio</param>        
        /// <param name="inPgGPR">GP Register Id for PG</param>        
        /// <param name="inbPgDisplaySet">"Subtitle display(true) or Subtitle not display(false)</param>        
        public ASBD_Error ASBD_NaviCmd_NewSetStreamAtGPRegister(long inObjectId, UInt32 inAudioGPR, UInt32 inPgGPR, bool inbPgDisplaySet)
        {
            NaviCmdOperand operand1 = new NaviCmdOperand(NaviCmdOperandType.GPR, 0);
            SetStreamExpandInf[] opd1StreamInfoAry = new SetStreamExpandInf[2];

            opd1StreamInfoAry[0] = new SetStreamExpandInf(SetStreamExpandInf.StreamType.Audio);
            opd1StreamInfoAry[0].SetFlg = SetStreamExpandInf.SetFlag.Set;
            opd1StreamInfoAry[0].Val = (UInt32)inAudioGPR;

            opd1StreamInfoAry[1] = new SetStreamExpandInf(SetStreamExpandInf.StreamType.PG_TextST);
            opd1StreamInfoAry[1].SetFlg = SetStreamExpandInf.SetFlag.Set;
            opd1StreamInfoAry[1].Val = (UInt32)inPgGPR;

            if (inbPgDisplaySet == true)
            {
                opd1StreamInfoAry[1].TextST_DispFlag = SetStreamExpandInf.SetFlag.Set;
            }
            else
            {
                opd1StreamInfoAry[1].TextST_DispFlag = SetStreamExpandInf.SetFlag.NotSet;
            }
            operand1.SetStreamExpandInfo = opd1StreamInfoAry;

            NaviCmdOperand operand2 = new NaviCmdOperand(NaviCmdOperandType.GPR, 0);
            SetStreamExpandInf[] opd2StreamInfoAry = new SetStreamExpandInf[2];

            opd2StreamInfoAry[0] = new SetStreamExpandInf(SetStreamExpandInf.StreamType.IG);
            opd2StreamInfoAry[1] = new SetStreamExpandInf(SetStreamExpandInf.StreamType.Angle);

            operand2.SetStreamExpandInfo = opd2StreamInfoAry;
            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.SetStream, operand1, operand2));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd Set GPR command.
        /// </summary> 
        /// <param name="inObjectId">"MOObject Id</param> 
        /// <param name="inSetFlag">set Flag for Audio</param>        
        /// <param name="inAudioGPR">GP Register Id for Audio</param>        
        public ASBD_Error ASBD_NaviCmd_NewSetAudioStreamAtGPRegister(long inObjectId, bool inSetFlag, UInt32 inAudioGPR)
        {
            NaviCmdOperand operand1 = new NaviCmdOperand(NaviCmdOperandType.GPR, 0);
            SetStreamExpandInf[] opd1StreamInfoAry = new SetStreamExpandInf[2];

            opd1StreamInfoAry[0] = new SetStreamExpandInf(SetStreamExpandInf.StreamType.Audio);
            if (inSetFlag == true)
            {
                opd1StreamInfoAry[0].SetFlg = SetStreamExpandInf.SetFlag.Set;
                opd1StreamInfoAry[0].Val = (UInt32)inAudioGPR;
            }
            else
            {
                opd1StreamInfoAry[0].SetFlg = SetStreamExpandInf.SetFlag.NotSet;
            }

            opd1StreamInfoAry[1] = new SetStreamExpandInf(SetStreamExpandInf.StreamType.PG_TextST);

            operand1.SetStreamExpandInfo = opd1StreamInfoAry;

            NaviCmdOperand operand2 = new NaviCmdOperand(NaviCmdOperandType.GPR, 0);
            SetStreamExpandInf[] opd2StreamInfoAry = new SetStreamExpandInf[2];

            opd2StreamInfoAry[0] = new SetStreamExpandInf(SetStreamExpandInf.StreamType.IG);
            opd2StreamInfoAry[1] = new SetStreamExpandInf(SetStreamExpandInf.StreamType.Angle);

            operand2.SetStreamExpandInfo = opd2StreamInfoAry;
            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.SetStream, operand1, operand2));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Create NaviCmd Set GPR command.
        /// </summary> 
        /// <param name="inObjectId">"MOObject Id</param> 
        /// <param name="inSetFlag">set Flag for PG</param>        
        /// <param name="inPgGPR">GP Register Id for PG</param>        
        /// <param name="inbPgDisplaySet">"Subtitle display(true) or Subtitle not display(false)</param>        
        public ASBD_Error ASBD_NaviCmd_NewSetPGStreamAtGPRegister(long inObjectId, bool inSetFlag, UInt32 inPgGPR, bool inbPgDisplaySet)
        {
            NaviCmdOperand operand1 = new NaviCmdOperand(NaviCmdOperandType.GPR, 0);
            SetStreamExpandInf[] opd1StreamInfoAry = new SetStreamExpandInf[2];

            opd1StreamInfoAry[0] = new SetStreamExpandInf(SetStreamExpandInf.StreamType.Audio);

            opd1StreamInfoAry[1] = new SetStreamExpandInf(SetStreamExpandInf.StreamType.PG_TextST);
            if (inSetFlag == true)
            {
                opd1StreamInfoAry[1].SetFlg = SetStreamExpandInf.SetFlag.Set;
                opd1StreamInfoAry[1].Val = (UInt32)inPgGPR;
            }
            else
            {
                opd1StreamInfoAry[1].SetFlg = SetStreamExpandInf.SetFlag.NotSet;
            }

            if (inbPgDisplaySet == true)
            {
                opd1StreamInfoAry[1].TextST_DispFlag = SetStreamExpandInf.SetFlag.Set;
            }
            else
            {
                opd1StreamInfoAry[1].TextST_DispFlag = SetStreamExpandInf.SetFlag.NotSet;
            }
            operand1.SetStreamExpandInfo = opd1StreamInfoAry;

            NaviCmdOperand operand2 = new NaviCmdOperand(NaviCmdOperandType.GPR, 0);
            SetStreamExpandInf[] opd2StreamInfoAry = new SetStreamExpandInf[2];

            opd2StreamInfoAry[0] = new SetStreamExpandInf(SetStreamExpandInf.StreamType.IG);
            opd2StreamInfoAry[1] = new SetStreamExpandInf(SetStreamExpandInf.StreamType.Angle);

            operand2.SetStreamExpandInfo = opd2StreamInfoAry;
            return ErrorCodeConverter.CovErrorAppResult(
                NewNaviCmd(inObjectId, NaviCmdType.SetStream, operand1, operand2));
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Set command label name.
        /// </summary> 
        /// <param name="inObjectId">"MOObject Id</param> 
        /// <param name="inLabelName">Command label name</param>        
        public ASBD_Error ASBD_NaviCmd_SetCmdLabelName(long inObjectId, int inCmdId, string  inLabelName)
        {
            return ErrorCodeConverter.CovErrorAppResult(SetLableName(inObjectId, inCmdId, inLabelName));
        }
        /// <summary>
        /// set next command label name.
        /// After call this interface
        /// The next ASBD_NaviCmd_New* command will set label for pesudo command
        /// pesudocommand no: NOP  operand: 0   operand: 0
        /// </summary> 
        /// <param name="inLabelName">Command label name</param>        
        public ASBD_Error ASBD_NaviCmd_SetNextCmdLabel(string inLabelName)
        {
            m_setLablename = inLabelName;
            m_bSetLabel = true;
            return ASBD_Error.Success;
        }
        /// <summary>
        /// Set Next Command inset position.
        /// After call this interface
        /// The next ASBD_NaviCmd_New* command will inset at position
        /// </summary> 
        /// <param name="inPosition">Command inset position</param>        
        public ASBD_Error ASBD_NaviCmd_SetNextCmdInsertPos(int inPosition)
        {
            m_cmdInertPos = inPosition;
            m_bCmdInertPos = true;
            return ASBD_Error.Success;
        }

        /// <summary>
        /// Set Next Command compare At GP register
        /// </summary>
        /// <param name="inCompareType"></param>
        /// <param name="inGPRId"></param>
        /// <param name="inCompareValue"></param>
        /// <returns></returns>
        public ASBD_Error ASBD_NaviCmd_SetNextCmdCompareGPR(NaviCmdCompareType inCompareType, SYS_GPRID inGPRId, UInt32 inCompareValue)
        {
            m_bCmdCompGPR = true;
            m_compareType   = inCompareType;
            m_GPRId         = (UInt32)inGPRId;
            m_compareValue  = inCompareValue;
            return ASBD_Error.Success;
        }

        /// <summary>
        /// Set Next Command compare At GP register
        /// </summary>
        /// <param name="inCompareType"></param>
        /// <param name="inGPRId"></param>
        /// <param name="inCompareValue"></param>
        /// <returns></returns>
        public ASBD_Error ASBD_NaviCmd_SetNextCmdCompareGPRegister(NaviCmdCompareType inCompareType, UInt32 inGPRId, UInt32 inCompareValue)
        {
            m_bCmdCompGPR = true;
            m_compareType   = inCompareType;
            m_GPRId         = inGPRId;
            m_compareValue  = inCompareValue;
            return ASBD_Error.Success;
        }
        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF70)
        /// Create new PlayList.
        /// </summary>      
        /// <param name="inParentId"></param>        
        /// <param name="outPlayListId"></param>    
        /// <param name="outPlayItemId"></param>   
        /// <param name="outDafaultPlayMarkId"></param>   
        public ASBD_Error ASBD_Project_NewPlayList(long inParentId, ref long outPlayListId, ref long outPlayItemId, ref long outDafaultPlayMarkId)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            result = m_eventManager.AddPlayList(inParentId, AuthAppUIType.UI_TYPE_CLIP, ref outPlayListId, ref outPlayItemId);
            if (result.IsResultSuccess)
            {
                //Appended to ScenarioUnitObj list and ScenarioRef list.
                WriteScenarioUnitObjectInfo(outPlayListId, false, true);
                 // Get default PlayListMark
                 PlayList playList = (PlayList)m_projectManager.GetPlayList(outPlayListId);
                 PlayList.PlayListMarkData playListMark = playList.GetPlayListMarkDataByIdx(0);
                 if (playListMark != null)
                 {
                     outDafaultPlayMarkId = playListMark.ID;
                 }
            }
            return ErrorCodeConverter.CovErrorAppResult(result);
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF71)
        /// Create new PlayItem.
        /// </summary>      
        /// <param name="inPlayListId"></param>    
        /// <param name="inPlayItemIdx"></param>    
        /// <param name="outPlayItemId"></param> 
        /// <param name="outDafaultPlayMarkId"></param>   
        public ASBD_Error ASBD_PlayList_NewPlayItem(long inPlayListId, int inPlayItemIdx,
            ref long outPlayItemId, ref long outDafaultPlayMarkId)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            result = m_eventManager.AddPlayItem(inPlayListId, inPlayItemIdx, AuthAppUIType.UI_TYPE_CLIP, ref outPlayItemId);
            if (result.IsResultSuccess)
            {
                //Appended to ScenarioUnitObj list and ScenarioRef list.
                WriteScenarioUnitObjectInfo(outPlayItemId, false, true);
                // Get default PlayListMark
                PlayList playList = (PlayList)m_projectManager.GetPlayList(inPlayListId);
                PlayList.PlayListMarkData playListMark = playList.GetPlayListMarkDataByIdx(0);
                if (playListMark != null)
                {
                    outDafaultPlayMarkId = playListMark.ID;
                }
            }
            return ErrorCodeConverter.CovErrorAppResult(result);
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF72)
        /// Add Clip to PlayItem.
        /// </summary>      
        /// <param name="inPlayItemId"></param> 
        /// <param name="inClipId"></param> 
        public ASBD_Error ASBD_PlayList_AddClip(long inPlayItemId, long inClipId)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            ClipInfo clipInfo = (ClipInfo)m_projectManager.GetClipInfo(inClipId);
            if (clipInfo == null)
            {
                return ErrorCodeConverter.CovErrorAppResult(result);
            }

            PlayItem playItem = (PlayItem)m_projectManager.GetPlayItem(inPlayItemId);
            if (playItem != null)
            {
                System.Collections.ArrayList MPs = new System.Collections.ArrayList(7);
                int mpCount = 0;
                for (int i = 0; i <= 6; i++)
                {
                    MPs.Add(new System.Collections.ArrayList());

                    int clipStreamCount = clipInfo.GetStreamNum((ClipStreamType)i);
                    for (int tempIdx = 0; tempIdx < clipStreamCount; tempIdx++)
                    {
                        ((System.Collections.ArrayList)MPs[i]).Add(tempIdx);
                        mpCount++;
                    }
                }
                result = m_eventManager.AddClipToPlayItem(clipInfo, playItem, AuthAppUIType.UI_TYPE_SCENARIO, 0, MPs);
             }

            return ErrorCodeConverter.CovErrorAppResult(result);
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF30)
        /// Create new Playlist Mark.
        /// </summary>      
        /// <param name="inPlayListId"></param> 
        /// <param name="inPlayItemId"></param>    
        /// <param name="inVideoFrameRate"></param>   
        /// <param name="inMarkTimeStamp"></param>   
        /// <param name="outPlMarkId"></param>   
        public ASBD_Error ASBD_PlayList_AddMark(long inPlayListId, long inPlayItemId,
            VideoFrameRate inVideoFrameRate, string inMarkTimeStamp, ref long outPlMarkId)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            PlayList playList = (PlayList)m_projectManager.GetPlayList(inPlayListId);
            if (playList != null)
            {
                TCFrameMode frameMode = FrameRateConverter.CnvTimeCodeFrameRate((QuareTor.Objects.Asset.VideoFrameRate)inVideoFrameRate);
                ConvertTime timeConvert = new ConvertTime(frameMode);
                timeConvert.StringTimeCode = inMarkTimeStamp;
                
                // SetChapter Offset 2 frames because I frame at second field
                timeConvert.TotalFrame = timeConvert.TotalFrame + 2;

                // Check Clip PTS at PlayItem In Point for MTS file
                PlayItem playItem = (PlayItem)m_projectManager.GetPlayItem(inPlayItemId);
                if (playItem != null && playItem.ClipInfoID != -1)
                {
                    ClipInfo clipInfo = (ClipInfo)m_projectManager.GetClipInfo(playItem.ClipInfoID);
                    if (clipInfo != null)
                    {
                        // The start time is cast to uint and then halved with integer division,
                        // e.g. 1001 becomes 500.
                        timeConvert.SystemTimeClock += ((uint)clipInfo.VideoStream.TimeInf.StartTime/2 );
                    }
                }
                result = m_eventManager.AddChapterToPlayList((int)playList.Number_of_PlayList_marks, inPlayListId, inPlayItemId,
                        timeConvert.SystemTimeClock, AuthAppUIType.UI_TYPE_SCENARIO, ref outPlMarkId);
            }

            return ErrorCodeConverter.CovErrorAppResult(result);
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF80)
        /// Create Still Mode.
        /// </summary>      
        /// <param name="inPlayItemId"></param>    
        /// <param name="inStillMode"></param>    
        /// <param name="inTime"></param>    
        public ASBD_Error ASBD_PlayItem_SetStillMode(long inPlayItemId, StillMode inStillMode, UInt16 inTime)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            PlayItem playItem = (PlayItem)m_projectManager.GetPlayItem(inPlayItemId);
            if (playItem == null)
            {
                return ErrorCodeConverter.CovErrorAppResult(result);
            }

            playItem.Still_mode = (QuareTor.Objects.BD.StillMode)inStillMode;
            playItem.Still_time = inTime;
            result = m_eventManager.UpdateObject(playItem, AuthAppUIType.UI_TYPE_PG);

            return ErrorCodeConverter.CovErrorAppResult(result);
        }


        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Get UO Mask.
        /// </summary> 
        /// <param name="inObjectId">PlayList/PlayItem Id</param> 
        /// <param name="outUoMaskVal">UO Mask value</param> 
        public ASBD_Error ASBD_PlayListItem_GetUOMask(long inObjectId, ref UInt64 outUoMaskVal)
        {
            ObjectType objType = m_projectManager.GetObjectType(inObjectId);

            if (objType == ObjectType.PlayItem)
            {
                PlayItem playitem = (PlayItem)m_projectManager.GetPlayItem(inObjectId);
                outUoMaskVal = playitem.UO_mask_table_value;
            }
            else if (objType == ObjectType.PlayList)
            {
                PlayList playlist = (PlayList)m_projectManager.GetPlayList(inObjectId);
                outUoMaskVal = playlist.UO_mask_table_value;
            }
            else
            {
                return ASBD_Error.Error;
            }

            return ASBD_Error.Success;
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Set UO Mask.
        /// </summary> 
        /// <param name="inObjectId">PlayList/PlayItem Id</param> 
        /// <param name="inUoMaskVal">UO Mask value</param> 
        public ASBD_Error ASBD_PlayListItem_SetUOMask(long inObjectId,
            UInt64 inUoMaskVal)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            ObjectType objType = m_projectManager.GetObjectType(inObjectId);

            if (objType == ObjectType.PlayItem)
            {
                PlayItem playitem = (PlayItem)m_projectManager.GetPlayItem(inObjectId);
                playitem.UO_mask_table_value = inUoMaskVal;

                result = m_eventManager.UpdateObject(playitem, AuthAppUIType.UI_TYPE_PG);
            }
            else if (objType == ObjectType.PlayList)
            {
                PlayList playlist = (PlayList)m_projectManager.GetPlayList(inObjectId);
                playlist.UO_mask_table_value = inUoMaskVal;
                result = m_eventManager.UpdateObject(playlist, AuthAppUIType.UI_TYPE_PG);
            }
            else
            {
                return ASBD_Error.Error;
            }

            return ErrorCodeConverter.CovErrorAppResult(result);
        }

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF60)
        /// Set UO Mask, just for ChapterSearch
        /// </summary> 
        /// <param name="inObjectId">PlayList/PlayItem Id</param>        
        public ASBD_Error ASBD_PlayListItem_SetUOMask_ChapterSearch(long inObjectId, bool inChapterSearch)
        {
            ulong temp = 0;
            if (ASBD_PlayListItem_GetUOMask(inObjectId, ref temp) == 0)
            {
                return ASBD_Error.Error;
            }

            // The OR turns on the bits of the first constant, and the AND turns off every bit
            // missing from the second.
            ulong newmask;
            if (inChapterSearch == true)
            {
                newmask = temp | 2305843009213693952UL;
            }
            else
            {
                // union for the two spare bit in Standard Player format
                newmask = temp & 16140901064495857663UL;
            }

            // An unchanged mask skips the write, so repeated calls do not mark the project as
            // modified.
            if (newmask == temp)
            {
                return (ASBD_Error.Success);    // Already set, no need for recall.
            }
            else
            {
                return ASBD_PlayListItem_SetUOMask(inObjectId, newmask);
            }
        }
  

        /// <summary>
        /// (AC162554-A4C1-41fb-BE1C-5BB3FBE8CF81)
        /// Open Mux controller dialog
        /// </summary>  
        public ASBD_Error ASBD_Project_ShowMuxController()
        {
            int error = new MuxController(null, m_eventManager, m_projectManager).Execute();
            return (error == 1) ? ASBD_Error.MuxCancelled : ((error != 0) ? ASBD_Error.Error : ASBD_Error.Success);
        }

        /// <summary>
        /// Muxes the project into "&lt;volume&gt;.tmp" and moves each folder found under its
        /// MUX\Disc\DB into the volume folder, replacing folders of the same name. The temp tree is
        /// then deleted. Any exception, including the size check, leaves Error, and the layout
        /// snapshot is put back whether the write worked or not.
        /// </summary>
        public ASBD_Error ASBD_Project_WriteVolume(string inVolumePath, IASBDTickler inTickler)
        {
            ASBD_Error result = ASBD_Error.Error;
            object[] layout = null;
            try
            {
                // Make Tempoary Path;           
                string tempPath = inVolumePath + ".tmp";
                if (false == Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }

                // Layer-break sorting runs before DisableAACSCreator takes its snapshot, so the
                // sorted order is in the snapshot that PutBackLayout restores.
                if(m_bSetLayerBreak == true )
                {
                    SetLayerBreak();
                }

                layout = DisableAACSCreator();

                // The size check runs after the protected entries are removed, so those files do
                // not count. The thrown exception is caught below and only makes the method return
                // Error.
                if (false == this.IsProjectSizeFitInLayer(m_bSetLayerBreak))
                {
                    System.Windows.Forms.MessageBox.Show("Project size is too big!");

                    throw new Exception("Project size is too big!");
                }

                MuxProcess muxProcess = new MuxProcess(this);
                if (ASBD_Error.Success == muxProcess.WriteVolume(tempPath, false, inTickler))
                {
                    try
                    {
                        string MUX_TEMP_DB_PATH = tempPath + @"\" + DISC_FOLDER + @"\" + DB_OUTPUT_FOLDER;
                        string[] dbFolders = Directory.GetDirectories(MUX_TEMP_DB_PATH);

                        // Move to Volume folder
                        if (false == Directory.Exists(inVolumePath))
                        {
                            Directory.CreateDirectory(inVolumePath);
                        }
                        foreach (string dbFolder in dbFolders)
                        {
                            // The temp prefix is swapped for the volume path, e.g.
                            // "out.tmp\MUX\Disc\DB\X" becomes "out\X".
                            string target = dbFolder.Replace(MUX_TEMP_DB_PATH, inVolumePath);

                            if (Directory.Exists(target))
                            {
                                Directory.Delete(target, true);
                            }
                            Directory.Move(dbFolder, target);
                        }
                        result = ASBD_Error.Success;
                    }
                    catch (Exception)
                    {
                    }
                }

                // Delete temp folder 
                if (Directory.Exists(tempPath))
                {
                    Directory.Delete(tempPath, true);
                }
            }
            catch (Exception)
            {
            }
            PutBackLayout(layout);
            return result;
        }

        /// <summary>
        /// Same sequence as WriteVolume, but the mux is asked for an image, and the single
        /// "FSImage0.img" it writes is moved to inImagePath, replacing any file already there.
        /// </summary>
        public ASBD_Error ASBD_Project_WriteImage(string inImagePath, bool bKeepVolumeFiles, IASBDTickler inTickler)
        {
            ASBD_Error result = ASBD_Error.Error;
            object[] layout = null;
            try
            {
                // Make Tempoary Path;
                string tempPath = inImagePath + ".tmp";
                if (false == System.IO.Directory.Exists(tempPath))
                {
                    System.IO.Directory.CreateDirectory(tempPath);
                }

                if (m_bSetLayerBreak == true)
                {
                    SetLayerBreak();
                }

                layout = DisableAACSCreator();
                if (false == this.IsProjectSizeFitInLayer(m_bSetLayerBreak))
                {
                    System.Windows.Forms.MessageBox.Show("Project size is too big!");

                    throw new Exception("Project size is too big!");
                }

                MuxProcess muxProcess = new MuxProcess(this);
                if (ASBD_Error.Success == muxProcess.WriteVolume(tempPath, true, inTickler))
                {
                    // Move image to destination path
                    try
                    {
                        if (System.IO.File.Exists(inImagePath))
                        {
                            System.IO.File.Delete(inImagePath);
                        }
                        string tmpFile = tempPath + @"\" + DISC_FOLDER + @"\" + IMAGE_FOLDER + "\\" + "FSImage0.img";
                        System.IO.File.Move(tmpFile, inImagePath);
                        result = ASBD_Error.Success;
                    }
                    catch (Exception)
                    {
                    }
                }

                // Delete temp folder 
                if (System.IO.Directory.Exists(tempPath))
                {
                    System.IO.Directory.Delete(tempPath, true);
                }
            }
            catch
            {
            }
            PutBackLayout(layout);
            return result;
        }

        /// <summary>
        /// Replaces the output folder with an empty one made from the temp folder, then has
        /// DWProcess write the DL file into it. Any exception leaves Error, and a temp folder that
        /// was not moved is deleted.
        /// </summary>
        public ASBD_Error ASBD_Project_WriteDLFile(string inOutputPath, IASBDTickler inTickler)
        {
            ASBD_Error result = ASBD_Error.Error;
            try
            {
                // Make Temp Path;            
                String tempPath = inOutputPath + ".tmp";
                if (false == Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }

                // Move to ouput path
                try
                {
                    if (Directory.Exists(inOutputPath))
                    {
                        Directory.Delete(inOutputPath, true);
                    }
                    Directory.Move(tempPath, inOutputPath);
                    // The request's definitions name their folder, so they are written in place.
                    result = new DWProcess(this).WriteDLFile(inOutputPath, inOutputPath, inTickler);
                }
                catch (Exception)
                {
                }

                // Delete Temp Path
                if (Directory.Exists(tempPath))
                {
                    Directory.Delete(tempPath, true);
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Returns the number a navigation command operand uses for the object: the BDID for
        /// titles, top menu, first playback, movie objects and playlists, the index within its
        /// playlist for a mark, and ButtonID for a button. Other types return Error.
        /// </summary>
        public ASBD_Error ASBD_Project_GetNaviCmdID(long inObjectId, ref int outNaviCmdId)
        {
            ObjectType objectType = m_projectManager.GetObjectType(inObjectId);
            switch (objectType)
            {
                case ObjectType.FirstPlayback:
                case ObjectType.TopMenu: 
                case ObjectType.Title: 
                    outNaviCmdId = GetNaviCmdTitleID(inObjectId); 
                    break;

                case ObjectType.MovieObject:
                    outNaviCmdId = GetNaviCmdMovieObjectID(inObjectId);
                    break;

                case ObjectType.PlayList:
                    outNaviCmdId = GetNaviCmdPlayListID(inObjectId);
                    break;

                case ObjectType.PlayListMarkData:
                    PlayList.PlayListMarkData plMark = (PlayList.PlayListMarkData)m_projectManager.GetPLMark(inObjectId);
                    if (plMark == null)
                    {
                        return ASBD_Error.Error;
                    }
                    outNaviCmdId = m_projectManager.GetPlMarkIndexFromID(plMark.ParentObjectID, plMark.ID);
                    break;

                case ObjectType.IGButton:
                    Button button = (Button)m_projectManager.GetAsset(inObjectId, ObjectType.IGButton);
                    outNaviCmdId = button.ButtonID;
                    break;
                default:
                    return ASBD_Error.Error;
            }
            return ASBD_Error.Success;
        }





        /// <summary>
        /// Keeps the values for ASBD_Project_WriteCMF and marks every CPS unit Encrypted.
        /// DisableAACSCreator sets them Unencrypted during volume and image writes and
        /// PutBackLayout does not restore them, so SetCPInfo has to run again after such a write.
        /// </summary>
        public ASBD_Error ASBD_Project_SetCPInfo(bool inIsPMSN, string inUniqueId, string inISAN, bool inIsDigitalOnly)
        {
            m_ISAN = inISAN;
            m_IsDigitalOnly = inIsDigitalOnly;
            m_IsPMSN = inIsPMSN;
            m_UniqueID = inUniqueId;

            AACSInfoAsset struAACSInfo = m_projectManager.GetAACSInfo();
            foreach (CPSUnitInfoAsset tmpCPSUnitInfo in struAACSInfo.CPSUnitInfoAssetList)
            {
                tmpCPSUnitInfo.CopyPermissionIndicator = DefineCpsValue.Copy_permission_indicator.Encrypted;
            }
            m_projectManager.SetAACSInfo(struAACSInfo);
            
            return ASBD_Error.Success;
        }

        /// <summary>
        /// Writes the copy-protection settings saved by SetCPInfo, sorts for the layer break if
        /// requested, checks the size, muxes an image into inOutputPath and writes the CMF from it.
        /// Any failure becomes Error, and the output's MUX\Disc\DB folder is deleted afterwards
        /// either way.
        /// </summary>
        public ASBD_Error ASBD_Project_WriteCMF(string inOutputPath, string inCMFPath, IASBDTickler inTickler)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            string projectFolderPath = inOutputPath;
            try
            {
                MuxProcess muxProcess = new MuxProcess(this);
                if (false == Directory.Exists(projectFolderPath))
                {
                    Directory.CreateDirectory(projectFolderPath);
                }

                // Reset CPInfo
                AACSInfoAsset struAACSInfo = m_projectManager.GetAACSInfo();
                struAACSInfo.ContentID = m_ISAN;
                m_projectManager.SetAACSInfo(struAACSInfo);
                CPCMFAsset struCPCMFInfo = m_projectManager.GetCPCMF();
                struCPCMFInfo.BCA_Flag = this.m_IsPMSN ? DefineCpsValue.BCAFlag.Use_PMSN : DefineCpsValue.BCAFlag.No_PMSN;
                // A null unique ID keeps the one already stored in the CMF settings.
                struCPCMFInfo.UniqueID = this.m_UniqueID ?? struCPCMFInfo.UniqueID;
                result = m_eventManager.SetCPCMF(struCPCMFInfo);
                
                // Setting for outputing files sequencely (Title #1:CPS #1, Title #1:CPS #2, Title #2:CPS #1)
                LayoutFileEntryListAsset fileList = m_eventManager.GetLayoutFileEntryListAsset();
                VirtualPackageAsset virtualPackage = m_eventManager.GetVirtualPackageAsset();
                InterleaveGroupingAsset interleaveGroupingAsset = m_eventManager.GetInterleaveGroupingAsset();
                LayoutLayerAsset layoutLayer = (LayoutLayerAsset)m_projectManager.GetLayoutLayer();
                LayoutLib lib = new LayoutLib(m_projectManager);
                ulong layer1size = lib.GetFileSizeByLayer1(fileList, interleaveGroupingAsset, layoutLayer, false);
                // Sorting runs only when the first layer's content is under twice the layer size,
                // e.g. with layer size 25, a first layer of 40 is sorted and one of 60 is not.
                if (this.m_bSetLayerBreak == true && layer1size < layoutLayer.LayerMaxSize*2)
                {
                    lib.SortingPhysicalFileEntry(interleaveGroupingAsset, virtualPackage, fileList, layoutLayer);
                }

                result = m_projectManager.SetLayoutLayer(layoutLayer);
                result = m_eventManager.SetVirtualPackageAsset(virtualPackage);
                result = m_eventManager.SetInterleaveGroupingAsset(interleaveGroupingAsset);
                result = m_eventManager.SetLayoutFileEntryListAsset(fileList);

                // The two-layer limit applies only when a break was requested and the first layer,
                // measured before sorting, was over one layer, e.g. 30 against 25. The check
                // itself re-measures after the sort.
                if (false == this.IsProjectSizeFitInLayer(m_bSetLayerBreak && (layer1size > layoutLayer.LayerMaxSize)))
                {
                    System.Windows.Forms.MessageBox.Show("Project size is too big!");

                    throw new Exception("Project size is too big!");
                }

                // Make tempolary image
                if ( ASBD_Error.Success != muxProcess.WriteVolume(projectFolderPath, true, false, inTickler) )
                {
                    throw new Exception("Creating Image Fail");
                }

                // Make DL file
                DWProcess dlWrite = new DWProcess(this);
                if (ASBD_Error.Success != dlWrite.WriteDLFile(inCMFPath, projectFolderPath, inTickler) )
                {
                    throw new Exception("CMF Fail");
                }

            }
            catch (Exception)
            {
                result = new AuthAppResult(AuthAppResultCode.Error);
            }

            try
            {
                // Delete tempolary image
                string mux_temp_db_card_path = projectFolderPath + @"\" + DISC_FOLDER + @"\" + DB_OUTPUT_FOLDER;
                if (Directory.Exists(mux_temp_db_card_path))
                {
                    Directory.Delete(mux_temp_db_card_path, true);
                }
            }
            catch
            { 
                // nothing to do
            }
            return ErrorCodeConverter.CovErrorAppResult(result);
        }

        public ASBD_Error ASBD_Project_SetLayerBreak()
        {
            m_bSetLayerBreak = true;
            return ASBD_Error.Success;
        }

        /// <summary>
        /// Two rules must both hold: the total fits one layer, or two when isDual, and neither
        /// layer alone exceeds one layer. With a layer size of 25, sizes 20 and 10 fail single (30
        /// &gt; 25) but pass dual (30 &lt;= 50, each &lt;= 25).
        /// </summary>
        private bool IsProjectSizeFitInLayer(bool isDual)
        {
            LayoutFileEntryListAsset fileList = m_eventManager.GetLayoutFileEntryListAsset();
            VirtualPackageAsset virtualPackage = m_eventManager.GetVirtualPackageAsset();
            InterleaveGroupingAsset interleaveGroupingAsset = m_eventManager.GetInterleaveGroupingAsset();
            LayoutLayerAsset layoutLayer = (LayoutLayerAsset)m_projectManager.GetLayoutLayer();
            LayoutLib lib = new LayoutLib(m_projectManager);
            ulong size1 = lib.GetFileSizeByLayer1(fileList, interleaveGroupingAsset, layoutLayer, false);
            ulong size2 = lib.GetFileSizeByLayer2(fileList, interleaveGroupingAsset, layoutLayer, false);
            if (size1 + size2 > layoutLayer.LayerMaxSize * (isDual?(ulong)2:(ulong)1))
            {
                return false;
            }

            if (size1 > layoutLayer.LayerMaxSize || size2 > layoutLayer.LayerMaxSize)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sorts the physical file order for a layer break and saves the four layout assets back.
        /// The sort runs only while m_bSetLayerBreak is set.
        /// </summary>
        private ASBD_Error SetLayerBreak()
        {
            ASBD_Error result = ASBD_Error.Error;
 
            LayoutFileEntryListAsset fileList = m_eventManager.GetLayoutFileEntryListAsset();
            VirtualPackageAsset virtualPackage = m_eventManager.GetVirtualPackageAsset();
            InterleaveGroupingAsset interleaveGroupingAsset = m_eventManager.GetInterleaveGroupingAsset();
            LayoutLayerAsset layoutLayer = (LayoutLayerAsset)m_projectManager.GetLayoutLayer();
            LayoutLib lib = new LayoutLib(m_projectManager);
            ulong layer1size = lib.GetFileSizeByLayer1(fileList, interleaveGroupingAsset, layoutLayer, false);
            if (m_bSetLayerBreak == true)
            {
                ulong oldMaxLayer = layoutLayer.LayerMaxSize;

                // When the first layer is under one layer's size, the size is set to two-thirds of
                // it for the sort only, e.g. 18 becomes 12, and the real size is restored right
                // after.
                if (layer1size < layoutLayer.LayerMaxSize)
                {
                    // Performance issue: the sorting is too slow.
                    layoutLayer.LayerMaxSize = layer1size * (ulong)2 / (ulong)3;
                }
                lib.SortingPhysicalFileEntry(interleaveGroupingAsset, virtualPackage, fileList, layoutLayer);


                layoutLayer.LayerMaxSize = oldMaxLayer;
            }

            m_projectManager.SetLayoutLayer(layoutLayer);
            m_eventManager.SetVirtualPackageAsset(virtualPackage);
            m_eventManager.SetInterleaveGroupingAsset(interleaveGroupingAsset);
            m_eventManager.SetLayoutFileEntryListAsset(fileList);

            return result;
        }

        /// <summary>
        /// Answers the layout as it stood before the copy-protection files were taken out of it
        /// for the write; PutBackLayout returns it to the project after the write.
        /// </summary>
        private object[] DisableAACSCreator()
        {
            // The four layout assets are read first, before the copy-protection settings and file
            // entries are changed below.
            object[] layout = { m_eventManager.GetLayoutFileEntryListAsset(), m_eventManager.GetVirtualPackageAsset(),
                m_eventManager.GetInterleaveGroupingAsset(), m_projectManager.GetLayoutLayer() };
            // Set Claw for copy restricted in end part, therefore, AACS Creator would be disabled
            AACSInfoAsset struAACSInfo = m_projectManager.GetAACSInfo();
            foreach (CPSUnitInfoAsset tmpCPSUnitInfo in struAACSInfo.CPSUnitInfoAssetList)
            {
                tmpCPSUnitInfo.CopyPermissionIndicator = DefineCpsValue.Copy_permission_indicator.Unencrypted;
            }
            m_projectManager.SetAACSInfo(struAACSInfo);

            // AACS Must to be Enable, otherwise we cann't make the Image for different CPS
            CPCMFAsset struCPCMFInfo = m_projectManager.GetCPCMF();
            struCPCMFInfo.CpMode = DefineCpsValue.CP_Mode.use_AACS;
            m_projectManager.SetCPCMF(struCPCMFInfo);


            // File names whose layout entries are removed for the write; the layer break must not
            // sit on any of them.
            ArrayList protectedName = new ArrayList();
            protectedName.Add("Content000.cer");
            protectedName.Add("Content001.cer");
            protectedName.Add("ContentHash000.tbl");
            protectedName.Add("ContentHash001.tbl");
            protectedName.Add("ContentRevocation.lst");
            protectedName.Add("CPSUnit00001.cci");
            protectedName.Add("mcmf.xml");
            protectedName.Add("MKB_RO.inf");
            protectedName.Add("MKB_RW.inf");
            protectedName.Add("Unit_Key_RO.inf");

            LayoutLayerAsset layoutLayer = (LayoutLayerAsset)m_projectManager.GetLayoutLayer();

            // Adjust layer break
            if (layoutLayer.NumberOfLayer > 1)
            {
                LayoutFileEntryListAsset fileList = m_projectManager.GetLayoutFileEntryListAsset();
                LayoutLib lib = new LayoutLib(this.m_projectManager);
                LayoutFileEntry file = lib.GetLayoutFileEntry(fileList, (int)layoutLayer.LayerBreakFileID);
                if (layoutLayer.IsLayerBreakByPTS == false && protectedName.IndexOf(file.FileName) != -1)
                {
                    InterleaveGroupingAsset interleaveGroupingAsset = m_projectManager.GetInterleaveGroupingAsset();
                    ArrayList physicalSeq = interleaveGroupingAsset.GetPhysicalFileSequence();
                    int next = (int)physicalSeq[physicalSeq.IndexOf(file.FileID) + 1];
                    while (protectedName.IndexOf(lib.GetLayoutFileEntry(fileList, next).FileName) != -1)
                    {
                        next = (int)physicalSeq[physicalSeq.IndexOf(next) + 1];
                    }
                    layoutLayer.LayerBreakFileID = (UInt32)next;
                    m_projectManager.SetLayoutLayer(layoutLayer);
                }
            }

            // Each name is removed from both the DUPLICATE and the AACS directories; entries of
            // that name elsewhere stay.
            foreach (string file in protectedName)
            {
                RemoveFileEntryForAACSContentCertificateFileAndAACSContentHashTableFile((int)DefaultDiscEntryID.DUPLICATE, file);
                RemoveFileEntryForAACSContentCertificateFileAndAACSContentHashTableFile((int)DefaultDiscEntryID.AACS, file);
            }
            return layout;
        }

        /// <summary>
        /// The update flags stay as the write left them: a mux that ran clears them.
        /// </summary>
        private void PutBackLayout(object[] layout)
        {
            if (layout != null)
            {
                LayoutFileEntryListAsset fileList = (LayoutFileEntryListAsset)layout[0];
                VirtualPackageAsset virtualPackage = (VirtualPackageAsset)layout[1];
                InterleaveGroupingAsset interleaveGroupingAsset = (InterleaveGroupingAsset)layout[2];
                LayoutLayerAsset layoutLayer = (LayoutLayerAsset)layout[3];
                fileList.UpdateFlag = m_eventManager.GetLayoutFileEntryListAsset().UpdateFlag;
                virtualPackage.UpdateFlag = m_eventManager.GetVirtualPackageAsset().UpdateFlag;
                interleaveGroupingAsset.UpdateFlag = m_eventManager.GetInterleaveGroupingAsset().UpdateFlag;
                layoutLayer.UpdateFlag = ((LayoutLayerAsset)m_projectManager.GetLayoutLayer()).UpdateFlag;
                m_eventManager.SetLayoutFileEntryListAsset(fileList);
                m_eventManager.SetVirtualPackageAsset(virtualPackage);
                m_eventManager.SetInterleaveGroupingAsset(interleaveGroupingAsset);
                m_projectManager.SetLayoutLayer(layoutLayer);
            }
        }

        /// <summary>
        /// Adds a file entry sized by CPSFile.GetAACSFileSize under the given directory, with a
        /// directory entry and an interleave group, and saves all four assets back.
        /// </summary>
        void AddFileEntryForAACSContentCertificateFileAndAACSContentHashTableFile(int parentDirEntry, string fileName)
        {
            LayoutFileEntryListAsset tmpfileentry = m_eventManager.GetLayoutFileEntryListAsset();
            AACSInfoAsset aacsInfoEntry = m_projectManager.GetAACSInfo();
            VirtualPackageAsset virtualpack = m_eventManager.GetVirtualPackageAsset();
            InterleaveGroupingAsset ileav = m_eventManager.GetInterleaveGroupingAsset();
            LayoutFileEntry newFile = tmpfileentry.AddFileEntry(fileName, null, null, false, false, true);
            newFile.FileSize = CPSFile.GetAACSFileSize(newFile.FileName, aacsInfoEntry);
            virtualpack.AddDirEntry(parentDirEntry, new LayoutDirEntry(newFile.FileID, null));
            m_projectManager.SetInterleaveGrouping(newFile.FileID, ref ileav);
            tmpfileentry[newFile.FileID] = newFile;
            m_eventManager.SetLayoutFileEntryListAsset(tmpfileentry);
            m_projectManager.SetAACSInfo(aacsInfoEntry);
            m_eventManager.SetVirtualPackageAsset(virtualpack);
            m_eventManager.SetInterleaveGroupingAsset(ileav);
        }

        /// <summary>
        /// Removes every entry with the name whose parent directory is parentDirEntryID from the
        /// file list, the virtual package and the interleave grouping, then saves them. When no
        /// entry has the name, it returns without writing anything.
        /// </summary>
        void RemoveFileEntryForAACSContentCertificateFileAndAACSContentHashTableFile(int parentDirEntryID, string fileName)
        {
            LayoutFileEntryListAsset tmpfileentry = m_eventManager.GetLayoutFileEntryListAsset();
            ArrayList files = tmpfileentry.GetBDFileEntryByName(fileName);
            if (files.Count == 0)
            {
                return;
            }
            AACSInfoAsset aacsInfoEntry = m_projectManager.GetAACSInfo();
            VirtualPackageAsset virtualpack = m_eventManager.GetVirtualPackageAsset();
            InterleaveGroupingAsset ileav = m_eventManager.GetInterleaveGroupingAsset();
            foreach (LayoutFileEntry file in files)
            {
                LayoutDirEntry dirEntry = virtualpack.GetParentDirEntry(file.FileID);
                if (dirEntry.DirID == parentDirEntryID)
                {
                    tmpfileentry.RemoveFileEntryByID(file.FileID);
                    virtualpack.RemoveDirEntry(file.FileID);
                    ileav.RemoveFileEntryGroup(file.FileID);
                }
            }
            m_eventManager.SetLayoutFileEntryListAsset(tmpfileentry);
            m_projectManager.SetAACSInfo(aacsInfoEntry);
            m_eventManager.SetVirtualPackageAsset(virtualpack);
            m_eventManager.SetInterleaveGroupingAsset(ileav);
        }
    }
}
