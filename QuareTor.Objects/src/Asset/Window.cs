using System;
using System.Xml.Serialization;
using QuareTor.Common.Exceptions;
using QuareTor.Common;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Asset.GraphAsset;
using QuareTor.Library;
using QuareTor.Resource;

namespace QuareTor.Objects.Asset
{
	/// <summary>
	/// IGPGAsset에서 사용하는 Window Class.	
	/// </summary>
	[Serializable]
	public class Window : GraphAsset.DataAsset
	{		
		/// <summary>
		/// 윈도우의 좌표
		/// </summary>
		private AWindow m_bWindow;
		
		/// <summary>
		/// IGPGWindow을 초기화함.
		/// </summary>
		/// <param name="lID">장치 ID. 장치의 고유한 식별자.</param>
		/// <param name="strName">장치 이름</param>
		public Window(long lID, String strName) : base(lID, strName)
		{
			this.ObjectType = ObjectType.IGPGWindow;
		}

		/// <summary>
		/// 윈도의 크기를 설정함.
		/// 각 윈도우의 해상도는 해당 ButtonOverlapGroup의 VMoW(SPG)에 정의된 영역안에 존재해야 함.
		/// </summary>
		/// <param name="bWindow">윈도우의 크기</param>
		/// <param name="sVideoWidth">윈도우가 포함될 Video의 width</param>
		/// <param name="sVideoHeight">윈도우가 포함될 Video의 height</param>
		public void SetWindowRect(AWindow bWindow, ushort sVideoWidth, ushort sVideoHeight)
		{
			// 각 윈도우의 해상도는 해당 Button Overlap Group의 VMoW(SPG)에 정의된 영역안에 존재.
			if	( (bWindow.HorizontalPosition > sVideoWidth - 1) 
				|| (bWindow.VerticalPosition	> sVideoHeight- 1)
				|| ( (bWindow.Width == 0) || (bWindow.Width > (sVideoWidth  - bWindow.HorizontalPosition ) ) )
				|| ( (bWindow.Height== 0) || (bWindow.Height> (sVideoHeight - bWindow.VerticalPosition  ) ) ) 
				)
			{
				// The width and height must be non-zero and fit within the video from the given
				// position; for example, at x 1900 in a 1920-wide video, the width can be at most
				// 20.
				throw new OutOfRangeException(String.Format(MessageResourceAccessor.GetMessage("OutOfRange_InVideoDescriptor")));
			}

			// The window is stored only if every bound check passes.
			m_bWindow = bWindow;
		}
		
		/// <summary>
		/// 윈도우의 크기를 돌려줌.
		/// </summary>
		/// <returns></returns>
		public AWindow GetWindowRect()
		{
			return m_bWindow;
		}

		/// <summary>
		/// 윈도우의 크기를 돌려줌.
		/// </summary>
		public AWindow WindowRectDB
		{
			get
			{
				return m_bWindow;
			}
			set
			{
				// Bypasses the video bound check, for loading from the DB.
				m_bWindow = value;
			}
		}				
	}
}
