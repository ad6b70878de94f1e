using System;

namespace QuareTor.Database
{
	/// <summary>
	/// DB用のRectBaseクラスです
	/// </summary>
	public class RectBase
	{
		#region メンバ
		
		/// <summary>
		/// 水平位置
		/// </summary>
		protected UInt16 m_horizontalPosition;

		/// <summary>
		/// 垂直位置
		/// </summary>
		protected UInt16 m_verticalPosition;

		/// <summary>
		/// 幅
		/// </summary>
		protected UInt16 m_width;

		/// <summary>
		/// 高さ
		/// </summary>
		protected UInt16 m_height;

		/// <summary>
		/// フィールドフラグ
		/// </summary>
		protected bool m_horizontalPositionFlg;
		protected bool m_verticalPositionFlg;
		protected bool m_widthFlg;
		protected bool m_heightFlg;

		#endregion

		#region メソッド

		/// <summary>
		/// All four fields start at 0 with their flags false; the flags tell an explicit 0 apart
		/// from unset.
		/// </summary>
		public RectBase()
		{
			//メンバの初期化
			m_horizontalPositionFlg = false;
			m_verticalPositionFlg = false;
			m_widthFlg = false;
			m_heightFlg = false;
		}

		/// <summary>
		/// 水平位置をセットします
		/// </summary>
		/// <param name="horizontalPosition">水平位置</param>
		public void SetHorizontalPosition(UInt16 horizontalPosition)
		{
			// UInt16 covers 0 to 65535; no check that position plus size stays within any bound.
			m_horizontalPosition = horizontalPosition;
			m_horizontalPositionFlg = true;
		}

		/// <summary>
		/// 垂直位置をセットします
		/// </summary>
		/// <param name="verticalPosition">垂直位置</param>
		public void SetVerticalPosition(UInt16 verticalPosition)
		{
			m_verticalPosition = verticalPosition;
			m_verticalPositionFlg = true;
		}

		/// <summary>
		/// 幅をセットします
		/// </summary>
		/// <param name="width">幅</param>
		public void SetWidth(UInt16 width)
		{
			// A width of 0 is accepted and still marked as set.
			m_width = width;
			m_widthFlg = true;
		}

		/// <summary>
		/// 高さをセットします
		/// </summary>
		/// <param name="height">高さ</param>
		public void SetHeight(UInt16 height)
		{
			m_height = height;
			m_heightFlg = true;
		}

		#region プロジェクション用メソッド

		/// <summary>
		/// 水平位置を取得します
		/// </summary>
		/// <returns>水平位置</returns>
		public UInt16 GetHorizontalPosition()
		{
			return m_horizontalPosition;
		}

		/// <summary>
		/// 垂直位置を取得します
		/// </summary>
		/// <returns>垂直位置</returns>
		public UInt16 GetVerticalPosition()
		{
			return m_verticalPosition;
		}

		/// <summary>
		/// 幅を取得します
		/// </summary>
		/// <returns>幅</returns>
		public UInt16 GetWidth()
		{
			return m_width;
		}

		/// <summary>
		/// 高さを取得します
		/// </summary>
		/// <returns>高さ</returns>
		public UInt16 GetHeight()
		{
			return m_height;
		}

		/// <summary>
		/// 水平位置がセットされているかのフラグを取得
		/// </summary>
		/// <returns>水平位置がセットされているかのフラグ</returns>
		public bool IsHorizontalPositionFlg()
		{
			return m_horizontalPositionFlg;
		}

		/// <summary>
		/// 垂直位置がセットされているかのフラグを取得
		/// </summary>
		/// <returns>垂直位置がセットされているかのフラグ</returns>
		public bool IsVerticalPositionFlg()
		{
			return m_verticalPositionFlg;
		}


		/// <summary>
		/// 幅がセットされているかのフラグを取得
		/// </summary>
		/// <returns>幅がセットされているかのフラグ</returns>
		public bool IsWidthFlg()
		{
			return m_widthFlg;
		}

		/// <summary>
		/// 高さがセットされているかのフラグを取得
		/// </summary>
		/// <returns>高さがセットされているかのフラグ</returns>
		public bool IsHeightFlg()
		{
			return m_heightFlg;
		}


		#endregion //プロジェクション用メソッド

		#endregion //メソッド
	}
}
