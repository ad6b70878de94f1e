using System;
using System.IO;
using MuxBase;
using FileAllocator;

namespace DBComp.dBparse
{
	#region cpi 解析クラス
	//=============================================================================
	// CIMF_cpi クラスのメンバ関数
	//=============================================================================
	/// <summary>
	/// Reads the 17-byte CPI records of one stream's cpi file, "{path}/SSQ{id}/CPI/{file}".
	/// </summary>
	class CIMF_cpi : CIMFBase
	{
		#region public
		/// <summary>
		/// コンストラクタ
		/// The sequence is chosen by Open(bySTC_id, pFileName), so the STC id given here is unused.
		/// </summary>
		/// <param name="pPath">IMF ファイルの格納パス</param>
		/// <param name="bySTC_id">IMFファイルのSTC-ID</param>
		public CIMF_cpi(
			String pPath,
			Byte bySTC_id)
			: base(
			FileType.FileType_cpi,
			pPath,
			0,
			17)
		{
		}

		//-----------------------------------------------------------------------------
		/// <summary>
		/// シーケンス毎の cpi ファイルのオープン
		/// </summary>
		public void Open(Byte bySTC_id, String pFileName)
		{
			String filename;

			filename = String.Format(
						"{0}/SSQ{1}/CPI/{2}",
						m_pPath,
						bySTC_id,
						pFileName);
			openDB(filename);
		}

		//-----------------------------------------------------------------------------
		/// <summary>
		/// ファイルのオープン
		/// Does nothing: the file is opened only through Open(bySTC_id, pFileName).
		/// </summary>
		public override void Open()
		{
		}

		//-----------------------------------------------------------------------------
		/// <summary>
		/// ファイルのクローズ
		/// </summary>
		public override void Close()
		{
			closeDB();
		}

		//-----------------------------------------------------------------------------
		/// <summary>
		/// cpi を1レコード読み込み解析する関数
		/// </summary>
		/// <returns>true = 読み込み成功、false = ファイル終端</returns>
		public bool ReadRecord(ref IMFData_CPI pData)
		{
			if (readRecord() != m_uiRecordSize)
			{
				return false;
			}
			convert(ref pData);
			return true;
		}

		//-----------------------------------------------------------------------------
		/// <summary>
		/// ビデオの cpi を1レコード読み込み解析する関数
		/// Video records have the same layout; the GOP and sequence-end flags are the ones read.
		/// </summary>
		public bool ReadVideoRecord(ref IMFData_CPI pData)
		{
			return ReadRecord(ref pData);
		}
		#endregion

		//-----------------------------------------------------------------------------
		/// <summary>
		/// Splits one record, MSB first: type 8, PTS 33, size 24, start SPN 32, end SPN 32, then
		/// the angle change, sequence end and GOP start flags and the 2-bit composition state.
		/// </summary>
		private void convert(ref IMFData_CPI pData)
		{
			UInt64 start_bit = (UInt64)m_uiRecordSize * 8 - 1;
			pData.byType = (Byte)get_bit(start_bit, 8);
			start_bit -= 8;
			pData.uiPTS = get_bit(start_bit, 33);
			start_bit -= 33;
			pData.uiSize = (UInt32)get_bit(start_bit, 24);
			start_bit -= 24;
			pData.uiStartSPN = (UInt32)get_bit(start_bit, 32);
			start_bit -= 32;
			pData.uiEndSPN = (UInt32)get_bit(start_bit, 32);
			start_bit -= 32;
			pData.bIsAngleChangePoint = (get_bit(start_bit, 1) == 1);
			start_bit -= 1;
			pData.sequenceEndCodeFlag = (get_bit(start_bit, 1) == 1);
			start_bit -= 1;
			pData.beginningOfGopFlag = (get_bit(start_bit, 1) == 1);
			start_bit -= 1;
			pData.compositionState = (Byte)get_bit(start_bit, 2);
		}
	}
	#endregion
}
