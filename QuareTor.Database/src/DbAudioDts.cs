using System;
using QuareTor.Common;

namespace QuareTor.Database
{
	/// <summary>
	/// Audio情報＜DTS＞
	/// </summary>
	public class DbAudioDts : DbAudio
	{
		//
		//-----< Variable >-----
		//

		/// <summary>
		/// PCMのサンプルブロック数
		/// </summary>
		protected Int16   m_numberOfPCMSampleBlocks;

		/// <summary>
		/// コアFSSのチャンネルの定義情報
		/// </summary>
		protected Int16   m_channelArrangement;

		/// <summary>
		/// 低周波数強調チャンネルの有無情報
		/// </summary>
		protected Int16   m_lowFrequencyEffectsFlag;

		/// <summary>
		/// 拡張コアFSSの有無情報
		///  DTSコアサブストリームに拡張サブストリームが存在する場合はtrueを設定する
		/// </summary>
		protected Boolean m_isUsedCoreEXTAudio;

		/// <summary>
		/// 拡張コアFSSのCore_EXTAudio_Type
		/// </summary>
		protected UInt16  m_coreEXTAudioType;

		/// <summary>
		/// 拡張コアFSSのチャンネル定義情報
		/// </summary>
		protected UInt32  m_coreEXTChannelArrangement;

		/// <summary>
		/// 拡張コアFSSのサンプリング周波数
		/// </summary>
		protected UInt64  m_coreEXTSamplingFrequency;

		/// <summary>
		/// PCMのサンプルブロック数の比較フラグ
		/// </summary>
		protected Boolean m_numberOfPCMSampleBlocksFlg;

		/// <summary>
		/// コアFSSのチャンネルの定義情報の比較フラグ
		/// </summary>
		protected Boolean m_channelArrangementFlg;

		/// <summary>
		/// 低周波数強調チャンネルの比較フラグ
		/// </summary>
		protected Boolean m_lowFrequencyEffectsFlagFlg;

		/// <summary>
		/// 拡張コアFSSの有無情報の比較フラグ
		/// </summary>
		protected Boolean m_isUsedCoreEXTAudioFlg;

		/// <summary>
		/// 拡張コアFSSのCore_EXTAudio_Typeの比較フラグ
		/// </summary>
		protected Boolean m_coreEXTAudioTypeFlg;

		/// <summary>
		/// 拡張コアFSSのチャンネル定義情報の比較フラグ
		/// </summary>
		protected Boolean m_coreEXTChannelArrangementFlg;

		/// <summary>
		/// 拡張コアFSSのサンプリング周波数の比較フラグ
		/// </summary>
		protected Boolean m_coreEXTSamplingFrequencyFlg;

		//
		//-----< Constructor >-----
		//

		public DbAudioDts() : 
			base(DbEncodeType.Audio_DTS)
		{
			// The public constructor fixes the type to DTS; the protected one lets derived formats
			// supply their own type and still run the same field setup.
			InitParams_Dts();
		}
		protected DbAudioDts(DbEncodeType dbEncodeType) : 
			base(dbEncodeType)
		{
			InitParams_Dts();
		}
		/// <summary>
		/// Only the three core flags are reset here; the four extension-substream flags rely on the
		/// field default of false.
		/// </summary>
		private void InitParams_Dts()
		{
			m_numberOfPCMSampleBlocksFlg	= false;
			m_channelArrangementFlg			= false;
			m_lowFrequencyEffectsFlagFlg	= false;
		}

		//
		//-----< Method >-----
		//

		/// <summary>
		/// PCMのサンプルブロック数 を設定するメソッドです。
		/// </summary>
		public void SetNumberOfPCMSampleBlocks(Int16 numberOfPCMSampleBlocks)
		{
			m_numberOfPCMSampleBlocks = numberOfPCMSampleBlocks;
			m_numberOfPCMSampleBlocksFlg = true;
		}
		/// <summary>
		/// PCMのサンプルブロック数を取得するメソッドです。
		/// </summary>
		public Int16 GetNumberOfPCMSampleBlocks()
		{
			return(m_numberOfPCMSampleBlocks);
		}
		/// <summary>
		/// PCMのサンプルブロック数に設定値が存在するか判別します。
		/// </summary>
		public Boolean IsNumberOfPCMSampleBlocksFlg()
		{
			return(m_numberOfPCMSampleBlocksFlg);
		}

		/// <summary>
		/// コアFSSのチャンネル情報 を設定するメソッドです。
		/// </summary>
		public void SetChannelArrangement(Int16 channelArrangement)
		{
			m_channelArrangement = channelArrangement;
			m_channelArrangementFlg = true;
		}
		/// <summary>
		/// コアFSSのチャンネル情報を取得するメソッドです。
		/// </summary>
		public Int16 GetChannelArrangement()
		{
			return(m_channelArrangement);
		}
		/// <summary>
		/// コアFSSのチャンネル情報に設定値が存在するか判別します。
		/// </summary>
		public Boolean IsChannelArrangementFlg()
		{
			return(m_channelArrangementFlg);
		}
		/// <summary>
		/// 低周波数強調チャンネル情報 を設定するメソッドです。
		/// </summary>
		public void SetLowFrequencyEffectsFlag(Int16 lowFrequencyEffectsFlag)
		{
			m_lowFrequencyEffectsFlag = lowFrequencyEffectsFlag;
			m_lowFrequencyEffectsFlagFlg = true;
		}
		/// <summary>
		/// 低周波数強調チャンネル情報を取得するメソッドです。
		/// </summary>
		public Int16 GetLowFrequencyEffectsFlag()
		{
			return(m_lowFrequencyEffectsFlag);
		}
		/// <summary>
		/// 低周波数強調チャンネル情報に設定値が存在するか判別します。
		/// </summary>
		public Boolean IsLowFrequencyEffectsFlagFlg()
		{
			return(m_lowFrequencyEffectsFlagFlg);
		}

		/// <summary>
		/// 拡張コアFSSの有無情報 を設定するメソッドです。
		/// </summary>
		public void SetIsUsedCoreEXTAudio(Boolean isUsedCoreEXTAudio)
		{
			m_isUsedCoreEXTAudio = isUsedCoreEXTAudio;
			m_isUsedCoreEXTAudioFlg = true;
		}
		/// <summary>
		/// 拡張コアFSSの有無情報を取得するメソッドです。
		/// </summary>
		public Boolean GetIsUsedCoreEXTAudio()
		{
			return(m_isUsedCoreEXTAudio);
		}
		/// <summary>
		/// 拡張コアFSSの有無情報に設定値が存在するか判別します。
		/// </summary>
		public Boolean IsIsUsedCoreEXTAudioFlg()
		{
			return(m_isUsedCoreEXTAudioFlg);
		}

		/// <summary>
		/// 拡張コアFSSのCore_EXTAudio_Type を設定するメソッドです。
		/// </summary>
		public void SetCoreEXTAudioType(UInt16 coreEXTAudioType)
		{
			m_coreEXTAudioType = coreEXTAudioType;
			m_coreEXTAudioTypeFlg = true;
		}
		/// <summary>
		/// 拡張コアFSSのCore_EXTAudio_Typeを取得するメソッドです。
		/// </summary>
		public UInt16 GetCoreEXTAudioType()
		{
			return(m_coreEXTAudioType);
		}
		/// <summary>
		/// 拡張コアFSSのCore_EXTAudio_Typeに設定値が存在するか判別します。
		/// </summary>
		public Boolean IsCoreEXTAudioTypeFlg()
		{
			return(m_coreEXTAudioTypeFlg);
		}

		/// <summary>
		/// 拡張コアFSSのチャンネル情報 を設定するメソッドです。
		/// </summary>
		public void SetCoreEXTChannelArrangement(UInt32 coreEXTChannelArrangement)
		{
			m_coreEXTChannelArrangement = coreEXTChannelArrangement;
			m_coreEXTChannelArrangementFlg = true;
		}
		/// <summary>
		/// 拡張コアFSSのチャンネル情報を取得するメソッドです。
		/// </summary>
		public UInt32 GetCoreEXTChannelArrangement()
		{
			return(m_coreEXTChannelArrangement);
		}
		/// <summary>
		/// 拡張コアFSSのチャンネル情報に設定値が存在するか判別します。
		/// </summary>
		public Boolean IsCoreEXTChannelArrangementFlg()
		{
			return(m_coreEXTChannelArrangementFlg);
		}

		/// <summary>
		/// 拡張コアFSSのサンプリング周波数 を設定するメソッドです。
		/// </summary>
		public void SetCoreEXTSamplingFrequency(UInt64 coreEXTSamplingFrequency)
		{
			m_coreEXTSamplingFrequency = coreEXTSamplingFrequency;
			m_coreEXTSamplingFrequencyFlg = true;
		}
		/// <summary>
		/// 拡張コアFSSのサンプリング周波数を取得するメソッドです。
		/// </summary>
		public UInt64 GetCoreEXTSamplingFrequency()
		{
			return(m_coreEXTSamplingFrequency);
		}
		/// <summary>
		/// 拡張コアFSSのサンプリング周波数に設定値が存在するか判別します。
		/// </summary>
		public Boolean IsCoreEXTSamplingFrequencyFlg()
		{
			return(m_coreEXTSamplingFrequencyFlg);
		}
	}
}
