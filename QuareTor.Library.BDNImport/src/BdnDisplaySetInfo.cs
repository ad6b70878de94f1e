/*
 * Holds one display set's start and end times, two effect lists kept as untyped ArrayLists, and a
 * minimum interval. Every member is a plain get/set pair with no checks, so callers may fill and
 * read it in any order.
 */
using System.Collections;

namespace QuareTor.Library.BDNImport
{
	/// <summary>
	/// Summary description for BDN_DisplaySetInfo.
	/// BDNInfoXMLから、展開したDisplaySetStart,DisplaySetEndTime,EffectList1,EffectList2を保持する
	/// </summary>
	public class BdnDisplaySetInfo
	{
		public BdnDisplaySetInfo()
		{
		}

		private ulong m_StartTime = 0;

		public ulong StartTime
		{
			get {return m_StartTime;}
			set {m_StartTime = value;}
		}

		private ulong m_EndTime   = 0;
		
		public ulong EndTime
		{
			get {return m_EndTime;}
			set {m_EndTime = value;}
		}

		private ArrayList m_EffectList1 = new ArrayList();

		public ArrayList EffectList1
		{
			get
			{
				return m_EffectList1;
			}
			set
			{
				m_EffectList1 = value;
			}
		}

		private ArrayList m_EffectList2 = new ArrayList();

		public ArrayList EffectList2
		{
			get
			{
				return m_EffectList2;
			}
			set
			{
				m_EffectList2 = value;
			}
		}

		/// <summary>
		/// Starts at 3600, written as 60*60; the setter accepts any value, including zero.
		/// </summary>
		private ulong m_MinimumInterval = 60*60;  // どんな場合でも60分
		public ulong MinimumInterval
		{
			get{return m_MinimumInterval;}
			set{m_MinimumInterval = value;}
		}
	}
}
