using System;
using System.Collections;
using System.Runtime.InteropServices;
using MuxBase;
using MuxCommon;

namespace FileAllocator
{
	/// <summary>
	/// CAllocator: layout of the normal and Browsable Slide Show groups and the checks after it.
	/// </summary>
	public partial class CAllocator
	{
		/// <summary>
		/// 通常ファイルの割り当て
		/// The group starts on an ECC block; its files follow one another without gaps. Before
		/// each file the layer break and the metadata mirror are placed if they were named for
		/// it; the first backup file starts on a new ECC block. A file is cut into extents of at
		/// most 1073676288 bytes (.m2ts) or 1073739776 bytes (others), as CVolumeManager counts
		/// them. A break inside a file (LayerOver) cuts that file at CLayerBreak.GetBreakOffset.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool AllocateNormal(
				CPhysicalAllocationInfo pGrp,
				ref uint nLBN, ref byte byLayer)
		{
			int						i;
			CAllocationFile			pFile = null;
			long					nOffset;

			for(i = 0 ; i < pGrp.NumOfFiles ; i++)
			{
				pFile = pGrp.GetFile(i);

				if(CalcLayerBreakLBN((int)(pFile.FileId), ref nLBN, ref byLayer) == true)
				{
					pFile.LayerBreak = true;
				}

				//ミラーファイルの場合、ここで調整する。
				if(m_bMirrorSpec == true && m_nMirrorLBN == 0 && (int)(pFile.FileId) == m_nMirrorBeforeID)
				{
					nLBN = m_pVolume.AdjustEccBlock(nLBN, false);
					m_nMirrorLBN = (int)nLBN;
					m_nMirrorLayerNo = byLayer;
					nLBN += 32;
					nLBN += m_pVolume.MetadataMirrorFile;
				}

				if(i == 0)
				{
					nLBN = m_pVolume.AdjustEccBlock(nLBN, true);
				}

				// BackUpファイルはオリジナルと別のECCブロックから始める
				if(pFile.IsBackUpFile == true && m_bBackUpFileAdjustDone == false)
				{
					nLBN = m_pVolume.AdjustEccBlock(nLBN, true);
					m_bBackUpFileAdjustDone = true;
				}

				pFile.Layer = byLayer;

				// ファイル中のレイヤーブレイク
				if(m_pLayerBreak != null && m_pLayerBreak.LayerOver == true &&
					m_pLayerBreak.LayerBreak_FileId == pFile.FileId)
				{
					nOffset = m_pLayerBreak.GetBreakOffset();
					if(nOffset < 0)
					{
						return false;
					}
					AddFileExtents(pFile, 0, nOffset, ref nLBN, byLayer);

					nLBN = m_pVolume.AdjustEccBlock(nLBN, false);
					m_bLayerBreakDone = true;
					pFile.LayerBreak = true;
					if(m_pLayerBreak.MirrorSpec == false)
					{
						// ミラーはレイヤー0の終わりに置く
						m_nMirrorLBN = (int)nLBN;
						m_nMirrorLayerNo = byLayer;
						nLBN += 32;
						nLBN += m_pVolume.MetadataMirrorFile;
					}
					byLayer = 1;
					m_pLayerBreak.LayerBreakPoint = nLBN;

					AddFileExtents(pFile, nOffset, pFile.FileSize - nOffset, ref nLBN, byLayer);
				}
				else
				{
					AddFileExtents(pFile, 0, pFile.FileSize, ref nLBN, byLayer);
				}
			}
			return true;
		}

		/// <summary>
		/// nLength bytes of the file from nStart, as extents from nLBN on; nLBN ends after them.
		/// </summary>
		private void AddFileExtents(CAllocationFile pFile, long nStart, long nLength, ref uint nLBN, byte byLayer)
		{
			uint nMaxExtentSize;
			uint nBlockSize;
			uint nSectors;

			if(string.Compare(pFile.FileExt, ".m2ts") == 0)
			{
				nMaxExtentSize = (uint)((1024*1024*1024)-(1024*64));
			}
			else
			{
				nMaxExtentSize = (uint)((1024*1024*1024)-2048);
			}

			while(nLength > 0)
			{
				if(nLength > nMaxExtentSize)
				{
					nBlockSize = nMaxExtentSize;
				}
				else
				{
					nBlockSize = (uint)nLength;
				}
				nSectors = nBlockSize / 2048u;
				if(nBlockSize % 2048u != 0)
				{
					nSectors++;
				}
				pFile.AddExtent(byLayer, nLBN, nBlockSize, nSectors);
				nLBN += nSectors;
				nLength -= nBlockSize;
			}
		}

		/// <summary>
		/// Bs群が配置上、前詰めでアロケートされているかを検証する
		/// Every extent of a Browsable Slide Show group must start where the one before it (of
		/// the same or the previous file) ends, on the same layer.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckBsSize()
		{
			int						nGrp, i, nExt;
			CPhysicalAllocationInfo	pGrp = null;
			CAllocationFile			pFile = null;
			CExtent					pExt = null;
			CExtent					pPrev = null;
			string					pMsg = null;

			for(nGrp = 0 ; nGrp < m_pPhysicalGroup.Count ; nGrp++)
			{
				pGrp = m_pPhysicalGroup[nGrp] as CPhysicalAllocationInfo;
				if(pGrp.AllocationType != (byte)AlgoType.DIRECT_INTERLEAVE)
				{
					continue;
				}
				pPrev = null;
				for(i = 0 ; i < pGrp.NumOfFiles ; i++)
				{
					pFile = pGrp.GetFile(i);
					for(nExt = 0 ; nExt < pFile.NumOfExtents ; nExt++)
					{
						pExt = pFile.GetExtent(nExt);
						if(pPrev != null &&
							(pPrev.LBN + pPrev.ExtentSector != pExt.LBN || pPrev.Layer != pExt.Layer))
						{
							pMsg = string.Format(
											"The Browsable Slide Show group is not allocated continuously. {0}",
											pFile.FilePath);
							m_pError.SetErrorList( 
										CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL,
										this, pMsg);
							base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
							return false;
						}
						pPrev = pExt;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// シームレス接続条件チェック
		/// For every seamless connection (CSeamlessConUnit) from one allocated file to another
		/// that is not simply the next sector: the jump must be shorter than 640000 sectors
		/// (128000 on CD; a sixteenth of that across the layer break), and the last continuous
		/// run of the previous file must be at least the minimum extent size
		/// (CSeamlessExtentSize) for that jump.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckSeamlessCond()
		{
			int						i, j;
			ArrayList				pFileList = null;
			ArrayList				toIds = null;
			CAllocationFile			pFrom = null;
			CAllocationFile			pTo = null;
			uint					nToID;
			uint					lastLBN, topLBN;
			uint					lbnSpace, lbnLimit;
			bool					bCrash;
			long					nRunSize, nMinSize;
			CExtentInfo				pExtInfo = null;
			CSeamlessExtentSize		pCalc = null;
			string					pMsg = null;

			if(m_pScUnit == null)
			{
				return true;
			}
			pFileList = GetPhysicalFileList();
			for(i = 0 ; i < pFileList.Count ; i++)
			{
				pFrom = pFileList[i] as CAllocationFile;
				toIds = m_pScUnit.GetToIDs(pFrom.FileId);
				if(toIds == null || pFrom.NumOfExtents == 0)
				{
					continue;
				}
				for(j = 0 ; j < toIds.Count ; j++)
				{
					nToID = Convert.ToUInt32(toIds[j]);
					pTo = FindFile(nToID);
					if(pTo == null || pTo.NumOfExtents == 0)
					{
						continue;
					}
					lastLBN = pFrom.GetLastLBN();
					topLBN = pTo.GetTopLBN();
					if(topLBN == lastLBN + 1)
					{
						// 連続配置：ジャンプなし
						continue;
					}
					lbnSpace = (uint)Math.Abs((int)(topLBN - lastLBN));
					bCrash = m_pScUnit.IsLayerOver(pFrom.FileId, nToID);

					lbnLimit = (m_driveType != MuxDriveType.DRIVE_TYPE_CD) ? (64000u * 10) : (12800u * 10);
					if(bCrash)
					{
						lbnLimit = lbnLimit / 16;
					}
					if(lbnSpace >= lbnLimit)
					{
						pMsg = string.Format("{0} to {1}", pFrom.FileName, pTo.FileName);
						m_pError.SetErrorList( 
								CErrorDetail.FileAllocatorErrorCode.STS_SEAMLESS_JUMP_DISTANCE,
								this, pMsg);
						base.SetErrorInfo(MuxStatusCode.STS_E1AA_CSTMA_E_SC_SPACE, m_pError.GetErrorList());
						return false;
					}

					// 最終連続エクステントのサイズ
					pExtInfo = new CExtentInfo();
					pExtInfo.Copy(pFrom);
					nRunSize = pFrom.GetLastExtentSize(true);

					pCalc = new CSeamlessExtentSize();
					pCalc.m_file = pFrom;
					pCalc.m_nWidth = lbnSpace;
					pCalc.m_bLayer = bCrash;
					pCalc.m_driveType = m_driveType;
					pCalc.m_errorStr = "";
					pCalc.SetTargetAU(pExtInfo.GetFirstAUNo(), pExtInfo.GetLastAUNo());
					nMinSize = pCalc.CalcMinSize();
					if(nMinSize < 0)
					{
						pMsg = string.Format("{0} ({1})", pCalc.m_errorStr, pFrom.FileName);
						m_pError.SetErrorList( 
								CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL,
								this, pMsg);
						base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
						return false;
					}
					if(nRunSize < nMinSize)
					{
						pMsg = string.Format("{0} to {1}: extent {2} bytes, {3} bytes needed",
										pFrom.FileName, pTo.FileName, nRunSize, nMinSize);
						m_pError.SetErrorList( 
								CErrorDetail.FileAllocatorErrorCode.STS_SEAMLESS_JUMP_DISTANCE,
								this, pMsg);
						base.SetErrorInfo(MuxStatusCode.STS_E1AA_CSTMA_E_SC_SPACE, m_pError.GetErrorList());
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Raises code with the sizes of layer 0 and layer 1 and the limit (sectors) as its
		/// message.
		/// </summary>
		private void ThrowMuxErr(MuxStatusCode code, string pLayer0, string pLayer1, string pLimit)
		{
			ThrowMuxErr(code, string.Format("Layer0: {0}, Layer1: {1}, Max: {2}", pLayer0, pLayer1, pLimit));
		}
	}
}
