using System;
using System.Collections;
using System.Xml.Serialization;
using QuareTor.Common.Exceptions;
using QuareTor.Common;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Asset.GraphAsset;
using QuareTor.Resource;

namespace QuareTor.Objects.Asset
{
	/// <summary>
	/// IGPGAsset의 Epoch 자료형을 표현한 Class.
	/// </summary>
	[Serializable]
	public class IGPGEpoch : GraphAsset.DataAsset
	{	
		/// <summary>
		/// Timeline상에 등록된 DisplaySet 배열
		/// </summary>
		protected ArrayList m_bDispSets = null;
		
		/// <summary>
		/// 주어진 ID와 장치 이름으로 IGPGEpoch을 생성함.
		/// </summary>
		/// <param name="lID">장치 ID. 장치의 고유한 식별자.</param>
		/// <param name="strName">장치 이름</param>
		public IGPGEpoch(long lID, String strName) : base(lID, strName)
		{			
		}
						
		/// <summary>
		/// Timeline에 등록된 DisplaySet 배열.
		/// </summary>
		public virtual ArrayList DisplaySets
		{
			// Returns null until the setter or one of the add, insert or clear methods has created
			// the list.
			get { return m_bDispSets; }
			set 
			{ 
				// Null is rejected here, so the list can only be replaced with another list, never
				// reset to null.
				if (value == null)
				{
					throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_CanNotBeNull"));
				}

				m_bDispSets = value; 
			}
		}		
				
		/// <summary>
		/// 주어진 DisplaySet Name과 일치하는 DisplaySet 클래스 객체를 찾아서 반환한다.
		/// </summary>
		/// <param name="strDisplaySetName">찾으려는 DisplaySet 이름</param>
		/// <returns>일치하는 DisplaySet</returns>
		public IGPGDisplaySet GetNamedDisplaySet(String strDisplaySetName)
		{
			// The "as" cast yields null both when no child has the name and when the match is not
			// an IGPGDisplaySet.
			return FindNamedChild(m_bDispSets, strDisplaySetName) as IGPGDisplaySet;
		}

		/// <summary>
		/// 이 Epoch컨테이너에 속하는 DisplaySet의 개수
		/// </summary>
		public virtual Int32 NumberOfDisplaySets				
		{
			// Throws NullReferenceException if nothing has yet created the list.
			get	{	return m_bDispSets.Count;	}
		}
		
		/// <summary>
		/// 이 Epoch컨테이너에 속하는 DisplaySet 리스트로부터 주어진 ID와 같은 DisplaySet을 삭제함.
		/// </summary>
		/// <param name="lID">unique ID</param>
		/// <returns>ID와 일치되는 Asset을 찾아서 삭제했으면 true, 그렇지 않으면 false 리턴</returns>
		public virtual bool RemoveDisplaySetByAssetID(long lID)
		{
			// The removal is delegated to SortByAsset and its result is returned as it comes back.
			return SortByAsset.RemoveItemByAssetID(lID, m_bDispSets);
		}

		/// <summary>
		/// 이 Epoch컨테이너 뒤에 DisplaySet을 추가함.
		/// </summary>
		/// <param name="dispSet">추가하고자 하는 DisplaySet</param>
		/// <returns>DisplaySet이 정상적으로 추가됐으면 true, 그렇지 않으면 false</returns>
		public virtual bool AddDisplaySet(IGPGDisplaySet dispSet)
		{
			// Null is refused so the list never holds a null entry through this path.
			if (dispSet == null)
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}

			// The list is created on first use, so adding works on a fresh epoch.
			if (m_bDispSets == null)
			{
				m_bDispSets = new ArrayList();
			}

			// Always appends at the end; duplicates are not checked, and the return is always
			// true.
			m_bDispSets.Add(dispSet);
			return true;
		}

		/// <summary>
		/// 이 Epoch컨테이너 뒤에 DisplaySet을 추가함.
		/// </summary>
		/// <param name="dispSets">추가하고자 하는 DisplaySet</param>
		/// <returns>DisplaySet이 정상적으로 추가됐으면 true, 그렇지 않으면 false</returns>
		public virtual bool AddDisplaySets(IGPGDisplaySet[] dispSets)
		{
			// Individual null elements are not checked and are appended as they are.
			if (dispSets == null)
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}

			// An empty array leaves the list untouched, and still null if it was never created.
			for (int i=0; i< dispSets.Length; i++)
			{
				if (m_bDispSets == null)
				{
					m_bDispSets = new ArrayList();
				}

				m_bDispSets.Add(dispSets[i]);
			}

			return true;
		}

		/// <summary>
		/// 이 Epoch컨테이너 뒤에 DisplaySet을 추가함.
		/// </summary>
		/// <param name="arydispSets">추가하고자 하는 DisplaySet</param>
		/// <returns>DisplaySet이 정상적으로 추가됐으면 true, 그렇지 않으면 false</returns>
		public virtual bool AddDisplaySets(ArrayList arydispSets)
		{
			if (arydispSets == null)
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}

			// Elements are appended as plain objects, so any type can enter the list through this
			// overload.
			for (int i=0; i< arydispSets.Count; i++)
			{
				if (m_bDispSets == null)
				{
					m_bDispSets = new ArrayList();
				}

				m_bDispSets.Add(arydispSets[i]);
			}

			return true;
		}

		/// <summary>
		/// 이 Epoch컨테이너에 주어진 위치에 DisplaySet을 삽입함.
		/// </summary>
		/// <param name="nPos">삽입하고자 하는 DisplaySet의 위치</param>
		/// <param name="dispSet">삽입하고자 하는 DisplaySet</param>
		/// <returns>DisplaySet이 정상적으로 삽입됐으면 true, 그렇지 않으면 false</returns>
		public virtual bool InsertDisplaySet(Int32 nPos, IGPGDisplaySet dispSet)
		{
			if (dispSet == null)
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}

			if (m_bDispSets == null)
			{
				m_bDispSets = new ArrayList();
			}

			// Count itself is allowed, so inserting at Count appends; with 3 entries, 0 to 3 are
			// valid.
			if  (nPos < 0 || nPos > m_bDispSets.Count)
			{
				throw new OutOfRangeException(String.Format(MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), m_bDispSets.Count, nPos));
			}

			m_bDispSets.Insert(nPos, dispSet);
			return true;
		}

		/// <summary>
		/// 이 Epoch컨테이너에 주어진 위치의 DisplaySet을 삭제함.
		/// </summary>
		/// <param name="nPos">삭제하고자 하는 DisplaySet의 위치</param>
		/// <returns>DisplaySet이 정상적으로 삭제됐으면 true, 그렇지 않으면 false</returns>
		public virtual bool RemoveDisplaySet(Int32 nPos)
		{
			// Throws NullReferenceException before the range check if the list was never created.
			if  (nPos < 0 || nPos > m_bDispSets.Count -1)
			{
				throw new OutOfRangeException(String.Format(MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), m_bDispSets.Count -1 , nPos));
			}

			m_bDispSets.RemoveAt(nPos);
			return true;
		}
		
		/// <summary>
		/// 이 Epoch컨테이너에 주어진 위치에서 개수만큼 DisplaySet을 삭제함.
		/// </summary>
		/// <param name="nPos">삭제하고자 하는 DisplaySet의 위치</param>
		/// <param name="nCount">삭제하고자 하는 DisplaySet의 개수</param>
		/// <returns>DisplaySet이 정상적으로 삭제됐으면 true, 그렇지 않으면 false</returns>
		public virtual bool RemoveDisplaySets(Int32 nPos, Int32 nCount)
		{

			// nCount is not checked for a negative value; at Count 5, nPos 3 with nCount 2 passes,
			// but nCount 3 does not.
			if  (nPos < 0 || nPos > m_bDispSets.Count -1 || nPos + nCount > m_bDispSets.Count)
			{
				throw new OutOfRangeException(String.Format(MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), m_bDispSets.Count -1 , nPos));
			}

			m_bDispSets.RemoveRange(nPos, nCount);
			return true;
		}
		
		/// <summary>
		/// 모든 DisplaySet을 삭제함.
		/// </summary>
		/// <returns>DisplaySet이 정상적으로 삭제됐으면 true, 그렇지 않으면 false</returns>
		public virtual bool ClearDisplaySets()
		{
			// Clearing a never-created list creates an empty one, so Count is safe afterwards.
			if (m_bDispSets == null)
			{
				m_bDispSets = new ArrayList();
			}
			else 
			{
				m_bDispSets.Clear();
			}

			return true;
		}	
	}

	/// <summary>
	/// IGPGAsset의 DISPLAYSET 자료형을 표현한 Class.
	/// </summary>
	[Serializable]
	public class IGPGDisplaySet : GraphAsset.DataAsset
	{
		/// <summary>
		/// 스무스 스크롤링 효과를 지원할 수 있는 epoch인지 여부를 표현한다.
		/// </summary>
		protected	EpochFlag	m_bEpochFlag = EpochFlag.NormalCase;
				
		/// <summary>
		/// IGPGDisplaySet 자료형을 초기화함.
		/// </summary>
		/// <param name="lID">장치 ID. 장치의 고유한 식별자.</param>
		/// <param name="strName">장치 이름</param>
		public IGPGDisplaySet(long lID, String strName, EpochFlag fEpochFlag) : base(lID, strName)
		{	
			// EpochFlag and EpochFlagDB share this one field.
			m_bEpochFlag = fEpochFlag;
		}
		
		/// <summary>
		/// 스무스 스크롤링 효과를 지원할 수 있는 epoch인지를 표현한다.
		/// </summary>
		public virtual EpochFlag EpochFlag
		{
			get { return m_bEpochFlag; }
			set { m_bEpochFlag = value; }
		}
		
		/// <summary>
		/// DB에서 읽고 저장하기 위한 EpochFlag
		/// </summary>
		public virtual EpochFlag EpochFlagDB
		{
			// Same field as EpochFlag; the DB path reads and writes through this property.
			get	{ return m_bEpochFlag; }
			set { m_bEpochFlag = value; }
		}	
	}
}
