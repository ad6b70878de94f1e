using System;
using System.Collections;

namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// 通番の払い出し。0 から InitIdStatus で指定した最大IDまでのうち、
	/// 使用済みでない最小のIDを払い出す。払い出したIDは使用済みになる。
	/// </summary>
	public class NumberingMng
	{
		/// <summary> 払い出せる最大ID </summary>
		private ulong m_maxId;
		/// <summary> 使用済みID </summary>
		private Hashtable m_usedIds = new Hashtable();

		/// <summary>
		/// 最大IDを設定し、使用済みIDをクリアする
		/// </summary>
		/// <param name="maxId">払い出せる最大ID</param>
		public void InitIdStatus(ulong maxId)
		{
			m_maxId = maxId;
			m_usedIds.Clear();
		}

		/// <summary>
		/// IDを使用済みにする
		/// </summary>
		/// <param name="id">使用済みのID</param>
		public void UpdateUsedId(long id)
		{
			m_usedIds[id] = true;
		}

		/// <summary>
		/// 未使用の最小IDを払い出す
		/// </summary>
		/// <returns>払い出したID。空きがなければ -1</returns>
		public long GetNewId()
		{
			for (ulong id = 0; id <= m_maxId; id++)
			{
				if (!m_usedIds.ContainsKey((long)id))
				{
					m_usedIds[(long)id] = true;
					return (long)id;
				}
			}
			return -1;
		}
	}
}
