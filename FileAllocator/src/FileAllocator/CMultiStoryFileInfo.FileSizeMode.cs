using System;
using System.Runtime.InteropServices;		// UnmanagedType
using System.Collections;

namespace FileAllocator
{
	/// <summary>
	///		エクステント配置計算用ファイル情報クラス (construction, size-based division)
	/// </summary>
	public partial class CMultiStoryFileInfo
	{
		/// <summary>
		///		コンストラクタ
		/// </summary>
		/// <param name="pFile">処理対象ファイル</param>
		/// <param name="nLayer">インターリーブ層</param>
		public CMultiStoryFileInfo(CAllocationFile pFile, byte nLayer)
		{
			m_pFile = pFile;
			m_nLayer = nLayer;
			m_pExtList = new ArrayList();
			m_imfAln = null;
			m_errStr = "";
		}

		/// <summary>
		///		指定分割数をもとに、エクステントを算出する（ファイルサイズから計算）
		///		The file's alignment units (6144 bytes) are shared out evenly over nPart extents;
		///		the last extent takes the remainder. Return values as CalcExtent.
		/// </summary>
		/// <param name="nPart">分割数</param>
		/// <returns></returns>
		public int CalcExtent_FileSizeMode(int nPart)
		{
			// パートに分割
			m_pExtList.Clear();

			long maxAutoCalc = m_pFile.FileSize / 6144L;
			long span = maxAutoCalc / nPart;

			if(span <= 0)
			{
				return 2;	// 7MB Under
			}

			long startALN = 0;
			for(int i = 0; i < nPart; i ++)
			{
				long endALN;
				if(i < nPart - 1)
				{
					endALN = startALN + span - 1;
				}
				else
				{
					endALN = maxAutoCalc - 1;
				}

				// エクステント情報生成
				CExtent pExt = new CExtent(m_nLayer, 0, 0, 0);

				// エクステント算出
				long nLen = (endALN - startALN + 1) * 6144L;

				// 1.07GB Over
				if(nLen > 1073676288L)
				{
					return 1;	// 1.07GB Over
				}

				pExt.ExtentLength = (uint)nLen;
				pExt.ExtentSector = pExt.ExtentLength / 2048u;

				m_pExtList.Add(pExt);

				startALN = endALN + 1;
			}

			return 0;
		}
	}
}
