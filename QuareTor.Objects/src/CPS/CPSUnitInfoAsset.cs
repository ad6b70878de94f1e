/*
 * Represents one CPS unit: its number, the title entries and clip IDs it owns, its usage-file CCI
 * data, and its copy-permission and retention settings. TitleInfoList holds TitleInfo objects and
 * ClipList holds boxed int IDs, so code that casts entries must match those types. AddClip,
 * RemoveClip and AACSInfoAsset's clip operations set UpdateFlag, while title changes leave it
 * alone. Titles are sorted through AACSInfoAsset's static helper, and AACSInfoAsset renumbers
 * units when one is deleted.
 */
using System;
using System.Collections;

namespace QuareTor.Objects.CPS
{
	public class CPSUnitInfoAsset
	{
		#region メンバ AACSInfoｸﾗｽ
		/// <summary>
		/// Set by the constructor without checks. AACSInfoAsset.AddCPSUnit rejects 0, and
		/// RemoveCPSUnit decrements this number when an earlier unit is deleted.
		/// </summary>
		private int m_CpsUnitNo;

		private ArrayList m_TitleInfoList = new ArrayList();

		//Clip CPI dir以下　.clpi 吟味
		private ArrayList m_ClipList =  new ArrayList();

		private CPSUnitUsageFile m_CPSUnitUsageFile = new CPSUnitUsageFile();

		private DefineCpsValue.Copy_permission_indicator m_CopyPermissionIndicator = DefineCpsValue.Copy_permission_indicator.Encrypted;

		private DefineCpsValue.RetentionMoveMode m_RetentionMoveMode = DefineCpsValue.RetentionMoveMode.Not_Retention_Move_Mode;

		private DefineCpsValue.RetentionState m_RetentionState = DefineCpsValue.RetentionState.Ninety_Minutes;

		private bool m_EncriptedFlag = false;

		// 2008/04/30 Ver 0.20 .cpsファイル 改訂時に再生する処理を追加 
		//アップデートフラグ UpdateFlag
		private bool m_updateFlag = true;

		//2008/02/15  Ver 0.16 CPS Unit Numver 採番整合性 修正
		//Constructorは主要なパラメータを引数とする
		#region CtorDtor AACSInfoPermanenceｸﾗｽ
		public CPSUnitInfoAsset(int cpsUnitNo)
		{
			m_CpsUnitNo = cpsUnitNo;
		}
		#endregion
		#endregion

		#region プロパティ

		#region プロパティ AACSInfoPermanenceｸﾗｽ
		public int CpsUnitNo
		{
			get{return m_CpsUnitNo;}
			set{m_CpsUnitNo = value;}
		}

		public ArrayList TitleInfoList
		{
			get{return m_TitleInfoList;}
			set{m_TitleInfoList = value;}
		}

		public ArrayList ClipList
		{
			get{return m_ClipList;}
			set{m_ClipList = value;}
		}
		public DefineCpsValue.Copy_permission_indicator CopyPermissionIndicator
		{
			get{return m_CopyPermissionIndicator;}
			set{m_CopyPermissionIndicator = value;}
		}

		public DefineCpsValue.RetentionMoveMode RetentionMoveMode
		{
			get{return m_RetentionMoveMode;}
			set{m_RetentionMoveMode = value;}
		}

		public DefineCpsValue.RetentionState RetentionState
		{
			get{return m_RetentionState;}
			set{m_RetentionState = value;}
		}
			
		public bool UpdateFlag
		{
			get{return m_updateFlag;}
			set{m_updateFlag = value;}
		}

		//追加　2008/8/5　Ver0.12
		public CPSUnitUsageFile CPSUnitUsageFile
		{
			get{return m_CPSUnitUsageFile;}
			set{m_CPSUnitUsageFile = value;}
		}

			
		//EncriptedFlag式変更 2008/7/15 Ver0.10
		/// <summary>
		/// CPSユニットが暗号化されているかどうかを判定するフラグ
		/// </summary>
		public bool EncriptedFlag
		{
			get{return m_EncriptedFlag; }
			set{m_EncriptedFlag = value; }
		}
		#endregion

		#endregion

		#region 公開メソッド

		#region 公開メソッド AACSInfoPermanenceｸﾗｽ
		#region *** 情報取得 ***********************************************
		/// <summary>
		/// Title件数取得
		/// </summary>
		/// <returns></returns>
		public int GetTitleNumExceptTM_FP()
		{
			//タイトル件数取得(TM_FP除く)
			int tmFpCount = 0;
			// Entries with ID 65535 or 0 are counted and subtracted. Example: IDs 0, 1, 2 and
			// 65535 give 4 - 2 = 2.
			foreach(TitleInfo titleInfo in m_TitleInfoList)
			{
				if(titleInfo.TitleBDID == 65535 || titleInfo.TitleBDID == 0)
				{
					tmFpCount++;
				}
			}
			int titleNum = m_TitleInfoList.Count - tmFpCount;

			return titleNum;
		}

		/// <summary>
		/// Clip件数取得
		/// </summary>
		/// <returns></returns>
		public int GetClipNum()
		{
			return m_ClipList.Count;
		}

		/// <summary>
		/// TitleID取得
		/// </summary>
		/// <returns></returns>
		public ArrayList GetTitleInfoListExceptTM_FP()
		{
			ArrayList titleList = new ArrayList();
			foreach(TitleInfo titleInfo in m_TitleInfoList)
			{
				if(titleInfo.TitleBDID != 65535 && titleInfo.TitleBDID != 0)
				{
					titleList.Add(titleInfo);
				}
			}

			// The helper's result is ignored. An empty list stays empty, and repeated IDs leave
			// the list unsorted.
			AACSInfoAsset.SortAscendingOrdertTitleBDID(ref titleList);

			return titleList;
		}

		#endregion

		#region *** 情報更新 ***********************************************
		/// <summary>
		/// Title追加
		/// </summary>
		/// <param name="titleBDID"></param>
		/// <param name="titleType"></param>
		/// <returns></returns>
		public bool AddTitle(int titleBDID, DefineCpsValue.TypeOfTitle titleType)
		{
			// Rejects a repeated ID. Unlike AddClip, it does not set UpdateFlag.
			foreach(TitleInfo titleInfo in m_TitleInfoList)
			{
				//同タイトル存在チェック
				if(titleInfo.TitleBDID == titleBDID)
				{
					return false;
				}
			}

			TitleInfo titleInfoAdd = new TitleInfo();
			titleInfoAdd.TitleBDID = titleBDID;
			titleInfoAdd.TitleType = titleType;
			m_TitleInfoList.Add(titleInfoAdd);

			return true;
		}

		/// <summary>
		/// Cilp追加
		/// </summary>
		/// <param name="clipBDID"></param>
		/// <returns></returns>
		public bool AddClip(int clipBDID)
		{
			foreach(int id in m_ClipList)
			{
				//同Clip存在チェック
				if(id == clipBDID)
				{
					return false;
				}
			}

			// UpdateFlag is set only when a clip is actually added.
			m_ClipList.Add(clipBDID);
			this.UpdateFlag = true;
			return true;
		}

		/// <summary>
		/// Title削除
		/// </summary>
		/// <param name="titleBDID"></param>
		/// <returns></returns>
		public bool RemoveTitle(int titleBDID)
		{
			bool ret = false;

			int removeNum = 0;
			// removeNum equals i at the break, so it is the index of the first matching entry. It
			// is not used when nothing matches.
			for(int i=0; i<m_TitleInfoList.Count; ++i)
			{
				if(titleBDID == ((TitleInfo)m_TitleInfoList[i]).TitleBDID)
				{
					ret = true;
					break;
				}
				removeNum++;
			}
			if(ret)
				m_TitleInfoList.RemoveAt(removeNum);

			return ret;
		}

		/// <summary>
		/// Clip削除
		/// </summary>
		/// <param name="clipBDID"></param>
		/// <returns></returns>
		public bool RemoveClip(int clipBDID)
		{
			bool ret = false;

			int removeNum = 0;
			for(int i=0; i<this.ClipList.Count; ++i)
			{
				// The cast requires every entry to be a boxed int; an entry of any other type
				// throws InvalidCastException.
				if(clipBDID == (int)m_ClipList[i])
				{
					ret = true;
					break;
				}
				removeNum++;
			}
			if(ret)
				m_ClipList.RemoveAt(removeNum);
			// Set even when no clip matched, so a removal that finds nothing still marks the unit
			// updated.
			this.UpdateFlag = true;
			return ret;
		}

		/// <summary>
		/// ClipBDIDを昇順でソートする
		/// </summary>
		public bool SortClipBDIDAscendingOrder()
		{
			try
			{
				// Uses the default comparer, so entries of mixed types throw and the method
				// returns false.
				m_ClipList.Sort();
			}
			catch
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// TitleBDIDを昇順でソートする
		/// </summary>
		public bool SortTitleBDIDAscendingOrder()
		{
			bool ret = true;
			try
			{
				// Sorts a shallow copy and installs it as the new list, so a TitleInfoList
				// reference taken earlier keeps the old order. An empty list returns false.
				// Repeated IDs make the helper fail before it clears the copy, and the unsorted
				// copy is still installed.
				ArrayList titleInfoList = (ArrayList)this.TitleInfoList.Clone();

				ret = AACSInfoAsset.SortAscendingOrdertTitleBDID(ref titleInfoList);

				this.TitleInfoList = titleInfoList;
			}
			catch
			{
				return false;
			}

			return ret;
		}
		#endregion
		#endregion

		#endregion
	}
}
