/*
 * A palette definition segment that tracks whether it is in use and whether it may be omitted,
 * copies its state from another entry, and writes or reads its ID, version and palette entries.
 */
using System;
using QuareTor.Objects.Asset;
using QuareTor.Common.Error;
using QuareTor.Common;

namespace QuareTor.Library.EncDec
{
	/// <summary>
	/// Decoder クラスの概要の説明です。
	/// </summary>
	public class Segment_PDS : Segment
	{
		#region MemberVariables

		private bool		m_isUsed = false;		// 利用済みフラグ
		private bool		m_canOmitt = false;		// 省略できるか

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Segment_PDS(CodingType codingType) : base(codingType, null)
		{
			m_segmentType = ESSegmentType.PDS;
		}

		public bool Used
		{
			get
			{
				return m_isUsed;
			}
			set
			{
				m_isUsed = value;
			}
		}

		public bool CanOmitt
		{
			get
			{
				return m_canOmitt;
			}
			set
			{
				m_canOmitt = value;
			}
		}

		/// <summary>
		/// Shares the source's asset object. Fields are written directly, so IsVersionNumberUpdated
		/// is untouched, and a source version of -1 arrives as 255.
		/// </summary>
		public void Copy(Segment_PDS src)
		{
			m_ID = src.ID;
			m_versionNumber = src.VersionNumber;
			m_asset = src.Asset;
			m_isUsed = src.Used;
			m_canOmitt = src.CanOmitt;
		}

		/// <summary>
		/// エンコード
		/// </summary>
		/// <param name="dataBuff"></param>
		/// <param name="offset"></param>
		/// <returns></returns>
		override public AuthAppResult Encode(byte[] dataBuff, ulong offset)
		{
			ulong size_Ptr = offset;
			IGPGPalette palette = (IGPGPalette)m_asset;

			// Leaves 3 bytes for the descriptor, writes the ID and version as single bytes, writes
			// the palette, then goes back to fill the descriptor with the length minus those 3
			// bytes.
			offset += 3;
			dataBuff[offset++] = (byte)m_ID;
			dataBuff[offset++] = (byte)m_versionNumber;

			ESPalette.Encode(palette, dataBuff, ref offset);

			m_length = (uint)(offset - size_Ptr);
			ESSegmentDescriptor.Encode(ESSegmentType.PDS, m_length-3, dataBuff, ref size_Ptr);

			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// デコード
		/// </summary>
		/// <param name="muiItem"></param>
		/// <param name="dataBuff"></param>
		/// <param name="offset"></param>
		/// <returns></returns>
		override public AuthAppResult Decode(MUIManager.MuiItem muiItem, byte[] dataBuff, ulong offset)
		{
			// The entries are parsed only when the last version assignment changed the value;
			// otherwise only the timestamps are updated.
			if(m_isVersionNumberUpdated == true)
			{
				m_bitAccess.Init(dataBuff, (int)offset);


				// パレット定義部を解析する（定義されたエントリの数だけ繰り返す）
				// パレット部の大きさの5で割ると、定義されたエントリの数になる
				IGPGPalette palette = (IGPGPalette)m_asset;
				// The 5 skipped bytes are the 3-byte descriptor, the ID and the version. Example:
				// a segment_size of 25 gives (25-5)/5 = 4 entries.
				UInt16 numberOfEntries = (UInt16)((muiItem.segment_size - 5) / 5);

				for(int idx = 0; idx < numberOfEntries; idx++)
				{
					YUVPaletteEntry entry = new YUVPaletteEntry();
					ESPalette.DecodePaletteEntry(ref entry, m_bitAccess);
					// Entries are appended, so a palette that already holds entries grows.
					palette.Add(entry);
				}
			}

			m_PTS = muiItem.PTS;
			m_DTS = muiItem.DTS;
			return new AuthAppResult(AuthAppResultCode.Success);
		}
	}

}
