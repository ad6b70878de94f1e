/*
 * Checks a sound asset against fixed BD sound limits and returns a result code. Any argument that
 * is not a SoundWave passes as Success without checks. Too large a data size or too long a play
 * time is only logged. The first unsupported channel count, sampling rate or bit depth logs an
 * error, sets a contents error and stops further checks.
 */
using QuareTor.Resource;
using QuareTor.Common.Error;
using QuareTor.Objects.Asset;
using QuareTor.UI.Log;

namespace QuareTor.Library.BdAnalyze
{
	/// <summary>
	/// サウンド解析クラス
	/// </summary>
	public class BdSoundWaveAnalyze : IBdAnalyze
	{
        #region 定数宣言

        /// <summary> タイプ識別子 </summary>
		private const string TYPE_INDICATOR               = "BCLK";
        /// <summary> バージョン番号 </summary>
		private const string VERSION_NUMBER               = "0089";
        /// <summary> サウンドエントリ最小数 </summary>
		private const byte   MIN_NUMBER_OF_SOUND_ENTRIES  = 1;
        /// <summary> サウンドエントリ最大数 </summary>
		private const byte   MAX_NUMBER_OF_SOUND_ENTRIES  = 128;
        /// <summary> チャンネル構成(Mono) </summary>
		private const ushort CHANNEL_CONFIGURATION_MONO   = 1;
        /// <summary> チャンネル構成(Stereo) </summary>
		private const ushort CHANNEL_CONFIGURATION_STEREO = 3;
        /// <summary> サウンドデータ最大ファイルサイズ </summary>
		private const uint   MAX_SIZE_OF_SOUND_DATA	    = 2097152;
        /// <summary> サウンドデータ最大再生時間 </summary>
		private const uint   MAX_TIME_OF_SOUND_DATA	    = 2;
        #endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public BdSoundWaveAnalyze()
		{
		}

        /// <summary>
        /// BD解析処理メソッド
        /// </summary>
        /// <param name="assetClass">解析対象アセット(SoundAsset)</param>
        /// <returns>解析状態</returns>
		public AuthAppResult BdAnalyze(object assetClass)
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Success);

			if (!(assetClass is SoundWave))
			{//サウンドアセット以外の場合
				return authAppResult;
			}

			// The SoundWave is held through its SoundAsset type, since only the base members are
			// read below.
			SoundAsset soundAsset = (SoundWave)assetClass;

			// 2097152 bytes is 2 × 1024 × 1024. Exceeding it writes an error log entry, but the
			// result code is left unchanged and checking continues.
			if (soundAsset.DataSize > MAX_SIZE_OF_SOUND_DATA)
			{//最大サウンドデータサイズ以上の場合
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SoundExceedsMaximumSize");
			}

			if (soundAsset.DataTime > MAX_TIME_OF_SOUND_DATA)
			{//最大サウンド再生時間以上の場合
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "SoundExceedsMaximumTime");
			}

			// Only 1 (mono) or 2 (stereo) channels are accepted here, as raw counts.
			if ((1 != soundAsset.Channel) &&
			    (2 != soundAsset.Channel))
			{//チャンネル数がMonoまたはStereo以外の場合
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ChannelNotSupported", soundAsset.FilePath);

				authAppResult.Code = AuthAppResultCode.MUIFileContentsError;

				return authAppResult;
			}

			if (48000 != soundAsset.SamplingRate)
			{//サンプリングレートが48KHz以外の場合
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SamplingRateNotSupported", soundAsset.FilePath);

				authAppResult.Code = AuthAppResultCode.MUIFileContentsError;

				return authAppResult;
			}

			if (16 != soundAsset.BitsPerSample)
			{//量子化ビット数が16ビット以外の場合
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "BitsPerSampleNotSupported", soundAsset.FilePath);

				authAppResult.Code = AuthAppResultCode.MUIFileContentsError;

				return authAppResult;
			}

			return authAppResult;
		}
	}
}
