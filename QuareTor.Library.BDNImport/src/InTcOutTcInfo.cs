/*
 * Pairs an in time and an out time, both starting at 0, with a SortedList of event indexes that
 * keeps its keys in order. All members are plain get/set pairs.
 */
using System.Collections;

namespace QuareTor.Library.BDNImport
{
	/// <summary>
	/// InTcOutTcInfo の概要の説明です。
	/// </summary>
	public class InTcOutTcInfo
	{
		private ulong m_InTc = 0;
		private ulong m_OutTc = 0;
		// InやOutTcに属するイベントのEventIndexを保持する
		private SortedList m_EventIndexList = new SortedList();

		public ulong InTc
		{
			get
			{
				return m_InTc;
			}
			set
			{
				m_InTc = value;
			}
		}
		
		public ulong OutTc
		{
			get
			{
				return m_OutTc;
			}
			set
			{
				m_OutTc = value;
			}
		}

		public SortedList EventIndexList
		{
			get
			{
				return m_EventIndexList;
			}
			set
			{
				m_EventIndexList = value;
			}
		}
	}
}
