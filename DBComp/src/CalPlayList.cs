using System;
using Microsoft.VisualC;

namespace DBComp
{
//----- CalPlayList
//=============================================================================
// グローバル クラスのメンバ関数
//=============================================================================


	/// <summary>
	/// Clip 情報格納クラス
	/// CDBComp クラスのメンバ返却時に使用する構造体
	/// </summary>
	[MiscellaneousBits(1)]
	public class CalPlayList
	{
		/// <summary>
		/// PlayList 名格納変数
		/// </summary>
		public String    PlayListName;

		/// <summary>
		/// Clip 情報格納クラス配列型変数
		/// Clip 情報格納クラスを使用
		/// </summary>
		public CalClip[] ClipInPL  ;
	};
}
