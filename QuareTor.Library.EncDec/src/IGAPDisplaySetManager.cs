/*
 * Builds the IG acquisition-point display set. The constructor creates private segment, PDS and
 * ODS managers and shares them with the base class. SetAPInterval and SetNextESFirstICSInf set the
 * interval and the end limit from the following stream, and VideoFrameGrid supplies the grid.
 * SetSegmentConstruction reads all three, copies the previous display set into an AP composition
 * and schedules it one interval after that set. IsNeedInsertAP then decides whether the copy goes
 * before the next display set.
 */
using System;
using System.Xml.Serialization;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Common.Error;
using QuareTor.UI.Log;


namespace QuareTor.Library.EncDec
{
	public class IGAPDisplaySetManager : APDisplaySetManager
	{
		/// <summary>
		/// Hides the base setter, so the ICS receives the grid only when it is set through an
		/// IGAPDisplaySetManager reference.
		/// </summary>
		new public VideoFrameGrid_IG VideoFrameGrid
		{
			set
			{
				((Segment_ICS)m_segmentManager.GetCS()).VideoFrameGrid = value;
				base.VideoFrameGrid = value;
			}
		}
		
		/// <summary>
		/// Hides the base field; the constructor assigns both to one object so base methods and
		/// this class share the segment manager.
		/// </summary>
		new private IGSegmentManager m_segmentManager = null;
		
		private ODSManager_IG m_odsManager_own = null;
		private PDSManager_IG m_pdsManager_own = null;

		/// <summary>
		/// The prev managers hold the previous display set's palettes and objects;
		/// SetSegmentConstruction copies them into the own managers.
		/// </summary>
		public IGAPDisplaySetManager(PDSManager_IG pdsManager_prev, ODSManager_IG odsManager_prev, IGAsset ig, String esFileName)
		{
			m_segmentManager = new IGSegmentManager(ig.FrameRate, null, null, esFileName);
			m_pdsManager_own = new PDSManager_IG(null);
			m_odsManager_own = new ODSManager_IG(EncDecMode.Enc, null, esFileName);
			
			this.m_pdsManager = m_pdsManager_own;
			this.m_odsManager = m_odsManager_own;
			this.m_pdsManager_prev = pdsManager_prev;
			this.m_odsManager_prev = odsManager_prev;
			base.m_segmentManager = m_segmentManager;
			
			this.m_segmentManager.ODSManager = m_odsManager_own;
			this.m_segmentManager.PDSManager = m_pdsManager_own;
			this.m_segmentManager.StreamAsset = ig;
			// The FrameRate setter also computes m_frameDuration, which SetAPInterval checks
			// against.
			FrameRate = ig.FrameRate;
			
			((Segment_ICS)m_segmentManager.GetCS()).SetVideoDefaultOffsetPTS(ig.FrameRate);
		}
		
		new public void Dispose()
		{
			m_segmentManager.Dispose();
			m_segmentManager = null;

			m_pdsManager_own.Displse();
			m_pdsManager_own = null;

			m_odsManager_own.Dispose();
			m_odsManager_own = null;
		}
		
		public override bool IsNeedInsertAP(SegmentManager nextDisplaySetInf)
		{
			// Nothing is inserted unless SetSegmentConstruction or GetNextSegment left an AP
			// scheduled.
			if( m_next_ap_cs_pts == 0 )
				return false;
			
			IGSegmentManager ism = (IGSegmentManager)nextDisplaySetInf;
			
			IGDisplaySet ids = (IGDisplaySet)ism.GetCS().Asset;
			
			return CheckPTSDTSWithNextDiplaySet(ism.GetCS().PTS, nextDisplaySetInf);
		}
		
		/// <summary>
		/// Rejects a spacing shorter than one frame, e.g. a converted 2000 against a frame duration
		/// of 3003. It logs the error, clears m_ap_interval and returns InvalidValue_APInterval.
		/// </summary>
		public AuthAppResult SetAPInterval(UInt64 ap_interval, IGAsset ig)
		{
			SetOnVideoGridInterval(ap_interval);
			
			if( m_frameDuration > m_ap_interval )
			{
				LogCtrl.OutPutByKey(LogWindowType.Result,LogType.Error,"AcquisitionPointIntervalShallBeSetGreaterThanOrEqualToFrameDuration");
				m_ap_interval = 0;
				
				return new AuthAppResult(AuthAppResultCode.InvalidValue_APInterval);
			}
			
			return new AuthAppResult(AuthAppResultCode.Success);
		}
		
		/// <summary>
		/// Returns Success without scheduling an AP when no end can be found or the first AP would
		/// fall at or after it; m_next_ap_cs_pts stays 0 then.
		/// </summary>
		public AuthAppResult SetSegmentConstruction(bool isCheckOnly, SegmentManager segmentManager_prev, IGDisplaySet displaySet_next, IGEpoch epoch_next)
		{
			AuthAppResult result = null;
			
			Segment_ICS csi_prev = (Segment_ICS)segmentManager_prev.GetCS();
			IGDisplaySet displaySet_prev = (IGDisplaySet)csi_prev.Asset;

			UInt64 history_endPTS = 0;
			m_next_ap_cs_pts = 0;
			
			// ç≈å„ÇÃESçÏê¨éû
			if( m_displayEndPTS_forEC == NOTCREATE )
				return new AuthAppResult(AuthAppResultCode.Success);

			m_segmentManager.Initialyze(false);
			// OCéügóÒñ˛éügóÒñ˛éü
			m_pdsManager_own.Initialyze();
			m_odsManager_own.Initialyze();

			m_segmentManager.SetFirstPage(displaySet_prev);
			
			// End choice: the composition timeout, capped by m_displayEndPTS_forEC when that is
			// set; else that limit; else the next display set's PTS; else the first set of the
			// next epoch.
			if( displaySet_prev.GetCompositionTimeoutPts() != 0 )
			{
				if( m_displayEndPTS_forEC != 0 )
				{
					if( displaySet_prev.GetCompositionTimeoutPts() < m_displayEndPTS_forEC )
						history_endPTS = displaySet_prev.GetCompositionTimeoutPts();
					else
						history_endPTS = m_displayEndPTS_forEC;
				}
				else
				{
					history_endPTS = displaySet_prev.GetCompositionTimeoutPts();
				}
			}
			else if( m_displayEndPTS_forEC != 0 )
			{
				history_endPTS = m_displayEndPTS_forEC;
			}
			else if( displaySet_next != null )
			{
				history_endPTS = displaySet_next.GetPts();
			}
			else if( epoch_next != null && epoch_next.NumberOfDisplaySets != 0 )
			{
				IGDisplaySet nextDisplaySet = (IGDisplaySet)epoch_next.DisplaySets[0];
				history_endPTS = nextDisplaySet.GetPts();
			}
			
			// A selection timeout earlier than the chosen end cuts it shorter.
			if( history_endPTS != 0 && displaySet_prev.GetSelectionTimeoutPts() != 0 &&
			    history_endPTS > displaySet_prev.GetSelectionTimeoutPts() )
			{
				history_endPTS = displaySet_prev.GetSelectionTimeoutPts();
			}

			if( history_endPTS == 0 )
				return new AuthAppResult(AuthAppResultCode.Success);
			
			history_endPTS = m_videoFrameGrid.GetPTS(history_endPTS);
			// Example: previous ICS PTS 180000 and interval 450000 give about 630000; an end of
			// 600000 then drops the AP.
			m_next_ap_cs_pts = m_videoFrameGrid.GetNearestPTS(csi_prev.PTS + m_ap_interval);
			
			if( m_next_ap_cs_pts >= history_endPTS )
			{
				// ç≈å„ÇÃEpochÇÃç≈å„ÇÃDisplaySet
				// éüÇÃESÇÃç≈èâÇÃICSÇÃPTSÇãÅÇﬂÇÈÇÃÇ≈ÅAÇ™Ç∑Ç…AP_intervalå„ÇæÇ¶ÇﬂÇ≈Ç´Ç»Ç¢ÇÃÇ≈Ç±Ç±Ç≈èIóπÇ∑ÇÈ
				m_next_ap_cs_pts = 0;
				return new AuthAppResult(AuthAppResultCode.Success);
			}
			
			// AP Composition
			Segment_ICS csi_next = (Segment_ICS)m_segmentManager.GetCS();
			csi_next.Asset = displaySet_prev;
			csi_next.CompositionState = EpochFlag.AcquisitionPoint;

			// In check-only mode no composition number is assigned.
			if( isCheckOnly == false )
			{
				csi_next.CompositionNumber = csi_prev.CompositionNumber;
			}

			// Rule_b2
			m_pdsManager_own.RegistPDS(m_pdsManager_prev);
			m_odsManager_own.RegistODS(m_odsManager_prev);
			m_odsManager_own.SetUsedFlag();
			m_segmentManager.SetLastODS();
			
			result = m_segmentManager.SetPTSDTS(m_next_ap_cs_pts);
			
			if( result.IsResultSuccess == false )
				return result;
			
			if( isCheckOnly )
			{
				// Fails when decoding from the AP's DTS to END takes more than one interval, e.g.
				// DTS 100000, interval 45000, END PTS 150000.
				if( csi_next.DTS + m_ap_interval < m_segmentManager.END.PTS )
				{
					LogCtrl.OutPutByKey(LogWindowType.Result,LogType.Error, "AcquisitionPointIntervalIsTooShort");
					result.Code = AuthAppResultCode.InvalidValue_APInterval;
					return result;
				}
			}

			// An insert needs at least one frame between the AP and the next display set.
			m_min_pts_interval = m_frameDuration;
			m_displayEndPTS = history_endPTS;
			
			return result;
		}
		
		/// <summary>
		/// Sets NOTCREATE, then replaces it with the first display set's PTS minus the aligned
		/// decodeDuration when that PTS is larger. Example: PTS 900000, decodeDuration 90000 gives
		/// 810000. An empty next stream leaves NOTCREATE, so no AP is built.
		/// </summary>
		public void SetNextESFirstICSInf(IGAsset nextES, UInt64 decodeDuration)
		{
			//ES‚Ì‡é÷æÉZÉOÉÅÉìÉg
			m_displayEndPTS_forEC = NOTCREATE;
			
			if( nextES.Epochs.Count != 0 ){
				IGEpoch nextEpoch = (IGEpoch)nextES.Epochs[0];
				if( nextEpoch.DisplaySets.Count != 0 )
				{
					decodeDuration = EncDecCommon.AdjustPTSToFrameDuration(decodeDuration, m_frameDuration, true);
					IGDisplaySet nextDisplaySet = (IGDisplaySet)nextEpoch.DisplaySets[0];
					if( nextDisplaySet.GetPts() > decodeDuration )
						m_displayEndPTS_forEC = nextDisplaySet.GetPts() - decodeDuration;
				}
			}
		}
	}
}
