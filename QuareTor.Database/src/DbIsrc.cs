using System;
using System.Text.RegularExpressions;

namespace QuareTor.Database
{
	/// <summary>
	/// DbIsrc の概要の説明です。
	/// </summary>
	public class DbIsrc
	{
		#region メンバ

		protected string countryCode;
		protected string copyrightHolder;
		protected string recodingYear;
		protected string recodingNumber;

		#endregion

		#region メソッド

		/// <summary>
		/// Every part starts as null, the same value the setters store for an empty string.
		/// </summary>
		public DbIsrc()
		{
			this.countryCode = null;
			this.copyrightHolder = null;
			this.recodingYear = null;
			this.recodingNumber = null;
		}

		/// <summary>
		/// 国コードをセットします
		/// 国コードは2桁かつ、半角英大文字でなければ登録しない
		/// null及び空文字は無条件で登録
		/// </summary>
		/// <param name="countryCode">国コード</param>
		/// <returns>
		///	false … 設定失敗
		///	true  … 設定成功
		///</returns>
		public bool SetCountryCode(string countryCode)
		{
			// 返却値
			bool rc = false;
			// Null and "" are both stored as null and reported as success, so clearing a part
			// never fails.
			if(countryCode == null || countryCode.Equals(String.Empty))
			{
				// 無条件に登録
				this.countryCode = null;
				rc = true;
			}
			else if(countryCode.Length == 2)
			{
				// 2桁の場合,半角英大文字で設定の有無をチェック
				Regex r = new Regex("^[A-Z]+$");
				// Needs uppercase A-Z only: "JP" is stored, while "jp" or "J1" returns false.
				if(r.IsMatch(countryCode))
				{
					this.countryCode = countryCode;
					rc = true;
				}
			}
			return rc;
		}

		/// <summary>
		/// 国コードを取得します
		/// </summary>
		/// <returns>国コード</returns>
		public string GetCountryCode()
		{
			return this.countryCode;
		}

		/// <summary>
		/// 著作権所有者をセットします
		/// 著作権所有者は3桁かつ、半角英大文字及び半角数字でなければ登録しない
		/// null及び空文字は無条件で登録
		/// </summary>
		/// <param name="copyrightHolder">著作権所有者</param>
		/// <returns>
		///	false … 設定失敗
		///	true  … 設定成功
		///</returns>
		public bool SetCopyrightHolder(string copyrightHolder)
		{
			// 返却値
			bool rc = false;
			if(copyrightHolder == null || copyrightHolder.Equals(String.Empty))
			{
				// 無条件に登録
				this.copyrightHolder = null;
				rc = true;
			}
			else if(copyrightHolder.Length == 3)
			{
				// 3桁の場合,半角英大文字及び半角数字で設定の有無をチェック
				Regex r = new Regex("^([A-Z]|[0-9])+$");
				if(r.IsMatch(copyrightHolder))
				{
					this.copyrightHolder = copyrightHolder;
					rc = true;
				}
			}
			return rc;
		}

		/// <summary>
		/// 著作権所有者を取得します
		/// </summary>
		/// <returns>著作権所有者</returns>
		public string GetCopyrightHolder()
		{
			return this.copyrightHolder;
		}

		/// <summary>
		/// 録音年度をセットします
		/// 録音年度は2桁かつ、半角数字でなければ登録しない
		/// null及び空文字は無条件で登録
		/// </summary>
		/// <param name="recodingYear">録音年度</param>
		/// <returns>
		///	false … 設定失敗
		///	true  … 設定成功
		///</returns>
		public bool SetRecodingYear(string recodingYear)
		{
			// 返却値
			bool rc = false;
			if(recodingYear == null || recodingYear.Equals(String.Empty))
			{
				// 無条件に登録
				this.recodingYear = null;
				rc = true;
			}
			else if(recodingYear.Length == 2)
			{
				// 2桁の場合,半角数字で設定の有無をチェック
				Regex r = new Regex("^[0-9]+$");
				if(r.IsMatch(recodingYear))
				{
					this.recodingYear = recodingYear;
					rc = true;
				}
			}
			return rc;
		}

		/// <summary>
		/// 録音年度を取得します
		/// </summary>
		/// <returns>録音年度</returns>
		public string GetRecodingYear()
		{
			return this.recodingYear;
		}

		/// <summary>
		/// 管理番号(録音順)をセットします
		/// 管理番号(録音順)は5桁かつ、半角数字でなければ登録しない
		/// null及び空文字は無条件で登録
		/// </summary>
		/// <param name="recodingNumber">管理番号(録音順)</param>
		/// <returns>
		///	false … 設定失敗
		///	true  … 設定成功
		///</returns>
		public bool SetRecodingNumber(string recodingNumber)
		{
			// 返却値
			bool rc = false;
			if(recodingNumber == null || recodingNumber.Equals(String.Empty))
			{
				// 無条件に登録
				this.recodingNumber = null;
				rc = true;
			}
			else if(recodingNumber.Length == 5)
			{
				// 5桁の場合,半角数字で設定の有無をチェック
				Regex r = new Regex("^[0-9]+$");
				if(r.IsMatch(recodingNumber))
				{
					this.recodingNumber = recodingNumber;
					rc = true;
				}
			}
			return rc;
		}

		/// <summary>
		/// 管理番号(録音順)を取得します
		/// </summary>
		/// <returns>管理番号(録音順)</returns>
		public string GetRecodingNumber()
		{
			return this.recodingNumber;
		}

		#endregion
	}
}
