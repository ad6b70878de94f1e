/*
 * Holds usage-rule data for a CPS unit in two [Serializable] classes. DbCPSUnitUsageFile keeps
 * primary and secondary CCI loop counts and a list of DbBasicCCIForAACS entries. Each
 * DbBasicCCIForAACS keeps the type, version, data length and byte-sized control values of one
 * entry. Formatter-based serialization writes every field, flags included, and restores them
 * unchanged. The loop counts and the list length are stored separately, and nothing keeps them
 * equal.
 */
using System;
using System.Collections;
using QuareTor.Resource;

namespace QuareTor.Database
{
	/// <summary>
	/// DbCPSUnitUsageFile の概要の説明です。
	/// DB登録用
	/// </summary>
	[Serializable]
	public class DbCPSUnitUsageFile
	{
		#region メンバー変数
		/// <summary>
		/// ushort, so each count is limited to 0 through 65535, and it is never compared with the
		/// number of list entries.
		/// </summary>
		protected ushort				m_numberOfPrimaryCCILoops;
		protected ushort				m_numberOfSecondaryCCILoops;
		/// <summary>
		/// Holds DbBasicCCIForAACS entries in insertion order; serializing the ArrayList requires
		/// every element to be serializable, which DbBasicCCIForAACS is marked as.
		/// </summary>
		protected ArrayList				m_basicCCIForAACSList;
		protected bool					m_numberOfPrimaryCCILoopsFlg;
		protected bool					m_numberOfSecondaryCCILoopsFlg;
		#endregion

		#region コンストラクタ、デストラクタ
		public DbCPSUnitUsageFile()
		{
			m_basicCCIForAACSList = new ArrayList();
			m_numberOfPrimaryCCILoopsFlg = false;
			m_numberOfSecondaryCCILoopsFlg = false;
		}
		#endregion

		#region メソッド

		//
		// プライマリーCCIループ数を返す
		//
		public ushort GetNumberOfPrimaryCCILoops()
		{
			return m_numberOfPrimaryCCILoops;
		}
		/// <summary>
		/// SetNumberOfPrimaryCCILoops(0) marks the count as set; a fresh object also reads 0, but
		/// its IsNumberOfPrimaryCCILoopsFlg is false.
		/// </summary>
		public void SetNumberOfPrimaryCCILoops( ushort numberOfPrimaryCCILoops )
		{
			m_numberOfPrimaryCCILoops = numberOfPrimaryCCILoops;
			m_numberOfPrimaryCCILoopsFlg = true;
		}
		public bool IsNumberOfPrimaryCCILoopsFlg()
		{
			return m_numberOfPrimaryCCILoopsFlg;
		}

		//
		// セカンダリCCIループ数を返す
		//
		public ushort GetNumberOfSecondaryCCILoops()
		{
			return m_numberOfSecondaryCCILoops;
		}
		public void SetNumberOfSecondaryCCILoops( ushort numberOfSecondaryCCILoops )
		{
			m_numberOfSecondaryCCILoops = numberOfSecondaryCCILoops;
			m_numberOfSecondaryCCILoopsFlg = true;
		}
		public bool IsNumberOfSecondaryCCILoopsFlg()
		{
			return m_numberOfSecondaryCCILoopsFlg;
		}

		//
		// AACS用基本CCIリストを返す
		//
		public ArrayList GetBasicCCIForAACSList()
		{
			// Returns the list itself, so callers can add entries without going through
			// AddBasicCCIForAACSList.
			return m_basicCCIForAACSList;
		}
		public void AddBasicCCIForAACSList( DbBasicCCIForAACS basicCCIForAACS )
		{
			m_basicCCIForAACSList.Add( basicCCIForAACS );
		}
		#endregion
	}

	/// <summary>
	/// DbBasicCCIForAACS の概要の説明です。
	/// </summary>
	[Serializable]
	public class DbBasicCCIForAACS
	{
		#region メンバー変数
		/// <summary>
		/// Type and data length are signed ints and version is a ushort; the byte fields below hold
		/// 0 through 255, and no setter checks any range.
		/// </summary>
		protected int				m_cciAndOtherInfoType;
		protected ushort			m_cciAndOtherInfoVersion;
		protected int				m_cciAndOtherInfoDataLength;
		protected byte				m_digitalOnlyToken;
		protected byte				m_epn;
		protected byte				m_cci;
		protected byte				m_imageConstraintToken;
		protected byte				m_aps;
		protected bool				m_cciAndOtherInfoTypeFlg;
		protected bool				m_cciAndOtherInfoVersionFlg;
		protected bool				m_cciAndOtherInfoDataLengthFlg;
		protected bool				m_digitalOnlyTokenFlg;
		protected bool				m_epnFlg;
		protected bool				m_cciFlg;
		protected bool				m_imageConstraintTokenFlg;
		protected bool				m_apsFlg;
		#endregion

		#region コンストラクタ、デストラクタ
		/// <summary>
		/// Only flags are initialized; every value keeps its zero default until its setter runs.
		/// </summary>
		public DbBasicCCIForAACS()
		{
			m_cciAndOtherInfoTypeFlg = false;
			m_cciAndOtherInfoVersionFlg = false;
			m_cciAndOtherInfoDataLengthFlg = false;
			m_digitalOnlyTokenFlg = false;
			m_epnFlg = false;
			m_cciFlg = false;
			m_imageConstraintTokenFlg = false;
			m_apsFlg = false;
		}
		#endregion

		#region メソッド
		//
		// CCI以外の情報における行の識別種別コードを返する
		//
		public int GetCCIAndOtherInfoType()
		{
			return m_cciAndOtherInfoType;
		}
		public void SetCCIAndOtherInfoType( int cciAndOtherInfoType )
		{
			m_cciAndOtherInfoType = cciAndOtherInfoType;
			m_cciAndOtherInfoTypeFlg = true;
		}
		public bool IsCCIAndOtherInfoTypeFlg()
		{
			return m_cciAndOtherInfoTypeFlg;
		}

		//
		// CCI以外の情報におけるバージョンを返す
		//
		public ushort GetCCIAndOtherInfoVersion()
		{
			return m_cciAndOtherInfoVersion;
		}
		public void SetCCIAndOtherInfoVersion( ushort cciAndOtherInfoVersion )
		{
			m_cciAndOtherInfoVersion = cciAndOtherInfoVersion;
			m_cciAndOtherInfoVersionFlg = true;
		}
		public bool IsCCIAndOtherInfoVersionFlg()
		{
			return m_cciAndOtherInfoVersionFlg;
		}

		//
		// CCI以外の情報におけるデータ長を返す
		//
		public int GetCCIAndOtherInfoDataLength()
		{
			return m_cciAndOtherInfoDataLength;
		}
		/// <summary>
		/// Stored as given, including a negative value, because the field is a signed int.
		/// </summary>
		public void SetCCIAndOtherInfoDataLength( int cciAndOtherInfoDataLength )
		{
			m_cciAndOtherInfoDataLength = cciAndOtherInfoDataLength;
			m_cciAndOtherInfoDataLengthFlg = true;
		}
		public bool IsCCIAndOtherInfoDataLengthFlg()
		{
			return m_cciAndOtherInfoDataLengthFlg;
		}

		//
		// デジタルオンリートークンを返す
		//
		public byte GetDigitalOnlyToken()
		{
			return m_digitalOnlyToken;
		}
		public void SetDigitalOnlyToken( byte digitalOnlyToken )
		{
			m_digitalOnlyToken = digitalOnlyToken;
			m_digitalOnlyTokenFlg = true;
		}
		public bool IsDigitalOnlyTokenFlg()
		{
			return m_digitalOnlyTokenFlg;
		}

		//
		// EPNを返す
		//
		public byte GetEPN()
		{
			return m_epn;
		}
		public void SetEPN( byte epn )
		{
			m_epn = epn;
			m_epnFlg = true;
		}
		public bool IsEPNFlg()
		{
			return m_epnFlg;
		}

		//
		// CCIを返す
		//
		public byte GetCCI()
		{
			return m_cci;
		}
		public void SetCCI( byte cci )
		{
			m_cci = cci;
			m_cciFlg = true;
		}
		public bool IsCCIFlg()
		{
			return m_cciFlg;
		}

		//
		// イメージコンストレイントトークンを返す
		//
		public byte GetImageConstraintToken()
		{
			return m_imageConstraintToken;
		}
		public void SetImageConstraintToken( byte imageConstraintToken )
		{
			m_imageConstraintToken = imageConstraintToken;
			m_imageConstraintTokenFlg = true;
		}
		public bool IsImageConstraintTokenFlg()
		{
			return m_imageConstraintTokenFlg;
		}

		//
		// APSを返す
		//
		public byte GetAPS()
		{
			return m_aps;
		}
		public void SetAPS( byte aps )
		{
			m_aps = aps;
			m_apsFlg = true;
		}
		public bool IsAPSFlg()
		{
			return m_apsFlg;
		}
		#endregion
	}
}
