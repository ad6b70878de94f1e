namespace QuareTor.Database
{
	using System;
	using System.Collections;
	

	/// <summary>
	/// Index.xmlに定義されている各コンテンツの情報クラス
    /// </summary>
	public class IndexTitleContents
	{
		protected ArrayList titleContentsList;
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public IndexTitleContents()
		{
			titleContentsList = new ArrayList();
		}
		/// <summary>
		/// TitleContents設定処理
		/// </summary>
        /// <remarks>
        /// TitleContentsを設定する
        /// </remarks>
		/// <param name="titleContents"></param>
		public void SetTitleContentsList(TitleContents titleContents)
		{
			titleContentsList.Add(titleContents);
		}
		/// <summary>
		/// TitleContents取得処理
		/// </summary>
        /// <remarks>
        /// TitleContentsを取得する
        /// </remarks>
		/// <returns></returns>
		public ArrayList GetTitleContentsList()
		{
			return titleContentsList;
		}
	}
}
