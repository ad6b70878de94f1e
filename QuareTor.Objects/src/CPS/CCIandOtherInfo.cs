/*
 * Abstract base for the CCI and other-information entries stored in a CPS unit's usage-file list.
 * It carries the entry type, version and data-length fields that every concrete entry shares.
 * These default to Reserved, 0x0100 and Unknown until a subclass or caller sets them.
 */
namespace QuareTor.Objects.CPS
{
	public abstract class CCIandOtherInfo
	{


		//1値　Title_Header().Format_Specific_Section().CPS_Unit_Usage_File_For_CP_Mode.
		//AACSのCPSユニットの数(TitleBDブラウズが指定するCCIcommon_parameterを持つ要素の数)と同一でなければならない。
		//の要素　と思われる1値　CCI().Format_Specific_Section().CCI_and_Other_Extended_Information().Lengthなど
		private DefineCpsValue.CCIAndOtherInfoType m_CCIAndOtherInfoType = DefineCpsValue.CCIAndOtherInfoType.Reserved;

		private ushort m_CCIAndOtherInfoVersion = 0x0100;

		/// <summary>
		/// Stays Unknown until set explicitly; nothing here derives it from the entry's contents.
		/// </summary>
		private DefineCpsValue.CCIAndOtherInfoDatalength m_CCIAndOtherInfoDataLength = DefineCpsValue.CCIAndOtherInfoDatalength.Unknown;

		//保持値は10進数ではなく値そのもの　2008/09/02
		#region property Unknown要素代入
		/// <summary>
		/// CCI_and_Other_Extended_Information().CCI_and_Other_Extended_Information_TypeフィールドにUnknownである旨を表す値を代入する
		/// </summary>
		public DefineCpsValue.CCIAndOtherInfoType CCIAndOtherInfoType
		{
			get{return m_CCIAndOtherInfoType;}
			set{m_CCIAndOtherInfoType = value;}
		}

		public ushort CCIAndOtherInfoVersion
		{
			get{return m_CCIAndOtherInfoVersion;}
			set{m_CCIAndOtherInfoVersion = value;}
		}

		//戻り値はCCIAndOtherInfoLengthDataフィールドの値を{36,50,64}の数値配列に照らした値。
		public DefineCpsValue.CCIAndOtherInfoDatalength CCIAndOtherInfoDataLength
		{
			get{return m_CCIAndOtherInfoDataLength;}
			set{m_CCIAndOtherInfoDataLength = value;}
		}

		#endregion
	}
}
