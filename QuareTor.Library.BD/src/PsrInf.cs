/*
 * Builds the PSR item list by reading a name and memo for each PSR index from the navigation
 * command resource in the application's resource folder. Indexes run from 0 to PsrMaxNum − 1, and
 * each index becomes one item whose ID is that index.
 */
using QuareTor.Common;
using QuareTor.Resource;
using QuareTor.Environment;
using QuareTor.Objects.BD;

using System.Collections;

namespace QuareTor.Library.BD
{
	/// <summary>
	/// PSR情報クラス
	/// </summary>
	public class PsrInf
	{
		#region Constの定義
		/// <summary>
		/// Number of PSR indexes read; with 128, the loop asks the resource for indexes 0 through
		/// 127.
		/// </summary>
		const int PsrMaxNum = 128;
		#endregion

		/// <summary>
		/// PSR情報クラス
		/// </summary>
		public PsrInf()
		{
		}

		/// <summary>
		/// PSR情報ArrayList取得
		/// </summary>
		/// <returns>PSR情報ArrayList（NaviRegisterItem型）</returns>
		public ArrayList GetPsrListArray()
		{
			// リソースパスの取得
			string path = AppEnv.ResourceFolderPath;

			// リソースの取得
			NaviCommandResource res = new NaviCommandResource( path );
			if( res == null )
				return null;

			NaviRegisterList rlist = new NaviRegisterList( RegisterType.GPR );
			// PSR名取得
			for( int i=0; i<PsrMaxNum; i++ )
			{
				// PSRの名前とメモを取得
				string name = res.GetPsrName( i );
				string memo= res.GetPsrMemo( i );
				// The loop counter is used directly as the item ID, so IDs match the resource
				// indexes one to one.
				NaviRegisterItem nitem = new NaviRegisterItem( i, name, memo );

				rlist.SetNaviRegisterItem( nitem );
			}

			// ArrayList取得
			return rlist.GetNaviRegisterList();
		}
	}
}
