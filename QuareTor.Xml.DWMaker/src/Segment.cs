namespace QuareTor.Xml.DWMaker
{
	/// <summary>
	/// ディスク情報ファイルのUSER_DATA_SEGMENTINFO情報。
	/// </summary>
	public class Segment
	{
		/// <summary>PSN(First)</summary>
		protected byte[] m_firstPSN;
		/// <summary>PSN(Last)</summary>
		protected byte[] m_lastPSN;
		/// <summary>Segment number</summary>
		protected uint m_number;

		/// <summary>Segment numberのフラグ</summary>
		protected bool m_numberFlg;

		/// <summary>
		/// オブジェクト生成時にはIsNumberFlg()==falseでnumberは未定義状態になるので、
		/// SetNumber()によって値をセットする。
		/// </summary>
		public Segment()
		{
			// Both PSNs start as four zero bytes, so GetFirstPSN and GetLastPSN never return null
			// on a new object.
			byte[] tmp;
			tmp = new byte[] {0x00, 0x00, 0x00, 0x00};
			m_firstPSN = tmp;
			tmp = new byte[] {0x00, 0x00, 0x00, 0x00};
			m_lastPSN = tmp;
			// m_number is left at its default of 0 until SetNumber is called. Callers must check
			// IsNumberFlg, because a GetNumber result of 0 cannot be told apart from "not set".
			m_numberFlg = false;
		}

		#region 引数が不正な場合にはfalseを返却。セットに成功した場合はtrueを返却

		/// <summary>
		/// PSN(First)情報の設定
		/// </summary>
		/// <param name="firstPSN">byte[4]でなければエラー.</param>
		/// <returns></returns>
		public bool SetFirstPSN(byte[] firstPSN)
		{
			bool ret = false;
			// A null argument throws NullReferenceException here rather than returning false. Any
			// length other than 4 is rejected and the old array is kept.
			if(firstPSN.Length == 4)
			{
				// The caller's array is stored by reference and not copied. Changing that array
				// later also changes this segment's PSN.
				m_firstPSN = firstPSN;
				ret = true;
			}
			return ret;
		}

		/// <summary>
		/// PSN(First)情報の取得
		/// </summary>
		/// <returns></returns>
		public byte[] GetFirstPSN()
		{
			// This returns the internal array itself, so a caller that writes into it changes the
			// stored value.
			return m_firstPSN;
		}

		/// <summary>
		/// PSN(Last)情報の設定
		/// </summary>
		/// <param name="lastPSN">byte[4]でなければエラー.</param>
		/// <returns></returns>
		public bool SetLastPSN(byte[] lastPSN)
		{
			bool ret = false;
			if(lastPSN.Length == 4)
			{
				m_lastPSN = lastPSN;
				ret = true;
			}
			return ret;
		}

		/// <summary>
		/// PSN(Last)情報の取得
		/// </summary>
		/// <returns></returns>
		public byte[] GetLastPSN()
		{
			return m_lastPSN;
		}

		/// <summary>
		/// Segment numberセットオブジェクトメソッド
		/// </summary>
		public void SetNumber(uint number)
		{
			m_number = number;
			// Once set, the flag stays true. No member here clears it again.
			m_numberFlg = true;
		}

		/// <summary>
		/// Segment number取得オブジェクトメソッド
		/// </summary>
		/// <returns></returns>
		public uint GetNumber()
		{
			return m_number;
		}

		/// <summary>
		/// Segment numberのフラグチェックメソッド
		/// </summary>
		/// <returns></returns>
		public bool IsNumberFlg()
		{
			return m_numberFlg;
		}

		#endregion
	}
}
