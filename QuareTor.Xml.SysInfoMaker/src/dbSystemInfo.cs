/*
 * Collects system settings into one object: culture, user-information path, logging and backup
 * settings, a numbering type, an interval, a table of format names mapped to file extensions, and
 * the MUX, DL, safety-area and simulator sub-objects. String setters accept null but return false
 * and keep the previous value when a length limit is exceeded. Most scalar settings pair with a
 * flag that turns true only when their setter runs, so readers can tell a default from a supplied
 * value. The sub-objects are not created here and stay null until their setters are called.
 */
using System;

namespace QuareTor.Xml.SysInfoMaker
{
    /// <summary>
    /// xml から生成するクラスのため、出力クラスに記述の必要はありません。
    /// </summary>
    public class DbSystemInfo
    {
        /// <summary>
        /// Defaults to "en-US" in the constructor, and SetCulture may later replace it with null.
        /// </summary>
        protected System.String Culture;

        protected System.String UserInfomationFilePath;

        /// <summary>
        /// The three block fields and m_simulatorBlock are never created by this class, so their
        /// getters return null until the matching setter runs.
        /// </summary>
        protected QuareTor.Xml.SysInfoMaker.MUX_BlockInfo MUX_Block;

        protected QuareTor.Xml.SysInfoMaker.DL_BlockInfo DL_Block;

        protected QuareTor.Xml.SysInfoMaker.SafetyAreaInfo Safety_Area;

        /// <summary>
        /// Zero until set. m_autoBackupIntervalFlg tells whether a 0 was supplied or is only the
        /// default.
        /// </summary>
        protected int m_autoBackupInterval;

        protected bool m_isLogging;

        protected string m_logFilePath;

        protected SimulatorBlockInfo m_simulatorBlock;

        /// <summary>
        /// This flag and m_isLoggingFlg are not assigned in the constructor and rely on the bool
        /// default of false.
        /// </summary>
        protected bool m_autoBackupIntervalFlg;

        protected bool m_isLoggingFlg;

        protected int m_numBackupPrjOpened;

        protected String m_projectBackupPath;

        protected bool m_numBackupPrjOpenedFlg;

        protected bool m_projectBackupPathFlg;

        protected int m_numberingType;

        protected bool m_numberingTypeFlg;

        /// <summary>
        /// Maps a format name to an ArrayList of extension strings written without a leading dot.
        /// SortedList keeps the names ordered by key.
        /// </summary>
        protected System.Collections.SortedList m_extentionList;

        /// <summary>
        /// Declared as ulong, so the interval cannot be negative; 0 is the constructor default.
        /// </summary>
        protected ulong m_apIntervalPGAutoEncode;

        protected bool m_isApIntervalPGAutoEncodeFlg;

        public DbSystemInfo()
        {
            Culture = "en-US";
            this.UserInfomationFilePath = null;
            this.m_autoBackupInterval = 0;
            this.m_isLogging = false;
            this.m_logFilePath = null;
            this.m_projectBackupPath = null;
            this.m_numBackupPrjOpenedFlg = false;
            this.m_projectBackupPathFlg = false;
            this.m_numberingTypeFlg = false;
            // Fills m_extentionList with the built-in table, so GetExtentionList returns entries
            // even if SetExtentionList is never called.
            this.InitExtentionList();
            // The interval and its flag are assigned after the table is built. The order does not
            // matter, since none of these assignments reads another.
            this.m_apIntervalPGAutoEncode = 0;
            this.m_isApIntervalPGAutoEncodeFlg = false;
        }

        /// <summary>
        /// 入出力名定義初期化メソッド
        /// </summary>
        private void InitExtentionList
            ()
        {
            // クラスのインスタンスを生成
            this.m_extentionList = new System.Collections.SortedList();

            //----入出力名定義の追加----
            System.Collections.ArrayList arrayLisyAC3 = new System.Collections.ArrayList();
            arrayLisyAC3.Add("ac3");
            // SortedList.Add throws ArgumentException on a duplicate key, so every name added in
            // this method must be unique.
            this.m_extentionList.Add("Dolby Digital (AC3)",arrayLisyAC3);

            System.Collections.ArrayList arrayLisyEC3 = new System.Collections.ArrayList();
            arrayLisyEC3.Add("ec3");
            arrayLisyEC3.Add("eb3");
            this.m_extentionList.Add("Dolby Digital Plus",arrayLisyEC3);

            // Each key gets its own ArrayList even when its contents match another entry's.
            // Editing one list through GetExtentionList therefore leaves the other unchanged.
            System.Collections.ArrayList arrayLisyEC3_2 = new System.Collections.ArrayList();
            arrayLisyEC3_2.Add("ec3");
            arrayLisyEC3_2.Add("eb3");
            this.m_extentionList.Add("Dolby Digital Plus (2nd Audio)",arrayLisyEC3_2);

            System.Collections.ArrayList arrayLisyDLossless = new System.Collections.ArrayList();
            // Extensions are not unique across keys: ac3 appears here and under the first key, and
            // wav under two keys. The table therefore cannot be inverted into an extension-to-name
            // map without losing entries.
            arrayLisyDLossless.Add("ac3");
            this.m_extentionList.Add("Dolby Lossless",arrayLisyDLossless);

            System.Collections.ArrayList arrayLisyMLP = new System.Collections.ArrayList();
            arrayLisyMLP.Add("mlp");
            arrayLisyMLP.Add("vr");
            this.m_extentionList.Add("Dolby Lossless-MLP File",arrayLisyMLP);

            System.Collections.ArrayList arrayLisyDTS = new System.Collections.ArrayList();
            arrayLisyDTS.Add("dts");
            arrayLisyDTS.Add("cpt");
            this.m_extentionList.Add("DTS",arrayLisyDTS);

            System.Collections.ArrayList arrayLisyDTShd = new System.Collections.ArrayList();
            arrayLisyDTShd.Add("cpt");
            arrayLisyDTShd.Add("cptl");
            arrayLisyDTShd.Add("dtshd");
            this.m_extentionList.Add("DTS-HD",arrayLisyDTShd);

            System.Collections.ArrayList arrayLisyDTShd2 = new System.Collections.ArrayList();
            arrayLisyDTShd2.Add("cpt");
            arrayLisyDTShd2.Add("cptl");
            arrayLisyDTShd2.Add("dtshd");
            this.m_extentionList.Add("DTS-HD (2nd Audio)",arrayLisyDTShd2);

            System.Collections.ArrayList arrayLisyLPCM = new System.Collections.ArrayList();
            arrayLisyLPCM.Add("wav");
            arrayLisyLPCM.Add("pcm");
            arrayLisyLPCM.Add("w64");
            this.m_extentionList.Add("LPCM (WAV)",arrayLisyLPCM);

            System.Collections.ArrayList arrayLisyMPEG2 = new System.Collections.ArrayList();
            arrayLisyMPEG2.Add("m2v");
            arrayLisyMPEG2.Add("mpg");
            arrayLisyMPEG2.Add("mpeg");
            this.m_extentionList.Add("MPEG-2",arrayLisyMPEG2);

            System.Collections.ArrayList arrayLisyMPEG4 = new System.Collections.ArrayList();
            arrayLisyMPEG4.Add("avc");
            arrayLisyMPEG4.Add("bsf");
            arrayLisyMPEG4.Add("264");
            this.m_extentionList.Add("MPEG-4 AVC",arrayLisyMPEG4);

            System.Collections.ArrayList arrayLisyVC1 = new System.Collections.ArrayList();
            arrayLisyVC1.Add("vc1");
            arrayLisyVC1.Add("wmv");
            this.m_extentionList.Add("VC-1",arrayLisyVC1);

            System.Collections.ArrayList arrayLisySEBtn = new System.Collections.ArrayList();
            arrayLisySEBtn.Add("wav");
            this.m_extentionList.Add("ButtonSound",arrayLisySEBtn);
        }

        /// <summary>
        /// Cultureを設定します。
        /// </summary>
        public bool SetCulture(string str)
        {
            // 引数検査
            if (str == null)
            {
                // Null is accepted and replaces the en-US default, so GetCulture can return null
                // after this call.
                Culture = null;
                return true;
            }
            // More than 260 characters returns false and keeps the previous culture. For example,
            // a 261-character string leaves en-US in place if nothing else was set.
            if (str.Length > 260)
            {
                return false;
            }
            Culture = str;
            return true;
        }
        /// <summary>
        /// Cultureを返します.
        /// </summary>
        /// <returns></returns>
        public System.String GetCulture()
        {
            // Returns en-US, the last accepted string, or null after SetCulture(null).
            return Culture;
        }

        /// <summary>
        /// SysInfo.UserInfomationFilePath を写します。
        /// </summary>
        public bool SetFilePath(System.String str)
        {
            // 引数検査
            if (str == null)
            {
                // Follows the same null and 260-character rules as SetCulture. The path starts as
                // null.
                UserInfomationFilePath = null;
                return true;
            }
            if (str.Length > 260)
            {
                return false;
            }
            UserInfomationFilePath = str;
            return true;
        }
        /// <summary>
        /// SysInfo.UserInfomationFilePath を返します。
        /// </summary>
        public System.String GetFilePath()
        {
            return UserInfomationFilePath;
        }

        /// <summary>
        /// SysInfo.MUX_Block を返します。
        /// </summary>
        public MUX_BlockInfo GetMUX_Block()
        {
            return MUX_Block;
        }
        /// <summary>
        /// SysInfo.DL_Block を返します。
        /// </summary>
        public DL_BlockInfo GetDL_Block()
        {
            return DL_Block;
        }
        /// <summary>
        /// SysInfo.Safety_Area を返します。
        /// </summary>
        public SafetyAreaInfo GetSafety_Area()
        {
            return Safety_Area;
        }
        /// <summary>
        /// SysInfo.MUX_Block を写します。
        /// </summary>
        public void SetMUX_Block(QuareTor.Xml.SysInfoMaker.MUX_BlockInfo MUX_BLOCK)
        {
            // Stores the caller's object, so later changes to it show through GetMUX_Block. Null
            // is accepted.
            MUX_Block = MUX_BLOCK;
        }
        /// <summary>
        /// SysInfo.DL_Block を写します。
        /// </summary>
        public void SetDL_Block(QuareTor.Xml.SysInfoMaker.DL_BlockInfo DL_Block)
        {
            this.DL_Block = DL_Block;
        }
        /// <summary>
        /// SysInfo.Safety_Area を写します。
        /// </summary>
        public void SetSafety_Area(QuareTor.Xml.SysInfoMaker.SafetyAreaInfo Safety_Area)
        {
            this.Safety_Area = Safety_Area;
        }
        /// <summary>
        /// m_autoBackupInterval オートバックアップインターバルを時間(分)を設定します
        /// </summary>
        public void SetAutoBackupInterval(int autoBackupInterval)
        {
            this.m_autoBackupInterval = autoBackupInterval;
            // Marks the interval as supplied even when the value is 0.
            m_autoBackupIntervalFlg = true;
        }

        /// <summary>
        /// m_autoBackupInterval オートバックアップインターバルを時間(分)を返却します
        /// </summary>
        public int GetAutoBackupInterval()
        {
            // Returns 0 until SetAutoBackupInterval runs. Check IsAutoBackupIntervalFlg to know
            // whether that 0 was supplied.
            return m_autoBackupInterval;
        }

        /// <summary>
        /// 自動バックアップインターバルが設定された場合に trueを返す
        /// </summary>
        public bool IsAutoBackupIntervalFlg()
        {
            return m_autoBackupIntervalFlg;
        }

            /// <summary>
        /// m_isLogging ログ出力フラグ (trueのとき、出力オン) を設定します
        /// </summary>
        public void SetIsLogging(bool isLogging)
        {
            this.m_isLogging = isLogging;
            // The flag records that logging was configured. After this call, a false from
            // GetIsLogging means logging was explicitly turned off rather than left at its
            // default.
            m_isLoggingFlg = true;
        }

        /// <summary>
        /// m_isLogging ログ出力フラグ (trueのとき、出力オン) を返却します
        /// </summary>
        public bool GetIsLogging()
        {
            return m_isLogging;
        }

        /// <summary>
        /// ログ出力フラグが設定された場合に trueを返す
        /// </summary>
        public bool IsIsLoggingFlg()
        {
            return m_isLoggingFlg;
        }

        /// <summary>
        /// m_logFilePath ログ出力ファイルパスを設定します
        /// </summary>
        public bool SetLogFilePath(string logFilePath)
        {
            // Null clears the path and returns true. Only non-null strings longer than 512
            // characters are refused, and they leave the old path in place.
            if (logFilePath != null)
            {
                // The limit here is 512, unlike 260 in SetCulture and SetFilePath and 259 in
                // SetProjectBackupPath.
                if (logFilePath.Length > 512)
                {
                    return false;
                }
            }
            m_logFilePath = logFilePath;
            return true;
        }

        /// <summary>
        /// m_logFilePath ログ出力ファイルパスを返却します
        /// </summary>
        public string GetLogFilePath()
        {
            return m_logFilePath;
        }

        /// <summary>
        /// SimulatorBlockInfo を写します。
        /// </summary>
        public void SetSimulatorBlockInfo(QuareTor.Xml.SysInfoMaker.SimulatorBlockInfo simulatorBlock)
        {
            // Stores the reference as given. Null is accepted and makes GetSimulatorBlockInfo
            // return null.
            this.m_simulatorBlock = simulatorBlock;
        }
        /// <summary>
        /// m_simulatorBlockの SimulatorBlockInfo を返します。
        /// </summary>
        public QuareTor.Xml.SysInfoMaker.SimulatorBlockInfo GetSimulatorBlockInfo()
        {
            return m_simulatorBlock;
        }

        /// <summary>
        /// m_numBackupPrjOpened PROJECTのバックアップ世代数(最大10、0はバックアップ機能オフ)を設定します
        /// </summary>
        public void SetNumBackupPrjOpened(int numBackupPrjOpened)
        {
            // Any int is stored as given and the flag is set; this setter does no range check of
            // its own.
            this.m_numBackupPrjOpened = numBackupPrjOpened;
            m_numBackupPrjOpenedFlg = true;
        }

        /// <summary>
        /// m_numBackupPrjOpened PROJECTのバックアップ世代数(最大10、0はバックアップ機能オフ)を返却します
        /// </summary>
        public int GetNumBackupPrjOpened()
        {
            return m_numBackupPrjOpened;
        }

        /// <summary>
        /// PROJECTのバックアップ世代数(最大10、0はバックアップ機能オフ)が設定された場合に trueを返す
        /// </summary>
        public bool IsNumBackupPrjOpenedFlg()
        {
            return m_numBackupPrjOpenedFlg;
        }

        /// <summary>
        /// m_projectBackupPath PROJECTのバックアップパスを設定する
        /// </summary>
        public bool SetProjectBackupPath(string projectBackupPath)
        {
            if (projectBackupPath != null)
            {
                // A 260-character path returns false and keeps the previous path, so 259 is the
                // longest length accepted.
                if (projectBackupPath.Length > 259)
                {
                    return false;
                }
            }
            // Null passes the outer check and clears the stored path.
            m_projectBackupPath = projectBackupPath;
            return true;
        }

        /// <summary>
        /// m_projectBackupPath PROJECTのバックアップパスを取得する
        /// </summary>
        public string GetProjectBackupPath()
        {
            return m_projectBackupPath;
        }

        /// <summary>
        /// m_numberingType ナンバリング方法を設定します
        /// </summary>
        public void SetNumberingType(int numberingType)
        {
            this.m_numberingType = numberingType;
            // The value defaults to 0, and the flag separates a supplied 0 from an unset field.
            m_numberingTypeFlg = true;
        }

        /// <summary>
        /// m_numberingType ナンバリング方式を返却します
        /// </summary>
        public int GetNumberingType()
        {
            return m_numberingType;
        }

        /// <summary>
        /// ナンバリング方式が設定された場合に trueを返す
        /// </summary>
        public bool IsNumberingTypeFlg()
        {
            return m_numberingTypeFlg;
        }

        /// <summary>
        /// m_extentionList 入出力名定義を設定します
        /// </summary>
        public void SetExtentionList(System.Collections.SortedList extentionList)
        {
            // Replaces the built-in table with the caller's SortedList reference, including null,
            // so the defaults from InitExtentionList are lost.
            this.m_extentionList = extentionList;
        }

        /// <summary>
        /// m_extentionList 入出力名定義を返却します
        /// </summary>
        public System.Collections.SortedList GetExtentionList()
        {
            // Returns the stored SortedList itself, so changes made through it alter this object's
            // table.
            return m_extentionList;
        }

        /// <summary>
        /// m_apIntervalPGAutoEncode APインターバルを設定する
        /// </summary>
        public void SetAPIntervalPGAutoEncode(ulong apIntervalPGAutoEncode)
        {
            this.m_apIntervalPGAutoEncode = apIntervalPGAutoEncode;
            // The flag is set together with the value, so a supplied 0 can be told apart from the
            // constructor's 0.
            this.m_isApIntervalPGAutoEncodeFlg = true;
        }

        /// <summary>
        /// m_apIntervalPGAutoEncode APインターバルを返却する
        /// </summary>
        public ulong GetAPIntervalPGAutoEncode()
        {
            return m_apIntervalPGAutoEncode;
        }

        /// <summary>
        /// APインターバルが設定された場合に trueを返す
        /// </summary>
        public bool IsAPIntervalPGAutoEncodeFlg()
        {
            return m_isApIntervalPGAutoEncodeFlg;
        }
    }
}
