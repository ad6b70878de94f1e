using System;
using System.Collections;
using System.Runtime.InteropServices;
using MuxBase;
using MuxCommon;

namespace FileAllocator
{
	/// <summary>
	/// CAllocator: the logical tree of the UDF description and the AACS files that are settled
	/// once the layout is known.
	/// </summary>
	public partial class CAllocator
	{
		/// <summary>
		/// UDF XML用論理構造リストの作成
		/// One directory row per directory (the root has ID 0), each holding one entry per child
		/// with its ID, name, kind, size and, where set, its dates and attributes. A child
		/// directory gets its own row after the row of its parent.
		/// </summary>
		/// <param name="pUdf"></param>
		/// <param name="pLogicalStruct"></param>
		/// <param name="pParent"></param>
		private void WriteLogicalStructToUdfXml(
					udf_image pUdf,
					udf_image.logical_dir_structRow pLogicalStruct,
					CAllocationDirectory pParent)
		{
			int										i;
			CBaseFile								pChild = null;
			CAllocationDirectory					pSubDir = null;
			udf_image.directoryRow					pDirRow = null;
			udf_image.file_entryRow					pEntry = null;

			pDirRow = pUdf.directory.AdddirectoryRow(pParent.FileId, pLogicalStruct);
			for(i = 0 ; i < pParent.NumOfFilesAndDirectories ; i++)
			{
				pChild = pParent.GetDirectoryOrFile(i);
				pEntry = pUdf.file_entry.Addfile_entryRow(
						pChild.FileId,
						pChild.FileName,
						(pChild is CAllocationDirectory),
						pChild.FileSize,
						pDirRow);
				if(pChild.IsCreationDateValid)
				{
					pEntry.Creation_date_time = pChild.CreationDate;
				}
				if(pChild.IsModificationDateValid)
				{
					pEntry.Modification_date_time = pChild.ModificationDate;
				}
				if(pChild.IsAccessDateValid)
				{
					pEntry.Access_date_time = pChild.AccessDate;
				}
				// Attributes are written only when the descriptor gave a mask for them.
				if(pChild.AttrMask != 0)
				{
					pEntry.File_attributes = pChild.AttrFlags;
					pEntry.File_attributes_mask = pChild.AttrMask;
				}
			}
			for(i = 0 ; i < pParent.NumOfFilesAndDirectories ; i++)
			{
				pSubDir = pParent.GetDirectoryOrFile(i) as CAllocationDirectory;
				if(pSubDir != null)
				{
					WriteLogicalStructToUdfXml(pUdf, pLogicalStruct, pSubDir);
				}
			}
		}

		/// <summary>
		/// AACSファイルがレイヤーブレイクにかかっていないかをチェックする
		/// Every file of the AACS directories must lie wholly before or wholly after the layer
		/// break point. The break is placed at a file start, so only a file split by a PTS break
		/// can fail this; the layout is not changed here.
		/// </summary>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool AACSKeyFileLayerCheck()
		{
			int										i, nYY;
			uint									nBreakLBN;
			bool									bBefore;
			bool									bAfter;
			ArrayList								pCopyList = null;
			CAllocationFile							pFile = null;
			CExtent									pExt = null;
			string									pMsg = null;

			if(m_pLayerBreak == null || m_bLayerBreakDone == false)
			{
				return true;
			}
			nBreakLBN = m_pLayerBreak.LayerBreakPoint;
			pCopyList = GetPhysicalFileList();
			for(i = 0 ; i < pCopyList.Count ; i++)
			{
				pFile = pCopyList[i] as CAllocationFile;
				if(pFile.IsAACSFile == false)
				{
					continue;
				}
				bBefore = false;
				bAfter = false;
				for(nYY = 0 ; nYY < pFile.NumOfExtents ; nYY++)
				{
					pExt = pFile.GetExtent(nYY);
					if(pExt.LBN < nBreakLBN)
					{
						bBefore = true;
					}
					if(pExt.LBN + pExt.ExtentSector > nBreakLBN)
					{
						bAfter = true;
					}
				}
				if(bBefore && bAfter)
				{
					pMsg = string.Format(
									"The AACS file is allocated across the layer break. {0}",
									pFile.FilePath);
					m_pError.SetErrorList( 
							CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL,
							this, pMsg);
					base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Content Certificateファイルを更新する
		/// Rewrites every ContentNNN.cer of the AACS directories (and their duplicates) from the
		/// content hash table written just before, and fits its extent to the new size. Without
		/// valid copy-protection info there is nothing to update.
		/// </summary>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool UpdateContentCertFile()
		{
			int										i;
			ArrayList								pCopyList = null;
			CAllocationFile							pFile = null;
			CContentCertFile						pCert = null;

			if(CpInfo.IsValid == false)
			{
				return true;
			}
			pCopyList = GetPhysicalFileList();
			for(i = 0 ; i < pCopyList.Count ; i++)
			{
				pFile = pCopyList[i] as CAllocationFile;
				if(pFile.IsAACSFile == false ||
					String.Compare(pFile.FileExt, ".cer", true) != 0 ||
					pFile.FileName.StartsWith("Content", StringComparison.OrdinalIgnoreCase) == false)
				{
					continue;
				}
				pCert = new CContentCertFile(m_pED, m_pWD);
				pCert.SetError(m_pError);
				pCert.SetPath(pFile.FilePath);
				pCert.ContentHashTable = ContentHashTable;
				pCert.Files = pCopyList;
				pCert.AllocFile = pFile;
				pCert.BusEncryptionEnabled = m_cpInfo.BusEncryptionEnabled;
				if(pCert.Update() == false)
				{
					base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
					return false;
				}
			}
			return true;
		}
	}
}
