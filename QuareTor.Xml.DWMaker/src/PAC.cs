/************************************************************/
/*                                                          */
/*      Package Access Control 抽象化                       */
/*                                                          */
/************************************************************/
using System;

namespace QuareTor.Xml.DWMaker
{
	/// <summary>
	/// Package Access Control 抽象化
	/// </summary>
	public class PAC
	{
		/// <summary>Package Information 識別記号</summary>
		protected string	m_pacId;
		/// <summary>Package Information フォーマット</summary>
		protected byte[]	m_pacformat;
		/// <summary>Package Information アップデートカウンタ</summary>
		protected byte[]	m_pacUpdateCount;
		/// <summary>PAC Unknown Rules</summary>
		protected PACUnknownRules	m_pacUnknownRules;
		/// <summary>Unknown Pac Entire Disc Flags</summary>
		protected byte[]	m_unknownPacEntireDiscFlags;
		/// <summary>PACに含まれるSegment数</summary>
		protected byte[]	m_numberOfSegments;
		/// <summary>Segmentリスト</summary>
		protected System.Collections.ArrayList		m_segmentList;
		/// <summary>Known Pac Entire Disc Flags</summary>
		protected byte[]	m_knownPacEntireDiscFlags;
		/// <summary>Status Bits Information 1 PAC1_L0</summary>
		protected byte[]	m_statusBitsInfo1Pac1L0;
		/// <summary>Status Bits Information 2 PAC2_L0</summary>
		protected byte[]	m_statusBitsInfo2Pac2L0;
		/// <summary>Status Bits Information 1 PAC1_L1</summary>
		protected byte[]	m_statusBitsInfo1Pac1L1;
		/// <summary>Status Bits Information 2 PAC2_L1</summary>
		protected byte[]	m_statusBitsInfo2Pac2L1;
		/// <summary>
		/// Package Access Controlに必要な、各項目の初期化を行います。
		/// </summary>
		public PAC()
		{
			m_pacformat = new byte[1];
			m_unknownPacEntireDiscFlags = new byte[1];
			m_numberOfSegments = new byte[1];
			m_knownPacEntireDiscFlags = new byte[1];
			m_pacformat[0] = 0;
			// Both Entire Disc Flags default to 1, format and segment count to 0, and the ID to
			// "PRM".
			m_unknownPacEntireDiscFlags[0] = 1;
			m_numberOfSegments[0] = 0;
			m_knownPacEntireDiscFlags[0] = 1;
			m_pacId = "PRM";
			m_pacUpdateCount = new byte[4];
			m_statusBitsInfo1Pac1L0 = new byte[4];
			m_statusBitsInfo2Pac2L0 = new byte[4];
			m_statusBitsInfo1Pac1L1 = new byte[4];
			m_statusBitsInfo2Pac2L1 = new byte[4];
			// Only the first byte of each L0 status field is set to 0x80; the other bytes and both
			// L1 fields stay zero.
			m_statusBitsInfo1Pac1L0[0] = 0x80;
			m_statusBitsInfo2Pac2L0[0] = 0x80;
			m_segmentList = new System.Collections.ArrayList();
		}
		/// <summary>
		/// Package Information 識別記号を設定する
		/// </summary>
		/// <param name="pacId">Package Information 識別記号</param>
		/// <returns>設定可能であればtrue、それ以外であればfalse</returns>
		public bool SetPAC_ID(string pacId)
		{
			bool ret = false;
			// ３文字固定長よりNG判断する。
			if (pacId == null || pacId.Length != 3)
			{
				// ３文字固定長
			}
			else
			{
				m_pacId = pacId;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// Package Information 識別記号を返す
		/// </summary>
		/// <returns>Package Information 識別記号</returns>
		public string GetPAC_ID()
		{
			return m_pacId;
		}
		/// <summary>
		/// Package Information フォーマットを設定する
		/// </summary>
		/// <param name="pacformat">Package Information フォーマット</param>
		public void SetPACformat(byte pacformat)
		{
			// ４ビット固定長判定不要、エラーになることなし
			m_pacformat[0] = pacformat;
		}
		/// <summary>
		/// Package Information フォーマットを返す
		/// </summary>
		/// <returns>Package Information フォーマット</returns>
		public byte[] GetPACformat()
		{
			return m_pacformat;
		}
		/// <summary>
		/// PAC Update Countを設定する
		/// </summary>
		/// <param name="pacUpdateCount">PAC Update Count</param>
		/// <returns>設定可能であればtrue、それ以外であればfalse</returns>
		public bool SetPACUpdateCount(byte[] pacUpdateCount)
		{
			bool ret = false;
			// ３２ビット固定長よりN.GはFalse、値が取れなければ更新不可
			if (pacUpdateCount.Length != 4)
			{
				// ３２ビット固定長
			}
			else
			{
				m_pacUpdateCount = pacUpdateCount;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// PAC Update Countを返す
		/// </summary>
		/// <returns>PAC Update Count</returns>
		public byte[] GetPACUpdateCount()
		{
			return m_pacUpdateCount;
		}
		/// <summary>
		/// PAC Unknow Rulesを設定する
		/// </summary>
		/// <param name="pacUnknownRules">PAC Unknow Rules</param>
		public void SetPACUnknownRules(PACUnknownRules pacUnknownRules)
		{
			this.m_pacUnknownRules = pacUnknownRules;
		}
		/// <summary>
		/// PAC Unknow Rulesを返す
		/// </summary>
		/// <returns>PAC Unknow Rules</returns>
		public PACUnknownRules GetPACUnknownRules()
		{
			return m_pacUnknownRules;
		}
		/// <summary>
		/// Unknown Pac Entire Disc Flagsを設定する
		/// </summary>
		/// <param name="unknownPacEntireDiscFlags">Unknown Pac Entire Disc Flags</param>
		public void SetUnknownPacEntireDiscFlags(byte unknownPacEntireDiscFlags)
		{
			// １ビット固定長判定不要、エラーになることなし
			m_unknownPacEntireDiscFlags[0] = unknownPacEntireDiscFlags;
		}
		/// <summary>
		/// Unknown Pac Entire Disc Flagsを返す
		/// </summary>
		/// <returns>Unknown Pac Entire Disc Flags</returns>
		public byte[] GetUnknownPacEntireDiscFlags()
		{
			return m_unknownPacEntireDiscFlags;
		}
		/// <summary>
		/// 登録されたSegment数を返す
		/// </summary>
		/// <returns>Number Of Segments</returns>
		public byte[] GetNumberOfSegments()
		{
			// The count is recomputed from the list on every call, so it always matches the
			// segments added; the byte cast is safe because AddSegment stops at 33.
			m_numberOfSegments[0] = (byte)m_segmentList.Count;
			return m_numberOfSegments;
		}
		/// <summary>
		/// Segmentを追加する（最大３３Segment）
		/// </summary>
		/// <param name="segment">Segment</param>
		/// <returns>設定可能であればtrue、それ以外であればfalse</returns>
		public bool AddSegment(Segment segment)
		{
			bool ret = false;
			// 0x21 is 33, so the 34th and later segments are refused with false; a null segment
			// still counts toward the limit.
			if (m_segmentList.Count >= 0x21)
			{
				
			}
			else
			{
				// Segments are kept in the order added and are not checked for duplicates.
				m_segmentList.Add(segment);
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// Segmentリストを返す
		/// </summary>
		/// <returns>Segmentリスト</returns>
		public System.Collections.ArrayList GetSegmentList()
		{
			// The list itself is returned, so adding to it from outside bypasses the 33-segment
			// limit.
			return m_segmentList;
		}
		/// <summary>
		/// Known Pac Entire Disc Flagsを設定する
		/// </summary>
		/// <param name="knownPacEntireDiscFlags">Known Pac Entire Disc Flags</param>
		public void SetKnownPacEntireDiscFlags(byte knownPacEntireDiscFlags)
		{
			// １ビット固定長判定不要、エラーになることなし
			m_knownPacEntireDiscFlags[0] = knownPacEntireDiscFlags;
		}
		/// <summary>
		/// Known Pac Entire Disc Flagsを返す
		/// </summary>
		/// <returns>Known Pac Entire Disc Flags</returns>
		public byte[] GetKnownPacEntireDiscFlags()
		{
			return m_knownPacEntireDiscFlags;
		}
		/// <summary>
		/// Status Bits Information 1 PAC1_L0を設定する
		/// </summary>
		/// <param name="statusBitsInfo1Pac1L0">Status Bits Information 1 PAC1_L0</param>
		/// <returns>設定可能であればtrue、それ以外であればfalse</returns>
		public bool SetStatusBitsInfo1Pac1L0(byte[] statusBitsInfo1Pac1L0)
		{
			bool ret = false;
			// ３２ビット固定長よりN.GはFalse、値が取れなければ更新不可
			if (statusBitsInfo1Pac1L0.Length != 4)
			{
				// ３２ビット固定長
			}
			else
			{
				m_statusBitsInfo1Pac1L0 = statusBitsInfo1Pac1L0;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// Status Bits Information 1 PAC1_L0を返す
		/// </summary>
		/// <returns>Status Bits Information 1 PAC1_L0</returns>
		public byte[] GetStatusBitsInfo1Pac1L0()
		{
			return m_statusBitsInfo1Pac1L0;
		}
		/// <summary>
		/// Status Bits Information 2 PAC2_L0を設定する
		/// </summary>
		/// <param name="statusBitsInfo2Pac2L0">Status Bits Information 2 PAC2_L0</param>
		/// <returns>設定可能であればtrue、それ以外であればfalse</returns>
		public bool SetStatusBitsInfo2Pac2L0(byte[] statusBitsInfo2Pac2L0)
		{
			bool ret = false;
			// ３２ビット固定長よりN.GはFalse、値が取れなければ更新不可
			if (statusBitsInfo2Pac2L0.Length != 4)
			{
				// ３２ビット固定長
			}
			else
			{
				m_statusBitsInfo2Pac2L0 = statusBitsInfo2Pac2L0;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// Status Bits Information 2 PAC2_L0を返す
		/// </summary>
		/// <returns>Status Bits Information 2 PAC2_L0</returns>
		public byte[] GetStatusBitsInfo2Pac2L0()
		{
			return m_statusBitsInfo2Pac2L0;
		}
		/// <summary>
		/// Status Bits Information 1 PAC1_L1を設定する
		/// </summary>
		/// <param name="statusBitsInfo1Pac1L1">Status Bits Information 1 PAC1_L1</param>
		/// <returns>設定可能であればtrue、それ以外であればfalse</returns>
		public bool SetStatusBitsInfo1Pac1L1(byte[] statusBitsInfo1Pac1L1)
		{
			bool ret = false;
			// ３２ビット固定長よりN.GはFalse、値が取れなければ更新不可
			if (statusBitsInfo1Pac1L1.Length != 4)
			{
				// ３２ビット固定長
			}
			else
			{
				m_statusBitsInfo1Pac1L1 = statusBitsInfo1Pac1L1;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// Status Bits Information 1 PAC1_L1を返す
		/// </summary>
		/// <returns>Status Bits Information 1 PAC1_L1</returns>
		public byte[] GetStatusBitsInfo1Pac1L1()
		{
			return m_statusBitsInfo1Pac1L1;
		}
		/// <summary>
		/// Status Bits Information 2 PAC2_L1を設定する
		/// </summary>
		/// <param name="statusBitsInfo2Pac2L1">Status Bits Information 2 PAC2_L1</param>
		/// <returns>設定可能であればtrue、それ以外であればfalse</returns>
		public bool SetStatusBitsInfo2Pac2L1(byte[] statusBitsInfo2Pac2L1)
		{
			bool ret = false;
			// ３２ビット固定長よりN.GはFalse、値が取れなければ更新不可
			if (statusBitsInfo2Pac2L1.Length != 4)
			{
				// ３２ビット固定長
			}
			else
			{
				m_statusBitsInfo2Pac2L1 = statusBitsInfo2Pac2L1;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// Status Bits Information 2 PAC2_L1を返す
		/// </summary>
		/// <returns>Status Bits Information 2 PAC2_L1</returns>
		public byte[] GetStatusBitsInfo2Pac2L1()
		{
			return m_statusBitsInfo2Pac2L1;
		}
	}
}
