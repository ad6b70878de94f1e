/*
 * Converts between 90 kHz PTS values, STC values at half that rate, frame counts, and
 * hour:minute:second:frame time codes for a set of frame modes. PTS to time code goes from PTS to
 * a frame count rounded up, then through FramesToTimeCode. Time code to PTS goes through
 * TimeCodeToFrames, then turns whole seconds and leftover frames back into ticks. Every rate is
 * counted at the nominal integer fps from GetFps, and drop-frame numbering applies only to the
 * 23.976, 29.97 and 59.94 modes. A mode for which GetFps gives 0 leads to InvalidDataException,
 * and the audio variants first pass the PTS through a ConvertTime built for the same mode.
 */
using System;

using QuareTor.Common.Exceptions;
using QuareTor.Resource;

namespace QuareTor.Library
{
    /// <summary>
    /// クロックとタイムコードの相互変換を行うクラス
    /// </summary>
    public class TimeConverter
    {
        // クロック
        private const ulong PTS_BASE_CLOCK = 90000;
        /// <summary>
        /// STC ticks are half of PTS ticks, which is why the STC methods double or halve the value.
        /// </summary>
        private const ulong STC_BASE_CLOCK = 45000;

        /// <summary>
        ///     コンストラクタ
        /// </summary>
        public TimeConverter()
        {
        }

        /// <summary>
        /// PTSからタイムコードに変換する
        /// </summary>
        /// <param name="pts">PTS</param>
        /// <param name="frameMode">TSのフレームレート</param>
        /// <param name="bDropFrame">ドロップフレームならtrue</param>
        /// <returns>タイムコード</returns>
        public static TimeCode PTSToTimeCode(ulong pts, TCFrameMode frameMode, bool bDropFrame)
        {
            int fps = GetFps(frameMode);
            string msg;
            if (fps == 0)
            {
                msg = String.Format(MessageResourceAccessor.GetMessage("InvalidFrameRate_FrameMode"), frameMode.ToString());
                throw new InvalidDataException(msg);
            }
            // Example at 30 fps: ptsPerFrame is 3000, and pts 93001 gives m 1 and n 3001, so
            // frames is 30 + 1 = 31, and the leftover tick rounds it up to 32. A PTS exactly on a
            // frame boundary is not rounded.
            ulong ptsPerFrame = (ulong)(PTS_BASE_CLOCK / (ulong)fps);
            ulong m = pts / PTS_BASE_CLOCK;
            ulong n = pts % PTS_BASE_CLOCK;

            long frames = (long)(m * (ulong)fps);
            frames += (long)(n / ptsPerFrame);
            if ((n % ptsPerFrame) != 0)
            {
                frames++; // 端数切り上げ
            }

            return FramesToTimeCode(frames, frameMode, bDropFrame);
        }

        /// <summary>
        /// PTSからタイムコードに変換する。
        /// その際オーディオのフレームタイミングに合わせ込みがおこなわれる。
        /// </summary>
        /// <param name="pts">PTS</param>
        /// <param name="frameMode">TSのフレームレート</param>
        /// <param name="bDropFrame">ドロップフレームならtrue</param>
        /// <returns>タイムコード</returns>
        public static TimeCode PTSToTimeCode_Audio(ulong pts, TCFrameMode frameMode, bool bDropFrame)
        {
            // The PTS is stored into ConvertTime and PTSClock is read back; TimeCodeToPTS_Audio
            // uses the same pair of properties the other way round.
            ConvertTime convTime = new ConvertTime(frameMode);
            convTime.PTS = pts;

            return PTSToTimeCode(convTime.PTSClock , frameMode, bDropFrame);
        }

        /// <summary>
        /// タイムコードからPTSに変換する。
        /// その際オーディオのフレームタイミングに合わせ込みがおこなわれる。
        /// </summary>
        /// <param name="timeCode">タイムコード</param>
        /// <param name="frameMode">TSのフレームレート</param>
        /// <param name="bDropFrame">ドロップフレームならtrue</param>
        /// <returns>PTS</returns>
        public static ulong TimeCodeToPTS_Audio(TimeCode timeCode, TCFrameMode frameMode, bool bDropFrame)
        {
            ulong pts = TimeConverter.TimeCodeToPTS(timeCode, frameMode, bDropFrame);

            ConvertTime convTime = new ConvertTime(frameMode);
            convTime.PTSClock = pts;

            return convTime.PTS;
        }


        /// <summary>
        /// STCからタイムコードに変換する。
        /// その際オーディオのフレームタイミングに合わせ込みがおこなわれる。
        /// </summary>
        /// <param name="stc">STC</param>
        /// <param name="frameMode">TSのフレームレート</param>
        /// <param name="bDropFrame">ドロップフレームならtrue</param>
        /// <returns>タイムコード</returns>
        public static TimeCode STCToTimeCode_Audio(uint stc, TCFrameMode frameMode, bool bDropFrame)
        {
            // The STC is doubled to reach the PTS scale; STC 45000 becomes PTS 90000, which is one
            // second.
            return TimeConverter.PTSToTimeCode_Audio((ulong)stc * 2, frameMode, bDropFrame);
        }

        /// <summary>
        /// Inverse of PTSToTimeCode for frame-aligned values: the frames are split into whole
        /// seconds at the nominal fps plus leftover frames. Example at 25 fps: 60 frames give 2 ×
        /// 90000 plus 10 × 3600, which is 216000.
        /// </summary>
        public static ulong TimeCodeToPTS(TimeCode timeCode, TCFrameMode frameMode, bool bDropFrame)
        {
            ulong pts = 0;

            int fps = GetFps(frameMode);
            string msg;
            if (fps == 0)
            {
                msg = String.Format(MessageResourceAccessor.GetMessage("InvalidFrameRate_FrameMode"), frameMode.ToString());
                throw new InvalidDataException(msg);
            }
            ulong ptsPerFrame = (ulong)(PTS_BASE_CLOCK / (ulong)fps);

            // In drop-frame modes this count already skips the dropped labels, so the PTS counts
            // frames at the nominal rate rather than time code labels.
            ulong frames = (ulong)TimeCodeToFrames(timeCode, frameMode, bDropFrame);
            pts = (frames/(ulong)fps)*PTS_BASE_CLOCK;
            ulong remain = frames % (ulong)fps;
            pts += remain * ptsPerFrame;

            return pts;
        }

        /// <summary>
        /// Clamps each field into 0–23 hours, 0–59 minutes, 0–59 seconds and 0 to fps−1 frames. In
        /// drop-frame modes it then moves a frame label that the numbering skips to the first label
        /// used in that second.
        /// </summary>
        public static TimeCode ConvertToValidTimeCode(TimeCode orgTimeCode, TCFrameMode frameMode, bool bDrop)
        {
            TimeCode tc = new TimeCode();
            tc = orgTimeCode;

            int maxFrame = GetFps(frameMode) - 1;
            // A negative value here means GetFps returned 0 for the mode.
            if (maxFrame < 0)
            {
                string msg = String.Format(MessageResourceAccessor.GetMessage("InvalidFrameRate_FrameMode"), frameMode.ToString());
                throw new InvalidDataException(msg);
            }

            if (tc.Hours < 0)
            {
                tc.Hours = 0;
            }
            if (tc.Minutes < 0)
            {
                tc.Minutes = 0;
            }
            if (tc.Seconds < 0)
            {
                tc.Seconds = 0;
            }
            if (tc.Frames < 0)
            {
                tc.Frames = 0;
            }

            if (tc.Hours > 23)
            {
                tc.Hours = 23;
            }
            if (tc.Minutes > 59)
            {
                tc.Minutes = 59;
            }
            if (tc.Seconds > 59)
            {
                tc.Seconds = 59;
            }
            if (tc.Frames > maxFrame)
            {
                tc.Frames = maxFrame;
            }


            if (bDrop)
            {
                if (frameMode == TCFrameMode.TC_Rate_29_97)
                {
                    // Example at 29.97 drop frame: 00:01:00;00 becomes 00:01:00;02, while
                    // 00:10:00;00 stays as it is because minutes divisible by ten are left alone.
                    if ((tc.Frames == 0 || tc.Frames == 1) && ((tc.Minutes % 10) != 0 && tc.Seconds == 0))
                    {
                        tc.Frames = 2;
                    }
                }
                else if (frameMode == TCFrameMode.TC_Rate_59_94)
                {
                    // At 59.94 the first four labels of such a minute are moved to 4.
                    if ((tc.Frames == 0 || tc.Frames == 1 || tc.Frames == 2 || tc.Frames == 3) && ((tc.Minutes % 10) != 0 && tc.Seconds == 0))
                    {
                        tc.Frames = 4;
                    }
                }
                else if (frameMode == TCFrameMode.TC_Rate_23_976)
                {
                    if (tc.Frames == 0 || tc.Frames == 1)
                    {
                        if ((tc.Minutes % 10) != 0 && tc.Seconds == 0)
                        {
                            tc.Frames = 2;
                        }
                    }
                }
            }

            return tc;
        }

        /// <summary>
        /// STCからタイムコードに変換する
        /// </summary>
        /// <param name="stc">STC</param>
        /// <param name="frameMode">TSのフレームレート</param>
        /// <param name="bDropFrame">ドロップフレームならtrue</param>
        /// <returns>タイムコード</returns>
        public static TimeCode STCToTimeCode(uint stc, TCFrameMode frameMode, bool bDropFrame)
        {
            // The same doubling as STCToTimeCode_Audio, but without the ConvertTime step.
            return TimeConverter.PTSToTimeCode((ulong)stc * 2, frameMode, bDropFrame);
        }

        public static uint TimeCodeToSTC(TimeCode timeCode, TCFrameMode frameMode, bool bDropFrame)
        {
            // Halves the PTS, the inverse of the doubling in STCToTimeCode.
            return (uint)(TimeCodeToPTS(timeCode, frameMode, bDropFrame) / 2);
        }

        /// <summary>
        /// フレーム数 から タイムコードへの変換
        /// </summary>
        /// <param name="frames">フレーム数</param>
        /// <param name="frameMode">TSのフレームレート</param>
        /// <param name="bDropFrame">ドロップフレームならtrue</param>
        /// <returns>タイムコード</returns>
        private static TimeCode FramesToTimeCode(long frames, TCFrameMode frameMode, bool bDropFrame)
        {
            TimeCode tc = new TimeCode();
            long f = frames;

            long fps = GetFps(frameMode);
            if (fps == 0)
            {
                string msg = String.Format(MessageResourceAccessor.GetMessage("InvalidFrameRate_FrameMode"), frameMode.ToString());
                throw new InvalidDataException(msg);
            }

            // Drop-frame numbering applies only to these three modes; for any other mode
            // bDropFrame is ignored and the plain division below is used.
            if (frameMode == TCFrameMode.TC_Rate_23_976 || frameMode == TCFrameMode.TC_Rate_29_97 || frameMode == TCFrameMode.TC_Rate_59_94)
            {
                // ドロップフレームの場合
                if (bDropFrame == true)
                {
                    if (frameMode == TCFrameMode.TC_Rate_23_976)
                    {
                        // The 23.976 branch uses the same scheme as the 29.97 one with 14382 and
                        // 1438, and the 59.94 branch uses 35964, 3596 and a shift of 4.
                        tc.Hours = (int)(f / 14382 / 6);
                        tc.Minutes = (int)(((f / 14382) % 6) * 10 + (((f % 14382) - 2) / 1438));
                        tc.Seconds = (int)((((f % 14382) - 2) % 1438 + 2) / fps);
                        tc.Frames = (int)((((f % 14382) - 2) % 1438 + 2) % fps);
                    }
                    else if (frameMode == TCFrameMode.TC_Rate_29_97)
                    {
                        // Each block of 17982 frames is ten minutes, and six blocks make an hour.
                        // Within a block the count is shifted by 2 and split into minutes of 1798
                        // frames, then the 2 is added back for seconds and frames. Example: frame
                        // 1799 gives 00:00:59;29, and frame 1800 gives 00:01:00;02.
                        tc.Hours = (int)(f / 17982 / 6);
                        tc.Minutes = (int)(((f / 17982) % 6) * 10 + (((f % 17982) - 2) / 1798));
                        // C# division truncates toward zero, so for frames 0 and 1 the shifted
                        // value is negative, yet minutes stay 0 and the added 2 restores the
                        // frame: frame 1 gives 00:00:00;01.
                        tc.Seconds = (int)((((f % 17982) - 2) % 1798 + 2) / fps);
                        tc.Frames = (int)((((f % 17982) - 2) % 1798 + 2) % fps);
                    }
                    else
                    {
                        tc.Hours = (int)(f / 35964/ 6);
                        tc.Minutes = (int)(((f / 35964) % 6) * 10 + (((f % 35964) - 4) / 3596));
                        tc.Seconds = (int)((((f % 35964) - 4) % 3596 + 4) / fps);
                        tc.Frames = (int)((((f % 35964) - 4) % 3596 + 4) % fps);
                    }
                    return tc;
                }
            }

            // ノンドロップフレームの場合

            tc.Frames = (int)(f % fps);
            // Plain counting at the nominal fps; at 25 fps, 90000 frames give 01:00:00:00. Hours
            // are not wrapped at 24.
            f /= fps;
            
            tc.Seconds = (int)(f % 60 );
            f /= 60;
            tc.Minutes = (int)(f % 60 );
            f /= 60;
            tc.Hours = (int)f;

            return tc;
        }


        /// <exception cref="QuareTor.Common.Exceptions.InvalidDataException"> frameModeが不明な場合</exception>
        public static long TimeCodeToFrames(TimeCode time, TCFrameMode frameMode, bool bDropFrame)
        {
            long frames;

            int fps = GetFps(frameMode);
            if (fps == 0)
            {
                string msg = String.Format(MessageResourceAccessor.GetMessage("InvalidFrameRate_FrameMode"), frameMode.ToString());
                throw new InvalidDataException(msg);
            }


            if (frameMode == TCFrameMode.TC_Rate_23_976 && bDropFrame == true)
            {
                long tempMinutes = time.Hours * 60 + time.Minutes;
                // Inverse of the drop-frame branch in FramesToTimeCode: full ten-minute blocks,
                // plus 1438 frames for each further minute, then seconds and frames at 24 fps. The
                // 29.97 and 59.94 branches follow the same pattern.
                frames = 14382 * (tempMinutes / 10) + 1438 * (tempMinutes % 10);
                frames += time.Seconds * 24 + time.Frames;
            }
            else if (frameMode == TCFrameMode.TC_Rate_29_97 && bDropFrame == true)
            {
                long tempMinutes = time.Hours * 60 + time.Minutes;
                // Example: 00:01:00;02 gives 1798 + 2 = 1800 frames, matching FramesToTimeCode.
                frames = 17982 * (tempMinutes / 10) + 1798 * (tempMinutes % 10);
                frames += time.Seconds * 30 + time.Frames;
            }
            else if (frameMode == TCFrameMode.TC_Rate_59_94 && bDropFrame == true)
            {
                long tempMinutes = time.Hours * 60 + time.Minutes;
                frames = 35964 * (tempMinutes / 10) + 3596 * (tempMinutes % 10);
                frames += time.Seconds * 60 + time.Frames;
            }
            else
            {
                // Used for 24, 25 and 50 fps, and for the other modes when bDropFrame is false.
                frames = time.Hours * 60 * 60 * fps;
                frames += time.Minutes * 60 * fps;
                frames += time.Seconds * fps;
                frames += time.Frames;
            }

            return frames;
        }


        /// <summary>
        /// Maps each mode to its nominal integer rate, so 29.97, 59.94 and 23.976 count as 30, 60
        /// and 24. An unknown or unlisted mode gives 0, which callers turn into
        /// InvalidDataException.
        /// </summary>
        private static int GetFps(TCFrameMode frameMode)
        {
            int fps = 0;

            switch (frameMode)
            {
                case TCFrameMode.TC_Rate_24:
                    {
                        fps = 24;
                        break;
                    }
                case TCFrameMode.TC_Rate_25:
                    {
                        fps = 25;
                        break;
                    }
                case TCFrameMode.TC_Rate_29_97:
                    {
                        fps = 30;
                        break;
                    }
                case TCFrameMode.TC_Rate_50:
                    {
                        fps = 50;
                        break;
                    }
                case TCFrameMode.TC_Rate_59_94:
                    {
                        fps = 60;
                        break;
                    }
                case TCFrameMode.TC_Rate_23_976:
                    {
                        fps = 24;
                        break;
                    }

                default:
                case TCFrameMode.TC_Rate_Unknown:
                    break;
            }
            return fps;
        }

        /// <summary>
        /// Returns a fixed PTS tick count per frame for each mode: 90000 divided by the rate for
        /// 24, 25 and 50 fps, and 3003 for an unlisted or unknown mode.
        /// </summary>
        private static ulong GetPTSPerFrame(TCFrameMode frameMode)
        {
            ulong fps = 3003;

            switch (frameMode)
            {
                case TCFrameMode.TC_Rate_24:
                    {
                        fps = 90000/24;
                        break;
                    }
                case TCFrameMode.TC_Rate_25:
                    {
                        fps = 90000/25;
                        break;
                    }
                case TCFrameMode.TC_Rate_29_97:
                    {
                        fps = 3003;
                        break;
                    }
                case TCFrameMode.TC_Rate_50:
                    {
                        fps = 90000/50;
                        break;
                    }
                case TCFrameMode.TC_Rate_59_94:
                    {
                        fps = 1501; ;
                        break;
                    }
                case TCFrameMode.TC_Rate_23_976:
                    {
                        fps = 3753;
                        break;
                    }

                default:
                case TCFrameMode.TC_Rate_Unknown:
                    break;
            }
            return fps;
        }
    }
}
