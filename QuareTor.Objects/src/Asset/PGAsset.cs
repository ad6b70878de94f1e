/*
 * Holds a presentation-graphics asset as an ordered list of PGEpoch objects, each holding ordered
 * PGDisplaySet entries whose PGPage carries start and end times. The neighbour lookups treat the
 * display sets of all epochs as one sequence, addressed by an epoch index and a display set index,
 * and cross epoch boundaries at either end. The blank checks compare one display set's end time
 * with the next set's start time, and the DeleteBlank methods close such a gap by moving an end
 * time. UpdateStartEndTime derives the asset's overall span from those pages.
 */
using System;
using System.Collections;
using QuareTor.Objects.Asset;
using QuareTor.Common;
using QuareTor.Common.Exceptions;
using QuareTor.Resource;

namespace QuareTor.Objects.Asset
{
	/// <summary>
	/// PGAsset の概要の説明です。
	/// </summary>
	///
	[Serializable]
	public class PGAsset : GraphBaseAsset
	{
		/// <summary>
		/// Composition state for the first epoch; it starts as EpochStart.
		/// </summary>
		EpochFlag m_firstEpochCompositionState = EpochFlag.EpochStart;
		bool m_nonDisplayChildrenFlag = false;
		/// <summary>
		/// Asset-level time span; it defaults to 0 and 90000 and is recomputed by
		/// UpdateStartEndTime.
		/// </summary>
		UInt64 m_lStartTime = 0;
		UInt64 m_lEndTime = 90000;

		public PGAsset(Int64 id, string name, bool isVirtualAsset, string filePath) :
			base(id, name, isVirtualAsset, filePath, CodingType.PresentionGraphics)
		{
		}
		
		public EpochFlag FirstEpochCompositionState
		{
			set
			{
				m_firstEpochCompositionState = value;
			}
			get
			{
				return m_firstEpochCompositionState;
			}
		}

		public bool NonDisplayChildrenFlag
		{
			set
			{
				m_nonDisplayChildrenFlag = value;
			}
			get
			{
				return m_nonDisplayChildrenFlag;
			}
		}
		/// <summary>
		/// True once the inherited epoch list exists, even if the list is empty; CreateEpoch
		/// creates the list and ClearHasValidEpochs drops it.
		/// </summary>
		public bool HasValidEpochs
		{
			get
			{
				if (m_bEpochs == null)
					return false;
				return true;
			}
		}

		public UInt64 StartTime
		{
			get
			{
				return m_lStartTime;
			}
			set
			{
				// 8589934591 is 2^33 − 1, the largest 33-bit value. Larger times raise
				// MaxOverException, and the field keeps its old value.
				if (value > 8589934591) 
				{
					throw new MaxOverException(string.Format(MessageResourceAccessor.GetMessage("OverMax_LessThan33bits"), value)); //"ＰＴＳは33bit以下"
				}
				m_lStartTime = value;
			}
		}

		public UInt64 EndTime
		{
			get
			{
				return m_lEndTime;
			}
			set
			{
				if (value > 8589934591) 
				{
					throw new MaxOverException(string.Format(MessageResourceAccessor.GetMessage("OverMax_LessThan33bits"), value)); //"ＰＴＳは33bit以下"
				}
				m_lEndTime = value;
			}
		}


		public bool UpdateStartEndTime()
		{
			// The defaults are reset first, so an asset with no display sets reports a span of 0
			// to 90000.
			m_lStartTime = 0;
			m_lEndTime = 90000;

			bool firstDisplaySet = true;
			if (IsVirtual)
			{
				for (int i = 0; i < Epochs.Count; i++)
				{
					PGEpoch epoch = (PGEpoch)Epochs[i];
					for (int j = 0; j < epoch.DisplaySets.Count; j++)
					{
						PGDisplaySet ds = (PGDisplaySet)epoch.DisplaySets[j];
						// The first display set seeds both bounds and later sets widen them, so an
						// end time below 90000 can take effect. For example, pages 100–500 and
						// 50–300 give a span of 50 to 500.
						if (firstDisplaySet)
						{
							firstDisplaySet = false;
							m_lStartTime = ds.Page.StartTime;
							m_lEndTime = ds.Page.EndTime;
						}
						else
						{
							m_lStartTime = Math.Min(m_lStartTime, ds.Page.StartTime);
							m_lEndTime = Math.Max(m_lEndTime, ds.Page.EndTime);
						}
					}
				}
			}
			else // 素材からの移行と会話中は、先頭と末尾のタイムコードのみを参照することにする
			{
				 // 先頭のEpochがあるのが前提だが、なければ頭出しのタイムを、末尾のEpochがない場合は90000に固定される
				if (Epochs.Count > 0)
				{
					// Only the first display set of the first epoch sets the start; the end comes
					// from GetEndTimeFromMui instead of from the pages. If there are no epochs, or
					// the first epoch has no display sets, the defaults set at the top remain.
					PGEpoch firstEpoch = (PGEpoch)Epochs[0];

					// 先頭のDisplaySetがあるのが前提だが、なければ頭出しのタイムを、末尾のDisplaySetがない場合は頭出しのタイムになる
					if (firstEpoch.DisplaySets.Count > 0)
					{
						PGDisplaySet firstDispSet = (PGDisplaySet)firstEpoch.DisplaySets[0];	
						m_lStartTime = firstDispSet.Page.StartTime;
						m_lEndTime = GetEndTimeFromMui();
					}
				}
			}
			// Always returns true.
			return true;
		}

		public void ClearHasValidEpochs()
		{
			// Drops the list entirely, so HasValidEpochs becomes false and the neighbour lookups
			// return null until CreateEpoch builds a new list.
			m_bEpochs = null;
		}

		public bool CreateEpoch(long lID, string strName)
		{
			// Appends a new empty epoch at the end and creates the list on first use; duplicate
			// IDs are not checked.
			PGEpoch bEpoch = new PGEpoch(lID, strName);

			if (m_bEpochs == null)
			{
				m_bEpochs = new ArrayList();
			}

			m_bEpochs.Add(bEpoch);

			return true;
		}

		// 判定したいDisplaySetは、表示管理情報ダイアログにて、前後のDisplaySetとまとめて表示しているので、indexを渡してもらえば良い
		public bool IsDispBlank_beforeThisDisplaySet(int epochIdx, int displaySetIdx)
		{
			bool ret = false;

			PGDisplaySet prev_displaySet = GetPrevDisplaySet(epochIdx, displaySetIdx);

			// The very first display set has no predecessor and is reported as having no gap.
			if (prev_displaySet != null)
			{
				PGDisplaySet curr_displaySet = GetCurrDisplaySet(epochIdx, displaySetIdx);
				// Any mismatch counts as a gap, overlaps included: a previous end of 500 and a
				// current start of 450 gives true.
				if (prev_displaySet.Page.EndTime != curr_displaySet.Page.StartTime)
				{
					ret = true;
				}
			}

			return ret;
		}

		// 判定したいDisplaySetは、表示管理情報ダイアログにて、前後のDisplaySetとまとめて表示しているので、indexを渡してもらえば良い
		public bool IsDispBlank_afterThisDisplaySet(int epochIdx, int displaySetIdx)
		{
			bool ret = false;

			PGDisplaySet next_displaySet = GetNextDisplaySet(epochIdx, displaySetIdx);

			if (next_displaySet != null)
			{
				PGDisplaySet curr_displaySet = GetCurrDisplaySet(epochIdx, displaySetIdx);
				if (curr_displaySet.Page.EndTime != next_displaySet.Page.StartTime)
				{
					ret = true;
				}
			}
			else // 最後のDisplaySetは、必ず黒画面状態が発生するので、nullを返した場合はtrueを返すように対応
			{
				// The last display set always reports a gap because it has no successor. The same
				// result occurs when the epoch list is missing, since GetNextDisplaySet then
				// returns null.
				ret = true;
			}

			return ret;
		}

		// ★マルチレイアウト管理情報データについて★
		// DisplaySetを暗黙にまとめて処理する場合(1つ前のDisplaySetの、終了時刻に、自身のDisplaySetの開始時刻を設定)でDisplaySetの情報が欲しい場合に使用する
		public void DeleteBlank_beforeThisDisplaySet(int epochIdx, int displaySetIdx, out PGDisplaySet prev_displaySet, out UInt64 time_orig, out UInt64 time_adjusted)
		{
			time_orig = 0;
			time_adjusted = 0;

			prev_displaySet = GetPrevDisplaySet(epochIdx, displaySetIdx);

			if (prev_displaySet != null)
			{
				PGDisplaySet curr_displaySet = GetCurrDisplaySet(epochIdx, displaySetIdx);
				time_orig = prev_displaySet.Page.EndTime;
				time_adjusted = curr_displaySet.Page.StartTime;
				// The previous set's end is moved onto the current set's start. For example, an
				// end of 5000 and a start of 4500 give time_orig 5000, time_adjusted 4500 and a
				// new end of 4500. The current set is unchanged, and with no previous set both
				// outputs stay 0.
				prev_displaySet.Page.EndTime = curr_displaySet.Page.StartTime;
			}
		}

		// ★マルチレイアウト管理情報データについて★
		// DisplaySetを暗黙にまとめて処理する場合(自身のDisplaySetの終了時刻に、次のDisplaySetの開始時刻を設定)でPGDisplaySetの情報が欲しい場合に使用する
		public void DeleteBlank_afterThisDisplaySet(int epochIdx, int displaySetIdx, out UInt64 time_orig, out UInt64 time_adjusted)
		{
			time_orig = 0;
			time_adjusted = 0;

			PGDisplaySet next_displaySet = GetNextDisplaySet(epochIdx, displaySetIdx);

			if (next_displaySet != null)
			{
				PGDisplaySet curr_displaySet = GetCurrDisplaySet(epochIdx, displaySetIdx);
				time_orig = curr_displaySet.Page.EndTime;
				time_adjusted = next_displaySet.Page.StartTime;
				// Mirrors the method above: the current set's end is moved to the next set's
				// start, and nothing changes for the last display set.
				curr_displaySet.Page.EndTime = next_displaySet.Page.StartTime;
			}
		}

		public PGDisplaySet GetPrevDisplaySet(int epochIdx, int displaySetIdx)
		{
			// 最初の時は null をセット
			if (epochIdx == 0 && displaySetIdx == 0)
			{
				return null;
			}
			else
			{
				if (!this.HasValidEpochs)
				{
					return null;
				}
				PGDisplaySet prev_displaySet = null;
				// Index 0 steps back into the previous epoch, so (2, 0) yields the last display
				// set of epoch 1, which must not be empty.
				if (displaySetIdx == 0) // displaySetが0なら前のEpochの最後のDisplaySetを対象とする
				{
					PGEpoch epoch = (PGEpoch)this.m_bEpochs[epochIdx - 1];
					prev_displaySet = (PGDisplaySet)epoch.DisplaySets[epoch.DisplaySets.Count - 1];
				}
				else
				{
					PGEpoch epoch = (PGEpoch)this.m_bEpochs[epochIdx];
					prev_displaySet = (PGDisplaySet)epoch.DisplaySets[displaySetIdx - 1];
				}

				return prev_displaySet;
			}
		}

		public PGDisplaySet GetNextDisplaySet(int epochIdx, int displaySetIdx)
		{

			if (!this.HasValidEpochs)
			{
				return null;
			}

			PGDisplaySet next_displaySet = null;
			// Indices are not range-checked, so an index outside the lists throws from ArrayList.
			PGEpoch epoch = (PGEpoch)this.m_bEpochs[epochIdx];

			// 最終DisplaySetなら、次のEpochの最初のDisplaySetを対象とする
			if (displaySetIdx == epoch.DisplaySets.Count - 1)
			{
				// 最後のEpochでなければ
				if (epochIdx != this.m_bEpochs.Count - 1)
				{
					// Past the last set of an epoch, the lookup moves to the first set of the next
					// epoch; after the last epoch the result stays null.
					PGEpoch next_epoch = (PGEpoch)this.m_bEpochs[epochIdx + 1];
					next_displaySet = (PGDisplaySet)next_epoch.DisplaySets[0];
				}
			}
			else
			{
				PGDisplaySet curr_displaySet = (PGDisplaySet)epoch.DisplaySets[displaySetIdx];
				next_displaySet = (PGDisplaySet)epoch.DisplaySets[displaySetIdx + 1];
			}

			return next_displaySet;
		}

		public PGDisplaySet GetCurrDisplaySet(int epochIdx, int displaySetIdx)
		{
			if (!this.HasValidEpochs)
			{
				return null;
			}
			// Returns null only when the epoch list is missing; bad indices throw instead.
			PGEpoch epoch = (PGEpoch)m_bEpochs[epochIdx];
			return (PGDisplaySet)epoch.DisplaySets[displaySetIdx];
		}
	}
}
