/*
 * Pastes copied assets into the project and then repairs the references that tie a pasted asset to
 * its neighbours. PasteAsset adds the pasted object and, for a top-level paste, links it into its
 * parent. Folders go straight to SetFolder, and jars and fonts first receive fresh numbers.
 * SetGraphAssetRef then sets default links, either pointing the pasted asset at the first window,
 * palette or region style of an ancestor, or, when the pasted item is the first of its kind,
 * writing it into siblings whose reference is null. SetBDIDPasteObject numbers pages and buttons
 * before saving, and SetWindowByCompositionObj gives a pasted composition object a window,
 * creating one when its effect sequence or epoch has none. The RemoveAsset overloads fill in
 * defaults and forward to the five-argument overload.
 */
using System;
using System.Collections;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Library.BdAnalyze;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.UI.Log;

namespace QuareTor.Engine.Data
{
    public partial class DataEditorEngine : IEngineControlIF 
    {
        /// <summary>
        /// Dispatches on the pasted object's type and returns Success untouched for any type
        /// without a case. parentObjType is the type of the asset whose ID is
        /// pasteAsset.ParentObjectID, and it decides how the ancestor holding the shared references
        /// is found. The ancestor is read either directly with GetAsset or through
        /// GetUpstreamAssetObject, which is asked for a given ancestor type.
        /// </summary>
        private AuthAppResult SetGraphAssetRef(object assetObject, ObjectType parentObjType)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            IAssetObject pasteAsset = assetObject as IAssetObject;

            switch (pasteAsset.ObjectType)
            {
                case ObjectType.TextSTRegionSubtitle:
                    {
                        // Walks up from the region's parent to the owning TextST asset, because
                        // the region styles a region may point at live in that asset's
                        // DialogStyle.
                        object textObj = projectManager.GetUpstreamAssetObject(pasteAsset.ParentObjectID,
                                                                           parentObjType, ObjectType.TextST);
                        if (!(textObj is TextSTAsset))
                        {
                            result.Code = AuthAppResultCode.Error;
                            return result;
                        }
                        TextSTAsset textAsset = (TextSTAsset)textObj;
                        // With no region styles there is nothing to point at, so the region keeps
                        // whatever RegionStyleRef it arrived with. Otherwise the first style
                        // replaces any existing reference, and the region is not saved here.
                        if (textAsset.DialogStyle.RegionStyles.Count == 0) break;
                        
                        TextSTDialogRegion region = (TextSTDialogRegion)assetObject;
                        region.RegionStyleRef = (TextSTRegionStyle)textAsset.DialogStyle.RegionStyles[0];
                        break;
                    }
                case ObjectType.TextSTRegionStyle:
                    {
                        object textObj = projectManager.GetUpstreamAssetObject(pasteAsset.ParentObjectID,
                                                                           parentObjType, ObjectType.TextST);
                        if (!(textObj is TextSTAsset))
                        {
                            return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                        }
                        TextSTAsset textAsset = (TextSTAsset)textObj;
                        // Back-filling only happens while the TextST has no region styles at the
                        // time of the call. If styles already exist, regions are assumed to
                        // reference one of them and are left alone.
                        if (textAsset.DialogStyle.RegionStyles.Count != 0) break;
                        
                        foreach (TextSTDialogPresentation presentation in textAsset.DialogPresentations)
                        {
                            foreach (TextSTDialogRegion region in presentation.DialogRegions)
                            {
                                // Only regions without a style are changed and saved. For example,
                                // 2 presentations holding 3 regions, one of them with a null
                                // style, lead to one SetAsset call.
                                if (region.RegionStyleRef == null)
                                {
                                    region.RegionStyleRef = (TextSTRegionStyle)assetObject;
                                    result = projectManager.SetAsset(region);
                                    if (!result.IsResultSuccess)
                                    {
                                        // Stops at the first failed save; regions updated before
                                        // it keep the new reference.
                                        return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                                    }
                                }
                            }
                        }
                        break;
                    }
                case ObjectType.IGPGCompositionObject:
                    {
                        object windowObj;
                        // The parent type selects where windows live: a composition under an
                        // effect takes them from the ancestor effect sequence, and one under a PG
                        // display set takes them from the ancestor epoch. Any other parent is an
                        // error.
                        if (ObjectType.IGEffect == parentObjType)
                        {
                            windowObj = projectManager.GetUpstreamAssetObject(pasteAsset.ParentObjectID,
                                                                 parentObjType, ObjectType.IGEffectSequence);
                            if (!(windowObj is EffectSequence))
                            {
                                return WrapErrMsgOutPut(AuthAppResultCode.Error,
                                                        DataEngineErrMsg.ApplicationError);
                            }
                            EffectSequence effectSequence = (EffectSequence)windowObj;
                            if (effectSequence.Windows.Count == 0) break;

                            CompositionObject composition = (CompositionObject)assetObject;
                            // A composition that already has a window keeps it, and its position
                            // is left untouched too.
                            if (composition.WindowRef != null)
                            {
                                break;
                            }
                            composition.WindowRef = (Window)effectSequence.Windows[0];
                            // The composition is placed at the first window's horizontal and
                            // vertical position, so it starts at that window's origin.
                            AWindow windowRect = ((Window)effectSequence.Windows[0]).GetWindowRect();
                            CompositionPosition compositionPosition = new CompositionPosition();
                            compositionPosition.HorizontalPosition = windowRect.HorizontalPosition;
                            compositionPosition.VerticalPosition = windowRect.VerticalPosition;
                            composition.CompositionPosition = compositionPosition;
                        }
                        else if (ObjectType.PGDisplaySet == parentObjType)                        
                        {
                            windowObj = projectManager.GetUpstreamAssetObject(pasteAsset.ParentObjectID,parentObjType, ObjectType.PGEpoch);
                            if (!(windowObj is PGEpoch))
                            {
                                return WrapErrMsgOutPut(AuthAppResultCode.Error,DataEngineErrMsg.ApplicationError);
                            }
                            PGEpoch pgEpoch = (PGEpoch)windowObj;
                            FetchGraphicAsset(pgEpoch, false);
                            if (pgEpoch.Windows.Count == 0) break;
                            
                            CompositionObject composition = (CompositionObject)assetObject;
                            // Unlike the effect branch, this overwrites any WindowRef the pasted
                            // composition already carried.
                            composition.WindowRef = (Window)pgEpoch.Windows[0];
                            AWindow windowRect = ((Window)pgEpoch.Windows[0]).GetWindowRect();
                            CompositionPosition compositionPosition = new CompositionPosition();
                            compositionPosition.HorizontalPosition = windowRect.HorizontalPosition;
                            compositionPosition.VerticalPosition = windowRect.VerticalPosition;
                            composition.CompositionPosition = compositionPosition;
                        }
                        else
                        {
                            return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                        }
                        break;
                    }
                case ObjectType.IGPGWindow:
                    {
                        // Here the parent is the window container itself, so GetAsset reads it
                        // directly rather than searching upstream.
                        if (ObjectType.PGEpoch == parentObjType)
                        {
                            object graphObj = projectManager.GetAsset(pasteAsset.ParentObjectID, parentObjType);
                            if (!(graphObj is PGEpoch))
                            {
                                return WrapErrMsgOutPut(AuthAppResultCode.Error,
                                                        DataEngineErrMsg.ApplicationError);
                            }
                            PGEpoch pgEpoch = (PGEpoch)graphObj;
                            FetchGraphicAsset(pgEpoch, true);
                            // Back-filling runs only while the epoch had no windows at the time of
                            // the call. Compositions in every display set that lack a window then
                            // get the pasted one and are saved one by one.
                            if (pgEpoch.Windows.Count != 0) break;

                            // The epoch is cast to IGPGEpoch to reach its DisplaySets collection.
                            foreach (PGDisplaySet pgDisplaySet in ((IGPGEpoch)pgEpoch).DisplaySets)
                            {
                                foreach (CompositionObject composition in pgDisplaySet.CompositionObject)
                                {
                                    if (composition.WindowRef == null)
                                    {
                                        composition.WindowRef = (Window)assetObject;
                                        result = projectManager.SetAsset(composition);
                                        if (!result.IsResultSuccess)
                                        {
                                            return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                                        }
                                    }
                                }
                            }
                        }
                        else if (ObjectType.IGEffectSequence == parentObjType)
                        {
                            object graphObj = projectManager.GetAsset(pasteAsset.ParentObjectID, parentObjType);
                            if (!(graphObj is EffectSequence))
                            {
                                return WrapErrMsgOutPut(AuthAppResultCode.Error,
                                                        DataEngineErrMsg.ApplicationError);
                            }
                            EffectSequence effectSequence = (EffectSequence)graphObj;
                            // Same rule as the epoch branch: only when the sequence had no windows
                            // do compositions in all of its effects with a null WindowRef receive
                            // the pasted window.
                            if (effectSequence.Windows.Count != 0) break;

                            foreach (Effect effect in effectSequence.Effects)
                            {
                                foreach (CompositionObject composition in effect.CompositionObjects)
                                {
                                    if (composition.WindowRef == null)
                                    {
                                        composition.WindowRef = (Window)assetObject;
                                        result = projectManager.SetAsset(composition);
                                        if (!result.IsResultSuccess)
                                        {
                                            return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            return WrapErrMsgOutPut(AuthAppResultCode.Error,DataEngineErrMsg.ApplicationError);
                        }
                        break;
                    }
                case ObjectType.IGPage:
                    {
                        // A pasted page must sit under a display set. It receives that set's first
                        // palette only when the set has palettes and the page has no palette of
                        // its own.
                        object igEpoch = projectManager.GetAsset(pasteAsset.ParentObjectID, parentObjType);
                        if (!(igEpoch is IGDisplaySet))
                        {
                            return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                        }
                        IGDisplaySet displaySet = (IGDisplaySet)igEpoch;
                        if (displaySet.Palettes.Count == 0) break;
                        
                        if (!(assetObject is IGPage))
                        {
                            return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                        }
                        IGPage page = (IGPage)assetObject;
                        if (page.PaletteRef != null) break;

                        page.PaletteRef = (IGPGPalette)displaySet.Palettes[0];
                        break;
                    }
                case ObjectType.IGEffect:
                    {
                        // An effect inherits the palette of the page above it. If that page has no
                        // palette, the effect's PaletteRef stays as pasted.
                        object pageObj = projectManager.GetUpstreamAssetObject(pasteAsset.ParentObjectID, parentObjType, ObjectType.IGPage);
                        if (!(pageObj is IGPage))
                        {
                            return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                        }
                        IGPage igPage = (IGPage)pageObj;

                        Effect effect = (Effect)assetObject;
                        if (igPage.PaletteRef == null) break;
                        effect.PaletteRef = igPage.PaletteRef;
                        break;
                    }
                case ObjectType.IGPGPalette:
                    {
                        // A palette pasted under anything other than a display set needs no
                        // back-fill and succeeds without changes.
                        if (ObjectType.IGDisplaySet != parentObjType) break;
                        
                        object igEpoch = projectManager.GetAsset(pasteAsset.ParentObjectID, parentObjType);
                        if (!(igEpoch is IGDisplaySet))
                        {
                            return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                        }
                        IGDisplaySet displaySet = (IGDisplaySet)igEpoch;
                        if (displaySet.Palettes.Count != 0) break;

                        // For each page, a null palette becomes the pasted palette. Effects in the
                        // page's in- and out-effect lists with a null palette then take
                        // page.PaletteRef, which may be the page's earlier palette rather than the
                        // pasted one. For example, a page already holding P1 whose in-effect has a
                        // null palette ends with that effect pointing at P1.
                        foreach (IGPage page in displaySet.Pages)
                        {
                            if (page.PaletteRef == null)
                            {
                                page.PaletteRef = (IGPGPalette)assetObject;
                                result = projectManager.SetAsset(page);
                                if (!result.IsResultSuccess)
                                {
                                    return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                                }
                            }
                            foreach (Effect effect in page.InEffect.Effects)
                            {
                                if (effect.PaletteRef == null)
                                {
                                    effect.PaletteRef = page.PaletteRef;
                                    result = projectManager.SetAsset(effect);
                                    if (!result.IsResultSuccess)
                                    {
                                        return WrapErrMsgOutPut(AuthAppResultCode.Error,
                                                                DataEngineErrMsg.ApplicationError);
                                    }
                                }
                            }
                            foreach (Effect effect in page.OutEffect.Effects)
                            {
                                if (effect.PaletteRef == null)
                                {
                                    effect.PaletteRef = page.PaletteRef;
                                    result = projectManager.SetAsset(effect);
                                    if (!result.IsResultSuccess)
                                    {
                                        return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                                    }
                                }
                            }
                        }
                        break;
                    }
                case ObjectType.IGButton:
                    {
                        // Positions the button before any group or page links are set; a failure
                        // is returned with its own result.
                        result = SetButtonPosition(assetObject, parentObjType);
                        if (!result.IsResultSuccess) return result;

                        object pagebj = projectManager.GetUpstreamAssetObject(pasteAsset.ParentObjectID, parentObjType, ObjectType.IGPage);
                        if (!(pagebj is IGPage))
                        {
                            return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                        }
                        IGPage page = (IGPage)pagebj;
                        // Totals the buttons over all overlap groups, so a zero means the page had
                        // no buttons at the time of the call.
                        int buttonCount = 0;
                        foreach(ButtonOverlapGroup group in page.ButtonOverlapGroup)
                        {
                            buttonCount += group.Buttons.Count;
                        }
                        
                        foreach (ButtonOverlapGroup buttonGruop in page.ButtonOverlapGroup)
                        {
                            // The pasted button becomes the default valid button only of its own
                            // group, and only when that group is empty.
                            if ((0 == buttonGruop.Buttons.Count) && (buttonGruop.ID == ((Button)assetObject).ParentObjectID))
                            {
                                buttonGruop.DefaultValidButtonRef = ((Button)assetObject);
                                result = projectManager.SetAsset(buttonGruop);
                                if (!result.IsResultSuccess)
                                {
                                    return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                                }
                            }
                            // While the page has no buttons and no selected button, each pass
                            // copies the group's default valid button into SelectedButtonRef. The
                            // first group in order with a non-null default therefore wins. For
                            // example, with G1 (null default) and G2 (just given the pasted
                            // button), the G1 pass stores null and the G2 pass stores the pasted
                            // button.
                            if((buttonCount == 0) && (null == page.SelectedButtonRef))
                            {
                                page.SelectedButtonRef = buttonGruop.DefaultValidButtonRef;
                                result = projectManager.SetAsset(page);
                            }
                        }
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// Supplies a new empty parent list, so parents fetched during this call are not shared
        /// with any other paste.
        /// </summary>
        public AuthAppResult PasteAsset(object pasteObject, ObjectType parentObjType, bool topFlag, ref long objID)
        {
            ArrayList paramList = new ArrayList();
            return PasteAsset(pasteObject, parentObjType, topFlag, ref objID,ref paramList);
        }

        /// <summary>
        /// parentObjectList is a cache that a caller can pass through several pastes. A parent
        /// found or fetched once is matched by ID on later calls instead of being read again. objID
        /// is not assigned in this method.
        /// </summary>
        public AuthAppResult PasteAsset(object pasteObject, ObjectType parentObjType,
                                        bool topFlag, ref long objID,ref ArrayList parentObjectList)
        {
            long addID = 0;
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            IAssetObject pasteAsset = pasteObject as IAssetObject;
            // Folders are stored through SetFolder and skip adding, the font and sound checks, and
            // parent linking.
            if (ObjectType.Folder == pasteAsset.ObjectType)
            {
                return projectManager.SetFolder(pasteObject);
            }
            if (ObjectType.Jar == pasteAsset.ObjectType)
            {
                // A jar paste is refused and logged when the current jar count equals 99999.
                // Otherwise the jar gets a new BDID before it is added.
                if (99999 == projectManager.GetNumberOfJars())
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                   DataEngineErrMsg.JarIsMaximumNumber, new object[]{});
                    return new AuthAppResult(AuthAppResultCode.Error);
                }
                ((Jar)pasteObject).BDID = projectManager.GetNewId(NumberingType.JarBDID);
            }
            // A pasted font gets its own FontFileNameID before being added, narrowed to uint from
            // the numbering value.
            if (ObjectType.Font == pasteAsset.ObjectType)
            {
                ((FontAsset)pasteObject).FontFileNameID = (uint)projectManager.GetNewId(NumberingType.FontFileNameID);
            }

            // Video, still image and TextST assets must derive from AbstractAsset. Those with a
            // FilePath are added through projectManager.AddAsset with both flags true; those
            // without one, like every other type, go through WrapAddAsset.
            if ((ObjectType.Video == pasteAsset.ObjectType) || 
                (ObjectType.StillImage == pasteAsset.ObjectType)||
                (ObjectType.TextST == pasteAsset.ObjectType))
            {
                if (!(pasteObject is AbstractAsset))
                {
                    result.Code = AuthAppResultCode.Error;
                    return result;
                }
                AbstractAsset asset = (AbstractAsset)pasteObject;
                if (null == asset.FilePath)
                {
                    result = WrapAddAsset(pasteObject, ref addID);
                }
                else
                {
                    result = projectManager.AddAsset(pasteObject, true, true, ref addID);
                }
            }
            else
            {
                result = WrapAddAsset(pasteObject, ref addID);
            }
            if (!result.IsResultSuccess) return result;

            // These checks run after the asset has been added, so a failure here returns with the
            // asset already in the project. Virtual fonts and sounds skip them.
            if (ObjectType.Font == pasteAsset.ObjectType)
            {
                if (!pasteAsset.IsVirtual)
                {
                    result = AddBdmvFont(pasteObject);
                }
            }
            else if (ObjectType.Sound == pasteAsset.ObjectType) 
            {
                if(!pasteAsset.IsVirtual)
                {
                    result = CheckSoundWaveTotalSize();
                }
            }
            if (!result.IsResultSuccess) return result;

            // Parent linking happens only for a top-level paste whose parent is not a folder.
            // Other pastes leave linking to the caller.
            if (ObjectType.Folder != parentObjType)
            {
                if (topFlag) 
                {
                    object parentObj = null;
                   
                    // The cache is searched by ID alone; the cached object's type is not compared
                    // with parentObjType.
                    foreach (object obj in parentObjectList)
                    {
                        IAssetObject asset = (IAssetObject)obj;
                        if (pasteAsset.ParentObjectID == asset.ID)
                        {
                            parentObj = obj;
                            break;
                        }
                    }

                    if (null == parentObj)
                    {
                        // On a cache miss the parent is fetched, passed to FetchGraphicAsset with
                        // true, and appended so later pastes under the same parent reuse it.
                        parentObj = projectManager.GetAsset(pasteAsset.ParentObjectID, parentObjType);
                        FetchGraphicAsset((IAssetObject)parentObj, true);

                        parentObjectList.Add(parentObj);
                    }
                    // Button parents are not given the pasted object as a child element here.
                    if ( ObjectType.IGButton != parentObjType)
                    {
                        if (!AddChildElement(parentObj, pasteAsset.ObjectType, pasteObject))
                        {
                            result.Code = AuthAppResultCode.Error;
                            return result;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Numbers the pasted object and then saves it with WrapSetAsset, but only when numbering
        /// succeeded. Virtual pages get page IDs from AddPageSetPageID using pasteCount. Buttons
        /// get a ButtonID from GetButtonId for their parent. Other types are saved unchanged.
        /// </summary>
        public AuthAppResult SetBDIDPasteObject(object pasteObject, int pasteCount)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            IAssetObject pasteAsset = pasteObject as IAssetObject;
            switch (pasteAsset.ObjectType)
            {
                case ObjectType.IGPage:
                    {
                        if (pasteAsset.IsVirtual)
                        {
                            result = AddPageSetPageID(pasteObject, pasteCount);
                        }
                        break;
                    }
                case ObjectType.IGButton:
                    {
                        if(!(pasteObject is Button))
                        {
                            result.Code = AuthAppResultCode.Error;
                            return result;
                        }
                        Button button = (Button)pasteObject;
                        ushort buttonID = 0;
                        result = projectManager.GetButtonId(button.ParentObjectID, ref buttonID);
                        // ButtonID is written before the result is checked. If the lookup failed,
                        // the final save is skipped.
                        button.ButtonID = buttonID;
                        break;
                    }
            }

            if(result.IsResultSuccess) result = WrapSetAsset(pasteObject);
            return result;
        }

        /// <summary>
        /// Saves the object as it stands through WrapSetAsset, with no numbering or reference
        /// repair.
        /// </summary>
        public AuthAppResult UpdateAsset(object pasteObject)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            return WrapSetAsset(pasteObject);
        }

        /// <summary>
        /// Reads the composition's parent (an effect or a PG display set) and hands its
        /// ParentObjectID, the effect sequence or epoch, to the matching helper. windowObj receives
        /// a window only when one is created; otherwise it keeps the caller's value.
        /// </summary>
        public AuthAppResult SetWindowByCompositionObj(object pasteObject, ObjectType parentObjType, 
                                                       ref object windowObj)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            IAssetObject pasteAsset = pasteObject as IAssetObject;
            object effectObj = (IAssetObject)(object)projectManager.GetAsset(pasteAsset.ParentObjectID,parentObjType);
            IAssetObject parentObj = (IAssetObject)effectObj;


            if (ObjectType.IGEffect == parentObjType)
            {
                result = SetWindowByIGCompositionObj(effectObj, parentObj.ParentObjectID, pasteObject,ref windowObj);
            }
            else if (ObjectType.PGDisplaySet == parentObjType)
            {
                result = SetWindowByPGCompositionObj(effectObj, parentObj.ParentObjectID, pasteObject,ref windowObj);
            }
            else
            {
                return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }

            return result;
        }

        /// <summary>
        /// If the effect sequence has no window, a new queue-coded window is created, given
        /// parameters for the sequence, parented to it, added, appended to Windows, and the
        /// sequence is saved. Otherwise the first existing window is used. In both cases the
        /// composition takes that window's position and is saved last. effectObj is not read here.
        /// </summary>
        private AuthAppResult SetWindowByIGCompositionObj(object effectObj, long effectSeqtObjectID,
                                                                           object pasteObject, 
                                                                           ref object addWindowObj)
        {
            AWindow windowRect = new AWindow();
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            object graphObj = projectManager.GetAsset(effectSeqtObjectID, ObjectType.IGEffectSequence);
            if (!(graphObj is EffectSequence))
            {
                return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }
            EffectSequence effectSequence = (EffectSequence)graphObj;
            if (!(pasteObject is CompositionObject))
            {
                return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }
            CompositionObject composition = (CompositionObject)pasteObject;

            if (effectSequence.Windows.Count == 0)
            {
                object assetObj = null;
                // The window must exist and carry its parameters before GetWindowRect supplies the
                // position the composition copies.
                result = projectManager.NewAsset(ObjectType.IGPGWindow, CodingType.Queue, true, null, ref assetObj);
                if (!result.IsResultSuccess)
                {
                    return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                }
                result = SetWindowParam(assetObj,effectSequence.ID, effectSequence.ObjectType);
                if (!result.IsResultSuccess)
                {
                    return result;
                }            
                
                Window comWindow = (Window)assetObj;
                windowRect = comWindow.GetWindowRect();
                IAssetObject assetObject = (IAssetObject)comWindow;
                // Parenting the window to the sequence before WrapAddAsset attaches it under that
                // sequence when it is added.
                assetObject.ParentObjectID = effectSequence.ID;
                long objectID = 0;
                result = WrapAddAsset(assetObj, ref objectID);
                if (!result.IsResultSuccess)
                {
                    return result;
                }
                if (!(assetObj is Window))
                {
                    return result;
                }
                // The window is appended to the sequence's list and the sequence is saved, so
                // later pastes find a non-empty Windows list and reuse this window instead of
                // creating another.
                effectSequence.Windows.Add(assetObj);
                result = WrapSetAsset(effectSequence);
                composition.WindowRef = (Window)assetObj;
                addWindowObj = assetObj;
            }
            else
            {
                // Enumeration with an immediate break takes only the first window, matching the
                // index-0 choice in SetGraphAssetRef.
                foreach (Window window in effectSequence.Windows)
                {
                    windowRect = window.GetWindowRect();
                    composition.WindowRef = (Window)window;
                    break;
                }
            }
            CompositionPosition compositionPosition = new CompositionPosition();
            compositionPosition.HorizontalPosition = windowRect.HorizontalPosition;
            compositionPosition.VerticalPosition = windowRect.VerticalPosition;
            // The CompositionPosition setter can throw. Its message is returned as the error, and
            // the composition is then not saved.
            try
            {
                composition.CompositionPosition = compositionPosition;
            }
            catch(Exception e)
            {
                return WrapErrMsgOutPut(AuthAppResultCode.Error, e.Message);
            }
            
            result = WrapSetAsset(composition);
            return result;
        }

        /// <summary>
        /// Follows the same steps as the effect-sequence helper with an epoch as the container. The
        /// epoch is passed to FetchGraphicAsset with false before its Windows list is read, the new
        /// window's type is checked before GetWindowRect is called, and a failed add is wrapped as
        /// an application error. pgDispObj is not read here.
        /// </summary>
        private AuthAppResult SetWindowByPGCompositionObj(object pgDispObj, long pgEpochObjectID,
                                                                         object pasteObject,
                                                                         ref object addWindowObj)
        {
            AWindow windowRect = new AWindow();
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            object graphObj = projectManager.GetAsset(pgEpochObjectID, ObjectType.PGEpoch);
            if(!(graphObj is PGEpoch))
            {
                return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }
            PGEpoch pgEpoch = (PGEpoch)graphObj;
            FetchGraphicAsset(pgEpoch, false);
            if (!(pasteObject is CompositionObject))
            {
                return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }
            CompositionObject composition = (CompositionObject)pasteObject;

            if (pgEpoch.Windows.Count == 0)
            {
                object assetObj = null;
                result = projectManager.NewAsset(ObjectType.IGPGWindow, CodingType.Queue, true, null, ref assetObj);
                if (!result.IsResultSuccess)
                {
                    return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                }
                result = SetWindowParam(assetObj, pgEpoch.ID, pgEpoch.ObjectType);
                if (!result.IsResultSuccess)
                {
                    return result;
                }
                
                IAssetObject assetObject = (IAssetObject)assetObj;
                assetObject.ParentObjectID = pgEpoch.ID;
                if (!(assetObj is Window))
                {
                    return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                }

                Window comWindow = (Window)assetObj;
                windowRect = comWindow.GetWindowRect();
                
                long objectID = 0;
                result = WrapAddAsset(assetObj, ref objectID);
                if (!result.IsResultSuccess)
                {
                    return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                }
                pgEpoch.Windows.Add(assetObj);
                // Saving the epoch after the append makes the new window visible to later
                // compositions pasted under the same epoch.
                result = WrapSetAsset(pgEpoch);
                composition.WindowRef = (Window)assetObj;
                addWindowObj = assetObj;
            }
            else
            {
                foreach (Window window in pgEpoch.Windows)
                {
                    windowRect = window.GetWindowRect();
                    composition.WindowRef = (Window)window;
                    break;
                }
            }
            CompositionPosition compositionPosition = new CompositionPosition();
            compositionPosition.HorizontalPosition = windowRect.HorizontalPosition;
            compositionPosition.VerticalPosition = windowRect.VerticalPosition;
            try
            {
                composition.CompositionPosition = compositionPosition;
            }
            catch (Exception e)
            {
                return WrapErrMsgOutPut(AuthAppResultCode.Error, e.Message);
            }

            result = WrapSetAsset(composition);
            return result;
        }


        /// <summary>
        /// Removes with reference checking on and discards the index reported by the full overload.
        /// </summary>
        public AuthAppResult RemoveAsset(object parentObject, long assetID, ObjectType objectType)
        {
            int removeIndex = -1;
            return RemoveAsset(parentObject, assetID, objectType, true, ref removeIndex);
        }

        /// <summary>
        /// Reference checking stays on, and the caller receives the index reported through
        /// removeIndex.
        /// </summary>
        public AuthAppResult RemoveAsset(object parentObject, long assetID, 
                                         ObjectType objectType, ref int removeIndex)
        {
            return RemoveAsset(parentObject, assetID, objectType, true, ref removeIndex);
        }

        /// <summary>
        /// Lets the caller choose reference checking; removeIndex starts at -1 and is discarded.
        /// </summary>
        public AuthAppResult RemoveAsset(object parentObject, long assetID, 
                                         ObjectType objectType, bool refCheckFlag)
        {
            int removeIndex = -1;
            return RemoveAsset(parentObject, assetID, objectType, refCheckFlag, ref removeIndex);
        }
    }
}
