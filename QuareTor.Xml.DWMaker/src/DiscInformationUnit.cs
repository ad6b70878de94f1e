/************************************************************/
/*                                                          */
/*      Disk Inforamtion Unitエレメントクラス               */
/*                                                          */
/************************************************************/

namespace QuareTor.Xml.DWMaker
{
	/// <summary>
	/// Disk Inforamtion Unitエレメントクラス
	/// </summary>
	public class DiscInformationUnit
	{
		/// <summary>リストヘッダー</summary>
		protected ListHeader listHeader;
		/// <summary>
		/// Disc Information Data Field抽象化クラス
		/// </summary>
		protected DiscInformationData discInformationData;
		/// <summary>
		/// Disc Information Unitクラス（コンストラクタ）
		/// </summary>
		public DiscInformationUnit()
		{
		}
		/// <summary>
		/// リストヘッダーを設定する
		/// </summary>
		/// <param name="listHeader">リストヘッダー</param>
		public void SetListHeader(ListHeader listHeader)
		{
			// The header and data are stored by reference, so later changes made through the
			// caller's instance show up here too.
			this.listHeader = listHeader;
		}
		/// <summary>
		/// リストヘッダーを返す
		/// </summary>
		/// <returns>リストヘッダー</returns>
		public ListHeader GetListHeader()
		{
			return listHeader;
		}
		/// <summary>
		/// Disc Information Data抽象化クラスを設定する
		/// </summary>
		/// <param name="discInformationData">Disc Information Data</param>
		public void SetDiscInformationData(DiscInformationData discInformationData)
		{
			// Either part may be left null; nothing here requires both to be set before use.
			this.discInformationData = discInformationData;
		}
		/// <summary>
		/// Disc Information Data抽象化クラスクラスを返す
		/// </summary>
		/// <returns>Disc Information Data</returns>
		public DiscInformationData GetDiscInformationData()
		{
			return discInformationData;
		}
	}
}
