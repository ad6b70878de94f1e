/*
 * Builds the GPR list for navigation commands. It takes the project's own register list and
 * applies the system-reserved GPR entries from the base class on top. GetGprListArray runs three
 * steps in order: it reads the project manager's list, then builds the reserved list, then merges
 * them. Because the merge runs last, reserved entries are applied after the project entries.
 */
using System.Collections;
using QuareTor.Common;
using QuareTor.Objects.BD;
using QuareTor.Client.ProjectManager;
using QuareTor.Resource;

namespace QuareTor.Library.BD
{
	/// <summary>
	/// GPR情報クラス
	/// </summary>
	public class GprInf : SystemGprInf
	{
		/// <summary>
		/// Project manager given at construction. GetGprListArray calls it directly, so a null here
		/// fails on the first call.
		/// </summary>
		ProjectMng m_pmg;

		/// <summary>
		/// GPR情報クラス
		/// </summary>
		public GprInf( ProjectMng pmg )
		{
			this.m_pmg = pmg;
		}

		/// <summary>
		/// GPR情報ArrayList取得
		/// </summary>
		/// <returns>GPR情報ArrayList（NaviRegisterItem型）</returns>
		public ArrayList GetGprListArray()
		{
			// Navigationコマンドプロジェクトから
			NaviRegisterList list1 = this.m_pmg.GetNaviRegisterList();
			// システム設定予約GPRから
			NaviRegisterList list2 = this.GetSystemOnlyGPR();

			// list1にlist2を合わす（重複時は上書き）
			NaviRegisterList list3 = this.MargeNaviRegisterList( list1, list2 );

			// ArrayList取得
			return list3.GetNaviRegisterList();
		}

		/// <summary>
		/// システム設定の予約レジスタのみ取得
		/// </summary>
		/// <returns>NaviRegisterList</returns>
		private NaviRegisterList GetSystemOnlyGPR()
		{
			// リストの生成
			NaviRegisterList rlist = new NaviRegisterList( RegisterType.GPR );

			// 予約GPR読み込み
			SystemGprInf.ReservedGpr[] list = this.GetReservedGpr();

			// 情報を挿入する
			foreach( SystemGprInf.ReservedGpr item in list )
			{
				// Each reserved entry's ID, name and memo become one item. The reserved entries
				// come from GetReservedGpr, which is inherited from SystemGprInf.
				NaviRegisterItem nitem = new NaviRegisterItem(
					item.gprID, item.gprName, item.gprMemo );

				rlist.SetNaviRegisterItem( nitem );
			}

			return rlist;
		}

		/// <summary>
		/// 2つのレジスタリストをマージ
		/// </summary>
		/// <param name="list1">QuareTor.Objects.BD.NaviRegisterList</param>
		/// <param name="list2">QuareTor.Objects.BD.NaviRegisterList</param>
		/// <returns>QuareTor.Objects.BD.NaviRegisterList</returns>
		private NaviRegisterList MargeNaviRegisterList( NaviRegisterList list1, NaviRegisterList list2 )
		{
			// List2に書いてあったら上書き、List1になければ追加する
			foreach( NaviRegisterItem item in list2.GetNaviRegisterList() )
			{
				// Items from list2 are passed, in list2's order, to list1's own setter, so list1's
				// rules decide how a repeated ID is handled.
				list1.SetNaviRegisterItem( item );
			}

			// Returns list1 itself rather than a new list, so the list obtained from the project
			// manager is the one that receives list2's items.
			return list1;
		}
	}
}
