namespace QuareTor.Database
{
	/// <summary>
	/// データベースオブジェクトクラスです
	/// </summary>
	public class TextBox : RectBase
	{
		#region メンバ

		/// <summary>
		/// テキストの流れ方向(0:ホリゾンタル 1:バーチカル)
		/// </summary>
		protected byte m_textFlow;
		
		/// <summary>
		/// テキスト水平方向位置合わせ
		/// </summary>
		protected byte m_horizontalAlignment;

		/// <summary>
		/// テキスト垂直方向位置合わせ
		/// </summary>
		protected byte m_verticalAlignment;

		/// <summary>
		/// フィールドフラグ
		/// </summary>
		protected bool m_textFlowFlg;
		protected bool m_horizontalAlignmentFlg;
		protected bool m_verticalAlignmentFlg;

		#endregion

		#region メソッド

		/// <summary>
		/// The rectangle flags are cleared by the base constructor, which runs first.
		/// </summary>
		public TextBox()
		{
			//メンバの初期化
			m_textFlowFlg = false;
			m_horizontalAlignmentFlg = false;
			m_verticalAlignmentFlg = false;
		}

		/// <summary>
		/// テキストの流れ方向(0:ホリゾンタル 1:バーチカル)をセットします
		/// </summary>
		/// <param name="textFlow">テキストの流れ方向(0:ホリゾンタル 1:バーチカル)</param>
		public void SetTextFlow(byte textFlow)
		{
			// The field comment gives 0 and 1; other byte values are stored without a check.
			m_textFlow = textFlow;
			m_textFlowFlg = true;
		}

		/// <summary>
		/// テキスト水平方向位置合わせをセットします
		/// </summary>
		/// <param name="horizontalAlignment">テキスト水平方向位置合わせ</param>
		public void SetHorizontalAlignment(byte horizontalAlignment)
		{
			// Stored as a raw byte with no range check.
			m_horizontalAlignment = horizontalAlignment;
			m_horizontalAlignmentFlg = true;
		}

		/// <summary>
		/// テキスト垂直方向位置合わせをセットします
		/// </summary>
		/// <param name="verticalAlignment">テキスト垂直方向位置合わせ</param>
		public void SetVerticalAlignment(byte verticalAlignment)
		{
			m_verticalAlignment = verticalAlignment;
			m_verticalAlignmentFlg = true;
		}

		#region プロジェクション用メソッド

		/// <summary>
		/// テキストの流れ方向(0:ホリゾンタル 1:バーチカル)を取得します
		/// </summary>
		/// <returns>テキストの流れ方向(0:ホリゾンタル 1:バーチカル)</returns>
		public byte GetTextFlow()
		{
			return m_textFlow;
		}


		/// <summary>
		/// テキスト水平方向位置合わせを取得します
		/// </summary>
		/// <returns>テキスト水平方向位置合わせ</returns>
		public byte GetHorizontalAlignment()
		{
			return m_horizontalAlignment;
		}

		/// <summary>
		/// テキスト垂直方向位置合わせを取得します
		/// </summary>
		/// <returns>テキスト垂直方向位置合わせ</returns>
		public byte GetVerticalAlignment()
		{
			return m_verticalAlignment;
		}

		/// <summary>
		/// テキストの流れ方向(0:ホリゾンタル 1:バーチカル)がセットされているかのフラグを取得
		/// </summary>
		/// <returns>テキストの流れ方向(0:ホリゾンタル 1:バーチカル)がセットされているかのフラグ</returns>
		public bool IsTextFlowFlg()
		{
			return m_textFlowFlg;
		}

		/// <summary>
		/// テキスト水平方向位置合わせがセットされているかのフラグを取得
		/// </summary>
		/// <returns>テキスト水平方向位置合わせがセットされているかのフラグ</returns>
		public bool IsHorizontalAlignmentFlg()
		{
			return m_horizontalAlignmentFlg;
		}

		/// <summary>
		/// テキスト垂直方向位置合わせがセットされているかのフラグを取得
		/// </summary>
		/// <returns>テキスト垂直方向位置合わせがセットされているかのフラグ</returns>
		public bool IsVerticalAlignmentFlg()
		{
			return m_verticalAlignmentFlg;
		}

		#endregion //プロジェクション用メソッド

		#endregion //メソッド
	}
}
