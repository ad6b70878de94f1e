/*
 * Collects group units, each a numbered set of file ids tagged with a type byte that is fixed at
 * construction: SequenceUnit passes 0 and InterleaveUnit passes 1. The file id list, the group id
 * and the outer unit list each carry a flag that becomes true on the first set and is never
 * cleared.
 */
namespace QuareTor.Database
{
	using System.Collections;

	/// <summary>
	/// インターリーブファイル情報レイアウトクラス
    /// </summary>
	public class InterleaveGroupingStruct : DbLayoutObjectBase
	{
		protected ArrayList m_groupUnit;
		protected bool m_groupUnitFlg;
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public InterleaveGroupingStruct()
		{
			m_groupUnit = new ArrayList();
			m_groupUnitFlg = false;
		}
		/// <summary>
		/// GroupUnitリスト設定処理
		/// </summary>
        /// <remarks>
        /// GroupUnitリストを設定する
        /// </remarks>
		/// <param name="groupUnit"></param>
		public void SetGroupUnit(GroupUnit groupUnit)
		{
			m_groupUnit.Add(groupUnit);
			m_groupUnitFlg = true;
		}
		/// <summary>
		/// GroupUnitリスト取得処理
		/// </summary>
        /// <remarks>
        /// GroupUnitリストを取得する
        /// </remarks>
		/// <returns></returns>
		public ArrayList GetGroupUnit()
		{
			return m_groupUnit;
		}
		/// <summary>
		/// 指定状態取得処理
		/// </summary>
        /// <remarks>
        /// 指定状態を取得する
        /// </remarks>
		/// <returns></returns>
		public bool IsGroupUnitFlg()
		{
			return m_groupUnitFlg;
		}
	}
	
	public class GroupUnit
	{
		protected byte interleaveGroupType;
		protected uint groupId;
		protected ArrayList fileIdList;
		protected bool groupIdFlg;
		protected bool fileIdListFlg;
		/// <summary>
		/// The type cannot change later, so a unit's kind is decided when it is built, and callers
		/// can read it through GetInterleaveGroupType instead of testing the subclass.
		/// </summary>
		public GroupUnit(byte interleaveGroupType)
		{
			this.interleaveGroupType = interleaveGroupType;
			fileIdList = new ArrayList ();
			fileIdListFlg = false;
		}
		public byte GetInterleaveGroupType()
		{
			return interleaveGroupType;
		}
		public void SetGroupId(uint groupId)
		{
			this.groupId = groupId;
			groupIdFlg = true;
		}
		public uint GetGroupId()
		{
			return groupId;
		}
		public bool IsGroupIdFlg()
		{
			return groupIdFlg;
		}
		/// <summary>
		/// Appends one file id, keeping insertion order and allowing duplicates; each element is
		/// stored as a boxed uint.
		/// </summary>
		public void SetFileIdList(uint fileId)
		{
			fileIdList.Add(fileId);
			fileIdListFlg = true;
		}
		public ArrayList GetFileIdList()
		{
			return fileIdList;
		}
		public bool IsFileIdListFlg()
		{
			return fileIdListFlg;
		}
	}
	public class SequenceUnit : GroupUnit
	{
		public SequenceUnit() : base(0)
		{
		}
	}
	public class InterleaveUnit : GroupUnit
	{
		public InterleaveUnit() : base(1)
		{
		}
	}
}
