using System;
using Microsoft.VisualC;

namespace DBComp
{
//----- CalClip
//=============================================================================
// グローバル クラスのメンバ関数
//=============================================================================


	/// <summary>
	/// Clip 情報格納クラス
	/// CalPlayList 情報格納クラスのメンバ変数で使用する
	/// </summary>
	public class CalClip
	{
		/// <summary>
		/// クリップ名格納変数
		/// </summary>
		public String ClipName;

		/// <summary>
		/// 微細テーブル数格納変数
		/// </summary>
		public UInt32 FineTables;

		/// <summary>
		/// 粗テーブル数格納変数
		/// </summary>
		public UInt32 CoarseTables;

		/// <summary>
		/// ファイルサイズ格納変数
		/// </summary>
		public UInt32 FileSize;


		//-------------------------------------------------------------------------
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CalClip(String clipName)
		{
			// メンバ変数の初期化
			ClipName     = clipName;
			// Counts and size start at zero until a reader fills them in; a clip that is never
			// read keeps zeros.
			FineTables   = 0;
			CoarseTables = 0;
			FileSize     = 0;
		}
	}
}
