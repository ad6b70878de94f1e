/*
 * Reads two binary intermediate files into the structs of IMFData. CIMF_m2ts reads m2ts.ifo once,
 * byte-swaps its two 32-bit fields and caches the result, so later calls copy the cached values
 * without touching the file. CIMF_sequence opens SSQ{id}/sequence.ifo on every call, reads one
 * 26-byte record and uses get_bit to split it into eight big-endian bit fields.
 */
using System;
using System.IO;
using MuxBase;
using FileAllocator;

namespace DBComp.dBparse
{
	#region m2ts.ifo 解析クラス
	//=============================================================================
	// CIMF_m2ts クラスのメンバ関数
	//=============================================================================
	class CIMF_m2ts : CIMFBase
	{

		#region public
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="pPath">IMF ファイルの格納パス</param>
		public CIMF_m2ts(String pPath)
			: base(
				FileType.FileType_m2tsifo,
				pPath,
				0,
				4 + 1 + 4)
		{
			// The 9-byte record size passed to the base matches the UInt32, byte and UInt32 that
			// ReadData reads.
			m_bIsRead = false;
		}

		//-----------------------------------------------------------------------------
		/// <summary>
		/// ファイルのオープン
		/// </summary>
		public override void Open()
		{
			String text;

			text = String.Format("{0}/m2ts.ifo", m_pPath);
			openDB(text);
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
		/// m2ts.ifo の読み込み関数(初回のみファイルを読み込む)
		/// </summary>
		/// <param name="pData">読み込んだ m2ts.ifo の内容の格納先</param>
		public void ReadData(ref IMFData_MSTSInfo pData)
		{
			Exception ex = null;

			MuxCommon.MuxStatusCode er;
			MuxApplicationException appEx = null;

			// Only the first successful call reads the file; a failure leaves m_bIsRead false, so
			// the next call tries again.
			if (m_bIsRead == false)
			{
				Open();
				try
				{

					// Reading starts at byte 10, where openDB left the stream.
					this.m_data.uiTSRecRate = this.m_pBinReader.ReadUInt32();
					this.m_data.byNumSSQ = this.m_pBinReader.ReadByte();
					this.m_data.uiNumSourcePackets = this.m_pBinReader.ReadUInt32();

					// BinaryReader reads little-endian, so each 32-bit field is byte-swapped to
					// take the file's bytes as big-endian. Example: bytes 00 00 01 00 read as
					// 0x00010000 and swap to 0x00000100 = 256.
					this.m_data.uiTSRecRate = 0
						| (((this.m_data.uiTSRecRate) & 0xff000000) >> 24)
						| (((this.m_data.uiTSRecRate) & 0x00ff0000) >> 8)
						| (((this.m_data.uiTSRecRate) & 0x0000ff00) << 8)
						| (((this.m_data.uiTSRecRate) & 0x000000ff) << 24);

					this.m_data.uiNumSourcePackets = 0
						| (((this.m_data.uiNumSourcePackets) & 0xff000000) >> 24)
						| (((this.m_data.uiNumSourcePackets) & 0x00ff0000) >> 8)
						| (((this.m_data.uiNumSourcePackets) & 0x0000ff00) << 8)
						| (((this.m_data.uiNumSourcePackets) & 0x000000ff) << 24);

					m_bIsRead = true;
				}
				catch (MuxApplicationException e)
				{
					// catch to rethrow.
					appEx = e;
					throw appEx;
				}
				catch (Exception e)
				{
					ex = e;

					er = MuxCommon.MuxStatusCode.OSError;

					if (	ex.GetType() == typeof(FileNotFoundException) 
						||	ex.GetType() == typeof(DirectoryNotFoundException)
						||	ex.GetType() == typeof(IOException)
						||	ex.GetType() == typeof(UnauthorizedAccessException)
						||	ex.GetType() == typeof(ArgumentException)
						||	ex.GetType() == typeof(NotSupportedException) )
					{
						er = MuxCommon.MuxStatusCode.MUX_ERR_FRW_INVALID_FILE;
					}
					else if ( ex.GetType() == typeof( System.Xml.XmlException ) )
					{
						er = MuxCommon.MuxStatusCode.MUX_ERR_FRW_INVALID_STREAM_FILE;
					}
					else if (ex.GetType() == typeof (MuxBase.MuxApplicationException) )
					{
						throw ex;
					}
					else
					{
						er = MuxCommon.MuxStatusCode.OSError;
					}
					
					ThrowMuxErr(er, ex.Message);

				}
				finally
				{
					// The file is closed whether or not reading succeeded.
					closeDB();
				}
			}

			// 返却用構造体に対してコピー(転送)
			pData.uiTSRecRate = m_data.uiTSRecRate;
			pData.byNumSSQ = m_data.byNumSSQ;
			pData.uiNumSourcePackets = m_data.uiNumSourcePackets;
		}
		#endregion

		#region メンバ変数群
		//=============================================================================
		// CIMF_m2ts クラスのメンバ変数
		//=============================================================================
		//-----------------------------------------------------------------------------
		// "ReadData" メソッドで使用する変数
		private IMFData_MSTSInfo m_data;
		private bool     m_bIsRead;	// データを読み込んだか否か
		#endregion
	}
	#endregion

	#region sequence.ifo 解析クラス
	//-----------------------------------------------------------------------------
	/// <summary>
	///  Seqence Info File Manager Class
	/// <para>注意：closeDB();はメソッド閉じる前にしてあげな！</para>
	/// </summary>
	class CIMF_sequence : CIMFBase
	{		

		//-----------------------------------------------------------------------------
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="pPath">IMF ファイルの格納パス</param>
		/// <param name="bySTC_id">IMFファイルのSTC-ID</param>
		public CIMF_sequence(
			String pPath,
			Byte bySTC_id)
			: base(
			FileType.FileType_seqifo,
			pPath,
			bySTC_id,
			26)
		{
		}

		//-----------------------------------------------------------------------------
		/// <summary>
		/// ファイルのオープン
		/// </summary>
		public override void Open()
		{
			String pPath_makeWork = null;

			// ここでファイル名を作る。
			pPath_makeWork = String.Format("{0}/SSQ{1}/sequence.ifo", m_pPath, m_bySTC_id);

			openDB(pPath_makeWork);
		}

		//-----------------------------------------------------------------------------
		/// <summary>
		/// IMFファイルのクローズ
		/// </summary>
		public override void Close()
		{
			closeDB();
		}

		//-----------------------------------------------------------------------------
		/// <summary>
		/// sequence.ifo の読み込み関数
		/// </summary>
		/// <param name="pData">読み込んだ sequence.ifo の内容の格納先</param>
		public void ReadData(ref IMFData_SeqInfo pData)
		{
			Exception ex = null;
			MuxCommon.MuxStatusCode er;
			MuxApplicationException appEx = null;

			try
			{
				// The file is opened on every call, with no caching.
				Open();

				// closeDB runs before convert because convert works only on m_recBuff.
				m_pBinReader.Read(m_recBuff, 0, m_uiRecordSize);
				closeDB();

				convert(ref pData);
			}
			catch (MuxApplicationException e)
			{
				appEx = e;
				throw appEx;
			}
			catch (Exception e)
			{
				ex = e;
				er = MuxCommon.MuxStatusCode.OSError;
				closeDB();

				if (	ex.GetType() == typeof(FileNotFoundException)
					||	ex.GetType() == typeof(DirectoryNotFoundException)
					||	ex.GetType() == typeof(System.IO.IOException)
					||	ex.GetType() == typeof(UnauthorizedAccessException)
					||	ex.GetType() == typeof(ArgumentException)
					||	ex.GetType() == typeof(NotSupportedException))
				{
					er = MuxCommon.MuxStatusCode.MUX_ERR_FRW_INVALID_FILE;
				}
				else if ( ex.GetType() == typeof( System.Xml.XmlException ) )
				{
					er = MuxCommon.MuxStatusCode.MUX_ERR_FRW_INVALID_STREAM_FILE;
				}
				else if (ex.GetType() == typeof (MuxBase.MuxApplicationException) )
				{
					throw ex;
				}
				else
				{
					er = MuxCommon.MuxStatusCode.OSError;
				}
				ThrowMuxErr(er, ex.Message);
			}
		}

		//-----------------------------------------------------------------------------
		/// <summary>
		/// 読み込んだ sequence.ifo のレコードを各項目へ変換する関数
		/// </summary>
		/// <param name="pData">変換結果の格納先</param>
		private void convert(ref IMFData_SeqInfo pData)
		{
			UInt64 uiStartBit;
			// Fields are taken in file order from the record's highest bit, 207, downward;
			// 16+32+33+9+33+9+33+33 = 208 bits fill all 26 bytes exactly. Example: uiFirstSTC_base
			// starts at bit 159, which is byte 6 with mask 0x80.
			uiStartBit = (UInt64)m_uiRecordSize * 8 - 1;
			pData.uiPCR_PID = (UInt16)get_bit(uiStartBit, (UInt64)16); uiStartBit -= 16;
			pData.uiSPN_STC_start = (UInt32)get_bit(uiStartBit, (UInt64)32); uiStartBit -= 32;
			pData.uiFirstSTC_base = get_bit(uiStartBit, (UInt64)33); uiStartBit -= 33;
			pData.uiFirstSTC_extension = (UInt16)get_bit(uiStartBit, (UInt64)9); uiStartBit -= 9;
			pData.uiLastSTC_base = get_bit(uiStartBit, (UInt64)33); uiStartBit -= 33;
			pData.uiLastSTC_extension = (UInt16)get_bit(uiStartBit, (UInt64)9); uiStartBit -= 9;
			pData.uiVideoStartPtm = get_bit(uiStartBit, (UInt64)33); uiStartBit -= 33;
			pData.uiVideoEndPtm = get_bit(uiStartBit, (UInt64)33); uiStartBit -= 33;
		}
	}
	#endregion
}
