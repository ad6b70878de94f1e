/*
 * Checks the files behind a BD menu against BD limits and reports problems through the result log.
 * WaveMuiAnalyze is a synchronous check of one WAVE asset. It compares the first encoded item size
 * with the channel count times a per-word base size chosen from the sampling rate and bit depth.
 * The MPEG-2 check runs in a set order: construct with the mui path, call SetMpeg2Param, subscribe
 * all three events, then call Mpeg2MuiAnalyze. That method walks every access unit of each GOP,
 * raising progress, polling for cancel, and finishing through NoticeEnd instead of a return value.
 */
using System.Collections;
using System.IO;

using QuareTor.Common.Error;
using QuareTor.UI.Log;
using QuareTor.UI.ProgressBar;

using QuareTor.Library.Mui;
using QuareTor.Objects.Asset;

using QuareTor.Resource;

namespace QuareTor.Library.BdAnalyze
{
    /// <summary>
    /// Muiファイル解析クラス
    /// </summary>
	public class BdMUIFileAnalyze
	{
        #region イベント

        /// <summary> 解析状態を通知するデリゲート変数 </summary>
		public event NoticeProgressAndStatusHandler UpdateProgressAndStatus;
        /// <summary> 中止問い合わせを通知するデリゲート変数 </summary>
		public event InquireCancelHandler InquireCancel;
        /// <summary> 終了を通知するデリゲート変数 </summary>
		public event NoticeResultHandler NoticeEnd;

        #endregion

        #region 列挙型

        /// <summary>
        /// オーディオデータのペイロードサイズ
        /// </summary>
		private enum AudioDataPayloadSize : int
		{
			Size_960   = 960,
			Size_1440  = 1440,
			Size_1920  = 1920,
			Size_2880  = 2880,
			Size_3840  = 3840,
			Size_4320  = 4320,
			Size_5760  = 5760,
			Size_7680  = 7680,
			Size_8640  = 8640,
			Size_11520 = 11520,
		}

        /// <summary>
        /// フィールド数
        /// </summary>
		private enum MaxfieldNum : int
		{
			/// <summary>
			/// Upper limits on displayed fields per GOP, compared against in IsBdFieldNum after
			/// interlaced frame counts are doubled.
			/// </summary>
			fieldNum_24 = 24,
			fieldNum_50 = 50,
			fieldNum_60 = 60,
		}

        #endregion
        /// <summary>
        /// Audio用有効WAVE単位サイズ(ステレオ時)  BD規格では 480 ワード
        /// </summary>
        private ushort BaseSize_480  = 480;
        /// <summary>
        /// Audio用有効WAVE単位サイズ(ステレオ時)  BD規格では 720 ワード
        /// </summary>
        private ushort BaseSize_720  = 720;
        /// <summary>
        /// Audio用有効WAVE単位サイズ(ステレオ時)  BD規格では 960 ワード
        /// </summary>
        private ushort BaseSize_960  = 960;
        /// <summary>
        /// Audio用有効WAVE単位サイズ(ステレオ時)  BD規格では 1440 ワード
        /// </summary>
        private ushort BaseSize_1440 = 1440;
        /// <summary>
        /// Audio用有効WAVE単位サイズ(ステレオ時)  BD規格では 1920 ワード
        /// </summary>
        private ushort BaseSize_1920 = 1920;
        /// <summary>
        /// Audio用有効WAVE単位サイズ(ステレオ時)  BD規格では 2880 ワード
        /// </summary>
        private ushort BaseSize_2880 = 2880;

        /// <summary> Muiファイル解析クラス </summary>
        private MuiVideo m_muiVideo = new MuiVideo();
        /// <summary> BD映像Bフレーム最大数 </summary>
        private ushort BFAME_MAX_NUM = 2;

        /// <summary> Muiファイルパス名 </summary>
        private string m_muiFilePath = null;
        /// <summary> チューナーの規格 </summary>
        private int m_tvSystem = -1;

        /// <summary> Mpeg2ビデオアセットのクラス </summary>
        private VideoMPEG2 m_VideoMpeg2 = null;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="muiFilePath">Muiファイルパス名</param>
		public BdMUIFileAnalyze(string muiFilePath)
		{
            // Only the path is stored here; the TV system and MPEG-2 asset stay at -1 and null
            // until SetMpeg2Param supplies them.
            this.m_muiFilePath = muiFilePath;
		}

        /// <summary>
        /// WAVEコーデック情報解析処理メソッド
        /// </summary>
        /// <param name="audioWave">WAVEコーデック情報構造体</param>
        /// <returns>成功(空), エラー情報</returns>
		public AuthAppResult WaveMuiAnalyze(AudioWave audioWave)
		{
			// The result starts as Success and is only downgraded, so a payload mismatch is
			// recorded but the method still runs to the shared dispose at the end.
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Success);
			MuiXuiVesInfo muiXuiVesInfoAudio = new MuiXuiVesInfo(audioWave.FilePath);
			// The payload size must be read before the early return below, because the reader
			// object is created first and is disposed on both paths.
			int payloadSize = muiXuiVesInfoAudio.GetWave1stEncItemSize();

			// A channel assignment that GetChannelNum does not map yields 0, which is treated as
			// unsupported before any payload comparison.
			ushort audioChannel = this.GetChannelNum(audioWave.ChannelAssignment);
			if(audioChannel == 0)
			{
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ChannelAssignmentNotSupported", audioWave.FilePath);
				authAppResult.Code = AuthAppResultCode.MUIFileContentsError;

				if(muiXuiVesInfoAudio != null)
				{
					muiXuiVesInfoAudio.Dispose();
				}

				return authAppResult;
			}

			// The expected payload is channels times a base that doubles with the sampling rate
			// and grows by half for 20 or 24 bits. For example, 48 kHz at 24 bits with assignment
			// 8 (6 channels) gives 6 * 720 = 4320.
			if ((48000 == (int)audioWave.SamplingFrequency) && (16 == audioWave.BitsPerSample))
			{
				if(payloadSize != audioChannel * this.BaseSize_480)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "PayloadSizeNotSupported", audioWave.FilePath);
					authAppResult.Code = AuthAppResultCode.MUIFileContentsError;
				}
			}
			else if ((48000 == (int)audioWave.SamplingFrequency) && ((20 == audioWave.BitsPerSample) || (24 == audioWave.BitsPerSample)))
			{
				if(payloadSize != audioChannel * this.BaseSize_720)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "PayloadSizeNotSupported", audioWave.FilePath);
					authAppResult.Code = AuthAppResultCode.MUIFileContentsError;
				}
			}
			else if ((96000 == (int)audioWave.SamplingFrequency) && (16 == audioWave.BitsPerSample))
			{
				if(payloadSize != audioChannel * this.BaseSize_960)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "PayloadSizeNotSupported", audioWave.FilePath);
					authAppResult.Code = AuthAppResultCode.MUIFileContentsError;
				}
			}
			else if ((96000 == (int)audioWave.SamplingFrequency) && ((20 == audioWave.BitsPerSample) || (24 == audioWave.BitsPerSample)))
			{
				if (payloadSize != audioChannel * this.BaseSize_1440)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "PayloadSizeNotSupported", audioWave.FilePath);
					authAppResult.Code = AuthAppResultCode.MUIFileContentsError;
				}
			}
			else if ((192000 == (int)audioWave.SamplingFrequency) && (16 == audioWave.BitsPerSample))
			{
				if (payloadSize != audioChannel * this.BaseSize_1920)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "PayloadSizeNotSupported", audioWave.FilePath);
					authAppResult.Code = AuthAppResultCode.MUIFileContentsError;
				}
			}
			else if ((192000 == (int)audioWave.SamplingFrequency) && ((20 == audioWave.BitsPerSample) || (24 == audioWave.BitsPerSample)))
			{
				if (payloadSize != audioChannel * this.BaseSize_2880)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "PayloadSizeNotSupported", audioWave.FilePath);
					authAppResult.Code = AuthAppResultCode.MUIFileContentsError;
				}
			}
			else
			{
				// Any rate and bit depth pair outside the six listed ones fails without writing a
				// log entry.
				authAppResult.Code = AuthAppResultCode.MUIFileContentsError;
			}

			if(muiXuiVesInfoAudio != null)
			{
				muiXuiVesInfoAudio.Dispose();
			}

			return authAppResult;
		}

        /// <summary>
        /// Mpeg2コーデック情報解析用パラメータ設定処理メソッド
        /// </summary>
        /// <param name="tvSystem">tvSystem</param>
        /// <param name="mpeg2Asset">Mpeg2アセットオブジェクト</param>
        public void SetMpeg2Param(int tvSystem, object mpeg2Asset)
        {
            // Anything other than a VideoMPEG2 leaves both the TV system and the previous asset
            // unchanged, so the TV system is only stored together with a valid asset.
            if ((!(mpeg2Asset is VideoMPEG2)))
            {//Mpeg2アセット以外の場合
                return;
            }

            this.m_tvSystem = tvSystem;
            this.m_VideoMpeg2 = (VideoMPEG2)mpeg2Asset;
        }

        /// <summary>
        /// Mpeg2解析処理メソッド
        /// </summary>
        public void Mpeg2MuiAnalyze()
        {
            // Starting at -1 guarantees that the first computed percentage, even 0, differs and is
            // reported.
            int progressPercent  = -1;
            long count           = 0;
            int gopPitch         = 0;
            // Counts consecutive B frames. It is reset only by a non-B frame, not at the start of
            // each outer list, so a run of B frames can carry across from one GOP into the next.
            int gopNum           = 0;

			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Success);

			// The elementary stream file is expected beside the mui file, with the same base name
			// and a .ves extension. This path is also the label shown in progress updates.
			string debugFileName = Path.GetDirectoryName(this.m_muiFilePath) + @"\" + Path.GetFileNameWithoutExtension(this.m_muiFilePath) + ".ves";
            // The events are invoked without a null check, so UpdateProgressAndStatus,
            // InquireCancel and NoticeEnd all need handlers before this method runs.
            this.UpdateProgressAndStatus(debugFileName, 0);

            // ビデオ解析クラス初期化
			MuiXuiVesInfo muiXuiVesInfo = this.m_VideoMpeg2.GetMuiXuiVesInfo(debugFileName);

            try
            {
                // A false return and an exception from loading both end with a plain Error code
                // rather than a contents error, and no log entry is written.
                if (muiXuiVesInfo.LoadAllEsInfo() == false)
                {
                    ////インデックスエラー
				    authAppResult.Code = AuthAppResultCode.Error;
				    this.NoticeEnd(authAppResult);

				    if(muiXuiVesInfo != null)
					    muiXuiVesInfo.Dispose();

				    return;
                }
            }
            catch
            {
				authAppResult.Code = AuthAppResultCode.Error;
				this.NoticeEnd(authAppResult);

				if(muiXuiVesInfo != null)
					muiXuiVesInfo.Dispose();

				return;
            }

            // Each outer list holds the access units of one GOP, and gopPitch tracks which GOP
            // index the list corresponds to.
            foreach(ArrayList list in muiXuiVesInfo.EsInfoList)
            {
                foreach (UnitInfo unitInfo in list)
                {
                    // Cancellation is polled once per access unit, so a cancel takes effect before
                    // the next frame is examined and reports Error.
                    if (this.InquireCancel() == true)
                    {//中止画面の場合
				        authAppResult.Code = AuthAppResultCode.Error;
				        this.NoticeEnd(authAppResult);

				        if(muiXuiVesInfo != null)
					        muiXuiVesInfo.Dispose();

				        return;
                    }

                    // Progress is measured against the total access unit count across all GOPs,
                    // using the count of units already processed.
                    int percent = this.GetPercentage(muiXuiVesInfo.GetAccessUnitNum(), count);
                    if (progressPercent != percent)
                    {//前回の値と違う場合
                        progressPercent = percent;
                        this.UpdateProgressAndStatus(debugFileName, percent);
                    }

                    count++;

                    if (unitInfo.FrameType == MuiXuiVesInfo.Frametype.FR_B)
                    {//フレームタイプがBフレームの場合
                        gopNum++;
                        // With BFAME_MAX_NUM at 2, the sequence B B passes but a third consecutive
                        // B frame fails the whole file.
                        if (gopNum > this.BFAME_MAX_NUM)
                        {
                            LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "NumberOfBFrameNotSupported", this.m_muiFilePath);
				            authAppResult.Code = AuthAppResultCode.MUIFileContentsError;
				            this.NoticeEnd(authAppResult);

				            if(muiXuiVesInfo != null)
					            muiXuiVesInfo.Dispose();

				            return;
                        }
                    }
                    else
                    {
                        gopNum = 0;
                    }
                }

                // gopPitch is advanced at the end of each outer pass, so each pass checks the
                // frame count of the GOP just iterated.
                if (this.IsBdFieldNum(muiXuiVesInfo.GetFrameCountGOP(gopPitch)) == false)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "NumberOfFieldNotSupported", this.m_muiFilePath);
				    authAppResult.Code = AuthAppResultCode.MUIFileContentsError;
				    this.NoticeEnd(authAppResult);

				    if(muiXuiVesInfo != null)
					    muiXuiVesInfo.Dispose();

				    return;
	            }

                // Only the slideshow and movie video types get extra checks; any other type only
                // goes through the B-frame and field-count checks.
                if (this.m_VideoMpeg2.VideoType == VideoType.VideoType_TimebaseSlideShow)
                {//ビデオタイプがStill
                    // In a timebase slideshow, every GOP must consist of exactly one frame.
                    if (1 != muiXuiVesInfo.GetFrameCountGOP(gopPitch))
                    {
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidGOPStructure", this.m_muiFilePath);
				        authAppResult.Code = AuthAppResultCode.MUIFileContentsError;
				        this.NoticeEnd(authAppResult);

				        if(muiXuiVesInfo != null)
					        muiXuiVesInfo.Dispose();

				        return;
			        }

                    // The lookup uses frame index 1 as the only frame of the GOP. A null result
                    // fails without a log entry, and a missing sequence end code fails with one.
                    UnitInfo unitInfo = muiXuiVesInfo.GetMUIUnitInfo(gopPitch, 1);		// 対象GOP，対象フレーム
                    if(unitInfo == null)
                    {
				        authAppResult.Code = AuthAppResultCode.MUIFileContentsError;
				        this.NoticeEnd(authAppResult);

				        if(muiXuiVesInfo != null)
					        muiXuiVesInfo.Dispose();

				        return;
			        }
			        else if (unitInfo.SequenceEndCode != true)
			        {//シーケンス終了コードが無い場合
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SequencEndCodeNotFound", this.m_muiFilePath);
				        authAppResult.Code = AuthAppResultCode.MUIFileContentsError;
				        this.NoticeEnd(authAppResult);

				        if(muiXuiVesInfo != null)
					        muiXuiVesInfo.Dispose();

				        return;
			        }
                }
                else if (this.m_VideoMpeg2.VideoType == VideoType.VideoType_Movie)
                {//ビデオタイプがMain
                    // The sequence end code total covers the whole stream, yet it is rechecked
                    // after every GOP, so the first pass already fails when there is more than
                    // one.
                    if (muiXuiVesInfo.SequenceEndCodeNum > 1)
                    {//シーケンス終了コードが複数の場合
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "NumberOfSeqeuenceEndCodeNotSupported", this.m_muiFilePath);
				        authAppResult.Code = AuthAppResultCode.MUIFileContentsError;
				        this.NoticeEnd(authAppResult);

				        if(muiXuiVesInfo != null)
					        muiXuiVesInfo.Dispose();

				        return;
                    }
                }

                // The GOP index advances only after all per-GOP checks pass, keeping it aligned
                // with the list just iterated.
                gopPitch++;
            }

            if (muiXuiVesInfo != null)
            {
			    muiXuiVesInfo.Dispose();
            }

            // On success, NoticeEnd is the only completion signal; the caller gets no return value
            // on any path.
            this.NoticeEnd(authAppResult);
            return;
        }

        #region Private メソッド

        /// <summary>
        /// インターレス時の表示系フィールド数判定処理メソッド
        /// </summary>
        /// <param name="frameNum">フレーム数</param>
        /// <returns>true(BdMUIチェック可), false(BdMUIチェック不可)</returns>
		private bool IsBdFieldNum(long frameNum)
        {
            long fieldNum = 0;
            // Interlaced content shows two fields per frame, so 25 frames count as 50 fields.
            // Progressive content counts one field per frame.
            if(m_VideoMpeg2.ProgressiveSequence == false)
            {
                fieldNum = frameNum * 2;
            }
            else
            {
                fieldNum = frameNum;
            }

            // TV system values 1 to 4 select the limit. Any other value, including the initial -1,
            // skips every limit and returns true.
            if (1 == this.m_tvSystem)
            {
                if ((long)MaxfieldNum.fieldNum_60 < fieldNum)
                {
                    return false;
                }
            }
            else if (2 == this.m_tvSystem)
            {
                if ((long)MaxfieldNum.fieldNum_50 < fieldNum)
                {
                    return false;
                }
            }
            else if (3 == this.m_tvSystem)
            {
                // For system 3, progressive content is held to 24 fields per GOP and interlaced
                // content to 60. For example, 30 interlaced frames give 60 fields and pass, while
                // 31 give 62 and fail.
                if (this.m_VideoMpeg2.ProgressiveSequence == true)
                {
                    if ((long)MaxfieldNum.fieldNum_24 < fieldNum)
                    {
                        return false;
                    }
                }
                else
                {
                    if ((long)MaxfieldNum.fieldNum_60 < fieldNum)
                    {
                        return false;
                    }
                }
            }
            else if (4 == this.m_tvSystem)
            {
                // For system 4, the limit follows the progressive flag and frame rate code. Any
                // pairing not listed below returns false outright, whatever the frame count.
                if ((this.m_VideoMpeg2.ProgressiveSequence == true) &&
                    ((VideoFrameRate.Rate_23_97 == this.m_VideoMpeg2.FrameRateCode)
                  || (VideoFrameRate.Rate_24_00        == this.m_VideoMpeg2.FrameRateCode)) )
                {
                    if ((long)MaxfieldNum.fieldNum_24 < fieldNum)
                    {
                        return false;
                    }
                }
                else if ((this.m_VideoMpeg2.ProgressiveSequence == true) &&
                         (VideoFrameRate.Rate_50_00 == this.m_VideoMpeg2.FrameRateCode))
                {
                    if ((long)MaxfieldNum.fieldNum_50 < fieldNum)
                    {
                        return false;
                    }
                }
                else if ((this.m_VideoMpeg2.ProgressiveSequence == true) &&
                         (VideoFrameRate.Rate_59_94 == this.m_VideoMpeg2.FrameRateCode))
                {
                    if ((long)MaxfieldNum.fieldNum_60 < fieldNum)
                    {
                        return false;
                    }
                }
                else if ((this.m_VideoMpeg2.ProgressiveSequence == false) &&
                         (VideoFrameRate.Rate_25_00 == this.m_VideoMpeg2.FrameRateCode))
                {
                    if ((long)MaxfieldNum.fieldNum_50 < fieldNum)
                    {
                        return false;
                    }
                }
                else if ((this.m_VideoMpeg2.ProgressiveSequence == false) &&
                         (VideoFrameRate.Rate_29_97 == this.m_VideoMpeg2.FrameRateCode))
                {
                    if ((long)MaxfieldNum.fieldNum_60 < fieldNum)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// BD映像Bフレーム最大数判定処理メソッド
        /// </summary>
        /// <param name="gopNum">GOP数</param>
        /// <returns>true(BdMUIチェック可), false(BdMUIチェック不可)</returns>
		private bool IsBdBFrameNum(int gopNum)
		{
			// Counts consecutive B frames within one GOP using the same rule as the inline check
			// in Mpeg2MuiAnalyze, but reads the frame types from m_muiVideo instead of the stream
			// reader.
			ushort bFrameCnt = 0;

			ArrayList frameCollection = new ArrayList();
			frameCollection = this.m_muiVideo.GetFrameCollectionGOP(gopNum);

			// Each element is treated as a boxed byte frame type, so the collection must contain
			// bytes for the unboxing cast to succeed.
			foreach (byte val in frameCollection)
			{
				if ((byte)MuiXuiVesInfo.Frametype.FR_B == val)
				{
					bFrameCnt++;
				}
				else
				{
					bFrameCnt = 0;
				}

				if (bFrameCnt > this.BFAME_MAX_NUM)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// オーディオ情報のチャンネル数取得処理メソッド
		/// </summary>
		/// <param name="channelAssignment">オーディオ情報構造体</param>
		/// <returns>チャンネル数</returns>
		private ushort GetChannelNum(byte channelAssignment)
		{
			ushort channelNum = 0;

			// Assignments 1 and 3 map to 2 channels, 4 to 7 map to 4, 8 and 9 map to 6, and 10 and
			// 11 map to 8. Every other value, including 2 and 0, falls through to 0, which callers
			// treat as unsupported.
			switch (channelAssignment)
			{
				case 1:
				case 3:
					channelNum = 2;
					break;
				case 4:
				case 5:
				case 6:
				case 7:
					channelNum = 4;
					break;
				case 8:
				case 9:
					channelNum = 6;
					break;
				case 10:
				case 11:
					channelNum = 8;
					break;
			}
			return channelNum;
		}

		/// <summary>
		/// Progress計算処理メソッド
		/// </summary>
		/// <param name="itemNum">totalカウント数</param>
		/// <param name="count">カウント数</param>
		/// <returns>計算結果(Progressパセンテージ値</returns>
		private int GetPercentage(long itemNum, long count)
		{
			// The division happens in long integer arithmetic before the conversion to float, so
			// the result is truncated. For example, 150 of 300 gives 50, and 299 of 300 gives 99.
			float per = (count * 100) / itemNum;
			// The clamp keeps the reported value at 100 or below if count ever exceeds the total.
			if (100 < per)
			{
				per = 100;
			}
			return (int)per;
		}

        #endregion
	}
}
