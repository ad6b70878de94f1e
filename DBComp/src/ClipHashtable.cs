using System;
using System.Collections;

namespace DBComp
{
	//----- ClipHashtable
	//=============================================================================
	// ClipHashtable クラスのメンバ関数
	//=============================================================================

	/// <summary>
	/// クリップ内マーク算出のための PTS (マーク時刻) 格納テーブル
	/// Hashtable クラスを使用
	/// </summary>
	public class ClipHashtable
	{
		//-----------------------------------------------------------------------------
		/// <summary>
		/// 指定したクリップに登録済みの PTS 配列を返却
		/// </summary>
		/// <param name="clipName">PTS 配列を所持するクリップ名の文字列</param>
		/// <returns>PTS 配列を返却</returns>
		public uint[] GetMarkList(String clipName)
		{
			ArrayList mark = null;
			uint[]      list = null;

			// An unknown clip name gives null from the Hashtable, and the method then returns null
			// rather than an empty array.
			mark = table[clipName] as ArrayList;
			if (mark == null)
				list = null;
			else
				list = mark.ToArray(typeof(uint)) as uint[];

			return list;	
		}

		//-----------------------------------------------------------------------------
		/// <summary>
		/// 指定したクリップに PTS (マーク時刻) を登録
		/// </summary>
		/// <param name="clipName">クリップ名の文字列</param>
		/// <param name="pts">登録する PTS</param>
		public void AddClipPTS(String clipName, uint pts)
		{
			ArrayList mark = table[clipName] as ArrayList;
			if (mark == null)
			{
				mark = new ArrayList();
				table[clipName] = mark;
			}
			mark.Add(pts);
		}

		//-----------------------------------------------------------------------------
		public ClipHashtable()
		{
			table = new Hashtable();

		}

		//-----------------------------------------------------------------------------
		private Hashtable table;


	}
}
