/*
 * Carries the display start and end times of a presentation-graphics page, defaulting to 0 and
 * 90000. The StartTime and EndTime setters refuse values above 2^33 − 1, while the StartTimeDB and
 * EndTimeDB properties write the same fields without that check. CheckTime requires the start to
 * come before the end.
 */
using System;
using QuareTor.Objects.Asset;
using QuareTor.Common;
using QuareTor.Common.Exceptions;
using QuareTor.Resource;

namespace QuareTor.Objects.Asset
{
	[Serializable]
	public class PGPage : GraphAsset.DataAsset
	{
		UInt64 m_lStartTime = 0;	// 表示開始時刻
		UInt64 m_lEndTime = 90000;	// 表示終了時刻

	//	===============================================================
	//	Create/Destroy
	//	---------------------------------------------------------------
		public PGPage(Int64 lID, string strName)
			: base(lID, strName)
		{
			if (strName == null)
			{
				this.Name = "Page#" + lID.ToString();
			}
			this.ObjectType = ObjectType.PGPage;
		}

		public PGPage(Int64 lID, string strName, UInt64 lStartTime, UInt64 lEndTime)
			: this(lID, strName)
		{
			// Goes through the checked setters, so an out-of-range time throws from this
			// constructor.
			StartTime = lStartTime;
			EndTime = lEndTime;
		}

	//	===============================================================
	//	Properties
	//	---------------------------------------------------------------

		public UInt64 StartTime
		{
			get
			{
				return m_lStartTime;
			}
			set
			{
				if (value > 8589934591) 
				{
					throw new MaxOverException(string.Format(MessageResourceAccessor.GetMessage("OverMax_LessThan33bits"), value)); //"ＰＴＳは33bit以下"
				}
				m_lStartTime = value;
			}
		}

		public UInt64 EndTime
		{
			get
			{
				return m_lEndTime;
			}
			set
			{
				if (value > 8589934591) 
				{
					throw new MaxOverException(string.Format(MessageResourceAccessor.GetMessage("OverMax_LessThan33bits"), value)); //"ＰＴＳは33bit以下"
				}
				m_lEndTime = value;
			}
		}

	//	===============================================================
	//	Public Operations
	//	---------------------------------------------------------------
		public bool CheckTime()
		{
			// Equal times fail the check: 90000 to 90000 gives false, while 0 to 90000 gives true.
			if (m_lStartTime >= m_lEndTime)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Writes the same field as StartTime, but without the 33-bit check.
		/// </summary>
		public UInt64 StartTimeDB
		{
			get
			{
				return m_lStartTime;
			}
			set
			{
				m_lStartTime = value;
			}
		}

		public UInt64 EndTimeDB
		{
			get
			{
				return m_lEndTime;
			}
			set
			{
				m_lEndTime = value;
			}
		}
    }
}
