/*
 * Keeps the AACS protection data of a disc project: content certificates, file sizes for the key
 * and revocation files, and a list of CPS units, each owning a list of title entries and a list of
 * clip IDs. The unit list is kept sorted by CpsUnitNo. The renumbering after a delete works on
 * list positions, so it relies on numbers running 1..n in list order. Removing a title or clip can
 * delete a unit that has become empty, which shifts the numbers of later units. Lookups by title
 * or clip scan units in list order and return the first match.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace QuareTor.Objects.CPS
{
	public class AACSInfoAsset
	{
		/// <summary>
		/// Holds ContentCertificate objects. UpdateTotalNumberOfLayers keeps their count at one or
		/// two, one per layer.
		/// </summary>
		private ArrayList m_ContentCertificateList = new ArrayList();

		private ulong m_ContentRevocationListFileSize = 0x100000; //1048576

		private ulong m_MediaKeyBlockRoFileSize = 0x100000; //1048576

		private ulong m_MediaKeyBlockRwFileSize = 0x100000; //1048576

		private ulong m_SequenceKeyBlockFileSize = 0x100000; //1048576

		/// <summary>
		/// Holds CPSUnitInfoAsset objects sorted by CpsUnitNo. A repeated unit number makes the
		/// sorting helper throw.
		/// </summary>
		private ArrayList m_CPSUnitInfoAssetList = new ArrayList();

		private string m_ContentID = "000000000000000000000000";

		private bool m_IsCreateManagedCopyManifestFile = true;

		private byte m_Total_Number_of_Layers = 1;

		/// <summary>
		/// Any value above zero means SKB is used, as IsUseSKBFlag reports.
		/// </summary>
		private byte m_SKB_Number = 0;
		#region Constructor
		public AACSInfoAsset()
		{

		}
		#endregion

		#region **** Property ****
		public ArrayList ContentCertificateList
		{
			get{return m_ContentCertificateList;}
			set{m_ContentCertificateList = value;}
		}

		public ulong ContentRevocationListFileSize
		{
			get{return m_ContentRevocationListFileSize;}
			set{m_ContentRevocationListFileSize = value;}
		}

		public ulong MediaKeyBlockRoFileSize
		{
			get{return m_MediaKeyBlockRoFileSize;}
			set{m_MediaKeyBlockRoFileSize = value;}
		}

		public ulong MediaKeyBlockRwFileSize
		{
			get{return m_MediaKeyBlockRwFileSize;}
			set{m_MediaKeyBlockRwFileSize = value;}
		}

		public ulong SequenceKeyBlockFileSize
		{
			get{return m_SequenceKeyBlockFileSize;}
			set{m_SequenceKeyBlockFileSize = value;}
		}

		/// <summary>
		/// Assigning a list adopts it and sorts it in place. The list must be non-null and its unit
		/// numbers distinct, because the sort builds a table keyed by CpsUnitNo and throws
		/// otherwise.
		/// </summary>
		public ArrayList CPSUnitInfoAssetList
		{
			get{return m_CPSUnitInfoAssetList;}
			set
			{m_CPSUnitInfoAssetList = value;
                SortCPSUnitInfoAssetList();
            }
		}

		//2008/2/22追加
		public string ContentID
		{
			get{return m_ContentID;}
			set{m_ContentID = value;}
		}

		//2008/2/26追加
		public bool IsCreateManagedCopyManifestFile
		{
			get{return m_IsCreateManagedCopyManifestFile;}
			set{m_IsCreateManagedCopyManifestFile = value;}
		}

		public byte Total_Number_of_Layers
		{
			get{return m_Total_Number_of_Layers;}
			set{m_Total_Number_of_Layers = value;}
		}

		//2008/8/5 Ver0.12 追加
		public byte SKBNumber
		{
			get{return m_SKB_Number;}
			set{m_SKB_Number = value;}
		}
		#endregion

		#region Method
		/// <summary>
		/// Appends one certificate and one unit numbered 1 that carries a BasicCCIForAACS entry. It
		/// appends rather than replaces, so on lists that already hold unit 1 it adds a second unit
		/// 1, which the sorting helper rejects.
		/// </summary>
		public void Initialize()
		{
			//Content_Certificateの初期化
			//Layer_Numberは別途確認してセットすること
			ContentCertificate contentCertificate = new ContentCertificate();
			m_ContentCertificateList.Add(contentCertificate);

			//CPSUnitInfoAsset
			//CPS_Unit_Numnerは別途確認してセットする
			CPSUnitInfoAsset cPSUnitInfoAsset = new CPSUnitInfoAsset(1);

			BasicCCIForAACS basicCCIForAACS = new BasicCCIForAACS();
			cPSUnitInfoAsset.CPSUnitUsageFile.AddCCIAndOtherInfo(basicCCIForAACS);

			m_CPSUnitInfoAssetList.Add(cPSUnitInfoAsset);
		}

		/// <summary>
		/// CpsUnitNumberを取得する
		/// </summary>
		/// <param name="titleBDID"></param>
        /// <returns>TitleがなければCPS Unit Numberに-1を戻す</returns>
		public int GetCPSUnitNumberOfTitle(int titleBDID)
		{
			// Stays -1 when no unit holds the title; -1 is the not-found result.
			int cpsUnitNo = -1;

			//引数値チェック
			if(this.m_CPSUnitInfoAssetList == null)
				return cpsUnitNo;

			foreach(CPSUnitInfoAsset cpsUnitInfo in m_CPSUnitInfoAssetList)
			{
				foreach(TitleInfo titleInfo in cpsUnitInfo.TitleInfoList)
				{
					if(titleInfo.TitleBDID == titleBDID)
					{
						cpsUnitNo = cpsUnitInfo.CpsUnitNo;
						return cpsUnitNo;
					}
				}
			}

			return cpsUnitNo;
		}


		/// <summary>
		/// CPSUnit毎のTitleBDIDリストを取得する
		/// </summary>
		/// <returns></returns>
		public ArrayList GetCPSUnitNumberListOfTitle()
		{
			// Gathers every title ID from every unit, sorts the IDs, then looks each one up, so
			// the result holds unit numbers ordered by title ID, not the IDs themselves. Example:
			// unit 1 with titles 3 and 0 and unit 2 with title 1 give sorted IDs 0, 1, 3 and the
			// result 1, 2, 1.
			ArrayList titleList = new ArrayList();
			ArrayList cpsUnitNumberList = new ArrayList();

			//titleBDIDをリストにコピー
			foreach(CPSUnitInfoAsset cSPUnitInfoAsset in m_CPSUnitInfoAssetList)
			{
				foreach(TitleInfo titleInfo in cSPUnitInfoAsset.TitleInfoList)
				{
					titleList.Add(titleInfo.TitleBDID);
				}
			}

			titleList.Sort();

			//CPSUnitNumberを取得
			foreach(int titleBDID in titleList)
			{
				int cpsUnitNumber = this.GetCPSUnitNumberOfTitle(titleBDID);
				cpsUnitNumberList.Add(cpsUnitNumber);
			}

			return cpsUnitNumberList;
		}

		/// <summary>
		/// Cpsユニットに指定したTitleを紐付けする
		/// </summary>
		/// <param name="cpsUnitNo"></param>
		/// <param name="titleBDID"></param>
		/// <returns></returns>
		public CPSUnitInfoAsset TitleAddToCpsUnit(int cpsUnitNo , int titleBDID)
		{
			// Adds a BasicTitle entry to the unit with that number without checking for an
			// existing entry with the same ID, and without setting UpdateFlag. Returns null when
			// no unit has that number.
			CPSUnitInfoAsset cpsUnitReturn = null;

			foreach(CPSUnitInfoAsset cpsUnitInfoAsset in m_CPSUnitInfoAssetList)
			{
				if(cpsUnitNo == cpsUnitInfoAsset.CpsUnitNo)
				{
					TitleInfo titleInfo = new TitleInfo();
					titleInfo.TitleBDID = titleBDID;
					titleInfo.TitleType = DefineCpsValue.TypeOfTitle.BasicTitle;
					cpsUnitInfoAsset.TitleInfoList.Add(titleInfo);
					cpsUnitReturn = cpsUnitInfoAsset;
					break;
				}
			}

			return cpsUnitReturn;
		}

		/// <summary>
		/// CPSユニットからタイトルを削除する
		/// </summary>
		/// <param name="titleBDID"></param>
		/// <returns></returns>
		public CPSUnitInfoAsset TitleRemove(int titleBDID)
		{
			// A null result means either that no unit holds the title or that its unit was deleted
			// after becoming empty.
			CPSUnitInfoAsset cpsUnitReturn = null;
			int executeFlag = 0;

			// The owning unit is found first, so the index counted below always points at a real
			// entry and RemoveAt stays in range.
			cpsUnitReturn = this.GetCPSUnitInfoAssetFromTitleBDID(titleBDID);
			if(cpsUnitReturn == null)
				return null;

			foreach(TitleInfo titleInfo in cpsUnitReturn.TitleInfoList)
			{
				if(titleInfo.TitleBDID == titleBDID)
					break;

				executeFlag++;
			}
			cpsUnitReturn.TitleInfoList.RemoveAt(executeFlag);

			//2  以上のCPS Unitが存在し、Stream リストの Clip及びTitle リストの Title Number が0 となったCPS Unitが生じた場合、CPSユニットムーブ対象とする。
			if (this.CPSUnitInfoAssetList.Count > 1)
			{
				// Only while other units remain, a unit left with no clips and no titles is
				// deleted without moving anything. Null is returned because the unit has left the
				// list, and later unit numbers drop by one.
				if (cpsUnitReturn.ClipList.Count == 0 && cpsUnitReturn.TitleInfoList.Count == 0)
				{
					if (this.RemoveCPSUnit(cpsUnitReturn.CpsUnitNo,false))
						return null;
				}
			}

			return cpsUnitReturn;
		}

		/// <summary>
		/// Cpsユニットに指定したClipBDIDを紐付けする
		/// </summary>
		/// <param name="cpsUnitNo"></param>
		/// <param name="clipBDID"></param>
		/// <returns></returns>
		public CPSUnitInfoAsset ClipAddToCpsUnit(int cpsUnitNo ,int clipBDID)
		{
			CPSUnitInfoAsset cpsUnitReturn = null;

			foreach(CPSUnitInfoAsset cpsUnitInfoAsset in m_CPSUnitInfoAssetList)
			{
				if(cpsUnitNo == cpsUnitInfoAsset.CpsUnitNo)
				{
					cpsUnitInfoAsset.ClipList.Add(clipBDID);
					cpsUnitReturn = cpsUnitInfoAsset;
					break;
				}
			}

			if (cpsUnitReturn != null)
			{
				// Clip changes mark the unit as updated; title changes made through this class do
				// not.
				cpsUnitReturn.UpdateFlag = true;
			}

			return cpsUnitReturn;
		}

		/// <summary>
		/// CPSユニットからクリップを削除する
		/// </summary>
		/// <param name="clipBDID"></param>
		/// <returns></returns>
		public CPSUnitInfoAsset ClipRemove(int clipBDID)
		{
			// Works like TitleRemove but for clip IDs, and also marks the unit updated before the
			// deletion check. Null again means not found or unit deleted.
			CPSUnitInfoAsset cpsUnitReturn = null;
			int executeFlag = 0;

			cpsUnitReturn = this.GetCPSUnitInfoAssetFromClipBDID(clipBDID);
			if(cpsUnitReturn == null)
				return null;

			foreach(int id in cpsUnitReturn.ClipList)
			{
				if(id == clipBDID)
					break;

				executeFlag++;
			}
			cpsUnitReturn.ClipList.RemoveAt(executeFlag);
			cpsUnitReturn.UpdateFlag = true;
			//2  以上のCPS Unitが存在し、Stream リストの Clip及びTitle リストの Title Number が0 となったCPS Unitが生じた場合、CPSユニットムーブ対象とする。
			if (this.CPSUnitInfoAssetList.Count > 1)
			{
				if (cpsUnitReturn.ClipList.Count == 0 && cpsUnitReturn.TitleInfoList.Count == 0)
				{
					if (this.RemoveCPSUnit(cpsUnitReturn.CpsUnitNo,false))
						return null;
				}
			}

			return cpsUnitReturn;
		}

		//2008/8/6 Ver0.13 追加
		/// <summary>
		/// CPSユニット情報を返す
		/// </summary>
		/// <param name="cpsUnitNo">cpsUnitNoに0が指定されていたらnullが返る</param>
		/// <returns></returns>
		public CPSUnitInfoAsset GetCPSUnitInfoAssetFromCpsUnitNo(int cpsUnitNo)
		{
			CPSUnitInfoAsset cpsUnitInfo = null;
			foreach(CPSUnitInfoAsset currentCpsUnitInfo in m_CPSUnitInfoAssetList)
			{
				if(currentCpsUnitInfo.CpsUnitNo == cpsUnitNo)
				{
					cpsUnitInfo = currentCpsUnitInfo;
					break;
				}
			}

			return cpsUnitInfo;
		}

		//2008/8/6 Ver0.13 追加
		/// <summary>
		/// CPSユニット情報を返す
		/// </summary>
		/// <param name="titleBDID"></param>
		/// <returns></returns>
		public CPSUnitInfoAsset GetCPSUnitInfoAssetFromTitleBDID(int titleBDID)
		{
			CPSUnitInfoAsset cpsUnitInfo = null;
			foreach(CPSUnitInfoAsset currentCpsUnitInfo in m_CPSUnitInfoAssetList)
			{
				foreach(TitleInfo titleInfo in currentCpsUnitInfo.TitleInfoList)
				{
					if(titleInfo.TitleBDID == titleBDID)
					{
						cpsUnitInfo = currentCpsUnitInfo;
						return cpsUnitInfo;
					}
				}
			}

			return cpsUnitInfo;
		}


		//2008/8/6 Ver0.13 追加
		/// <summary>
		/// CPSユニット情報を返す
		/// </summary>
		/// <param name="clipBDID"></param>
		/// <returns></returns>
		public CPSUnitInfoAsset GetCPSUnitInfoAssetFromClipBDID(int clipBDID)
		{
			CPSUnitInfoAsset cpsUnitInfo = null;
			foreach(CPSUnitInfoAsset currentCpsUnitInfo in m_CPSUnitInfoAssetList)
			{
				foreach(int id in currentCpsUnitInfo.ClipList)
				{
					if(id == clipBDID)
					{
						cpsUnitInfo = currentCpsUnitInfo;
						return cpsUnitInfo;
					}
				}
			}

			return cpsUnitInfo;
		}

		//CPSユニット削除(追加2008/8/6　Ver0.13)
		public bool RemoveCPSUnit(int cpsUnitNo,bool titleClipMoveFlag)
		{
			CPSUnitInfoAsset delCpsUnitInfoAsset = null;

			//2008/08/13 Ver0.14 修正
			//CPSユニットが2以上存在する際のみCPSユニット削除を実行する
			if(this.m_CPSUnitInfoAssetList.Count < 2)
				return false;

			foreach (CPSUnitInfoAsset cpsUnitInfoAsset in m_CPSUnitInfoAssetList)
			{
				if (cpsUnitNo == cpsUnitInfoAsset.CpsUnitNo)
				{
					delCpsUnitInfoAsset = cpsUnitInfoAsset;
					break;
				}
			}

            // A number that matches no unit leaves the list unchanged and returns false.
            if (delCpsUnitInfoAsset == null)
                return false;
            {
                    //CPSユニットを削除する際、削除対象のタイトル・クリップを
                    //ムーブする場合は以下の処理を行う
                    if (titleClipMoveFlag)
                    {
                        //ムーブ先のインスタンスを取得する
                        int moveInfoNo = 1;
                        // Moved titles and clips go to unit 1, or to unit 2 when unit 1 itself is
                        // deleted. With at least two units numbered from 1, both exist; otherwise
                        // the lookup returns null and the loops below throw.
                        if (cpsUnitNo == 1)
                            moveInfoNo = 2;

                        CPSUnitInfoAsset moveCPSUnitInfo = this.GetCPSUnitInfoAssetFromCpsUnitNo(moveInfoNo);

                        //↓ムーブ処理
                        foreach (TitleInfo info in delCpsUnitInfoAsset.TitleInfoList)
                            moveCPSUnitInfo.TitleInfoList.Add(info);
                        // The moved entries are appended after the target's own, so the target's
                        // title and clip lists are re-sorted by ID.
                        moveCPSUnitInfo.SortTitleBDIDAscendingOrder();

                        foreach (int clip in delCpsUnitInfoAsset.ClipList)
                            moveCPSUnitInfo.ClipList.Add(clip);
                        moveCPSUnitInfo.SortClipBDIDAscendingOrder();
                    }

                    // Removal must come before renumbering, because the renumber loop works on
                    // list positions. After removal, index number-1 holds the first unit that
                    // followed the deleted one. Example: units 1, 2, 3, 4 with 2 deleted leave 1,
                    // 3, 4, and indexes 1 and 2 become units 2 and 3.
                    m_CPSUnitInfoAssetList.Remove(delCpsUnitInfoAsset);

                    //2008/02/15 Ver 0.16 CPS Unit Numver 採番整合性 修正
                    //「CPSユニットの削除」時、削除CPSユニットよりもCPS Unit Numberが大きいものに対し、
                    //CPS Unit Numberの繰り上げ処理を行うこと
                    UpdateCpsUnitEmptyNumber(delCpsUnitInfoAsset.CpsUnitNo);

                    return true;
                }
            }

		//CPSユニットを追加する(インポート処理等行うclassからの使用を想定)
		public bool AddCPSUnit(CPSUnitInfoAsset cpsUnitInfo)
		{
			// Any exception, such as one from a null argument, is caught and reported as false.
			// The given unit number is kept as it is, so adding a unit numbered beyond the current
			// count leaves a gap in the numbering.
			try
			{
				//2008/02/15  Ver 0.16 CPS Unit Numver 採番整合性 修正
				//0が入っていたらリターン
                if(cpsUnitInfo.CpsUnitNo == 0)
                    return false;

				// Title及びClipが両方とも無ければ追加しない
                if(cpsUnitInfo.ClipList.Count == 0 && cpsUnitInfo.TitleInfoList.Count == 0)
                    return false;

                foreach(CPSUnitInfoAsset cPSUnitInfoAsset in this.CPSUnitInfoAssetList)
                {
                    if(cPSUnitInfoAsset.CpsUnitNo == cpsUnitInfo.CpsUnitNo)
                        return false;
                }

                // Appending and then sorting places the new unit by its number. The duplicate
                // check above keeps the sort from throwing.
                this.CPSUnitInfoAssetList.Add(cpsUnitInfo);

                //2008/02/15 Ver 0.16 CPS Unit Numver 採番整合性 修正
                //CPSユニットを追加した際にはCPS番号で並び替えを行う
                this.SortCPSUnitInfoAssetList();
            }
			catch
			{
				return false;
			}

			return true;
		}

		//2008/2/15 CpsUnitNo
		public int GetCPSUnitNum()
		{
			return CPSUnitInfoAssetList.Count;
		}

		//2008/3/7 Total_Number_of_Layers
		public byte GetTotalNumberOfLayers()
		{
			return Total_Number_of_Layers;
		}

		#region *** 対象タイトルIDリスト取得 (TM_FP 除く) ************************
		//タイトル件数
		public int GetTitleNumExceptTM_FP()
		{
			int titleNum = 0;
			foreach(CPSUnitInfoAsset currentCpsUnitInfo in m_CPSUnitInfoAssetList)
			{
				titleNum += currentCpsUnitInfo.TitleInfoList.Count;
			}

			// Subtracts a fixed two rather than counting IDs 0 and 65535 as the per-unit method
			// does. It therefore agrees with that count only when exactly two such entries exist,
			// and with no titles it returns -2.
			titleNum = titleNum - 2;

			return titleNum;
		}

		//タイトルIDリスト
		public ArrayList GetTitleInfoListExceptTM_FP()
		{
			ArrayList titleList = new ArrayList();
			foreach(CPSUnitInfoAsset currentCpsUnitInfo in CPSUnitInfoAssetList)
			{
				foreach(TitleInfo titleInfo in currentCpsUnitInfo.TitleInfoList)
				{
					// IDs 65535 and 0 are filtered out, matching the per-unit version of this
					// list.
					if(titleInfo.TitleBDID != 65535 && titleInfo.TitleBDID != 0)
					{
						titleList.Add(titleInfo);
					}
				}
			}

			// The helper's result is ignored. If two units share a title ID, the helper fails
			// before clearing, so the list comes back complete but unsorted.
			SortAscendingOrdertTitleBDID(ref titleList);

			return titleList;
		}
		#endregion

		//2008/8/5 Ver0.12追加
		/// <summary>
		/// Key_DataでSKBを使用するかどうかをチェックする
		/// </summary>
		/// <returns></returns>
		public bool IsUseSKBFlag()
		{
			if(this.m_SKB_Number > 0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// レイヤー数変更時に使用　CCIに影響を与えるので呼び出し時には注意すること
		/// </summary>
		/// <returns></returns>
		public bool UpdateTotalNumberOfLayers(byte totalNumberOfLayers)
		{
			// Only 1 and 2 are accepted. Total_Number_of_Layers changes only together with the
			// certificate list, so a call that finds the list already at the requested size
			// returns true and leaves the layer count as it was. Example: with two certificates,
			// passing 2 returns true and changes nothing.
			if(0x2 == totalNumberOfLayers)
			{
				if(1 == ContentCertificateList.Count)
				{
					Total_Number_of_Layers = totalNumberOfLayers;
					ContentCertificate addCCF = new ContentCertificate();
					addCCF.Layer_Number = 1; //Layer_Numberは後で修正されます
					ContentCertificateList.Add(addCCF);
				}

				return true;
			}
			else if(0x1 == totalNumberOfLayers)
			{
				if(2 == ContentCertificateList.Count)
				{
					Total_Number_of_Layers = totalNumberOfLayers;
					// Removing index 1 keeps the first certificate.
					ContentCertificateList.RemoveAt(1);
				}

				return true;
			}
			else
				return false;
		}

		//2008/02/15  Ver 0.16 CPS Unit Numver 採番整合性 修正　CpsUnitを消した時Cps番号を繰り上げる処理
		/// <summary>
		/// CPSユニットを削除した後のCPS Unit Numberの繰り上げ処理
		/// </summary>
		/// <param name="cpsUnitNumber"></param>
		private void UpdateCpsUnitEmptyNumber(int cpsUnitNumber)
		{
			// Decrements every unit from list index cpsUnitNumber-1 onward. This gives numbers
			// 1..n again only while the list is sorted and numbered 1..n before the delete, which
			// is why RemoveCPSUnit removes the unit first.
			for(int i = cpsUnitNumber - 1; i < m_CPSUnitInfoAssetList.Count; i++)
			{
				((CPSUnitInfoAsset)m_CPSUnitInfoAssetList[i]).CpsUnitNo -= 1;
			}
		}

		//2008/02/15  Ver 0.16 CPS Unit Numver 採番整合性 修正　番号順にソートする処理
		/// <summary>
		/// Cpsユニットを番号順にソートする
		/// </summary>
		private void SortCPSUnitInfoAssetList()
		{
			// Rebuilds the list through a table keyed by CpsUnitNo. Hashtable.Add throws on a
			// repeated number before Clear runs, so a failure leaves the list in its old order.
			// Example: numbers 3, 1, 2 come out as 1, 2, 3.
			Hashtable cpsUnitListHashtable = new Hashtable();
			ArrayList cpsUnitListKey = new ArrayList();
			foreach(CPSUnitInfoAsset cpsUnitInfoAsset in m_CPSUnitInfoAssetList)
			{
				cpsUnitListHashtable.Add(cpsUnitInfoAsset.CpsUnitNo, cpsUnitInfoAsset);
				cpsUnitListKey.Add(cpsUnitInfoAsset.CpsUnitNo);
			}
			cpsUnitListKey.Sort();

			m_CPSUnitInfoAssetList.Clear();
			foreach(int cpsUnitNumber in cpsUnitListKey)
			{
				m_CPSUnitInfoAssetList.Add(cpsUnitListHashtable[cpsUnitNumber]);
			}
		}

        //2008/04/23 Ver 0.19 TitleIDのソート処理を追加
		/// <summary>
		/// TitleBDIDを昇順でソートする
		/// </summary>
		/// <param name="titleInfoList"></param>
		public static bool SortAscendingOrdertTitleBDID(ref ArrayList titleInfoList)
		{
			try
			{
				// An empty list returns false without any change, so false does not always mean a
				// failure.
				if(titleInfoList.Count == 0)
					return false;

				Hashtable titleListHashtable = new Hashtable();
				ArrayList titleListKey = new ArrayList();
				foreach(TitleInfo titleInfo in titleInfoList)
				{
					titleListHashtable.Add(titleInfo.TitleBDID, titleInfo);
					titleListKey.Add(titleInfo.TitleBDID);
				}
				titleListKey.Sort();

				// The same list object is cleared and refilled, so callers see the sorted order
				// through any reference they already hold.
				titleInfoList.Clear();
				foreach(int titleBDID in titleListKey)
				{
					titleInfoList.Add(titleListHashtable[titleBDID]);
				}
			}
			catch
			{
				return false;
			}

			return true;
		}
		#endregion


	}

}
