/*
 * Holds the header and playlist attribute values for an MPLS playlist. The type indicator defaults
 * to "MPLS" and accepts only null or a four-character value, while the version number and file
 * name are stored as given. Each numeric or boolean field is paired with a flag that its setter
 * turns on. A caller can thus tell a field left at its default from one set explicitly, even when
 * the set value is 0 or false.
 */
namespace QuareTor.Xml.MuxMaker
{
	/// <summary>
	/// MPLSの情報を追加クラス
	/// </summary>
	public class Mpls
	{
		protected string          typeIndicator;			//< "MPLS"に固定
		protected string          versionNumber;			//< Version番号
		protected byte            playListPlaybackType;		//< PlayListMark()に含まれる[PlaylistPlayback_type]
		protected ushort          playbackCount;			//< PlayListMark()に含まれる[playback_count]
		protected bool            playListRandomAccessFlag;	//< PlayListMark()に含まれる[PlayList_random_access_flag]
		protected string          fileName;					//< 出力したいファイル名

		/// <summary>
		/// Each flag is false until its setter runs, and nothing turns it back off.
		/// </summary>
		protected bool            playListPlaybackTypeFlg;
		protected bool            playbackCountFlg;
		protected bool            playListRandomAccessFlagFlg;
		protected ulong           m_extensionDataStartAddress;
		protected bool            m_extensionDataStartAddressFlg;

		/// <summary>
		/// The audio mix application flag and the lossless bypass flag follow the same
		/// value-plus-flag pairing as the fields above.
		/// </summary>
		protected bool            m_audioMixAppFlag;
		protected bool            m_losslessMayBypassMixerFlag;
		protected bool            m_audioMixAppFlagFlg;
		protected bool            m_losslessMayBypassMixerFlagFlg;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Mpls()
		{
			typeIndicator   = "MPLS";
			versionNumber   = null;
			fileName        = null;
			playListPlaybackTypeFlg = false;
			playbackCountFlg = false;
			playListRandomAccessFlagFlg = false;
			m_extensionDataStartAddressFlg = false;
			m_audioMixAppFlag              = false;
			m_losslessMayBypassMixerFlag   = false;
			m_audioMixAppFlagFlg           = false;
			m_losslessMayBypassMixerFlagFlg = false;
		}

		/// <summary>
		/// presentation_timeline()の()[type_indicator]をsetする
		/// </summary>
		public bool SetTypeIndicator(string typeIndicator)
		{
			// Null passes and is stored, but a non-null string must be exactly 4 characters. For
			// example, "MPLS" is accepted, while "MPL" returns false and keeps the old value.
			if (typeIndicator != null && typeIndicator.Length != 4) {
				return false;
			}

			this.typeIndicator = typeIndicator;
			
			return true;
		}

		public string GetTypeIndicator()
		{
			return typeIndicator;
		}

		/// <summary>
		/// クリップ情報ファイル(xxxxx.clpi)が格納されているディレクトリの()[version_number]をsetする
		/// </summary>
		public bool SetVersionNumber(string versionNumber)
		{
			// Any value, null included, is stored, and true is always returned.
			this.versionNumber = versionNumber;

			return true;
		}

		public string GetVersionNumber()
		{
			return versionNumber;
		}

		/// <summary>
		/// presentation_timeline()の()[PlayList_playback_type]をsetする
		/// </summary>
		public void SetPlayListPlaybackType(byte playListPlaybackType)
		{
			// Any byte value from 0 to 255 is stored; no narrower range is checked.
			this.playListPlaybackType = playListPlaybackType;
			playListPlaybackTypeFlg = true;
		}

		public byte GetPlayListPlaybackType()
		{
			return playListPlaybackType;
		}

		public bool IsPlayListPlaybackTypeFlg()
		{
			return playListPlaybackTypeFlg;
		}

		/// <summary>
		/// presentation_timeline()の()[playback_count]をsetする
		/// </summary>
		public void SetPlaybackCount(ushort playbackCount)
		{
			// Any ushort from 0 to 65535 is stored without a range check.
			this.playbackCount = playbackCount;
			playbackCountFlg = true;
		}

		public ushort GetPlaybackCount()
		{
			return playbackCount;
		}

		public bool IsPlaybackCountFlg()
		{
			return playbackCountFlg;
		}

		/// <summary>
		/// presentation_timeline()の()[PlayList_random_access_flag]をsetする
		/// </summary>
		public void SetPlayListRandomAccessFlag(bool playListRandomAccessFlag)
		{
			this.playListRandomAccessFlag = playListRandomAccessFlag;
			playListRandomAccessFlagFlg = true;
		}

		public bool GetPlayListRandomAccessFlag()
		{
			return playListRandomAccessFlag;
		}

		public bool IsPlayListRandomAccessFlagFlg()
		{
			return playListRandomAccessFlagFlg;
		}

		/// <summary>
		/// 出力したいファイル名をsetする
		/// </summary>
		public void SetFileName(string fileName)
		{
			// There is no matching flag, so a null name is the only sign that it was never set.
			this.fileName = fileName;
		}

		public string GetFileName()
		{
			return fileName;
		}

		public void SetExtensionDataStartAddress(ulong extensionDataStartAddress)
		{
			// Setting address 0 still marks it as set, so 0 can be told apart from unset.
			m_extensionDataStartAddress = extensionDataStartAddress;
			m_extensionDataStartAddressFlg = true;
		}

		public ulong GetExtensionDataStartAddress()
		{
			return m_extensionDataStartAddress;
		}

		public bool IsExtensionDataStartAddressFlg()
		{
			return m_extensionDataStartAddressFlg;
		}

		public void SetAudioMixAppFlag(bool audioMixAppFlag)
		{
			m_audioMixAppFlag = audioMixAppFlag;
			m_audioMixAppFlagFlg = true;
		}

		public bool GetAudioMixAppFlag()
		{
			return m_audioMixAppFlag;
		}

		public bool IsAudioMixAppFlagFlg()
		{
			return m_audioMixAppFlagFlg;
		}

		public void SetLosslessMayBypassMixerFlag(bool losslessMayBypassMixerFlag)
		{
			m_losslessMayBypassMixerFlag = losslessMayBypassMixerFlag;
			m_losslessMayBypassMixerFlagFlg = true;
		}

		public bool GetLosslessMayBypassMixerFlag()
		{
			return m_losslessMayBypassMixerFlag;
		}

		public bool IsLosslessMayBypassMixerFlagFlg()
		{
			return m_losslessMayBypassMixerFlagFlg;
		}
	}
}
