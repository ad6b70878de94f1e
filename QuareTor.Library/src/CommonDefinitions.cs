using System;

namespace QuareTor.Library
{
	/// <summary>
	/// Time Code Flame Mode
	/// </summary>
	/// <remarks>
	/// 상위 Byte는 TimeCode 정의에서 계산이 될때 제외되도록.
	/// </remarks>
	public enum TCFrameMode : int
	{
		// -1 : Unknown or unused value for eonversion...
		TC_Rate_Unknown		= -1,

		// Actual Frame Mode
		TC_Rate_23_976_Actual			= ( ( 32 << 0x08 ) + 23 ),
		/// <summary>
		/// The high byte 32 (0x2000) marks actual-rate modes, and GetFrameMaxValue strips it off.
		/// </summary>
		TC_Rate_29_97_Actual			= ( ( 32 << 0x08 ) + 29 ),
		TC_Rate_59_94_Actual			= ( ( 32 << 0x08 ) + 59 ),

		// 23.97
		TC_Rate_23_976					= ( ( 1 << 0x08 ) + 23 ),	// 23.976 Frame Rate

		// 24
		TC_Rate_24						= 23,	// 24 Frame Rate

		// 25
		TC_Rate_25						= 24,	// 25 Frame Rate

		// 29.97
		TC_Rate_29_97					= 29,	// 29.97Hz (NDF)
		/// <summary>
		/// This is an alias with the same value as TC_Rate_29_97, so the two cannot be told apart
		/// at run time.
		/// </summary>
		TC_Rate_29_97NDF				= 29,	// 29.97nf (NDF)
		/// <summary>
		/// The flag 0x100 marks drop frame, so the highest frame index is still 29.
		/// </summary>
		TC_Rate_29_97DF					= ( ( 1 << 0x08 ) + 29 ),	// 29.97df (Drop-Frame)

		// 30
		TC_Rate_30						= ( ( 16 << 0x08 ) + 29 ),	// 30 Frame Rate

		// 47.952
		TC_Rate_47_952					= 47,	// 47.952 Frame Rate

		// 48
		TC_Rate_48						= ( ( 1 << 0x08 ) + 47 ),	// 48Hz(60*0.8)

		// 50
		TC_Rate_50						= 49,	// 50 Frame Rate

		// 59.94
		TC_Rate_59_94					= 59,	// 59.94Hz (NDF)
		TC_Rate_59_94NDF				= 59,	// 59.94nf (NDF)
		/// <summary>
		/// This uses the same 0x100 flag as 29.97 drop frame. The conversions double the drop
		/// counts for this mode.
		/// </summary>
		TC_Rate_59_94DF					= ( ( 1 << 0x08 ) + 59 ),	// 59.94df (Drop-Frame)

		// 60
		TC_Rate_60						= ( ( 16 << 0x08 ) + 59 ),	// 60 Frame Rate

		// 100
		TC_Rate_100						= 99,	// 100 Frame Rate

		// HFR
		TC_Rate_120						= 119,	// 120 Frame Rate
		/// <summary>
		/// The value is the highest frame index, not the rate. This holds for every entry without a
		/// flag, which is why TC_Rate_24 is 23.
		/// </summary>
		TC_Rate_250						= 249,	// 250 Frame Rate
		// Used by VideoFrameGrid.GetFps, which lists them as rates this program cannot use.
		TC_Rate_240						= 239,	// 240 Frame Rate
		TC_Rate_239_76DF				= ( ( 1 << 0x08 ) + 239 ),	// 239.76df (Drop-Frame)
	}
	
	/// <summary>
	/// 23.976, 29.97, 59.94 Actual Rate 계산용 Clock 값
	/// </summary>
	public enum TCActualFrameClk : uint
	{
		/// <summary>
		/// Each value is the frame length on a 27000000 clock, which is 1.001 times the
		/// integer-rate length. For example, 1125000 × 1.001 = 1126125.
		/// </summary>
		TCAct_Rate_23_976	= 1126125,	// 23.976
		TCAct_Rate_29_97	= 900900,	// 29.97
		TCAct_Rate_59_94	= 450450,	// 59.94
	}
	
	
	/// <summary>
	/// Time Code 구조체
	/// </summary>
	[Serializable]
	public struct TimeCode
	{
		/// <summary>
		/// Hours (0-23)
		/// </summary>
		public int Hours;

		/// <summary>
		/// Minutes (0-59)
		/// </summary>
		public int Minutes;

		/// <summary>
		/// Seconds (0-59)
		/// </summary>
		public int Seconds;

		/// <summary>
		/// Frames (0-47, 49, 59, 99, 119, 249)
		/// </summary>
		public int Frames;
	}
	
	/// <summary>
	/// Matrix coeffecient 확인하기위한 정의
	/// </summary>
	public enum ColorMode
	{
		Reserved		= 0x00,
		/// <summary>
		/// This shares the value 0 with Reserved, so the two names are interchangeable.
		/// </summary>
		Undefined		= 0x00,
		ITUR_BT709		= 0x01,
		ITUR_BT601		= 0x02,
	}
	
	/// <summary>
	/// RGB Palette Entry Table 9.6
	/// </summary>
	public struct RGBPaletteEntry
	{
		/// <summary>
		/// Red Value
		/// </summary>
		public byte R;

		/// <summary>
		/// Green Value
		/// </summary>
		public byte G;

		/// <summary>
		/// Blue Value
		/// </summary>
		public byte B;
		
		/// <summary>
		/// Reservd Value
		/// </summary>
		public byte A;
	}
}
