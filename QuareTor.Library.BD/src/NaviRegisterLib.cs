/*
 * Gives one entry point for the GPR and PSR item lists used by navigation command settings. Each
 * call forwards to a new GprInf or PsrInf. Only the GPR path uses the stored project manager; PSR
 * items come from the resource folder instead.
 */
using System.Collections;
using QuareTor.Common;
using QuareTor.Objects.BD;
using QuareTor.Client.ProjectManager;
using QuareTor.Resource;

namespace QuareTor.Library.BD
{
	/// <summary>
	/// Navigationコマンド設定レジスタ情報ライブラリ
	/// </summary>
	public class NaviRegisterLib
	{
		ProjectMng m_pmg;

		/// <summary>
		/// Navigationコマンド設定レジスタ情報ライブラリ
		/// </summary>
		public NaviRegisterLib( ProjectMng pmg )
		{
			this.m_pmg = pmg;
		}

		/// <summary>
		/// GPR情報ArrayList取得
		/// </summary>
		/// <returns>GPR情報ArrayList（NaviRegisterItem型）</returns>
		public ArrayList GetGprListArray()
		{
			// A new GprInf is made on every call and nothing is cached, so each call reads the
			// project and reserved data again.
			GprInf gpr = new GprInf( this.m_pmg );
			return gpr.GetGprListArray();
		}

		/// <summary>
		/// PSR情報ArrayList取得
		/// </summary>
		/// <returns>PSR情報ArrayList（NaviRegisterItem型）</returns>
		public ArrayList GetPsrListArray()
		{
			PsrInf psr = new PsrInf();
			return psr.GetPsrListArray();
		}
	}
}
