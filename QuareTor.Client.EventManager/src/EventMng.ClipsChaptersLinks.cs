/*
 * Applies edits to clips, sub play items, downmix settings, chapter marks and links on movie
 * objects and buttons, wrapping each edit in the same commit-or-roll-back sequence. Every method
 * first refuses to run when m_prgMng.EnableUpdateDB is false, then calls InitRollbackInfo for the
 * object type being edited and has a new StreamEditorEngine or ScenarioEditorEngine make the
 * change. On success it reads the current revision, commits, records an operation event with the
 * old and new revisions, and broadcasts an update or move notice. On failure it calls
 * RollBackSequence and then DiscardChanges. ChangeChapterDuration calls ClearEvent instead of
 * recording an event, and AddLinkToButtonObject may also flag and announce the graphic asset above
 * the button.
 */
using System;
using System.Collections;
using BCCmdSet = QuareTor.Common.Interface.BC_CODE;
using BCParamType = QuareTor.Common.Interface.BCEventReason;
using ProjectState = QuareTor.Client.ProjectManager.ProjectState;
using ProjectManager = QuareTor.Client.ProjectManager.ProjectMng;
using ObjectType = QuareTor.Common.ObjectType;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Common.Error;
using QuareTor.Engine.Data;
using QuareTor.Engine.Stream;
using QuareTor.Engine;
using QuareTor.Objects.Asset;
using QuareTor.Library;
using QuareTor.Library.BD;

using QuareTor.Engine.SubTitle;

using QuareTor.Objects.BD;
using QuareTor.Engine.Scenario;

namespace QuareTor.Client.EventManager
{
    /// <summary>
    /// The EventMng class declaration.
    /// </summary>
    public partial class EventMng
    {
        /// <summary>
        /// Remove clip object from play item object.
        /// </summary>
        /// <param name="clipInfoId">The clip object ID to be removed.</param>
        /// <param name="playItemInfo">The play item object info.</param>
        /// <param name="uiType">The UI type.</param>
        /// <param name="angleIdx">The angle index.</param>
        public QuareTor.Common.Error.AuthAppResult RemoveClipFromPlayItem(long clipInfoId, QuareTor.Common.Interface.IAssetObject playItemInfo, QuareTor.Common.AuthAppUIType uiType, int angleIdx)
        {
            // The guard comes before any rollback setup or engine work, so a project whose
            // database cannot be updated is left untouched and the caller gets
            // ProjectDBStateErrorProc's result.
            if (!m_prgMng.EnableUpdateDB)
                return ProjectDBStateErrorProc();
            // Rollback tracking is started for the PlayItem type before the engine changes
            // anything, so RollBackSequence in the failure branch has a starting point to return
            // to.
            m_prgMng.InitRollbackInfo(ObjectType.PlayItem);
            StreamEditorEngine streamEditorEngine = new StreamEditorEngine(m_prgMng);
            // The engine is built from the same m_prgMng, so its changes stay pending in the
            // project manager until CommitChanges or DiscardChanges decides their fate.
            AuthAppResult result = streamEditorEngine.RemoveClipFromPlayItem(playItemInfo, angleIdx, clipInfoId);
            if (result.IsResultSuccess)
            {
                // The revision is read before CommitChanges, so rev is the state before this edit
                // and newRev is the value CommitChanges returns; AddEvent receives both as the
                // revision pair for this one operation.
                int rev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                // The event payload names the removed clip; Param holds angleIdx rather than a
                // clip index, so listeners learn which angle of the play item lost the clip.
                ObjectInfo parentObjInfo = new ObjectInfo(ObjectType.ClipInfo, clipInfoId);
                parentObjInfo.Param = angleIdx;
                BCEventParams param = new BCEventParams(BCEventReason.Removed);
                param.Param = parentObjInfo;
                // The event is recorded before the broadcast, and both use the same BCEventParams
                // instance, so the recorded operation and the notice describe the same change.
                m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.PlayItem, playItemInfo.ID, param, rev, newRev);
                SendBCEvent(BCCmdSet.OBJECT_UPDATED, ObjectType.PlayItem, playItemInfo.ID, uiType, param);
            }
            else
            {
                // Rollback runs before discard. RollBackSequence works from the rollback info set
                // up at the start, and DiscardChanges then drops the pending edits. In both
                // branches the engine's result is returned unchanged.
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return result;
        }
        /// <summary>
        /// Add clip object to sub play item object.
        /// </summary>
        /// <param name="clipInfoId">The clip object ID to be added.</param>
        /// <param name="clipIdx">The clip index.</param>
        /// <param name="subPlayItemInfo">The sub play item object info.</param>
        /// <param name="playListId">The playlist ID.</param>
        /// <param name="subPathIdx">The sub path index.</param>
        /// <param name="uiType">The UI type.</param>
        /// <param name="selectedEsIdxList">The elementary stream index list to be added.</param>
        public QuareTor.Common.Error.AuthAppResult AddClipToSubPlayItem(long clipInfoId, int clipIdx, QuareTor.Common.Interface.IAssetObject subPlayItemInfo, long playListId, int subPathIdx, QuareTor.Common.AuthAppUIType uiType, ArrayList selectedEsIdxList)
        {
            if (!m_prgMng.EnableUpdateDB)
                return ProjectDBStateErrorProc();
            // Rollback tracking is keyed to SubPlayItem here, not PlayItem, because the object
            // being edited is the sub play item.
            m_prgMng.InitRollbackInfo(ObjectType.SubPlayItem);
            StreamEditorEngine streamEditorEngine = new StreamEditorEngine(m_prgMng);
            // This overload gives the engine only the playlist, sub path, sub play item, clip and
            // selected stream indices; the overload below also passes a play item index and
            // offset.
            AuthAppResult result = streamEditorEngine.AddClipToSubPlayItem(playListId, subPathIdx, subPlayItemInfo, clipInfoId, selectedEsIdxList);
            if (result.IsResultSuccess)
            {
                int rev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                ObjectInfo parentObjInfo = new ObjectInfo(ObjectType.ClipInfo, clipInfoId);
                // Here Param carries clipIdx, the clip's index as supplied by the caller, with
                // reason Added, so listeners can place the new clip inside the sub play item.
                parentObjInfo.Param = clipIdx;
                BCEventParams param = new BCEventParams(BCEventReason.Added);
                param.Param = parentObjInfo;
                // The event is filed under the sub play item's ID, not the clip's, because the sub
                // play item is the object that changed.
                m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.SubPlayItem, subPlayItemInfo.ID, param, rev, newRev);
                SendBCEvent(BCCmdSet.OBJECT_UPDATED, ObjectType.SubPlayItem, subPlayItemInfo.ID, uiType, param);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return result;
        }

        /// <summary>
        /// Add clip object to sub play item object.
        /// </summary>
        /// <param name="clipInfoId">The clip object ID to be added.</param>
        /// <param name="clipIdx">The clip index.</param>
        /// <param name="subPlayItemInfo">The sub play item object info.</param>
        /// <param name="playListId">The playlist ID.</param>
        /// <param name="subPathIdx">The sub path index.</param>
        /// <param name="playItemIdx">The play item index.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="uiType">The UI type.</param>
        /// <param name="selectedEsIdxList">The elementary stream index list to be added.</param>
        public QuareTor.Common.Error.AuthAppResult AddClipToSubPlayItem(long clipInfoId, int clipIdx, QuareTor.Common.Interface.IAssetObject subPlayItemInfo, long playListId, int subPathIdx, int playItemIdx, uint offset, QuareTor.Common.AuthAppUIType uiType, ArrayList selectedEsIdxList)
        {
            if (!m_prgMng.EnableUpdateDB)
                return ProjectDBStateErrorProc();
            // Same sequence as the shorter overload. Only the engine call differs, as it also
            // receives playItemIdx and offset.
            m_prgMng.InitRollbackInfo(ObjectType.SubPlayItem);
            StreamEditorEngine streamEditorEngine = new StreamEditorEngine(m_prgMng);
            // playItemIdx and offset go straight to the engine; offset is a uint, so negative
            // values cannot be expressed at this level.
            AuthAppResult result = streamEditorEngine.AddClipToSubPlayItem(playListId, subPathIdx, subPlayItemInfo, clipInfoId, playItemIdx, offset, selectedEsIdxList);
            if (result.IsResultSuccess)
            {
                int rev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                ObjectInfo parentObjInfo = new ObjectInfo(ObjectType.ClipInfo, clipInfoId);
                // Param is clipIdx, as in the shorter overload, so listeners cannot tell from the
                // event which overload was used.
                parentObjInfo.Param = clipIdx;
                BCEventParams param = new BCEventParams(BCEventReason.Added);
                param.Param = parentObjInfo;            
                m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.SubPlayItem, subPlayItemInfo.ID, param, rev, newRev);
                SendBCEvent(BCCmdSet.OBJECT_UPDATED, ObjectType.SubPlayItem, subPlayItemInfo.ID, uiType, param);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return result;
        }

        /// <summary>
        /// Removes a clip from a sub play item with the same commit-or-roll-back sequence as the
        /// add methods. The engine gets only the sub play item and clip ID; clipIdx is used only
        /// for the Removed event payload.
        /// </summary>
        public QuareTor.Common.Error.AuthAppResult RemoveClipFromSubPlayItem(long clipInfoId, int clipIdx, QuareTor.Common.Interface.IAssetObject subPlayItemInfo, QuareTor.Common.AuthAppUIType uiType)
        {
            if (!m_prgMng.EnableUpdateDB)
                return ProjectDBStateErrorProc();
            m_prgMng.InitRollbackInfo(ObjectType.SubPlayItem);
            StreamEditorEngine streamEditorEngine = new StreamEditorEngine(m_prgMng);
            // clipIdx is not passed to the engine, so the engine finds the clip by clipInfoId
            // alone.
            AuthAppResult result = streamEditorEngine.RemoveClipFromSubPlayItem(subPlayItemInfo, clipInfoId);
            if (result.IsResultSuccess)
            {
                int rev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                ObjectInfo parentObjInfo = new ObjectInfo(ObjectType.ClipInfo, clipInfoId);
                // The index put into the event comes from the caller, so it matches the sub play
                // item only if the caller's value is correct.
                parentObjInfo.Param = clipIdx;
                BCEventParams param = new BCEventParams(BCEventReason.Removed);
                param.Param = parentObjInfo;
                m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.SubPlayItem, subPlayItemInfo.ID, param , rev, newRev);
                SendBCEvent(BCCmdSet.OBJECT_UPDATED, ObjectType.SubPlayItem, subPlayItemInfo.ID, uiType, param);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return result;
        }


        /// <summary>
        /// Select clip to playitem
        /// </summary>
        /// <param name="clipInfoId">The clip object ID.</param>
        /// <param name="playItemInfo">The play item object info.</param>
        /// <param name="uiType">The UI type.</param>
        /// <param name="selectedEsIdxList">The elementary stream index list to be selected.</param>
        public QuareTor.Common.Error.AuthAppResult SelectStreamInPlayItem(long clipInfoId, QuareTor.Common.Interface.IAssetObject playItemInfo, QuareTor.Common.AuthAppUIType uiType, ArrayList selectedEsIdxList)
        {
            if (!m_prgMng.EnableUpdateDB)
                return ProjectDBStateErrorProc();
            // Stream selection changes the play item, so rollback tracking starts for the PlayItem
            // type.
            m_prgMng.InitRollbackInfo(ObjectType.PlayItem);
            StreamEditorEngine streamEditorEngine = new StreamEditorEngine(m_prgMng);                      
            // The engine receives the play item, the clip ID and the list of elementary stream
            // indices to select.
            AuthAppResult result = streamEditorEngine.SelectESInPlayItem(playItemInfo, clipInfoId, selectedEsIdxList);
            if (result.IsResultSuccess)
            {
                int rev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                ObjectInfo parentObjInfo = new ObjectInfo(ObjectType.ClipInfo, clipInfoId);
                // Param is fixed at 0, so the event always reports angle 0, whichever angle the
                // selection was meant for.
                parentObjInfo.Param = 0; // refers to angle 0 only.
	            // The Changed reason carries the "SelectES" tag, which marks this event as a
	            // stream-selection change rather than another kind of Changed event.
	            BCEventParams param = new BCEventParams(BCEventReason.Changed, "SelectES");
	            param.Param = parentObjInfo;
                m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.PlayItem, playItemInfo.ID, param, rev, newRev);
                SendBCEvent(BCCmdSet.OBJECT_UPDATED, ObjectType.PlayItem, playItemInfo.ID, uiType, param);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return result;
        }
        /// <summary>
        /// Select clip to sub-playitem
        /// </summary>
        /// <param name="clipInfoId">The clip object ID.</param>
        /// <param name="subPlayItemInfo">The sub play item object info.</param>
        /// <param name="playListId">The playlist ID.</param>
        /// <param name="subPathIdx">The sub path index.</param>
        /// <param name="uiType">The UI type.</param>
        /// <param name="selectedEsIdxList">The elementary stream index list to be selected.</param>
        public QuareTor.Common.Error.AuthAppResult SelectStreamInSubPlayItem(long clipInfoId, QuareTor.Common.Interface.IAssetObject subPlayItemInfo, 
                long playListId, int subPathIdx, QuareTor.Common.AuthAppUIType uiType, ArrayList selectedEsIdxList)
        {
            if (!m_prgMng.EnableUpdateDB)
                return ProjectDBStateErrorProc();
            // Rollback tracking is for SubPlayItem, matching the object edited by
            // SelectESInSubPlayItem.
            m_prgMng.InitRollbackInfo(ObjectType.SubPlayItem);
            StreamEditorEngine streamEditorEngine = new StreamEditorEngine(m_prgMng);
            // Unlike the play item version, the engine also needs the playlist ID and sub path
            // index to locate the sub play item.
            AuthAppResult result = streamEditorEngine.SelectESInSubPlayItem(playListId, subPathIdx, subPlayItemInfo, clipInfoId, selectedEsIdxList);
            if (result.IsResultSuccess)
            {
                int rev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                // No Param is set on this ObjectInfo, unlike the play item version, which sets it
                // to 0; listeners get only the clip type and ID.
                ObjectInfo parentObjInfo = new ObjectInfo(ObjectType.ClipInfo, clipInfoId);
                BCEventParams param = new BCEventParams(BCEventReason.Changed, "SelectES");
	            param.Param = parentObjInfo;
                m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.SubPlayItem, subPlayItemInfo.ID, param, rev, newRev);
                SendBCEvent(BCCmdSet.OBJECT_UPDATED, ObjectType.SubPlayItem, subPlayItemInfo.ID, uiType, param);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return result;
        }
        /// <summary>
        /// Set the primary audio streams to be mixed with the secondary audio stream.
        /// </summary>
        /// <param name="subPlayItemInfo">The sub play item object info.</param>
        /// <param name="secAudioIdx">The secondary audio index.</param>
        /// <param name="priAudioIdxList">The primary audio index list.</param>
        /// <param name="uiType">The UI type.</param>
        public QuareTor.Common.Error.AuthAppResult SetMixingPriAudioStreamWithSecAudio(QuareTor.Common.Interface.IAssetObject subPlayItemInfo, int secAudioIdx, 
            ArrayList priAudioIdxList, QuareTor.Common.AuthAppUIType uiType)
        {
            if (!m_prgMng.EnableUpdateDB)
                return ProjectDBStateErrorProc();
            // Mixing settings are stored on the sub play item, so rollback tracking starts for
            // SubPlayItem.
            m_prgMng.InitRollbackInfo(ObjectType.SubPlayItem);
            StreamEditorEngine streamEditorEngine = new StreamEditorEngine(m_prgMng);
            // The engine receives the secondary audio index and the list of primary audio indices
            // to mix with it.
            AuthAppResult result = streamEditorEngine.SetMixingPriAudioStreamWithSecAudio(subPlayItemInfo, secAudioIdx, priAudioIdxList);
            if (result.IsResultSuccess)
            {
                int rev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                // The payload is the plain secondary audio index as an int, not an ObjectInfo.
                // Listeners handling the "Mixing" tag must unbox an int from Param.
                BCEventParams param = new BCEventParams(BCEventReason.Changed, "Mixing");
	            param.Param = secAudioIdx;
                m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.SubPlayItem, subPlayItemInfo.ID, param, rev, newRev);
                SendBCEvent(BCCmdSet.OBJECT_UPDATED, ObjectType.SubPlayItem, subPlayItemInfo.ID, uiType, param);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return result;
        }
        /// <summary>
        /// Sets which secondary audio and PG/text subtitle streams combine with one secondary video
        /// stream of a sub play item. It uses the commit-or-roll-back sequence and announces a
        /// "Combine" change whose Param is the secondary video index.
        /// </summary>
        public QuareTor.Common.Error.AuthAppResult SetCombinationStreamWithSecVideo(QuareTor.Common.Interface.IAssetObject subPlayItemInfo, int secVideoIdx, 
            ArrayList secAudioIdxList, ArrayList pgTextstIdxList, QuareTor.Common.AuthAppUIType uiType)
        {
            if (!m_prgMng.EnableUpdateDB)
                return ProjectDBStateErrorProc();
            m_prgMng.InitRollbackInfo(ObjectType.SubPlayItem);
            StreamEditorEngine streamEditorEngine = new StreamEditorEngine(m_prgMng);
            // Both index lists go to the engine together, so one commit covers the audio and
            // subtitle combinations for secVideoIdx.
            AuthAppResult result = streamEditorEngine.SetCombinationStreamWithSecVideo(subPlayItemInfo, secVideoIdx, secAudioIdxList, pgTextstIdxList);
            if (result.IsResultSuccess)
            {
                int rev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
	            // Like "Mixing", the "Combine" tag comes with a bare int Param, here the secondary
	            // video index.
	            BCEventParams param = new BCEventParams(BCEventReason.Changed, "Combine");
                param.Param = secVideoIdx;
                m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.SubPlayItem, subPlayItemInfo.ID, param, rev, newRev);
                SendBCEvent(BCCmdSet.OBJECT_UPDATED, ObjectType.SubPlayItem, subPlayItemInfo.ID, uiType, param);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return result;
        }

        /// <summary>
        /// Add the setting of downmixing to reference Clip.
        /// </summary>
        /// <param name="clipInfoId">The Clip object ID.</param>
        /// <param name="entry">the setting of downmixing.</param>
        /// <param name="uiType">The UI type.</param>
        public QuareTor.Common.Error.AuthAppResult AddDownMixingSettingToClip(long clipInfoId, QuareTor.Objects.BD.DownMixCoefficient.CoefficientEntry entry, QuareTor.Common.AuthAppUIType uiType)
        {
            if (!m_prgMng.EnableUpdateDB)
                return ProjectDBStateErrorProc();
            // Downmix settings belong to the clip, so rollback tracking and the event both use the
            // ClipInfo type and clipInfoId.
            m_prgMng.InitRollbackInfo(ObjectType.ClipInfo);
            StreamEditorEngine streamEditorEngine = new StreamEditorEngine(m_prgMng);
            // The whole CoefficientEntry goes to the engine; what it checks in the entry is
            // decided there.
            AuthAppResult result = streamEditorEngine.AddDownMixingSettingToClip(clipInfoId, entry);
            if (result.IsResultSuccess)
            {
                int rev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                // The Added reason with the "DownMix" tag, together with the Changed and Removed
                // versions in the two methods below, lets listeners tell the three downmix
                // operations apart on the same clip.
                BCEventParams param = new BCEventParams(BCEventReason.Added, "DownMix");
                // RefToStreamIndex is cast to int for the payload, so listeners get the index of
                // the stream the setting refers to, not the entry itself.
                param.Param = (int)entry.RefToStreamIndex;
                m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.ClipInfo, clipInfoId, param, rev, newRev);
                SendBCEvent(BCCmdSet.OBJECT_UPDATED, ObjectType.ClipInfo, clipInfoId, uiType, param);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return result;
        }

        /// <summary>
        /// Update the setting of downmixing to reference Clip.
        /// </summary>
        /// <param name="clipInfoId">The Clip object ID.</param>
        /// <param name="entry">the setting of downmixing.</param>
        /// <param name="uiType">The UI type.</param>
        public QuareTor.Common.Error.AuthAppResult UpdateDownMixingSettingInClip(long clipInfoId, QuareTor.Objects.BD.DownMixCoefficient.CoefficientEntry entry, QuareTor.Common.AuthAppUIType uiType)
        {
            if (!m_prgMng.EnableUpdateDB)
                return ProjectDBStateErrorProc();
            // Same sequence as adding a downmix setting. Only the engine call and the Changed
            // reason differ.
            m_prgMng.InitRollbackInfo(ObjectType.ClipInfo);
            StreamEditorEngine streamEditorEngine = new StreamEditorEngine(m_prgMng);
            AuthAppResult result = streamEditorEngine.UpdateDownMixingSettingInClip(clipInfoId, entry);
            if (result.IsResultSuccess)
            {
                int rev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                BCEventParams param = new BCEventParams(BCEventReason.Changed, "DownMix");
                // The stream index comes from the entry passed in, so the event names the stream
                // of the updated entry.
                param.Param = (int)entry.RefToStreamIndex;
                m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.ClipInfo, clipInfoId, param, rev, newRev);
                SendBCEvent(BCCmdSet.OBJECT_UPDATED, ObjectType.ClipInfo, clipInfoId, uiType, param);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return result;
        }

        /// <summary>
        /// Remove the setting of downmixing from Clip.
        /// </summary>
        /// <param name="clipInfoId">The Clip object ID.</param>
        /// <param name="entry">The downmixing setting to remove.</param>
        /// <param name="uiType">The UI type.</param>
        public QuareTor.Common.Error.AuthAppResult RemoveDownMixingSettingFromClip(long clipInfoId, QuareTor.Objects.BD.DownMixCoefficient.CoefficientEntry entry, QuareTor.Common.AuthAppUIType uiType)
        {
            if (!m_prgMng.EnableUpdateDB)
                return ProjectDBStateErrorProc();
            // Removal follows the same ClipInfo rollback scope as add and update.
            m_prgMng.InitRollbackInfo(ObjectType.ClipInfo);
            StreamEditorEngine streamEditorEngine = new StreamEditorEngine(m_prgMng);
            AuthAppResult result = streamEditorEngine.RemoveDownMixingSettingFromClip(clipInfoId, entry);
            if (result.IsResultSuccess)
            {
                int rev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                BCEventParams param = new BCEventParams(BCEventReason.Removed, "DownMix");
                // The payload is taken from the entry the caller passed in, so listeners learn the
                // stream index even after the setting is gone.
                param.Param = (int)entry.RefToStreamIndex;
                m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.ClipInfo, clipInfoId, param, rev, newRev);
                SendBCEvent(BCCmdSet.OBJECT_UPDATED, ObjectType.ClipInfo, clipInfoId, uiType, param);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return result;
        }

        # region move clip & chapter
        /// <summary>
        /// Move clip.
        /// </summary>
        /// <param name="clipInfo">The clip object info.</param>
        /// <param name="dstFolderId">The destination folder ID to be moved.</param>
        /// <param name="uiType">The UI type.</param>
        public QuareTor.Common.Error.AuthAppResult MoveClip(QuareTor.Common.Interface.IAssetObject clipInfo, long dstFolderId,
            QuareTor.Common.AuthAppUIType uiType)
        {
            if (!m_prgMng.EnableUpdateDB)
                return ProjectDBStateErrorProc();
            // A move changes the clip's folder, so rollback tracking covers ClipInfo.
            m_prgMng.InitRollbackInfo(ObjectType.ClipInfo);

            StreamEditorEngine streamEditorEngine = new StreamEditorEngine(m_prgMng);
            AuthAppResult result = streamEditorEngine.MoveClip(clipInfo, dstFolderId);
            if (result.IsResultSuccess)
            {
                int rev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                // A move is recorded as EventType.Move with a null payload; the clip ID and
                // revision pair are all the event holds.
                m_operateMng.AddEvent(EventType.Move, uiType, ObjectType.ClipInfo, clipInfo.ID, null,
                    rev, newRev);
                // The OBJECT_MOVED command is used here instead of OBJECT_UPDATED, and no
                // parameter object is passed.
                SendBCEvent(BCCmdSet.OBJECT_MOVED, ObjectType.ClipInfo, clipInfo.ID, uiType);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return result;
        }
        /// <summary>
        /// Change the Chapter pointed
        /// </summary>
        /// <param name="plmarkInfo">The playlist mark info.</param>
        /// <param name="plmarkIdx">The playlist mark index.</param>
        /// <param name="markTimeStamp">The mark time stamp.</param>
        /// <param name="uiType">The UI Type.</param>
        public QuareTor.Common.Error.AuthAppResult ChangeChapterPoint(QuareTor.Common.Interface.IAssetObject plmarkInfo,
            int plmarkIdx, uint markTimeStamp, QuareTor.Common.AuthAppUIType uiType)
        {
            if (!m_prgMng.EnableUpdateDB)
                return ProjectDBStateErrorProc();
            // Chapter marks are tracked under PlayListMarkData for rollback.
            m_prgMng.InitRollbackInfo(ObjectType.PlayListMarkData);

            StreamEditorEngine streamEditorEngine = new StreamEditorEngine(m_prgMng);
            // The engine gets the mark's parent object ID, not the mark's own ID, plus the mark
            // index and new time stamp.
            AuthAppResult result = streamEditorEngine.ChangePLMark(plmarkInfo.ParentObjectID, plmarkIdx, markTimeStamp);
            if (result.IsResultSuccess)
            {
                int rev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                // Type and ID for the event come from plmarkInfo, so listeners see the mark itself
                // as moved even though the engine was addressed through its parent.
                m_operateMng.AddEvent(EventType.Move, uiType, plmarkInfo.ObjectType, 
                    plmarkInfo.ID, null, rev, newRev);
                SendBCEvent(BCCmdSet.OBJECT_MOVED, plmarkInfo.ObjectType, plmarkInfo.ID, uiType);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return result;
        }

        /// <summary>
        /// Import Chapter data
        /// </summary>
        /// <param name="playListId">The playlist ID.</param>
        /// <param name="playItemIdx">The play item index.</param>
        /// <param name="pluginIdx">The plugin index.</param>
        /// <param name="chapterFilePath">The chapter file path.</param>
        /// <param name="uiType">The UI Type.</param>
        public AuthAppResult ImportChapterFile(long playListId, int playItemIdx, int pluginIdx, string chapterFilePath, QuareTor.Common.AuthAppUIType uiType)
        {
            if (!m_prgMng.EnableUpdateDB)
                return ProjectDBStateErrorProc();
            // Importing chapters changes the playlist, so rollback scope and the event both use
            // the PlayList type and playListId.
            m_prgMng.InitRollbackInfo(ObjectType.PlayList);

            StreamEditorEngine streamEditorEngine = new StreamEditorEngine(m_prgMng);
            // The file path and plugin index go straight to the engine. Any failure there, such as
            // a read or parse error, comes back in result and leads to rollback and discard.
            AuthAppResult result = streamEditorEngine.ImportChapterFile(playListId, playItemIdx, pluginIdx, chapterFilePath);
            if (result.IsResultSuccess)
            {
                int rev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                // BCParamType is an alias for BCEventReason, so this is the same Changed reason as
                // elsewhere, tagged "ChapterImport".
                BCEventParams param = new BCEventParams(BCParamType.Changed, "ChapterImport");
                // Param is the play item index the chapters were imported for, so listeners can
                // limit their refresh to that item.
                param.Param = playItemIdx;
                m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.PlayList, playListId, param, rev, newRev);
                SendBCEvent(BCCmdSet.OBJECT_UPDATED, ObjectType.PlayList, playListId, uiType, param);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return result;
        }

        /// <summary>
        /// Change the Chapter Duration
        /// </summary>
        /// <param name="plmarkInfo">The playlist mark info.</param>
        /// <param name="plmarkIdx">The playlist mark index.</param>
        /// <param name="plmarkIdxInPi">The playlist mark index in the play item.</param>
        /// <param name="videoObjId">The video object ID.</param>
        /// <param name="duration">The duration.</param>
        /// <param name="uiType">The UI Type.</param>
        public QuareTor.Common.Error.AuthAppResult ChangeChapterDuration(QuareTor.Common.Interface.IAssetObject plmarkInfo,
                int plmarkIdx, int plmarkIdxInPi, long videoObjId, ulong duration, QuareTor.Common.AuthAppUIType uiType)
        {
            if (!m_prgMng.EnableUpdateDB)
                return ProjectDBStateErrorProc();
            // Rollback tracking is for PlayListMarkData, as in ChangeChapterPoint.
            m_prgMng.InitRollbackInfo(ObjectType.PlayListMarkData);

            StreamEditorEngine streamEditorEngine = new StreamEditorEngine(m_prgMng);
            long playlistId;
            AuthAppResult result = streamEditorEngine.ChangePLMarkDuration(plmarkInfo.ParentObjectID,
                plmarkIdx, plmarkIdxInPi, duration, out playlistId);
            if (result.IsResultSuccess)
            {
                // The revision is neither read before nor taken from CommitChanges, and ClearEvent
                // is called instead of m_operateMng.AddEvent, so this edit records no event with a
                // revision pair.
                m_prgMng.CommitChanges();
                ClearEvent();
                BCEventParams param = new BCEventParams(BCParamType.Changed, "Duration");
                // Param holds videoObjId, a long, so listeners of the "Duration" tag must unbox a
                // long here, not an int.
                param.Param = videoObjId;
                // The notice pairs the mark's object type with the playlist ID from the engine,
                // not with plmarkInfo.ID, so listeners key on the playlist.
                SendBCEvent(BCCmdSet.OBJECT_UPDATED, plmarkInfo.ObjectType, playlistId, uiType, param);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return result;
        }
        
        #endregion

        #region Add LInk To Object
        
        /// <summary>
        /// Add the link to Movie Object.
        /// </summary>
        /// <param name="movieObjectId">The Movie Object ID.</param>
        /// <param name="dstObject">The destination object.</param>
        /// <param name="dstIndex">The dstIndex</param>
        /// <param name="branchType">The Branchtype.</param>
        /// <param name="uiType">The UI type.</param>
        public QuareTor.Common.Error.AuthAppResult AddLinkToMovieObject(long movieObjectId, QuareTor.Common.Interface.IAssetObject dstObject, int dstIndex,
             BranchType branchType, QuareTor.Common.AuthAppUIType uiType)
        {
            if (!m_prgMng.EnableUpdateDB)
                return ProjectDBStateErrorProc();
            // Links are stored in the movie object, so rollback tracking covers MovieObject.
            m_prgMng.InitRollbackInfo(ObjectType.MovieObject);

            ScenarioEditorEngine scenarioEditorEngine = new ScenarioEditorEngine(m_prgMng);
            // The engine gets the destination object, its index and the branch type; what a link
            // is made of is decided inside ScenarioEditorEngine.
            AuthAppResult result = scenarioEditorEngine.AddLinkToMovieObject(movieObjectId, dstObject, dstIndex, branchType);

            if (result.IsResultSuccess)
            {
                int rev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                // The event carries no parameters, so listeners only learn that this movie object
                // changed and must reread it to find the new link.
                m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.MovieObject, movieObjectId, null, rev, newRev);
                SendBCEvent(BCCmdSet.OBJECT_UPDATED, ObjectType.MovieObject, movieObjectId, uiType);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return result;
        }

        /// <summary>
        /// Remove the link from Movie Object.
        /// </summary>
        /// <param name="movieObjectId">The Movie Object ID.</param>
        /// <param name="dstObject">The destination object.</param>
        /// <param name="dstIndex">The dstIndex</param>
        /// <param name="uiType">The UI type.</param>
        public QuareTor.Common.Error.AuthAppResult RemoveLinkFromMovieObject(long movieObjectId, QuareTor.Common.Interface.IAssetObject dstObject, 
            int dstIndex, QuareTor.Common.AuthAppUIType uiType)
        {
            if (!m_prgMng.EnableUpdateDB)
                return ProjectDBStateErrorProc();

            // Removal uses the same MovieObject rollback scope as adding a link.
            m_prgMng.InitRollbackInfo(ObjectType.MovieObject);

            ScenarioEditorEngine scenarioEditorEngine = new ScenarioEditorEngine(m_prgMng);
            // The link is found from dstObject and dstIndex, so the caller must give the same
            // destination and index used when the link was added.
            AuthAppResult result = scenarioEditorEngine.RemoveLinkFromMovieObject(movieObjectId, dstObject, dstIndex);

            if (result.IsResultSuccess)
            {
                int rev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                // As with adding, a null payload means listeners must reread the movie object.
                m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.MovieObject, movieObjectId, null, rev, newRev);
                SendBCEvent(BCCmdSet.OBJECT_UPDATED, ObjectType.MovieObject, movieObjectId, uiType);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return result;
        }

        /// <summary>
        /// Remove the all nav-commands from Movie Object.
        /// </summary>
        /// <param name="movieObjectId">The Movie Object ID.</param>
        /// <param name="uiType">The UI type.</param>
        public QuareTor.Common.Error.AuthAppResult RemoveAllNaviCmdFromMovieObject(long movieObjectId, 
            QuareTor.Common.AuthAppUIType uiType)
        {
            if (!m_prgMng.EnableUpdateDB)
                return ProjectDBStateErrorProc();

            // Clearing all navigation commands is one engine call, so one commit and one event
            // cover the whole removal.
            m_prgMng.InitRollbackInfo(ObjectType.MovieObject);

            ScenarioEditorEngine scenarioEditorEngine = new ScenarioEditorEngine(m_prgMng);
            // Only the movie object ID is needed, since every navigation command on that object is
            // removed.
            AuthAppResult result = scenarioEditorEngine.RemoveAllNaviCmdFromMovieObject(movieObjectId);

            if (result.IsResultSuccess)
            {
                int rev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                // One Update event with no payload is recorded for the whole removal.
                m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.MovieObject, movieObjectId, null, rev, newRev);
                SendBCEvent(BCCmdSet.OBJECT_UPDATED, ObjectType.MovieObject, movieObjectId, uiType);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }                
            return result;
        }

        #endregion
        /// <summary>
        /// Add the link to Button Object.
        /// </summary>
        /// <param name="buttonId">The Button Object ID.</param>
        /// <param name="dstObject">The destination object.</param>
        /// <param name="dstIndex">The dstIndex</param>
        /// <param name="branchType">The Branchtype.</param>
        /// <param name="uiType">The UI type.</param>
        public QuareTor.Common.Error.AuthAppResult AddLinkToButtonObject(long buttonId, QuareTor.Common.Interface.IAssetObject dstObject,
            int dstIndex,  BranchType branchType, QuareTor.Common.AuthAppUIType uiType)
        {
            if (!m_prgMng.EnableUpdateDB)
                return ProjectDBStateErrorProc();
            // Rollback tracking is for IGButton, but the success branch may also change the
            // graphic asset above the button within the same pending change set.
            m_prgMng.InitRollbackInfo(ObjectType.IGButton);

            ScenarioEditorEngine scenarioEditorEngine = new ScenarioEditorEngine(m_prgMng);
            // The button link is made first; the upstream asset is looked up only when this call
            // succeeds.
            AuthAppResult result = scenarioEditorEngine.AddLinkToButtonObject(buttonId, dstObject, dstIndex, branchType);

            if (result.IsResultSuccess)
            {
                // bVirtual starts false and tmp null, so the asset event below is skipped unless
                // SetVirtualFlagGraphicAsset sets bVirtual and an IGAsset was found.
                bool bVirtual = false;
                IAssetObject tmp = null;
                // The asset above the button is looked up by the button ID, going from IGButton
                // through IGPGCompositionObject. Anything other than an IGAsset, null included,
                // fails the is check, so no flag is set.
                object objAssetGraphic = m_prgMng.GetUpstreamAssetObject(buttonId, ObjectType.IGButton, ObjectType.IGPGCompositionObject);
                if (objAssetGraphic is IGAsset)
                {
                    tmp = objAssetGraphic as IAssetObject;
                    DataEditorEngine dataEditorEngine = new DataEditorEngine(m_prgMng);
                    // A false return only changes result.Code to Error. The commit and events
                    // below still run, so the caller can get an error result for an edit that was
                    // committed.
                    if(!dataEditorEngine.SetVirtualFlagGraphicAsset(objAssetGraphic, true, ref bVirtual))
                        result.Code = AuthAppResultCode.Error;
                }
                // This revision pair covers the button link and any flag change on the asset,
                // since both are committed together.
                int rev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.IGButton, buttonId, null, rev, newRev);
                SendBCEvent(BCCmdSet.OBJECT_UPDATED, ObjectType.IGButton, buttonId, uiType);
                // The second event reuses rev and newRev, so the button and asset events point to
                // the same commit.
                if (bVirtual && null != tmp)
                {
                    m_operateMng.AddEvent(EventType.Update, uiType, tmp.ObjectType, tmp.ID, null, rev, newRev);
                    SendBCEvent(BCCmdSet.OBJECT_UPDATED, tmp.ObjectType, tmp.ID, uiType);
                }
            }
            else
            {
                // Rollback and discard run only when the link itself fails; in that case no asset
                // lookup or flag change has happened.
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return result;
        }

    }
}
