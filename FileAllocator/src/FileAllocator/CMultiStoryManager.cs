/*
 * Lays out disc extents for the files of one story, starting at m_nLBN on layer m_nLayer.
 * AllocateNormal places the files one after another in chunks of at most 1073676288 bytes.
 * CalcExtent copies each file's existing extents into a work list and checks seamless jump
 * distances within each file and to its predecessor and successor files, found through m_pScUnit
 * and m_pAlloc. If a check fails, it retries DoInterleave with more parts until the distances pass
 * or an error occurs, then writes the work lists back to the files. SetError, SetVolumeManager,
 * SetSeamlessConUnit and SetAllocator must be called before the methods that dereference those
 * fields.
 */
using System;
using System.Runtime.InteropServices;		// UnmanagedType
using System.Collections;
using System.IO;							// Stream
using System.Xml;							// XmlElement
using System.Diagnostics;					// debug
using MuxCommon;							// MuxStatusCode
using MuxBase;


namespace FileAllocator
{
	/// <summary>
	///		マルチストーリ管理クラス
	///		(1ストーリ分のファイル割り付けを扱う)
	/// </summary>
	internal partial class CMultiStoryManager : CMuxBase
	{
		#region フィールド
		/// <summary>
		///		現在LBN
		/// </summary>
		public uint m_nLBN;
		/// <summary>
		///		インターリーブ層
		/// </summary>
		public byte m_nLayer;
		/// <summary>
		///		処理対象ファイル情報List
		/// </summary>
		public ArrayList m_pFileList;
		/// <summary>
		///		Allocatorクラスポインタ
		/// </summary>
		public CAllocator m_pAlloc;
		/// <summary>
		///		VolumeManagerクラスポインタ
		/// </summary>
		public CVolumeManager m_pVolume;
		/// <summary>
		///		SeamlessConUnitクラスポインタ
		/// </summary>
		public CSeamlessConUnit m_pScUnit;
		/// <summary>
		///		ディスクドライブ種別
		/// </summary>
		public MuxDriveType m_driveType;
		/// <summary>
		///		真：相対移動距離不要
		/// </summary>
		public bool m_fileSizeMode;
		/// <summary>
		///		CErrorDetailクラス
		/// </summary>
		private CErrorDetail m_pError;
		#endregion

		#region メソッド
		/// <summary>
		///		コンストラクタ
		/// </summary>
		/// <param name="nLBN"></param>
		/// <param name="nLayer"></param>
		/// <param name="pED"></param>
		/// <param name="pWD"></param>
		public CMultiStoryManager(uint nLBN, byte nLayer, ErrorDelegate pED, WarningDelegate pWD) : base(pED, pWD)
		{
			m_nLBN  = nLBN;
			m_nLayer = nLayer;
			this.m_pFileList = new ArrayList();
			m_driveType = MuxDriveType.DRIVE_TYPE_DVD;
			m_fileSizeMode = false;
		}

		/// <summary>
		///		コンストラクタ
		/// </summary>
		/// <param name="pED"></param>
		/// <param name="pWD"></param>
		public CMultiStoryManager(ErrorDelegate pED, WarningDelegate pWD) : base(pED, pWD)
		{
			// This constructor leaves m_nLBN and m_nLayer at 0.
			this.m_pFileList = new ArrayList();
			m_driveType = MuxDriveType.DRIVE_TYPE_DVD;
			m_fileSizeMode = false;
		}

		/// <summary>
		///		エラー情報オブジェクトの設定
		/// </summary>
		/// <param name="pError"></param>
		public void SetError(CErrorDetail pError)
		{
			// m_pError must be set before CalcExtent, GetLastError or any distance check runs,
			// because each one dereferences it.
			m_pError = pError;
		}

		/// <summary>
		///		エラー情報文字列を返す
		/// </summary>
		/// <returns></returns>
		public string GetLastError()
		{
			return m_pError.GetLastErrorDescription();
		}

		/// <summary>
		///		CSeamlessConUnitクラスポインタの設定
		/// </summary>
		/// <param name="pScUnit"></param>
		public void SetSeamlessConUnit(CSeamlessConUnit pScUnit)
		{
			this.m_pScUnit = pScUnit;
		}

		/// <summary>
		///		CAllocatorクラスポインタの設定
		/// </summary>
		/// <param name="pAlloc"></param>
		public void SetAllocator(CAllocator pAlloc)
		{
			this.m_pAlloc = pAlloc;
		}

		/// <summary>
		///		CVolumeManagerクラスポインタの設定
		/// </summary>
		/// <param name="pVolume"></param>
		public void SetVolumeManager(CVolumeManager pVolume)
		{
			this.m_pVolume = pVolume;
		}

		/// <summary>
		///		ドライブ種別の設定
		/// </summary>
		/// <param name="type"></param>
		public void SetDriveType(MuxDriveType type)
		{
			this.m_driveType = type;
		}



		/// <summary>
		///		処理対象ファイルの登録
		/// </summary>
		/// <param name="pFile">対象ファイル</param>
		/// <returns>
		///		[out,ret]bool	BRUE	SUCCESS
		///						FALSE	Error
		/// </returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool AddFile(CAllocationFile pFile)
		{
			// Each file is wrapped with the layer the manager has at the time of the call; the
			// method returns true in every case.
			m_pFileList.Add(new CMultiStoryFileInfo(pFile, m_nLayer));		// bool
			return true;
		}

		/// <summary>
		///		通常ファイルのエクステント算出
		/// </summary>
		/// <returns>
		///		[out,ret]bool	BRUE	SUCCESS
		///						FALSE	Error
		/// </returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool AllocateNormal()
		{
			// ローカルストア
			uint	nLBN;
			uint	nECCsec;
			uint	nBlockSize;
			CMultiStoryFileInfo pInfo;
			CAllocationFile pFile;
			long	lFileSize;

			// m_nLBNのウラ
			nLBN = m_nLBN;

			// 処理対象ファイル数
			int nSize = m_pFileList.Count;
			for(int i = 0; i < nSize; i++)
			{
				pInfo = GetFile(i);
				if(null == pInfo)
				{
					continue;
				}

				pFile = pInfo.m_pFile;

				// Only the first file is moved to an ECC block boundary; each later file starts
				// right after the previous file's last sector.
				if(0 == i)
				{
					// ECC先頭块にギャップを調整
					nLBN = m_pVolume.AdjustEccBlock(nLBN, true);
				}

				// ローカルストア
				lFileSize = pFile.FileSize;

				// 約1GByteのバイト数
				const uint MaxExtentSize = 1073676288;

				// 全体のストアが完了するまで
				while(lFileSize > 0)
				{
					// Example: a 2,500,000,000-byte file gives chunks of 1073676288, 1073676288
					// and 352647424 bytes. The last chunk takes 172192 sectors, because its 256
					// leftover bytes round up to one more sector.
					if(MaxExtentSize < lFileSize)
					{
						// 今回のストア用にサイズ退避
						nBlockSize = (uint)MaxExtentSize;
					}
					else
					{
						// 今回のストア用にサイズ退避
						nBlockSize = (uint)lFileSize;	// 万が一も無い
					}

					// 残り未処理部分をストア用に再設定
					lFileSize = lFileSize - nBlockSize;
				
					// エクステント生成

					// セクタ数算出
					nECCsec = nBlockSize / 2048u;

					// 余剰セクタの存在チェック
					if( 0 != nBlockSize % 2048u)
					{
						// セクタ加算
                        nECCsec = nECCsec + 1;
					}

					// エクステント登録
					pFile.AddExtent(m_nLayer, nLBN, nBlockSize, nECCsec);

					// 次のLBN設定
                    nLBN = nLBN + nECCsec;
				}
			}

			// 成功
			m_nLBN = nLBN;
			// m_nLBN now points to the first sector after the last extent; a zero-size file adds
			// no extents.
			return true;
		}

		/// <summary>
		///		シームレスアクセス開放条件式チェックを行う
		///		（エクスクルード算出を行う）
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool CalcExtent()
		{
			bool bResult = false;
			int nSpace = 0;

			// 相対移動距離算出と関係のないファイルオブジェクト以外の、
			// fileinfoファイル内にもともと存在しているエクステント情報から、
			// エクステントを確保する
			CopyExtent();

			// If the existing extents already meet the distance limits, only the minimum size
			// check remains: 0 ends here without storing anything, and a negative result is an
			// error. Results 1 and 2 fall through to interleaving.
			if(true == CheckJumpDistance())
			{
				// 相対移動距離不要、最小エクステントサイズチェック
				nSpace = CheckMinExtentSize();
				if(0 == nSpace)
				{
					ClearMultiStoryFileInfo();
					return(true);
				}
				else if(nSpace < 0)
				{
					ClearMultiStoryFileInfo();
					SetErrorInfo(MuxStatusCode.STS_E1AA_CSTMA_E_SC_SPACE, m_pError.GetErrorList());

					return(false);
				}
			}

			// インターリーブ数初期値
			const int PARRT_CNT_INIT=2;

			// Interleaving starts with 2 parts and adds one part per pass. The loop ends only when
			// DoInterleave returns 0 and the distances pass, or when DoInterleave returns -1.
			int nPartCnt = PARRT_CNT_INIT;

			for(;;)
            {
                nSpace = DoInterleave(nPartCnt);

				if(0 == nSpace)
				{
					if(true == CheckJumpDistance())
					{
						// 条件式成立
						bResult = true;
						break;
					}
				}
				else if(2 == nSpace)
				{
					// 7MB Under発生時
					// 以下へ進む
					m_fileSizeMode = true;
					// The increment below makes the next pass run again with 2 parts, now in
					// file-size mode.
					nPartCnt = 1;
				}
				else
				{
					// エラー発生時
					if( -1 == nSpace )
					{
						bResult = false;
						break;
					}
				}

				nPartCnt++;

				// インターリーブ発生
			}

			// bufferクリア
			ClearMultiStoryFileInfo();

			// ClearMultiStoryFileInfo has already closed the alignment files on both paths; only
			// success copies the work extents into the files.
			if(true == bResult)
			{
				// 保存
				StoreExtent();
				// Earlier failed distance checks left entries in the error list, so the list is
				// cleared once the layout succeeds.
				m_pError.Clear();

				// SUCCESS
				return(true);
			}
			else
			{
				// The error entries gathered during the checks are passed along with the space
				// error code.
				SetErrorInfo(MuxStatusCode.STS_E1AA_CSTMA_E_SC_SPACE, m_pError.GetErrorList());
			}
			return(false);
		}

		/// <summary>
		///		現在LBNを返す
		/// </summary>
		/// <returns></returns>
		public uint GetLastLBN()
		{
			return m_nLBN;
		}

		/// <summary>
		///		インターリーブ層を返す
		/// </summary>
		/// <returns></returns>
		public byte GetLayerNo()
		{
			return m_nLayer;
		}



		#region private

		/// <summary>
		///		指定Indexの処理対象ファイルを返す
		/// </summary>
		/// <param name="nIdx"></param>
		/// <returns></returns>
		private CMultiStoryFileInfo GetFile(int nIdx)
		{
			// 該当ファイルは
			//     リスト[cnt]
			// 個数を通知
			if(nIdx >= GetFileCount())
			{
				return null;
			}
			// Only the upper bound is checked; an index past the end gives null.
			return m_pFileList[nIdx] as CMultiStoryFileInfo;
		}
				
		/// <summary>
		///		ファイル総数を返す
		/// </summary>
		/// <returns></returns>
		private int GetFileCount()
		{
			
			return m_pFileList.Count;
		}

		

		/// <summary>
		///		相対移動距離チェック
		/// </summary>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckJumpDistance()
		{
			// Checks run per file in list order: within the file, from predecessors, then to
			// successors. The first failure returns false after adding one error entry.
			int	nCount;
			CMultiStoryFileInfo pInfo = null;

			// 各ファイル毎に
			for(nCount = 0; nCount < m_pFileList.Count; nCount++)
			{			
				pInfo = GetFile(nCount);

				// 自ファイル チェック
				if(false == CheckJumpDistanceMine(pInfo))
				{
					return(false);
				}

				// f to i
                if (false == CheckJumpDistanceFrom(pInfo))
                {
                    return (false);
                }

				// i to t
                if (false == CheckJumpDistanceTo(pInfo))
                {
                    return(false);
                }

			// 次ファイル
			} 

			return(true);
		}
		
		/// <summary>
		///		自ファイル移動歯面チェック
		/// </summary>
		/// <param name="pInfo"></param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckJumpDistanceMine(CMultiStoryFileInfo pInfo)
		{
			int nCnt;
			CExtent pExt0 = null;
			CExtent pExt1 = null;
			int nExtMax;
			string str = null;

			// エクステント数
			nExtMax = pInfo.m_pExtList.Count;

			uint lbnSpace1;

            uint lbnSpace2;
            // The limit is 640000 sectors for drive types other than CD and 128000 sectors for CD.
            if (m_driveType != MuxDriveType.DRIVE_TYPE_CD)
            {
                lbnSpace2 = 64000 * 10;
            }
            else // CDなら
            {
                lbnSpace2 = 12800 * 10;
            }

			// 次のエクステント情報までチェック
			for(nCnt = 0; nCnt < nExtMax; nCnt++)
			{
				pExt1 = null;
				pExt0 = pInfo.m_pExtList[nCnt] as CExtent;

				// 次のエクステント
				if(nCnt < nExtMax - 1)
				{
					pExt1 = pInfo.m_pExtList[nCnt+1] as CExtent;
				}
				
				// 対象記録範囲終端エクステント
				if(null != pExt1)
				{
					// エクステント間のLBN算出
					lbnSpace1 = pExt1.LBN - (pExt0.LBN + pExt0.ExtentSector);

                    if (lbnSpace1 >= lbnSpace2)
					{
						str = string.Format("{0}", pInfo.m_pFile.FileName);
						m_pError.SetErrorList( CErrorDetail.FileAllocatorErrorCode.STS_SEAMLESS_JUMP_DISTANCE, this, str);
						return(false);
					}
				}
			} // 次のエクステント探し

			return(true);
		}			
	
		
		/// <summary>
		///		前ファイル移動距離チェック
		/// </summary>
		/// <param name="pInfo"></param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckJumpDistanceFrom(CMultiStoryFileInfo pInfo)
		{
			int nCnt;
			CAllocationFile pCur;
			ArrayList fromIds = null;

			pCur = null;
			string str = null;

			// File Exist ?
			if(null == pInfo)
			{
				return true;
			}

			// 該当ファイルの
			fromIds = m_pScUnit.GetFromIDs(pInfo.m_pFile.FileId);
			if(null == fromIds)
			{
				// 先シームレス群なし ok
				return true;
			}

			// 最初のLBN
			uint topLBN;
			uint lastLBN;
            uint lbnSpace;
            bool bCrash;
            uint lbnSpace1;
            uint lbnSpace2;
            if (m_driveType != MuxDriveType.DRIVE_TYPE_CD)
            {
                lbnSpace2 = 64000 * 10;
            }
            else // CDなら
            {
                lbnSpace2 = 12800 * 10;
            }
			
			// The first LBN of this file's work list is used, or 0 if the list is empty.
			topLBN = pInfo.GetTopLBN();

			// 先シームレス群をチェック
			for(nCnt = 0; nCnt < fromIds.Count; nCnt++)
			{
				
				// 対象ファイルのインスタンス取得
				pCur = m_pAlloc.FindFile(Convert.ToUInt32(fromIds[nCnt]));

				// IDs that the allocator cannot resolve are skipped, not treated as errors.
				if(null == pCur)
				{
					continue;
				}
				// 対象ファイルの最終LBN
				// → 進み方向に距離を取る
				lastLBN = pCur.GetLastLBN();
				// Example: top 4000 and last 5000 wrap to 4294966296 as uint, become -1000 as int,
				// and give a distance of 1000.
				lbnSpace = (uint)Math.Abs((int)(topLBN - lastLBN));

				// レイヤートタップチェック
				bCrash = m_pScUnit.IsLayerOver(Convert.ToUInt32(fromIds[nCnt]), pInfo.m_pFile.FileId);
				if(bCrash)
				{
					// LBN比較
                    lbnSpace1 = lbnSpace2 / 16;
                    if (lbnSpace >= lbnSpace1)
					{
						// イベントキューにスロー
                        str = string.Format("{0} to {1}", pCur.FileName, pInfo.m_pFile.FileName);
						m_pError.SetErrorList( CErrorDetail.FileAllocatorErrorCode.STS_SEAMLESS_JUMP_DISTANCE, this, str);
						return(false);
					}
				}
				else
				{
					// LBN比較
					if(lbnSpace >= lbnSpace2)
					{
						// イベントキューにスロー
                        str = string.Format("{0} to {1}", pCur.FileName, pInfo.m_pFile.FileName);
						m_pError.SetErrorList( CErrorDetail.FileAllocatorErrorCode.STS_SEAMLESS_JUMP_DISTANCE, this, str);
						return(false);
					}
				}
			}

			return(true);
		}

		/// <summary>
		///		後ファイル移動距離チェック
		/// </summary>
		/// <param name="pInfo"></param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckJumpDistanceTo(CMultiStoryFileInfo pInfo)
		{
			int nCnt;
			CAllocationFile pCur;

			pCur = null;
			ArrayList toIds = null;
			string str = null;

			// File Exist ?
			if(null == pInfo)
			{
				return true;
			}

			// 該当ファイルの
			toIds = m_pScUnit.GetToIDs(pInfo.m_pFile.FileId);
			if(null == toIds)
			{
				// 後シームレス群なし ok
				return true;
			}

			// 最後のLBN
			uint topLBN;
			uint lastLBN;
            uint lbnSpace;
            bool bCrash;
            uint lbnSpace1;
            uint lbnSpace2;
            if (m_driveType != MuxDriveType.DRIVE_TYPE_CD)
            {
                lbnSpace2 = 64000 * 10;
            }
            else // CDなら
            {
                lbnSpace2 = 12800 * 10;
            }
			
			// Uses this file's last LBN and each successor's first LBN; IsLayerOver takes this
			// file first, then the successor.
			lastLBN = pInfo.GetLastLBN();

			// 後シームレス群をチェック
			for(nCnt = 0; nCnt < toIds.Count; nCnt++)
			{
				// 対象ファイルのインスタンス取得
				pCur = m_pAlloc.FindFile(Convert.ToUInt32(toIds[nCnt]));

				if(null == pCur)
				{
					continue;
				}
				// 対象ファイルの最初のLBN
				// → 戻り方向に距離を取る
				topLBN = pCur.GetTopLBN();
				lbnSpace = (uint)Math.Abs((int)(topLBN - lastLBN));

				// レイヤートタップチェック
				bCrash = m_pScUnit.IsLayerOver(pInfo.m_pFile.FileId, Convert.ToUInt32(toIds[nCnt]));
				if(bCrash)
				{
					// LBN比較
                    lbnSpace1 = lbnSpace2 / 16;
                    if (lbnSpace >= lbnSpace1)
					{
						// イベントキューにスロー
                        str = string.Format("{0} to {1}", pInfo.m_pFile.FileName, pCur.FileName);
						m_pError.SetErrorList( CErrorDetail.FileAllocatorErrorCode.STS_SEAMLESS_JUMP_DISTANCE, this, str);
						return(false);
					}
				}
				else
				{
					// LBN比較
					if(lbnSpace >= lbnSpace2)
					{
						// イベントキューにスロー
                        str = string.Format("{0} to {1}", pInfo.m_pFile.FileName, pCur.FileName);
						m_pError.SetErrorList( CErrorDetail.FileAllocatorErrorCode.STS_SEAMLESS_JUMP_DISTANCE, this, str);
						return(false);
					}
				}
			}

			return(true);
		}

		/// <summary>
		///		最小エクステントサイズチェック
		/// </summary>
		/// <returns></returns>
		private int CheckMinExtentSize()
		{
			// The first negative result from CheckMinExtentSizePrev or CheckMinExtentSizeCur is
			// returned. Otherwise the current file's 2 takes precedence over a 1 from either
			// check. The method returns 0 only when every file passes, and CalcExtent treats a
			// nonzero result as either an error or a reason to interleave.
			int nCnt;
			int nPrev;
			int nCur;
			int nResult;
			CMultiStoryFileInfo pInfo = null;

			nPrev = 0;
			nCur = 0;
			nResult = 0;

			// 各ファイル毎に
			for(nCnt = 0; nCnt < m_pFileList.Count; nCnt ++)
			{
				// n-th 対象ファイル
				pInfo = GetFile(nCnt);
				
				// 一つ前のファイルに対するチェック
				nPrev = CheckMinExtentSizePrev(pInfo);
				// 2<→1
				// エラー2A1とする（自前のエラーを代入）
				if(nPrev<0)
				{
					nResult = nPrev;
					break;
				}
				
				// 対象ファイルのチェック
				nCur = CheckMinExtentSizeCur(pInfo);
				// 2<→1
				// エラー2A1とする（自前のエラーを代入）
				if(nCur<0)
				{
					nResult = nCur;
					break;
				}
				
				if(nCur == 2)
				{
					nResult = 2;
					break;
				}

				// 特別エラー発生
				if((nPrev == 1) || (nCur == 1))
				{
					//「相対移動距離を満たしていて，エクステント開始領域の
					//	サイズが0x1f0000に満たないため，インターリーブが
					//	できません」
					nResult = 1;
					break;
				}
			} // n-th Next

			return(nResult);
		} // fuction end

		/// <summary>
		///		エクステント配置
		///		fileinfoファイル内にもともとある情報を算出対象に反映
		/// </summary>
		private void CopyExtent()
		{
			// Existing extents are copied as new CExtent objects, so interleaving can change the
			// work lists without touching the files until StoreExtent.
			int		n;
			int		c;
			CMultiStoryFileInfo pInfo = null;

			CExtent pSrc = null;
			CExtent pDst = null;
		
			int	ptr_cnt = GetFileCount();

			// ファイル数分
			for(n=0; n<ptr_cnt; n++)
			{
				// ファイルポインタ取得
				pInfo = GetFile(n);

				// エクステント数（fileinfo）
				int ext_part_cnt = pInfo.m_pFile.NumOfExtents;

				// エクステント数分
				for(c=0; c<ext_part_cnt; c++)
				{
					// エクステント情報の取得
					pSrc = pInfo.m_pFile.GetExtent(c);

					// 算出分領域の確保
					pDst = new CExtent(pSrc.Layer, pSrc.LBN, pSrc.ExtentLength, pSrc.ExtentSector);

					// 算出の為にファイルの持っているエクステントを保存
					pInfo.m_pExtList.Add(pDst);
				}
			}
		} // function end

        /// <summary>
        ///		エクステント置き場へ値を保存する
        /// </summary>
        /// <param name="pInfo"></param>
        private void StoreExtent(CMultiStoryFileInfo pInfo)
        {
            // RemoveAllExtent runs first so the file ends up with only the computed extents, in
            // work-list order.
            int n;
            CAllocationFile pFile = null;

            CExtent pExtSrc = null;
			pFile = pInfo.m_pFile;

			// エクステント数
			int cnt = pInfo.m_pExtList.Count;
			
			// 算出前のエクステントはクリアー
			pFile.RemoveAllExtent();

			// エクステント数分
			for(n=0; n<cnt; n++)
			{
				// 新規のエクステント情報の取得
				pExtSrc = pInfo.m_pExtList[n] as CExtent;
				
				// 算出結果のエクステントをファイルの持っているエクステントに入れる
				pFile.AddExtent(pExtSrc.Layer, pExtSrc.LBN, pExtSrc.ExtentLength, pExtSrc.ExtentSector);
			}
		} // function end

		/// <summary>
		///		エクステント置き場へ値を保存する
		/// </summary>
		private void StoreExtent()
		{
			// Writes every file's work list back, in list order.
			int i;
			CMultiStoryFileInfo pInfo = null;

			// ファイル数
			int cnt = GetFileCount();

			// ファイル数分
			for(i=0; i<cnt; i++)
			{
				// ファイルポインタ
				pInfo = GetFile(i);

				// ファイル毎のエクステント情報の保存
				StoreExtent(pInfo);
			}
		} // function end

		/// <summary>
		///		ワーク編領域開放
		/// </summary>
		private void ClearMultiStoryFileInfo()
		{
			// Closes each file's alignment file; the work extent lists are left as they are.
			int i;
			CMultiStoryFileInfo pInfo = null;
		
			// ファイル数
			int cnt = GetFileCount();
			
			// ファイル数分
			for(i=0; i<cnt; i++)
			{
				// ファイルポインタ
				pInfo = GetFile(i);

				pInfo.CloseAlignmentFile();

			} // Next
		} // function end

		#endregion

		#endregion
	}	

}
