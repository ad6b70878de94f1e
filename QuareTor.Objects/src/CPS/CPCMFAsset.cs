/*
 * Carries the copy-protection table settings for the disc: a table version string, a unique ID,
 * the protection mode, a BCA flag and a region code, with AACS mode and RegionA as defaults.
 * Initialize fills the unique ID from the local clock. UpdateFlag starts true and changes only
 * through its setter.
 */
using System;

namespace QuareTor.Objects.CPS
{
	public class CPCMFAsset
	{
		private string m_cptblVer = "0920";

		private string m_uniqueID = "";

		private DefineCpsValue.CP_Mode m_cpMode = DefineCpsValue.CP_Mode.use_AACS;

		private DefineCpsValue.BCAFlag m_BcaFlag = DefineCpsValue.BCAFlag.No_PMSN;

		private DefineCpsValue.RegionCode m_RegionCode = DefineCpsValue.RegionCode.RegionA;

		// 2008/04/30 Ver 0.20 .cpsファイル 改訂時に再生する処理を追加 
		//アップデートフラグ UpdateFlag
		private bool m_updateFlag = true;
		#region Constructor
		public CPCMFAsset(){}
		#endregion

		#region Property
		public string CptblVer
		{
			get{return m_cptblVer;}
			set{m_cptblVer = value;}
		}

		public string UniqueID
		{
			get{return m_uniqueID;}
			set{m_uniqueID = value;}
		}

		public DefineCpsValue.CP_Mode CpMode
		{
			get{return m_cpMode;}
			set{m_cpMode = value;}
		}

		public DefineCpsValue.BCAFlag BCA_Flag
		{
			get{return m_BcaFlag;}
			set{m_BcaFlag = value;}
		}

		public DefineCpsValue.RegionCode RegionCode
		{
			get{return m_RegionCode;}
			set{m_RegionCode = value;}
		}

		// 2008/04/30 Ver 0.20 .cpsファイル 改訂時に再生する処理を追加 
		/// <summary>
		/// アップデートフラグ
		/// </summary>
		public bool UpdateFlag
		{
			get{return m_updateFlag;}
			set{m_updateFlag = value;}
		}

		#endregion

		#region Method
		/// <summary>
		/// UniqueIDを生成する
		/// </summary>
		public void Initialize()
		{
			// Builds a 32-character ID: 15 zeros, then the year as 4 digits, month, day, hour,
			// minute and second as 2 digits each, and milliseconds as 3 digits, all from local
			// time. Any exception is swallowed, leaving UniqueID at its previous value.
			try
			{
				//推奨値生成
				string uniqueId = new string('0',15);
				uniqueId = uniqueId + DateTime.Now.Year.ToString("d4");
				uniqueId = uniqueId + DateTime.Now.Month.ToString("d2");
				uniqueId = uniqueId + DateTime.Now.Day.ToString("d2");
				uniqueId = uniqueId + DateTime.Now.Hour.ToString("d2");
				uniqueId = uniqueId + DateTime.Now.Minute.ToString("d2");
				uniqueId = uniqueId + DateTime.Now.Second.ToString("d2");
				uniqueId = uniqueId + DateTime.Now.Millisecond.ToString("d3");
				this.UniqueID = uniqueId;
			}
			catch
			{}
		}
		#endregion
	}
}
