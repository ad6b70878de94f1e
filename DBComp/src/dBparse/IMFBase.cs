/*
 * Reads the intermediate files of the transport-stream step. A base class opens either a binary
 * stream or a text reader, depending on the file type, and turns file errors into mux status
 * codes. The cpi.list reader parses one text line at a time. For binary types openDB skips the
 * first ten bytes. readRecord fills m_recBuff with fixed-size records drawn through m_readBuff,
 * and get_bit cuts bit fields out of that record. Subclasses build the path in Open, then call
 * openDB, read, and call closeDB.
 */
using System;
using System.IO;
using System.Xml;
using MuxBase;
using FileAllocator;

namespace DBComp.dBparse
{
	/// <summary>
	/// ifo,cpi ファイル解析クラスの基底クラス
	/// </summary>
	abstract class CIMFBase : MuxNotice
	{
		//-------------------------------------------------------------------------
		/// <summary>
		/// ファイルオープン
		/// </summary>
		public abstract void Open();

		//-------------------------------------------------------------------------
		/// <summary>
		/// ファイルクローズ
		/// </summary>
		public abstract void Close();

		//-------------------------------------------------------------------------
		/// <summary>
		/// 解放処理 (C++ の delete に当たる): 開いているファイルを閉じる
		/// </summary>
		public void __dtor()
		{
			// Closes whatever openDB opened and keeps the finalizer from running for this object.
			closeDB();
			System.GC.SuppressFinalize(this);
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="fileType">IMFファイルの種別</param>
		/// <param name="pPath">IMFファイルの格納パス</param>
		/// <param name="bySTC_id">IMFファイルのSTC-ID</param>
		/// <param name="uiRecordSize">IMFの1レコードのバイト数</param>
		public CIMFBase(
			FileType fileType,
			String pPath,
			Byte bySTC_id,
			UInt16 uiRecordSize)
		{
			m_fileType = fileType;
			m_pPath = pPath;
			m_bySTC_id = bySTC_id;
			m_uiRecordSize = uiRecordSize;

			// A record size of zero, as the cpi.list reader passes, leaves m_recBuff null, so
			// get_bit and readRecord need a nonzero size.
			if (m_uiRecordSize != 0)
			{
				Byte[] pData;
				pData = new byte[m_uiRecordSize];
				pData.Initialize();
				m_recBuff = pData;
			}

			// Only the cpi type gets the 4096-byte m_readBuff that readRecord draws from.
			if(fileType == FileType.FileType_cpi)
			{
				Byte[] pData;
				pData = new byte[1024*4];
				pData.Initialize();
				m_readBuff = pData;
			}
		}

		//-----------------------------------------------------------------------------
		/// <summary>
		/// ファイルのオープン共通関数
		/// </summary>
		/// <param name="pFileName">オープンするファイルのパス</param>
		protected void openDB(String pFileName)
		{
			Exception ex = null;
			MuxCommon.MuxStatusCode er;
			MuxApplicationException appEx = null;

			try
			{
				// cpi.list is read as text; every other type is read as binary.
				if (m_fileType != FileType.FileType_cpilist)
				{
					// Stream Reader(厳密に言うとtypeごとにEnd文子があるので、それを取り替える必要がある。)
					m_pStream = new FileStream(pFileName, FileMode.Open, FileAccess.Read);
					m_pBinReader = new BinaryReader(m_pStream);

					// Binary reading starts at byte 10, so the first ten bytes are skipped before
					// any caller reads.
					m_pStream.Seek(10, SeekOrigin.Begin);
				}
				else
				{
					m_pTxtReader = new StreamReader(pFileName);
				}
			}
			catch(MuxApplicationException e)
			{
				// catch to rethrow.
				appEx = e;
				throw appEx;
			}
			catch (Exception e)
			{
				ex = e;
				er = MuxCommon.MuxStatusCode.OSError;
				// Types are compared exactly, so a derived exception such as ArgumentNullException
				// or PathTooLongException falls through to OSError. File access failures map to
				// MUX_ERR_FRW_INVALID_FILE.
				if (	ex.GetType() == typeof(FileNotFoundException)
					||	ex.GetType() == typeof(DirectoryNotFoundException)
					||	ex.GetType() == typeof(System.IO.IOException)
					||	ex.GetType() == typeof(UnauthorizedAccessException)
					||	ex.GetType() == typeof(ArgumentException)
					||	ex.GetType() == typeof(NotSupportedException))
				{
					er = MuxCommon.MuxStatusCode.MUX_ERR_FRW_INVALID_FILE;
				}
				else if (ex.GetType() == typeof(System.Xml.XmlException))
				{
					er = MuxCommon.MuxStatusCode.MUX_ERR_FRW_INVALID_STREAM_FILE;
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
		/// ファイルのクローズ共通関数
		/// </summary>
		protected void closeDB()
		{	

			// Which reader is closed follows the file type, as in openDB; the fields keep their
			// references after closing.
			if (m_fileType != FileType.FileType_cpilist)
			{
				if (m_pBinReader != null)
				{
					m_pBinReader.Close();
					m_pStream.Close();
				}
			}
			else
			{
				if (m_pTxtReader != null)
				{
					m_pTxtReader.Close();
				}
			}
		}

		//-----------------------------------------------------------------------------
		/// <summary>
		/// IMFファイルの1レコード読み込み関数
		/// </summary>
		/// <returns>読み込んだバイト数</returns>
		protected UInt16 readRecord()
		{
			UInt16 uiTmp;
			UInt16 uiSize = m_uiRecordSize;
			UInt16 uiBuffRemain;
			UInt16 uiTmpPoint = 0;

			uiSize = m_uiRecordSize;
			// Copies one record from m_readBuff into m_recBuff, refilling m_readBuff whenever it
			// runs out, and returns how many bytes it got. A return below m_uiRecordSize means the
			// file ended mid-record; zero means it ended before the record began.
			uiBuffRemain = (UInt16)(m_uiBuffDataSize - m_uiCurrBuffP);

			for (;;)
			{
				if (uiBuffRemain >= uiSize)
				{
					Array.Copy(m_readBuff, m_uiCurrBuffP, m_recBuff, uiTmpPoint, uiSize);
					m_uiCurrBuffP += uiSize;
					uiSize = 0;
					break;
				}
				else
				{
					Array.Copy(m_readBuff, m_uiCurrBuffP, m_recBuff, uiTmpPoint, uiBuffRemain);
					m_uiCurrBuffP = 0;
					uiSize -= uiBuffRemain;
					uiTmpPoint += uiBuffRemain;

					// Each refill asks for m_uiRecordSize bytes, not the buffer length, and
					// restarts at position 0. Example with a 9-byte record and 4 bytes left: those
					// 4 are copied, then up to 9 more are read and the missing 5 are taken from
					// them.
					m_uiBuffDataSize = (UInt16)m_pBinReader.Read(m_readBuff, 0, m_uiRecordSize);
					if (m_uiBuffDataSize == 0)
					{
						// to exit for-loop
						break;
					}
					uiBuffRemain = (UInt16)(m_uiBuffDataSize - m_uiCurrBuffP);
				}
			}

			uiTmp = (UInt16)(m_uiRecordSize - uiSize);

			return uiTmp;
		}

		//-----------------------------------------------------------------------------
		/// <summary>
		/// レコードから指定ビット列を取り出す関数
		/// </summary>
		/// <param name="start_bit">開始ビット位置</param>
		/// <param name="bit_length">取り出すビット数</param>
		/// <returns>取得したビット列</returns>
		protected UInt64 get_bit(UInt64 start_bit, UInt64 bit_length)
		{
			UInt64 ret;
			byte mask;
			UInt64 i;
			UInt64 tmp;

			// Bits are numbered from the lowest bit of the last byte (0) up to the highest bit of
			// the first byte, and are read from start_bit downward, most significant first.
			// Example with a 26-byte record: start_bit 207 gives byte 0, mask 0x80; start_bit 126
			// gives byte 25 - 15 = 10, mask 1 << 6 = 0x40.
			tmp = (UInt64)(m_uiRecordSize - 1) - (start_bit / 8);
			mask = (byte)(1 << (int)(start_bit % 8));
			ret = 0;
			
			for (i = 0; i < bit_length; i++)
			{
				ret <<= 1;
				if ((m_recBuff[tmp] & mask) != 0)
				{
					ret |= 1;
				}

				// After the lowest bit of a byte, reading moves on to the highest bit of the next
				// byte.
				if (mask == 1)
				{
					mask = 0x80;
					tmp++;
				}
				else
				{
					mask >>= 1;
				}
			}

			return ret;
		}

		#region メンバ変数群
		//=============================================================================
		// CIMFBase メンバ変数
		//=============================================================================
		//-----------------------------------------------------------------------------
		// "CIMFBase のインスタンス" 及び "メソッド" で使用する変数
		private FileType m_fileType; 
		private byte[] m_readBuff;		// 読み込んだファイルの格納先
		/// <summary>
		/// Next unread position in m_readBuff.
		/// </summary>
		private UInt16 m_uiCurrBuffP;
		/// <summary>
		/// Number of valid bytes that the last Read put in m_readBuff.
		/// </summary>
		private UInt16 m_uiBuffDataSize;
		//-----------------------------------------------------------------------------
		protected FileStream m_pStream;
		protected BinaryReader m_pBinReader;
		protected StreamReader m_pTxtReader;
		protected String m_pPath;		// 解析ファイル格納パス(絶対パス)
		protected byte m_bySTC_id;		// IMFファイルのSTC-ID
		protected UInt16 m_uiRecordSize;  // IMFの1行のバイト数。改行なしの連続データ
		//-----------------------------------------------------------------------------
		// "readRecord" メソッドで使用する変数
		// 解析データ読込処理で使う変数
		protected byte[] m_recBuff;				// 解析データ格納配列
		#endregion

	}

	#region cpi.list 解析クラス
	//=============================================================================
	// CIMF_cpilist クラスのメンバ関数
	//=============================================================================
	class CIMF_cpilist : CIMFBase
	{
		#region public
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="pPath">IMF ファイルの格納パス</param>
		/// <param name="bySTC_id">IMFファイルのSTC-ID</param>
		public CIMF_cpilist(
			String pPath, 
			Byte bySTC_id)
			: base(
			FileType.FileType_cpilist,
			pPath,
			bySTC_id,
			0)
		{
		}

		/// <summary>
		/// ファイルのオープン
		/// </summary>
		public override void Open()
		{
			String filename;

			// The STC-ID is written in decimal in the SSQ folder name.
			filename = String.Format(
						"{0}/SSQ{1}/CPI/cpi.list",
						m_pPath, 
						m_bySTC_id);
			openDB(filename);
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
		/// cpi.list を1行読み込み解析する関数
		/// </summary>
		/// <param name="pData">解析結果の格納先</param>
		public void ReadLine(ref IMFData_CPIList pData)
		{
			// Reads one line and splits it into a hexadecimal PID, a hexadecimal stream coding
			// type and a quoted CPI file name. nextState is 1 after a space, 2 after a quote and 3
			// inside a token. count, raised by the loop, equals the token length when a delimiter
			// ends the token.
			Int32 nextState;		// 解析状態
			String endOfLine;
			Exception ex = null;
			Int32 tempPrefix;		// 解析中の項目番号
			Int32 charStart;		// 項目の開始位置
			MuxCommon.MuxStatusCode er;

			Int32 count;			// 項目の文字数
			Int32 localLength;		// 解析中の文字

			MuxApplicationException appEx = null;

			nextState = 0;
			tempPrefix = 0;
			charStart = 0;
			count = 0;

			// The file is opened on first use; errors from Open come out of openDB already
			// converted.
			if(m_pTxtReader == null)
			{
				Open();
			}
			endOfLine = null;
			try
			{
				endOfLine = m_pTxtReader.ReadLine();

				// At end of file the reader is closed and pData is left as passed in, so the
				// caller gets no new object.
				if(endOfLine == null)
				{
					closeDB();
					return;
				}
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
				closeDB();

				if (ex.GetType() == typeof(FormatException))
				{
					er = MuxCommon.MuxStatusCode.OSError;
				}
				else if (	ex.GetType() == typeof(FileNotFoundException) 
					||		ex.GetType() == typeof(DirectoryNotFoundException)
					||		ex.GetType() == typeof(System.IO.IOException)
					||		ex.GetType() == typeof(UnauthorizedAccessException)
					||		ex.GetType() == typeof(ArgumentException)
					||		ex.GetType() == typeof(NotSupportedException) )
				{
					er = MuxCommon.MuxStatusCode.MUX_ERR_FRW_INVALID_FILE;
				}
				else if ( ex.GetType() == typeof(System.Xml.XmlException) )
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
				return;
			}

			pData = new IMFData_CPIList();

			for (Int32 index = 0; index < endOfLine.Length; 
				index++,
				count++)
			{

				localLength = endOfLine[index];

				if (localLength == ' ')
				{
					// Only the first two tokens that end in a space are stored; any later ones are
					// skipped.
					if (nextState == 3)
					{
						if (tempPrefix == 0)
						{
							// PID
							pData.uiPID = Convert.ToUInt16(endOfLine.Substring(charStart, count), 16);
							tempPrefix = 1;
						}
						else if (tempPrefix == 1)
						{
							// stream_coding_type
							pData.byStream_coding_type = Convert.ToByte(endOfLine.Substring(charStart, count), 16);
							tempPrefix = 2;
						}
					}
					nextState = 1;
				}
				else if ( (localLength == '"') || (localLength == 0x8168) )
				{
					// A closing quote, or a character with value 0x8168, ends the file name; a
					// line with neither after the name leaves pCPIFileName null.
					if (nextState == 3)
					{
						pData.pCPIFileName = endOfLine.Substring(charStart, count); 
						return;
					}
					nextState = 2;
				}
				else
				{
					if (nextState != 3)
					{
						// Entering a token records its start; count is reset to 0 here and becomes
						// 1 after this character.
						count =0;
						charStart = index;
					}
					nextState = 3;
				}
			}
		}
		#endregion		
	}
	#endregion

}
