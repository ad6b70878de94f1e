/*
 * Implements the asset-parameter steps of the data editor engine, each reading and writing assets
 * through projectManager. RenewButtonID and MovePageRenewPageID renumber buttons and pages after a
 * change in their order. SetWindowParam and SetGraphicAssetParam fit new windows and graphic
 * streams to the video frame size. Other helpers add or remove BDMV font files, gather the sound
 * and font references to be written, and clear references to a palette or button being removed.
 * IsGraphicsMoveValid decides which parent a dragged object may be moved to.
 */
using System;
using System.Collections;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Library;
using QuareTor.Library.BD;
using QuareTor.Library.BdAnalyze;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Layout;
using QuareTor.Objects.Project;
using QuareTor.UI.Log;
using QuareTor.UI.ProgressBar;
using QuareTor.Environment;
using QuareTor.Resource;
using QuareTor.UI.Common;
using QuareTor.Client.ProjectManager;
using DialogResult = System.Windows.Forms.DialogResult;

namespace QuareTor.Engine.Data
{
    public partial class DataEditorEngine : IEngineControlIF
    {
        /// <summary>
        /// Renumbers every button on the page so the IDs run 0, 1, 2… in the order of their old
        /// IDs, logs each change, and then updates the navigation commands that refer to the old
        /// IDs. For example, buttons with IDs 3, 7 and 9 become 0, 1 and 2.
        /// </summary>
        private AuthAppResult RenewButtonID(long pageID, byte buttonIndex)
        {                                              
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            object pageObj = null;

            // The page is looked up by ID; anything that is not an IGPage, including no result,
            // ends the call with an ApplicationError message.
            pageObj = projectManager.GetAsset(pageID, ObjectType.IGPage);
            if (!(pageObj is IGPage))
            {
                return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }
            IGPage igPage = (IGPage)pageObj;

            // Keys are the old button IDs and values are the Button objects, so the table stays
            // sorted by old ID across all overlap groups of the page. SortedList.Add throws if two
            // buttons share an ID.
            SortedList buttonSortTbl = new SortedList();

            ushort oldButtonID;
            foreach(ButtonOverlapGroup bog in igPage.ButtonOverlapGroup)
            {
                foreach(Button button in bog.Buttons)
                {
                    oldButtonID = button.ButtonID;

                    buttonSortTbl.Add(oldButtonID,button);
                }
            }

            byte i;
            Button newButton;
            // Walking the table by index assigns new IDs in ascending order of old ID, and each
            // button is saved at once.
            for (i = 0; i < buttonSortTbl.Count; i++)
            {
                newButton = (Button)buttonSortTbl.GetByIndex(i);

                newButton.ButtonID = (ushort)i;
                WrapSetAsset(newButton);
            }

            Button checkButton;
            // Each key is still the old ID while ButtonID now holds the new one, so this loop logs
            // only the buttons whose ID changed. In the example above, 3→0, 7→1 and 9→2 are all
            // logged.
            foreach (ushort key in buttonSortTbl.Keys)
            {
                checkButton = (Button)buttonSortTbl[key];
                if (key != checkButton.ButtonID)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, string.Format(DataEngineErrMsg.ChangeButtonIDInfo, checkButton.Name, key, checkButton.ButtonID));
                }
            }


            NaviCmdLib naviCmdLib = new NaviCmdLib(projectManager);
            bool bChange = false;

            // The table maps old IDs to buttons that now carry their new IDs, which is what the
            // navigation commands need to be remapped. bChange comes back true if any command was
            // altered.
            naviCmdLib.AdjustNaviCmdByChangeButtonID(igPage, buttonSortTbl, ref bChange);

            if (bChange)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, DataEngineErrMsg.NaviCmdIsAdjusted);
            }

            return result;
        }

        /// <summary>
        /// Renews page IDs after a page moves from srcIndex in one display set to dstIndex in the
        /// same or another display set. A dstIndex of -1 means the last page of the destination
        /// set.
        /// </summary>
        private AuthAppResult MovePageRenewPageID(object srcDisplaySetObj, byte srcIndex, object dstDisplaySetObj, int dstIndex)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            if (!(srcDisplaySetObj is IGDisplaySet))
                result.Code = AuthAppResultCode.Error;
            if (!(dstDisplaySetObj is IGDisplaySet))
                result.Code = AuthAppResultCode.Error;

            IGDisplaySet srcDisplaySet = (IGDisplaySet)srcDisplaySetObj;
            IGDisplaySet dstDisplaySet = (IGDisplaySet)dstDisplaySetObj;

            if (-1 == dstIndex)
                dstIndex = (byte)(dstDisplaySet.Pages.Count - 1);
                
            // Within one display set only the pages from the lower of the two indices onward
            // change position, so renumbering starts there. For example, a move from index 5 to
            // index 2 renumbers from 2.
            if (srcDisplaySet.ID == dstDisplaySet.ID)
            {
                byte startIndex = 0;
                if (srcIndex > dstIndex)
                    startIndex = (byte)dstIndex;
                else
                    startIndex = srcIndex;

                result = RenewPageID(srcDisplaySet.ID, startIndex);
            }
            else
            {
                // Across two sets, the source is renumbered from the slot it left and the
                // destination from the slot it gained; a failure on the source stops before the
                // destination is touched.
                result = RenewPageID(srcDisplaySet.ID, srcIndex);
                if (!result.IsResultSuccess)
                {
                    return result;
                }
                result = RenewPageID(dstDisplaySet.ID, (byte)dstIndex);
            }

            return result;
        }

        /// <summary>
        /// Returns through pageIndex the zero-based position of the page with pageID among the
        /// set's pages. If no page matches, pageIndex ends equal to the number of pages.
        /// </summary>
        private AuthAppResult GetPageIndex(object igDisplaySetObj, long pageID, ref byte pageIndex)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            if (!(igDisplaySetObj is IGDisplaySet))
            {
                return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }
            IGDisplaySet igDisplaySet = (IGDisplaySet)igDisplaySetObj;


            pageIndex = 0;
            foreach (IGPage page in igDisplaySet.Pages)
            {
                if (page.ID == pageID)
                {
                    break;
                }

                pageIndex = (byte)(pageIndex + 1);
            }

            return result;
        }

        /// <summary>
        /// Overload for the normal add path, where the window is also resized to the full video
        /// frame.
        /// </summary>
        private AuthAppResult SetWindowParam(object windowObj, long parentID, ObjectType parentObjType)
        {
            return SetWindowParam(windowObj, parentID, parentObjType, false);
        }

        /// <summary>
        /// Sets up a new window under a PG epoch or an IG effect sequence and checks that it can be
        /// added. For other parent types only the upstream lookup is done and Success is returned.
        /// With PasteFlag set, the window keeps the rectangle it already has.
        /// </summary>
        private AuthAppResult SetWindowParam(object windowObj, long parentID, ObjectType parentObjType, bool PasteFlag)
        {
            object assetObj = null;
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            if (!(windowObj is Window))
            {
                result.Code = AuthAppResultCode.Error;
                return result;
            }
            Window window = (Window)windowObj;

            //get pg info
            object gpAssetObj = projectManager.GetUpstreamAssetObject(parentID, parentObjType, ObjectType.PG);
            if (gpAssetObj == null)
            {
                return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }

            // PG epoch path: the upstream asset must be a PGAsset, which gives the video frame
            // size.
            if (ObjectType.PGEpoch == parentObjType)
            {
                if (!(gpAssetObj is PGAsset))
                {
                    return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                }
                PGAsset pg = (PGAsset)gpAssetObj;

                // A new window, not a pasted one, gets a rectangle covering the whole frame at
                // position 0,0, passed together with the frame size.
                if (!PasteFlag)
                {
                    AWindow setRect = new AWindow();
                    setRect.Height = pg.VideoHeight;
                    setRect.Width = pg.VideoWidth;
                    setRect.HorizontalPosition = 0;
                    setRect.VerticalPosition = 0;
                    
                    window.SetWindowRect(setRect, pg.VideoWidth, pg.VideoHeight);
                }

                assetObj = projectManager.GetAsset(parentID, ObjectType.PGEpoch);
                // The epoch is fetched as a graphic asset before its window list is counted.
                FetchGraphicAsset((IAssetObject)assetObj, false);
                // A parent that already holds two windows cannot take a third, so the check comes
                // before the area check.
                if (2 == ((PGEpoch)assetObj).Windows.Count)
                {
                    return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.WindowMaxOver);
                }

                // Rejects the window if its area cannot be added next to the existing windows in
                // the video frame. It is reported as DataEngine_NoWindowAddArea, not Error.
                if (!IGPGCheck.CulcAdditionWindowArea(window, ((PGEpoch)assetObj).Windows, pg.VideoHeight, pg.VideoWidth))
                {
                    return WrapErrMsgOutPut(AuthAppResultCode.DataEngine_NoWindowAddArea);
                }
            }
            else if (ObjectType.IGEffectSequence == parentObjType)
            {
                if (!(gpAssetObj is IGAsset))
                {
                    return WrapErrMsgOutPut(
                        AuthAppResultCode.Error,
                        DataEngineErrMsg.ApplicationError);
                }
                IGAsset ig = (IGAsset)gpAssetObj;

                if (!PasteFlag)
                {
                    AWindow setRect = new AWindow();
                    setRect.Height = ig.VideoHeight;
                    setRect.Width = ig.VideoWidth;
                    setRect.HorizontalPosition = 0;
                    setRect.VerticalPosition = 0;

                    window.SetWindowRect(setRect, ig.VideoWidth, ig.VideoHeight);
                }

                assetObj = projectManager.GetAsset(
                    parentID,
                    ObjectType.IGEffectSequence);

                if (2 == ((EffectSequence)assetObj).Windows.Count)
                {
                    return WrapErrMsgOutPut(
                        AuthAppResultCode.Error,
                        DataEngineErrMsg.WindowMaxOver);
                }

                if (!IGPGCheck.CulcAdditionWindowArea(
                    window,
                    ((EffectSequence)assetObj).Windows,
                    ig.VideoHeight,
                    ig.VideoWidth))
                {
                    return WrapErrMsgOutPut(
                        AuthAppResultCode.DataEngine_NoWindowAddArea,
                        DataEngineErrMsg.NoWindowAddArea);
                }
            }

            return result;
        }



        /// <summary>
        /// Registers the font's file in the BD file list. The file name is FontFileNameID padded to
        /// five digits plus ".otf", so ID 12 gives "00012.otf".
        /// </summary>
        private AuthAppResult AddBdmvFont(object fontObject)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            if (!(fontObject is FontAsset))
            {
                return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }
            FontAsset font = (FontAsset)fontObject;

            string fileName = font.FontFileNameID.ToString("00000") + ".otf";


            result = projectManager.AddBDFile(BDROM_FILETYPE.FONT, fileName);

            return result;
        }

		/// <summary>
		/// Asks SoundBdmv for the total size of the sound data. The zero-sound and
		/// invalid-parameter failures are passed again through WrapErrMsgOutPut with their own
		/// codes; any other failure is returned as GetFileSize gave it.
		/// </summary>
		private AuthAppResult CheckSoundWaveTotalSize()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            long keyFileTotalSize = 0;
            ProjectMng prjMng = projectManager;
            result = SoundBdmv.GetFileSize(prjMng, out keyFileTotalSize);
            if (!result.IsResultSuccess)
            {
                if (AuthAppResultCode.NumOfSoundWaveZeroError == result.Code)
                {
                    return WrapErrMsgOutPut(AuthAppResultCode.NumOfSoundWaveZeroError);
                }
                if (AuthAppResultCode.InvalidParamOfSoundData == result.Code)
                {
                    return WrapErrMsgOutPut(AuthAppResultCode.InvalidParamOfSoundData);
                }
            }
			return result;
		}

		/// <summary>
		/// Counterpart of AddBdmvFont, building the same five-digit ".otf" name so the file added
		/// for a font ID is the one removed.
		/// </summary>
		private AuthAppResult RemoveBdmvFont(uint fontFileID)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			string fileName = fontFileID.ToString("00000") + ".otf";

			result = projectManager.RemoveBDFile(BDROM_FILETYPE.FONT, fileName);

			return result;
		}


        /// <summary>
        /// A null path returns Error and leaves both ref values untouched.
        /// </summary>
        private AuthAppResultCode GetFileTypeFromFilePath(
            string filePath,
            ref ObjectType objectType,
            ref CodingType codingType)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            if (null == filePath)
            {
                result.Code = AuthAppResultCode.Error;
                return result.Code;
            }

            // Both the object type and the coding type are derived from the path text alone.
            objectType = GetObjectType(filePath);

            codingType = GetCodingtType(filePath);

            return result.Code;
        }

        /// <summary>
        /// Shows the graphic parameter dialog, seeded with the project's stored defaults for
        /// objType, and applies the confirmed values to the asset and back to the project defaults.
        /// </summary>
        private AuthAppResult SetGraphicAssetParam(object assetObj, ObjectType objType)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Success);
            if (!(assetObj is AbstractAsset))
            {
                res.Code = AuthAppResultCode.Error;
                return res;
            }
            AbstractAsset asset = (AbstractAsset)assetObj;

            //get project info
            ProjectInfoAsset info = (ProjectInfoAsset)projectManager.GetProjectInfo();

            GraphicParameterInfo graphicParamInfo = new GraphicParameterInfo();
            // For any objType other than IG, PG or TextST the dialog starts from a new, default
            // GraphicParameterInfo.
            switch (objType)
            {
                case ObjectType.IG:
                    graphicParamInfo = info.IGParamInfo;
                    break;
                case ObjectType.PG:
                    graphicParamInfo = info.PGParamInfo;
                    break;
                case ObjectType.TextST:
                    graphicParamInfo = info.TextSTParamInfo;
                    break;
            }

            //dialog
            SetGraphicParameterDialog f = new SetGraphicParameterDialog(
                objType,
                graphicParamInfo);
            DialogResult dialogRes = f.ShowDialog(ACU.MainForm);
            // Cancel is reported as AuthAppResultCode.Cancel, apart from other dialog results, so
            // callers can tell a user cancel from an error. The dialog is not disposed on these
            // two return paths.
            if (DialogResult.Cancel == dialogRes)
            {
                res.Code = AuthAppResultCode.Cancel;
                return res;
            }
            else if (DialogResult.OK != dialogRes)
            {
                res.Code = AuthAppResultCode.Error;
                return res;
            }

            //set asset
            if (ObjectType.IG == asset.ObjectType ||
                ObjectType.PG == asset.ObjectType)
            {
                if (!(assetObj is GraphBaseAsset))
                {
                    f.Dispose();
                    res.Code = AuthAppResultCode.Error;
                    return res;
                }

                GraphBaseAsset igAsset = (GraphBaseAsset)assetObj;
                igAsset.VideoWidth = f.GraphicParameterInfo.HorizontalSize;
                igAsset.VideoHeight = f.GraphicParameterInfo.VerticalSize;
                igAsset.FrameRate = f.GraphicParameterInfo.FrameRate;
            }
            else if (ObjectType.TextST == asset.ObjectType)
            {
                if (!(assetObj is TextSTAsset))
                {
                    f.Dispose();
                    res.Code = AuthAppResultCode.Error;
                    return res;
                }

                TextSTAsset textSTAsset = (TextSTAsset)assetObj;
                textSTAsset.VideoWidth = f.GraphicParameterInfo.HorizontalSize;
                textSTAsset.VideoHeight = f.GraphicParameterInfo.VerticalSize;
                textSTAsset.FrameRate = f.GraphicParameterInfo.FrameRate;
                textSTAsset.CharactorCode = f.GraphicParameterInfo.CharactorCode;
            }

            // The chosen values become the new project defaults for that stream type, so the next
            // dialog for the same type opens with them. PI is kept in the defaults but not copied
            // into the asset.
            switch (objType)
            {
                case ObjectType.IG:
                    info.IGParamInfo = new GraphicParameterInfo(
                        f.GraphicParameterInfo.HorizontalSize,
                        f.GraphicParameterInfo.VerticalSize,
                        f.GraphicParameterInfo.FrameRate,
                        f.GraphicParameterInfo.PI);
                    break;
                case ObjectType.PG:
                    info.PGParamInfo = new GraphicParameterInfo(
                        f.GraphicParameterInfo.HorizontalSize,
                        f.GraphicParameterInfo.VerticalSize,
                        f.GraphicParameterInfo.FrameRate,
                        f.GraphicParameterInfo.PI);
                    break;
                case ObjectType.TextST:
                    info.TextSTParamInfo = new GraphicParameterInfo(
                        f.GraphicParameterInfo.HorizontalSize,
                        f.GraphicParameterInfo.VerticalSize,
                        f.GraphicParameterInfo.FrameRate,
                        f.GraphicParameterInfo.PI,
                        f.GraphicParameterInfo.CharactorCode);
                    break;
            }
            // Saves the changed project info; the second argument is passed as true.
            projectManager.SetProjectInfo(info, true);

            f.Dispose();

            return res;
        }

        /// <summary>
        /// Walks the child objects of the asset and, for each button, adds to objectInfos the sound
        /// referenced by its selected state and by its activated state. A sound is skipped when its
        /// ID is already in objectInfos or in soundList, whose items are read as SoundWave. Child
        /// objects other than buttons are ignored.
        /// </summary>
        private AuthAppResult AddSoundWaveInfo(
            object assetObj,
            ArrayList objectInfos,
            ArrayList soundList)
        {
            // isSearch is set false when a duplicate is found and reset to true after each sound,
            // so every reference is checked on its own.
            bool isSearch = true;

            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Success);
            if (!(assetObj is AbstractAsset))
            {
                res.Code = AuthAppResultCode.Error;
                return res;
            }
            AbstractAsset asset = (AbstractAsset)assetObj;

            ArrayList subInfoList = new ArrayList();
            if (!projectManager.GetChildObjectInfo(asset.ObjectType, assetObj, true, ref subInfoList))
            {
                res.Code = AuthAppResultCode.Error;
                return res;
            }

            foreach (object obj in subInfoList)
            {
                ObjectInfo info = (ObjectInfo)obj;
                if (ObjectType.IGButton == info.ObjectType)
                {
                    Button button = (Button)projectManager.GetAsset(info.ObjectID, info.ObjectType);

                    SelectedStateInfoStruct selectedState = button.GetSelectedStateInfo();
                    // If the selected and activated states refer to the same sound, the second
                    // check finds it already in objectInfos, so it is added once.
                    if (null != selectedState.SoundRef)
                    {
                        SoundAsset sound = selectedState.SoundRef;

                        ObjectInfo chkInfo = new ObjectInfo(sound.ObjectType,
                                                    sound.ID);

                        foreach (ObjectInfo writingInfo in objectInfos)
                        {
                            if (chkInfo.ObjectID == writingInfo.ObjectID)
                            {
                                isSearch = false;
                                break;
                            }
                        }
                        foreach (SoundWave writingInfo in soundList)
                        {
                            if (chkInfo.ObjectID == writingInfo.ID)
                            {
                                isSearch = false;
                                break;
                            }
                        }

                        if (isSearch)
                        {
                            objectInfos.Add(chkInfo);
                        }

                        isSearch = true;
                    }

                    ActivatedStateInfoStruct activatedState = button.GetActivatedStateInfo();
                    if (null != activatedState.SoundRef)
                    {
                        SoundAsset sound = activatedState.SoundRef;

                        ObjectInfo chkInfo = new ObjectInfo(sound.ObjectType,
                                                                sound.ID);

                        foreach (ObjectInfo writingInfo in objectInfos)
                        {
                            if (chkInfo.ObjectID == writingInfo.ObjectID)
                            {
                                isSearch = false;
                                break;
                            }
                        }
                        foreach (SoundWave writingInfo in soundList)
                        {
                            if (chkInfo.ObjectID == writingInfo.ID)
                            {
                                isSearch = false;
                                break;
                            }
                        }

                        if (isSearch)
                        {
                            objectInfos.Add(chkInfo);
                        }

                        isSearch = true;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Appends an ObjectInfo for every font in fontList. Unlike AddSoundWaveInfo it does not
        /// check for entries already present, so a font listed twice is added twice.
        /// </summary>
        private AuthAppResult AddFontInfo(
            object assetObj,
            ArrayList objectInfos,
            ArrayList fontList)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Success);

            foreach (FontAsset font in fontList)
            {
                ObjectInfo chkInfo = new ObjectInfo(font.ObjectType, font.ID);

                objectInfos.Add(chkInfo);
            }

            return res;
        }

        /// <summary>
        /// Clears the palette reference of every page in the display set that uses paletteID and
        /// saves each changed page. It returns false if the object is not a display set or a save
        /// fails. A failure stops the loop with the earlier pages already saved.
        /// </summary>
        private bool ClearAllPageRefPalette(object assetObj, long paletteID)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Success);

            if (!(assetObj is IGDisplaySet))
            {
                return false;
            }
            IGDisplaySet dc = (IGDisplaySet)assetObj;

            foreach (IGPage page in dc.Pages)
            {
                if (null != page.PaletteRef &&
                    paletteID == page.PaletteRef.ID)
                {
                    page.PaletteRef = null;
                    res = WrapSetAsset(page);
                    if (!res.IsResultSuccess)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Removes references to buttonID: the overlap group's default valid button, the page's
        /// default activated button and the page's selected button. The owning page is found
        /// upstream from the group.
        /// </summary>
        private void ClearPageBogRefButton(object bogObj, long buttonID)
        {
            if (!(bogObj is ButtonOverlapGroup))
            {
                return;
            }
            ButtonOverlapGroup bog = (ButtonOverlapGroup)bogObj;
            if (null != bog.DefaultValidButtonRef)
            {
                Button button = bog.DefaultValidButtonRef;
                if (button.ID == buttonID)
                {
                    bog.DefaultValidButtonRef = null;
                }
            }

            object igPageObj = projectManager.GetUpstreamAssetObject(bog.ID, ObjectType.IGButtonOverlapGroup, ObjectType.IGPage);
            IGPage igPage = (IGPage)igPageObj;
            if (null != igPage.ActivatedButtonRef &&
                igPage.ActivatedButtonRef.ID == buttonID)
            {
                // An activated button that matches is not just nulled; the page is switched to the
                // NoButton state with no button.
                igPage.SetDefaultActivatedButton(DefaultActivatedButtonState.NoButton, null);
            }

            if (null != igPage.SelectedButtonRef &&
                igPage.SelectedButtonRef.ID == buttonID)
            {
                igPage.SelectedButtonRef = null;
            }

            // The page is saved whether or not any of its references changed.
            WrapSetAsset(igPage);
            return;
        }

        /// <summary>
        /// Decides whether objectInfo may be moved from one parent to another. Streams may go only
        /// under a graphic collection, epochs only under a PG, display set collections only under
        /// an IG, and display sets only under a display set collection. Windows, pages, palettes
        /// and font info may only be reordered under the same parent, compared by ID. Fonts need a
        /// FONTINFO parent, dialog styles a TextST and text entries a dialog style. Every other
        /// type, including any not listed, cannot be moved.
        /// </summary>
        public bool IsGraphicsMoveValid(IAssetObject srcParentObjectInfo, IAssetObject dstParentObjectInfo,
            IAssetObject objectInfo)
        {
            bool bMoveOk = true;

            // Each case only clears bMoveOk, so a type is movable only when its rule holds.
            switch (objectInfo.ObjectType)
            {
                case ObjectType.PG:
                case ObjectType.IG:
                case ObjectType.TextST:
                    if (ObjectType.GRAPHIC_COLLECTION != dstParentObjectInfo.ObjectType)
                    {
                        bMoveOk = false;
                    }
                    break;

                case ObjectType.PGEpoch:
                    if (ObjectType.PG != dstParentObjectInfo.ObjectType)
                    {
                        bMoveOk = false;
                    }
                    break;

                // Matching parent IDs mean the window stays under the same parent and only its
                // order changes.
                case ObjectType.IGPGWindow:
                    if (srcParentObjectInfo.ID != dstParentObjectInfo.ID)
                    {
                        bMoveOk = false;
                    }
                    break;

                case ObjectType.DISPLAY_SET_COLLECTION:
                    if (dstParentObjectInfo.ObjectType != ObjectType.IG)
                    {
                        bMoveOk = false;
                    }
                    break;

                case ObjectType.IGDisplaySet:
                    if (dstParentObjectInfo.ObjectType != ObjectType.DISPLAY_SET_COLLECTION)
                    {
                        bMoveOk = false;
                    }
                    break;

                case ObjectType.IGPage:
                    if (srcParentObjectInfo.ID != dstParentObjectInfo.ID)
                    {
                        bMoveOk = false;
                    }
                    break;

                case ObjectType.PG_PALETTE_DEFINITION:
                    bMoveOk = false;
                    break;

                case ObjectType.IGEffectSequence:
                    bMoveOk = false;
                    break;

                case ObjectType.IGPGPalette:
                    if (srcParentObjectInfo.ID != dstParentObjectInfo.ID)
                    {
                        bMoveOk = false;
                    }
                    break;

                case ObjectType.IGButtonOverlapGroup:
                case ObjectType.IGButton:
                    bMoveOk = false;
                    break;

                case ObjectType.IG_ATOM:
                    bMoveOk = false;
                    break;

                case ObjectType.FONT_COLLECTION:
                case ObjectType.FORMAT_RENDITION:
                case ObjectType.ICON:
                    bMoveOk = false;
                    break;

                case ObjectType.SEQUENCE:
                    bMoveOk = false;
                    break;

                case ObjectType.FONTINFO:
                    if (srcParentObjectInfo.ID != dstParentObjectInfo.ID)
                    {
                        bMoveOk = false;
                    }
                    break;

                case ObjectType.Font:
                    if (ObjectType.FONTINFO != dstParentObjectInfo.ObjectType)
                    {
                        bMoveOk = false;
                    }
                    break;

                case ObjectType.TextSTDialogStyle:
                    if (ObjectType.TextST != dstParentObjectInfo.ObjectType)
                    {
                        bMoveOk = false;
                    }
                    break;

                case ObjectType.STTEXT:
                    if (ObjectType.TextSTDialogStyle != dstParentObjectInfo.ObjectType)
                    {
                        bMoveOk = false;
                    }
                    break;

                case ObjectType.STYLE:
                    bMoveOk = false;
                    break;

                case ObjectType.SOUND_COLLECTION:
                    bMoveOk = false;
                    break;
                    
                default:
                    bMoveOk = false;
                    break;

            }

            return bMoveOk;
        }

    }
}
