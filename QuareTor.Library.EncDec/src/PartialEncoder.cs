/*
 * Cuts a graphics or text subtitle asset down to a time window, then re-encodes what remains with
 * shifted timestamps. Encode calls MakeAssetInRange, which picks the first and last presentation
 * units inside the window according to the coding type and stores their positions in the index
 * fields. The matching delete method then removes everything outside those units from the asset in
 * place. The offset from the original first unit to the first surviving unit is then handed to
 * ESPTSAdjuster. The shared fields carry results from one step to the next, so the check, delete
 * and offset methods must run in that order.
 */
using System;
using System.Collections;

using QuareTor.Client.ProjectManager;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.UI.ProgressBar;
using QuareTor.Library;

namespace QuareTor.Library.EncDec
{
	/// <summary>
	/// Derives from Encoder so that the nested checker and the PTS adjuster can read the project,
	/// file names and video timing that the base class holds.
	/// </summary>
	public class PartialEncoder : Encoder
	{
		/// <summary>
		/// Set when no unit falls in the window or when trimming leaves nothing; Encode then skips
		/// encoding and reports this through its out parameter.
		/// </summary>
		private bool		    m_noValidDisplaySets	= false;
		/// <summary>
		/// The start of the first kept unit minus m_firstPresentationTime; reset on each Encode
		/// call.
		/// </summary>
		private ulong			m_esOffset_new			= 0;
		/// <summary>
		/// The start time of the asset's very first unit, taken before trimming; both the window
		/// and the new offset are measured from it.
		/// </summary>
		private ulong			m_firstPresentationTime = 0;
		/// <summary>
		/// Positions of the first and last kept units, as epoch and display set indices (text
		/// assets use only the display set index); -1 means not found yet.
		/// </summary>
		private int				m_startIdx_epoch		= -1;
		private int				m_startIdx_displaySet	= -1;
		private int				m_endIdx_epoch			= -1;
		private int				m_endIdx_displaySet		= -1;
		/// <summary>
		/// True when FindStartAP moved a display set's start onto an acquisition point, which makes
		/// DeleteDisableDisplaySet re-run the first-epoch check.
		/// </summary>
		private bool			m_startTimeAdjusted		= false;

		public PartialEncoder(ProjectMng pmng,
							  AbstractAsset asset,
							  string esFileName,
							  string muiFileName) : base(pmng, asset.CodingType, esFileName, muiFileName)
		{
			// The asset is kept here as well because the trim methods cast m_asset to the concrete
			// asset type and edit it.
			m_asset = asset;
			m_codingType = ((AbstractAsset)m_asset).CodingType;
		}

		/// <summary>
		/// esOffset and duration are measured from the asset's first presentation time, and
		/// itemOffset is subtracted from the timestamp shift. offset_new is set even when nothing
		/// is left to encode, but stays 0 if trimming fails.
		/// </summary>
		public void Encode(ulong esOffset, ulong duration, ulong itemOffset, out bool noValidDisplaySets, out ulong offset_new)
		{
			AuthAppResult result = null;
			noValidDisplaySets = false;
			offset_new = 0;
			m_esOffset_new = 0;

			// Trimming edits the asset in place, so when an error is reported here the asset may
			// already be partly cut.
			if( !(result = MakeAssetInRange(esOffset, duration)).IsResultSuccess )
			{
				Finished_NoMsg(result);
				return;
			}

			offset_new = m_esOffset_new;

			// This is checked after trimming because DeleteFirstDisplaySet can also empty the
			// asset.
			if( m_noValidDisplaySets )
			{
				noValidDisplaySets = true;
				Finished_NoMsg(result);
				return;
			}

			EncodeAsset(itemOffset);
		}

		private AuthAppResult MakeAssetInRange(ulong esOffset, ulong duration)
		{
			// Starts as success so that the early returns for an empty window report success,
			// leaving Encode to read m_noValidDisplaySets.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

		    // コードタイプで、分岐させる。
			if( m_codingType == CodingType.PresentionGraphics || m_codingType == CodingType.InteractiveGraphics )
			{
				if( m_codingType == CodingType.PresentionGraphics )
				{
					ChackEnableDisplaySet_PG(esOffset, duration);
				}
				else
				{
					ChackEnableDisplaySet_IG(esOffset, duration);
				}
				if( m_noValidDisplaySets ) {
					return result;
				}

				if( !(result = DeleteDisableDisplaySet()).IsResultSuccess )   {
					return result;
				}
                // DeleteFirstDisplaySet may have flagged the asset as empty, and SetOffsetNew_IGPG
                // reads display set 0 of epoch 0.
                if (!m_noValidDisplaySets)
                {
                    SetOffsetNew_IGPG(esOffset);
                }
			}
			else
			{
				ChackEnableDialogPresentation(esOffset, duration);
				if( m_noValidDisplaySets ) {
					return result;
				}

				// This delete always returns success, so its result is not checked.
				DeleteDisableDialogPresentation();
				SetOffsetNew_TextST(esOffset);
			}

			return result;
		}

		#region PG,IG
		/// <summary>
		/// The window runs from the first start plus esOffset to that time plus duration; for
		/// example, a first start of 1000, esOffset 500 and duration 2000 give a window of 1500 to
		/// 3500. The start is the first set at or after 1500 that is not NormalCase, or a set
		/// spanning 1500 whose start can be moved to an acquisition point. The end is the first set
		/// ending at or after 3500, or the set before it if that set only begins at or after 3500.
		/// </summary>
		private void ChackEnableDisplaySet_PG(ulong esOffset, ulong duration)
		{
			ulong startTime = 0;
			ulong endTime = 0;
			PGAsset asset = m_asset as PGAsset;
			ArrayList epochs = asset.Epochs;

			int idx_epoch = 0;
			int idx_marhist_epoch = -1;
			int idx_displaySet;
			int idx_marhist_displaySet = -1;
			foreach( PGEpoch epoch in epochs )
			{
				ArrayList displaySets = epoch.DisplaySets;
				idx_displaySet = 0;
				foreach( PGDisplaySet displaySet in displaySets )
				{
					ulong displaySet_startTime = displaySet.Page.StartTime;
					ulong displaySet_endTime = displaySet.Page.EndTime;

					if( (idx_epoch == 0) && (idx_displaySet == 0) )
					{
						m_firstPresentationTime = displaySet_startTime;
						startTime = m_firstPresentationTime + esOffset;
						endTime = startTime + duration;
					}

					// The start test runs before the end test, so the code below can tell when the
					// newly chosen start set is also the set whose predecessor becomes the end.
					if( m_startIdx_epoch == -1 )
					{
						if( startTime <= displaySet_startTime && (displaySet.EpochFlag != EpochFlag.NormalCase) )
						{
							m_startIdx_epoch     = idx_epoch;
							m_startIdx_displaySet    = idx_displaySet;
						}
						else if( displaySet_startTime <= startTime &&
								 startTime < displaySet_endTime &&
								 asset.APInterval != 0 &&
								 FindStartAP(displaySet_startTime, displaySet_endTime, asset.APInterval, startTime, displaySet) )
						{
							m_startIdx_epoch = idx_epoch;
							m_startIdx_displaySet = idx_displaySet;
							m_startTimeAdjusted = true;
						}
					}

					if( (m_endIdx_epoch == -1) && (endTime <= displaySet_endTime) )
					{
						if( endTime > displaySet_startTime )
						{
							m_endIdx_epoch = idx_epoch;
							m_endIdx_displaySet = idx_displaySet;
						}
						else
						{
							// The window end falls before this set begins, so the previous set
							// closes the range; if this same set was just chosen as the start, no
							// set lies in the window.
							m_endIdx_epoch = idx_marhist_epoch;
							m_endIdx_displaySet = idx_marhist_displaySet;
							if( m_startIdx_epoch == idx_epoch && m_startIdx_displaySet == idx_displaySet )
							{
								m_noValidDisplaySets = true;
								return;
							}
						}
					}

					if( m_startIdx_epoch != -1 && m_endIdx_epoch != -1 )
					{
						break;
					}
					else if( m_startIdx_epoch == -1 && m_endIdx_epoch != -1 )
					{
						m_noValidDisplaySets = true;
						return;
					}

					// Remembers the previous set, across epochs, for the end fallback above.
					idx_marhist_epoch = idx_epoch;
					idx_marhist_displaySet = idx_displaySet;
					idx_displaySet++;
				}

				if( m_startIdx_epoch != -1 && m_endIdx_epoch != -1 ){
					break;
				}

				idx_epoch++;
			}

			// An end index left at -1 is resolved later by DeleteDisableDisplaySet to the last
			// display set.
			if( m_startIdx_epoch == -1 ) {
				m_noValidDisplaySets = true;
			}
		}

		/// <summary>
		/// Steps from the set's start in apInterval increments and takes the first step at or after
		/// startTime that is still before the set's end. For example, with a start of 1000, an end
		/// of 2000, an interval of 300 and a startTime of 1500, the steps are 1300 and then 1600,
		/// so 1600 becomes the new start. Returns false without changes if no step fits.
		/// </summary>
		private bool FindStartAP(ulong displaySet_startTime, ulong displaySet_endTime, ulong apInterval, ulong startTime, IGPGDisplaySet displaySet)
		{
			bool find = false;
			if( displaySet_startTime + apInterval < displaySet_endTime )
			{
				ulong new_startTime = displaySet_startTime + apInterval;
				while(true)
				{
					if( new_startTime >= displaySet_endTime )
					{
						break;
					}
					else if( new_startTime >= startTime )
					{
						// The display set is modified during the scan, before anything is deleted.
						displaySet.EpochFlag = EpochFlag.EpochStart;
						if( displaySet is PGDisplaySet ) {
							((PGDisplaySet)displaySet).Page.StartTime = new_startTime;
						}else {
							((IGDisplaySet)displaySet).PtsDB = new_startTime;
						}
						find = true;
						break;
					}
					new_startTime += apInterval;
				}
			}
			return find;
		}

		/// <summary>
		/// Uses the same scan as the PG version, except that an IG set's span runs from its PTS to
		/// the next set's PTS, which may be in the next epoch. The very last set ends at its
		/// composition timeout, or at the window end when that timeout is zero.
		/// </summary>
		private void ChackEnableDisplaySet_IG(ulong esOffset, ulong duration)
		{
			ulong startTime = 0;
			ulong endTime = 0;
			IGAsset asset = m_asset as IGAsset;
			ArrayList epochs = asset.Epochs;

			int idx_epoch = 0;
			int idx_marhist_epoch = -1;
			int idx_displaySet;
			int idx_marhist_displaySet;
			foreach( IGEpoch epoch in epochs )
			{
				ArrayList displaySets = epoch.DisplaySets;
				idx_displaySet = 0;
				idx_marhist_displaySet = -1;
				foreach( IGDisplaySet displaySet in displaySets )
				{
					IGDisplaySet nextDs = GetNextIGDisplaySet(idx_epoch, idx_displaySet);
					ulong displaySet_startTime = displaySet.GetPts();
					ulong displaySet_endTime = 0;

					if( (idx_epoch == 0) && (idx_displaySet == 0) )
					{
						m_firstPresentationTime = displaySet_startTime;
						startTime = m_firstPresentationTime + esOffset;
						endTime = startTime + duration;
					}

					if( nextDs != null ){
						displaySet_endTime = nextDs.GetPts();
					}
					else{
						displaySet_endTime = displaySet.CompositionTimeoutPtsDB;
						if( displaySet_endTime == 0 ){
							displaySet_endTime = endTime;
						}
					}

					if( m_startIdx_epoch == -1 )
					{
						if( startTime <= displaySet_startTime && (displaySet.EpochFlag != EpochFlag.NormalCase) )
						{
							m_startIdx_epoch     = idx_epoch;
							m_startIdx_displaySet    = idx_displaySet;
						}
						else if( displaySet_startTime <= startTime &&
							startTime < displaySet_endTime &&
							asset.APInterval != 0  )
						{
							// For the final set with a zero composition timeout, the end is only
							// the substituted window end, so no acquisition point is searched for.
							if( idx_epoch != asset.Epochs.Count - 1 ||
								idx_displaySet != epoch.DisplaySets.Count - 1 ||
								displaySet.GetCompositionTimeoutPts() != 0 )
							{
								if( FindStartAP(displaySet_startTime, displaySet_endTime, asset.APInterval, startTime, displaySet) )
								{
									m_startIdx_epoch = idx_epoch;
									m_startIdx_displaySet = idx_displaySet;
									m_startTimeAdjusted = true;
								}
							}
						}
					}

					if( (m_endIdx_epoch == -1) && (endTime <= displaySet_endTime) )
					{
						if( endTime > displaySet_startTime )
						{
							m_endIdx_epoch = idx_epoch;
							m_endIdx_displaySet = idx_displaySet;
						}
						else
						{
							m_endIdx_epoch = idx_marhist_epoch;
							m_endIdx_displaySet = idx_marhist_displaySet;
						}
					}

					if( m_startIdx_epoch != -1 && m_endIdx_epoch != -1 )
					{
						break;
					}
					else if( m_startIdx_epoch == -1 && m_endIdx_epoch != -1 )
					{
						m_noValidDisplaySets = true;
						return;
					}

					idx_marhist_epoch = idx_epoch;
					idx_marhist_displaySet = idx_displaySet;
					idx_displaySet++;
				}

				if( m_startIdx_epoch != -1 && m_endIdx_epoch != -1 ){
					break;
				}

				idx_epoch++;
			}

			if( m_startIdx_epoch == -1 ) {
				m_noValidDisplaySets = true;
			}
		}

		/// <summary>
		/// Returns the following set in the same epoch, or the first set of the next epoch, or null
		/// after the asset's last set.
		/// </summary>
		private IGDisplaySet GetNextIGDisplaySet(int idx_epoch, int idx_displaySet)
		{
			IGDisplaySet nextDs = null;
			IGAsset asset = m_asset as IGAsset;
			IGEpoch epoch = asset.Epochs[idx_epoch] as IGEpoch;

			if( epoch.DisplaySets.Count - 1 == idx_displaySet )
			{
				if( asset.Epochs.Count - 1 != idx_epoch )
				{
					IGEpoch nextEpoch = asset.Epochs[idx_epoch+1] as IGEpoch;
					nextDs = nextEpoch.DisplaySets[0] as IGDisplaySet;
				}
			}
			else
			{
				nextDs = epoch.DisplaySets[idx_displaySet+1] as IGDisplaySet;
			}

			return nextDs;
		}

		/// <summary>
		/// Removes every epoch outside the start and end epochs, the sets before the start in the
		/// start epoch, and the sets after the end in the end epoch. The items are gathered in
		/// lists first, because removing while indexing would shift the positions the indices refer
		/// to.
		/// </summary>
		private AuthAppResult DeleteDisableDisplaySet()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			GraphBaseAsset asset = m_asset as GraphBaseAsset;

			// No set ended at or after the window end, so the range runs to the asset's last set.
			if( m_endIdx_epoch == -1 )
			{
				m_endIdx_epoch = asset.Epochs.Count - 1;
				IGPGEpoch epoch = asset.Epochs[m_endIdx_epoch] as IGPGEpoch;
				m_endIdx_displaySet = epoch.DisplaySets.Count - 1;
			}

			// 必要なし時のための編集したDisplaySetのリスト。
			ArrayList list_delEpochs  = new ArrayList();
			ArrayList list_delDisplaySets = new ArrayList();

			// epochの仕分け。
			for( int idx_epoch = 0; idx_epoch < asset.Epochs.Count ;idx_epoch++)
			{
				IGPGEpoch epoch = asset[idx_epoch];
				if( idx_epoch < m_startIdx_epoch || m_endIdx_epoch < idx_epoch )
				{// 対象外のEpoch。
					list_delEpochs.Add(epoch);
				}
				else if( idx_epoch == m_startIdx_epoch  || idx_epoch == m_endIdx_epoch)
				{// DisplaySetの仕分け。
				    ArrayList displaySets = null;
					displaySets = epoch.DisplaySets;
					// When the start is the epoch's first set, nothing is removed and its flag is
					// left as it is.
					if( idx_epoch == m_startIdx_epoch && m_startIdx_displaySet != 0 )
					{
						for( int idx_displaySet = 0; idx_displaySet < displaySets.Count; idx_displaySet++ )
						{
							IGPGDisplaySet displaySet = displaySets[idx_displaySet] as IGPGDisplaySet;
							if( idx_displaySet < m_startIdx_displaySet ){
								list_delDisplaySets.Add(displaySet);
							}else if( idx_displaySet == m_startIdx_displaySet ){
								// The new first set becomes an epoch start.
								displaySet.EpochFlag = EpochFlag.EpochStart;
							}
						}
					}
					if( idx_epoch == m_endIdx_epoch && m_endIdx_displaySet != (epoch.DisplaySets.Count - 1) )
					{
						for( int idx_displaySet = m_endIdx_displaySet + 1; idx_displaySet < displaySets.Count; idx_displaySet++ )
						{
							IGPGDisplaySet displaySet = displaySets[idx_displaySet] as IGPGDisplaySet;
							list_delDisplaySets.Add(displaySet);
						}
					}
				}
			}

			// 対象外のepochの削除。
			if( list_delEpochs.Count != 0 )
			{
				foreach( IGPGEpoch epoch in list_delEpochs )
				{
					asset.Epochs.Remove(epoch);
				}
			}

			// 対象外のDisplaySetの削除。
			if( list_delDisplaySets.Count != 0 )
			{
				// After the epochs are removed, the start epoch is at index 0 and the end epoch is
				// last; the list can hold sets from both, so each set is removed only from the
				// epoch that contains it.
				IGPGEpoch epoch_start = asset.Epochs[0] as IGPGEpoch;
				foreach( IGPGDisplaySet displaySet in list_delDisplaySets )
				{
					if( epoch_start.DisplaySets.Contains(displaySet) ) {
						epoch_start.DisplaySets.Remove(displaySet);
					}
				}
				IGPGEpoch epoch_end = asset.Epochs[asset.Epochs.Count - 1] as IGPGEpoch;
				foreach( IGPGDisplaySet displaySet in list_delDisplaySets )
				{
					if( epoch_end.DisplaySets.Contains(displaySet) ) {
						epoch_end.DisplaySets.Remove(displaySet);
					}
				}
			}

			// StartTimeを補正したときのチェック。
			if( m_startTimeAdjusted )
			{
				PTSChecker checker = new PTSChecker();
				if( !( result = checker.Check(this, (AbstractAsset)m_asset)).IsResultSuccess )
				{
					if( result.Code == AuthAppResultCode.VRFY_ES_FirstDisplaySet_NotFound )
					{// 最初のDisplaySetを削除。
						DeleteFirstDisplaySet();
						// This checker failure is absorbed once the first set is dropped; any
						// other checker error is returned.
						result.Code = AuthAppResultCode.Success;
					}
					else
					{
						return result;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Drops the first display set of the first epoch and makes the next set an epoch start. A
		/// lone set takes its epoch with it, unless that is the only epoch; in that case nothing is
		/// removed and the asset is flagged as having no valid sets.
		/// </summary>
		private void DeleteFirstDisplaySet()
		{
			GraphBaseAsset asset = m_asset as GraphBaseAsset;
			IGPGEpoch epoch = asset.Epochs[0] as IGPGEpoch;
			ArrayList displaySets = epoch.DisplaySets;
			if( displaySets.Count == 1 )
			{
				if( asset.Epochs.Count == 1 ){
					m_noValidDisplaySets = true;
				}else {
					asset.Epochs.Remove(epoch);
				}
				return;
			}

			IGPGDisplaySet displaySet0 = displaySets[0] as IGPGDisplaySet;
			IGPGDisplaySet displaySet1 = displaySets[1] as IGPGDisplaySet;
			epoch.DisplaySets.Remove(displaySet0);
			displaySet1.EpochFlag = EpochFlag.EpochStart;
		}
		#endregion

		#region TextST
		/// <summary>
		/// Works like the graphics scan over a single list, with no acquisition point search. For
		/// example, dialogs at 1000–2000, 2500–3000 and 4000–5000 with esOffset 1000 and duration
		/// 2000 give a window of 2000–4000. The start is dialog 1; dialog 2 ends after 4000 but
		/// begins at 4000, so the end falls back to dialog 1.
		/// </summary>
		private void ChackEnableDialogPresentation(ulong esOffset, ulong duration)
		{
			ulong startTime = 0;
			ulong endTime = 0;
			TextSTAsset asset = m_asset as TextSTAsset;

			int idx_dp = 0;
			int idx_marhist_dp = 0;
			foreach( TextSTDialogPresentation dp in asset.DialogPresentations )
			{
				ulong dp_startTime = dp.StartTime;
				ulong dp_endTime   = dp.EndTime;

				if( idx_dp == 0 )
				{
					m_firstPresentationTime = dp_startTime;
					startTime = m_firstPresentationTime + esOffset;
					endTime = startTime + duration;
				}

				if( (m_startIdx_displaySet == -1) && (startTime <= dp_startTime) ) {
					m_startIdx_displaySet = idx_dp;
				}
				if( (m_endIdx_epoch == -1) && (endTime <= dp_endTime) )
				{
					if( endTime > dp_startTime ) {
						m_endIdx_displaySet = idx_dp;
					}else {
						m_endIdx_displaySet = idx_marhist_dp;
					}
				}
				if( m_startIdx_displaySet != -1 && m_endIdx_displaySet != -1 ) {
					// A start after the end means the window holds no dialog.
					if( m_startIdx_displaySet > m_endIdx_displaySet ) {
						m_noValidDisplaySets = true;
					}
					break;
				}else if( m_startIdx_displaySet == -1 && m_endIdx_displaySet != -1 ) {
					m_noValidDisplaySets = true;
					break;
				}

				idx_marhist_dp = idx_dp;
				idx_dp++;
			}

			if( m_startIdx_displaySet == -1 ) {
				m_noValidDisplaySets = true;
			}
		}

		/// <summary>
		/// Trims the front first and then moves the end index down by the number of dialogs
		/// removed, so that it still points at the same dialog when the tail is cut.
		/// </summary>
		private AuthAppResult DeleteDisableDialogPresentation()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			TextSTAsset asset = m_asset as TextSTAsset;

			if( m_endIdx_displaySet == -1 ) 
			{
				m_endIdx_displaySet = asset.DialogPresentations.Count - 1;
			}

			// 前方削除。
			if( m_startIdx_displaySet != 0 )
			{
				asset.DialogPresentations.RemoveRange(0, m_startIdx_displaySet);
				m_endIdx_displaySet -= m_startIdx_displaySet;
			}

			// 後方削除。
			if( m_endIdx_displaySet != asset.DialogPresentations.Count - 1 )
			{
				asset.DialogPresentations.RemoveRange(m_endIdx_displaySet+1, (asset.DialogPresentations.Count - m_endIdx_displaySet - 1));
			}

			// Whatever dialog is now first has its palette removed, if it has one.
			TextSTDialogPresentation dp = asset.DialogPresentations[0] as TextSTDialogPresentation;
			if( dp.Palette != null )
			{
				dp.RemovePalette();
			}

			return result;
		}
		#endregion

		#region 共通
		/// <summary>
		/// The new offset is the first remaining set's start minus the original first presentation
		/// time, for example 2500 − 1000 = 1500; a start moved by FindStartAP counts as the new
		/// start.
		/// </summary>
		private void SetOffsetNew_IGPG(ulong esOffset)
		{
			GraphBaseAsset asset = m_asset as GraphBaseAsset;
			IGPGEpoch epoch = asset.Epochs[0] as IGPGEpoch;
			ArrayList displaySets = epoch.DisplaySets;
			IGPGDisplaySet displaySet= displaySets[0] as IGPGDisplaySet;

			if( ((AbstractAsset)m_asset).CodingType == CodingType.PresentionGraphics )
			{
				m_esOffset_new = ((PGDisplaySet)displaySet).Page.StartTime - m_firstPresentationTime;
			}
			else
			{
				m_esOffset_new = ((IGDisplaySet)displaySet).GetPts() - m_firstPresentationTime;
			}
		}

		private void SetOffsetNew_TextST(ulong esOffset)
		{
			TextSTAsset asset = m_asset as TextSTAsset;
			TextSTDialogPresentation dp = asset.DialogPresentations[0] as TextSTDialogPresentation;
			m_esOffset_new = dp.StartTime - m_firstPresentationTime;
		}

		private void EncodeAsset(ulong itemOffset)
		{
			ESPTSAdjuster encoder = new ESPTSAdjuster(this, (AbstractAsset)m_asset);
			// Shifts the remaining timestamps by the base video offset plus the new offset, minus
			// itemOffset, using the base class's presentation start and end times.
			encoder.SetAdjustParam(null, null, m_videoOffset + m_esOffset_new - itemOffset, m_presentationStartTime, m_presentationEndTime, 0);
			encoder.Encode();
		}
		#endregion

		#region PTSChecker
		/// <summary>
		/// Runs the first-epoch check of a fresh PG or IG encoder built from the outer encoder's
		/// project, file names and video timing; for any other coding type, Check returns null.
		/// </summary>
		private class PTSChecker
		{
			public PTSChecker()
			{
			}

			public AuthAppResult Check(Encoder encoder_in, AbstractAsset asset)
			{
				AuthAppResult result = null;
				if( asset.CodingType == CodingType.PresentionGraphics )
				{
					PGEncoder encoder = new PGEncoder( encoder_in.ProjectMng,
													   (PGAsset)asset,
													   encoder_in.ESFileName,
													   encoder_in.MUIFileName);
					encoder.SetAdjustParam(null, null,
										   encoder_in.VideoOffset,
										   encoder_in.VideoPresentationStartTime,
										   encoder_in.VideoPresentationEndTime,
										   0);
					result = encoder.CheckFirstEpoch();
				}
				else if( asset.CodingType == CodingType.InteractiveGraphics )
				{
					IGEncoder encoder = new IGEncoder(encoder_in.ProjectMng,
													  (IGAsset)asset,
													  encoder_in.ESFileName,
													  encoder_in.MUIFileName);
					encoder.SetAdjustParam(null, null,
										   encoder_in.VideoOffset,
										   encoder_in.VideoPresentationStartTime,
										   encoder_in.VideoPresentationEndTime,
										   0);
					result = encoder.CheckFirstEpoch();
				}
				return result;
			}
		}
		#endregion
	}
}
