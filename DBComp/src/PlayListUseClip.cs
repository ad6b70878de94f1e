/*
 * Gathers the distinct clip names of one play list in first-seen order and hands them out as
 * CalClip objects. AddClip scans the whole list and compares names with String.Equals, which is
 * ordinal and case-sensitive, so adding A, B, A keeps A, B. CreateList copies the list into a new
 * array.
 */
using System;
using System.Collections;

namespace DBComp
{
	//----- PlayListUseClip
	//=============================================================================
	// PlayListUseClip クラスのメンバ関数
	//=============================================================================
	/// <summary>
	/// Clip 情報格納リスト作成のための情報格納クラス
	/// CreatePlayListUseClip 関数で使用
	/// </summary>
	internal class PlayListUseClip
	{
		//-----------------------------------------------------------------------------
		public void AddClip(String clipName)
		{
			int count;
			CalClip  clip = null, find= null;
			byte flag = 0;

			// The scan is linear, so adding n names costs on the order of n squared comparisons.
			count = list.Count;		// 配列数の初期化
			for (int index = 0; index < count; index++)
			{
				clip = list[index] as CalClip;

				if (String.Equals(clip.ClipName, clipName) == true)
				{
					flag = 1;
					break;
				}

			}
			if (flag == 0)
			{// list内にないClipの時にはadd
				find = new CalClip(clipName);	//allocate
				list.Add(find);
			}
		}

		//-----------------------------------------------------------------------------
		public CalClip[] CreateList()
		{
			CalClip[] clipInPL;
			clipInPL = list.ToArray(typeof(CalClip)) as CalClip[];
			return clipInPL;
		}


		//-----------------------------------------------------------------------------
		public PlayListUseClip()
		{
			list = new ArrayList();
		}

		//-----------------------------------------------------------------------------
		private ArrayList list;
	}

}
