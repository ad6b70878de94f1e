using System;
using System.Collections;
using MuxCommon;
using MuxBase;

namespace FileAllocator
{
	/// <summary>
	///		マルチストーリ管理クラス (interleaving and the minimum extent size checks)
	/// </summary>
	internal partial class CMultiStoryManager
	{
		/// <summary>
		///		指定分割数でインターリーブする
		///		Each file is cut into nPart extents (CMultiStoryFileInfo.CalcExtent); the extents
		///		are then laid from m_nLBN in turns: extent 0 of every file, then extent 1, ...
		/// </summary>
		/// <param name="nPart">分割数</param>
		/// <returns>
		///		0 SUCCESS, 1 an extent over 1.07GB, 2 7MB Under, -1 Error
		/// </returns>
		private int DoInterleave(int nPart)
		{
			int i, k;
			int nResult;
			int nMaxPart = 0;
			uint nLBN;
			CMultiStoryFileInfo pInfo = null;
			CExtent pExt = null;

			for(i = 0; i < GetFileCount(); i++)
			{
				pInfo = GetFile(i);
				nResult = pInfo.CalcExtent(nPart, m_fileSizeMode);
				if(-1 == nResult)
				{
					m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL, this,
								string.Format("{0} {1}", pInfo.m_errStr, pInfo.m_pFile.FileName));
					return -1;
				}
				if(2 == nResult && m_fileSizeMode)
				{
					// ファイルサイズでも分割できない
					m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL, this,
								string.Format("The file is too small to be interleaved. {0}", pInfo.m_pFile.FileName));
					return -1;
				}
				if(0 != nResult)
				{
					return nResult;
				}
				if(nMaxPart < pInfo.m_pExtList.Count)
				{
					nMaxPart = pInfo.m_pExtList.Count;
				}
			}

			// 交互にLBNを割り当てる
			nLBN = m_nLBN;
			for(k = 0; k < nMaxPart; k++)
			{
				for(i = 0; i < GetFileCount(); i++)
				{
					pInfo = GetFile(i);
					if(k >= pInfo.m_pExtList.Count)
					{
						continue;
					}
					pExt = pInfo.m_pExtList[k] as CExtent;
					pExt.Layer = m_nLayer;
					pExt.LBN = nLBN;
					nLBN = nLBN + pExt.ExtentSector;
				}
			}
			return 0;
		}

		/// <summary>
		///		前ファイルの最小エクステントサイズチェック
		///		For each file played before this one: when reaching this file's first extent is a
		///		jump, the previous file's last continuous run must be at least the minimum extent
		///		size for that jump. A previous file of this group is taken from its worked
		///		extents, any other from the allocator.
		/// </summary>
		/// <returns>0 OK, 1 too small, -1 Error</returns>
		private int CheckMinExtentSizePrev(CMultiStoryFileInfo pInfo)
		{
			int nCnt, i;
			ArrayList fromIds = null;
			uint nFromID;
			CAllocationFile pPrev = null;
			ArrayList pPrevExtents = null;
			CMultiStoryFileInfo pPrevInfo = null;
			CExtent pLast = null;
			uint topLBN, lastLBN;

			if(null == pInfo || 0 == pInfo.m_pExtList.Count)
			{
				return 0;
			}
			fromIds = m_pScUnit.GetFromIDs(pInfo.m_pFile.FileId);
			if(null == fromIds)
			{
				return 0;
			}
			topLBN = pInfo.GetTopLBN();

			for(nCnt = 0; nCnt < fromIds.Count; nCnt++)
			{
				nFromID = Convert.ToUInt32(fromIds[nCnt]);

				// 同じグループのファイルは算出中のエクステントを使う
				pPrevExtents = null;
				pPrev = null;
				for(i = 0; i < GetFileCount(); i++)
				{
					pPrevInfo = GetFile(i);
					if(pPrevInfo.m_pFile.FileId == nFromID)
					{
						pPrev = pPrevInfo.m_pFile;
						pPrevExtents = pPrevInfo.m_pExtList;
						break;
					}
				}
				if(null == pPrev)
				{
					pPrev = m_pAlloc.FindFile(nFromID);
					if(null == pPrev)
					{
						continue;
					}
					pPrevExtents = new ArrayList();
					for(i = 0; i < pPrev.NumOfExtents; i++)
					{
						pPrevExtents.Add(pPrev.GetExtent(i));
					}
				}
				if(0 == pPrevExtents.Count)
				{
					continue;
				}

				pLast = pPrevExtents[pPrevExtents.Count - 1] as CExtent;
				lastLBN = pLast.LBN + pLast.ExtentSector - 1;
				if(topLBN == lastLBN + 1)
				{
					// 連続配置：ジャンプなし
					continue;
				}

				int nResult = CheckRunSize(pPrev, pPrevExtents, pPrevExtents.Count - 1,
								(uint)Math.Abs((int)(topLBN - lastLBN)),
								m_pScUnit.IsLayerOver(nFromID, pInfo.m_pFile.FileId));
				if(0 != nResult)
				{
					return nResult;
				}
			}
			return 0;
		}

		/// <summary>
		///		対象ファイルの最小エクステントサイズチェック
		///		Where the file's own extents jump (the next extent does not follow on), the
		///		continuous run before the jump must be at least the minimum extent size for it.
		/// </summary>
		/// <returns>0 OK, 1 too small, -1 Error</returns>
		private int CheckMinExtentSizeCur(CMultiStoryFileInfo pInfo)
		{
			int nCnt;
			CExtent pExt0 = null;
			CExtent pExt1 = null;
			uint lastLBN;

			if(null == pInfo)
			{
				return 0;
			}
			for(nCnt = 0; nCnt < pInfo.m_pExtList.Count - 1; nCnt++)
			{
				pExt0 = pInfo.m_pExtList[nCnt] as CExtent;
				pExt1 = pInfo.m_pExtList[nCnt + 1] as CExtent;
				if(pExt0.LBN + pExt0.ExtentSector == pExt1.LBN && pExt0.Layer == pExt1.Layer)
				{
					continue;
				}
				lastLBN = pExt0.LBN + pExt0.ExtentSector - 1;
				int nResult = CheckRunSize(pInfo.m_pFile, pInfo.m_pExtList, nCnt,
								(uint)Math.Abs((int)(pExt1.LBN - lastLBN)),
								pExt0.Layer != pExt1.Layer);
				if(0 != nResult)
				{
					return nResult;
				}
			}
			return 0;
		}

		/// <summary>
		///		The continuous run of pExtents that ends at nLastExt against the minimum extent
		///		size (CSeamlessExtentSize) for a jump of nWidth sectors.
		/// </summary>
		/// <returns>0 OK, 1 too small, -1 Error</returns>
		private int CheckRunSize(CAllocationFile pFile, ArrayList pExtents, int nLastExt, uint nWidth, bool bLayer)
		{
			int i;
			long nRunSize = 0;
			long nMinSize;
			CExtent pExt = null;
			CExtent pNext = null;
			CExtentInfo pExtInfo = null;
			CSeamlessExtentSize pCalc = null;

			for(i = nLastExt; i >= 0; i--)
			{
				pExt = pExtents[i] as CExtent;
				if(null != pNext && pExt.LBN + pExt.ExtentSector != pNext.LBN)
				{
					break;
				}
				nRunSize += pExt.ExtentLength;
				pNext = pExt;
			}

			pExtInfo = new CExtentInfo();
			pExtInfo.Copy(pExtents);
			pExtInfo.SetLastExtentNo(nLastExt);

			pCalc = new CSeamlessExtentSize();
			pCalc.m_file = pFile;
			pCalc.m_nWidth = nWidth;
			pCalc.m_bLayer = bLayer;
			pCalc.m_driveType = m_driveType;
			pCalc.m_errorStr = "";
			pCalc.SetTargetAU(pExtInfo.GetFirstAUNo(), pExtInfo.GetLastAUNo());
			nMinSize = pCalc.CalcMinSize();
			if(nMinSize < 0)
			{
				m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL, this,
								string.Format("{0} {1}", pCalc.m_errorStr, pFile.FileName));
				return -1;
			}
			if(nRunSize < nMinSize)
			{
				return 1;
			}
			return 0;
		}
	}
}
