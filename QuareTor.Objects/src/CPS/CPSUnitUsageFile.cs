/*
 * Holds a CPS unit's usage-file data: primary and secondary CCI loop counts, defaulting to 1 and
 * 0, and a list of CCIandOtherInfo entries. The counts are plain fields. AddCCIAndOtherInfo
 * appends to the list without changing them, so the caller must keep the counts in line with the
 * list length.
 */
using System.Collections;


namespace QuareTor.Objects.CPS
{
	public class CPSUnitUsageFile
	{
		//2008/08/05 Ver0.12 AACS用に修正
		private ushort m_NumberOfPrimaryCCILoops = 0x0001;

		private ushort m_NumberOfSecondaryCCILoops = 0x0000;

		private ArrayList m_CCIAndOtherInfoList = new ArrayList();

		#region property
		public ushort NumberOfPrimaryCCILoops
		{
			get{return m_NumberOfPrimaryCCILoops;}
			set{m_NumberOfPrimaryCCILoops = value;}
		}

		public ushort NumberOfSecondaryCCILoops
		{
			get{return m_NumberOfSecondaryCCILoops;}
			set{m_NumberOfSecondaryCCILoops = value;}
		}
		//
		// CCIAndOtherInfoList戻ってきた直後にキャストしなくては
		//　class BasicCCIForAACS：CCIandOtherInfoといった使い方してる。
		//
		public ArrayList CCIAndOtherInfoList
		{
			get{return m_CCIAndOtherInfoList;}
			set{m_CCIAndOtherInfoList = value;}
		}
		#endregion

		//2008/08/05 Ver0.12追加
		/// <summary>
		/// CCIAndOtherInfoList(UnitUsageFile用)にCCIandOtherInfo型のインスタンスを追加する
		/// </summary>
		/// <param name="cciandOtherInfo"></param>
		public void AddCCIAndOtherInfo(CCIandOtherInfo cciandOtherInfo)
		{
			this.m_CCIAndOtherInfoList.Add(cciandOtherInfo);
		}


	}
}
