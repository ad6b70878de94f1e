/*
 * Holds compile-time file names, extensions, reserved fill values and fixed sizes for AACS data
 * files; numbered files are named as base name plus sequence number plus extension. Because every
 * member is const, its value is copied into each assembly that uses it, so changing one means
 * rebuilding those callers too.
 */
namespace QuareTor.Library.CPS
{
	public class AACSFileDataConst
	{
		#region Certificate
		// filename...
		public const string File_ContentCertificate = "Content";	// filename must be "Content.cer"
		public const string Extension_ContentCertificate = ".cer";

		public const string File_ContentRevocationList = "ContentRevocation.lst";

		public const string File_ContentHashTable = "ContentHash";	// filename must be "ContentHash.tbl"
		public const string Extension_ContentHashTable = ".tbl";
		#endregion

		#region MKB
		public const string File_MediaKeyBlock_RO = "MKB_RO.inf";		// filename must be "MKB_RO.inf"
		public const string File_MediaKeyBlock_RW = "MKB_RW.inf";
		#endregion

		#region CPS Unit Usage File

		public const string File_CPSUnitKeyFile = "Unit_Key_RO.inf";		// filename must be "Unit_Key_RO.inf"

		/// <summary>
		/// Between the base name and the extension sits a five-digit, zero-padded unit number, as
		/// the example name shows.
		/// </summary>
		public const string File_CPSUnitUsageFile = "CPSUnit";				// filename must be "CPSUnit00001.cci"
		public const string Extension_CPSUnitUsageFile = ".cci";
		#endregion

		#region File Folder

		/// <summary>
		/// Built the same way as the usage file: "SKB" plus a five-digit number plus ".inf".
		/// </summary>
		public const string File_SequenceKeyBlock = "SKB";				// filename must be "SKB00001.inf"
		public const string Extension_SequenceKeyBlock = ".inf";

		public const string File_ManagedCopyManifestFile = "mcmf.xml";

		public const string Folder_Duplicate = "DUPLICATE";

		public const string File_SegmentKeyFile = "Segment_Key.inf";	// filename must be "Segment_Key.inf"

		#endregion

		#region Reserved Data...
		/// <summary>
		/// Each ReservedData value is the fill for a reserved field, and each ReservedSize constant
		/// gives that field's width in bytes.
		/// </summary>
		public const byte ReservedData_8	= 0;		// 基本的数据类型8位全球赋值为0
		public const ushort ReservedData_16 = 0;		// 基本的数据类型16位全球赋值为0
		public const uint ReservedData_32	= 0;		// 基本的数据类型32位全球赋值为0
		public const int ReservedSize_8		= 1;		// 预留8位区域的大小
		public const int ReservedSize_16	= 2;		// 预留16位区域的大小
		public const int ReservedSize_32	= 4;		// 预留32位区域的大小
		#endregion



		#region CPS UNIT Certificate 安全区域设定值

		public const byte CC_CertificateType	= 0;	// CPS 证书的固定类型
		public const byte CC_TotalNumOfLayers_1 = 1;	// 证书的层数预设0x01
		public const byte CC_TotalNumOfLayers_2	= 2;	// 证书的层数预设0x02
		public const byte CC_LayerNum_0 = 0;				// 证书当前的层级从0开始算起的
		public const byte CC_LayerNum_1 = 1;				// 证书当前的层级从0开始算起的
		public const uint CC_Number_of_HashUnits = 0;	// AACS_LA没有验证它的内容,设定为0也符合标准图在这方面得测试
		#endregion



		#region CPS UNIT Key 设定值
		public const byte UK_ApplicationType	= 0x01;				// 应用类型预设的保留设定值是0x01
		public const byte UK_Num_of_BD_Directory = 1;				// 在一个构成单位文件中包括的BD-ROM 最上层目录（参考文献3的表12-5）的数目等于1
		/// <summary>
		/// 0x8000 is 1 &lt;&lt; 15, so only the top bit of the 16-bit field is set; UK_Not_Use_SKB
		/// leaves every bit clear.
		/// </summary>
		public const ushort UK_Use_SKB			= 0x8000;
		public const ushort UK_Not_Use_SKB		= 0x0000;
		public const int UK_SizeOf_UnitKeyStartAddress = 4;			// 记录Build-Unit-Key-Block的起始位置的数据宽度是32位也就是4个Byte
		public const int UK_Offset_UnitKeyBlock	= 16;				// 在Unit_Key_RO.inf文件中头部信息区域为16个Byte
		public const int UK_SizeOfCPSUnitKeyFile = 65536;			// 固定分配给预留的区域为65536字节也就是64k
		#endregion



		#region CPS Unit Usage File 设定值

		/// <summary>
		/// This mask covers only the lowest bit; for reference, 1 shifted left by 10, 8, 4 or 3
		/// gives 0x0400, 0x0100, 0x0010 or 0x0008.
		/// </summary>
		public const ushort UU_MASK_TRUE = 0x0001;							// Mask的共通值
		public const int UU_SIFTNUM_EPN = 10;								// EPN 可消除地area_size安全区域的大小preset value
		public const int UU_SIFTNUM_CCI = 8;								// CCI 数据区域的安全区域的大小preset value
		public const int UU_SIFTNUM_ImageConstraint_Token = 4;				// ImageConstraint_Token 数据区域的安全区域的大小preset value
		public const int UU_SIFTNUM_Digital_Only_Token = 3;					// Digital_Only_Token 数据区域的安全区域的大小preset value

		public const int UU_SizeOfTitleArea = 1024;						// CPS_Unti_Usage_Filed中的Title_Area (除了Pirmary_Titles_Sets,Secondary_Titles_Sets区域)
		public const int UU_SizeOfPrimaryCCIArea = 2032;
		public const int UU_SizeOfSecondaryCCIArea = 2048;
		#endregion



		#region SKB 设定值

		/// <summary>
		/// 278528 = 131072 + 147456, which is 128 KiB for the SKB plus 144 KiB reserved.
		/// </summary>
		public const long SK_SizeOfSegmentKeyFile_PerSKB = 278528;	// 每个SKB对应的所有的Segment_key文件的大小是278KB(每个SKB最大的大小是128KB + 预留的150KB)

		#endregion



		#region MCMF 设定值
		/// <summary>
		/// Unlike the other sizes here, this is a ulong, so mixing it with int or long values needs
		/// an explicit cast.
		/// </summary>
		public const ulong MCMF_FILESIZE = 1024;			// preset value; 1024
		#endregion

	}


}
