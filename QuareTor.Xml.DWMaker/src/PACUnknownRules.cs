namespace QuareTor.Xml.DWMaker
{
    /// <summary>
    /// ディスク情報ファイルのPACUnknownRules情報
    /// </summary>
	public class PACUnknownRules
	{
		/// <summary>PAC Unknown Special rule - PAC cluster info - READ</summary>
		protected string m_pacCluster_R;
		/// <summary>PAC Unknown Special rule - PAC cluster info - WRITE</summary>
		protected string m_pacCluster_W;
		/// <summary>PAC Unknown Special rule - Data zone - READ</summary>
		protected string m_dataZone_R;
		/// <summary>PAC Unknown Special rule - Data zone - WRITE</summary>
		protected string m_dataZone_W;
		/// <summary>PAC Unknown Special rule - Control data zone - READ</summary>
		protected string m_controlDataZones_R;
		/// <summary>PAC Unknown Special rule - Control data zone - WRITE</summary>
		protected string m_controlDataZones_W;
		/// <summary>PAC Unknown Special rule - Unused - WRITE</summary>
		protected string m_unused_W;
		/// <summary>PAC Unknown Special rule - Info1,2,3,4 Reserved0 - WRITE</summary>
		protected string m_info1_2_3_4Reserved0_W;
		/// <summary>PAC Unknown Special rule - Info1 Reserved1 - READ</summary>
		protected string m_info1Reserved1_R;
		/// <summary>PAC Unknown Special rule - Info1 Reserved1 - WRITE</summary>
		protected string m_info1Reserved1_W;
		/// <summary>PAC Unknown Special rule - Info1 Reserved2 - READ</summary>
		protected string m_info1Reserved2_R;
		/// <summary>PAC Unknown Special rule - Info1 Reserved2 - WRITE</summary>
		protected string m_info1Reserved2_W;
		/// <summary>PAC Unknown Special rule - Info1 Reserved3 - READ</summary>
		protected string m_info1Reserved3_R;
		/// <summary>PAC Unknown Special rule - Info1 Reserved3 - WRITE</summary>
		protected string m_info1Reserved3_W;
		/// <summary>PAC Unknown Special rule - Info1 Reserved4 - READ</summary>
		protected string m_info1Reserved4_R;
		/// <summary>PAC Unknown Special rule - Info1 Reserved4 - WRITE</summary>
		protected string m_info1Reserved4_W;
		/// <summary>PAC Unknown Special rule - Info2 Reserved5 - READ</summary>
		protected string m_info2Reserved5_R;
		/// <summary>PAC Unknown Special rule - Info2 Reserved5 - WRITE</summary>
		protected string m_info2Reserved5_W;
		/// <summary>PAC Unknown Special rule - Info2 Reserved6 - READ</summary>
		protected string m_info2Reserved6_R;
		/// <summary>PAC Unknown Special rule - Info2 Reserved6 - WRITE</summary>
		protected string m_info2Reserved6_W;
		/// <summary>PAC Unknown Special rule - Info2 Reserved7 - READ</summary>
		protected string m_info2Reserved7_R;
		/// <summary>PAC Unknown Special rule - Info2 Reserved7 - WRITE</summary>
		protected string m_info2Reserved7_W;
		/// <summary>PAC Unknown Special rule - Info2 Reserved8 - READ</summary>
		protected string m_info2Reserved8_R;
		/// <summary>PAC Unknown Special rule - Info2 Reserved8 - WRITE</summary>
		protected string m_info2Reserved8_W;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PACUnknownRules()
		{
			// Every READ flag starts at "0" and every WRITE flag at "1", so a fresh object reports
			// these flags as writable but not readable until a setter changes them. Getters return
			// these strings as they stand, so callers compare them with "0" or "1" rather than
			// parsing a number.
			m_pacCluster_R = "0";
			m_pacCluster_W = "1";
			m_dataZone_R = "0";
			m_dataZone_W = "1";
			m_controlDataZones_R = "0";
			m_controlDataZones_W = "1";
			// Unused and Info1,2,3,4 Reserved0 have only a WRITE flag, with no READ counterpart
			// and no READ setter or getter.
			m_unused_W = "1";
			m_info1_2_3_4Reserved0_W = "1";
			m_info1Reserved1_R = "0";
			m_info1Reserved1_W = "1";
			m_info1Reserved2_R = "0";
			m_info1Reserved2_W = "1";
			m_info1Reserved3_R = "0";
			m_info1Reserved3_W = "1";
			m_info1Reserved4_R = "0";
			m_info1Reserved4_W = "1";
			m_info2Reserved5_R = "0";
			m_info2Reserved5_W = "1";
			m_info2Reserved6_R = "0";
			m_info2Reserved6_W = "1";
			m_info2Reserved7_R = "0";
			m_info2Reserved7_W = "1";
			m_info2Reserved8_R = "0";
			m_info2Reserved8_W = "1";
		}

		#region 引数が不正な場合にはfalseを返却。セットに成功した場合はtrueを返却

		/// <summary>
		/// PAC Unknown Special rule - PAC cluster info - READ設定
		/// </summary>
		/// <param name="pacCluster_R">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetPacCluster_R(string pacCluster_R)
		{
			// Each setter follows the same pattern: it returns false and leaves the stored value
			// untouched when the input is rejected. A null input is rejected rather than stored,
			// so after construction these fields never hold null.
			bool ret = false;
			// The null check has to come before the Length test. Without it, a null argument would
			// throw NullReferenceException instead of returning false.
			if(!(pacCluster_R == null))
			{
				// The Length test is implied by the equality test below, because only
				// one-character strings can equal "0" or "1". It adds no extra rule, so it can be
				// removed without changing behaviour.
				if(pacCluster_R.Length == 1)
				{
					// This is an ordinal, case-sensitive comparison. " 1", "01", "true" and "2"
					// are all rejected.
					if(pacCluster_R == "0" || pacCluster_R == "1")
					{
						// The caller's own string reference is stored. Strings are immutable, so
						// sharing it is harmless.
						this.m_pacCluster_R = pacCluster_R;
						ret = true;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// PAC Unknown Special rule - PAC cluster infoの読み込み情報を取得
		/// </summary>
		/// <returns></returns>
		public string GetPacCluster_R()
		{
			return m_pacCluster_R;
		}

		/// <summary>
		/// PAC Unknown Special rule - PAC cluster info - WRITE設定
		/// </summary>
		/// <param name="pacCluster_W">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetPacCluster_W(string pacCluster_W)
		{
			// Same validation as SetPacCluster_R: only "0" or "1" is accepted, and null or any
			// other string returns false and keeps the previous value.
			bool ret = false;
			if(!(pacCluster_W == null))
			{
				if(pacCluster_W.Length == 1)
				{
					if(pacCluster_W == "0" || pacCluster_W == "1")
					{
						this.m_pacCluster_W = pacCluster_W;
						ret = true;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// PAC Unknown Special rule - PAC cluster infoの書き込み情報を取得
		/// </summary>
		/// <returns></returns>
		public string GetPacCluster_W()
		{
			return m_pacCluster_W;
		}

		/// <summary>
		/// PAC Unknown Special rule - Data zone - READ設定
		/// </summary>
		/// <param name="dataZone_R">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetDataZone_R(string dataZone_R)
		{
			bool ret = false;
			if(!(dataZone_R == null))
			{
				if(dataZone_R.Length == 1)
				{
					if(dataZone_R == "0" || dataZone_R == "1")
					{
						this.m_dataZone_R = dataZone_R;
						ret = true;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// PAC Unknown Special rule - Data zoneの読み込み情報を取得
		/// </summary>
		/// <returns></returns>
		public string GetDataZone_R()
		{
			return m_dataZone_R;
		}

		/// <summary>
		/// PAC Unknown Special rule - Data zone - WRITE設定
		/// </summary>
		/// <param name="dataZone_W">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetDataZone_W(string dataZone_W)
		{
			bool ret = false;
			if(!(dataZone_W == null))
			{
				if(dataZone_W.Length == 1)
				{
					if(dataZone_W == "0" || dataZone_W == "1")
					{
						this.m_dataZone_W = dataZone_W;
						ret = true;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// PAC Unknown Special rule - Data zoneの書き込み情報を取得
		/// </summary>
		/// <returns></returns>
		public string GetDataZone_W()
		{
			return m_dataZone_W;
		}

		/// <summary>
		/// PAC Unknown Special rule - Control data zone - READ設定
		/// </summary>
		/// <param name="controlDataZones_R">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetControlDataZones_R(string controlDataZones_R)
		{
			bool ret = false;
			if(!(controlDataZones_R == null))
			{
				if(controlDataZones_R.Length == 1)
				{
					if(controlDataZones_R == "0" || controlDataZones_R == "1")
					{
						this.m_controlDataZones_R = controlDataZones_R;
						ret = true;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// PAC Unknown Special rule - Control data zoneの読み込み情報を取得
		/// </summary>
		/// <returns></returns>
		public string GetControlDataZones_R()
		{
			return m_controlDataZones_R;
		}

		/// <summary>
		/// PAC Unknown Special rule - Control data zone - WRITE設定
		/// </summary>
		/// <param name="controlDataZones_W">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetControlDataZones_W(string controlDataZones_W)
		{
			bool ret = false;
			if(!(controlDataZones_W == null))
			{
				if(controlDataZones_W.Length == 1)
				{
					if(controlDataZones_W == "0" || controlDataZones_W == "1")
					{
						this.m_controlDataZones_W = controlDataZones_W;
						ret = true;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// PAC Unknown Special rule - Control data zoneの書き込み情報を取得
		/// </summary>
		/// <returns></returns>
		public string GetControlDataZones_W()
		{
			return m_controlDataZones_W;
		}

		/// <summary>
		/// PAC Unknown Special rule - Unused - WRITE設定
		/// </summary>
		/// <param name="unused_W">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetUnused_W(string unused_W)
		{
			bool ret = false;
			if(!(unused_W == null))
			{
				if(unused_W.Length == 1)
				{
					if(unused_W == "0" || unused_W == "1")
					{
						this.m_unused_W = unused_W;
						ret = true;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// PAC Unknown Special rule - Unusedの書き込み情報を取得
		/// </summary>
		/// <returns></returns>
		public string GetUnused_W()
		{
			return m_unused_W;
		}
		/// <summary>
		/// PAC Unknown Special rule - Info1,2,3,4 Reserved0 - WRITE設定
		/// </summary>
		/// <param name="info1_2_3_4Reserved0_W">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetInfo1_2_3_4Reserved0_W(string info1_2_3_4Reserved0_W)
		{
			// This is the single WRITE flag shared by Info1 to Info4 Reserved0. Changing it
			// affects all four at once, because there is no per-Info field for it.
			bool ret = false;
			if(!(info1_2_3_4Reserved0_W == null))
			{
				if(info1_2_3_4Reserved0_W.Length == 1)
				{
					if(info1_2_3_4Reserved0_W == "0" || info1_2_3_4Reserved0_W == "1")
					{
						this.m_info1_2_3_4Reserved0_W = info1_2_3_4Reserved0_W;
						ret = true;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// PAC Unknown Special rule - Info1,2,3,4 Reserved0の書き込み情報を取得
		/// </summary>
		/// <returns></returns>
		public string GetInfo1_2_3_4Reserved0_W()
		{
			return m_info1_2_3_4Reserved0_W;
		}
		/// <summary>
		/// PAC Unknown Special rule - Info1 Reserved1 - READ設定
		/// </summary>
		/// <param name="info1Reserved1_R">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetInfo1Reserved1_R(string info1Reserved1_R)
		{
			// From here to the end of the class, each READ/WRITE setter repeats the same rule:
			// only "0" or "1" is stored, otherwise it returns false with no change. If the
			// accepted set changes, every setter must be edited in the same way.
			bool ret = false;
			if(!(info1Reserved1_R == null))
			{
				if(info1Reserved1_R.Length == 1)
				{
					if(info1Reserved1_R == "0" || info1Reserved1_R == "1")
					{
						this.m_info1Reserved1_R = info1Reserved1_R;
						ret = true;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// PAC Unknown Special rule - Info1 Reserved1の読み込み情報を取得
		/// </summary>
		/// <returns></returns>
		public string GetInfo1Reserved1_R()
		{
			return m_info1Reserved1_R;
		}

		/// <summary>
		/// PAC Unknown Special rule - Info1 Reserved1 - WRITE設定
		/// </summary>
		/// <param name="info1Reserved1_W">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetInfo1Reserved1_W(string info1Reserved1_W)
		{
			bool ret = false;
			if(!(info1Reserved1_W == null))
			{
				if(info1Reserved1_W.Length == 1)
				{
					if(info1Reserved1_W == "0" || info1Reserved1_W == "1")
					{
						this.m_info1Reserved1_W = info1Reserved1_W;
						ret = true;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// PAC Info1 Reserved1の書き込み情報を取得
		/// </summary>
		/// <returns></returns>
		public string GetInfo1Reserved1_W()
		{
			return m_info1Reserved1_W;
		}

		/// <summary>
		/// PAC Info1 Reserved2 - READ設定
		/// </summary>
		/// <param name="info1Reserved2_R">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetInfo1Reserved2_R(string info1Reserved2_R)
		{
			bool ret = false;
			if(!(info1Reserved2_R == null))
			{
				if(info1Reserved2_R.Length == 1)
				{
					if(info1Reserved2_R == "0" || info1Reserved2_R == "1")
					{
						this.m_info1Reserved2_R = info1Reserved2_R;
						ret = true;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// PAC Unknown Special rule - Info1 Reserved2の読み込み情報を取得
		/// </summary>
		/// <returns></returns>
		public string GetInfo1Reserved2_R()
		{
			return m_info1Reserved2_R;
		}

		/// <summary>
		/// PAC Info1 Reserved2 - WRITE設定
		/// </summary>
		/// <param name="info1Reserved2_W">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetInfo1Reserved2_W(string info1Reserved2_W)
		{
			bool ret = false;
			if(!(info1Reserved2_W == null))
			{
				if(info1Reserved2_W.Length == 1)
				{
					if(info1Reserved2_W == "0" || info1Reserved2_W == "1")
					{
						this.m_info1Reserved2_W = info1Reserved2_W;
						ret = true;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// PAC Info1 Reserved2の書き込み情報を取得
		/// </summary>
		/// <returns></returns>
		public string GetInfo1Reserved2_W()
		{
			return m_info1Reserved2_W;
		}
		/// <summary>
		/// PAC Info1 Reserved3 - READ設定
		/// </summary>
		/// <param name="info1Reserved3_R">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetInfo1Reserved3_R(string info1Reserved3_R)
		{
			bool ret = false;
			if(!(info1Reserved3_R == null))
			{
				if(info1Reserved3_R.Length == 1)
				{
					if(info1Reserved3_R == "0" || info1Reserved3_R == "1")
					{
						this.m_info1Reserved3_R = info1Reserved3_R;
						ret = true;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// PAC Unknown Special rule - Info1 Reserved3の読み込み情報を取得
		/// </summary>
		/// <returns></returns>
		public string GetInfo1Reserved3_R()
		{
			return m_info1Reserved3_R;
		}

		/// <summary>
		/// PAC Info1 Reserved3 - WRITE設定
		/// </summary>
		/// <param name="info1Reserved3_W">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetInfo1Reserved3_W(string info1Reserved3_W)
		{
			bool ret = false;
			if(!(info1Reserved3_W == null))
			{
				if(info1Reserved3_W.Length == 1)
				{
					if(info1Reserved3_W == "0" || info1Reserved3_W == "1")
					{
						this.m_info1Reserved3_W = info1Reserved3_W;
						ret = true;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// PAC Info1 Reserved3の書き込み情報を取得
		/// </summary>
		/// <returns></returns>
		public string GetInfo1Reserved3_W()
		{
			return m_info1Reserved3_W;
		}

		/// <summary>
		/// PAC Info1 Reserved4 - READ設定
		/// </summary>
		/// <param name="info1Reserved4_R">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetInfo1Reserved4_R(string info1Reserved4_R)
		{
			bool ret = false;
			if(!(info1Reserved4_R == null))
			{
				if(info1Reserved4_R.Length == 1)
				{
					if(info1Reserved4_R == "0" || info1Reserved4_R == "1")
					{
						this.m_info1Reserved4_R = info1Reserved4_R;
						ret = true;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// PAC Unknown Special rule - Info1 Reserved4の読み込み情報を取得
		/// </summary>
		/// <returns></returns>
		public string GetInfo1Reserved4_R()
		{
			return m_info1Reserved4_R;
		}

		/// <summary>
		/// PAC Info1 Reserved4 - WRITE設定
		/// </summary>
		/// <param name="info1Reserved4_W">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetInfo1Reserved4_W(string info1Reserved4_W)
		{
			bool ret = false;
			if(!(info1Reserved4_W == null))
			{
				if(info1Reserved4_W.Length == 1)
				{
					if(info1Reserved4_W == "0" || info1Reserved4_W == "1")
					{
						this.m_info1Reserved4_W = info1Reserved4_W;
						ret = true;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// PAC Info1 Reserved4の書き込み情報を取得
		/// </summary>
		/// <returns></returns>
		public string GetInfo1Reserved4_W()
		{
			return m_info1Reserved4_W;
		}

		/// <summary>
		/// PAC Info2 Reserved5 - READ設定
		/// </summary>
		/// <param name="info2Reserved5_R">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetInfo2Reserved5_R(string info2Reserved5_R)
		{
			bool ret = false;
			if(!(info2Reserved5_R == null))
			{
				if(info2Reserved5_R.Length == 1)
				{
					if(info2Reserved5_R == "0" || info2Reserved5_R == "1")
					{
						this.m_info2Reserved5_R = info2Reserved5_R;
						ret = true;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// PAC Unknown Special rule - Info2 Reserved5の読み込み情報を取得
		/// </summary>
		/// <returns></returns>
		public string GetInfo2Reserved5_R()
		{
			return m_info2Reserved5_R;
		}

		/// <summary>
		/// PAC Info2 Reserved5 - WRITE設定
		/// </summary>
		/// <param name="info2Reserved5_W">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetInfo2Reserved5_W(string info2Reserved5_W)
		{
			bool ret = false;
			if(!(info2Reserved5_W == null))
			{
				if(info2Reserved5_W.Length == 1)
				{
					if(info2Reserved5_W == "0" || info2Reserved5_W == "1")
					{
						this.m_info2Reserved5_W = info2Reserved5_W;
						ret = true;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// PAC Info2 Reserved5の書き込み情報を取得
		/// </summary>
		/// <returns></returns>
		public string GetInfo2Reserved5_W()
		{
			return m_info2Reserved5_W;
		}

		/// <summary>
		/// PAC Info2 Reserved6 - READ設定
		/// </summary>
		/// <param name="info2Reserved6_R">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetInfo2Reserved6_R(string info2Reserved6_R)
		{
			bool ret = false;
			if(!(info2Reserved6_R == null))
			{
				if(info2Reserved6_R.Length == 1)
				{
					if(info2Reserved6_R == "0" || info2Reserved6_R == "1")
					{
						this.m_info2Reserved6_R = info2Reserved6_R;
						ret = true;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// PAC Unknown Special rule - Info2 Reserved6の読み込み情報を取得
		/// </summary>
		/// <returns></returns>
		public string GetInfo2Reserved6_R()
		{
			return m_info2Reserved6_R;
		}

		/// <summary>
		/// PAC Info2 Reserved6 - WRITE設定
		/// </summary>
		/// <param name="info2Reserved6_W">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetInfo2Reserved6_W(string info2Reserved6_W)
		{
			bool ret = false;
			if(!(info2Reserved6_W == null))
			{
				if(info2Reserved6_W.Length == 1)
				{
					if(info2Reserved6_W == "0" || info2Reserved6_W == "1")
					{
						this.m_info2Reserved6_W = info2Reserved6_W;
						ret = true;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// PAC Info2 Reserved6の書き込み情報を取得
		/// </summary>
		/// <returns></returns>
		public string GetInfo2Reserved6_W()
		{
			return m_info2Reserved6_W;
		}

		/// <summary>
		/// PAC Info2 Reserved7 - READ設定
		/// </summary>
		/// <param name="info2Reserved7_R">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetInfo2Reserved7_R(string info2Reserved7_R)
		{
			bool ret = false;
			if(!(info2Reserved7_R == null))
			{
				if(info2Reserved7_R.Length == 1)
				{
					if(info2Reserved7_R == "0" || info2Reserved7_R == "1")
					{
						this.m_info2Reserved7_R = info2Reserved7_R;
						ret = true;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// PAC Unknown Special rule - Info2 Reserved7の読み込み情報を取得
		/// </summary>
		/// <returns></returns>
		public string GetInfo2Reserved7_R()
		{
			return m_info2Reserved7_R;
		}

		/// <summary>
		/// PAC Info2 Reserved7 - WRITE設定
		/// </summary>
		/// <param name="info2Reserved7_W">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetInfo2Reserved7_W(string info2Reserved7_W)
		{
			bool ret = false;
			if(!(info2Reserved7_W == null))
			{
				if(info2Reserved7_W.Length == 1)
				{
					if(info2Reserved7_W == "0" || info2Reserved7_W == "1")
					{
						this.m_info2Reserved7_W = info2Reserved7_W;
						ret = true;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// PAC Info2 Reserved7の書き込み情報を取得
		/// </summary>
		/// <returns></returns>
		public string GetInfo2Reserved7_W()
		{
			return m_info2Reserved7_W;
		}

		/// <summary>
		/// PAC Info2 Reserved8 - READ設定
		/// </summary>
		/// <param name="info2Reserved8_R">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetInfo2Reserved8_R(string info2Reserved8_R)
		{
			bool ret = false;
			if(!(info2Reserved8_R == null))
			{
				if(info2Reserved8_R.Length == 1)
				{
					if(info2Reserved8_R == "0" || info2Reserved8_R == "1")
					{
						this.m_info2Reserved8_R = info2Reserved8_R;
						ret = true;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// PAC Info2 Reserved8の読み込み情報を取得
		/// </summary>
		/// <returns></returns>
		public string GetInfo2Reserved8_R()
		{
			return m_info2Reserved8_R;
		}

		/// <summary>
		/// PAC Info2 Reserved8 - WRITE設定
		/// </summary>
		/// <param name="info2Reserved8_W">1桁の文字列で、0/1のみ OK.</param>
		/// <returns></returns>
		public bool SetInfo2Reserved8_W(string info2Reserved8_W)
		{
			bool ret = false;
			if(!(info2Reserved8_W == null))
			{
				if(info2Reserved8_W.Length == 1)
				{
					if(info2Reserved8_W == "0" || info2Reserved8_W == "1")
					{
						this.m_info2Reserved8_W = info2Reserved8_W;
						ret = true;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// PAC Info2 Reserved8の書き込み情報を取得
		/// </summary>
		/// <returns></returns>
		public string GetInfo2Reserved8_W()
		{
			return m_info2Reserved8_W;
		}

		#endregion
	}
}
