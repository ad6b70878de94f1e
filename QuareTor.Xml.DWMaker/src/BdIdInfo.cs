/************************************************************/
/*                                                          */
/*      BD Information ID information エレメントクラス      */
/*                                                          */
/************************************************************/

namespace QuareTor.Xml.DWMaker
{
	/// <summary>
	/// BD info Idエレメントクラス
	/// </summary>
	public class BdIdInfo
	{
		/// <summary>タイトルID</summary>
		protected string titleId;
		/// <summary>コンテンツ区分</summary>
		protected string contentsCategory;
		/// <summary>コンテンツ制作者情報</summary>
		protected string contentOwnerInfo;
		/// <summary>オーサリングスタジオ情報</summary>
		protected string authoringStudioInfo;
		/// <summary>レイヤ層数</summary>
		protected string numberOfLayer;
		/// <summary>レイヤ０のAUN先頭値</summary>
		protected string ucdStartAun;
		/// <summary>UCD L0領域合計Unit数</summary>
		protected string ucdL0TotalUnit;
		/// <summary>UCD L1領域合計Unit数</summary>
		protected string ucdL1TotalUnit;
		/// <summary>ハッシュタイプ</summary>
		protected string hashType;
		/// <summary>備考</summary>
		protected string memo;
		/// <summary>
		/// BD info IDクラス（コンストラクタ）
		/// </summary>
		public BdIdInfo()
		{
			// The default is "SHA1" padded with four spaces to fill the 8-character fixed length
			// that SetHashType enforces.
			hashType = "SHA1    ";
		}
		/// <summary>
		/// タイトルIDを設定する
		/// </summary>
		/// <param name="titleId">タイトルID</param>
		/// <returns>成功</returns>
		public bool SetTitleId(string titleId)
		{
			// Every setter here follows one pattern: false means the value was rejected and the
			// previous value is kept unchanged.
			bool ret = false;
			// Null is always accepted and clears the field, so null means "not set" rather than an
			// error.
			if (titleId == null)
			{
				this.titleId = null;
				ret = true;
			}
			else if(titleId.Length > 128)
			{
				// 128文字超
			}
			else
			{
				// Any string of 0 to 128 characters is accepted, including the empty string; only
				// length is checked, not content.
				this.titleId = titleId;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// タイトルIDを返す
		/// </summary>
		/// <returns>タイトルID</returns>
		public string GetTitleId()
		{
			return titleId;
		}
		/// <summary>
		/// コンテンツ区分を設定する
		/// </summary>
		/// <param name="contentsCategory">コンテンツ区分</param>
		/// <returns>成功</returns>
		public bool SetContentsCategory(string contentsCategory)
		{
			bool ret = false;
			if (contentsCategory == null)
			{
				this.contentsCategory = null;
				ret = true;
			}
			else if(contentsCategory.Length > 128)
			{
				// 128文字超
			}
			else
			{
				this.contentsCategory = contentsCategory;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// コンテンツ区分を返す
		/// </summary>
		/// <returns>コンテンツ区分</returns>
		public string GetContentsCategory()
		{
			return contentsCategory;
		}
		/// <summary>
		/// コンテンツ制作者情報を設定する
		/// </summary>
		/// <param name="contentOwnerInfo">コンテンツ制作者情報</param>
		/// <returns>成功</returns>
		public bool SetContentOwnerInfo(string contentOwnerInfo)
		{
			bool ret = false;
			if (contentOwnerInfo == null)
			{
				this.contentOwnerInfo = null;
				ret = true;
			}
			else if(contentOwnerInfo.Length > 128)
			{
				// 128文字超
			}
			else
			{
				this.contentOwnerInfo = contentOwnerInfo;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// コンテンツ制作者情報を返す
		/// </summary>
		/// <returns>コンテンツ制作者情報</returns>
		public string GetContentOwnerInfo()
		{
			return contentOwnerInfo;
		}
		/// <summary>
		/// オーサリングスタジオ情報を設定する
		/// </summary>
		/// <param name="authoringStudioInfo">オーサリングスタジオ情報</param>
		/// <returns>成功</returns>
		public bool SetAuthoringStudioInfo(string authoringStudioInfo)
		{
			bool ret = false;
			if (authoringStudioInfo == null)
			{
				this.authoringStudioInfo = null;
				ret = true;
			}
			else if(authoringStudioInfo.Length > 128)
			{
				// 128文字超
			}
			else
			{
				this.authoringStudioInfo = authoringStudioInfo;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// オーサリングスタジオ情報を返す
		/// </summary>
		/// <returns>オーサリングスタジオ情報</returns>
		public string GetAuthoringStudioInfo()
		{
			return authoringStudioInfo;
		}
		/// <summary>
		/// レイヤ層数を設定する
		/// </summary>
		/// <param name="numberOfLayer">レイヤ層数</param>
		/// <returns>成功</returns>
		public bool SetNumberOfLayer(string numberOfLayer)
		{
			bool ret = false;
			if (numberOfLayer == null)
			{
				this.numberOfLayer = null;
				ret = true;
			}
			else if(numberOfLayer != "1" && numberOfLayer != "2")
			{
				// 1「1層ディスク」
				// 2「2層ディスク」
			}
			else
			{
				this.numberOfLayer = numberOfLayer;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// レイヤ層数を返す
		/// </summary>
		/// <returns>レイヤ層数</returns>
		public string GetNumberOfLayer()
		{
			return numberOfLayer;
		}
		/// <summary>
		/// レイヤー０AUN先頭値を設定する
		/// </summary>
		/// <param name="ucdStartAun">レイヤー０AUN先頭値</param>
		/// <returns>成功</returns>
		public bool SetUcdStartAun(string ucdStartAun)
		{
			bool ret = false;
			if (ucdStartAun == null)
			{
				this.ucdStartAun = null;
				ret = true;
			}
			else if (ucdStartAun.Length != 8)
			{
				// 8文字固定長
			}
			else
			{
				this.ucdStartAun = ucdStartAun;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// レイヤー０AUN先頭値を返す
		/// </summary>
		/// <returns>レイヤー０AUN先頭値</returns>
		public string GetUcdStartAun()
		{
			return ucdStartAun;
		}
		/// <summary>
		/// UCD L0領域合計Unit数を設定する
		/// </summary>
		/// <param name="ucdL0TotalUnit">UCD L0領域合計Unit数</param>
		/// <returns>成功</returns>
		public bool SetUcdL0TotalUnit(string ucdL0TotalUnit)
		{
			bool ret = false;
			if (ucdL0TotalUnit == null)
			{
				this.ucdL0TotalUnit = null;
				ret = true;
			}
			else if (ucdL0TotalUnit.Length != 8)
			{
				// 8文字固定長
			}
			else
			{
				this.ucdL0TotalUnit = ucdL0TotalUnit;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// UCD L0領域合計Unit数を返す
		/// </summary>
		/// <returns>UCD L0領域合計Unit数</returns>
		public string GetUcdL0TotalUnit()
		{
			return ucdL0TotalUnit;
		}
		/// <summary>
		/// UCD L1領域合計Unit数を設定する
		/// </summary>
		/// <param name="ucdL1TotalUnit">UCD L1領域合計Unit数</param>
		/// <returns>成功</returns>
		public bool SetUcdL1TotalUnit(string ucdL1TotalUnit)
		{
			bool ret = false;
			if (ucdL1TotalUnit == null)
			{
				this.ucdL1TotalUnit = null;
				ret = true;
			}
			else if (ucdL1TotalUnit.Length != 8)
			{
				// 8文字固定長
			}
			else
			{
				this.ucdL1TotalUnit = ucdL1TotalUnit;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// UCD L1領域合計Unit数を返す
		/// </summary>
		/// <returns>UCD L1領域合計Unit数</returns>
		public string GetUcdL1TotalUnit()
		{
			return ucdL1TotalUnit;
		}
		/// <summary>
		/// ハッシュタイプを設定する
		/// </summary>
		/// <param name="hashType">ハッシュタイプ</param>
		/// <returns>成功</returns>
		public bool SetHashType(string hashType)
		{
			bool ret = false;
			if (hashType == null)
			{
				this.hashType = null;
				ret = true;
			}
			else if (hashType.Length != 8)
			{
				// 8文字固定長
			}
			else
			{
				this.hashType = hashType;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// ハッシュタイプを返す
		/// </summary>
		/// <returns>ハッシュタイプ</returns>
		public string GetHashType()
		{
			return hashType;
		}
		/// <summary>
		/// 備考を設定する
		/// </summary>
		/// <param name="memo">備考</param>
		/// <returns>成功</returns>
		public bool SetMemo(string memo)
		{
			bool ret = false;
			// Null clears the memo; a memo over 128 characters is rejected rather than truncated.
			if (memo == null)
			{
				this.memo = null;
				ret = true;
			}
			else if(memo.Length > 128)
			{
				// 128文字超は登録しない
			}
			else
			{
				this.memo = memo;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// 備考を返す
		/// </summary>
		/// <returns>備考</returns>
		public string GetMemo()
		{
			return memo;
		}
	}
}
