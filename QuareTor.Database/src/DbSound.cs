/*
 * Sound asset records. DbSound passes the SOUND object type and a caller-chosen encoding to
 * DbAssetBase, then stores audio format fields, each with a set-flag. DbWave only fixes the
 * encoding to Sound_Wave. Values are taken as given, and no setter checks ranges or how fields
 * relate.
 */
using System.Data.OleDb;
using QuareTor.Resource;

namespace QuareTor.Database
{
	/// <summary>
	/// サウンドアセットクラスの概要の説明です。
	/// </summary>
	public class DbSound : DbAssetBase
	{
		#region メンバー変数
		protected ushort			m_channel;
		/// <summary>
		/// ulong, while channel and bits per sample are ushort; a rate of 96000 would not fit a
		/// ushort but fits here.
		/// </summary>
		protected ulong				m_samplingRate;
		protected ushort			m_bitsPerSample;
		/// <summary>
		/// Offset and size are uint, limited to 0 through 4294967295, and nothing checks that
		/// offset plus size stays inside any data.
		/// </summary>
		protected uint				m_dataOffset;
		protected uint				m_dataSize;
		protected uint				m_soundId;
		protected bool			m_channelFlg;
		protected bool			m_samplingRateFlg;
		protected bool			m_bitsPerSampleFlg;
		protected bool			m_dataOffsetFlg;
		protected bool			m_dataSizeFlg;
		protected bool			m_soundIdFlg;
		#endregion

		#region コンストラクタ、デストラクタ
		/// <summary>
		/// Flags start false; each setter below raises its own.
		/// </summary>
		public DbSound(DbEncodeType encode) : base( (byte)DbDataObjectType.SOUND, encode )
		{
			m_channelFlg = false;
			m_samplingRateFlg = false;
			m_bitsPerSampleFlg = false;
			m_dataOffsetFlg = false;
			m_dataSizeFlg = false;
			m_soundIdFlg = false;
		}
		#endregion

		#region メソッド
		//
		// チャンネル数
		//
		public void SetChannel( ushort channel )
		{
			m_channel = channel;
			m_channelFlg = true;
		}
		public ushort GetChannel()
		{
			return m_channel;
		}
		public bool IsChannelFlg()
		{
			return m_channelFlg;
		}

		//
		// サンプリング周波数
		//
		public void SetSamplingRate( ulong samplingRate )
		{
			m_samplingRate = samplingRate;
			m_samplingRateFlg = true;
		}
		public ulong GetSamplingRate()
		{
			return m_samplingRate;
		}
		public bool IsSamplingRateFlg()
		{
			return m_samplingRateFlg;
		}

		//
		// サンプリングサイズ
		//
		public void SetBitsPerSample( ushort bitsPerSample )
		{
			m_bitsPerSample = bitsPerSample;
			m_bitsPerSampleFlg = true;
		}
		public ushort GetBitsPerSample()
		{
			return m_bitsPerSample;
		}
		public bool IsBitsPerSampleFlg()
		{
			return m_bitsPerSampleFlg;
		}

		//
		// データオフセット
		//
		public void SetDataOffset( uint dataOffset )
		{
			m_dataOffset = dataOffset;
			m_dataOffsetFlg = true;
		}
		public uint GetDataOffset()
		{
			return m_dataOffset;
		}
		public bool IsDataOffsetFlg()
		{
			return m_dataOffsetFlg;
		}

		//
		// データサイズ
		//
		public void SetDataSize( uint dataSize )
		{
			m_dataSize = dataSize;
			m_dataSizeFlg = true;
		}
		public uint GetDataSize()
		{
			return m_dataSize;
		}
		public bool IsDataSizeFlg()
		{
			return m_dataSizeFlg;
		}

		//
		// サウンドID
		//
		public void SetSoundId( uint soundId )
		{
			m_soundId = soundId;
			m_soundIdFlg = true;
		}
		public uint GetSoundId()
		{
			return m_soundId;
		}
		public bool IsSoundIdFlg()
		{
			return m_soundIdFlg;
		}
		#endregion
	}

	/// <summary>
	/// WAVEファイルクラスの概要の説明です。
	/// </summary>
	public class DbWave : DbSound
	{
		#region コンストラクタ、デストラクタ
		/// <summary>
		/// Adds no fields; it only selects Sound_Wave as the encoding for the base constructor.
		/// </summary>
		public DbWave() : base( DbEncodeType.Sound_Wave )
		{
		}
		#endregion
	}
}
