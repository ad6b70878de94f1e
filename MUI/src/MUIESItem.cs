/*
 * Holds the settings for one elementary stream: its path and type, the LPCM parameters, closed
 * caption options and a substream list. MUICaller reads these through the internal properties when
 * it builds the structure for the library. HaveCC and GetLPCMInfo create a MUICaller the first
 * time they are used and query the library directly. Init sets the defaults: an empty path, no CC
 * detail and zeroed LPCM values.
 */
using System.Collections;

namespace MUI
{
	/// <summary>
	/// ESアイテム情報
	/// </summary>
	public class MUIESItem
	{
		/// <summary>.ES へのパス</summary>
		private string m_esPath;

		/// <summary>.ES の形式</summary>
		private MUIESType m_esType;

		/// <summary>LPCMのサンプリングレート(Hz)</summary>
		private int m_lpcmSampleFrequency;

		/// <summary>LPCMのサンプルサイズ(16 or 32)</summary>
		private int m_lpcmSampleSize;

		/// <summary>LPCMのチャンネルアサインラベル番号、最大チャンネル数</summary>
		protected int m_lpcmChAssign;

		/// <summary>クローズドキャプション詳細指定フラグ</summary>
		private bool m_ccSpec;

		/// <summary>クローズドキャプションモード情報</summary>
		private MUICCMode m_ccMode;

		/// <summary>CCファイルへのパス</summary>
		private string m_ccPath;

		/// <summary>TCオフセット</summary>
		private MUITC m_ccTC;

		/// <summary>サブストリーム</summary>
		private ArrayList m_subStreams;

		/// <summary>MUI操作用</summary>
		private MUICaller m_caller;

        /// <summary>作成・初期化</summary>
        public MUIESItem(string path, MUIESType type)
        {
            Init(path, type);
        }

		public bool HaveCC
		{
			get
			{
				// Only MPEG2, AVC and VC1 streams are checked. Other types return false without
				// calling the library.
				if(m_esType == MUIESType.MPEG2 || m_esType == MUIESType.AVC || m_esType == MUIESType.VC1)
				{
					if(m_caller == null)
					{
						// This caller has no status buffer, so errors it records through MUICommon
						// are dropped.
						m_caller = new MUICaller();
					}

					return m_caller.HaveCC(m_esPath, m_esType);
				}

				return false;
			}
		}
        /// <summary>ストリーム形式を取得 </summary>
		internal MUIESType ESType 
		{ 
			get {return m_esType;} 
		}

        /// <summary>ESファイルへのパスを取得 </summary>
        internal string ESPath 
		{ 
			get {return m_esPath;} 
		}

        /// <summary>LPCMサンプリングレート取得 </summary>
        internal int LPCMSampleFrequency 
		{ 
			get {return m_lpcmSampleFrequency;} 
		}

        /// <summary>LPCMサンプルサイズ取得 </summary>
        internal int LPCMSampleSize 	
		{ 
			get {return m_lpcmSampleSize;} 
		}

        /// <summary>LPCM マルチチャンネルアサインの取得</summary>
		internal int LPCMChAssign 
		{ 
			get {return m_lpcmChAssign;} 
		}

		/// <summary>クローズドキャプション 詳細指定フラグ</summary>
		internal bool CCSpec
		{
			get{	return m_ccSpec;}
		}

        /// <summary>クローズドキャプション詳細ファイル形式取得</summary>
        internal MUICCMode CCMode
		{ 
			get {return m_ccMode;}	
		}

        /// <summary>CCファイルへのパスを取得 </summary>
        internal string CCpath	
		{ 
			get {return m_ccPath;}
		}

        /// <summary>TCオフセット取得</summary>
        internal MUITC CCTC
		{ 
			get {return m_ccTC;}
		}

        /// <summary>サブストリーム取得</summary>
		internal ArrayList SubStreams 
		{ 
			get {return m_subStreams;}
		}

        /// <summary>クローズドキャプション情報の設定</summary>
        public void SetCCInfo(MUICCMode mode, string ccPath, MUITC offsetTC)
		{
			// Setting this flag is what makes MakeStMUIESItem copy the CC mode, path and timecode.
			m_ccSpec = true;	// 詳細指定
			m_ccMode = mode;
			m_ccPath = ccPath;
			m_ccTC   = offsetTC;
		}

        /// <summary>LPCMの情報を設定する</summary>
        public void SetLPCMInfo(int SampleFrequency, int SampleSize, int ChAssign)
        {
            // This is ignored for any type other than LPCM.
            if (m_esType == MUIESType.LPCM)
            {
                m_lpcmSampleFrequency = SampleFrequency;
                m_lpcmSampleSize = SampleSize;
                m_lpcmChAssign = ChAssign;
            }
        }

        /// <summary>LPCMの情報を取得する</summary>
        public bool GetLPCMInfo(ref int SampleFrequency, ref int SampleSize, ref int ChAssign)
        {
            if (m_caller == null)
            {
                m_caller = new MUICaller();
            }

            // The library writes straight into the fields. The ref outputs are assigned only when
            // the call succeeds.
            bool ret = m_caller.GetLPCMInfo(m_esPath, ref m_lpcmSampleFrequency, ref m_lpcmSampleSize, ref m_lpcmChAssign);
            if (ret)
            {
                SampleFrequency = m_lpcmSampleFrequency;
                SampleSize = m_lpcmSampleSize;
                ChAssign = m_lpcmChAssign;
            }

            return ret;
        }

        /// <summary>サブストリームを追加</summary>
        public void AddSubStream(string path)
        {
            // Paths are added without checks. An item with more than one substream is rejected
            // when generation adds it.
            m_subStreams.Add(path);
        }

        /// <summary>
        /// A null path is stored as "". The CC mode defaults to REGISTRY, which is used only after
        /// SetCCInfo.
        /// </summary>
        protected void Init(string path, MUIESType type)
        {
            m_esPath = "";
            if (path != null)
            {
                m_esPath = path;
            }

            m_esType = type;
            m_caller = null;
            m_subStreams = new ArrayList();

            m_lpcmSampleFrequency = 0;
            m_lpcmSampleSize = 0;
            m_lpcmChAssign = 0;

            m_ccSpec = false;
            m_ccMode = MUICCMode.REGISTRY;
            m_ccPath = "";
            m_ccTC = null;
        }
	}
}
