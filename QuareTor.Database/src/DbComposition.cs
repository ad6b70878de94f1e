using System ;
using System.Data.SqlClient ;
using QuareTor.Common;
using QuareTor.Library;
using QuareTor.Resource;

namespace QuareTor.Database
{
	/// <summary>
	/// Compositionのコンテキスト情報部論理表現のクラスです。
	/// </summary>
	public class DbComposition : DbAssetSubordinate
	{
		//メンバ変数
		protected long m_objectIdRef;					// オブジェクト識別子参照
		protected long m_windowIdRef;					// ウインドウ識別子参照
		protected bool m_croppingFlag;					// クロッピングフラグ
		protected UInt16 m_objectHorizontalPosition;	// オブジェクト横位置
		protected UInt16 m_objectVerticalPosition;		// オブジェクト縦位置
		protected UInt16 m_horizontalPosition;			// 横位置
		protected UInt16 m_verticalPosition;			// 縦位置
		protected UInt16 m_width;						// 横幅
		protected UInt16 m_height;						// 縦幅
		/// <summary>
		/// Despite its comment this holds the value passed to SetForcedOnFlag; its own set state is
		/// tracked separately in m_forcedOnFlagFlg.
		/// </summary>
		protected bool m_forcedOnFlag;					// 時間情報フラグ

		protected bool m_forcedOnFlagFlg;				// 時間情報フラグ有効フラグ
		protected bool m_objectIdRefFlg;				// オブジェクト識別子参照有効フラグ
		/// <summary>
		/// No method in this class sets this flag, so it stays false.
		/// </summary>
		protected bool m_imageIdRefFlg;					// 画像識別子参照有効フラグ
		protected bool m_windowIdRefFlg;				// ウインドウ識別子参照有効フラグ
		protected bool m_croppingFlagFlg;				// クロッピングフラグ有効フラグ
		protected bool m_objectHorizontalPositionFlg;	// オブジェクト横位置有効フラグ
		protected bool m_objectVerticalPositionFlg;		// オブジェクト縦位置有効フラグ
		protected bool m_horizontalPositionFlg;			// 横位置有効フラグ
		protected bool m_verticalPositionFlg;			// 縦位置有効フラグ
		protected bool m_widthFlg;						// 横幅有効フラグ
		protected bool m_heightFlg;						// 縦幅有効フラグ

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public DbComposition() : base(30)
		{
			// The boolean values themselves also start false, so GetCroppingFlag and
			// GetForcedOnFlag return false until set.
			m_croppingFlag					= false;
			m_imageIdRefFlg					= false;
			m_windowIdRefFlg				= false;
			m_croppingFlagFlg				= false;
			m_objectIdRefFlg				= false;
			m_objectHorizontalPositionFlg	= false;
			m_objectVerticalPositionFlg		= false;
			m_horizontalPositionFlg			= false;
			m_verticalPositionFlg			= false;
			m_widthFlg						= false;
			m_heightFlg						= false;
			m_forcedOnFlag					= false;
			m_forcedOnFlagFlg				= false;
		}
		//--------------------------
		// Set/Get
		//--------------------------
		#region オブジェクト識別子参照	設定・取得
		/// <summary>
		/// オブジェクト識別子参照Setメソッドです。
		/// </summary>
		/// <param name="objectIdRef">オブジェクト識別子参照</param>
		public void SetObjectIdRef(long objectIdRef)
		{
			// Any value, zero included, marks the object reference as set.
			m_objectIdRef = objectIdRef;
			m_objectIdRefFlg = true;
		}
		/// <summary>
		/// オブジェクト識別子参照Getメソッドです。
		/// </summary>
		public long GetObjectIdRef()
		{
			return m_objectIdRef;
		}
		/// <summary>
		/// オブジェクト識別子参照有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsObjectIdRefFlg()
		{
			return m_objectIdRefFlg;
		}
		#endregion
		#region ウインドウ識別子参照	設定・取得
		/// <summary>
		/// ウインドウ識別子参照Setメソッドです。
		/// </summary>
		/// <param name="windowIdRef">ウインドウ識別子参照</param>
		public void SetWindowIdRef(long windowIdRef)
		{
			m_windowIdRef = windowIdRef;
			m_windowIdRefFlg = true;
		}
		/// <summary>
		/// ウインドウ識別子参照Getメソッドです。
		/// </summary>
		public long GetWindowIdRef()
		{
			return m_windowIdRef;
		}
		/// <summary>
		/// ウインドウ識別子参照有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsWindowIdRefFlg()
		{
			return m_windowIdRefFlg;
		}
		#endregion
		#region クロッピングフラグ	設定・取得
		/// <summary>
		/// クロッピングフラグSetメソッドです。
		/// </summary>
		/// <param name="croppingFlag">クロッピングフラグ</param>
		public void SetCroppingFlag(bool croppingFlag)
		{
			// Whether cropping is on and whether it was given at all are two separate things, so
			// false with the flag raised means explicitly off.
			m_croppingFlag = croppingFlag;
			m_croppingFlagFlg = true;
		}
		/// <summary>
		/// クロッピングフラグGetメソッドです。
		/// </summary>
		public bool GetCroppingFlag()
		{
			return m_croppingFlag;
		}
		/// <summary>
		/// クロッピングフラグ有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsCroppingFlagFlg()
		{
			return m_croppingFlagFlg;
		}
		#endregion
		#region オブジェクト横位置	設定・取得
		/// <summary>
		/// オブジェクト横位置Setメソッドです。
		/// </summary>
		/// <param name="objectHorizontalPosition">オブジェクト横位置</param>
		public void SetObjectHorizontalPosition(UInt16 objectHorizontalPosition)
		{
			// Positions and sizes are unsigned 16-bit, so values range from 0 to 65535.
			m_objectHorizontalPosition = objectHorizontalPosition;
			m_objectHorizontalPositionFlg = true;
		}
		/// <summary>
		/// オブジェクト横位置Getメソッドです。
		/// </summary>
		public UInt16 GetObjectHorizontalPosition()
		{
			return m_objectHorizontalPosition;
		}
		/// <summary>
		/// オブジェクト横位置有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsObjectHorizontalPositionFlg()
		{
			return m_objectHorizontalPositionFlg;
		}
		#endregion
		#region オブジェクト縦位置	設定・取得
		/// <summary>
		/// オブジェクト縦位置Setメソッドです。
		/// </summary>
		/// <param name="objectVerticalPosition">オブジェクト縦位置</param>
		public void SetObjectVerticalPosition(UInt16 objectVerticalPosition)
		{
			m_objectVerticalPosition = objectVerticalPosition;
			m_objectVerticalPositionFlg = true;
		}
		/// <summary>
		/// オブジェクト縦位置Getメソッドです。
		/// </summary>
		public UInt16 GetObjectVerticalPosition()
		{
			return m_objectVerticalPosition;
		}
		/// <summary>
		/// オブジェクト縦位置有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsObjectVerticalPositionFlg()
		{
			return m_objectVerticalPositionFlg;
		}
		#endregion
		#region 横位置	設定・取得
		/// <summary>
		/// 横位置Setメソッドです。
		/// </summary>
		/// <param name="horizontalPosition">横位置</param>
		public void SetHorizontalPosition(UInt16 horizontalPosition)
		{
			m_horizontalPosition = horizontalPosition;
			m_horizontalPositionFlg = true;
		}
		/// <summary>
		/// 横位置Getメソッドです。
		/// </summary>
		public UInt16 GetHorizontalPosition()
		{
			return m_horizontalPosition;
		}
		/// <summary>
		/// 横位置有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsHorizontalPositionFlg()
		{
			return m_horizontalPositionFlg;
		}
		#endregion
		#region 縦位置	設定・取得
		/// <summary>
		/// 縦位置Setメソッドです。
		/// </summary>
		/// <param name="verticalPosition">縦位置</param>
		public void SetVerticalPosition(UInt16 verticalPosition)
		{
			m_verticalPosition = verticalPosition;
			m_verticalPositionFlg = true;
		}
		/// <summary>
		/// 縦位置Getメソッドです。
		/// </summary>
		public UInt16 GetVerticalPosition()
		{
			return m_verticalPosition;
		}
		/// <summary>
		/// 縦位置有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsVerticalPositionFlg()
		{
			return m_verticalPositionFlg;
		}
		#endregion
		#region 横幅	設定・取得
		/// <summary>
		/// 横幅Setメソッドです。
		/// </summary>
		/// <param name="width">横幅</param>
		public void SetWidth(UInt16 width)
		{
			// The width is stored as given, with no check against the position or any window.
			m_width = width;
			m_widthFlg = true;
		}
		/// <summary>
		/// 横幅Getメソッドです。
		/// </summary>
		public UInt16 GetWidth()
		{
			return m_width;
		}
		/// <summary>
		/// 横幅有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsWidthFlg()
		{
			return m_widthFlg;
		}
		#endregion
		#region 縦幅	設定・取得
		/// <summary>
		/// 縦幅Setメソッドです。
		/// </summary>
		/// <param name="height">縦幅</param>
		public void SetHeight(UInt16 height)
		{
			m_height = height;
			m_heightFlg = true;
		}
		/// <summary>
		/// 縦幅Getメソッドです。
		/// </summary>
		public UInt16 GetHeight()
		{
			return m_height;
		}
		/// <summary>
		/// 縦幅有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsHeightFlg()
		{
			return m_heightFlg;
		}
		#endregion
		#region 時間情報フラグ	設定・取得
		/// <summary>
		/// 時間情報フラグSetメソッドです。
		/// </summary>
		/// <param name="forcedOnFlag">時間情報フラグ</param>
		public void SetForcedOnFlag(bool forcedOnFlag)
		{
			// As with cropping, false with the flag raised means explicitly off rather than unset.
			m_forcedOnFlag = forcedOnFlag;
			m_forcedOnFlagFlg = true;
		}
		/// <summary>
		/// 時間情報フラグGetメソッドです。
		/// </summary>
		public bool GetForcedOnFlag()
		{
			return m_forcedOnFlag;
		}
		/// <summary>
		/// 時間情報フラグ有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsForcedOnFlagFlg()
		{
			return m_forcedOnFlagFlg;
		}
		#endregion

		#region ClearDateメソッド
		/// <summary>
		/// ClearDateメソッドです。
		/// </summary>
		/// <remarks>
		/// 各クラスのフィールド値をクリアするために使用します。
		/// </remarks>
		public void ClearObjectIdRef()
		{
			// Only the object and window references can be cleared; the position, size and flag
			// fields keep their set state once given.
			m_objectIdRef			= 0;
			m_objectIdRefFlg		= false;
		}
		public void ClearWindowIdRef()
		{
			m_windowIdRef			= 0;
			m_windowIdRefFlg		= false;
		}
		#endregion
	}
}
