/*
 * Interactive graphics asset built on the graphics base with the IG object type and the
 * interactive graphics encode type. It keeps an ordered list of epoch ids, an AP interval, an
 * optional back color reference and a bit-rate adjustment factor. The AP interval and the bit-rate
 * factor are each flagged when set.
 */
using System.Collections;

namespace QuareTor.Database
{
	public class DbInteractiveGraphics : GraphicsBase
	{
		protected ArrayList m_epochIdList;
		protected ulong m_apInterval;
		protected bool m_apIntervalFlg = false;
		//----- Header reference -----
		protected DbBackColorInfo m_backColorInfo = null;
		
		/// <summary>
		/// Defaults to 1 with its flag false, so GetBitRateAdjustment returns 1 before any set.
		/// Check the flag to tell that default from an explicit 1.
		/// </summary>
		protected float m_bitRateAdjustment = 1f;
		protected bool m_bitRateAdjustmentFlg = false;
		
		public	DbInteractiveGraphics() : base(DbDataObjectType.IG, DbEncodeType.InteractiveGraphics)
		{
			this.m_epochIdList = new ArrayList();
		}

		public void AddEpochIdList(long epochId)
		{
			this.m_epochIdList.Add(epochId);
		}
		
		public ArrayList GetEpochIdList()
		{
			return this.m_epochIdList;
		}
		
		/// <summary>
		/// Replaces the list reference, so later AddEpochIdList calls append to the caller's list.
		/// </summary>
		public void SetEpochIdList(ArrayList epochIdList)
		{
			m_epochIdList = epochIdList;
		}
        
        public void SetAPInterval(ulong apInterval)
        {
             this.m_apInterval = apInterval;
             this.m_apIntervalFlg = true;
        }
        
        public ulong GetAPInterval()
        {
            return this.m_apInterval;
        }
        
        public bool IsAPIntervalFlg()
        {
            return this.m_apIntervalFlg;
        }
        
        public void SetBackColorInfo(DbBackColorInfo backColorInfo)
        {
            this.m_backColorInfo = backColorInfo;
        }
        
        public DbBackColorInfo GetBackColorInfo()
        {
            return this.m_backColorInfo;
        }
        
		public void SetBitRateAdjustment(float bitRateAdjustment)
		{
			this.m_bitRateAdjustment = bitRateAdjustment;
			this.m_bitRateAdjustmentFlg = true;
		}
		
		public float GetBitRateAdjustment()
		{
			return this.m_bitRateAdjustment;
		}
		
		public bool IsBitRateAdjustmentFlg()
		{
			return this.m_bitRateAdjustmentFlg;
		}
	}
}
