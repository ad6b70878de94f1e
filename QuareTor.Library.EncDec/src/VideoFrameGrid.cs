/*
 * Maps graphic times, given in a clock unit that EncDecCommon converts to PTS by frame rate, onto
 * 90 kHz PTS values that fall on the frame grid of a referenced video. A subclass's Init sets the
 * frame rate and the first graphic time, then calls the base Init. The base Init finds the video's
 * first picture and builds a sorted table of adjusted frame PTS values, starting at the frame
 * chosen by the video offset. GetPTS and GetRelativePTS pick a table entry by counting elapsed
 * frames. Past the end of the table, they use a duration-based conversion nudged by one PTS onto
 * the grid. Without a video asset, they only convert through a ConvertTime. The PG, IG and TextST
 * subclasses differ in where the first graphic time comes from and in how default offsets are
 * added.
 */
using System;
using System.Collections;

using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.UI.Log;
using QuareTor.Common;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Project;
using QuareTor.Library.ODS;
using QuareTor.Client.ProjectManager;
using QuareTor.Resource;

using MUI;

using QuareTor.UI.ProgressBar;
using QuareTor.Library;

namespace QuareTor.Library.EncDec
{
	public abstract class VideoFrameGrid
	{
		#region メンバ変数
		/// <summary>ビデオアセット</summary>
		protected VideoAsset				m_videoAsset				= null;
		/// <summary>ビデオ原稿の情報</summary>
		protected MUIVESInfo				m_vesInfo_video				= null;
		/// <summary>グラフィックアセット</summary>
		protected AbstractAsset				m_graphicAsset				= null;
		/// <summary>フレームレート</summary>
		protected VideoFrameRate			m_frameRate					= (VideoFrameRate)(-1);
		/// <summary>TCフレームモード</summary>
		protected TCFrameMode				m_frameMode					= (TCFrameMode)(-1);
		/// <summary>1秒当たりのフレーム数</summary>
		protected	int						m_framePerSec				= 0;
		/// <summary>ビデオの最初のPTS</summary>
		protected ulong						m_firstVideoPTS				= 0;
		/// <summary>オフセット後のビデオの最初のPTS</summary>
		protected	ulong					m_firstOffsetVideoPTS		= 0;
		/// <summary>グラフィックの最初のPTS</summary>
		protected	ConvertTime				m_firstGraphicTC			= null;
		/// <summary>
		/// A scratch converter reused by GetPTS and GetRelativePTS when there is no video. It
		/// exists only after SetFirstGraphicTC.
		/// </summary>
		protected	ConvertTime				m_workTC					= null;
		/// <summary>時間軸補正用PTS（90KHz)</summary>
		protected	ulong					m_presentationStartTime		= 0;
		/// <summary>時間軸補正用PTS（90KHz)</summary>
		protected ulong						m_presentationEndTime		= 0;
		/// <summary>ＰＴＳオフセット値(90KHz)</summary>
		protected ulong						m_videoOffset_pts			= 0;
		/// <summary>ＰＴＳオフセット値(Extension定数で除算されたもの)</summary>
		protected ulong						m_videoOffset_ptsClock		= 0;
		/// <summary>PlayItemの参照していた区間のPresentation開始点のPTS</summary>
		protected ulong						m_syncStartPTSOfPlayItem	= 0;

		/// <summary>
		/// Keys are presentationStartTime plus a unit's PTS minus the first video PTS, and values
		/// are that unit's MUIUnitInfo. Because the list is sorted, index n is the nth frame in
		/// presentation order.
		/// </summary>
		protected	SortedList				m_videoFrameTable			= null;

		/// <summary>バリューのエンコード時時の補正Encodeモード</summary>
		protected bool						m_adjustEncodeMode			= false;
		#endregion

		#region プロパティ
		/// <summary>プレゼンテーションエンド時刻</summary>
		public ulong PresentationEndTime
		{
			get { return m_presentationEndTime; }
		}
		#endregion

		#region コンストラクタ
		/// <summary>
		/// The constructor only stores values. The frame rate, first graphic time and frame table
		/// come later through a subclass's Init.
		/// </summary>
		public VideoFrameGrid(VideoAsset videoAsset, MUIVESInfo vesInfo_video, ulong presentationStartTime, ulong presentationEndTime, AbstractAsset graphicAsset, ulong videoOffset, ulong syncStartPTSOfPlayItem, bool adjustEncodeMode)
		{
			m_videoAsset				= videoAsset;
			m_vesInfo_video				= vesInfo_video;
			m_graphicAsset				= graphicAsset;

			m_videoOffset_pts			= videoOffset;

			m_presentationStartTime		= presentationStartTime;
			m_presentationEndTime		= presentationEndTime;
			m_syncStartPTSOfPlayItem	= syncStartPTSOfPlayItem;

			m_adjustEncodeMode			= adjustEncodeMode;
		}
		#endregion

		public void Dispose()
		{
			if(m_videoFrameTable != null)
			{
				m_videoFrameTable.Clear();
				m_videoFrameTable = null;
			}
		}

		/// <summary>
		/// フレームレートのセット
		/// </summary>
		/// <param name="frameRate"></param>
		protected void SetFrameRate(VideoFrameRate frameRate)
		{
			// This must run before SetFirstGraphicTC and the base Init, because both read
			// m_frameRate. It also turns the PTS offset into clock units for IG timeouts.
			m_frameRate					= frameRate;
			m_frameMode					= EncDecCommon.GetTCFrameMode(m_frameRate);
			m_framePerSec				= GetFps(m_frameMode);
			m_videoOffset_ptsClock		= EncDecCommon.PTSToPTSClock(m_videoOffset_pts, m_frameRate);
		}

		/// <summary>
		/// VESの情報を取得、Frameごとの正確なPTSと対応する表
		/// </summary>
		/// <param name="videoOffset"></param>
		/// <returns></returns>
		protected AuthAppResult Init(ref ulong videoOffset)
		{
			// Without a video asset there is nothing to align to, so no table is built and the
			// lookups fall back to plain conversion.
			if(m_videoAsset == null)						//< なければ何もしない
				return new AuthAppResult(AuthAppResultCode.Success);

			try
			{
				MUIUnitInfo unitInfo_firstVideo		= null;
				MUIUnitInfo unitInfo_offsetVideo	= null;

				unitInfo_firstVideo = GetFirstVideoUnit();		//<　Video先頭のPTSを取得

				if(videoOffset == 0)					// 時間軸補正オフセットが全く無い時
				{
					m_firstOffsetVideoPTS = (ulong)unitInfo_firstVideo.PTS;

					CreateVideoFrameTable(-1, unitInfo_firstVideo, unitInfo_firstVideo);
				}
				else
				{
					if(m_graphicAsset.CodingType == CodingType.TextSubtitle)
					{
						// For TextST only, the offset is snapped by up to one PTS onto a frame of
						// the video. The snapped value is written back through the ref parameter.
						videoOffset = AdjustVideoOffset(videoOffset);			//< 最も近いフレームグリッドのPTSを得る
					}
					ulong videoPTS_offset = (ulong)unitInfo_firstVideo.PTS + videoOffset;

					//< PTSからvirtualUintNo取得
					int virtualNo_offset = m_vesInfo_video.FindUnit((long)videoPTS_offset, MUIFrameType.FR_UNKNOWN, 90000);

					//< virtualNoからMUIUnitInfoを取得
					unitInfo_offsetVideo = m_vesInfo_video.GetVirtualUnitInfo(virtualNo_offset);

					// The scan starts ten units before the offset frame, or at the first unit when
					// -1 is used. Units that come earlier in unit order but have a PTS at or after
					// the offset frame can still enter the table, because CreateVideoFrameTable
					// filters by PTS.
					virtualNo_offset -= 10;
					if(virtualNo_offset < 0)
					{
						virtualNo_offset = -1;
					}

					m_firstOffsetVideoPTS = (ulong)unitInfo_offsetVideo.PTS;

					CreateVideoFrameTable(virtualNo_offset, unitInfo_firstVideo, unitInfo_offsetVideo);
				}

				// PG and IG assets get the first table key as their stream start, shifted back by
				// the PlayItem sync start when that is set. If the table is empty, GetKey throws,
				// and the catch below reports MUIFileReadError.
				if(m_graphicAsset.CodingType != CodingType.TextSubtitle)
				{
					((GraphBaseAsset)m_graphicAsset).StreamPresentationStartTime = (ulong)m_videoFrameTable.GetKey(0);

					if(m_syncStartPTSOfPlayItem != 0)
					{
						((GraphBaseAsset)m_graphicAsset).StreamPresentationStartTime -= m_syncStartPTSOfPlayItem;
					}
				}
			}
			catch
			{
				// Any exception in the read, the table build or the casts is logged against the
				// video file and returned as MUIFileReadError.
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "FailedInReadingVesFile", ((AbstractAsset)m_videoAsset).FilePath);
				return new AuthAppResult(AuthAppResultCode.MUIFileReadError);
			}
			return new AuthAppResult(AuthAppResultCode.Success);

		}

		/// <summary>
		/// Video最初のPTSを取得
		/// </summary>
		/// <returns></returns>
		private MUIUnitInfo GetFirstVideoUnit()
		{
			MUIUnitInfo		videoUnitInfoTmp	= null;	/**< Video単位情報Temporary*/
			MUIUnitInfo		videoUnitInfoFirst	= null;	/**< Video単位先頭情報*/

			int videoVirtualNo = -1;
			for(;;)
			{
				/**< 次Videoの仮想フレーム番号獲得*/
				videoVirtualNo = m_vesInfo_video.GetNextUnit(videoVirtualNo, MUIFrameType.FR_UNKNOWN);

				/**< 次Videoがない。エンコード失敗*/
				if(-1 == videoVirtualNo )
				{
					break;
				}
				else
				{
					/**< 仮想フレーム番号に対応したVideo単位情報獲得*/
					videoUnitInfoTmp = m_vesInfo_video.GetVirtualUnitInfo(videoVirtualNo);

					// ピクチャが現れるまでループするようにする
					if (videoUnitInfoTmp.Type == MUIFrameType.FR_I || videoUnitInfoTmp.Type == MUIFrameType.FR_P)
					{
						// FrameDataData または、 FrameStartFrameEndの場合

						// １つめの値を取得した場合
						if (videoUnitInfoFirst != null)
						{
							// フィールド構成が違う場合は次へ
							if (videoUnitInfoFirst.Type != videoUnitInfoTmp.Type)
							{
								continue;
							}

							// ループ終了
							break;
						}

						// １つめの値を取得する
						videoUnitInfoFirst = videoUnitInfoTmp;
						/// GOP先頭（Iピクチャ）であった場合も最初のフィールドを判別する為にもう一度カウントする必要がある
					}
					else
					{
						if (videoUnitInfoTmp.Type == MUIFrameType.FR_B)
						{
							// ４：２：２の場合、Fieldの構成が入れ替わる可能性があるので、
							// その時点の最初のピクチャを求める
							if(videoUnitInfoFirst.PTS > videoUnitInfoTmp.PTS && videoUnitInfoFirst.ClosedGOP)
							{
								videoUnitInfoFirst = videoUnitInfoTmp;
							}
						}

						// ループ終了
						break;
					}
				}
			}

			// This PTS anchors GetPTSByDuration, IsOnVideoGrids and AdjustVideoOffset.
			m_firstVideoPTS = (ulong)videoUnitInfoFirst.PTS;

			return videoUnitInfoFirst;
		}

		/// <summary>
		/// Video時間軸のPTSリストを作成する。
		/// </summary>
		/// <param name="startUnitNo"></param>
		private void CreateVideoFrameTable(int startUnitNo, MUIUnitInfo unitInfo_firstVideo, MUIUnitInfo unitInfo_offsetVideo)
		{
			// Adds each I, P and B unit whose PTS is at or after the offset frame, in scan order,
			// until GetNextUnit returns -1. For example, with presentationStartTime 900000, a
			// first video PTS of 189000 and a unit PTS of 192754, the key is 903754. A repeated
			// key makes Add throw, which Init reports as MUIFileReadError.
			m_videoFrameTable = new SortedList();

			int startVideoUnitNo = startUnitNo;
			MUIUnitInfo videoUnitInfo = null;
			while(true)
			{
				startVideoUnitNo = m_vesInfo_video.GetNextUnit(startVideoUnitNo, MUIFrameType.FR_UNKNOWN);

				if(startVideoUnitNo == -1)
				{
					return;
				}

				videoUnitInfo = m_vesInfo_video.GetVirtualUnitInfo(startVideoUnitNo);
				if((videoUnitInfo.Type == MUIFrameType.FR_P) || (videoUnitInfo.Type == MUIFrameType.FR_I) || (videoUnitInfo.Type == MUIFrameType.FR_B))
				{
					if(videoUnitInfo.PTS >= unitInfo_offsetVideo.PTS)			// オフセット後のビデオからCRREATE
					{
						ulong vptsTmp = m_presentationStartTime + (ulong)(videoUnitInfo.PTS - unitInfo_firstVideo.PTS);

						m_videoFrameTable.Add(vptsTmp, videoUnitInfo);
					}
				}
			}
		}

		/// <summary>
		/// Gives an absolute PTS for a graphic clock value. Pre-rendered video always uses the
		/// duration path. Other video uses the frame table once the clock reaches the first graphic
		/// time.
		/// </summary>
		public ulong GetPTS(ulong ptsClock)
		{
			ulong vpts = 0;

			if(m_videoAsset == null)
			{
				m_workTC.PTSClock = ptsClock;
				return m_workTC.PTS;
			}

			if(m_videoAsset.VideoType == VideoType.VideoType_PreRender)
			{
				vpts = GetPTSByDuration(ptsClock);
			}
			else
			{
				if(ptsClock < m_firstGraphicTC.PTSClock)		// 時間軸補正上の逆転現象を防ぐ
				{
					vpts = EncDecCommon.PTSClockToPTS(ptsClock, m_frameRate);
				}
				else
				{
					// The frame count uses an integer frames-per-second value. At 24 fps the
					// divisor is 90000 / 24 = 3750, so a clock difference of 7500 selects table
					// index 2.
					int elapsedFrames = (int)((ptsClock - m_firstGraphicTC.PTSClock) / (ulong)(90000 / m_framePerSec));

					if(m_videoFrameTable.Count > elapsedFrames)
					{
						MUIUnitInfo unit = (MUIUnitInfo)m_videoFrameTable.GetByIndex(elapsedFrames);
						ulong ptsOffset = (ulong)unit.PTS - m_firstOffsetVideoPTS;
						// TextST results are built from the presentation start plus the video
						// offset. PG and IG results are built from the first graphic PTS. Both add
						// the picked frame's distance from the offset frame.
						if(m_graphicAsset.CodingType == CodingType.TextSubtitle)
						{
							vpts = m_presentationStartTime + m_videoOffset_pts + ptsOffset;
						}
						else
						{
							vpts = m_firstGraphicTC.PTS + ptsOffset;
						}
					}
					else
					{
						// Past the end of the table, the duration-based value is used. For TextST
						// the same start and offset are added to it.
						if(m_graphicAsset.CodingType == CodingType.TextSubtitle)
						{
							vpts = GetPTSByDuration(ptsClock) + m_presentationStartTime + m_videoOffset_pts;
						}
						else
						{
							vpts = GetPTSByDuration(ptsClock);
						}
					}
				}
			}
			return vpts;
		}

		/// <summary>
		/// Works like the table path of GetPTS, but the clock is already measured from the first
		/// graphic time. The result is an offset from the first offset-video PTS, with no start
		/// added.
		/// </summary>
		public ulong GetRelativePTS(ulong ptsClock)
		{
			ulong vpts = 0;

			if(m_videoAsset == null)
			{
				m_workTC.PTSClock = ptsClock;
				return m_workTC.PTS;
			}

			int elapsedFrames = (int)(ptsClock / (ulong)(90000 / m_framePerSec));

			if(m_videoFrameTable.Count > elapsedFrames)
			{
				MUIUnitInfo unit = (MUIUnitInfo)m_videoFrameTable.GetByIndex((int)elapsedFrames);
				ulong ptsOffset = (ulong)unit.PTS - m_firstOffsetVideoPTS;
				vpts = ptsOffset;
			}
			else
			{
				vpts = GetPTSByDuration(ptsClock);
			}

			return vpts;
		}

		/// <summary>
		/// Converts the clock to PTS and places it on the video timeline as first video PTS +
		/// offset + (PTS − first graphic PTS). If that point is off the grid but one PTS before or
		/// after it is on the grid, the result moves by that one PTS. Otherwise it is returned
		/// unchanged.
		/// </summary>
		public ulong GetPTSByDuration(ulong ptsClock)
		{
			ulong offsetSec_pts = EncDecCommon.PTSClockToPTS(ptsClock, m_frameRate);
			ulong grVideoTime = (ulong)(m_firstVideoPTS + m_videoOffset_pts + (ulong)(offsetSec_pts - m_firstGraphicTC.PTS));

			if(IsOnVideoGrids(grVideoTime))
			{
				return offsetSec_pts;
			}
			else if(IsOnVideoGrids(grVideoTime - 1))
			{
				return offsetSec_pts - 1;
			}
			else if(IsOnVideoGrids(grVideoTime + 1))
			{
				return offsetSec_pts + 1;
			}
			return offsetSec_pts;
		}

		/// <summary>
		/// Tests whether a PTS lies within one PTS of a frame boundary counted from the first video
		/// PTS, working in units of 1/300 PTS so that fractional frame lengths divide exactly.
		/// </summary>
		private bool IsOnVideoGrids(ulong pts)
		{
			long frameDur = 0;
			long ptsClockOfVideo = (long)(pts - m_firstVideoPTS);

			// Frame length in units of PTS times 300: 1126125 for 23.976, 300 times the frame
			// duration for 24, 25 and 50 Hz (540000 for 50 Hz), and 450450 otherwise.
			// 450450 equals 1501.5 PTS, one frame at 60000/1001.
			if(m_frameRate == VideoFrameRate.Rate_23_97)
			{
				frameDur = 1126125;
			}
			else if(m_frameRate == VideoFrameRate.Rate_24_00 || m_frameRate == VideoFrameRate.Rate_25_00 || m_frameRate == VideoFrameRate.Rate_50_00)
			{
				frameDur = (long)EncDecCommon.GetFrameDuration(m_frameRate) * 300;
			}
			else
			{
				frameDur = 1126125 * 2 / 5;
			}

			// When pts is before the first video, the unsigned difference cast to long is
			// negative, so its absolute value is taken and points on either side are tested the
			// same way.
			if(ptsClockOfVideo < 0)
			{
				ptsClockOfVideo = -ptsClockOfVideo;
			}

			// 1PTS = 300PTSClockなので掛ける
			long grMod = (ptsClockOfVideo * 300) % frameDur;
			// For example, at 23.976 a distance of 3754 PTS gives 1126200 % 1126125 = 75, which is
			// on the grid. A distance of 3752 gives 1125600, which is 525 short of a frame, so it
			// is off the grid.
			if(grMod <= 300)			// grMod誤差0.1%以下でOK
			{
				return true;
			}
			else if(frameDur - grMod <= 300)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Converts a PTS to the graphic clock and back through GetPTS. The first result within
		/// about one PTS of the input, pts_in+1 or pts_in-1 is returned.
		/// </summary>
		public ulong GetNearestPTS(ulong pts_in)
		{
			ulong pts_mod = 0;
			ulong ptsClock = EncDecCommon.PTSToPTSClock(pts_in, m_frameRate);
			pts_mod = GetPTS(ptsClock);

			// 1PTS以下の誤差を許容
			if(pts_mod == pts_in || pts_mod == pts_in + 1 || pts_mod == pts_in - 1)
			{
				return pts_mod;
			}
			else
			{
				ptsClock = EncDecCommon.PTSToPTSClock(pts_in + 1, m_frameRate);
				pts_mod = GetPTS(ptsClock);

				// 1PTS以下の誤差を許容
				if(pts_mod == pts_in + 1 || pts_mod == pts_in + 2 || pts_mod == pts_in )
				{
					return pts_mod;
				}
				else
				{
					ptsClock = EncDecCommon.PTSToPTSClock(pts_in - 1, m_frameRate);
					pts_mod = GetPTS(ptsClock);

					// 1PTS以下の誤差を許容
					if(pts_mod == pts_in - 1 || pts_mod == pts_in  || pts_mod == pts_in - 2)
					{
						return pts_mod;
					}
				}
			}

			// 補正しなかったらそのまま
			return pts_in;
		}

		/// <summary>
		/// Must follow SetFrameRate, since both converters take its TC mode. It also creates
		/// m_workTC, which the paths without video rely on.
		/// </summary>
		protected void SetFirstGraphicTC(ulong ptsClock)
		{
			m_firstGraphicTC				= new ConvertTime(EncDecCommon.GetTCFrameMode(m_frameRate));
			m_firstGraphicTC.PTSClock	= (ulong)ptsClock;

			m_workTC						= new ConvertTime(EncDecCommon.GetTCFrameMode(m_frameRate));
		}

		/// <summary>
		/// Rounds each supported mode to a whole number of frames per second: 23.976 gives 24,
		/// 29.97 gives 30, and 59.94 with or without drop-frame gives 60. Any other mode gives 0.
		/// </summary>
		private static int GetFps(TCFrameMode frameMode)
		{
			int ret = 0;

			switch(frameMode)
			{
				case TCFrameMode.TC_Rate_23_976:
				case TCFrameMode.TC_Rate_24:
					ret = 24;
					break;
				case TCFrameMode.TC_Rate_25:
					ret = 25;
					break;
				case TCFrameMode.TC_Rate_29_97:
					ret = 30;
					break;
				case TCFrameMode.TC_Rate_59_94:
				case TCFrameMode.TC_Rate_59_94DF:
					ret = 60;
					break;
				case TCFrameMode.TC_Rate_50:
					ret = 50;
					break;

				// 以下のＴＣフレームレートは、このプログラムでは使用不可能
				case TCFrameMode.TC_Rate_29_97DF:
				case TCFrameMode.TC_Rate_239_76DF:
				case TCFrameMode.TC_Rate_240:
				default:
					break;
			}

			return ret;
		}

		#region VideoOffset補正関連

		/// <summary>
		/// Applies the same one-PTS snap as GetPTSByDuration to the point first video PTS + offset,
		/// and returns the offset that lands on the grid.
		/// </summary>
		private ulong AdjustVideoOffset(ulong videoOffset)
		{
			ulong offsetVideoTime = m_firstVideoPTS + videoOffset;

			if(IsOnVideoGrids(offsetVideoTime))
			{
				return videoOffset;
			}
			else if(IsOnVideoGrids(offsetVideoTime - 1))
			{
				return videoOffset - 1;
			}
			else if(IsOnVideoGrids(offsetVideoTime + 1))
			{
				return videoOffset + 1;
			}
			return videoOffset;
		}

		/// <summary>
		/// True whenever a video asset is set, regardless of m_adjustEncodeMode.
		/// </summary>
		public bool IsAdjustMode()
		{
			if(m_videoAsset == null)
			{
				return false;
			}
			return true;
		}
		#endregion
	}

	/// <summary>
	/// ＰＧ時間軸補正情報
	/// </summary>
	public class VideoFrameGrid_PG : VideoFrameGrid
	{
		public VideoFrameGrid_PG(VideoAsset videoAsset, MUIVESInfo vesInfo_video, ulong presentationStartTime, ulong presentationEndTime, AbstractAsset graphicAsset, ulong videoOffset, ulong syncStartPTSOfPlayItem, bool adjustEncodeMode)
			: base(videoAsset, vesInfo_video, presentationStartTime, presentationEndTime, graphicAsset, videoOffset, syncStartPTSOfPlayItem, adjustEncodeMode)
		{
		}

		#region 閉局処理
		/// <summary>
		///	当クラスを利用するために必要な初期設定を行います。 
		/// </summary>
		/// <returns> </returns>
		public AuthAppResult Init()
		{
			// The frame rate is set first because SetFirstGraphicTC and the base Init both depend
			// on it.
			SetFrameRate(((GraphBaseAsset)m_graphicAsset).FrameRate);

			PGAsset pg = (PGAsset)m_graphicAsset;

			PGDisplaySet displaySet = (PGDisplaySet)((GraphBaseAsset)pg).GetFirstDisplaySet();
			if(displaySet != null)
			{
				// The page start time of the first display set marks where graphic time begins. If
				// there is no display set, the first graphic time is not set.
				SetFirstGraphicTC(displaySet.Page.StartTime);
			}
					
			// The field is passed by ref, but the base Init only rewrites it for TextST, so the PG
			// offset is unchanged.
			return Init(ref m_videoOffset_pts);
		}
		#endregion

	}
	/// <summary>
	/// I&G時間軸補正情報
	/// </summary>
	public class VideoFrameGrid_IG : VideoFrameGrid
	{
		public VideoFrameGrid_IG(VideoAsset videoAsset, MUIVESInfo vesInfo_video, ulong presentationStartTime, ulong presentationEndTime, AbstractAsset graphicAsset, ulong videoOffset, ulong syncStartPTSOfPlayItem, bool adjustEncodeMode)
			: base(videoAsset, vesInfo_video, presentationStartTime, presentationEndTime, graphicAsset, videoOffset, syncStartPTSOfPlayItem, adjustEncodeMode)
		{
		}

		#region 閉局処理
		/// <summary>
		///	当クラスを利用するために必要な初期設定を行います。 
		/// </summary>
		/// <returns> </returns>
		public AuthAppResult Init()
		{
			SetFrameRate(((GraphBaseAsset)m_graphicAsset).FrameRate);

			IGAsset ig = (IGAsset)m_graphicAsset;

			IGDisplaySet displaySet = (IGDisplaySet)((GraphBaseAsset)ig).GetFirstDisplaySet();
			if(displaySet != null)
			{
				// IG takes its first graphic time from the display set's own PTS rather than from
				// a page start.
				SetFirstGraphicTC(displaySet.GetPts());
			}

			return Init(ref m_videoOffset_pts);
		}
		#endregion

		/// <summary>
		/// Gives a timeout as an absolute PTS, and a zero clock stays zero. Outside adjust mode it
		/// is a plain conversion plus the default video offset. In adjust mode the frame-snapped
		/// relative PTS is used. When there is a video offset and no PlayItem sync, the clock is
		/// first moved forward by the offset in clock units. Then the presentation start is added,
		/// or the default offset when the start is zero.
		/// </summary>
		public ulong   GetTimeOutPTS(ulong ptsClock)
		{
			if(ptsClock == 0)
				return 0;

			ulong presentationStartTime = 0;

			if(! m_adjustEncodeMode)					// 補正Encodeではない
			{
				presentationStartTime = EncDecCommon.PTSClockToPTS(ptsClock, m_frameRate) + EncDecCommon.GetDefaultVideoOffsetPTS();
			}
			else										// 補正Encode
			{
				if(m_videoOffset_pts == 0 || m_syncStartPTSOfPlayItem != 0)				// Videoオフセット補正が無い場合
					presentationStartTime = GetRelativePTS(ptsClock - m_firstGraphicTC.PTSClock);
				else									// Videoオフセット補正がある場合
				{
					ptsClock -= m_firstGraphicTC.PTSClock;
					ptsClock += m_videoOffset_ptsClock;											// videoOffset分だけGraphicsStreamを前倒しにする。

					presentationStartTime = GetRelativePTS(ptsClock);
				}

				if(m_presentationStartTime != 0)							// 時間補正による開始時刻補正
					presentationStartTime += m_presentationStartTime;
				else
					presentationStartTime += EncDecCommon.GetDefaultVideoOffsetPTS();
			}
			return presentationStartTime;
		}
	}

	/// <summary>
	/// TextST時間軸補正情報
	/// </summary>
	public class VideoFrameGrid_TextST : VideoFrameGrid
	{
		public VideoFrameGrid_TextST(VideoAsset videoAsset, MUIVESInfo vesInfo_video, ulong presentationStartTime, ulong presentationEndTime, AbstractAsset graphicAsset, ulong videoOffset, ulong syncStartPTSOfPlayItem, bool adjustEncodeMode)
			: base(videoAsset, vesInfo_video, presentationStartTime, presentationEndTime, graphicAsset, videoOffset, syncStartPTSOfPlayItem, adjustEncodeMode)
		{
		}

		#region 閉局処理
		/// <summary>
		///	当クラスを利用するために必要な初期設定を行います。 
		/// </summary>
		/// <returns> </returns>
		public AuthAppResult Init()
		{
			// Like the other Init methods, this sets the frame rate and then the first graphic
			// time, here from the earliest presentation by time.
			SetFrameRate(((TextSTAsset)m_graphicAsset).FrameRate);

			TextSTAsset textST = (TextSTAsset)m_graphicAsset;

			ArrayList presentations = textST.GetSortedByTimeArray();

			if(presentations.Count != 0)
			{
				TextSTDialogPresentation presentation = (TextSTDialogPresentation)presentations[0];
				SetFirstGraphicTC(presentation.StartTime);
			}
					
			// The base Init writes the snapped offset back into m_videoOffset_pts, and the TextST
			// paths of GetPTS then use the snapped value.
			return Init(ref m_videoOffset_pts);
		}
		#endregion

		/// <summary>
		/// This hides the base method, so the default offset is added only when the call goes
		/// through a VideoFrameGrid_TextST reference and adjust mode is off.
		/// </summary>
		public new ulong GetPTS(ulong ptsClock)
		{
			ulong pts = base.GetPTS(ptsClock);

			if(! m_adjustEncodeMode)					// 補正Encodeではない
			{
				pts += EncDecCommon.GetDefaultVideoOffsetPTS();
			}
			return pts;
		}
	}
}
