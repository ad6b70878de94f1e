/*
 * Holds the values that the intermediate-file readers produce. IMFData_MSTSInfo and
 * IMFData_SeqInfo are structs filled through ref parameters. IMFData_CPIList is a class, so
 * CIMF_cpilist.ReadLine can assign a new instance to the caller's reference.
 */
using System;

namespace DBComp.dBparse
{
	/// <summary>
	/// 構造体から再定義IMFデータクラスMSTSInfoData
	/// </summary>
	[Microsoft.VisualC.MiscellaneousBits(1)]
	struct IMFData_MSTSInfo
	{
		public UInt32 uiTSRecRate;
		public Byte byNumSSQ;
		public UInt32 uiNumSourcePackets;
	}

	/// <summary>
	/// 構造体から再定義IMFデータクラスSeqInfo
	/// </summary>
	[Microsoft.VisualC.MiscellaneousBits(1)]
	struct IMFData_SeqInfo
	{
		public UInt16 uiPCR_PID;
		public UInt32 uiSPN_STC_start;
		/// <summary>
		/// The 33-bit values read by CIMF_sequence are held in UInt64, and the 9-bit extensions in
		/// UInt16.
		/// </summary>
		public UInt64 uiFirstSTC_base;
		public UInt16 uiFirstSTC_extension;
		public UInt64 uiLastSTC_base;
		public UInt16 uiLastSTC_extension;
		public UInt64 uiVideoStartPtm;
		public UInt64 uiVideoEndPtm;
	}

	/// <summary>
	/// 構造体から再定義IMFデータクラスCPIList
	/// </summary>
	[Microsoft.VisualC.MiscellaneousBits(1)]
	class IMFData_CPIList
	{
		public UInt16 uiPID;
		public Byte byStream_coding_type;
		public String pCPIFileName;
	}

	/// <summary>
	/// 構造体から再定義IMFデータクラスCPI
	/// </summary>
	[Microsoft.VisualC.MiscellaneousBits(1)]
	struct IMFData_CPI
	{
		// byte
		public Byte byType;
		// uint64
		public UInt64 uiPTS;
		// uint32
		public UInt32 uiSize;
		public UInt32 uiStartSPN;
		public UInt32 uiEndSPN;
		public bool bIsAngleChangePoint;
		public bool sequenceEndCodeFlag;
		public bool beginningOfGopFlag;
		public Byte compositionState;
	}
}
