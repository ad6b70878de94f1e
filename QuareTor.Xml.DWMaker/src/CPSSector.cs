namespace QuareTor.Xml.DWMaker
{
	/// <summary>
	/// Serial number & ROM Mark情報
	/// </summary>
	public class CpsSector
	{
		/// <summary>ROM Mark(IV)情報</summary>
		protected string romMarkIV;
		/// <summary>ROM Mark通信Flag情報</summary>
		protected string m_rMF;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CpsSector()
		{
			// The ROM Mark IV starts as a 3-character value. The RMF flag starts as null, so
			// GetRMF returns null until SetRMF accepts "0" or "1".
			this.romMarkIV = "000";
			m_rMF = null;
		}

		#region 引数が不正な場合にはfalseを返却。セットに成功した場合はtrueを返却

		/// <summary>
		/// ROM Mark(IV)情報のセット
		/// </summary>
		/// <param name="romMarkIV">romMarkIVの3桁ずつのStringにして渡すべし</param>
		/// <returns></returns>
		public bool SetRomMarkIV(string romMarkIV)
		{
            bool ret = false;
		    // Only the length is checked, so any 3 characters are accepted. A null argument throws
		    // NullReferenceException instead of returning false.
		    if(romMarkIV.Length == 3)
            {
                this.romMarkIV = romMarkIV;
                ret = true;
            }
			return ret;		
		}

		/// <summary>
		/// ROM Mark(IV)情報の取得
		/// </summary>
		/// <returns></returns>
		public string GetRomMarkIV()
		{
			return this.romMarkIV;
		}

		/// <summary>
		/// ROM Mark通信Flag情報のセット
		/// </summary>
		/// <param name="rMF">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetRMF(string rMF)
		{
			bool ret = false;
			// Once a value is set, a rejected or null call keeps it, so the flag cannot be reset
			// to null through this setter.
			if(!(rMF == null))
			{
				if(rMF.Length == 1)
				{
					if(rMF == "0" || rMF == "1")
					{
						this.m_rMF = rMF;
						ret = true;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// ROM Mark通信Flag情報の取得
		/// </summary>
		/// <returns></returns>
		public string GetRMF()
		{
			return m_rMF;
		}

		#endregion
	}
}
