/*
 * Swaps a replaced PG, IG, TextST or ILVD stream asset into the clips that reference it, re-times
 * the play lists that use those clips, edits single graphic parts inside stream assets, and
 * attaches clips to play items. UpdateObjTimeWithImportingExternalFile maps each modified PG or IG
 * object, or one of its epochs, display sets or pages, to its owning stream asset. It keeps only
 * referenced assets and passes each to an update overload. UpdateObjTimeWithUpdatingAsset rewrites
 * every referencing clip, then collects the clips and the play list parts recorded in the shared
 * play list update info. That info must be cleared with ClearPlayListUpdateInfo before each run,
 * so indices from an earlier run are not reported. UpdateGraphicStream routes one epoch, display
 * set, page or dialog presentation change to the PG, IG or TextST helper, which edits a working
 * instance of the stream asset.
 */
using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.Environment;
using QuareTor.Library.BD;
using QuareTor.Resource;
using QuareTor.UI.Log;
using QuareTor.Library.Mui;

namespace QuareTor.Engine.Stream
{
    #region Stream Editor
    public partial class StreamEditorEngine : IEngineControlIF
    {
        /// <summary>
        /// Replaces oldStreamAsset by newStreamAsset in every clip that references
        /// newStreamAsset.ID, both under the clip's own stream type and under
        /// CLIPSTREAM_GRAPHICS_IMAGES, and lets AssetProc_UpdateObjTimeWithUpdatingAsset rework the
        /// dependent play lists. Results are appended to updateObjectList, which is not cleared
        /// first and must not be null. Any failure returns at once, and clips handled before it
        /// keep their changes.
        /// </summary>
        private AuthAppResult UpdateObjTimeWithUpdatingAsset(AbstractAsset oldStreamAsset, AbstractAsset newStreamAsset, ArrayList updateObjectList)
        {
            // The result starts as Error, so each early return below reports failure unless a
            // branch sets Success explicitly.
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            if (null == oldStreamAsset || null == newStreamAsset)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return ret;
            }
            // Only PG, IG, TextST and the two ILVD stream kinds are handled. For any other type
            // there is nothing to rebind, so the call succeeds and leaves updateObjectList
            // untouched.
            if (    newStreamAsset.ObjectType != ObjectType.PG
                 && newStreamAsset.ObjectType != ObjectType.IG
                 && newStreamAsset.ObjectType != ObjectType.TextST
                 && newStreamAsset.ObjectType != ObjectType.ASSET_STREAM_ILVD
                 && newStreamAsset.ObjectType != ObjectType.ASSET_STREAM_ILVD_DISCOVERY_STATE
                 )
            {
                ret.Code = AuthAppResultCode.Success;
                return ret;
            }
            // Clips are looked up by the new asset's ID. A handled stream type with no referencing
            // clip counts as an application error, not as a no-op.
            ArrayList clipInfoList = m_pmng.GetClipInfoByReferenceId(newStreamAsset.ID);
            if (null == clipInfoList || clipInfoList.Count == 0)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return ret;
            }
            // ClipStreamType.Num is the not-found value, meaning the asset maps to no clip stream
            // type.
            ClipStreamType clipStreamType = StreamCommon.GetStreamType(newStreamAsset, false);
            if (ClipStreamType.Num == clipStreamType)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return ret;
            }
            // clear work info for updating play list
            ClearPlayListUpdateInfo();
            // AssetProc_UpdateObjTimeWithUpdatingAsset fills this list through its ref parameter
            // with the play lists it changes. The item indices it touches go into the play list
            // update info that was just cleared, so stale indices from an earlier call cannot be
            // reported below.
            ArrayList plModifiedList = new ArrayList();
            // update clip
            foreach (ClipInfo clipInfo in clipInfoList)
            {
                // Presence is tested with the new ID, but the slot is found with the old ID. The
                // new stream is then added back at the same streamIdx, so it keeps the old
                // stream's position in the clip's list.
                if (null != clipInfo.GetClipStreamInfo(clipStreamType, newStreamAsset.ID))
                {
                    // The check runs before this clip is changed, so a refusal leaves this clip
                    // intact. Clips earlier in clipInfoList may already have been rewritten.
                    if (false == StreamCheckRoutine.CanUpdateObjTimeWithUpdatingAsset(clipInfo, clipStreamType, newStreamAsset, oldStreamAsset, m_pmng))
                    {
                        ret.Code = AuthAppResultCode.Error;
                        return ret;
                    }
                    int streamIdx = clipInfo.GetStreamIdx(clipStreamType, oldStreamAsset.ID);
                    ret = clipInfo.RemoveStream(clipStreamType, streamIdx);
                    if (AuthAppResultCode.Success != ret.Code)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        return ret;
                    }
                    ret = clipInfo.AddStream(clipStreamType, streamIdx, newStreamAsset.ID, newStreamAsset);
                    if (AuthAppResultCode.Success != ret.Code)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        return ret;
                    }
                    // Passes this clip and stream type to
                    // AssetProc_UpdateObjTimeWithUpdatingAsset, which may add play lists to
                    // plModifiedList. Its failure is returned without a log entry here.
                    ret = AssetProc_UpdateObjTimeWithUpdatingAsset(clipInfo, clipStreamType, newStreamAsset.ID, 0, 0, ref plModifiedList);
                    if (AuthAppResultCode.Success != ret.Code)
                    {
                        return ret;
                    }
                }
                // The same swap is repeated under CLIPSTREAM_GRAPHICS_IMAGES, since the asset can
                // be registered there as well. A clip holding it under both types gets both
                // entries replaced.
                if (null != clipInfo.GetClipStreamInfo(ClipStreamType.CLIPSTREAM_GRAPHICS_IMAGES, newStreamAsset.ID))
                {
                    if (false == StreamCheckRoutine.CanUpdateObjTimeWithUpdatingAsset(clipInfo, ClipStreamType.CLIPSTREAM_GRAPHICS_IMAGES, newStreamAsset, oldStreamAsset, m_pmng))
                    {
                        ret.Code = AuthAppResultCode.Error;
                        return ret;
                    }
                    int streamIdx = clipInfo.GetStreamIdx(ClipStreamType.CLIPSTREAM_GRAPHICS_IMAGES, oldStreamAsset.ID);
                    ret = clipInfo.RemoveStream(ClipStreamType.CLIPSTREAM_GRAPHICS_IMAGES, streamIdx);
                    if (AuthAppResultCode.Success != ret.Code)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        return ret;
                    }
                    ret = clipInfo.AddStream(ClipStreamType.CLIPSTREAM_GRAPHICS_IMAGES, streamIdx, newStreamAsset.ID, newStreamAsset);
                    if (AuthAppResultCode.Success != ret.Code)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        return ret;
                    }
                    ret = AssetProc_UpdateObjTimeWithUpdatingAsset(clipInfo, ClipStreamType.CLIPSTREAM_GRAPHICS_IMAGES, newStreamAsset.ID, 0, 0, ref plModifiedList);
                    if (AuthAppResultCode.Success != ret.Code)
                    {
                        return ret;
                    }
               }
            }
            // Every clip returned by the lookup is reported, including any whose stream tables
            // held the asset under neither type checked above.
            foreach (ClipInfo clipInfo in clipInfoList)
            {
                updateObjectList.Add(clipInfo);
            }
            // update play list
            foreach (PlayList pl in plModifiedList)
            {
                // The update info for a play list holds the indices changed during this call. Each
                // index is resolved against the play list again, and indices that no longer
                // resolve are skipped.
                PlayListUpdateInfo plUpdateInfo = GetPlayListUpdateInfo(pl.ID);
                foreach (int piIdx in plUpdateInfo.m_upPiIdxList)
                {
                    PlayItem pi = pl.GetPlayItemByIdx(piIdx);
                    if (null != pi)
                    {
                        updateObjectList.Add(pi);
                    }
                }
                foreach (int spIdx in plUpdateInfo.m_upSpIdxList)
                {
                    SubPath sp = pl.GetSubPathByIdx(spIdx);
                    if (null != sp)
                    {
                        updateObjectList.Add(sp);
                    }
                }
                // Sub play items are addressed by their parent sub path index plus their own
                // index, so both lookups must succeed before the item is added.
                foreach (PlayListUpdateInfo.SpiIdxInfo spiIdx in plUpdateInfo.m_upSpiIdxList)
                {
                    SubPath sp = pl.GetSubPathByIdx(spiIdx.parentSpIdx);
                    if (null != sp)
                    {
                        SubPlayItem spi = sp.GetSubPlayItemByIdx(spiIdx.spiIdx);
                        if (null != spi)
                        {
                            updateObjectList.Add(spi);
                        }
                    }
                }
                foreach (int plmkIdx in plUpdateInfo.m_upPlmkIdxList)
                {
                    PlayList.PlayListMarkData plmk = pl.GetPlayListMarkDataByIdx(plmkIdx);
                    if (null != plmk)
                    {
                        updateObjectList.Add(plmk);
                    }
                }
                // The play list is appended after its parts, so updateObjectList lists each part
                // before its container.
                updateObjectList.Add(pl);
            }

            ret.Code = AuthAppResultCode.Success;
            return ret;
        }

        /// <summary>
        /// Finds the PG and IG stream assets affected by a list of modified objects and reruns the
        /// asset update for each one that is still referenced. A null list is an error, and an
        /// empty list succeeds at once. Elements are cast to ObjectInfo, so an element of any other
        /// type throws.
        /// </summary>
        public AuthAppResult UpdateObjTimeWithImportingExternalFile(ArrayList modifiedObjList)
        {
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            if (null == modifiedObjList)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return ret;
            }
            else if (modifiedObjList.Count == 0)
            {
                ret.Code = AuthAppResultCode.Success;
                return ret;
            }

            // search referenced asset
            ArrayList streamList = new ArrayList();
            // Used as a set of stream asset IDs already handled, with every value left null. Each
            // stream asset is therefore resolved and updated only once, no matter how many of its
            // parts appear in the list.
            Hashtable modified = new Hashtable();
            for (int i = 0; i < modifiedObjList.Count; ++i)
            {
                IAssetObject asset = null;
                Int64 parentId = -1;
                ObjectInfo objIf = (ObjectInfo)modifiedObjList[i];
                switch (objIf.ObjectType)
                {
                    // A PG or IG stream asset in the list is fetched directly, unless its ID was
                    // already collected.
                    case ObjectType.PG:    // PG StreamAsset
                    case ObjectType.IG:    // IG StreamAsset
                        if (!modified.ContainsKey(objIf.ObjectID))
                        {
                            asset = (IAssetObject)m_pmng.GetAsset(objIf.ObjectID, objIf.ObjectType);
                        }
                        break;
                    // Epochs, display sets and pages are walked up to their PG ancestor. For
                    // example, a PGEpoch and a PGPage under the same PG both resolve to that PG's
                    // ID: the first fetches the asset, and the second finds the ID in modified and
                    // is skipped.
                    case ObjectType.PGEpoch:		// PG Page
                    case ObjectType.PGDisplaySet:		// PG DisplaySet
                    case ObjectType.PGPage:		// PG WindowDefinitionSegment
                        if (m_pmng.GetParentObjectIDReflexive(objIf.ObjectID, ObjectType.PG, out parentId)
                            && !modified.ContainsKey(parentId))
                        {
                            asset = (IAssetObject)m_pmng.GetAsset(parentId, ObjectType.PG);
                        }
                        break;
                    case ObjectType.IGEpoch:		// IG Page
                    case ObjectType.IGDisplaySet:		// IG DisplaySet
                        if (m_pmng.GetParentObjectIDReflexive(objIf.ObjectID, ObjectType.IG, out parentId)
                            && !modified.ContainsKey(parentId))
                        {
                            asset = (IAssetObject)m_pmng.GetAsset(parentId, ObjectType.IG);
                        }
                        break;
                }
                // Types outside the switch, and objects whose asset or parent is not found, leave
                // asset null and are ignored. A found asset is marked handled even when it is
                // unreferenced, so it is not fetched again.
                if (null != asset)
                {
                    modified.Add(asset.ID, null);
                    // Assets that are not referenced are recorded in modified but not updated.
                    if (true == m_pmng.IsAssetReferenced(asset.ID))
                    {
                        streamList.Add(asset);
                    }
                }
            }

            // update referenced asset
            for (int i = 0; i < streamList.Count; ++i)
            {
                IAssetObject asset = (IAssetObject)streamList[i];
                // Calls the three-argument overload with a null second argument and false. The
                // first failure stops the loop and its result is returned, so later assets are not
                // processed.
                ret = UpdateObjTimeWithUpdatingAsset(asset, null, false);
                if (AuthAppResultCode.Success != ret.Code)
                {
                    break;
                }
            }
            // With nothing to update, ret still holds its initial Error, so Success is set here.
            // Otherwise ret is the result of the last overload call.
            if (0 == streamList.Count)
            {
                ret.Code = AuthAppResultCode.Success;
            }
            return ret;
        }

        /// <summary>
        /// Applies one epoch, display set, page or dialog presentation change to a stream asset and
        /// hands the edited asset back through newStreamAsset. When newStreamAsset is null, the
        /// asset is fetched from the project manager by streamAsset's ID and type. Passing the
        /// returned object back in makes later calls edit that same instance. ILVD types succeed
        /// without any change, and any other type yields Error. streamAsset must not be null.
        /// </summary>
        private AuthAppResult UpdateGraphicStream(IAssetObject graphicAsset, AbstractAsset streamAsset, ref AbstractAsset newStreamAsset, bool isRemove)
        {
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            if (ObjectType.PG == streamAsset.ObjectType)			// PG StreamAsset
            {
                PGAsset pgAsset;
                if (null == newStreamAsset)
                {
                    // PG assets are fetched with GetAssetWithInstance and the argument 2 as
                    // written, while the IG and TextST branches below use GetAsset.
                    pgAsset = (PGAsset)m_pmng.GetAssetWithInstance(streamAsset.ID, streamAsset.ObjectType, 2);
                    if (null == pgAsset)
                    {
                        return ret;
                    }
                }
                else
                {
                    pgAsset = (PGAsset)newStreamAsset;
                }
                ret = UpdatePGStream(graphicAsset, pgAsset, isRemove);
                if (AuthAppResultCode.Success != ret.Code)
                {
                    return ret;
                }
                // The ref parameter is set only after the helper succeeds. On failure the caller's
                // reference is left as it was.
                newStreamAsset = pgAsset;

            }
            else if (ObjectType.IG == streamAsset.ObjectType)		// IG StreamAsset
            {
                IGAsset igAsset;
                if (null == newStreamAsset)
                {
                    igAsset = (IGAsset)m_pmng.GetAsset(streamAsset.ID, streamAsset.ObjectType);
                    if (null == igAsset)
                    {
                        return ret;
                    }
                }
                else
                {
                    igAsset = (IGAsset)newStreamAsset;
                }
                ret = UpdateIGStream(graphicAsset, igAsset, isRemove);
                if (AuthAppResultCode.Success != ret.Code)
                {
                    return ret;
                }
                newStreamAsset = igAsset;

            }
            else if (ObjectType.TextST == streamAsset.ObjectType)	// TextST StreamAsset
            {
                TextSTAsset textSTAsset;
                if (null == newStreamAsset)
                {
                    textSTAsset = (TextSTAsset)m_pmng.GetAsset(streamAsset.ID, streamAsset.ObjectType);
                    if (null == textSTAsset)
                    {
                        return ret;
                    }
                }
                else
                {
                    textSTAsset = (TextSTAsset)newStreamAsset;
                }
                ret = UpdateTextSTStream(graphicAsset, textSTAsset, isRemove);
                if (AuthAppResultCode.Success != ret.Code)
                {
                    return ret;
                }
                newStreamAsset = textSTAsset;
            }
            else if (ObjectType.ASSET_STREAM_ILVD == streamAsset.ObjectType		// External ILVD StreamAsset
                || ObjectType.ASSET_STREAM_ILVD_DISCOVERY_STATE == streamAsset.ObjectType)		// Discovery StreamAsset
            {
                // do nothing
                ret.Code = AuthAppResultCode.Success;
                return ret;
            }
            // Reached after a successful PG, IG or TextST update, or with Error for an unhandled
            // stream type. In either case a non-null working asset is flagged IsVirtual.
            if (null != newStreamAsset)
            {
                newStreamAsset.IsVirtual = true;
            }
            return ret;
        }

        /// <summary>
        /// Edits pgAsset in place. With isRemove, a PGEpoch is removed by its ID, or a PGDisplaySet
        /// is removed from the epoch its ParentObjectID names. Otherwise only a page is handled: it
        /// becomes the Page of the display set its ParentObjectID names, searched across all
        /// epochs. Start and end times are recomputed afterwards whatever the branch did.
        /// </summary>
        private AuthAppResult UpdatePGStream(IAssetObject graphicAsset, PGAsset pgAsset, bool isRemove)
        {
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            // update pgAsset
            if (isRemove)
            {
                if (ObjectType.PGEpoch == graphicAsset.ObjectType)
                {
                    if (pgAsset.RemoveEpochByAssetID(graphicAsset.ID))
                    {
                        ret.Code = AuthAppResultCode.Success;
                    }
                }
                else if (ObjectType.PGDisplaySet == graphicAsset.ObjectType)
                {
                    for (int i = 0; i < pgAsset.NumberOfEpochs; i++)
                    {
                        PGEpoch epoch = (PGEpoch)((GraphBaseAsset)pgAsset).Epochs[i];
                        if (((AbstractAsset)epoch).ID == graphicAsset.ParentObjectID
                            && ((IGPGEpoch)epoch).RemoveDisplaySetByAssetID(graphicAsset.ID))
                        {
                            ret.Code = AuthAppResultCode.Success;
                            break;
                        }
                    }
                }
            }
            else//For page update, don't need to remove and add  page to create new reference for ed
            {
                // The type code must be PGPage and the object must be a
                // PGPage; both must hold or nothing is updated and the result stays a failure.
                if (ObjectType.PGPage == graphicAsset.ObjectType
                    && graphicAsset is PGPage)
                {
                    // The outer loop breaks as soon as the inner one succeeds, so only the first
                    // display set with a matching ID gets the page.
                    for (int j = 0; j < ((GraphBaseAsset)pgAsset).Epochs.Count; j++)
                    {
                        PGEpoch epoch = (PGEpoch)((GraphBaseAsset)pgAsset).Epochs[j];
                        for (int i = 0; i < ((IGPGEpoch)epoch).DisplaySets.Count; i++)
                        {
                            PGDisplaySet ed = (PGDisplaySet)((IGPGEpoch)epoch).DisplaySets[i];
                            if (((AbstractAsset)ed).ID == graphicAsset.ParentObjectID)
                            {
                                ed.Page = (PGPage)graphicAsset;
                                ret.Code = AuthAppResultCode.Success;
                                break;
                            }
                        }
                        if (ret.Code == AuthAppResultCode.Success)
                        {
                            break;
                        }
                    }
                }
            }
            ((GraphBaseAsset)pgAsset).IsVirtual = true;
            // Runs even when nothing was matched or removed. It can only turn a Success into
            // Error, never an Error into Success.
            if (!pgAsset.UpdateStartEndTime())
            {
                ret.Code = AuthAppResultCode.Error;
            }
            return ret;
        }

        /// <summary>
        /// IG counterpart of UpdatePGStream, with the same two removal cases. An update replaces a
        /// whole IGDisplaySet: the epoch named by its ParentObjectID is searched for the display
        /// set with the same ID. That set is removed and the given one is inserted at the same
        /// index, so the display set order is kept.
        /// </summary>
        private AuthAppResult UpdateIGStream(IAssetObject graphicAsset, IGAsset igAsset, bool isRemove)
        {
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            // update igAsset
            if (isRemove)
            {
                if (ObjectType.IGEpoch == graphicAsset.ObjectType)
                {
                    if (igAsset.RemoveEpochByAssetID(graphicAsset.ID))
                    {
                        ret.Code = AuthAppResultCode.Success;
                    }
                }
                else if (ObjectType.IGDisplaySet == graphicAsset.ObjectType)
                {
                    for (int i = 0; i < igAsset.NumberOfEpochs; i++)
                    {
                        IGEpoch epoch = (IGEpoch)((GraphBaseAsset)igAsset).Epochs[i];
                        if (((AbstractAsset)epoch).ID == graphicAsset.ParentObjectID
                            && ((IGPGEpoch)epoch).RemoveDisplaySetByAssetID(graphicAsset.ID))
                        {
                            ret.Code = AuthAppResultCode.Success;
                            break;
                        }
                    }
                }
            }
            else
            {
                if (ObjectType.IGDisplaySet == graphicAsset.ObjectType
                    && graphicAsset is IGDisplaySet)
                {
                    for (int j = 0; j < ((GraphBaseAsset)igAsset).Epochs.Count; j++)
                    {
                        IGEpoch epoch = (IGEpoch)((GraphBaseAsset)igAsset).Epochs[j];
                        if (((AbstractAsset)epoch).ID == graphicAsset.ParentObjectID)
                        {
                            for (int i = 0; i < ((IGPGEpoch)epoch).DisplaySets.Count; i++)
                            {
                                IGDisplaySet ds = (IGDisplaySet)((IGPGEpoch)epoch).DisplaySets[i];
                                if (((AbstractAsset)ds).ID == graphicAsset.ID)
                                {
                                    // RemoveDisplaySet runs first, and InsertDisplaySet runs only
                                    // if the removal succeeded. Both must succeed for Success.
                                    if (((IGPGEpoch)epoch).RemoveDisplaySet(i)
                                        && ((IGPGEpoch)epoch).InsertDisplaySet(i, (IGPGDisplaySet)(IGDisplaySet)graphicAsset))
                                    {
                                        ret.Code = AuthAppResultCode.Success;
                                    }
                                    if (ret.Code == AuthAppResultCode.Success)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        // -1000 is used here as a marker meaning the matching
                                        // display set was found but could not be replaced. It lets
                                        // the outer loop tell this case from no match, stop the
                                        // search, and report plain Error instead of moving on to
                                        // later epochs.
                                        ret.Code = (AuthAppResultCode)(-1000);
                                        break;
                                    }
                                }
                            }
                            // Success or the marker ends the epoch search. With no matching
                            // display set, ret stays Error and the search continues with later
                            // epochs.
                            if (ret.Code == AuthAppResultCode.Success)
                            {
                                break;
                            }
                            else if ((Int32)ret.Code == -1000)
                            {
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
        /// TextST counterpart. Dialog presentations hang directly off the TextST asset, so no
        /// parent ID is consulted. A removal deletes by asset ID. An update swaps the presentation
        /// with the same ID at its own index, so order is kept. Any other graphic type leaves the
        /// result at Error.
        /// </summary>
        private AuthAppResult UpdateTextSTStream(IAssetObject graphicAsset, TextSTAsset textSTAsset, bool isRemove)
        {
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            // update textSTAsset
            if (isRemove)
            {
                if (ObjectType.TextSTDialogPresentation == graphicAsset.ObjectType
                    && textSTAsset.RemoveDialogPresentationByAssetID(graphicAsset.ID))
                {
                    ret.Code = AuthAppResultCode.Success;
                }
            }
            else
            {
                if (ObjectType.TextSTDialogPresentation == graphicAsset.ObjectType
                    && graphicAsset is TextSTDialogPresentation)
                {
                    for (int i = 0; i < textSTAsset.DialogPresentations.Count; i++)
                    {
                        TextSTDialogPresentation dp = (TextSTDialogPresentation)textSTAsset.DialogPresentations[i];
                        if (((AbstractAsset)dp).ID == graphicAsset.ID)
                        {
                            // A failed removal or insertion leaves the loop with ret still Error.
                            if (!textSTAsset.RemoveDialogPresentation(i)
                                || !textSTAsset.InsertDialogPresentation(i, (TextSTDialogPresentation)graphicAsset))
                            {
                                break;
                            }
                            ret.Code = AuthAppResultCode.Success;
                            break;
                        }
                    }
                }
            }
            return ret;
        }

        #region Callback Function
        /// <summary>
        /// Attaches a clip to one angle of a play item. It resolves the play item, its play list
        /// and the clip, validates them with StreamCheckRoutine, applies the change, records the
        /// play item reference on the clip, and writes the play list to the database, in that
        /// order. Each step returns on failure, so a later step runs only after the earlier ones
        /// succeed.
        /// </summary>
        public AuthAppResult AddClipToPlayItem(IAssetObject playItemAsset, Int32 angleIndex, IAssetObject clipInfoAsset, ArrayList selIdxListList)
        {
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            // clear work info for updating play list
            ClearPlayListUpdateInfo();

            if (null == playItemAsset)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return ret;
            }
            PlayListUpdateInfo plUpdateInfo = GetPlayListUpdateInfo(playItemAsset.ParentObjectID);
            PlayItem playItem = null;
            // The play item and clip parameters each accept either the typed object itself or
            // another asset object whose ID is then looked up.
            if (playItemAsset is PlayItem)
            {
                playItem = playItemAsset as PlayItem;
            }
            else
            {
                playItem = (PlayItem)m_pmng.GetPlayItem(playItemAsset.ID);
            }
            if (null == playItem)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return ret;
            }
            // Angle 0 requires the caller's stream selection. For any other angle, the caller's
            // list is ignored and replaced by what ClipStreamLib.GetUsedStreamList returns for
            // this play item.
            if (0 == angleIndex)
            {
                if ( null == selIdxListList )
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return ret;
                }
            }
            else
            {
                // set clip stream for other angle
                selIdxListList = ClipStreamLib.GetUsedStreamList(m_pmng, playItem);
                if (null == selIdxListList)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return ret;
                }
            }
            PlayList playList = GetPlayListProc(playItem.ParentObjectID);
            if (null == playList)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return ret;
            }
            // clipInfoAsset must not be null, since the lookup below reads its ID.
            ClipInfo clipInfo = null;
            if (clipInfoAsset is ClipInfo)
            {
                clipInfo = clipInfoAsset as ClipInfo;
            }
            else
            {
                clipInfo = (ClipInfo)m_pmng.GetClipInfo(clipInfoAsset.ID);
            }
            if (null == clipInfo)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return ret;
            }
            // A refused check returns Error, without a log entry here, before anything has been
            // changed.
            if (false == StreamCheckRoutine.CanAddClipToPlayItem(playList, playItem, angleIndex, clipInfo, selIdxListList, m_pmng))
            {
                return ret; // fail to check
            }

            ret = AssetProc_AddClipToPlayItem(playList, playItem.ID, angleIndex, clipInfo, selIdxListList);
            if (AuthAppResultCode.Success != ret.Code)
            {
                return ret;
            }

            // The clip's reference back to this play list, play item and angle is recorded only
            // after the play list change has succeeded.
            ret = m_pmng.AddPlayItemRefOfClipInfo(clipInfo.ID, playList.ID, playItem.ID, angleIndex);
            if (AuthAppResultCode.Success != ret.Code)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return ret;
            }

            // update database
            ret = DBUpdate_PlayList(playList, false);

            // A database failure is logged and returned. The play list and clip changes made above
            // stay in memory.
            if (AuthAppResultCode.Success != ret.Code)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
            }
            return ret;
        }
        #endregion
    }
    #endregion
}
