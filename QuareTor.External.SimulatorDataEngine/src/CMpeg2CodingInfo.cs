/*
 * Extends CEsCodingInfo with video format, horizontal and vertical size, and aspect ratio, each
 * kept as a plain int behind a get/set pair with no validation.
 */
using QuareTor.Common;

namespace QuareTor.External.SimulatorDataEngine
{
	/// <summary>
	/// CMpeg2CodingInfo の概要の説明です。
	/// </summary>
	public class CMpeg2CodingInfo:CEsCodingInfo
	{
		private int			m_iVideoFormat;
		private int			m_iHorizontalSize;
		private int			m_iVerticalSize;
		private int			m_iAspectRatio;
		
		/// <summary>
		/// Presets stream type 0x02 and ObjectType Video. When such an instance is the coding info
		/// ExecuteStart_forOffset reads, it takes the video path, and frame rate stays -1 until
		/// SetFrameRate is called.
		/// </summary>
		public CMpeg2CodingInfo()
		{
			SetStreamType( 0x02 );
			ObjectType			= ObjectType.Video;
		}

		public void SetVideoFormat( int iVideoFormat )
		{
			m_iVideoFormat		= iVideoFormat;
		}

		public int GetVideoFormat()
		{
			return m_iVideoFormat;
		}

		public void SetHorizontalSize( int iHorizontalSize )
		{
			m_iHorizontalSize	= iHorizontalSize;
		}

		public int GetHorizontalSize()
		{
			return m_iHorizontalSize;
		}

		public void SetVerticalSize( int iVerticalSize )
		{
			m_iVerticalSize		= iVerticalSize;
		}

		public int GetVerticalSize()
		{
			return m_iVerticalSize;
		}

		public void SetAspectRatio( int iAspectRatio )
		{
			m_iAspectRatio		= iAspectRatio;
		}

		public int GetAspectRatio()
		{
			return m_iAspectRatio;
		}
	}
}
