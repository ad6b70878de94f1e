/*
 * Builds acquisition-point (AP) display sets by repeating one prepared composition at a fixed
 * interval until a display end. A subclass fills m_segmentManager and the own PDS and ODS managers
 * with a copy of the previous display set, and sets m_next_ap_cs_pts and m_displayEndPTS. Callers
 * then read segments with GetNextSegment. Each time the list runs out, the timestamps of every
 * segment are moved one interval later, so RewindSegment can replay the same segments as the next
 * AP. CSFound separately measures the AP spacing found in an existing stream.
 */
using System;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Common.Error;
using QuareTor.Objects.Asset;
using QuareTor.UI.Log;

namespace QuareTor.Library.EncDec
{
	// ÉVuÉãÉNÉeÅ[É=æÉZÉOÉÅÉìÉgÇÃä«óù
	public class APDisplaySetManager
	{
		/// <summary>
		/// Sentinel for m_displayEndPTS_forEC meaning no AP is built after the previous display
		/// set; SetSegmentConstruction then returns Success at once.
		/// </summary>
		protected const UInt64 NOTCREATE = UInt64.MaxValue;

		protected SegmentManager m_segmentManager = null;
		protected VideoFrameRate m_frameRate = VideoFrameRate.Rate_Unknown;
		protected UInt64 m_frameDuration = 0;
		protected ODSManager m_odsManager = null;
		protected ODSManager m_odsManager_prev = null;
		protected PDSManager m_pdsManager = null;
		protected PDSManager m_pdsManager_prev = null;
		/// <summary>
		/// AP spacing after PTSClockToPTS conversion; 0 when unset or rejected by SetAPInterval.
		/// </summary>
		protected UInt64 m_ap_interval = 0;
		/// <summary>
		/// PTS of the AP composition to emit next; 0 means none is scheduled, which IsContinuousAP
		/// reports.
		/// </summary>
		protected UInt64 m_next_ap_cs_pts = 0;
		/// <summary>
		/// An AP is repeated only while it plus one interval stays before this PTS;
		/// CheckPTSDTSWithNextDiplaySet may pull it earlier.
		/// </summary>
		protected UInt64 m_displayEndPTS = 0;
		/// <summary>
		/// Gap the next display set must keep after the next AP for an insert to be allowed; each
		/// subclass sets it.
		/// </summary>
		protected UInt64 m_min_pts_interval = 0;
		private UInt64 m_prev_ap_pts = 0;
		private UInt64 m_prev_else_pts = 0;
		private UInt16 m_prev_composition_number = 0;
		/// <summary>
		/// Spacing measured by CSFound from a composition to its first repeating AP; APInterval
		/// falls back to it when m_ap_interval is 0.
		/// </summary>
		private UInt64 m_ap_interval2 = 0;
		/// <summary>
		/// 0 means the following stream sets no limit.
		/// </summary>
		protected UInt64 m_displayEndPTS_forEC = 0;

		protected VideoFrameGrid m_videoFrameGrid = null;

		public APDisplaySetManager()
		{
		}
		
		public void Dispose()
		{

		}
		
		public VideoFrameRate FrameRate
		{
			set
			{
				m_frameRate = value;
				m_frameDuration = EncDecCommon.GetFrameDuration(m_frameRate);
			}
		}
		
		public UInt64 APInterval
		{
			get
			{
				UInt64 interval = 0;
				
				if( m_ap_interval == 0 )
					interval = m_ap_interval2;
				else
					interval = m_ap_interval;
				
				return EncDecCommon.PTSToPTSClock(interval, m_frameRate);
			}
		}
		
		public VideoFrameGrid VideoFrameGrid
		{
			set
			{
				m_videoFrameGrid = value;
				// m_segmentManager must already be assigned by the subclass constructor, or this
				// dereferences null.
				m_segmentManager.VideoFrameGrid = value;
			}
		}
		
		public bool IsContinuousAP
		{
			get
			{
				bool retVal = false;
				
				if( m_next_ap_cs_pts != 0)
					retVal = true;
				
				return retVal;
			}
		}
		
		public void ResetPrevAPInf()
		{
			m_prev_ap_pts = 0;
		}
		
		public void Cancel()
		{
			m_next_ap_cs_pts = 0;
		}

		public void RewindSegment()
		{
			m_segmentManager.Rewind();
		}

		public Segment GetNextSegment()
		{
			Segment seg = m_segmentManager.GetNextSegment();

			// The segment list is used up. Another repetition is scheduled only if a full interval
			// still fits before the display end; otherwise m_next_ap_cs_pts is cleared so
			// IsContinuousAP turns false. Null is returned in both cases.
			if( seg == null )
			{
				// ÉfÉBÉXÉvÉåÉCÉGÉìÉhÇ™ç≈èIÇ…íBÇµÇƒÇ¢ÇÆÅAç≈å„ÇÃPCSÇæÇØâ¡çHÇ∑ÇÈ					

				if( m_next_ap_cs_pts + m_ap_interval < m_displayEndPTS )
				{
					SetNextPTSDTS();
				}
				else
				{
					m_next_ap_cs_pts = 0;
				}
			}
				
			return seg;
		}

		public virtual bool IsNeedInsertAP(SegmentManager nextDisplaySetIn)
		{
			return false;
		}

		public virtual AuthAppResult SetSegmentConstruction(bool isCheckOnly, SegmentManager segmentManager)
		{
			return new AuthAppResult(AuthAppResultCode.Error);
		}

		/// <summary>
		/// Returns true when an AP copy should go before the next display set. An epoch-start set
		/// decoding before the next AP, a display end at or before the next AP, or a set decoding
		/// before END all refuse it.
		/// </summary>
		protected bool CheckPTSDTSWithNextDiplaySet(UInt64 nextDisplaySetPTS, SegmentManager nextDisplaySetInf)
		{
			UInt64 ep_pts_adj = 0;
			
			if( ((IGPGDisplaySet)nextDisplaySetInf.GetCS().Asset).EpochFlag == EpochFlag.EpochStart && nextDisplaySetInf.GetCS().DTS < m_next_ap_cs_pts + ep_pts_adj)
				return false;
			
			if( nextDisplaySetInf.GetCS().DTS < m_displayEndPTS )
			{
				// The next set decodes before the current display end, so the end is pulled back
				// to 90000 below its converted DTS and aligned to the video grid. If the DTS is
				// not above 90000, no AP is inserted. The new end also limits later GetNextSegment
				// repetitions.
				m_displayEndPTS = EncDecCommon.PTSToPTSClock(nextDisplaySetInf.GetCS().DTS, m_frameRate);
				if( m_displayEndPTS > 90000 )
					m_displayEndPTS -= 90000;
				else
					return false;
				
				m_displayEndPTS = m_videoFrameGrid.GetPTS(m_displayEndPTS);
			}
			
			if( m_displayEndPTS <= m_next_ap_cs_pts )
				return false;
			
			if( nextDisplaySetInf.GetCS().DTS < m_segmentManager.END.PTS + ep_pts_adj )
				return false;
			
			bool retVal = false;
			
			// Example: next AP 900000, m_min_pts_interval 3003, next set PTS 905000: 903003 <
			// 905000, so true.
			if( m_next_ap_cs_pts != 0 &&
				m_next_ap_cs_pts + ep_pts_adj < nextDisplaySetPTS )
			{
				if( m_next_ap_cs_pts + m_min_pts_interval + ep_pts_adj < nextDisplaySetPTS )
					retVal = true;
			}
			
			return retVal;

		}

		/// <summary>
		/// Moves every segment one interval later. The CS keeps its PTS-DTS gap, WDS starts at the
		/// new CS DTS with its own gap, and all PDS take the CS DTS as both timestamps.
		/// </summary>
		private void SetNextPTSDTS()
		{
			m_next_ap_cs_pts += m_ap_interval;
			m_next_ap_cs_pts = m_videoFrameGrid.GetNearestPTS(m_next_ap_cs_pts);
			
			Segment cs = m_segmentManager.GetCS();
			
			UInt64 currentDTS = cs.DTS;
			UInt64 pdp_diff = cs.PTS - cs.DTS;
			
			cs.PTS = m_next_ap_cs_pts;
			cs.DTS = m_next_ap_cs_pts - pdp_diff;
			
			UInt64 wdp_diff;
			
			if( m_segmentManager.NumberOfWDS != 0 )
			{
				wdp_diff = m_segmentManager.WDS.PTS - m_segmentManager.WDS.DTS;
				m_segmentManager.WDS.DTS = cs.DTS;
				m_segmentManager.WDS.PTS = m_segmentManager.WDS.DTS + wdp_diff;
			}
			
			int i;
			
			Segment_PDS pds;
			
			for(i=0;i < m_pdsManager.NumberOfPDS; i++)
			{
				pds = m_pdsManager.GetPDS(i);
				
				pds.PTS = cs.DTS;
				pds.DTS = cs.DTS;
			}
			
			Segment_ODS target_ods = null;
			UInt64 nextODSDTS = cs.DTS;
			UInt64 prevDTS = currentDTS;
			
			// Used ODS are relaid from the new CS DTS, keeping each gap to the previous end and
			// each PTS-DTS span. Example: old CS DTS 1000, ODS1 1200/1500, ODS2 1500/1800, new CS
			// DTS 5000 gives ODS1 5200/5500 and ODS2 5500/5800.
			for(i=0;i < m_odsManager.NumberOfODS; i++)
			{
				Segment_ODS ods = m_odsManager.GetODSByIdx(i);
				
				if( ods.Used == false )
					continue;
				
				if( ods.DTS != prevDTS )
				{
					nextODSDTS += ods.DTS - prevDTS;
				}
				
				prevDTS = ods.PTS;
				
				UInt64 pdpDiff = ods.PTS - ods.DTS;
				ods.DTS = nextODSDTS;
				ods.PTS = ods.DTS + pdpDiff; 
				
				nextODSDTS += pdpDiff;

				target_ods = ods;
			}
			
			// END takes the PTS of the last used ODS, so at least one ODS must be marked Used.
			m_segmentManager.END.PTS = target_ods.PTS;
			m_segmentManager.END.DTS = target_ods.PTS;
		}
		
		protected void SetOnVideoGridInterval(UInt64 ap_interval)
		{
			m_ap_interval = EncDecCommon.PTSClockToPTS(ap_interval, m_frameRate);
		}
		
		/// <summary>
		/// Returns true for an AP that repeats the previous composition number and records spacing.
		/// Example: a composition at 1000 then APs at 46000 and 91000 with the same number give
		/// m_ap_interval2 45000, then m_ap_interval 45000. Any other composition restarts the
		/// measurement.
		/// </summary>
		public bool CSFound(UInt16 composition_number, EpochFlag composition_state, UInt64 cspts)
		{
			bool retVal = false;
			
			if( composition_state == EpochFlag.AcquisitionPoint )
			{
				if( m_prev_composition_number == composition_number )
				{
					retVal = true;
					
					if( m_prev_ap_pts == 0 )
					{
						m_ap_interval2 = cspts - m_prev_else_pts;
						m_prev_ap_pts = cspts;
					}
					else
					{
						m_ap_interval = cspts - m_prev_ap_pts;
						m_prev_ap_pts = cspts;
					}
				}
				else
				{
					m_prev_else_pts = cspts;
					m_prev_ap_pts = 0;
				}
			}
			else
			{
				m_prev_else_pts = cspts;
				m_prev_ap_pts = 0;
			}
			
			m_prev_composition_number = composition_number;
			
			return retVal;
		}
	}
}
