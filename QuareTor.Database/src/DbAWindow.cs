using System;
using System.Data.SqlClient;
using QuareTor.Common;
using QuareTor.Library;
using QuareTor.Resource;

namespace QuareTor.Database
{
	/// <summary>
	/// Windowのコンテキスト情報部論理表現のクラスです。
	/// </summary>
	public class DbAWindow
	{
		//メンバ変数
		protected byte m_windowId;						// ウインドウ識別子
		/// <summary>
		/// The window position and size are unsigned 16-bit, while the identifier is a single byte.
		/// </summary>
		protected UInt16 m_windowHorizontalPos;			// ウインドウ横位置
		protected UInt16 m_windowVarticalPos;			// ウインドウ縦位置
		protected UInt16 m_windowWidth;					// ウインドウ横幅
		protected UInt16 m_windowHeight;					// ウインドウ縦幅
		/// <summary>
		/// Each value has its own flag, because an unset field reads as zero just like a real zero.
		/// </summary>
		protected bool m_windowIdFlg;					// ウインドウ識別子フラグ
		protected bool m_windowHorizontalPosFlg;		// ウインドウ横位置フラグ
		protected bool m_windowVarticalPosFlg;			// ウインドウ縦位置フラグ
		protected bool m_windowWidthFlg;					// ウインドウ横幅フラグ
		protected bool m_windowHeightFlg;				// ウインドウ縦幅フラグ

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public DbAWindow()
		{
			// The flags start lowered, and no method here lowers them again after a set.
			m_windowIdFlg = false;
			m_windowHorizontalPosFlg = false;
			m_windowVarticalPosFlg = false;
			m_windowWidthFlg = false;
			m_windowHeightFlg = false;
		}
		/// <summary>
		/// ウインドウ識別子Setメソッドです。
		/// </summary>
		/// <param name="windowId">ウインドウ識別子</param>
		public void SetWindowId(byte windowId)
		{
			// Any byte, zero included, marks the window identifier as set.
			m_windowId = windowId;
			m_windowIdFlg = true;
		}
		/// <summary>
		/// ウインドウ識別子Getメソッドです。
		/// </summary>
		public byte GetWindowId()
		{
			return m_windowId;
		}
		/// <summary>
		/// ウインドウ識別子有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsWindowIdFlg()
		{
			return m_windowIdFlg;
		}
		/// <summary>
		/// ウインドウ横位置Setメソッドです。
		/// </summary>
		/// <param name="windowHorizontalPos">ウインドウ横位置</param>
		public void SetWindowHorizontalPos(UInt16 windowHorizontalPos)
		{
			m_windowHorizontalPos = windowHorizontalPos;
			m_windowHorizontalPosFlg = true;
		}
		/// <summary>
		/// ウインドウ横位置Getメソッドです。
		/// </summary>
		public UInt16 GetWindowHorizontalPos()
		{
			return m_windowHorizontalPos;
		}
		/// <summary>
		/// ウインドウ横位置有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsWindowHorizontalPosFlg()
		{
			return m_windowHorizontalPosFlg;
		}
		/// <summary>
		/// ウインドウ縦位置Setメソッドです。
		/// </summary>
		/// <param name="windowVarticalPos">ウインドウ縦位置</param>
		public void SetWindowVarticalPos(UInt16 windowVarticalPos)
		{
			m_windowVarticalPos = windowVarticalPos;
			m_windowVarticalPosFlg = true;
		}
		/// <summary>
		/// ウインドウ縦位置Getメソッドです。
		/// </summary>
		public UInt16 GetWindowVarticalPos()
		{
			return m_windowVarticalPos;
		}
		/// <summary>
		/// ウインドウ縦位置有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsWindowVarticalPosFlg()
		{
			return m_windowVarticalPosFlg;
		}
		/// <summary>
		/// ウインドウ横幅Setメソッドです。
		/// </summary>
		/// <param name="windowWidth">ウインドウ横幅</param>
		public void SetWindowWidth(UInt16 windowWidth)
		{
			m_windowWidth = windowWidth;
			m_windowWidthFlg = true;
		}
		/// <summary>
		/// ウインドウ横幅Getメソッドです。
		/// </summary>
		public UInt16 GetWindowWidth()
		{
			return m_windowWidth;
		}
		/// <summary>
		/// ウインドウ横幅有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsWindowWidthFlg()
		{
			return m_windowWidthFlg;
		}
		/// <summary>
		/// ウインドウ縦幅Setメソッドです。
		/// </summary>
		/// <param name="windowHeight">ウインドウ縦幅</param>
		public void SetWindowHeight(UInt16 windowHeight)
		{
			// The height is stored as given, with no range check.
			m_windowHeight = windowHeight;
			m_windowHeightFlg = true;
		}
		/// <summary>
		/// ウインドウ縦幅Getメソッドです。
		/// </summary>
		public UInt16 GetWindowHeight()
		{
			return m_windowHeight;
		}
		/// <summary>
		/// ウインドウ縦幅有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsWindowHeightFlg()
		{
			return m_windowHeightFlg;
		}
	}
}
