/*
 * Holds the content-protection settings of a BDCMF record: a protection type, plus an option
 * object with two use/none flags named SRM_DTCP and SRM_HDCP. Both classes use the same pattern.
 * IsSame compares values field by field, and Copy writes another instance's values into the
 * existing objects. Because Copy fills the existing Option instead of replacing it, the Option
 * reference handed out by the outer class stays valid.
 */
namespace QuareTor.Objects.BDCMF
{
	// 20080428 CPS変更対応 フィールド削減
	#region コンテンツプロテクション Revision0.8
	// BDCMFデータ構造変更 2008/08/05 Ver.0.12
	// ［コンテンツプロテクション］
	//	　→「Common Meta Data File Format (Ver.2.1.3) 19項」
	public class BDCMF_ContentProtection
	{
		private CPTypeType							m_CPType = CPTypeType.AACS;
		public CPTypeType CPType
		{
			get { return m_CPType; }
			set { m_CPType = value; }
		}
		/// <summary>
		/// Text form of CPType. The setter maps only the exact string "AACS" to AACS; every other
		/// string, including "None" and null, becomes BDPlus, so None cannot be set through this
		/// property.
		/// </summary>
		public string CPType_Text
		{
			get { return m_CPType.ToString(); }
			set { if (value == CPTypeType.AACS.ToString()) m_CPType = CPTypeType.AACS; else m_CPType = CPTypeType.BDPlus; }
		}

		private BDCMF_ContentProtection_Option m_Option = null;
		public BDCMF_ContentProtection_Option Option
		{
			get { return m_Option; }
		}

		// ［public为法］
		public BDCMF_ContentProtection()
		{
			Init();
		}
		/// <summary>
		/// Resets the type to AACS and replaces Option with a fresh instance, so an Option
		/// reference a caller took before Init no longer belongs to this object.
		/// </summary>
		public void Init()
		{
			m_CPType = CPTypeType.AACS;

			m_Option = new BDCMF_ContentProtection_Option();
		}
		/// <summary>
		/// asset must not be null. The two are equal only when the type and both option flags
		/// match.
		/// </summary>
		public bool IsSame(BDCMF_ContentProtection asset)
		{
			if (m_CPType != asset.CPType)	return false;
			if (!m_Option.IsSame(asset.Option)) return false;
			return true;
		}
		/// <summary>
		/// Copies into the existing Option rather than taking asset's instance, so two objects
		/// never end up sharing one Option.
		/// </summary>
		public void Copy(BDCMF_ContentProtection asset)
		{
			m_CPType= asset.CPType;

			m_Option.Copy(asset.Option);
		}
		public enum CPTypeType
		{
			AACS,
			BDPlus,
			// No content protection: the default BDCMF that MuxDBLib.InitBDCMF (026) makes.
			None
		}
	}

	public class BDCMF_ContentProtection_Option
	{
		private BDCMFAsset.UseNoneFlg m_SRM_DTCP = new BDCMFAsset.UseNoneFlg(BDCMFAsset.UseNoneFlg.UseNone.NONE);
		public BDCMFAsset.UseNoneFlg.UseNone SRM_DTCP
		{
			get { return m_SRM_DTCP.Value; }
			set { m_SRM_DTCP.Value = value; }
		}

		private BDCMFAsset.UseNoneFlg m_SRM_HDCP = new BDCMFAsset.UseNoneFlg(BDCMFAsset.UseNoneFlg.UseNone.NONE);
		public BDCMFAsset.UseNoneFlg.UseNone SRM_HDCP
		{
			get { return m_SRM_HDCP.Value; }
			set { m_SRM_HDCP.Value = value; }
		}

		public string SRM_DTCP_Text
		{
			get { return m_SRM_DTCP.Text; }
			set { m_SRM_DTCP.Text = value; }
		}
		public string SRM_HDCP_Text
		{
			get { return m_SRM_HDCP.Text; }
			set { m_SRM_HDCP.Text = value; }
		}

		// ［public为法］
		public BDCMF_ContentProtection_Option()
		{
		}
		/// <summary>
		/// Compares only the flag values read through UseNoneFlg.Value.
		/// </summary>
		public bool IsSame(BDCMF_ContentProtection_Option asset)
		{
			if (m_SRM_DTCP.Value != asset.SRM_DTCP) return false;
			if (m_SRM_HDCP.Value != asset.SRM_HDCP) return false;
			return true;
		}
		public void Copy(BDCMF_ContentProtection_Option asset)
		{
			m_SRM_DTCP.Value = asset.SRM_DTCP;
			m_SRM_HDCP.Value = asset.SRM_HDCP;
		}
	}
	#endregion

}
