/*
 * Imports a file as a project asset, or creates a file-less (virtual) asset, and registers it
 * through the project manager. For a file import, AddActualAsset works out the object and coding
 * type from the extension or from a .ves file's listed streams and checks that the needed files
 * exist. It then builds the asset, decodes IG, PG and TextST data, checks the asset against the BD
 * spec, builds its parameter set, optionally reassigns a requested BDID, stores the asset and runs
 * the after-store step. AddVirtualAsset builds an asset with no file and links it to a folder or
 * parent object. It runs setup for each type, stores the asset, and then creates companion assets
 * such as a palette for a PG display set or a window for a PG epoch. Every step returns an
 * AuthAppResult, and most failures are reported through WrapErrMsgOutPut before they are returned.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using QuareTor.Engine;
using QuareTor.Common.Error;
using QuareTor.UI.ProgressBar;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Environment;
using QuareTor.Resource;

namespace QuareTor.Engine.Data
{
    public partial class DataEditorEngine : IEngineControlIF
    {
        private AuthAppResult m_result;
        private QuareTor.UI.ProgressBar.ProgressBar m_prgBar;
        private System.Threading.Thread m_workThread;

        // 単体テストのために、追加
        private DataEditorEngine.ReplacedObjectInfo m_replacedObjectInfo;
        /// <summary>
        /// Height applied to both the region rectangle and the text box when a TextST region style
        /// is created in AddVirtualAsset.
        /// </summary>
        private ushort WINDOW_HEIGHT;

        /// <summary>
        /// Width applied to both the region rectangle and the text box of a new TextST region
        /// style, paired with WINDOW_HEIGHT.
        /// </summary>
        private ushort WINDOW_WIDTH;
        /// <summary>
        /// Set once by the constructor. All asset creation, ID numbering, BDID reservation, lookup
        /// and storage in this class goes through this manager.
        /// </summary>
        private ProjectMng projectManager;
        /// <summary>
        /// Backing delegate for the DataTypeResolve event; the event's add and remove accessors
        /// combine handlers into it.
        /// </summary>
        private DataTypeResolveEventHandler dataTypeResolveHandler;
        private PaletteUpdateConfirmDialog m_paletteUpdateConfirmDialog;
        private bool m_isInquirySavePath;

        public DataEditorEngine(ProjectMng projectManager)
        {
            this.projectManager = projectManager;
        }

        /// <summary>
        /// Both accessors are marked Synchronized, so they lock on this instance, and two threads
        /// subscribing at once cannot lose a handler in the delegate combine.
        /// </summary>
        public event DataTypeResolveEventHandler DataTypeResolve
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { dataTypeResolveHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { dataTypeResolveHandler -= value; }
        }

        public bool IsInquirySavePath
        {
            get { return m_isInquirySavePath; }
            set { m_isInquirySavePath = value; }
        }

        /// <summary>
        /// Passes -1 as the BDID, which AddActualAsset treats as "keep whatever BDID or font file
        /// name ID the new asset received at creation".
        /// </summary>
        public AuthAppResult AddActualAsset(long parentID, string filePath, ArrayList objectInfos)
        {
            return AddActualAsset(parentID, filePath, -1, objectInfos);
        }

        // -----------------------------------------
        // Function : static CodingType GetCodingtType( string strPath )
        // Desc     : ファイルの拡張子を判断し、CodingType を返す
        // -----------------------------------------
        public static CodingType GetCodingtType(string strPath)
        {
            // Unknown is returned for a null path, for a path with no extension and for any
            // extension not listed below.
            CodingType codingType = CodingType.Unknown;

            // Path.GetExtension returns null for a null path, and the ToLower call below would
            // then throw, so the null case is answered here.
            if (strPath == null)
            {
                return codingType;
            }

            string strExtension = Path.GetExtension(strPath);
            // Lowercasing makes the match case-insensitive. For example, "Menu.PNG" yields ".PNG",
            // then ".png", and so maps to Still_PNG.
            strExtension = strExtension.ToLower();

            switch (strExtension)
            {
                case ".wav": codingType = CodingType.Sound_Wave; break;
                case ".pes": codingType = CodingType.PresentionGraphics; break;
                case ".ies": codingType = CodingType.InteractiveGraphics; break;
                case ".tes": codingType = CodingType.TextSubtitle; break;
                case ".png": codingType = CodingType.Still_PNG; break;
                // Both the four-letter and the three-letter TIFF spellings map to the same coding
                // type. Anything else, such as ".jpg", falls through to Unknown.
                case ".tiff": case ".tif": codingType = CodingType.Still_TIFF; break;
                case ".otf": codingType = CodingType.Font_OpenType; break;
                case ".jar": codingType = CodingType.Jar; break;

                default: codingType = CodingType.Unknown; break;
            }

            return codingType;
        }

        /// <summary>
        /// Imports one file under parentID. The steps run in a fixed order: type detection, file
        /// existence check, asset construction, decode, spec check, parameter set, optional BDID
        /// swap, store, after-store step. Every failure before storage returns early, so nothing is
        /// stored on those paths.
        /// </summary>
        public AuthAppResult AddActualAsset(long parentID,
                                         string filePath,
                                         long bdid,
                                         ArrayList objectInfos)
        {
            ObjectType objType = ObjectType.Unknown;
            CodingType codingType = CodingType.Unknown;
            string streamFilePath = null;
            long newObjID = 0;
            object newAsset = null;
            // Never changed in this method, so NewVideoAsset always receives VideoType_Unknown
            // here.
            VideoType videoType = VideoType.VideoType_Unknown;
            // Stream files that make up the asset. A .ves file fills it from its own contents; any
            // other file contributes just its own path.
            ArrayList streamPaths = new ArrayList();
            //------------------------------------

            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // The .ves test below compares this value exactly as returned by Path.GetExtension,
            // without lowercasing, unlike GetCodingtType.
            string extension = System.IO.Path.GetExtension(filePath);

            //------------------------------------------
            // データタイプ、符号化、ストリームファイルパスの取得
            //------------------------------------------

            if (".ves" == extension)
            {
                // VESの場合

                //	.INIファイルに記載されているストリームファイルパスの取得
                GetVesInfo(filePath, ref streamPaths, ref objType, ref codingType);
                // The .ves file is usable only when the object type, the coding type and at least
                // one stream path were all found; an empty stream list counts as failure.
                if (ObjectType.Unknown == objType || CodingType.Unknown == codingType || streamPaths.Count == 0)
                {
                    // ファイルタイプの取得に失敗
                    return WrapErrMsgOutPut(AuthAppResultCode.DataEngine_GetEsTypeFailedFromVesFile, filePath);
                }
            }
            else
            {
                // VES以外

                //	ファイルタイプの取得
                result.Code = GetFileTypeFromFilePath(filePath, ref objType, ref codingType);
                // The file itself becomes the single stream path. It is added before the type
                // check, so a rejected file still leaves one entry, but the method returns at once
                // in that case.
                streamPaths.Add(filePath);
                if (ObjectType.Unknown == objType || CodingType.Unknown == codingType)
                {
                    // ファイルタイプの取得に失敗
                    return WrapErrMsgOutPut(AuthAppResultCode.DataEngine_NotSuportedExtension, filePath);
                }
            }

            //------------------------------------------
            // .存在するはずのビデオ、オーディオファイルの確認
            //------------------------------------------

            result.Code = IsExistNecessaryFile(filePath, streamPaths, objType, codingType, ref streamFilePath);
            if (!result.IsResultSuccess) { return result; }

            //------------------------------------------
            // オブジェクトの作成
            //------------------------------------------

            if (ObjectType.Video == objType)
            {
                // MPEG-4 AVC video is built directly with a fresh application ID and the
                // placeholder name "dummy", and its contents are then read with progress display.
                // Other video codings go through the project manager instead.
                if (CodingType.Video_MPEG4AVC == codingType)
                {
                    // DisplaySetを含むbdnからのインポートを可能にする為
                    // VideoMPEG4AVC オブジェクトはファイルが無いと構造が分からず、復号化もできないので、一度処理だけ通して取得する
                    newAsset = new VideoMPEG4AVC(projectManager.GetNewId(NumberingType.ApplicationId),
                                                "dummy",
                                                false,
                                                filePath); //ファイルを読み込む

                    QuareTor.UI.ProgressBar.ProgressProc prgProc = new QuareTor.UI.ProgressBar.ProgressProc();
                    // Guards the cast below; an object that is not an AbstractAsset is reported as
                    // a plain error with no file path.
                    if (!(newAsset is AbstractAsset))
                    {
                        return WrapErrMsgOutPut(AuthAppResultCode.Error);
                    }
                    AbstractAsset va = (AbstractAsset)(newAsset);
                    // The outcome of reading the file replaces the success result, so a cancelled
                    // or failed read is caught by the checks after construction.
                    result = prgProc.ReadFileProgressProc(ref va);
                }
                else
                {
                    // The false argument marks the asset as backed by a real file; AddVirtualAsset
                    // passes true and a null path for the same call.
                    result = projectManager.NewVideoAsset(objType, codingType, false, filePath, videoType, ref newAsset);
                }
            }
            else
            {
                // Refuses a second import of a graphic ES from the same file path before any
                // object is created.
                if (IsGraphicEsSameFilePathImport(objType, filePath))
                {
                    result.Code = AuthAppResultCode.DataEngine_AlreadyRegistereGraphicES;
                    return WrapErrMsgOutPut(result.Code, filePath);
                }
                result = projectManager.NewAsset(objType, codingType, false, filePath, ref newAsset);
            }

            // A user cancel is passed back as is, with no error message shown.
            if (result.Code == AuthAppResultCode.Cancel)
            {
                return result;
            }
            // A warning is reported but the import goes on. An error code, or a success that still
            // produced no asset, stops the import with a message naming the file.
            if (result.IsResultWarning)
            {
                WrapErrMsgOutPut(result.Code, filePath);
            }
            else if (!result.IsResultSuccess || newAsset == null)
            {
                return WrapErrMsgOutPut(result.Code, filePath);
            }

            ArrayList decodingStreamPath = new ArrayList();
            ArrayList encodingStreamPath = new ArrayList();

            // Only IG, PG and TextST assets are decoded. Other types keep empty decode and
            // encode path lists, and those empty lists are passed to the after-store step.
            if (ObjectType.IG == objType || ObjectType.PG == objType || ObjectType.TextST == objType)
            {
                result = AddActualDecodeProc(streamFilePath, newAsset, ref decodingStreamPath, ref encodingStreamPath);
                if (!result.IsResultSuccess)
                {
                    if (result.Code != AuthAppResultCode.Cancel)
                    {
                        return WrapErrMsgOutPut(AuthAppResultCode.Cancel, filePath);
                    }
                    return result;
                }
            }

            // A spec-check failure is returned unwrapped, so any message for it comes from
            // AssetCheckBdSpecStandard itself.
            result = AssetCheckBdSpecStandard(newAsset, codingType);
            if (result.IsResultSuccess == false)
            {
                return result;
            }

            //------------------------------------------
            // オプションセットの作成
            //------------------------------------------
            result = AddActualParamSet(newAsset, parentID, filePath, streamPaths);
            // A failure here is reported as a generic application error rather than with the code
            // from AddActualParamSet.
            if (!result.IsResultSuccess)
            {
                return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }

            // Jar，Fontに関しては、BDIDをコピーできるタイミングで、新IDが作られる。
            //------------------------------------------
            // BDIDの再採番
            // bd用のIDを登録されているものに上書き
            //------------------------------------------
            if (bdid != -1)
            {
                // A Jar swaps its BDID only when the requested one differs and can be reserved.
                // For example, a Jar created with BDID 3 and a request for 7 reserves 7, gives 3
                // back and then takes 7. If 7 cannot be reserved, the Jar keeps 3.
                if (newAsset is Jar)
                {
                    // 新たに作成が発生しない			
                    if (((Jar)(newAsset)).BDID != bdid && projectManager.ReservedBDID(NumberingType.JarBDID, (int)(bdid)))
                    {
                        // まず、使用するBDIDを返却し、予約する
                        projectManager.ReturnUsedBdId(NumberingType.JarBDID, (int)((Jar)(newAsset)).BDID);

                        // 予約したBDIDをセット
                        ((Jar)(newAsset)).BDID = bdid;
                    }
                }
                else if (newAsset is FontAsset)
                {
                    // A font takes the requested ID as its font file name ID only if the
                    // reservation succeeds; otherwise the ID assigned at creation stays.
                    if (projectManager.ReservedBDID(QuareTor.Client.ProjectManager.NumberingType.FontFileNameID, (int)bdid))
                    {
                        ((QuareTor.Objects.Asset.FontAsset)(newAsset)).FontFileNameID = (uint)bdid;
                    }
                }
            }

            //------------------------------------------
            // 取り込んだアセットの格納
            //------------------------------------------
            result = WrapAddAsset(newAsset, ref newObjID);
            // WrapAddAsset fills newObjID, which the after-store step and the IG label step below
            // both need, so storage has to come first.
            if (!result.IsResultSuccess)
            {
                return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }

            // Any failure from the after-store step is returned to the caller. The
            // navigation-command label is still set for IG assets either way.
            result = AddActualAfterSetDBProc(newAsset, newObjID, objectInfos, decodingStreamPath, encodingStreamPath);

            if (ObjectType.IG == objType)
            {
                SetLabelOfNaviCmd(newObjID);
            }

            return result;
        }

        //------------------------------------------
        // 仮想アセット作成メソッド
        //------------------------------------------
        public AuthAppResult AddVirtualAsset(
                                             long parentID,
                                             ObjectType parentObjType,
                                             ObjectType objType,
                                             CodingType codingType,
                                             long bdid,
                                             ref long refObjId
                                            )
        {
            // This overload discards the index; only the IG page branch of the full overload
            // writes a value into it.
            int index = -1;
            return AddVirtualAsset(parentID, parentObjType, objType, codingType, bdid, ref refObjId, ref index);
        }

        /// <summary>
        /// Creates an asset with no backing file under parentID. refObjId receives the stored
        /// asset's ID, and index receives the page ID when an IG page is created.
        /// </summary>
        public AuthAppResult AddVirtualAsset(
                                             long parentID,
                                             ObjectType parentObjType,
                                             ObjectType objType,
                                             CodingType codingType,
                                             long bdid,
                                             ref long refObjId,
                                             ref int index
                                            )
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            //------------------------------------
            // 初期化
            //------------------------------------

            if (objType == ObjectType.Unknown)
            {
                // An Unknown type is rejected before anything is created or numbered.
                return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }

            object virtualAsset = null;

            //------------------------------------
            // アセットの作成
            //------------------------------------
            if (ObjectType.Video == objType)
            {
                // ---------------------------
                // タイプ名の選択
                // ---------------------------
                // 全てAVCになりました 2007/11/7
                VideoType vType = VideoType.VideoType_Unknown;
                // A failure or cancel from choosing the video type is returned unwrapped and stops
                // creation.
                result = SelectVideoType(ref vType);
                if (!result.IsResultSuccess)
                {
                    return result;
                }

                result = projectManager.NewVideoAsset(objType, codingType, true, null, vType, ref virtualAsset);
            }
            else
            {
                result = projectManager.NewAsset(objType, codingType, true, null, ref virtualAsset);
            }

            if (!result.IsResultSuccess)
            {
                return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }

            // Every step below relies on AbstractAsset members such as ParentFolderID,
            // ParentObjectID and ID, so any other object ends creation with a bare error code.
            if (!(virtualAsset is AbstractAsset))
            {
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            AbstractAsset actAssetObject = (AbstractAsset)(virtualAsset);
            // A folder parent is recorded as ParentFolderID and any other parent as
            // ParentObjectID. Only the non-folder case later gets a child link and the
            // virtual-graphics flag step.
            if (ObjectType.Folder == parentObjType)
            {
                actAssetObject.ParentFolderID = parentID;
            }
            else
            {
                actAssetObject.ParentObjectID = parentID;
            }

            //---------------------------------
            // オブジェクト生成時のセットアップ
            //---------------------------------
            switch (actAssetObject.ObjectType)
            {
                case ObjectType.PG:
                case ObjectType.StillImage:
                case ObjectType.TextST:
                    {
                        // VideoDataからImageObjectを格納しようとすると、TimeBaceにVideo.TimeBaceが設定されてしまう。
                        // もともとはImageAssetなので、ポインタやpalette情報で判定。
                        result = SetGraphicAssetParam(virtualAsset, objType);
                    }
                    // The result of SetGraphicAssetParam is not checked here; the shared check
                    // after the switch turns any failure into Error.
                    break;

                case ObjectType.IGPGWindow:
                    {
                        // Window parameters are set before the graphics reference, and a failure
                        // here returns immediately with SetWindowParam's own result.
                        result = SetWindowParam(virtualAsset, parentID, parentObjType);
                        if (!result.IsResultSuccess)
                        {
                            return result;
                        }
                        result = SetGraphAssetRef(virtualAsset, parentObjType);
                    }
                    break;

                case ObjectType.IGButton:
                    {
                        if (!(virtualAsset is Button))
                        {
                            result.Code = AuthAppResultCode.Error;
                            return result;
                        }

                        Button btn = (Button)virtualAsset;

                        ushort btnID = 0;
                        // The button ID is numbered within the parent object. It is written to the
                        // button before success is checked, and a failure in either numbering or
                        // the numeric select value ends creation with an application error.
                        result = projectManager.GetButtonId(btn.ParentObjectID, ref btnID);
                        btn.ButtonID = btnID;
                        if (result.IsResultSuccess)
                        {
                            result = SetButtonNumericSelectValue(btn, projectManager);
                        }

                        if (!result.IsResultSuccess)
                        {
                            return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                        }
                        result = SetGraphAssetRef(virtualAsset, parentObjType);
                    }

                    break;

                case ObjectType.IGPage:
                    {
                        // to compute the byte length , tempolaliy to set 0. whose value will be fixed when write BDMV
                        result = AddPageSetPageID(virtualAsset, 0);
                        // The page ID is read right after AddPageSetPageID and before its result
                        // is checked, so index is written even when that step fails.
                        index = ((IGPage)virtualAsset).PageID;
                        if (!result.IsResultSuccess)
                        {
                            return result;
                        }

                        result = SetGraphAssetRef(virtualAsset, parentObjType);
                    }

                    break;

                case ObjectType.IGDisplaySet:
                    {
                        // パレットが１つも格納されていない場合は、パレットオブジェクトをサブオブジェクトとして生成する
                        object palAsset = null;
                        // The palette is created, parented to the new display set and stored
                        // before the display set is type-checked. It is attached only when the
                        // display set has no palettes yet.
                        result = projectManager.NewAsset(ObjectType.IGPGPalette, codingType, true, null, ref palAsset);
                        if (!result.IsResultSuccess)
                        {
                            return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                        }

                        IAssetObject iConvPal = (IAssetObject)palAsset;
                        iConvPal.ParentObjectID = actAssetObject.ID;

                        long palID = 0;
                        result = projectManager.AddAsset(palAsset, ref palID);

                        if (!(virtualAsset is IGDisplaySet))
                        {
                            return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                        }

                        IGDisplaySet igSet = (IGDisplaySet)virtualAsset;
                        if (igSet.Palettes.Count == 0)
                        {
                            try
                            {
                                // A false return means the display set holds no more palettes and
                                // is reported with the palette-limit message. An exception is
                                // reported with its own message.
                                if (!igSet.AddPalette((IGPGPalette)(palAsset)))
                                {
                                    return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.PaletteMaxNum);
                                }
                            }
                            catch (Exception e)
                            {
                                return WrapErrMsgOutPut(AuthAppResultCode.Error, e.Message);
                            }
                        }
                    }

                    break;

                case ObjectType.WindowAssignInfo:
                case ObjectType.TextSTRegionStyle:
                case ObjectType.TextSTDialogStyle:
                case ObjectType.IGPGPalette:
                case ObjectType.TextSTDialogPresetGroup:
                    {
                        result = SetGraphAssetRef(virtualAsset, parentObjType);
                    }
                    break;

                case ObjectType.Jar:
                    {
                        // 新たに作成が発生しない			
                        if (((Jar)(virtualAsset)).BDID != bdid && bdid != -1 && projectManager.ReservedBDID(NumberingType.JarBDID, (int)(bdid)))
                        {
                            // まず、使用するBDIDを返却し、予約する
                            projectManager.ReturnUsedBdId(NumberingType.JarBDID, (int)((Jar)(virtualAsset)).BDID);

                            // 予約したBDIDをセット
                            ((Jar)(virtualAsset)).BDID = bdid;
                        }
                    }

                    break;

                case ObjectType.Font: //font
                    {
                        // Sets the font file name ID only when a BDID was requested and could be
                        // reserved.
                        if (bdid != -1 && projectManager.ReservedBDID(QuareTor.Client.ProjectManager.NumberingType.FontFileNameID, (int)bdid))
                        {
                            ((QuareTor.Objects.Asset.FontAsset)(virtualAsset)).FontFileNameID = (uint)bdid;
                        }
                    }

                    break;

                default:
                    break;
            }

            // Catches a failure from any switch branch that did not already return, and collapses
            // it to a bare Error with no message.
            if (!result.IsResultSuccess)
            {
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            //-------------------------------------
            // 生成したアセットの格納
            //-------------------------------------

            result = WrapAddAsset(virtualAsset, ref refObjId);
            if (!result.IsResultSuccess)
            {
                return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }

            // もし、TimeBase、EsVideoDataObject、EsAudioDataObjectが追加されていた場合は、
            // ここで格納されているアセットにコンポジションステートと再生時間を入れる。
            if (!AddChildAssetProc(virtualAsset).IsResultSuccess)
            {
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            //コレクションの場合、この下にこのアセットが登録されない
            // フォルダ直下ではない場合
            if (parentObjType != ObjectType.Folder)
            {
                // 親への親子関係の設定
                object parentObj = projectManager.GetAsset(parentID, parentObjType);
                if (parentObj == null)
                {
                    return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                }

                // A false return means the parent would not accept this type of child; the asset
                // stays stored but a bare Error is returned.
                if (!AddChildElement(parentObj, objType, virtualAsset))
                {
                    result.Code = AuthAppResultCode.Error;
                    return result;
                }

                // 親が仮想アセットになったことを確認し、
                // グラフィックデータの場合は紐づけているアセットのチェックを外す。
                // 手動で行う理由は、↑の「親への親子関係の設定」で親側のチェックも一緒に外そうとしてしまうから
                // この動きに関連する分かりやすいバグは
                // 仮インポートされたグラフィックを表示すると、下位アセットである他のグラフィックが表示されたり、
                // もう一方の仮インポートグラフィックにグラフィックオブジェクトを移動すると、
                // 親の火にある方にも移動してしまう、といったもの。
                bool isVirtualGraphicsExist = false;
                if (!SetVirtualFlagGraphicAsset(virtualAsset, true, ref isVirtualGraphicsExist))
                {
                    return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                }
            }

            //-------------------------------------
            // 生成したアセットに付随して生成するアセットの生成処理
            //-------------------------------------

            switch (objType)
            {
                case ObjectType.PGDisplaySet:
                    {
                        // パレットをサブオブジェクトとして生成する
                        long assetID = 0;
                        // Recursive call with the new display set as the parent, so the palette
                        // goes through the same create, store and child-link path, with no BDID
                        // requested. The result of this call is overwritten by nothing but is
                        // returned as the method's result.
                        result = AddVirtualAsset(actAssetObject.ID,
                                                objType,
                                                ObjectType.IGPGPalette,
                                                CodingType.Unknown,
                                                -1,
                                                ref assetID);

                        // TimeBaseの更新
                        UpdatePGTimeAndFirstCompositionState(actAssetObject.ID, actAssetObject.ObjectType, true);
                    }

                    break;

                case ObjectType.WindowAssignInfo:
                case ObjectType.IGPGWindow:
                    {
                        // Only windows and window assignments placed under an IG object set
                        // assignment update that parent's minimum effect duration.
                        if (parentObjType == ObjectType.IGObjectSetAssign)
                        {
                            object obj = projectManager.GetAsset(parentID, parentObjType);
                            result = SetMinEffectDurationValue(obj);
                        }
                    }

                    break;


                case ObjectType.PGEpoch:
                    {
                        // Each new PG epoch gets one window with PG coding. The window is parented
                        // to the epoch, configured, stored, added to the epoch, and the epoch is
                        // then saved again through SetAsset.
                        object window = null;
                        result = projectManager.NewAsset(ObjectType.IGPGWindow,
                                                    CodingType.PresentionGraphics,
                                                    true,
                                                    null,
                                                    ref window);

                        if (!result.IsResultSuccess)
                        {
                            return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                        }

                        IAssetObject iConvWin = (IAssetObject)window;
                        iConvWin.ParentObjectID = actAssetObject.ID;


                        // The epoch's ID and type are passed as the window's parent here, which is
                        // the reverse of how the window branch above calls SetWindowParam.
                        result = SetWindowParam(iConvWin, actAssetObject.ID, actAssetObject.ObjectType); //ウィンドウの場合、逆転
                        if (!result.IsResultSuccess)
                        {
                            return result;
                        }

                        long windowID = 0;
                        result = projectManager.AddAsset(window, ref windowID);
                        if (!result.IsResultSuccess)
                        {
                            return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                        }

                        if (!(virtualAsset is PGEpoch))
                        {
                            return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                        }

                        PGEpoch epoc = (PGEpoch)virtualAsset;
                        // A false return from AddWindow ends creation with an application error
                        // after the window has already been stored.
                        if (!epoc.AddWindow((Window)(window)))
                        {
                            return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                        }

                        result = projectManager.SetAsset(epoc);

                        // TimeBaseの更新
                        UpdatePGTimeAndFirstCompositionState(actAssetObject.ID, actAssetObject.ObjectType, false);
                    }

                    break;

                case ObjectType.TextSTRegionStyle:
                    {
                        // リージョンとテキストボックスのサイズを既定値に合わせる
                        object styleObj = projectManager.GetAsset(refObjId, ObjectType.TextSTRegionStyle);
                        if (!(styleObj is TextSTRegionStyle))
                        {
                            return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                        }

                        TextSTRegionStyle regionStyle = (TextSTRegionStyle)styleObj;
                        // The region rectangle and the text box are both set to the window width
                        // and height. They are applied together with the video size of the
                        // upstream TextST asset and then saved.
                        RegionRectStruct regionRect = regionStyle.GetRegionRect();
                        regionRect.Width = WINDOW_WIDTH;
                        regionRect.Height = WINDOW_HEIGHT;
                        TextBoxStruct textBox = regionStyle.GetTextBox();
                        textBox.Width = WINDOW_WIDTH;
                        textBox.Height = WINDOW_HEIGHT;

                        object textStObj = projectManager.GetUpstreamAssetObject(regionStyle.ID,
                                                                                ObjectType.TextSTRegionStyle,
                                                                                ObjectType.TextST);
                        if (!(textStObj is TextSTAsset))
                        {
                            return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                        }

                        TextSTAsset textSt = (TextSTAsset)textStObj;
                        regionStyle.SetRegionStyleRect(regionRect, textBox, textSt.VideoWidth, textSt.VideoHeight);
                        result = WrapSetAsset(styleObj);
                    }

                    break;
            }

            // Returns the result of the last step that ran, which for types with no companion work
            // is the success result from storage.
            return result;
        }

        /// <summary>
        /// 仮想アセット作成時のパラメータセットメソッド：　ボタン
        /// </summary>
        /// <param name="assetObject">ボタンオブジェクト</param>
        /// <param name="parentObjType">親のオブジェクトタイプ</param>
        /// <returns>処理結果</returns>
        private AuthAppResult SetButtonPosition(object assetObject, ObjectType parentObjType)
        {
            // Walks upward from the button's parent to find the IG asset and the page, and
            // requires the direct parent to be a button overlap group. A missing link in that
            // chain is reported as an application error.
            AuthAppResult result = new AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.Success);

            if (!(assetObject is IAssetObject))
            {
                return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }

            IAssetObject btnParam = (IAssetObject)assetObject;

            if (btnParam.ObjectType != ObjectType.IGButton)
            {
                return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }

            object gAsset = projectManager.GetUpstreamAssetObject(btnParam.ParentObjectID,
                                                            parentObjType,
                                                            ObjectType.IG);
            if (!(gAsset is IGAsset))
            {
                return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }

            IGAsset ig = (IGAsset)gAsset;

            object iPage = projectManager.GetUpstreamAssetObject(btnParam.ParentObjectID,
                                                    parentObjType,
                                                    ObjectType.IGPage);
            if (!(iPage is IGPage))
            {
                return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }

            IGPage page = (IGPage)iPage;

            object btnGroup = projectManager.GetAsset(btnParam.ParentObjectID, parentObjType);
            if (!(btnGroup is ButtonOverlapGroup))
            {
                return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }

            ButtonOverlapGroup group = (ButtonOverlapGroup)btnGroup;

            ButtonPositionStruct position = new ButtonPositionStruct();
            // IGUtil looks for a free position within the IG asset, page and group. A false return
            // means no room is left for a new button, and that has its own result code and
            // message.
            if (!IGUtil.GetNewButtonPosition(ig,
                                             page,
                                             group,
                                             ref position))
            {
                return WrapErrMsgOutPut(AuthAppResultCode.DataEngine_NonButtonCreatePosition, DataEngineErrMsg.NonButtonCreatePosition);
            }

            Button btn = (Button)assetObject;
            try
            {
                // The IG asset's video width and height go with the position; any exception from
                // placing the button is reported with the same no-position code and the
                // exception's message.
                btn.SetButtonPosition(position, ig.VideoWidth, ig.VideoHeight);
            }
            catch (Exception e)
            {
                return WrapErrMsgOutPut(AuthAppResultCode.DataEngine_NonButtonCreatePosition, e.Message);
            }

            return result;
        }
    }
}
