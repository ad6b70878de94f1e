using System.Xml;
using System.Xml.Schema;
using QuareTor.Xml;
using System.Collections;
using QuareTor.Resource;

namespace QuareTor.Xml.MuxMaker
{
	/// <summary>
	/// The AvcTimingAndHrdDescriptor type.
	/// </summary>
	public class AvcTimingAndHrdDescriptor
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public AvcTimingAndHrdDescriptor()
		{
			// The value fields start false and the set-flags start false. The numeric N, K and
			// num_units_in_tick fields start at 0 without any explicit assignment.
			hrdManagementValidFlag = false;
			pictureAndTimingInfoPreset = false;
			b90kHzFlag = false;
			fixedFrameRateFlag = false;
			temporalPocFlag = false;
			pictureToDisplayConversionFlag = false;

			hrdManagementValidFlagFlg = false;
			pictureAndTimingInfoPresetFlg = false;
			b90kHzFlagFlg = false;
			ulNFlg = false;
			ulKFlg = false;
			numUnitsInTickFlg = false;
			fixedFrameRateFlagFlg = false;
			temporalPocFlagFlg = false;
			pictureToDisplayConversionFlagFlg = false;
		}

		bool	hrdManagementValidFlag;
		bool	pictureAndTimingInfoPreset;
		bool	b90kHzFlag;
		ulong	ulN;
		ulong	ulK;
		ulong	numUnitsInTick;
		bool	fixedFrameRateFlag;
		bool	temporalPocFlag;
		bool	pictureToDisplayConversionFlag;

		bool	hrdManagementValidFlagFlg;
		bool	pictureAndTimingInfoPresetFlg;
		bool	b90kHzFlagFlg;
		bool	ulNFlg;
		bool	ulKFlg;
		bool	numUnitsInTickFlg;
		bool	fixedFrameRateFlagFlg;
		bool	temporalPocFlagFlg;
		bool	pictureToDisplayConversionFlagFlg;

		/// <summary>
		/// HRD_management_valid_flagの取得
		/// </summary>
		/// <returns>HRD_management_valid_flagの値(true or false)</returns>
		public bool	GetHrdManagementValidFlag()
		{
			return hrdManagementValidFlag;
		}

		/// <summary>
		/// HRD_management_valid_flagの設定
		/// </summary>
		/// <param name="hrdManagementValidFlag">HRD_management_valid_flagの値(true or false)</param>
		public void	SetHrdManagementValidFlag( bool hrdManagementValidFlag )
		{
			// Each setter stores the value and marks it as set. Setting false still sets the flag,
			// so a false value can be told apart from an unset one only through the Is...Flg
			// method.
			this.hrdManagementValidFlag = hrdManagementValidFlag;

			this.hrdManagementValidFlagFlg = true;
		}

		/// <summary>
		/// HRD_management_valid_flagの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>HRD_management_valid_flagの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsHrdManagementValidFlagFlg()
		{
			return hrdManagementValidFlagFlg;
		}

		/// <summary>
		/// picture_and_timing_info_presetの取得
		/// </summary>
		/// <returns>picture_and_timing_info_presetの値(true or false)</returns>
		public bool	GetPictureAndTimingInfoPreset()
		{
			return pictureAndTimingInfoPreset;
		}

		/// <summary>
		/// picture_and_timing_info_presetの設定
		/// </summary>
		/// <param name="pictureAndTimingInfoPreset">picture_and_timing_info_presetの値(true or false)</param>
		public void	SetPictureAndTimingInfoPreset( bool pictureAndTimingInfoPreset )
		{
			this.pictureAndTimingInfoPreset = pictureAndTimingInfoPreset;

			this.pictureAndTimingInfoPresetFlg = true;
		}

		/// <summary>
		/// picture_and_timing_info_presetの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>picture_and_timing_info_presetの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsPictureAndTimingInfoPresetFlg()
		{
			return pictureAndTimingInfoPresetFlg;
		}

		/// <summary>
		/// 90kHz_flagの取得
		/// </summary>
		/// <returns>90kHz_flagの値(true or false)</returns>
		public bool	Get90kHzFlag()
		{
			return b90kHzFlag;
		}

		/// <summary>
		/// 90kHz_flagの設定
		/// </summary>
		/// <param name="b90kHzFlag">90kHz_flagの値(true or false)</param>
		public void	Set90kHzFlag( bool b90kHzFlag )
		{
			this.b90kHzFlag = b90kHzFlag;

			this.b90kHzFlagFlg = true;
		}

		/// <summary>
		/// 90kHz_flagの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>90kHz_flagの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	Is90kHzFlagFlg()
		{
			return b90kHzFlagFlg;
		}

		/// <summary>
		/// Nの取得
		/// </summary>
		/// <returns>Nの値(0～(1<<32)-1)</returns>
		public ulong GetN()
		{
			return ulN;
		}

		/// <summary>
		/// Nの設定
		/// </summary>
		/// <param name="ulN">Nの値(0～(1<<32)-1)</param>
		public void	SetN( ulong ulN )
		{
			// The documented range is 0 to 2^32-1, but the setter does not check it. Any ulong is
			// stored and the flag set, so a value over 4294967295 passes through unchanged.
			this.ulN = ulN;

			this.ulNFlg = true;
		}

		/// <summary>
		/// Nの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>Nの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsNFlg()
		{
			return ulNFlg;
		}

		/// <summary>
		/// Kの取得
		/// </summary>
		/// <returns>Kの値(0～(1<<32)-1)</returns>
		public ulong	GetK()
		{
			return ulK;
		}

		/// <summary>
		/// Kの設定
		/// </summary>
		/// <param name="ulK">Kの値(0～(1<<32)-1)</param>
		public void	SetK( ulong ulK )
		{
			// No range check here either; values over 2^32-1 are kept as given.
			this.ulK = ulK;

			this.ulKFlg = true;
		}

		/// <summary>
		/// Kの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>Kの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsKFlg()
		{
			return ulKFlg;
		}

		/// <summary>
		/// num_units_in_tickの取得
		/// </summary>
		/// <returns>num_units_in_tickの値(0～(1<<32)-1)</returns>
		public ulong	GetNumUnitsInTick()
		{
			return numUnitsInTick;
		}

		/// <summary>
		/// num_units_in_tickの設定
		/// </summary>
		/// <param name="numUnitsInTick">num_units_in_tickの値(0～(1<<32)-1)</param>
		public void	SetNumUnitsInTick( ulong numUnitsInTick )
		{
			// No range check here either; values over 2^32-1 are kept as given.
			this.numUnitsInTick = numUnitsInTick;

			this.numUnitsInTickFlg = true;
		}

		/// <summary>
		/// num_units_in_tickの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>num_units_in_tickの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsNumUnitsInTickFlg()
		{
			return numUnitsInTickFlg;
		}

		/// <summary>
		/// fixed_frame_rate_flagの取得
		/// </summary>
		/// <returns>fixed_frame_rate_flagの値(true or false)</returns>
		public bool	GetFixedFrameRateFlag()
		{
			return fixedFrameRateFlag;
		}

		/// <summary>
		/// fixed_frame_rate_flagの設定
		/// </summary>
		/// <param name="fixedFrameRateFlag">fixed_frame_rate_flagの値(true or false)</param>
		public void	SetFixedFrameRateFlag( bool fixedFrameRateFlag )
		{
			this.fixedFrameRateFlag = fixedFrameRateFlag;

			this.fixedFrameRateFlagFlg = true;
		}

		/// <summary>
		/// fixed_frame_rate_flagの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>fixed_frame_rate_flagの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsFixedFrameRateFlagFlg()
		{
			return fixedFrameRateFlagFlg;
		}

		/// <summary>
		/// temporal_poc_flagの取得
		/// </summary>
		/// <returns>temporal_poc_flagの値(true or false)</returns>
		public bool	GetTemporalPocFlag()
		{
			return temporalPocFlag;
		}

		/// <summary>
		/// temporal_poc_flagの設定
		/// </summary>
		/// <param name="temporalPocFlag">temporal_poc_flagの値(true or false)</param>
		public void	SetTemporalPocFlag( bool temporalPocFlag )
		{
			this.temporalPocFlag = temporalPocFlag;

			this.temporalPocFlagFlg = true;
		}

		/// <summary>
		/// temporal_poc_flagの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>temporal_poc_flagの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsTemporalPocFlagFlg()
		{
			return temporalPocFlagFlg;
		}

		/// <summary>
		/// picture_to_display_conversion_flagの取得
		/// </summary>
		/// <returns>picture_to_display_conversion_flagの値(true or false)</returns>
		public bool	GetPictureToDisplayConversionFlag()
		{
			return pictureToDisplayConversionFlag;
		}

		/// <summary>
		/// picture_to_display_conversion_flagの設定
		/// </summary>
		/// <param name="pictureToDisplayConversionFlag">picture_to_display_conversion_flagの値(true or false)</param>
		public void	SetPictureToDisplayConversionFlag( bool pictureToDisplayConversionFlag )
		{
			this.pictureToDisplayConversionFlag = pictureToDisplayConversionFlag;

			this.pictureToDisplayConversionFlagFlg = true;
		}

		/// <summary>
		/// picture_to_display_conversion_flagの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>picture_to_display_conversion_flagの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsPictureToDisplayConversionFlagFlg()
		{
			return pictureToDisplayConversionFlagFlg;
		}
	}

	/// <summary>
	/// The VC1VideoStreamCL type.
	/// </summary>
	public class VC1VideoStreamCL : VideoStreamBase 
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public VC1VideoStreamCL() : base()
		{
			// profile and level start at 0 and longEPS starts false. The Flg fields show which
			// ones a caller actually supplied.
			longEPS = false;
			
			profileFlg = false;
			levelFlg = false;
			longEPSFlg = false;
		}

		byte	profile;
		byte	level;
		bool	longEPS;
		bool	profileFlg;
		bool	levelFlg;
		bool	longEPSFlg;

		/// <summary>
		/// profileの取得
		/// </summary>
		/// <returns>profileの値</returns>
		public byte	GetProfile()
		{
			return profile;
		}

		/// <summary>
		/// profileの設定
		/// </summary>
		/// <param name="profile">profileの値</param>
		public void	SetProfile( byte profile )
		{
			this.profile = profile;

			this.profileFlg = true;
		}

		/// <summary>
		/// profileの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>profileの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsProfileFlg()
		{
			return profileFlg;
		}

		/// <summary>
		/// levelの取得
		/// </summary>
		/// <returns>levelの値</returns>
		public byte	GetLevel()
		{
			return level;
		}

		/// <summary>
		/// levelの設定
		/// </summary>
		/// <param name="level">levelの値</param>
		public void	SetLevel( byte level )
		{
			this.level = level;

			this.levelFlg = true;
		}

		/// <summary>
		/// levelの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>levelの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsLevelFlg()
		{
			return levelFlg;
		}
		/// <summary>
		/// longEPSの取得
		/// </summary>
		/// <returns>longEPSの値</returns>
		public bool GetLongEPS()
		{
			return longEPS;
		}

		/// <summary>
		/// longEPSの設定
		/// </summary>
		/// <param name="longEPS">longEPSの値</param>
		public void SetLongEPS( bool longEPS )
		{
			this.longEPS = longEPS;

			this.longEPSFlg = true;
		}

		/// <summary>
		/// longEPSの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>longEPSの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsLongEPSFlg()
		{
			return longEPSFlg;
		}
	
	}

	/// <summary>
	/// The Isrc type.
	/// </summary>
	public class Isrc
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public Isrc()
		{
			countryCode = null;
			copyrightHolder = null;
			recordingYear = null;
			recordingNumber = null;
		}

		string countryCode;
		string copyrightHolder;
		string recordingYear;
		string recordingNumber;

		/// <summary>
		/// country_codeの取得
		/// </summary>
		/// <returns>country_codeの値</returns>
		public string	GetCountryCode()
		{
			return countryCode;
		}

		/// <summary>
		/// country_codeの設定
		/// </summary>
		/// <param name="countryCode">country_codeの値</param>
		/// <returns>可能な文字数が格納されていた場合:true それ以外の場合:false</returns>
		public bool	SetCountryCode( string countryCode )
		{

			bool ret = true;
			// null clears the field. Otherwise 0 to 2 characters are accepted, so an empty string
			// is stored as is. Longer input returns false and keeps the old value.
			if(countryCode == null)
			{
				this.countryCode = null;
			}
			else if(0 <= countryCode.Length && countryCode.Length <= 2)
			{
				this.countryCode = countryCode;
			}
			else
			{
				ret = false;
			}

			return ret;
		}

		/// <summary>
		/// copyright_holderの取得
		/// </summary>
		/// <returns>copyright_holderの値</returns>
		public string	GetCopyrightHolder()
		{
			return copyrightHolder;
		}

		/// <summary>
		/// copyright_holderの設定
		/// </summary>
		/// <param name="copyrightHolder">copyright_holderの値</param>
		/// <returns>可能な文字数が格納されていた場合:true それ以外の場合:false</returns>
		public bool	SetCopyrightHolder( string copyrightHolder )
		{

			bool ret = true;
			if(copyrightHolder == null)
			{
				this.copyrightHolder = null;
			}
			else if(0 <= copyrightHolder.Length && copyrightHolder.Length <= 3)
			{
				this.copyrightHolder = copyrightHolder;
			}
			else
			{
				ret = false;
			}

			return ret;
		}

		/// <summary>
		/// recording_yearの取得
		/// </summary>
		/// <returns>recording_yearの値</returns>
		public string	GetRecordingYear()
		{
			return recordingYear;
		}

		/// <summary>
		/// recording_yearの設定
		/// </summary>
		/// <param name="recordingYear">recording_yearの値</param>
		/// <returns>可能な文字数が格納されていた場合:true それ以外の場合:false</returns>
		public bool	SetRecordingYear( string recordingYear )
		{

			bool ret = true;
			if(recordingYear == null)
			{
				this.recordingYear = null;
			}
			else if(0 <= recordingYear.Length && recordingYear.Length <= 2)
			{
				this.recordingYear = recordingYear;
			}
			else
			{
				ret = false;
			}

			return ret;
		}

		/// <summary>
		/// recording_numberの取得
		/// </summary>
		/// <returns>recording_numberの値</returns>
		public string	GetRecordingNumber()
		{
			return recordingNumber;
		}

		/// <summary>
		/// recording_numberの設定
		/// </summary>
		/// <param name="recordingNumber">recording_numberの値</param>
		/// <returns>可能な文字数が格納されていた場合:true それ以外の場合:false</returns>
		public bool	SetRecordingNumber( string recordingNumber )
		{

			bool ret = true;
			if(recordingNumber == null)
			{
				this.recordingNumber = null;
			}
			else if(0 <= recordingNumber.Length && recordingNumber.Length <= 5)
			{
				this.recordingNumber = recordingNumber;
			}
			else
			{
				ret = false;
			}

			return ret;
		}
	}

	/// <summary>
	/// The AudioStreamCL type.
	/// </summary>
	public class AudioStreamCL 
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public AudioStreamCL()
		{
			// All references start null, so a null from a getter means not supplied. The LPCM,
			// AC-3 and DTS holders are independent, and setting one does not clear the others.
			audioLanguageCode = null;
			isrc = null;
			lpcmAudio = null;
			ac3Audio = null;
			dtsAudio = null;

			audioPresentationTypeFlg = false;
			samplingFrequencyFlg = false;
		}

		byte audioPresentationType;
		byte samplingFrequency;
		string audioLanguageCode;
		Isrc isrc;
		LpcmAudio lpcmAudio;
		Ac3Audio ac3Audio;
		DtsAudio dtsAudio;

		bool audioPresentationTypeFlg;
		bool samplingFrequencyFlg;

		/// <summary>
		/// audio_presentation_typeの取得
		/// </summary>
		/// <returns>audio_presentation_typeの値</returns>
		public byte	GetAudioPresentationType()
		{
			return audioPresentationType;
		}

		/// <summary>
		/// audio_presentation_typeの設定
		/// </summary>
		/// <param name="audioPresentationType">audio_presentation_typeの値</param>
		/// <returns>設定可能な値の場合:true それ以外の場合:false</returns>
		public bool	SetAudioPresentationType( byte audioPresentationType )
		{
			// Values above 15 are rejected, so the stored value fits in 4 bits. On rejection
			// neither the value nor the set-flag changes. For example, 15 is accepted and 16 is
			// rejected.
			if(audioPresentationType > 15)
			{
				return false;
			}
			
			this.audioPresentationType = audioPresentationType;

			this.audioPresentationTypeFlg = true;

			return true;
		}

		/// <summary>
		/// audio_presentation_typeの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>audio_presentation_typeの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsAudioPresentationTypeFlg()
		{
			return audioPresentationTypeFlg;
		}

		/// <summary>
		/// sampling_frequencyの取得
		/// </summary>
		/// <returns>sampling_frequencyの値</returns>
		public byte	GetSamplingFrequency()
		{
			return samplingFrequency;
		}

		/// <summary>
		/// sampling_frequencyの設定
		/// </summary>
		/// <param name="samplingFrequency">sampling_frequencyの値</param>
		/// <returns>設定可能な値の場合:true それ以外の場合:false</returns>
		public bool	SetSamplingFrequency( byte samplingFrequency )
		{
			// Same 0 to 15 range as the presentation type. A rejected value leaves the previous
			// value and flag untouched.
			if(samplingFrequency > 15)
			{
				return false;
			}
			
			this.samplingFrequency = samplingFrequency;

			this.samplingFrequencyFlg = true;

			return true;
		}

		/// <summary>
		/// sampling_frequencyの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>sampling_frequencyの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsSamplingFrequencyFlg()
		{
			return samplingFrequencyFlg;
		}

		/// <summary>
		/// audio_language_codeの取得
		/// </summary>
		/// <returns>audio_language_codeの値</returns>
		public string	GetAudioLanguageCode()
		{
			return audioLanguageCode;
		}

		/// <summary>
		/// audio_language_codeの設定
		/// </summary>
		/// <param name="audioLanguageCode">audio_language_codeの値</param>
		/// <returns>可能な文字数が格納されていた場合:true それ以外の場合:false</returns>
		public bool	SetAudioLanguageCode( string audioLanguageCode )
		{

			bool ret = true;
			if(audioLanguageCode == null)
			{
				this.audioLanguageCode = null;
			}
			else if(audioLanguageCode.Length == 3)
			{
				this.audioLanguageCode = audioLanguageCode;
			}
			else
			{
				ret = false;
			}

			return ret;
		}

		/// <summary>
		/// Isrcの取得
		/// </summary>
		/// <returns>Isrcの値</returns>
		public Isrc GetIsrc()
		{
			return isrc;
		}

		/// <summary>
		/// Isrcの設定
		/// </summary>
		/// <param name="isrc">Isrcの値</param>
		public void	SetIsrc( Isrc isrc )
		{
			// The reference is kept, not copied, so later changes to the Isrc through the caller's
			// reference show up here. Passing null clears it.
			this.isrc = isrc;
		}

		/// <summary>
		/// lpcm_audioの取得
		/// </summary>
		/// <returns>lpcm_audioの値</returns>
		public LpcmAudio GetLpcmAudio()
		{
			return lpcmAudio;
		}

		/// <summary>
		/// lpcm_audioの設定
		/// </summary>
		/// <param name="lpcmAudio">lpcm_audioの値</param>
		public void	SetLpcmAudio( LpcmAudio lpcmAudio )
		{
			this.lpcmAudio = lpcmAudio;
		}

		/// <summary>
		/// ac3_audioの取得
		/// </summary>
		/// <returns>ac3_audioの値</returns>
		public Ac3Audio GetAc3Audio()
		{
			return ac3Audio;
		}

		/// <summary>
		/// ac3_audioの設定
		/// </summary>
		/// <param name="ac3Audio">ac3_audioの値</param>
		public void	SetAc3Audio( Ac3Audio ac3Audio )
		{
			this.ac3Audio = ac3Audio;
		}

		/// <summary>
		/// dts_audioの取得
		/// </summary>
		/// <returns>dts_audioの値</returns>
		public DtsAudio GetDtsAudio()
		{
			return dtsAudio;
		}

		/// <summary>
		/// dts_audioの設定
		/// </summary>
		/// <param name="dtsAudio">dts_audioの値</param>
		public void	SetDtsAudio( DtsAudio dtsAudio )
		{
			this.dtsAudio = dtsAudio;
		}
	}

	/// <summary>
	/// The LpcmAudio type.
	/// </summary>
	public class LpcmAudio 
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public LpcmAudio()
		{
			// The payload size, channel assignment and bits per sample are stored unchecked. Only
			// the flags tell whether each was given.
			audioDataPayloadSizeFlg = false;
			channelAssignmentFlg = false;
			bitsPerSampleFlg = false;
		}

		ushort	audioDataPayloadSize;
		byte	channelAssignment;
		byte	bitsPerSample;

		bool	audioDataPayloadSizeFlg;
		bool	channelAssignmentFlg;
		bool	bitsPerSampleFlg;

		/// <summary>
		/// audio_data_payload_sizeの取得
		/// </summary>
		/// <returns>audio_data_payload_sizeの値</returns>
		public ushort GetAudioDataPayloadSize()
		{
			return audioDataPayloadSize;
		}

		/// <summary>
		/// audio_data_payload_sizeの設定
		/// </summary>
		/// <param name="audioDataPayloadSize">audio_data_payload_sizeの値</param>
		public void	SetAudioDataPayloadSize( ushort audioDataPayloadSize )
		{
			this.audioDataPayloadSize = audioDataPayloadSize;

			this.audioDataPayloadSizeFlg = true;
		}

		/// <summary>
		/// audio_data_payload_sizeの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>audio_data_payload_sizeの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsAudioDataPayloadSizeFlg()
		{
			return audioDataPayloadSizeFlg;
		}

		/// <summary>
		/// channel_assignmentの取得
		/// </summary>
		/// <returns>channel_assignmentの値</returns>
		public byte	GetChannelAssignment()
		{
			return channelAssignment;
		}

		/// <summary>
		/// channel_assignmentの設定
		/// </summary>
		/// <param name="channelAssignment">channel_assignmentの値</param>
		public void	SetChannelAssignment( byte channelAssignment )
		{
			this.channelAssignment = channelAssignment;

			this.channelAssignmentFlg = true;
		}

		/// <summary>
		/// channel_assignmentの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>channel_assignmentの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsChannelAssignmentFlg()
		{
			return channelAssignmentFlg;
		}

		/// <summary>
		/// bits_per_sampleの取得
		/// </summary>
		/// <returns>bits_per_sampleの値</returns>
		public byte	GetBitsPerSample()
		{
			return bitsPerSample;
		}

		/// <summary>
		/// bits_per_sampleの設定
		/// </summary>
		/// <param name="bitsPerSample">bits_per_sampleの値</param>
		public void	SetBitsPerSample( byte bitsPerSample )
		{
			this.bitsPerSample = bitsPerSample;

			this.bitsPerSampleFlg = true;
		}

		/// <summary>
		/// bits_per_sampleの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>bits_per_sampleの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsBitsPerSampleFlg()
		{
			return bitsPerSampleFlg;
		}
	}

	/// <summary>
	/// The Ac3Audio type.
	/// </summary>
	public class Ac3Audio 
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public Ac3Audio()
		{
			// text and the two added strings start null; the byte and bool fields start at 0 and
			// false with their flags cleared.
			text = null;

			m_ac3StreamType = null;
			m_mlpSamplingRate = null;

			sampleRateCodeFlg = false;
			bsidFlg = false;
			bitRateCodeFlg = false;
			dsurmodFlg = false;
			bsmodFlg = false;
			numChannelsFlg = false;
			fullSvcFlg = false;
			langcodFlg = false;
			langcod2Flg = false;
			mainidFlg = false;
			asvcflagsFlg = false;
			textCodeFlg = false; 
		}

		byte	sampleRateCode;
		byte	bsid;
		byte	bitRateCode;
		byte	dsurmod;
		byte	bsmod;
		byte	numChannels;
		bool	fullSvc;
		byte	langcod;
		byte	langcod2;
		byte	mainid;
		byte	asvcflags;
		bool	textCode;
		string	text;
#region added 2008/12/01 for Addition Spec
		string m_ac3StreamType;
		string m_mlpSamplingRate;
#endregion

		bool	sampleRateCodeFlg;
		bool	bsidFlg;
		bool	bitRateCodeFlg;
		bool	dsurmodFlg;
		bool	bsmodFlg;
		bool	numChannelsFlg;
		bool	fullSvcFlg;
		bool	langcodFlg;
		bool	langcod2Flg;
		bool	mainidFlg;
		bool	asvcflagsFlg;
		bool	textCodeFlg;

		/// <summary>
		/// sample_rate_codeの取得
		/// </summary>
		/// <returns>sample_rate_codeの値</returns>
		public byte	GetSampleRateCode()
		{
			return sampleRateCode;
		}

		/// <summary>
		/// sample_rate_codeの設定
		/// </summary>
		/// <param name="sampleRateCode">sample_rate_codeの値</param>
		public void	SetSampleRateCode( byte sampleRateCode )
		{
			this.sampleRateCode = sampleRateCode;

			this.sampleRateCodeFlg = true;
		}

		/// <summary>
		/// sample_rate_codeの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>sample_rate_codeの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsSampleRateCodeFlg()
		{
			return sampleRateCodeFlg;
		}

		/// <summary>
		/// bsidの取得
		/// </summary>
		/// <returns>bsidの値</returns>
		public byte	GetBsid()
		{
			return bsid;
		}

		/// <summary>
		/// bsidの設定
		/// </summary>
		/// <param name="bsid">bsidの値</param>
		public void	SetBsid( byte bsid )
		{
			this.bsid = bsid;

			this.bsidFlg = true;
		}

		/// <summary>
		/// bsidの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>bsidの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsBsidFlg()
		{
			return bsidFlg;
		}

		/// <summary>
		/// bit_rate_codeの取得
		/// </summary>
		/// <returns>bit_rate_codeの値</returns>
		public byte	GetBitRateCode()
		{
			return bitRateCode;
		}

		/// <summary>
		/// bit_rate_codeの設定
		/// </summary>
		/// <param name="bitRateCode">bit_rate_codeの値</param>
		public void	SetBitRateCode( byte bitRateCode )
		{
			this.bitRateCode = bitRateCode;

			this.bitRateCodeFlg = true;
		}

		/// <summary>
		/// bit_rate_codeの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>bit_rate_codeの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsBitRateCodeFlg()
		{
			return bitRateCodeFlg;
		}

		/// <summary>
		/// dsurmodの取得
		/// </summary>
		/// <returns>dsurmodの値</returns>
		public byte	GetDsurmod()
		{
			return dsurmod;
		}

		/// <summary>
		/// dsurmodの設定
		/// </summary>
		/// <param name="dsurmod">dsurmodの値</param>
		public void	SetDsurmod( byte dsurmod )
		{
			this.dsurmod = dsurmod;

			this.dsurmodFlg = true;
		}

		/// <summary>
		/// dsurmodの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>dsurmodの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsDsurmodFlg()
		{
			return dsurmodFlg;
		}

		/// <summary>
		/// bsmodの取得
		/// </summary>
		/// <returns>bsmodの値</returns>
		public byte	GetBsmod()
		{
			return bsmod;
		}

		/// <summary>
		/// bsmodの設定
		/// </summary>
		/// <param name="bsmod">bsmodの値</param>
		public void	SetBsmod( byte bsmod )
		{
			this.bsmod = bsmod;

			this.bsmodFlg = true;
		}

		/// <summary>
		/// bsmodの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>bsmodの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsBsmodFlg()
		{
			return bsmodFlg;
		}

		/// <summary>
		/// num_channelsの取得
		/// </summary>
		/// <returns>num_channelsの値</returns>
		public byte	GetNumChannels()
		{
			return numChannels;
		}

		/// <summary>
		/// num_channelsの設定
		/// </summary>
		/// <param name="numChannels">num_channelsの値</param>
		public void	SetNumChannels( byte numChannels )
		{
			this.numChannels = numChannels;

			this.numChannelsFlg = true;
		}

		/// <summary>
		/// num_channelsの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>num_channelsの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsNumChannelsFlg()
		{
			return numChannelsFlg;
		}

		/// <summary>
		/// full_svcの取得
		/// </summary>
		/// <returns>full_svcの値</returns>
		public bool	GetFullSvc()
		{
			return fullSvc;
		}

		/// <summary>
		/// full_svcの設定
		/// </summary>
		/// <param name="fullSvc">full_svcの値</param>
		public void	SetFullSvc( bool fullSvc )
		{
			this.fullSvc = fullSvc;

			this.fullSvcFlg = true;
		}

		/// <summary>
		/// full_svcの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>full_svcの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsFullSvcFlg()
		{
			return fullSvcFlg;
		}

		/// <summary>
		/// langcodの取得
		/// </summary>
		/// <returns>langcodの値</returns>
		public byte	GetLangcod()
		{
			return langcod;
		}

		/// <summary>
		/// langcodの設定
		/// </summary>
		/// <param name="langcod">langcodの値</param>
		public void	SetLangcod( byte langcod )
		{
			this.langcod = langcod;

			this.langcodFlg = true;
		}

		/// <summary>
		/// langcodの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>langcodの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsLangcodFlg()
		{
			return langcodFlg;
		}

		/// <summary>
		/// langcod2の取得
		/// </summary>
		/// <returns>langcod2の値</returns>
		public byte	GetLangcod2()
		{
			return langcod2;
		}

		/// <summary>
		/// langcod2の設定
		/// </summary>
		/// <param name="langcod2">langcod2の値</param>
		public void	SetLangcod2( byte langcod2 )
		{
			this.langcod2 = langcod2;

			this.langcod2Flg = true;
		}

		/// <summary>
		/// langcod2の修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>langcod2の修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsLangcod2Flg()
		{
			return langcod2Flg;
		}

		/// <summary>
		/// mainidの取得
		/// </summary>
		/// <returns>mainidの値</returns>
		public byte	GetMainid()
		{
			return mainid;
		}

		/// <summary>
		/// mainidの設定
		/// </summary>
		/// <param name="mainid">mainidの値</param>
		public void	SetMainid( byte mainid )
		{
			this.mainid = mainid;

			this.mainidFlg = true;
		}

		/// <summary>
		/// mainidの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>mainidの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsMainidFlg()
		{
			return mainidFlg;
		}

		/// <summary>
		/// asvcflagsの取得
		/// </summary>
		/// <returns>asvcflagsの値</returns>
		public byte	GetAsvcflags()
		{
			return asvcflags;
		}

		/// <summary>
		/// asvcflagsの設定
		/// </summary>
		/// <param name="asvcflags">asvcflagsの値</param>
		public void	SetAsvcflags( byte asvcflags )
		{
			this.asvcflags = asvcflags;

			this.asvcflagsFlg = true;
		}

		/// <summary>
		/// asvcflagsの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>asvcflagsの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsAsvcflagsFlg()
		{
			return asvcflagsFlg;
		}

		/// <summary>
		/// text_codeの取得
		/// </summary>
		/// <returns>text_codeの値</returns>
		public bool	GetTextCode()
		{
			return textCode;
		}

		/// <summary>
		/// text_codeの設定
		/// </summary>
		/// <param name="textCode">text_codeの値</param>
		public void	SetTextCode( bool textCode )
		{
			this.textCode = textCode;

			this.textCodeFlg = true;
		}

		/// <summary>
		/// text_codeの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>text_codeの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsTextCodeFlg()
		{
			return textCodeFlg;
		}

		/// <summary>
		/// textの取得
		/// </summary>
		/// <returns>textの値</returns>
		public string	GetText()
		{
			return text;
		}

		/// <summary>
		/// textの設定
		/// </summary>
		/// <param name="text">textの値</param>
		public void	SetText( string text )
		{
			// Unlike the other members, text has no set-flag; null means not set.
			this.text = text;
		}

#region modified 2008/12/01 for Addition Spec
		public enum Ac3StreamType : byte
		{
			/// <summary>
			/// The numbers run from 0 upward in declaration order, so inserting a member shifts the
			/// later values.
			/// </summary>
			DD_PRI = 0,			//Dolby Digital
			DDP_PRI,			//Enhanced AC-3 Primary
			DLL_PRI,			//Dolby Lossless Primary
			DDP_2ND_LO,			//Enhanced AC-3 Secondary for Cfg B
			DDP_2ND_HI,			//Enhanced AC-3 Secondary for Cfg C
		}

		public enum MlpSamplingRate : byte
		{
			MLP_48KHZ = 0x00,
			MLP_96KHZ = 0x01,
			MLP_192KHZ = 0x02,
			/// <summary>
			/// The marker is 0xff, separate from the 0 to 2 rates, and marks that no MLP rate
			/// applies.
			/// </summary>
			MLP_NOT_USED = 0xff,
		}

		/// <summary>
		/// ac3_stream_typeの取得
		/// </summary>
		public string GetAc3StreamType()
		{
			// Stays null until SetAc3StreamType is called; there is no separate set-flag for this
			// value.
			return m_ac3StreamType;
		}

		/// <summary>
		/// ac3_stream_typeの設定
		/// </summary>
		public bool SetAc3StreamType( Ac3StreamType ac3StreamType )
		{
			// Stores the enum member name as text, so GetAc3StreamType returns for example
			// "DDP_PRI", not the number 1. An undefined cast value such as 9 is stored as "9".
			// Always returns true.
			m_ac3StreamType = ac3StreamType.ToString();
			return true;
		}

		/// <summary>
		/// mlp_sampling_rateの取得
		/// </summary>
		public string GetMlpSamplingRate()
		{
			return m_mlpSamplingRate;
		}

		/// <summary>
		/// mlp_sampling_rateの設定
		/// </summary>
		public bool SetMlpSamplingRate( MlpSamplingRate mlpSamplingRate )
		{
			// Stores the member name, so MLP_96KHZ is kept as "MLP_96KHZ". An undefined cast value
			// is kept as its digits. Always returns true.
			m_mlpSamplingRate = mlpSamplingRate.ToString();
			return true;
		}

#endregion
	}

	/// <summary>
	/// The DtsAudio type.
	/// </summary>
	public class DtsAudio
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DtsAudio()
		{
			m_dtsStreamType = null;
		}

#region added 2008/12/01 for Addition Spec
		public enum DtsStreamType : byte
		{
			/// <summary>
			/// Numbered from 0 in declaration order; reordering the members changes their values.
			/// </summary>
			DTS_PRI = 0,		//STDTS
			DTS_HD_LOSSY_PRI,	//DTS-HD Lossy Primary 
			DTS_HD_XLL_PRI,		//DTS-HD Lossless Primary 
			DTS_HD_2ND_LO,		//DTS-HD Secondary for Cfg B
			DTS_HD_2ND_HI,		//DTS-HD Secondary for Cfg C
		}

		string m_dtsStreamType;

		/// <summary>
		/// dts_stream_typeの取得
		/// </summary>
		public string GetDtsStreamType()
		{
			// Stays null until SetDtsStreamType is called; null means the value was never set.
			return m_dtsStreamType;
		}

		/// <summary>
		/// dts_stream_typeの設定.
		/// </summary>
		public bool SetDtsStreamType( DtsStreamType dtsStreamType )
		{
			// Stores the member name, so DTS_HD_XLL_PRI is kept as "DTS_HD_XLL_PRI". Always
			// returns true.
			m_dtsStreamType = dtsStreamType.ToString();
			return true;
		}
#endregion
	}

	/// <summary>
	/// The PgStream type.
	/// </summary>
	public class PgStream 
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public PgStream()
		{
			pgLanguageCode = null;
			isrc = null;
		}

		string pgLanguageCode;
		Isrc isrc;

		/// <summary>
		/// pg_language_codeの取得
		/// </summary>
		/// <returns>pg_language_codeの値</returns>
		public string	GetPgLanguageCode()
		{
			return pgLanguageCode;
		}

		/// <summary>
		/// pg_language_codeの設定
		/// </summary>
		/// <param name="pgLanguageCode">pg_language_codeの値</param>
		/// <returns>可能な文字数が格納されていた場合:true それ以外の場合:false</returns>
		public bool	SetPgLanguageCode( string pgLanguageCode )
		{

			bool ret = true;
			if(pgLanguageCode == null)
			{
				this.pgLanguageCode = null;
			}
			else if(pgLanguageCode.Length == 3)
			{
				this.pgLanguageCode = pgLanguageCode;
			}
			else
			{
				ret = false;
			}

			return ret;
		}

		/// <summary>
		/// Isrcの取得
		/// </summary>
		/// <returns>Isrcの値</returns>
		public Isrc GetIsrc()
		{
			return isrc;
		}

		/// <summary>
		/// Isrcの設定
		/// </summary>
		/// <param name="isrc">Isrcの値</param>
		public void	SetIsrc( Isrc isrc )
		{
			this.isrc = isrc;
		}
	}

	/// <summary>
	/// The IgStreamCL type.
	/// </summary>
	public class IgStreamCL 
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public IgStreamCL()
		{
			igLanguageCode = null;
			isrc = null;
		}

		string igLanguageCode;
		Isrc isrc;

		/// <summary>
		/// ig_language_codeの取得
		/// </summary>
		/// <returns>ig_language_codeの値</returns>
		public string	GetIgLanguageCode()
		{
			return igLanguageCode;
		}

		/// <summary>
		/// ig_language_codeの設定
		/// </summary>
		/// <param name="igLanguageCode">ig_language_codeの値</param>
		/// <returns>可能な文字数が格納されていた場合:true それ以外の場合:false</returns>
		public bool	SetIgLanguageCode( string igLanguageCode )
		{

			bool ret = true;
			if(igLanguageCode == null)
			{
				this.igLanguageCode = null;
			}
			else if(igLanguageCode.Length == 3)
			{
				this.igLanguageCode = igLanguageCode;
			}
			else
			{
				ret = false;
			}

			return ret;
		}

		/// <summary>
		/// Isrcの取得
		/// </summary>
		/// <returns>Isrcの値</returns>
		public Isrc GetIsrc()
		{
			return isrc;
		}

		/// <summary>
		/// Isrcの設定
		/// </summary>
		/// <param name="isrc">Isrcの値</param>
		public void	SetIsrc( Isrc isrc )
		{
			this.isrc = isrc;
		}

	}

	/// <summary>
	/// Textストリームのクラス
	/// </summary>
	public class TextStStream
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public TextStStream()
		{
			textStLanguageCode = null;
			isrc = null;
			// A one-element array is allocated up front because SetCharacterCode writes to index 0
			// and never allocates.
			characterCode = new byte[1];
		}

		byte[] characterCode;
		string textStLanguageCode;
		Isrc isrc;

		/// <summary>
		/// character_codeの取得
		/// </summary>
		/// <returns>character_codeの値</returns>
		public byte[] GetCharacterCode()
		{
			// Returns the stored array itself, so a caller that writes to element 0 changes this
			// object's value without going through the setter.
			return characterCode;
		}

		/// <summary>
		/// character_codeの設定
		/// </summary>
		/// <param name="characterCode">character_codeの値</param>
		public void	SetCharacterCode( byte characterCode )
		{
			// Writes into the single-element array made in the constructor, so earlier callers of
			// GetCharacterCode see the new value through the same array.
			this.characterCode[0] = characterCode;
		}

		/// <summary>
		/// textst_language_codeの取得
		/// </summary>
		/// <returns>textst_language_codeの値</returns>
		public string	GetTextStLanguageCode()
		{
			return textStLanguageCode;
		}

		/// <summary>
		/// textst_language_codeの設定
		/// </summary>
		/// <param name="textStLanguageCode">textst_language_codeの値</param>
		/// <returns>設定可能な場合：true それ以外：false</returns>
		public bool	SetTextStLanguageCode( string textStLanguageCode )
		{

			bool ret = true;
			if(textStLanguageCode == null)
			{
				this.textStLanguageCode = null;
			}
			else if(textStLanguageCode.Length == 3)
			{
				this.textStLanguageCode = textStLanguageCode;
			}
			else
			{
				ret = false;
			}

			return ret;
		}

		/// <summary>
		/// Isrcの取得
		/// </summary>
		/// <returns>Isrcの値</returns>
		public Isrc GetIsrc()
		{
			return isrc;
		}

		/// <summary>
		/// Isrcの設定
		/// </summary>
		/// <param name="isrc">Isrcの値</param>
		public void	SetIsrc( Isrc isrc )
		{
			this.isrc = isrc;
		}
	}
#region Modified 2008/11/05 5.4 Addition of Spec Item
	/// <summary>
	/// CPIのクラス
	/// </summary>
	public class Cpi
	{
		/// <summary>
		/// This is a public field with no set-flag, so 0 cannot be told apart from never set.
		/// </summary>
		public int cpiDataFlg;		// CPI_data_flg
	}
#endregion
	/// <summary>
	/// HdmvTSDescriptorのクラス
	/// </summary>
	public class HdmvTSDescriptor
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public HdmvTSDescriptor()
		{
			// Both descriptors start null; a null from a getter means that descriptor was not
			// supplied.
			m_bdSystemUseDescriptor = null;
			m_hdmvCopyControlDescriptor = null;
		}

		BDSystemUseDescriptor m_bdSystemUseDescriptor;
		HdmvCopyControlDescriptor m_hdmvCopyControlDescriptor;
		
		/// <summary>
		/// BDSystemUseDescriptorの取得
		/// </summary>
		/// <returns>BDSystemUseDescriptorの値</returns>
		public BDSystemUseDescriptor GetBDSystemUseDescriptor()
		{
			return m_bdSystemUseDescriptor;
		}

		/// <summary>
		/// BDSystemUseDescriptorの設定
		/// </summary>
		/// <param name="bdSystemUseDescriptor">BDSystemUseDescriptorの値</param>
		public void SetBDSystemUseDescriptor( BDSystemUseDescriptor bdSystemUseDescriptor )
		{
			m_bdSystemUseDescriptor = bdSystemUseDescriptor;
		}

		/// <summary>
		/// HdmvCopyControlDescriptorの取得
		/// </summary>
		/// <returns>HdmvCopyControlDescriptorの値</returns>
		public HdmvCopyControlDescriptor GetHdmvCopyControlDescriptor()
		{
			return m_hdmvCopyControlDescriptor;
		}

		/// <summary>
		/// HdmvCopyControlDescriptorの設定
		/// </summary>
		/// <param name="hdmvCopyControlDescriptor">HdmvCopyControlDescriptorの値</param>
		public void SetHdmvCopyControlDescriptor( HdmvCopyControlDescriptor hdmvCopyControlDescriptor )
		{
			m_hdmvCopyControlDescriptor = hdmvCopyControlDescriptor;
		}
	}

	/// <summary>
	/// BDSystemUseDescriptorのクラス
	/// </summary>
	public class BDSystemUseDescriptor
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public BDSystemUseDescriptor()
		{
			// Starts as 255 zero bytes; SetPrivateDataBytes replaces the whole array with the
			// caller's array, including null or any length.
			m_privateDataBytes = new byte[255];
		}

		byte[] m_privateDataBytes;

		/// <summary>
		/// PrivateDataBytesの取得
		/// </summary>
		/// <returns>PrivateDataBytesの値</returns>
		public byte[] GetPrivateDataBytes()
		{
			return m_privateDataBytes;
		}

		/// <summary>
		/// PrivateDataBytesの設定
		/// </summary>
		/// <param name="privateDataBytes">PrivateDataBytesの値</param>
		public void SetPrivateDataBytes( byte[] privateDataBytes )
		{
			// Keeps the caller's array reference, so later changes to that array by the caller
			// show through GetPrivateDataBytes.
			m_privateDataBytes = privateDataBytes;
		}
	}

	/// <summary>
	/// HdmvCopyControlDescriptorのクラス
	/// </summary>
	public class HdmvCopyControlDescriptor
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public HdmvCopyControlDescriptor()
		{
			// Each field is a one-element array allocated here, because every setter writes only
			// to index 0 and never allocates.
			m_reserved = new byte[1];
			m_retentionMoveMode = new byte[1];
			m_retentionState = new byte[1];
			m_epn = new byte[1];
			m_cci = new byte[1];
			m_reserved2 = new byte[1];
			m_imageConstraintToken = new byte[1];
			m_aps = new byte[1];
		}
		byte[] m_reserved;
		byte[] m_retentionMoveMode;
		byte[] m_retentionState;
		byte[] m_epn;
		byte[] m_cci;
		byte[] m_reserved2;
		byte[] m_imageConstraintToken;
		byte[] m_aps;
		
		/// <summary>
		///  reservedの取得
		/// </summary>
		/// <returns> reservedの値</returns>
		public byte[] GetReserved()
		{
			return m_reserved;
		}

		/// <summary>
		/// reservedの設定
		/// </summary>
		/// <param name="reserved"> reservedの値</param>
		public void SetReserved( byte reserved )
		{
			// Each setter in this class overwrites element 0 in place; the getters return the same
			// arrays, so values read earlier reflect later sets.
			m_reserved[0] = reserved;
		}

		/// <summary>
		///  retention_move_modeの取得
		/// </summary>
		/// <returns> retention_move_modeの値</returns>
		public byte[] GetRetentionMoveMode()
		{
			return m_retentionMoveMode;
		}

		/// <summary>
		/// retention_move_modeの設定
		/// </summary>
		/// <param name="retentionMoveMode"> retention_move_modeの値</param>
		public void SetRetentionMoveMode( byte retentionMoveMode )
		{
			m_retentionMoveMode[0] = retentionMoveMode;
		}

		/// <summary>
		///  retention_stateの取得
		/// </summary>
		/// <returns> retention_stateの値</returns>
		public byte[] GetRetentionState()
		{
			return m_retentionState;
		}

		/// <summary>
		/// retention_stateの設定
		/// </summary>
		/// <param name="retentionState"> retention_stateの値</param>
		public void SetRetentionState( byte retentionState )
		{
			m_retentionState[0] = retentionState;
		}

		/// <summary>
		///  epnの取得
		/// </summary>
		/// <returns> epnの値</returns>
		public byte[] GetEPN()
		{
			return m_epn;
		}

		/// <summary>
		/// epnの設定
		/// </summary>
		/// <param name="epn"> epnの値</param>
		public void SetEPN( byte epn )
		{
			m_epn[0] = epn;
		}

		/// <summary>
		///  cciの取得
		/// </summary>
		/// <returns> cciの値</returns>
		public byte[] GetCCI()
		{
			return m_cci;
		}

		/// <summary>
		/// cciの設定
		/// </summary>
		/// <param name="cci"> cciの値</param>
		public void SetCCI( byte cci )
		{
			m_cci[0] = cci;
		}

		/// <summary>
		///  reserved2の取得
		/// </summary>
		/// <returns> reserved2の値</returns>
		public byte[] GetReserved2()
		{
			return m_reserved2;
		}

		/// <summary>
		/// reserved2の設定
		/// </summary>
		/// <param name="reserved2"> reserved2の値</param>
		public void SetReserved2( byte reserved2 )
		{
			m_reserved2[0] = reserved2;
		}
		
		/// <summary>
		///  image_constraint_tokenの取得
		/// </summary>
		/// <returns> image_constraint_tokenの値</returns>
		public byte[] GetImageConstraintToken()
		{
			return m_imageConstraintToken;
		}

		/// <summary>
		/// image_constraint_tokenの設定
		/// </summary>
		/// <param name="imageConstraintToken">image_constraint_tokenの値</param>
		public void SetImageConstraintToken( byte imageConstraintToken )
		{
			m_imageConstraintToken[0] = imageConstraintToken;
		}

		/// <summary>
		///  apsの取得
		/// </summary>
		/// <returns> apsの値</returns>
		public byte[] GetAPS()
		{
			return m_aps;
		}

		/// <summary>
		/// apsの設定
		/// </summary>
		/// <param name="aps">      apsの値</param>
		public void SetAPS( byte aps )
		{
			m_aps[0] = aps;
		}
	}

	/// <summary>
	/// TPExtraHeaderのクラス
	/// </summary>
#region modified 2008/12/11 for Addition of Spec Item 5.1
	public class TPExtraHeader
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public TPExtraHeader()
		{
			// The indicator byte starts at 0; only the flag shows whether a caller actually set
			// it.
			m_copyPermissionIndicatorFlg = false;
		}
		byte m_copyPermissionIndicator;

		/// <summary>
		/// copyPermissionIndicatorの取得
		/// </summary>
		/// <returns>copyPermissionIndicatorの取得</returns>
		public byte GetCopyPermissionIndicator()
		{
			return m_copyPermissionIndicator;
		}

		/// <summary>
		/// copyPermissionIndicatorの設定 
		/// </summary>
		/// <param name="copyPermissionIndicator">copyPermissionIndicatorの値</param>
		public void SetCopyPermissionIndicator( byte copyPermissionIndicator )
		{
			// The flag is set on every call, even when the value is 0.
			m_copyPermissionIndicator = copyPermissionIndicator;
			m_copyPermissionIndicatorFlg = true;
		}

		/// <summary>
		/// copyPermissionIndicatorの修飾属性が設定されているかを判定
		/// </summary>
		/// <returns>copyPermissionIndicatorの修飾属性が設定されている:true ,設定されていない:false</returns>
		public bool IsCopyPermissionIndicatorFlg()
		{
			return m_copyPermissionIndicatorFlg;
		}

		bool m_copyPermissionIndicatorFlg;
#endregion

	}

	/// <summary>
	/// The MuxOption type.
	/// </summary>
	public class MuxOption
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public MuxOption()
		{
			// Every option starts false with its set-flag false. The flag, not the value, shows
			// whether an option was given.
			m_recommendIgPtsAtError = false;
			m_recommendIgPtsAtErrorFlg = false;
			m_videoPrecedeIGPGWithSamePtsAtStart = false;
			m_videoPrecedeIGPGWithSamePtsAtAll = false;
			m_videoPrecedeIGPGWithSamePtsAtStartFlg = false;
			m_videoPrecedeIGPGWithSamePtsAtAllFlg = false;
			m_keepSameAngleExtentSize = false;
			m_locatedOnLocalStorage = false;
			m_keepSameAngleExtentSizeFlg = false;
			m_locatedOnLocalStorageFlg = false;
		}

		bool m_recommendIgPtsAtError;
		bool m_recommendIgPtsAtErrorFlg;
		bool m_videoPrecedeIGPGWithSamePtsAtStart;
		bool m_videoPrecedeIGPGWithSamePtsAtAll;
		bool m_videoPrecedeIGPGWithSamePtsAtStartFlg;
		bool m_videoPrecedeIGPGWithSamePtsAtAllFlg;
		bool m_keepSameAngleExtentSize;
		bool m_locatedOnLocalStorage;
		bool m_keepSameAngleExtentSizeFlg;	
		bool m_locatedOnLocalStorageFlg;

		/// <summary>
		/// recommend_ig_pts_at_errorの取得
		/// </summary>
		/// <returns>recommend_ig_pts_at_errorの値</returns>
		public bool	GetRecommendIgPtsAtError()
		{
			return m_recommendIgPtsAtError;
		}

		/// <summary>
		/// recommend_ig_pts_at_errorの設定
		/// </summary>
		/// <param name="recommendIgPtsAtError">recommend_ig_pts_at_errorの値</param>
		public void SetRecommendIgPtsAtError( bool recommendIgPtsAtError )
		{
			m_recommendIgPtsAtError = recommendIgPtsAtError;

			m_recommendIgPtsAtErrorFlg = true;
		}

		/// <summary>
		/// recommend_ig_pts_at_errorの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>recommend_ig_pts_at_errorの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsRecommendIgPtsAtErrorFlg()
		{
			return m_recommendIgPtsAtErrorFlg;
		}

		/// <summary>
		/// video_precede_igpg_with_same_pts_at_startの取得
		/// </summary>
		/// <returns>video_precede_igpg_with_same_pts_at_startの値</returns>
		public bool	GetVideoPrecedeIGPGWithSamePtsAtStart()
		{
			return m_videoPrecedeIGPGWithSamePtsAtStart;
		}

		/// <summary>
		/// video_precede_igpg_with_same_pts_at_startの設定
		/// </summary>
		/// <param name="videoPrecedeIGPGWithSamePtsAtStart">video_precede_igpg_with_same_pts_at_startの値</param>
		public void SetVideoPrecedeIGPGWithSamePtsAtStart( bool videoPrecedeIGPGWithSamePtsAtStart )
		{
			m_videoPrecedeIGPGWithSamePtsAtStart = videoPrecedeIGPGWithSamePtsAtStart;

			m_videoPrecedeIGPGWithSamePtsAtStartFlg = true;
		}

		/// <summary>
		/// video_precede_igpg_with_same_pts_at_startの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>video_precede_igpg_with_same_pts_at_startの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsVideoPrecedeIGPGWithSamePtsAtStartFlg()
		{
			return m_videoPrecedeIGPGWithSamePtsAtStartFlg;
		}

		/// <summary>
		/// video_precede_igpg_with_same_pts_at_allの取得
		/// </summary>
		/// <returns>video_precede_igpg_with_same_pts_at_allの値</returns>
		public bool	GetVideoPrecedeIGPGWithSamePtsAtAll()
		{
			return m_videoPrecedeIGPGWithSamePtsAtAll;
		}

		/// <summary>
		/// video_precede_igpg_with_same_pts_at_allの設定
		/// </summary>
		/// <param name="videoPrecedeIGPGWithSamePtsAtAll">video_precede_igpg_with_same_pts_at_allの値</param>
		public void SetVideoPrecedeIGPGWithSamePtsAtAll( bool videoPrecedeIGPGWithSamePtsAtAll )
		{
			m_videoPrecedeIGPGWithSamePtsAtAll = videoPrecedeIGPGWithSamePtsAtAll;

			m_videoPrecedeIGPGWithSamePtsAtAllFlg = true;
		}

		/// <summary>
		/// video_precede_igpg_with_same_pts_at_allの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>video_precede_igpg_with_same_pts_at_allの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsVideoPrecedeIGPGWithSamePtsAtAllFlg()
		{
			return m_videoPrecedeIGPGWithSamePtsAtAllFlg;
		}
		/// <summary>
		/// keep_same_angle_extent_sizeの取得
		/// </summary>
		/// <returns>keep_same_angle_extent_sizeの値</returns>
		public bool	GetKeepSameAngleExtentSize()
		{
			return m_keepSameAngleExtentSize;
		}

		/// <summary>
		/// keep_same_angle_extent_sizeの設定
		/// </summary>
		/// <param name="keepSameAngleExtentSize">keep_same_angle_extent_sizeの値</param>
		public void SetKeepSameAngleExtentSize( bool keepSameAngleExtentSize )
		{
			m_keepSameAngleExtentSize = keepSameAngleExtentSize;

			m_keepSameAngleExtentSizeFlg = true;
		}

		/// <summary>
		/// keep_same_angle_extent_sizeの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>keep_same_angle_extent_sizeの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsKeepSameAngleExtentSizeFlg()
		{
			return m_keepSameAngleExtentSizeFlg;
		}


		/// <summary>
		/// located_on_local_storageの取得
		/// </summary>
		/// <returns>located_on_local_storageの値</returns>
		public bool GetLocatedOnLocalStorage()
		{
			return m_locatedOnLocalStorage;
		}

		/// <summary>
		/// located_on_local_storageの設定
		/// </summary>
		/// <param name="locatedOnLocalStorage">located_on_local_storageの値</param>
		public void SetLocatedOnLocalStorage( bool locatedOnLocalStorage )
		{
			m_locatedOnLocalStorage = locatedOnLocalStorage;

			m_locatedOnLocalStorageFlg = true;
		}

		/// <summary>
		/// located_on_local_storageの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>located_on_local_storageの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool	IsLocatedOnLocalStorageFlg()
		{
			return m_locatedOnLocalStorageFlg;
		}
	}

	/// <summary>
	/// The M2TsDirectoryList type.
	/// </summary>
	public class M2TsDirectoryList
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public M2TsDirectoryList()
		{
			tsIntermediatefileDir = null;
			tsM2TsOutputDir = null;
			// Both buffer sizes start at 0 with their flags false. A reader should check the flag
			// before treating 0 as a chosen size.
			tsIntermediatefileRwBufferSizeFlg = false;
			tsM2TSOutputRwBufferSizeFlg = false;
		}
		string							tsIntermediatefileDir;
		string							tsM2TsOutputDir;
		uint							tsIntermediatefileRwBufferSize;
		uint							tsM2TSOutputRwBufferSize;			
		
		/// <summary>
		/// The flag becomes true once the size has been set, and nothing here clears it again.
		/// </summary>
		bool							tsIntermediatefileRwBufferSizeFlg;	//tsIntermediatefileRwBufferSizeの修飾属性を設定できる場合に真
		bool							tsM2TSOutputRwBufferSizeFlg;		//tsM2TSOutputRwBufferSizeの修飾属性を設定できる場合に真


		/// <summary>
		/// TsIntermediatefileDirの取得
		/// </summary>
		/// <returns>文字列</returns>
		public string GetTsIntermediatefileDir()
		{
			return tsIntermediatefileDir;
		}

		/// <summary>
		/// TsIntermediatefileDirの設定
		/// </summary>
		/// <param name="tsIntermediatefileDir">文字列</param>
		/// <returns>成功:true,失敗:false</returns>
		public bool SetTsIntermediatefileDir( string tsIntermediatefileDir )
		{
			bool ret = true;
			if(tsIntermediatefileDir == null)
			{
				this.tsIntermediatefileDir = null;
			}
			else if(1 <= tsIntermediatefileDir.Length && tsIntermediatefileDir.Length <= 512)
			{
				this.tsIntermediatefileDir = tsIntermediatefileDir;
			}
			else
			{
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// TsM2TsOutputDirの取得
		/// </summary>
		/// <returns>文字列</returns>
		public string GetTsM2TsOutputDir()
		{
			return tsM2TsOutputDir;
		}

		/// <summary>
		/// TsM2TsOutputDirの設定
		/// </summary>
		/// <param name="tsM2TsOutputDir">文字列</param>
		/// <returns>成功:true,失敗:false</returns>
		public bool SetTsM2TsOutputDir( string tsM2TsOutputDir )
		{
			bool ret = true;
			if(tsM2TsOutputDir == null)
			{
				this.tsM2TsOutputDir = null;
			}
			else if(1 <= tsM2TsOutputDir.Length && tsM2TsOutputDir.Length <= 512)
			{
				this.tsM2TsOutputDir = tsM2TsOutputDir;
			}
			else
			{
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// TsIntermediatefileRwBufferSizeの取得
		/// </summary>
		/// <returns>unsigned int</returns>
		public uint GetTsIntermediatefileRwBufferSize()
		{
			return tsIntermediatefileRwBufferSize;
		}

		/// <summary>
		/// TsIntermediatefileRwBufferSizeの設定
		/// </summary>
		/// <param name="tsIntermediatefileRwBufferSize">unsigned int</param>
		public void SetTsIntermediatefileRwBufferSize( uint tsIntermediatefileRwBufferSize )
		{
			this.tsIntermediatefileRwBufferSize = tsIntermediatefileRwBufferSize;

			this.tsIntermediatefileRwBufferSizeFlg = true;
		}

		/// <summary>
		/// tsIntermediatefileRwBufferSizeの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>TsIntermediatefileRwBufferSizeの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool IsTsIntermediatefileRwBufferSizeFlg()
		{
			return tsIntermediatefileRwBufferSizeFlg;
		}

		/// <summary>
		/// TsM2TSOutputRwBufferSizeの取得
		/// </summary>
		/// <returns>unsigned int</returns>
		public uint GetTsM2TSOutputRwBufferSize()
		{
			return tsM2TSOutputRwBufferSize;
		}

		/// <summary>
		/// TsM2TSOutputRwBufferSizeの設定
		/// </summary>
		/// <param name="tsM2TSOutputRwBufferSize">unsigned int</param>
		public void SetTsM2TSOutputRwBufferSize( uint tsM2TSOutputRwBufferSize )
		{
			this.tsM2TSOutputRwBufferSize = tsM2TSOutputRwBufferSize;

			this.tsM2TSOutputRwBufferSizeFlg = true;
		}

		/// <summary>
		/// tsM2TSOutputRwBufferSizeの修飾属性は設定されているかの判定
		/// </summary>
		/// <returns>TsM2TSOutputRwBufferSizeの修飾属性が設定されている:true 設定されていない:false</returns>
		public bool IsTsM2TSOutputRwBufferSizeFlg()
		{
			return tsM2TSOutputRwBufferSizeFlg;
		}
	}

	/// <summary>
	/// The DataBlock_ClipDescripter type.
	/// </summary>
	public class DataBlock_ClipDescripter
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DataBlock_ClipDescripter()
		{
			// The list starts empty and only grows; nothing in this class removes entries or
			// checks for duplicates.
			m_hdmvLpcmDownMixCoefficientEntriesList  = new ArrayList();
			m_lengthFlg = false;
		}
		
		//<ClipDescripter>-DataBlock
		protected uint						m_length;
		protected ArrayList					m_hdmvLpcmDownMixCoefficientEntriesList;
		
		protected bool						m_lengthFlg;

				/// <summary>
		/// lengthの設定
		/// </summary>
		public void SetLength(uint length)
		{
			// The length is stored as given, and it is not checked against the number of entries
			// in the list.
			this.m_length = length;
			this.m_lengthFlg = true;
		}
		
		/// <summary>
		/// lengthの取得
		/// </summary>
		public uint GetLength()
		{
			return this.m_length;
		}
		
		/// <summary>
		/// lengthのオプション引数が指定されているかの確認
		/// </summary>
		public bool IsLengthFlg()
		{
			return this.m_lengthFlg;
		}
		
		
		/// <summary>
		/// HdmvLpcmDownMixCoefficientEntriesListを追加
		/// </summary>
		public void AddHdmvLpcmDownMixCoefficientEntriesList(HdmvLpcmDownMixCoefficient hdmvLpcmDownMixCoefficient)
		{
			// ArrayList takes any object, including null; entries are kept in the order they were
			// added.
			this.m_hdmvLpcmDownMixCoefficientEntriesList.Add(hdmvLpcmDownMixCoefficient);
		}

		/// <summary>
		/// HdmvLpcmDownMixCoefficientEntriesListの取得
		/// </summary>
		public System.Collections.ArrayList GetHdmvLpcmDownMixCoefficientEntriesList()
		{
			// Returns the live list, so changes the caller makes to it change this object.
			return this.m_hdmvLpcmDownMixCoefficientEntriesList;
		}

	}


}
