using System;
using System.Runtime.InteropServices;		// UnmanagedType
using System.Collections;
using MuxCommon;							// MuxStatusCode
using MuxBase;

namespace FileAllocator
{
	/// <summary>
	///		エクステント配置計算用ファイル情報クラス
	/// </summary>
	public partial class CMultiStoryFileInfo
	{
		/// <summary>
		///		処理対象ファイル
		/// </summary>
		public CAllocationFile m_pFile;
		/// <summary>
		///		算出したエクステント情報
		/// </summary>
		public ArrayList m_pExtList;
		/// <summary>
		///		インターリーブ層
		/// </summary>
		public byte m_nLayer;
		/// <summary>
		///		alignment.ifo情報
		/// </summary>
		public CImfAlignment m_imfAln;
		/// <summary>
		///		エラーメッセージ
		/// </summary>
		public string m_errStr;
		
		/// <summary>
		///		先頭LBN
		/// </summary>
		/// <returns></returns>
		public uint GetTopLBN()
		{
			// 最初のLBN
			CExtent pExt = null;
			if(0 >= m_pExtList.Count)
			{
				return 0;
			}
			pExt = m_pExtList[0] as CExtent;
			return pExt.LBN;
		}
		
		
		/// <summary>
		///		最終LBN
		/// </summary>
		/// <returns></returns>
		public uint GetLastLBN()
		{
			// 最後のLBN
			CExtent pExt = null;
			int cnt = m_pExtList.Count;
			if(0 >= cnt)
			{
				return 0;
			}
			pExt = m_pExtList[cnt-1] as CExtent;
			// The last LBN is inclusive: an extent at LBN 100 with 10 sectors ends at 109.
			return (pExt.LBN + pExt.ExtentSector) - 1;
		}
		
		/// <summary>
		///		指定分割数をもとに、エクステントを算出する
		/// </summary>
		/// <param name="nPart">分割数</param>
		/// <returns>
		///		int
		///		1	1.07GB over
		///		0	SUCCCESS
		///		-1	Error	
		///		2	7MB Under
		/// </returns>
		public int CalcExtent(int nPart, [MarshalAs(UnmanagedType.U1)] bool fileSizeMode)
		{
			if(fileSizeMode)
			{
				return CalcExtent_FileSizeMode(nPart);
			}
			else
			{
				return CalcExtent_ATSMode(nPart);
			}
		}

		/// <summary>
		///		指定分割数をもとに、エクステントを算出する（ATSから計算）
		/// </summary>
		/// <param name="nPart">分割数</param>
		/// <returns></returns>
		public int CalcExtent_ATSMode(int nPart)
		{
			// パートに分割
			m_pExtList.Clear();

			// ファイルオープン
			if(!OpenAlignmentFile())
			{
				return -1;	// Error
			}

			UInt64 firstATS = m_imfAln.GetFirstATS();
			UInt64 lastATS  = m_imfAln.GetLastATS();

			UInt64 hit = lastATS - firstATS;
			m_errStr = m_imfAln.ErrorString;
			if(0 != m_errStr.Length)
			{
				return -1;	// Error
			}

			long startALN = 0;
			long nLen = 0;
			// Alignment units are 6144 bytes, which is three 2048-byte sectors.
			long maxAutoCalc = m_pFile.FileSize / 6144L;
			
			// Splits the ATC range into nPart equal spans; a span of 0 means the stream is too
			// short to split and returns 2.
			UInt64 cnt = hit / (UInt64)nPart;
			UInt64 span = cnt;
			cnt = cnt + firstATS;

			if(cnt <= firstATS)
			{
				return 2;	// 7MB Under	
			}

			for(int i = 0; i < nPart; i ++)
			{
				long endALN = 0;

				if(i < nPart - 1)
				{
					// 分割
					endALN = m_imfAln.GetAlignNoByATS(cnt);
				}
				else
				{
					// The last part always ends at the file's final alignment unit, so any
					// remainder from the integer division goes into it.
					endALN = maxAutoCalc - 1;
				}

				m_errStr = m_imfAln.ErrorString;
				if(0 != m_errStr.Length)
				{
					return -1;	// Error
				}
					
				
				// エクステント情報生成
				CExtent pExt = new CExtent(m_nLayer, 0, 0, 0);

				// エクステント算出
				nLen = (endALN - startALN + 1) * 6144L;

				// 1.07GB Over
				if(nLen > 1073676288L)
				{
					return 1;	// 1.07GB Over					
				}

				pExt.ExtentLength = (uint)nLen;
				pExt.ExtentSector = pExt.ExtentLength / 2048u;
				
				m_pExtList.Add(pExt);

				// 終了ALNを保存し、次のALNに移行
				startALN = endALN + 1;

				// 時刻を更新する
				cnt = cnt + span;

				// 停止
				if(cnt > lastATS)
				{
					cnt = lastATS;
				}
			}

			return 0;
		}

		/// <summary>
		///		指定したファイルの最終エクステントのバイトサイズを取得する
		/// </summary>
		/// <param name="continuous"></param>
		/// <returns></returns>
		public long GetLastExtentSize([MarshalAs(UnmanagedType.U1)] bool continuous)
		{
			CExtent pExt = null;
			long pFileLen = 0;

			pFileLen = 0;
			pExt = null;

			CExtent pExtLast = null;

			int lastNo = m_pExtList.Count - 1;

			// 最後のデータだけ
            if (!continuous)
            {			
				if(0 <= lastNo)
				{
					pExt = m_pExtList[lastNo] as CExtent;
				}

				if(null != pExt)
				{
					pFileLen = pExt.ExtentLength;
				}

                return pFileLen;
            }
            else
            {
                // 連続したデータの合計

                // 追加しようとしているファイルから、さかのぼる
                for (int i = lastNo; 0 <= i; i--)
                {
					pExt = m_pExtList[i] as CExtent;

					if(null != pExtLast)
					{
						// 連続性チェック
						long lastLBN = pExt.LBN + pExt.ExtentSector;
						if(lastLBN != pExtLast.LBN )
						{
							break;	// 今回は、ここまで
						}
					}
					pExtLast = pExt;
					
					// サイズ加算
					pFileLen += pExt.ExtentLength;
                }

                return(pFileLen);
            }
		}


		/// <summary>
		///		指定ファイルのalignment.ifoをオープンする
		/// </summary>
		/// <returns>
		///		bool	TRUE	SUCCESS
		///				FALSE	Not Found
		/// </returns>		
		[return: MarshalAs(UnmanagedType.U1)]
		public bool OpenAlignmentFile()
		{
			// The alignment file is opened once and kept until CloseAlignmentFile; later calls
			// reuse it.
			if(null != m_imfAln)
			{
				return true;
			}

			// Create alignment
			m_imfAln = new CImfAlignment();
			
			bool bRet = m_imfAln.Open(m_pFile.ImfFolder);

			if(!bRet)
			{
				m_errStr = m_imfAln.ErrorString;
				CloseAlignmentFile();
			}

			return bRet;
		}

		/// <summary>
		///		指定ファイルのalignment.ifoをクローズする
		/// </summary>
		public void CloseAlignmentFile()
		{
			if(null != m_imfAln)
			{
				m_imfAln.Close();
				m_imfAln = null;
			}
		}
	}
}
