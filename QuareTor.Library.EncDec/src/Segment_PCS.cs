using System;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using CodingType = QuareTor.Objects.Asset.CodingType;
using CompositionObject = QuareTor.Objects.Asset.CompositionObject;
using EpochFlag = QuareTor.Objects.Asset.EpochFlag;
using GraphBaseAsset = QuareTor.Objects.Asset.GraphBaseAsset;
using IGPGDisplaySet = QuareTor.Objects.Asset.IGPGDisplaySet;
using PGDisplaySet = QuareTor.Objects.Asset.PGDisplaySet;
using PGPage = QuareTor.Objects.Asset.PGPage;
using PaletteUpdateFlagType = QuareTor.Objects.Asset.PaletteUpdateFlagType;

namespace QuareTor.Library.EncDec
{
	/// <summary>
	/// PGセグメント(Presentation Composition Segment)クラス
	/// </summary>
	public class Segment_PCS : Segment, ISegment_CS
	{
		private EpochFlag m_composition_state = EpochFlag.NormalCase;
		private ushort m_composition_number = 0;

		private GraphBaseAsset m_streamAsset = null;

		private PaletteUpdateFlagType		m_palette_update_flag = PaletteUpdateFlagType.NonPaletteUpdate;
		private byte						m_palette_id_ref = 0;

		public Segment_PCS(SegmentManager segmentManager)
			: base(CodingType.PresentionGraphics, segmentManager)
		{
			m_segmentType = ESSegmentType.PCS;
		}

		
		/// <summary>
		/// アセット
		/// </summary>
		public override IAssetObject Asset
		{
			get { return m_asset; }
			set
			{
				m_asset = value;
				// Setting the asset also copies its epoch flag into composition_state; a later
				// CompositionState set overrides it.
				m_composition_state = ((IGPGDisplaySet)value).EpochFlag;
			}
		}

		/// <summary>
		/// Get/Set composition_number
		/// </summary>
		public ushort CompositionNumber
		{
			get { return m_composition_number; }
			set { m_composition_number = value; }
		}

		/// <summary>
		/// Get/Set composition_state
		/// </summary>
		public EpochFlag CompositionState
		{
			get { return m_composition_state; }
			set { m_composition_state = value; }
		}

		/// <summary>
		/// Get/Set StreamAsset
		/// </summary>
		public GraphBaseAsset StreamAsset
		{
			get { return m_streamAsset; }
			set { m_streamAsset = value; }
		}

		/// <summary>
		/// Get/Set PaletteUpdateFlag
		/// </summary>
		public PaletteUpdateFlagType PaletteUpdateFlag
		{
			get { return m_palette_update_flag; }
			set { m_palette_update_flag = value; }
		}

		/// <summary>
		/// Get/Set PaletteIDRef
		/// </summary>
		public byte PaletteIDRef
		{
			get { return m_palette_id_ref; }
			set { m_palette_id_ref = value; }
		}

		/// <summary>
		/// compositions numberを1つ増やす
		/// </summary>
		public void AddCompositionNumber()
		{
			// Wraps to 0 after 65535 because the field is an unsigned 16-bit number.
			++m_composition_number;
		}

		/// <summary>
		/// Graphics Displayの初期化に掛かる時間を数値として取得する
		/// </summary>
		/// <returns></returns>
		public ulong GetVideoInitializeDuration()
		{
			double decode_duration;

			// Get Decode Duration
			PGDisplaySet displaySet = (PGDisplaySet)m_asset;
			// Decode time is the video area times 720000 divided by 256e6, rounded up; for
			// 1920x1080 that is 2073600 x 720000 / 256000000 = 5832 exactly.
			decode_duration = Math.Ceiling(720000d * m_streamAsset.VideoWidth * m_streamAsset.VideoHeight /
				(256 * Math.Pow(10, 6)));

			return (ulong)decode_duration;
		}

		/// <summary>
		/// Encode
		/// </summary>
		/// <param name="dataBuff"></param>
		/// <param name="offset"></param>
		/// <returns></returns>
		public override AuthAppResult Encode(byte[] dataBuff, ulong offset)
		{
			#region // コーディング
			ulong startOffset = offset;
			PGDisplaySet displaySet = (PGDisplaySet)m_asset;

			// The first three bytes are left free for the segment descriptor, which is written
			// last once the total length is known.
			offset += 3;

			// Video Descriptor
			ESVideoDescriptor.Encode(m_streamAsset, dataBuff, ref offset);

			#region Composition Descriptor
			// composition_number
			// composition_state
			ESCompositionDescriptor.Encode(m_composition_number, m_composition_state, dataBuff, ref offset);
			#endregion

			#region // palette_update_flag
			dataBuff[offset++] = (byte)m_palette_update_flag;
			#endregion

			#region // palette_id_ref
			// A linked palette's ID takes precedence over the stored m_palette_id_ref.
			if (displaySet.PaletteRef != null)
			{
				dataBuff[offset++] = (byte)displaySet.PaletteRef.PaletteID;
			}
			else
			{
				dataBuff[offset++] = m_palette_id_ref;
			}
			#endregion
			
			#region  // number_of_composition_objects
			if (displaySet.CompositionObject != null)
			{
				// The count is written as one byte, so more than 255 objects would wrap around.
				dataBuff[offset++] = (byte)displaySet.CompositionObject.Count;
			}
			else
			{
				dataBuff[offset++] = 0;
			}
			#endregion

			#region // Composition Object
			if (displaySet.CompositionObject != null)
			{
				for (int i = 0; i < displaySet.CompositionObject.Count; i++)
				{
					CompositionObject composition = (CompositionObject)displaySet.CompositionObject[i];
					// The window reference is turned into its index in the segment manager's
					// window list, which is the ID written to the stream.
					byte encodedWindowId = ((PGSegmentManager)m_segmentManager).GetWindowID(composition.WindowRef);
					// composition_object(0..7)
					ESCompositionObject.Encode(m_segmentManager, composition, encodedWindowId, dataBuff, ref offset);
				}
			}
			#endregion

			// セグメントサイズを計算する
			m_length = (uint)(offset - startOffset);

			// セグメント・ディスクリプタ
			ESSegmentDescriptor.Encode(ESSegmentType.PCS, m_length - 3, dataBuff, ref startOffset);
			#endregion コーディング

			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// Decode
		/// </summary>
		/// <param name="muiItem"></param>
		/// <returns></returns>
		public AuthAppResult Decode(MUIManager.MuiItem muiItem, byte[] dataBuff, ref bool isBrank)
		{
			#region // 何かのミスなのか、画像がゼロのセグメントが存在する、これを検知するため
			AuthAppResult result = null;

			isBrank = false;
			m_bitAccess.Init(dataBuff, 0);
			ESSegmentType segment_type = ESSegmentType.UnKnown;
			uint segment_length = 0;

			// セグメント・ディスクリプタ
			result = Decoder.DecodeSegmentDescriptor(ESSegmentType.PCS, muiItem.segment_size - 3, ref segment_type, ref segment_length, m_bitAccess);
			if (!result.IsResultSuccess)
			{
				return result;
			}

			// Video Descriptor
			ESVideoDescriptor.Decode(m_streamAsset, m_bitAccess);

			// Composition Descriptor
			ESCompositionDescriptor.Decode(ref m_composition_number, ref m_composition_state, m_bitAccess);

			// palette_update_flag
			byte flag = (byte)m_bitAccess.GetValue(1);
			// The single flag bit is shifted into bit 7 so the enum value matches the byte layout
			// that Encode writes whole; the seven reserved bits are skipped next.
			m_palette_update_flag = (PaletteUpdateFlagType)(flag << 7);
			// Skips the seven reserved bits so that palette_id_ref starts on a byte boundary.
			m_bitAccess.AddStartBit(7);

			// palette_id_ref
			byte palette_id_ref = (byte)m_bitAccess.GetValue(8);
			// number_of_composition_objects
			byte number_of_composition_objects = (byte)m_bitAccess.GetValue(8);

			// A segment with no composition objects creates no display set; the caller is told
			// through isBrank, and m_asset keeps its previous value.
			if (number_of_composition_objects == 0)
			{
				// 画像がないので抜ける
				isBrank = true;
				m_PTS = muiItem.PTS;
				m_DTS = muiItem.DTS;
				return result;
			}
			#endregion

			#region Create Asset
			// for i=0 to N
			//     composition_object
			// end for

			// Create PG Display Set
			PGDisplaySet displaySet = null;
			if (!(result = m_assetFactory.NewPGDisplaySet(ref displaySet)).IsResultSuccess)
			{
				return result;
			}

			// m_asset is replaced only after the factory succeeds, so an earlier failure leaves
			// the previous asset in place.
			m_asset = displaySet;

			// Createした時点で登録されるので
			PGPage page = displaySet.Page;
			page.Name = "Page#1";   // "ページ＃1" ・・・ここでは固定とする
			// The page is registered under a fixed name, so every decoded display set gets the
			// same page name.
			m_assetFactory.ObjectAddToAssetList(page);

			// Set Page.StartTime
			page.StartTime = EncDecCommon.PTSToPTSClock(muiItem.PTS, m_streamAsset.FrameRate);
			displaySet.Page = page;

			// composition_state
			((IGPGDisplaySet)displaySet).EpochFlag = m_composition_state;
			// palette_update_flag
			displaySet.PaletteUpdateFlag = m_palette_update_flag;

			// palette_id_ref
			displaySet.PaletteIDRef = palette_id_ref;

			for (int i = 0; i < number_of_composition_objects; ++i)
			{
				CompositionObject composition = null;

				if (!(result = m_assetFactory.NewCompositionObject(ref composition)).IsResultSuccess)
				{
					return result;
				}

				// composition_object
				if (!(result = ESCompositionObject.Decode(composition, m_bitAccess, m_segmentManager, null)).IsResultSuccess)
				{
					return result;
				}

				displaySet.AddCompositionObject(composition);
			}

			m_PTS = muiItem.PTS;
			m_DTS = muiItem.DTS;
			#endregion

			return result;
		}



		/// <summary>
		/// 同じDisplaySetかを判断する
		/// </summary>
		/// <param name="igpgdisplaySet_prev"></param>
		/// <returns></returns>
		public bool IsSameDisplaySet(IGPGDisplaySet igpgdisplaySet_prev)
		{
			bool result = true;

			PGDisplaySet displaySet_cur = (PGDisplaySet)this.m_asset;
			PGDisplaySet displaySet_prev = (PGDisplaySet)igpgdisplaySet_prev;

			// Identical IDs count as the same display set without comparing palettes or objects.
			if (displaySet_cur.ID == displaySet_prev.ID)
			{
				return true;
			}

			// PaletteUpdateFlagのチェック
			if (displaySet_cur.PaletteUpdateFlag != displaySet_prev.PaletteUpdateFlag)
			{
				return false;
			}

			// Paletteのチェック
			if (displaySet_cur.PaletteRef == null || displaySet_prev.PaletteRef == null)
			{
				return false;
			}
			if (!ESPalette.IsSame(displaySet_cur.PaletteRef, displaySet_prev.PaletteRef))
			{
				return false;
			}

			// Composition Objects数のチェック
			if (displaySet_cur.CompositionObject.Count != displaySet_prev.CompositionObject.Count)
			{
				return false;
			}

			// Composition Objectのチェック
			for (int i = 0; i < displaySet_cur.CompositionObject.Count; ++i)
			{
				CompositionObject composition_cur = (CompositionObject)displaySet_cur.CompositionObject[i];
				CompositionObject composition_prev = (CompositionObject)displaySet_prev.CompositionObject[i];

				result = ESCompositionObject.IsSame(composition_cur, composition_prev);
				if (!result)
				{
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// 同じCompositionObjectかを判断する
		/// </summary>
		/// <param name="igpgdisplaySet_prev"></param>
		/// <returns></returns>
		public bool IsSameCompositionObject(IGPGDisplaySet igpgdisplaySet_prev)
		{
			PGDisplaySet displaySet_cur = (PGDisplaySet)this.m_asset;
			PGDisplaySet displaySet_prev = (PGDisplaySet)igpgdisplaySet_prev;

			// Composition Objectのチェック
			return IsSameCompositionObject(displaySet_cur, displaySet_prev);
		}

		/// <summary>
		/// Compares only the composition objects, pair by pair and in order; an empty pair of lists
		/// counts as the same.
		/// </summary>
		public static bool IsSameCompositionObject(PGDisplaySet displaySet, PGDisplaySet displaySet_prev)
		{
			bool result = true;

			// Composition Objects数のチェック
			if (displaySet.CompositionObject.Count != displaySet_prev.CompositionObject.Count)
			{
				return false;
			}

			// Composition Objectのチェック
			for (int i = 0; i < displaySet.CompositionObject.Count; ++i)
			{
				CompositionObject composition_cur = (CompositionObject)displaySet.CompositionObject[i];
				CompositionObject composition_prev = (CompositionObject)displaySet_prev.CompositionObject[i];

				result = ESCompositionObject.IsSame(composition_cur, composition_prev);
				if (!result)
				{
					break;
				}
			}

			return result;
		}
		/// <summary>
		/// palette_update_flag偽装用のチェック
		/// </summary>
		/// <param name="displaySet"></param>
		/// <param name="displaySet_prev"></param>
		/// <returns></returns>
		public static bool IsSameDisplaySetWithoutPaletteUpdateFlag(PGDisplaySet displaySet, PGDisplaySet displaySet_prev)
		{
			bool result = true;

			// Paletteのチェック
			if (displaySet.PaletteRef == null || displaySet_prev.PaletteRef == null)
			{
				return false;
			}
			if (!ESPalette.IsSame(displaySet.PaletteRef, displaySet_prev.PaletteRef))
			{
				return false;
			}

			// Composition Objects数のチェック
			if (displaySet.CompositionObject.Count != displaySet_prev.CompositionObject.Count)
			{
				return false;
			}

			// Composition Objectのチェック
			for (int i = 0; i < displaySet.CompositionObject.Count; ++i)
			{
				CompositionObject composition_cur = (CompositionObject)displaySet.CompositionObject[i];
				CompositionObject composition_prev = (CompositionObject)displaySet_prev.CompositionObject[i];

				result = ESCompositionObject.IsSame(composition_cur, composition_prev);
				if (!result)
				{
					break;
				}
			}

			return result;
		}
	}
}
