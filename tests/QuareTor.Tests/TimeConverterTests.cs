/*
 * Checks TimeConverter's conversions between 90 kHz PTS ticks, frame counts and time codes, at
 * non-drop and drop-frame rates. It also covers clamping of out-of-range time codes and the
 * exceptions for a negative frame total or an unknown rate.
 */
using QuareTor.Library;
using Xunit;

namespace QuareTor.Tests
{
    public class TimeConverterTests
    {
        /// <summary>
        /// Builds a TimeCode from its four fields so expected and actual values can be compared
        /// with Assert.Equal.
        /// </summary>
        static TimeCode Tc(int h, int m, int s, int f)
        {
            return new TimeCode { Hours = h, Minutes = m, Seconds = s, Frames = f };
        }

        [Fact]
        public void PtsAndTimeCodeRoundTripAtThirtyNonDrop()
        {
            // 31 frames at 30 fps: 90000 + 3000 ticks.
            Assert.Equal(93000UL, TimeConverter.TimeCodeToPTS(Tc(0, 0, 1, 1), TCFrameMode.TC_Rate_29_97, false));
            // The inverse conversion. In the next check, 90001 ticks is 30 frames plus one tick,
            // and it is counted as frame 31, 0:00:01:01.
            TimeCode tc = TimeConverter.PTSToTimeCode(93000, TCFrameMode.TC_Rate_29_97, false);
            Assert.Equal(Tc(0, 0, 1, 1), tc);
            // A partial frame rounds up.
            Assert.Equal(Tc(0, 0, 1, 1), TimeConverter.PTSToTimeCode(90001, TCFrameMode.TC_Rate_29_97, false));
        }

        [Fact]
        public void DropFrameSkipsTheFirstTwoLabelsOfAMinute()
        {
            // In drop-frame mode minute 1 has no labels ;00 and ;01. Its first label ;02 therefore
            // follows the 1800 frames (60 × 30) of minute 0, which is frame index 1800.
            Assert.Equal(1800L, TimeConverter.TimeCodeToFrames(Tc(0, 1, 0, 2), TCFrameMode.TC_Rate_29_97, true));
            // 1800 frames × 3000 ticks map back to the same label. In the check below, 17982
            // frames is 18000 less nine skipped pairs, for minutes 1 to 9, and lands on
            // 0:10:00:00.
            Assert.Equal(Tc(0, 1, 0, 2), TimeConverter.PTSToTimeCode(1800UL * 3000, TCFrameMode.TC_Rate_29_97, true));
            // Each tenth minute keeps its labels.
            Assert.Equal(Tc(0, 10, 0, 0), TimeConverter.PTSToTimeCode(17982UL * 3000, TCFrameMode.TC_Rate_29_97, true));
        }

        [Fact]
        public void ValidTimeCodeClampsFieldsAndMovesDroppedLabels()
        {
            // Each field is pulled into its range: hours to 23, minutes to 59, seconds up to 0,
            // and frames to 29 at 30 fps.
            Assert.Equal(Tc(23, 59, 0, 29), TimeConverter.ConvertToValidTimeCode(Tc(30, 75, -1, 40), TCFrameMode.TC_Rate_29_97, false));
            // A drop-frame label that does not exist moves to the minute's first real label. At
            // 59.94 the test expects four labels skipped, so ;01 becomes ;04.
            Assert.Equal(Tc(0, 1, 0, 2), TimeConverter.ConvertToValidTimeCode(Tc(0, 1, 0, 0), TCFrameMode.TC_Rate_29_97, true));
            Assert.Equal(Tc(0, 1, 0, 4), TimeConverter.ConvertToValidTimeCode(Tc(0, 1, 0, 1), TCFrameMode.TC_Rate_59_94, true));
        }

        [Fact]
        public void SubtractingMoreFramesThanThereAreIsRejected()
        {
            // One second at 25 fps is 25 frames, so taking away 26 would go below zero.
            ConvertTime oneSecond = new ConvertTime(0, 0, 1, 0, TCFrameMode.TC_Rate_25);
            Assert.Throws<QuareTor.Common.Exceptions.OutOfRangeException>(() => ConvertTime.SubTotalFrame(oneSecond, 26));
        }

        [Fact]
        public void UnknownFrameRateIsRejected()
        {
            Assert.Throws<QuareTor.Common.Exceptions.InvalidDataException>(
                () => TimeConverter.TimeCodeToPTS(Tc(0, 0, 1, 0), TCFrameMode.TC_Rate_Unknown, false));
        }
    }
}
