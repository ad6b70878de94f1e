/*
 * Moves an asset from its current parent to a destination parent at a chosen position, or reorders
 * it under the same parent. MoveAsset is the public entry point. It checks the index, looks up the
 * moved asset and its old parent through projectManager, runs name and video-size checks, then
 * picks a private Move* helper by the moved asset's ObjectType. Each helper takes the child out of
 * the old parent's collection and adds or inserts it into the destination's, returning only a
 * bool. MoveAsset then saves the old parent, the moved asset and the new parent through
 * WrapSetAsset, sets the virtual flag, removes unreferenced ODS objects and refreshes PG timing.
 * Every collection-based helper shares one position rule: -1, or an index equal to the count after
 * removal, appends; any other value inserts at that index.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Windows.Forms;
using QuareTor.Client.ProjectManager;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Library.BdAnalyze;
using QuareTor.Library.Mui;
using QuareTor.Objects.Asset;
using QuareTor.Resource;
using QuareTor.Common;
using QuareTor.UI.Log;
using QuareTor.UI.ProgressBar;
using QuareTor.UI.Common;
using QuareTor.Library.BD;
using QuareTor.Library.BDNImport;
using QuareTor.Client;
using QuareTor.Objects;

namespace QuareTor.Engine.Data
{
    public partial class DataEditorEngine : QuareTor.Common.Interface.IEngineControlIF
    {
        #region "4. Move :"

        #region "4.0 共用 :"

        /// <summary>
        /// Move Asset
        /// </summary>
        /// <param name="moveAssetID">moveAssetID</param>
        /// <param name="moveObjType">moveObjType</param>
        /// <param name="dstID">dstID</param>
        /// <param name="dstObjType">dstObjType</param>
        /// <param name="Index">Index</param>
        /// <returns>Result</returns>
        public AuthAppResult MoveAsset(long moveAssetID, ObjectType moveObjType, long dstID, ObjectType dstObjType, object Index)
        {
            bool bRedrawInfo = false;
            // pageIdx receives the page's position from GetPageIndex for IGPage moves; only the
            // success of that lookup decides whether the page move continues.
            byte pageIdx = 0;
            AuthAppResult vAppResult = new AuthAppResult(AuthAppResultCode.Success);

            // A move whose destination is the project info node skips every check below and is
            // handled entirely by projectManager.MoveAsset; a failure code is turned into an error
            // message result by WrapErrMsgOutPut.
            if (ObjectType.ProjectInfo == dstObjType)
            {
                vAppResult = projectManager.MoveAsset(moveAssetID, dstID, moveObjType, dstObjType);
                if (!vAppResult.IsResultSuccess)
                {
                    return this.WrapErrMsgOutPut(vAppResult.Code);
                }
                return vAppResult;
            }
            int iIndex = 0;
            long lOldParentID = 0;
            object oDstNode = null;
            object objMove = null;

            // Index arrives as object and must hold a boxed int; null or any other boxed type,
            // such as a long, returns a plain Error result with no error message.
            if (!(Index is int))
            {
                vAppResult.Code = AuthAppResultCode.Error; // 有問題
                return vAppResult;
            }

            iIndex = (int)Index;

            // The moved asset is looked up by ID and type; a result that is not an IAssetObject,
            // including null, ends the move with an application error before anything is changed.
            objMove = projectManager.GetAsset(moveAssetID, moveObjType);
            if (!(objMove is IAssetObject))
            {
                return this.WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }

            // Assets whose type sits under a folder are refused here. For all other types, the
            // current parent ID is read before any change so that it can later be compared with
            // dstID to tell a reorder from a re-parent.
            if (!IsParentObjectTypeFolder(moveObjType))
            {
                lOldParentID = ((IAssetObject)objMove).ParentObjectID;
            }
            else
            {
                return this.WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }

            //傳入Move對象的Paraent Object
            object oOldODSNode = projectManager.GetAsset(lOldParentID, ObjectType.IGPGObject);
            // The old parent is fetched with ObjectType.IGPGObject rather than a specific type and
            // must resolve to an IAssetObject; this same instance is handed to the helper, saved
            // and flagged below.
            if (!(oOldODSNode is IAssetObject))
            {
                return this.WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }
            _ = ((IAssetObject)oOldODSNode).ObjectType;

            // The destination is looked up without a type check here; each helper rejects a
            // destination of the wrong kind by returning false.
            oDstNode = projectManager.GetAsset(dstID, dstObjType);
            // The same-name check runs before any collection is changed, so a name conflict leaves
            // both parents untouched.
            vAppResult = this.CheckGraphicMoveDstSameName(oDstNode, objMove);
            if (!vAppResult.IsResultSuccess)
            {
                return this.WrapErrMsgOutPut(vAppResult.Code);
            }

            // bIsSameVideoVSize starts true and is set by reference. A successful check that
            // reports different sizes still stops the move, returning the dedicated
            // DataEngine_VideoSizeDifferent code instead of the check's own result.
            bool bIsSameVideoVSize = true;
            vAppResult = this.CheckDifferentVideoSize(oDstNode, objMove, ref bIsSameVideoVSize);
            if (!vAppResult.IsResultSuccess)
            {
                return this.WrapErrMsgOutPut(vAppResult.Code);
            }
            else if (!bIsSameVideoVSize)
            {
                vAppResult.Code = AuthAppResultCode.DataEngine_VideoSizeDifferent;
                return this.WrapErrMsgOutPut(vAppResult.Code);
            }

            // The helper is chosen by the moved asset's type, and the IG and PG variants of epochs
            // and display sets share one helper. A type that matches none of the branches moves
            // nothing but still reaches the save steps below.
            if ((ObjectType.IGEpoch == moveObjType) || (ObjectType.PGEpoch == moveObjType))
            {
                if (!this.MoveEpoch(oOldODSNode, objMove, oDstNode, iIndex))
                {
                    // A failing helper may already have removed the asset from its old parent's
                    // collection; these early returns give a bare Error code and skip all of the
                    // saves below.
                    vAppResult.Code = AuthAppResultCode.Error ;
                    return vAppResult;
                }
            }
            else if ((ObjectType.IGDisplaySet == moveObjType) || (ObjectType.PGDisplaySet == moveObjType))
            {
                if(!this.MoveDisplaySet(oOldODSNode, objMove, oDstNode, iIndex))
                {
                    vAppResult.Code = AuthAppResultCode.Error ;
                    return vAppResult ;
                }
            }
            else if (ObjectType.IGPGPalette == moveObjType)
            {
                if(!this.MoveIGPGPalette(oOldODSNode, objMove, oDstNode, iIndex))
                {
                    vAppResult.Code = AuthAppResultCode.Error ;
                    return vAppResult ;
                }
            }
            else if (ObjectType.IGPage == moveObjType)
            {
                // For pages, GetPageIndex must find the page under its old parent before MovePage
                // runs; a failing lookup result is returned unchanged, without wrapping.
                vAppResult = this.GetPageIndex(oOldODSNode, moveAssetID, ref pageIdx);
                if (!vAppResult.IsResultSuccess)
                {
                    return vAppResult;
                }

                if (!this.MovePage(oOldODSNode, objMove, oDstNode, iIndex))
                {
                    vAppResult.Code = AuthAppResultCode.Error ;
                    return vAppResult ;
                }
            }
            else if (ObjectType.IGPGWindow == moveObjType)
            {
                if (!this.MoveWindow(oOldODSNode, objMove, oDstNode, iIndex))
                {
                    vAppResult.Code = AuthAppResultCode.Error; ;
                    return vAppResult;
                }
            }
            else if (ObjectType.IGEffect == moveObjType)
            {
                if (!this.MoveEffect(oOldODSNode, objMove, oDstNode, iIndex))
                {
                    vAppResult.Code = AuthAppResultCode.Error;
                    return vAppResult;
                }
            }
            else if (ObjectType.IGPGCompositionObject == moveObjType)
            {
                if(!this.MoveCompositionObject(oOldODSNode, objMove, oDstNode, iIndex))
                {
                    vAppResult.Code = AuthAppResultCode.Error ;
                    return vAppResult ;
                }
            }
            else if (ObjectType.IGButtonOverlapGroup == moveObjType)
            {
                if(!this.MoveButtonOverlapGroup(oOldODSNode, objMove, oDstNode, iIndex))
                {
                    vAppResult.Code = AuthAppResultCode.Error ;
                    return vAppResult ; 
                }
            }
            else if (ObjectType.IGButton == moveObjType)
            {
                if(!this.MoveButton(oOldODSNode, objMove, oDstNode, iIndex)) 
                {
                    vAppResult.Code = AuthAppResultCode.Error ;
                    return vAppResult;
                }
            }
            else if (ObjectType.TextSTDialogPresentation == moveObjType)
            {
                if(!this.MoveDialogPresentation(oOldODSNode, objMove, oDstNode, iIndex))
                {
                    vAppResult.Code = AuthAppResultCode.Error ;
                    return vAppResult ;
                }
            }
            else if (ObjectType.TextSTPalette == moveObjType)
            {
                if(!this.MoveTextSTPalette(oOldODSNode, objMove, oDstNode, iIndex))
                {
                    vAppResult.Code = AuthAppResultCode.Error ;
                    return vAppResult ;
                }
            }
            else if (ObjectType.TextSTDialogRegion == moveObjType)
            {
                if(!this.MoveTextSTDialogRegion(oOldODSNode, objMove, oDstNode, iIndex))
                {
                    vAppResult.Code = AuthAppResultCode.Error ;
                    return vAppResult ;
                }
            }
            else if (ObjectType.TextSTRegionStyle == moveObjType)
            {
                if(!this.MoveRegionStyle(oOldODSNode, objMove, oDstNode, iIndex))
                {
                    vAppResult.Code = AuthAppResultCode.Error ;
                    return vAppResult ;
                }
            }
            else if (ObjectType.TextSTUserControlStyle == moveObjType)
            {
                if(!this.MoveUserControlStyle(oOldODSNode, objMove, oDstNode, iIndex))
                {
                    vAppResult.Code = AuthAppResultCode.Error ;
                    return vAppResult ;
                }
            }

            vAppResult = this.WrapSetAsset(oOldODSNode);
            // Only a change of parent needs the moved asset itself updated. When lOldParentID
            // equals dstID, the helper only reordered children, and the old parent is the only
            // object saved.
            if (lOldParentID != dstID)
            {
                // ParentObjectID is written through AbstractAsset, so a moved object that is an
                // IAssetObject but not an AbstractAsset fails here, after the helper has already
                // placed it in the destination.
                AbstractAsset aa = objMove as AbstractAsset;
                if (aa == null)
                {
                    return this.WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                }

                // The new parent ID is taken from the fetched destination node. The moved asset is
                // saved first and the new parent second, so the stored child link and the parent's
                // collection are both persisted before flagging.
                aa.ParentObjectID = ((IAssetObject)oDstNode).ID;
                vAppResult = this.WrapSetAsset(objMove);
                if (!vAppResult.IsResultSuccess)
                {
                    return this.WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                }

                vAppResult = this.WrapSetAsset(oDstNode);
                if (!vAppResult.IsResultSuccess)
                {
                    return this.WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                }

                // The new parent is marked with the virtual flag; bRedrawInfo is passed by
                // reference here and again for the old parent.
                if (!this.SetVirtualFlagGraphicAsset(oDstNode, true, ref bRedrawInfo))
                {
                    vAppResult.Code = AuthAppResultCode.Error;
                    return vAppResult;
                }
            }

            // The old parent is saved after any re-parenting and then flagged. The flag result is
            // tested before the save result, so a flag failure returns Error even when the save
            // also failed.
            vAppResult = this.WrapSetAsset(oOldODSNode);
            if (!this.SetVirtualFlagGraphicAsset(oOldODSNode, true, ref bRedrawInfo))
            {
                vAppResult.Code = AuthAppResultCode.Error;
                return vAppResult;
            }

            if (!vAppResult.IsResultSuccess)
            {
                return this.WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }

            // Unreferenced ODS objects are removed only after every save and flag step above has
            // succeeded.
            projectManager.RemoveUnreferencedODS();

            // The type is read from the moved object itself. For PG epochs and display sets, the
            // old parent and then the new parent have their PG time and first composition state
            // updated, even when both are the same node.
            if (((IAssetObject)objMove).ObjectType == ObjectType.PGEpoch || ((IAssetObject)objMove).ObjectType == ObjectType.PGDisplaySet)
            {
                this.UpdatePGTimeAndFirstCompositionState(((IAssetObject)oOldODSNode).ID, ((IAssetObject)oOldODSNode).ObjectType, true);
                this.UpdatePGTimeAndFirstCompositionState(((IAssetObject)oDstNode).ID, ((IAssetObject)oDstNode).ObjectType, true);
            }

            return vAppResult;
        }

        /// <summary>
        /// Moves an epoch between two graphic base assets or reorders it within one. It removes the
        /// epoch from the old parent first, then appends or inserts it into the destination. Only
        /// for a move into a different parent does it collect the epoch's child asset info, check
        /// frame rate and back color against the destination, convert display set timing when frame
        /// rates differ, and update reference images. Returns false on any failure; an exception is
        /// reported through WrapErrMsgOutPut and also yields false.
        /// </summary>
        private bool MoveEpoch(object srcParentObj, object moveAssetObj, object dstParentObj, 
                                int dstIndex )
        {
            int index = 0;
            bool bResult = true ;
            GraphBaseAsset oldODSObj = null;
            GraphBaseAsset newODSObj = null ;
            IGPGEpoch epochObj = null ;

            #region "1. Check Condition :"
            if (!(srcParentObj is GraphBaseAsset))
            {
                return false ;
            }
            oldODSObj = (GraphBaseAsset)srcParentObj ;

            if (!(dstParentObj is GraphBaseAsset))
            {
                return false ;
            }            
            newODSObj = (GraphBaseAsset)dstParentObj ;

            if (!(moveAssetObj is IGPGEpoch))
            {
                return false ;
            }

            epochObj = (IGPGEpoch)moveAssetObj ;
            #endregion

            // The old parent is fetched before its Epochs are scanned. The index is found by
            // comparing IDs; if no epoch matches, index ends equal to Epochs.Count when
            // RemoveEpoch is called.
            this.FetchGraphicAsset(oldODSObj, false);
            foreach (IGPGEpoch epoch in oldODSObj.Epochs)
            {
                if (epochObj.ID == epoch.ID)
                {
                    break;
                }
                index++;
            }
            // Removal happens before the try block and before any destination check. A later false
            // return therefore leaves the epoch out of its old parent in memory, and MoveAsset
            // does not save it.
            oldODSObj.RemoveEpoch(index);

            try
            {
                //
                //  Execute Move Epoch
                //
    
                if (oldODSObj.ID == newODSObj.ID)
                {
                    // Move In Same ODS
                    if (-1 == dstIndex || dstIndex == oldODSObj.Epochs.Count )
                    {
                        // dstIndex is compared with the count after removal. Example: with four
                        // epochs, moving the one at 1 to dstIndex 3 finds Count 3 and appends it
                        // as last; dstIndex 2 inserts at 2. Within one parent, no frame rate or
                        // reference image work is done.
                        bResult = oldODSObj.AddEpoch(epochObj);
                    }
                    else
                    {
                        bResult = oldODSObj.InsertEpoch(dstIndex, epochObj);
                    }
                    return bResult;
                }

                //Move Epoch Into Other ODS
                this.FetchGraphicAsset(newODSObj, false);
                // The destination is fetched so its Epochs count is current, then the same
                // append-or-insert rule applies against that count. The source removal does not
                // affect it.
                if (-1 == dstIndex || dstIndex == newODSObj.Epochs.Count)
                {
                    bResult = newODSObj.AddEpoch(epochObj);
                }
                else
                {
                    bResult = newODSObj.InsertEpoch(dstIndex, epochObj);
                }

                if (!bResult)
                {
                    return false;
                }


                //
                //  FrameRate & BackColor Handle
                //
                ArrayList alChildObjInfo = new ArrayList() ;

                // GetChildIAssetInfo fills alChildObjInfo with child asset info for the moved
                // epoch. Unlike MoveDisplaySet, the moved asset itself is not added to this list
                // before the checks.
                if(! projectManager.GetChildIAssetInfo(epochObj.ObjectType, epochObj, true, ref alChildObjInfo))
                {
                    return false ;
                }

                // Check BackColor
                if (!IsSameFrameRateBackColorInfo(dstParentObj, newODSObj.FrameRate, alChildObjInfo))
                {
                    // A frame rate or back color mismatch with the destination's frame rate
                    // reports MoveErrorBackColorInfo and aborts. By this point the epoch is
                    // already in the destination's collection.
                    this.WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.MoveErrorBackColorInfo);
                    return false;
                }

                // Display set timing is converted from the old parent's frame rate to the new one,
                // across all collected child objects, only when the two rates differ.
                if (oldODSObj.FrameRate != newODSObj.FrameRate)
                {
                    if (!this.DisplaySetUpdateByMove(alChildObjInfo, oldODSObj.FrameRate, newODSObj.FrameRate))
                    {
                        return false;
                    }
                }

                //
                // Reference Image Handle , if there are ref image is dmilled-> Clear ref image
                //
                if (!this.refImageUpdateByMove(alChildObjInfo) )
                {
                    // Reference image handling runs last, over the same child list, after any
                    // frame rate conversion.
                    return false ;
                }

                return true;
            }
            catch (Exception e)
            {
                // An exception in the add, check or update steps is reported as an error message,
                // and control falls through to return false.
                this.WrapErrMsgOutPut(AuthAppResultCode.Error, e.Message);
            }

            return false;
        }

        /// <summary>
        /// Moves a display set between two epochs or reorders it within one. Both parents must be
        /// IGPGEpoch and the moved object an IGPGDisplaySet. For a move into a different epoch, it
        /// compares the upstream frame rates of both epochs, checks back color and frame rate for
        /// the display set and its children, converts the display set's timing when the rates
        /// differ, and updates reference images.
        /// </summary>
        private bool MoveDisplaySet(object srcParentObj, object moveAssetObj, object dstParentObj,
                                    int dstIndex )
        {
            int index = 0;

            #region "1. Check Condition :"
            IGPGEpoch srcEpoch = null ;
            if (!(srcParentObj is IGPGEpoch))
            {
                return false ;
            }
            srcEpoch = (IGPGEpoch)srcParentObj ;

            IGPGEpoch dstEpoch = null ;
            if (!(dstParentObj is IGPGEpoch))
            {
                return false ;
            }
            dstEpoch = (IGPGEpoch)dstParentObj ;

            if (!(moveAssetObj is IGPGDisplaySet))
            {
                return false ;
            }

            IGPGDisplaySet displaySet = (IGPGDisplaySet)moveAssetObj ;
            #endregion

            // The source epoch is fetched before its DisplaySets are scanned by ID. An unmatched
            // ID leaves index at the count, and a false from RemoveDisplaySet aborts before
            // anything is added anywhere.
            this.FetchGraphicAsset(srcEpoch, false);
            foreach (IGPGDisplaySet ds in srcEpoch.DisplaySets)
            {
                if (displaySet.ID == ds.ID)
                {
                    break;
                }
                index++;
            }

            // Move DisplaySet
            if (!srcEpoch.RemoveDisplaySet(index))
            {
                return false;
            }

            try
            {
                //
                // Execute Move DisplaySet
                //

                if (srcEpoch.ID == dstEpoch.ID)
                {
                    // Move In Same Epoch
                    if (-1 == dstIndex || dstIndex == srcEpoch.DisplaySets.Count )
                    {
                        // Example: with three display sets, moving the one at 0 to dstIndex 2
                        // finds Count 2 after removal, so it is appended and becomes last; -1 also
                        // appends.
                        if(! srcEpoch.AddDisplaySet(displaySet))
                        {
                            return false ;
                        }
                    }
                    else
                    {
                        if (!srcEpoch.InsertDisplaySet(dstIndex, displaySet))
                        {
                            return false;
                        }
                    }

                    return true;
                }

                // Move DisplaySet Into Other Epoch
                this.FetchGraphicAsset(dstEpoch, false);
                // The destination epoch is fetched so its DisplaySets count is current before
                // append or insert is chosen.
                if (-1 == dstIndex || dstIndex == dstEpoch.DisplaySets.Count)
                {
                    if (!dstEpoch.AddDisplaySet(displaySet))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!dstEpoch.InsertDisplaySet(dstIndex, displaySet))
                    {
                        return false;
                    }
                }

                //
                // FrameRate & BackColor Handle
                //
                ObjectType chiType = ObjectType.IGDisplaySet;
                // The child type follows the destination epoch, IGDisplaySet under an IG epoch and
                // PGDisplaySet otherwise. It is used for both upstream frame rate queries, so the
                // two rates are looked up the same way.
                if (ObjectType.IGEpoch == dstEpoch.ObjectType)
                {
                    chiType = ObjectType.IGDisplaySet;
                }
                else
                {
                    chiType = ObjectType.PGDisplaySet;
                }

                // GetUpstreamFrameRate returns an int, which is cast to VideoFrameRate where the
                // checks and conversion need it.
                int dstVFRUpstream = projectManager.GetUpstreamFrameRate(dstEpoch.ID, dstEpoch.ObjectType, chiType);

                ArrayList childObj = new ArrayList();
                if (!projectManager.GetChildIAssetInfo(displaySet.ObjectType, displaySet, true, ref childObj))
                {
                    return false;
                }

                // The display set is added after its children, so the back color check and the
                // reference image update below also cover the display set itself.
                childObj.Add(displaySet);

                if (!this.IsSameFrameRateBackColorInfo(dstParentObj, (VideoFrameRate)dstVFRUpstream, childObj))
                {
                    this.WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.MoveErrorBackColorInfo);
                    return false;
                }

                // Timing conversion is given a list holding only the moved display set, not the
                // children gathered above.
                ArrayList alTMP = new ArrayList();
                alTMP.Add(displaySet);

                int srcVFRUpstream = projectManager.GetUpstreamFrameRate(srcEpoch.ID, srcEpoch.ObjectType, chiType);

                // Conversion runs only when the source and destination epochs' upstream frame
                // rates differ.
                if (srcVFRUpstream != dstVFRUpstream)
                {
                    if (!this.DisplaySetUpdateByMove(alTMP, (VideoFrameRate)srcVFRUpstream, (VideoFrameRate)dstVFRUpstream))
                    {
                        return false;
                    }
                }

                // Check ref image belong this moved display set
                if (!this.refImageUpdateByMove(childObj))
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                this.WrapErrMsgOutPut(AuthAppResultCode.Error, e.Message);
            }

            return false;
        }

        /// <summary>
        /// Moves a palette between display sets or reorders it within one. An IG display set holds
        /// a Palettes list that is changed by remove, add and insert. A PG display set holds a
        /// single PaletteRef that is assigned or cleared instead, so dstIndex has no effect there.
        /// Both parents must report IGDisplaySet or PGDisplaySet as their ObjectType, and any other
        /// type returns false.
        /// </summary>
        private bool MoveIGPGPalette(object srcParentObj, object moveAssetObj, object dstParentObj, 
                                     int dstIndex)
        {
            int index = 0;

            #region "1. Check Condition :"
            IGDisplaySet igSrcDsObj = null ;
            PGDisplaySet pgSrcDsObj = null ;
            if (!(srcParentObj is IAssetObject))
            {
                return false;
            }
            IAssetObject srcDsObj = (IAssetObject)srcParentObj ;
            if (ObjectType.IGDisplaySet == srcDsObj.ObjectType)
            {
                igSrcDsObj = (IGDisplaySet)srcParentObj ;
            }
            else if (ObjectType.PGDisplaySet == srcDsObj.ObjectType)
            {
                pgSrcDsObj = (PGDisplaySet)srcParentObj;
            }
            else
            {
                return false;
            }

            IGDisplaySet igDstDsObj = null;
            PGDisplaySet pgDstDsObj = null;
            if (!(dstParentObj is IAssetObject))
            {
                return false;
            }
            IAssetObject dstDsObj = (IAssetObject)dstParentObj;
            if (ObjectType.IGDisplaySet == dstDsObj.ObjectType)
            {
                igDstDsObj = (IGDisplaySet)dstParentObj ;
            }
            else if (ObjectType.PGDisplaySet == dstDsObj.ObjectType)
            {
                pgDstDsObj = (PGDisplaySet)dstParentObj;
            }
            else
            {
                return false;
            }

            if (!(moveAssetObj is IGPGPalette))
            {
                return false ;
            }
            IGPGPalette palette = (IGPGPalette)moveAssetObj ;
            #endregion

            // The palette's position is looked up only for an IG source by comparing IDs; for a PG
            // source, index stays 0 because that branch works through PaletteRef.
            if (ObjectType.IGDisplaySet == srcDsObj.ObjectType)
            {
                foreach (IGPGPalette ref_palette in igSrcDsObj.Palettes)
                {
                    if (palette.ID == ref_palette.ID)
                    {
                        break;
                    }
                    index++;
                }
            }

            try
            {
                // By Move source has same display set
                if ((srcDsObj.ID == dstDsObj.ID) )
                {
                    // Within one IG display set, the palette is removed and then re-added by the
                    // shared rule. For example, with Palettes count 3, moving index 2 to dstIndex
                    // 0 removes it and inserts it first.
                    if (ObjectType.IGDisplaySet == srcDsObj.ObjectType)
                    {
                        // Move Palette
                        if (!igSrcDsObj.RemovePalette(index))
                        {
                            return false;
                        }

                        if (-1 == dstIndex || dstIndex == igSrcDsObj.Palettes.Count )
                        {
                            if (!igSrcDsObj.AddPalette(palette))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (!igSrcDsObj.InsertPalette(dstIndex, palette))
                            {
                                return false;
                            }
                        }
                    }
                    else if (ObjectType.PGDisplaySet == srcDsObj.ObjectType)
                    {
                        try
                        {
                            // Within one PG display set, a move just reassigns PaletteRef to the
                            // same palette; an exception from that setter returns false.
                            pgSrcDsObj.PaletteRef = palette;
                        }
                        catch
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }

                    return true ;
                }
                else
                {
                    if (ObjectType.IGDisplaySet == srcDsObj.ObjectType)
                    {
                        // Remove Palette Ref From All Pages
                        if (!this.ClearAllPageRefPalette(srcParentObj, palette.ID))
                        {
                            return false;
                        }

                        if (!igSrcDsObj.RemovePalette(index))
                        {
                            return false;
                        }
                    }
                    else if (ObjectType.PGDisplaySet == srcDsObj.ObjectType)
                    {
                        try
                        {
                            // A PG source just drops its single palette reference.
                            pgSrcDsObj.PaletteRef = null;
                        }
                        catch
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }

                    if (ObjectType.IGDisplaySet == dstDsObj.ObjectType)
                    {
                        // For an IG destination, the count is read from the destination's own
                        // list, which the source removal did not change, so dstIndex equal to that
                        // count appends.
                        if (-1 == dstIndex || dstIndex == igDstDsObj.Palettes.Count )
                        {
                            if (!igDstDsObj.AddPalette(palette))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (!igDstDsObj.InsertPalette(dstIndex, palette))
                            {
                                return false;
                            }
                        }
                    }
                    else if (ObjectType.PGDisplaySet == srcDsObj.ObjectType)
                    {
                        try
                        {
                            pgDstDsObj.PaletteRef = palette;
                        }
                        catch
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                this.WrapErrMsgOutPut(AuthAppResultCode.Error, e.Message);
            }

            return false;
        }

        /// <summary>
        /// Moves a page between display sets or reorders it within one. Both parents must be
        /// IGPGDisplaySet and are then used as IGDisplaySet. For a move into another display set,
        /// the page's palette reference is cleared and the page is saved before it is added to the
        /// destination.
        /// </summary>
        private bool MovePage(object srcParentObj, object moveAssetObj, object dstParentObj, 
                              int dstIndex)
        {
            int index = 0;

            #region "1. Check Condition :"
            IGDisplaySet srcDsObj = null ;
            if (!(srcParentObj is IGPGDisplaySet))
            {
                return false;
            }
            srcDsObj = (IGDisplaySet)srcParentObj ;

            IGDisplaySet dstDsObj = null;
            if (!(dstParentObj is IGPGDisplaySet))
            {
                return false;
            }
            dstDsObj = (IGDisplaySet)dstParentObj ;

            if (!(moveAssetObj is IGPage))
            {
                return false ;
            }

            IGPage page = (IGPage)moveAssetObj ;
            #endregion

            // The page's position is found by ID without fetching the display set first. Removal
            // happens before the try block, so a later false leaves the page out of its old
            // display set in memory.
            foreach (IGPage ref_page in srcDsObj.Pages)
            {
                if (page.ID == ref_page.ID)
                {
                    break;
                }
                index++;
            }
            if (!srcDsObj.RemovePage(index))
            {
                return false;
            }

            try
            {
                // Execute Move Page To DS
                if (srcDsObj.ID == dstDsObj.ID)
                {
                    // Move Page In Same Display Set
                    if (-1 == dstIndex || dstIndex == srcDsObj.Pages.Count )
                    {
                        // Same display set rule: with four pages, moving index 3 to dstIndex 1
                        // finds Count 3 after removal and inserts at 1; dstIndex 3 or -1 appends.
                        if (!srcDsObj.AddPage(page))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (!srcDsObj.InsertPage(dstIndex, page))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // Move Page Into Other DS
                    if (null != page.PaletteRef)
                    {
                        // The palette reference is cleared only when one is set, and the page is
                        // saved at once. A failed save returns false before the page reaches the
                        // destination.
                        page.PaletteRef = null;
                        AuthAppResult aa = new AuthAppResult(AuthAppResultCode.Success);
                        aa = this.WrapSetAsset(page);
                        if (!aa.IsResultSuccess)
                        {
                            return false;
                        }
                    }

                    if (-1 == dstIndex || dstIndex == dstDsObj.Pages.Count)
                    {
                        if (!dstDsObj.AddPage(page))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (!dstDsObj.InsertPage(dstIndex, page))
                        {
                            return false;
                        }
                }
                }

                return true;
            }
            catch (Exception e)
            {
                this.WrapErrMsgOutPut(AuthAppResultCode.Error, e.Message);
            }

            return false;
        }

        /// <summary>
        /// Moves a window between IG effect sequences or PG epochs, or reorders it within one. The
        /// source parent's ObjectType decides which collection the window is removed from; the
        /// destination's ObjectType decides where it is added. Any other parent type returns false.
        /// </summary>
        private bool MoveWindow(object srcParentObj, object moveAssetObj, object dstParentObj, 
                                int dstIndex )
        {
            int index = 0;

            #region "1. Check Condition :"
            EffectSequence igSrcESObj = null;
            PGEpoch pgSrcEpochObj = null ;

            if(!(moveAssetObj is Window))
            {
                return false;
            }
            Window window = (Window)moveAssetObj;

            //檢查Window是否有被Compostion參考到。若有, 則不給Move
            if (projectManager.IsGraphicAssetReferenced(window.ObjectType, window.ID))
            {
                // The reference check runs before any removal, so a refused window stays in its
                // old parent and the caller only sees false.
                return false;
            }

            // Both parents are read as AbstractAsset so their ObjectType and ID can be compared;
            // the concrete type is checked inside each branch.
            var srcDsObj = (AbstractAsset)srcParentObj;
            var dstDsObj = (AbstractAsset)dstParentObj;

            if (ObjectType.IGEffectSequence == srcDsObj.ObjectType)
            {
                if (!(srcParentObj is EffectSequence))
                {
                    return false;
                }
                igSrcESObj = (EffectSequence)srcParentObj;

                foreach (Window ref_window in igSrcESObj.Windows)
                {
                    if (window.ID == ref_window.ID)
                    {
                        break;
                    }
                    index++;
                }
                if (!igSrcESObj.RemoveWindow(index))
                {
                    return false;
                }
            }
            else if (ObjectType.PGEpoch == srcDsObj.ObjectType)
            {
                if (!(srcParentObj is PGEpoch))
                {
                    return false;
                }
                pgSrcEpochObj = (PGEpoch)srcParentObj;
                // A PG epoch is fetched before its Windows are scanned by ID; an IG effect
                // sequence is scanned as it is.
                this.FetchGraphicAsset(pgSrcEpochObj, false);

                foreach (Window ref_window in pgSrcEpochObj.Windows)
                {
                    if (window.ID == ref_window.ID)
                    {
                        break;
                    }
                    index++;
                }
                if (!pgSrcEpochObj.RemoveWindow(index))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            #endregion

            try
            {

                #region "3. Execute Move Window :"
                if (ObjectType.IGEffectSequence == dstDsObj.ObjectType)
                {
                    EffectSequence igDstESObj = (EffectSequence)dstParentObj ;

                    if (srcDsObj.ID == dstDsObj.ID)
                    {
                        // 同層移動
                        if (-1 == dstIndex || dstIndex == igSrcESObj.Windows.Count )
                        {
                            // The count is taken after the removal above. Example: with Windows
                            // count 2 left, dstIndex 2 or -1 appends, and dstIndex 0 inserts
                            // first.
                            if (!igSrcESObj.AddWindow(window))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (!igSrcESObj.InsertWindow(dstIndex, window))
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // 到不同層
                        if (-1 == dstIndex || dstIndex == igDstESObj.Windows.Count )
                        {
                            if (!igDstESObj.AddWindow(window))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (!igDstESObj.InsertWindow(dstIndex, window))
                            {
                                return false;
                            }
                        }
                    }
                }
                else if (ObjectType.PGEpoch == dstDsObj.ObjectType)
                {
                    PGEpoch pgDstEpochObj = (PGEpoch)dstParentObj;
                    FetchGraphicAsset(pgSrcEpochObj, false);

                    if (srcDsObj.ID == dstDsObj.ID)
                    {
                        // 同層移動
                        if (-1 == dstIndex || dstIndex == pgSrcEpochObj.Windows.Count )
                        {
                            // The same-parent branch re-adds through the source epoch instance
                            // that the window was removed from, using its count after removal.
                            if (!pgSrcEpochObj.AddWindow(window))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (!pgSrcEpochObj.InsertWindow(dstIndex, window))
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // 到不同層
                        if (-1 == dstIndex || dstIndex == pgDstEpochObj.Windows.Count )
                        {
                            // Into a different PG epoch, the destination's own Windows count
                            // decides between append and insert.
                            if (!pgDstEpochObj.AddWindow(window))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (!pgDstEpochObj.InsertWindow(dstIndex, window))
                            {
                                return false;
                            }
                    }
                }
                }
                else
                {
                    return false;
                }


                #endregion

                return true;
            }
            catch (Exception e)
            {
                this.WrapErrMsgOutPut(AuthAppResultCode.Error, e.Message);
            }

            return false;
        }

        /// <summary>
        /// Moves an effect between effect sequences or reorders it within one. Both parents must be
        /// EffectSequence and the moved object an Effect. It removes the effect by its ID position,
        /// then appends or inserts it, with no fetch, frame rate or reference checks.
        /// </summary>
        private bool MoveEffect(object srcParentObj, object moveAssetObj, object dstParentObj, 
                                int dstIndex )
        {
            int index = 0;

            #region "1. Check Condition :"
            EffectSequence srcEffectSeq = null ;
            if (!(srcParentObj is EffectSequence))
            {
                return false ;
            }
            srcEffectSeq = (EffectSequence)srcParentObj ;

            EffectSequence dstEffectSeq = null ;
            if (!(dstParentObj is EffectSequence))
            {
                return false;
            }
            dstEffectSeq = (EffectSequence)dstParentObj ;

            if (!(moveAssetObj is Effect))
            {
                return false ;
            }
            Effect effect = (Effect)moveAssetObj ;
            #endregion

            // The position is found by comparing IDs. If none matches, index equals the Effects
            // count when RemoveEffect is called, and a false from it aborts before the try block.
            foreach (Effect refEffect in srcEffectSeq.Effects)
            {
                if (effect.ID == refEffect.ID)
                {
                    break;
                }
                index++;
            }
            if (!srcEffectSeq.RemoveEffect(index))
            {
                return false;
            }

            try
            {
                // Exectue
                if (srcEffectSeq.ID == dstEffectSeq.ID)
                {
                    // Within one sequence, the count after removal decides: with three effects
                    // left, dstIndex 3 or -1 appends, and dstIndex 1 inserts at 1.
                    if (-1 == dstIndex || dstIndex == srcEffectSeq.Effects.Count )
                    {
                        if (!srcEffectSeq.AddEffect(effect))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (!srcEffectSeq.InsertEffect(dstIndex, effect))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // Into another sequence, the destination's own Effects count decides, and that
                    // list is unchanged by the source removal.
                    if (-1 == dstIndex || dstIndex == dstEffectSeq.Effects.Count )
                    {
                        if (!dstEffectSeq.AddEffect(effect))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (!dstEffectSeq.InsertEffect(dstIndex, effect))
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                this.WrapErrMsgOutPut(AuthAppResultCode.Error, e.Message);
            }

            return false;
        }

        #endregion

        #endregion
    }



}
