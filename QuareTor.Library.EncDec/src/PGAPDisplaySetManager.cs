/*
 * Builds the PG acquisition-point display set. The constructor creates private segment, PDS and
 * ODS managers and shares them with the base class. SetAPInterval rejects spacings shorter than
 * the largest window decode time, and SetSegmentConstruction copies the previous display set's
 * composition, windows, palettes and objects into an AP one interval later. GetNextSegment adds a
 * check of each emitted PCS through the valid display set manager, which must be assigned first.
 * SetLastPrecedingAP hands the built objects and palette back to the previous managers.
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
	public class PGAPDisplaySetManager : APDisplaySetManager
	{
		/// <summary>
		/// Hides the base field; the constructor assigns both to the same object.
		/// </summary>
		new private PGSegmentManager m_segmentManager = null;
		private ODSManager_PG m_odsManager_own = null;
		private PDSManager_PG m_pdsManager_own = null;
		
		/// <summary>
		/// Assigned through ValidDisplaySetManager; GetNextSegment calls it for every PCS.
		/// </summary>
		private PGValidDisplaySetManager m_validDisplaySetmanager = null;
		
		/// <summary>
		/// True when the last SetSegmentConstruction gave the AP the previous composition number
		/// plus one.
		/// </summary>
		private bool m_isCompositionNumberIncremented = false;
		
		public PGAPDisplaySetManager(PDSManager_PG pdsManager_prev, ODSManager_PG odsManager_prev, PGAsset pg, String esFileName)
		{
			m_segmentManager = new PGSegmentManager(pg.FrameRate, null, null);
			m_pdsManager_own = new PDSManager_PG(null, m_validDisplaySetmanager);
			m_odsManager_own = new ODSManager_PG(null, esFileName, m_validDisplaySetmanager);
			
			this.m_pdsManager = m_pdsManager_own;
			this.m_odsManager = m_odsManager_own;
			this.m_pdsManager_prev = pdsManager_prev;
			this.m_odsManager_prev = odsManager_prev;
			base.m_segmentManager = m_segmentManager;
			
			this.m_segmentManager.ODSManager = m_odsManager_own;
			this.m_segmentManager.PDSManager = m_pdsManager_own;
			this.m_segmentManager.StreamAsset = pg;
			// The FrameRate setter also computes m_frameDuration and fixes the rate used for time
			// codes in SetAPInterval's log.
			FrameRate = pg.FrameRate;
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
		
		public PGValidDisplaySetManager ValidDisplaySetManager
		{
			set
			{
				m_validDisplaySetmanager = value;
			}
		}

		public override bool IsNeedInsertAP(SegmentManager nextDisplaySetInf)
		{
			// Nothing is inserted unless an AP is still scheduled.
			if( m_next_ap_cs_pts == 0 )
				return false;
			
			PGSegmentManager psm = (PGSegmentManager)nextDisplaySetInf;
			
			PGDisplaySet pds = (PGDisplaySet)psm.GetCS().Asset;
			
			return CheckPTSDTSWithNextDiplaySet(psm.GetCS().PTS, nextDisplaySetInf);
		}
		
		public AuthAppResult SetAPInterval(UInt64 ap_interval, PGAsset pg)
		{
			UInt64 SeckmentCreateDuration = 0;
			
			SetOnVideoGridInterval(ap_interval);
			
			// Takes the largest window decode time over the first display set of each epoch, so
			// every epoch needs one display set. No epochs leave 0, and any spacing passes.
			for(int i=0;i < pg.Epochs.Count; i++)
			{
				PGEpoch epoch = (PGEpoch)pg.Epochs[i];
				
				UInt64 decodeDuration = GetWindowDecodeDuration((PGDisplaySet)epoch.DisplaySets[0]);
				
				if( decodeDuration > SeckmentCreateDuration )
					SeckmentCreateDuration = decodeDuration;
			}
			
			// The spacing must cover that time; otherwise the error is logged with a time code,
			// m_ap_interval is cleared and InvalidValue_APInterval is returned.
			if( SeckmentCreateDuration > m_ap_interval )
			{
				LogCtrl.OutPutByKey(LogWindowType.Result,LogType.Error,"AcquisitionPointIntervalShallBeSetGreaterThanOrEqualToWindowDecodeDuration",
				                    EncDecCommon.GetStringTimeCode(SeckmentCreateDuration, m_frameRate));
				
				m_ap_interval = 0;
				
				return new AuthAppResult(AuthAppResultCode.InvalidValue_APInterval);
			}
			
			return new AuthAppResult(AuthAppResultCode.Success);
		}
		
		/// <summary>
		/// Sums window areas per composition object, so a window referenced by two objects counts
		/// twice. The result is ceil(720000 × area / 256000000); a single 1920×1080 window gives
		/// 5832, and no objects give 0.
		/// </summary>
		private UInt64 GetWindowDecodeDuration(PGDisplaySet displaySet)
		{
			UInt64 totalSize = 0;
			
			for(int i=0;i < displaySet.CompositionObject.Count; i++)
			{
				CompositionObject compObject = (CompositionObject)displaySet.CompositionObject[i];
				
				AWindow window = compObject.WindowRef.GetWindowRect();
				
				totalSize += (UInt64)(window.Width) * (UInt64)(window.Height);
			}

			UInt64 retVal = 720000 * totalSize;
			double denominator = 256 * Math.Pow(10.0, 6.0);
			
			retVal = (UInt64)(Math.Ceiling((double)retVal / denominator));
			
			return retVal;
		}

		/// <summary>
		/// Returns Success with m_next_ap_cs_pts 0 when no AP fits: NOTCREATE, a page start plus
		/// one interval past the limit from the next stream, or no page end and no such limit.
		/// </summary>
		public override AuthAppResult SetSegmentConstruction(bool isCheckOnly, SegmentManager segmentManager_prev)
		{
			AuthAppResult result = null;
			
			Segment_PCS csi_prev = (Segment_PCS)segmentManager_prev.GetCS();
			PGDisplaySet displaySet_prev = (PGDisplaySet)csi_prev.Asset;
			
			UInt64 history_endPTS = 0;
			m_next_ap_cs_pts = 0;

			// ç≈å„ÇÃESçÏê¨éû
			if( m_displayEndPTS_forEC == NOTCREATE )
				return new AuthAppResult(AuthAppResultCode.Success);

			if( m_displayEndPTS_forEC != 0 )
			{
				if( displaySet_prev.Page.StartTime + m_ap_interval > m_displayEndPTS_forEC )
				{
					// ç≈å„ÇÃEpochÇÃç≈å„ÇÃDisplaySet
					// éüÇÃESÇÃç≈èâÇÃICSÇÃPTSÇãÅÇﬂÇÈÇÃÇ≈ÅAÇ™Ç∑Ç…AP_intervalå„ÇæÇ¶ÇﬂÇ≈Ç´Ç»Ç¢ÇÃÇ≈Ç±Ç±Ç≈èIóπÇ∑ÇÈ
					return new AuthAppResult(AuthAppResultCode.Success);
				}
				
				// The end is the page end unless it is 0 or later than the limit from the next
				// stream, in which case the limit is used.
				if( displaySet_prev.Page.EndTime == 0 || displaySet_prev.Page.EndTime > m_displayEndPTS_forEC )
					history_endPTS = m_displayEndPTS_forEC;
				else
					history_endPTS = displaySet_prev.Page.EndTime;
			}
			else
			{
				if( displaySet_prev.Page.EndTime == 0 )
					// DisplayEnd_PTS == 0 ÇÕÇ†ÇËÇ¶Ç»Ç¢ÅB(SetComposition()ÇÃÇ›ÇÃÇ†ÇËÇ¶Ç»Ç¢ÉpÉ^Å[Éìó}éuÅj
					return new AuthAppResult(AuthAppResultCode.Success);
				else
					history_endPTS = displaySet_prev.Page.EndTime;
			}

			m_segmentManager.Initialyze(false);
			// OCéügóÒñ˛éü
			m_segmentManager.WDS.Initialyze();
			m_pdsManager_own.Initialyze();
			m_odsManager_own.Initialyze();

			// AP Composition
			Segment_PCS csi_next = (Segment_PCS)m_segmentManager.GetCS();
			csi_next.Asset = displaySet_prev;
			csi_next.CompositionState = EpochFlag.AcquisitionPoint;

			// composition_number
			m_isCompositionNumberIncremented = false;
			
			if( isCheckOnly == false )
			{
				// A normal-case palette update gets the previous number plus one, wrapping from
				// 65535 to 0 through the UInt16 cast; any other case reuses the number.
				if( csi_prev.CompositionState == EpochFlag.NormalCase &&
				    csi_prev.PaletteUpdateFlag == PaletteUpdateFlagType.PaletteUpdate )
				{
					m_isCompositionNumberIncremented = true;
					csi_next.CompositionNumber = (UInt16)(csi_prev.CompositionNumber + 1);
				}
				else
				{
					csi_next.CompositionNumber = csi_prev.CompositionNumber;
				}
			}
			
			// è„èëÇ´ÇµÉrÉWÉÖÅ[Éã
			Segment_WDS wds = segmentManager_prev.WDS;
			
			// The AP takes every window of the previous WDS and is counted as one WDS segment.
			for(int i=0;i < wds.NumberOfWindows; i++)
				m_segmentManager.WDS[i] = wds[i];
			
			m_segmentManager.NumberOfWDS = 1;
			
			// Rule_b2
			m_pdsManager_own.RegistPDS(m_pdsManager_prev);
			m_odsManager_own.RegistODS(m_odsManager_prev);
			
			// ESçÏê¨éûÇ…èdï°ÇµÇƒìoò^ÇµÇ»ÇÃÇ≈éüÉRÉÅÉìÉgÇÃÉ`ÉFÉbÉNÇÕã÷é~

			// ÉZÉOÉÅÉìÉgÇÃç\ê¨É`ÉFÉbÉNñ‚çáÇπ
			m_next_ap_cs_pts = m_videoFrameGrid.GetNearestPTS(csi_prev.PTS + m_ap_interval);
			
			result = m_segmentManager.SetPTSDTS(m_next_ap_cs_pts);
			
			if( result.IsResultSuccess == false )
				return result;
			
			if( isCheckOnly )
			{
				// Fails when decoding from the AP's DTS to END takes more than one interval.
				if( csi_next.DTS + m_ap_interval < m_segmentManager.END.PTS )
				{
					LogCtrl.OutPutByKey(LogWindowType.Result,LogType.Error, "AcquisitionPointIntervalIsTooShort");
					result.Code = AuthAppResultCode.InvalidValue_APInterval;
					return result;
				}
			}

			// The next display set must leave room for the WDS decode time after the AP.
			m_min_pts_interval = m_segmentManager.WDS.GetDecodeDuration((IAssetObject)null);
			m_displayEndPTS = m_videoFrameGrid.GetPTS(history_endPTS);

			return result;
		}

		/// <summary>
		/// Hides the base method, so the PCS check runs only through a PGAPDisplaySetManager
		/// reference. A PCS that fails validation returns null and clears m_next_ap_cs_pts,
		/// stopping further repetition.
		/// </summary>
		public new Segment GetNextSegment()
		{
			Segment retSegment = base.GetNextSegment();
			
			if( retSegment != null &&
			    retSegment.ESSegmentType == ESSegmentType.PCS )
			{
				int reasn = 0;
				
				//êÊÇ…DisplaySetÇëIÇÒÇ≈Ç®Ç´ÅACompositionNumberÇÃê›íËÇÃê‡/effect_sequenceèàóùÇäÆóπÇ≥ÇπÇƒÇ®Ç≠
				AuthAppResult result = m_validDisplaySetmanager.SetDisplaySet((Segment_PCS)retSegment, ref reasn);
				
				if( result.IsResultSuccess == false )
				{
					retSegment = null;
					m_next_ap_cs_pts = 0;
				}
			}

			return retSegment;
		}

		/// <summary>
		/// Needs at least one PDS in the own manager, since element 0 is passed on.
		/// </summary>
		public void SetLastPrecedingAP()
		{
			((ODSManager_PG)m_odsManager_prev).SetLastPrecedingAP(m_odsManager_own.ODSList);
			((PDSManager_PG)m_pdsManager_prev).SetLastPrecedingAP((Segment_PDS)m_pdsManager_own.PDSArray[0]);
		}
		
		/// <summary>
		/// Read after SetSegmentConstruction; false in check-only mode.
		/// </summary>
		public bool IsCompositionNumberIncremented
		{
			get
			{
				return m_isCompositionNumberIncremented;
			}
		}
		
		/// <summary>
		/// Sets NOTCREATE, then replaces it with the next stream's start minus 90000 when the start
		/// exceeds 90000. For example, a start of 900000 gives 810000, while a start of 90000 or
		/// less keeps NOTCREATE, so no AP is built.
		/// </summary>
		public void SetNextESFirstICSInf(PGAsset nextES)
		{
			//ES‚Ì‡é÷æÉZÉOÉÅÉìÉg
			m_displayEndPTS_forEC = NOTCREATE;
			
			// nextESÇÃç≈èâÇÃICS.PTSÇÇ◊Ç
			if( nextES.StartTime > 90000 )
				m_displayEndPTS_forEC = nextES.StartTime - 90000;
		}
	}
}
