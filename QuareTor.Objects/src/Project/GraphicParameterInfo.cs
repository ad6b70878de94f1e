/*
 * Holds a horizontal and vertical size, a frame rate, a progressive or interlace mode and a TextST
 * character code. The values are fixed at construction, and only CharactorCode has a setter.
 * FrameRateToString turns a VideoFrameRate into display text and does not read the instance's own
 * fields.
 */
using QuareTor.Objects.Asset;

namespace QuareTor.Objects.Project
{
	/// <summary>
	/// GraphicParameterInfo の概要の説明です。
	/// </summary>
	public class GraphicParameterInfo
	{
		// ================================================================================
		#region メンバー変数
		//================================
		public enum ProgressiveInterlace
		{
			Progressive,
			Interlace
		}

		private ushort					m_hSize;
		private ushort					m_vSize;
		private VideoFrameRate			m_frameRate;
		private ProgressiveInterlace	m_pi;
		private TextSTCharactorCode		m_charCode;

		#endregion // メンバー変数：ここまで

		// ================================================================================
		#region プロパティ
		//================================
		public GraphicParameterInfo( ushort horizontalSize, ushort verticalSize, VideoFrameRate videoFrameRate, ProgressiveInterlace pi )
		{
			// The character code is not assigned here, so it keeps the default value of
			// TextSTCharactorCode until CharactorCode is set.
			this.m_hSize			= horizontalSize;
			this.m_vSize			= verticalSize;
			this.m_frameRate		= videoFrameRate;
			this.m_pi				= pi;
		}

		public GraphicParameterInfo( ushort horizontalSize, ushort verticalSize, VideoFrameRate videoFrameRate, ProgressiveInterlace pi, TextSTCharactorCode charactorCode )
		{
			this.m_hSize			= horizontalSize;
			this.m_vSize			= verticalSize;
			this.m_frameRate		= videoFrameRate;
			this.m_pi				= pi;
			this.m_charCode			= charactorCode;
		}

		/// <summary>
		/// Leaves every field at its default: both sizes 0 and each enum at its zero value;
		/// ProjectInfoAsset.Init creates its three parameter objects this way.
		/// </summary>
		public GraphicParameterInfo()
		{
		}

		public ushort HorizontalSize
		{
			get{ return this.m_hSize; }
		}

		public ushort VerticalSize
		{
			get{ return this.m_vSize; }
		}

		public VideoFrameRate FrameRate
		{
			get{ return this.m_frameRate; }
		}

		public ProgressiveInterlace PI
		{
			get{ return this.m_pi; }
		}

		public TextSTCharactorCode CharactorCode
		{
			set{ this.m_charCode = value; }
			get{ return this.m_charCode; }
		}
		#endregion // プロパティ：ここまで

		// ================================================================================
		#region パブリック関数
		//================================
		public string FrameRateToString( VideoFrameRate frameRate )
		{
			string tmpStr;
			switch( frameRate )
			{
				case VideoFrameRate.Rate_23_97:
					// Rate_23_97 is shown with three decimals, as "23.976", while every other
					// listed rate gets two.
					tmpStr = "23.976";
					break;
				case VideoFrameRate.Rate_24_00:
					tmpStr = "24.00";
					break;
				case VideoFrameRate.Rate_25_00:
					tmpStr = "25.00";
					break;
				case VideoFrameRate.Rate_29_97:
					tmpStr = "29.97";
					break;
				case VideoFrameRate.Rate_30_00:
					tmpStr = "30.00";
					break;
				case VideoFrameRate.Rate_50_00:
					tmpStr = "50.00";
					break;
				case VideoFrameRate.Rate_59_94:
					tmpStr = "59.94";
					break;
				case VideoFrameRate.Rate_60_00:
					tmpStr = "60.00";
					break;
				default:
					// Any value outside the eight listed rates yields an empty string rather than
					// an exception.
					tmpStr = "";
					break;
			}
			return tmpStr;
		}
		#endregion // パブリック関数：ここまで
	}
}
