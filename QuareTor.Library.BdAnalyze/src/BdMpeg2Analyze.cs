/*
 * Checks the MPEG-2 video parameters of an asset against fixed limits for one of four picture
 * formats, chosen by vertical size, and runs a MUI file analysis on a worker thread behind a modal
 * progress dialog when the checks pass. BdAnalyze is the entry point. It stores the asset, maps
 * VerticalSize to a format code and calls the matching ParamCheck method, and only on success does
 * it build the BdMUIFileAnalyze, wire its events and show the dialog. The worker thread is started
 * from the dialog's Shown handler. Its end notice goes to NoticeResult, which stores the result in
 * m_result and closes the dialog so that ShowDialog returns. Every check failure goes through
 * OutPutErrorLog, which fills the message and error code of the result it is given.
 */
using System;
using QuareTor.Common.Error;
using QuareTor.Objects.Asset;
using QuareTor.UI.Common;
using QuareTor.Resource;
using QuareTor.UI.ProgressBar;
using QuareTor.UI.Log;

namespace QuareTor.Library.BdAnalyze
{
    /**
      * <summary>
      * MPEG2ビデオ MUIファイルを解析する為のクラスです。
      * </summary>
      * 
      * <remarks>
      * <list type="revision_history">
      * <listHeader>変更履歴・補足情報</listHeader>
      * <item><term>新規作成日</term><description>2007.05.15</description></item>
      * <item><term>改訂日</term><description></description></item>
      * <item><term>バージョン</term><description>1.0.0</description></item>
      * <item><term>備考</term><description></description></item>
      * </list>
      * </remarks>
      */
    public class BdMpeg2Analyze : IBdAnalyze
    {
        /// <summary>
        /// Format code derived from VerticalSize in BdAnalyze: 1 for 480, 2 for 576, 3 for 1080 and
        /// 4 for 720. It selects the ParamCheck method and is passed on to SetMpeg2Param.
        /// </summary>
        int m_tvsystems = 0;
        /// <summary>
        /// Profile and level constants, used two ways: as bit masks in the ProfileAndLevel tests,
        /// where a value passes if it holds every bit of the constant, and as exact values when
        /// picking the bit-rate and buffer limits.
        /// </summary>
        int Main_Main = 72;
        int Main_High = 68;
        int Main_H_14 = 70;
        /// <summary>
        /// Path given to the constructor and handed unchanged to BdMUIFileAnalyze.
        /// </summary>
        string m_MuiFilePath = null;
        /// <summary>
        /// Value returned by BdAnalyze once a dialog has run. NoticeResult replaces it with the
        /// worker's result, and a cancel on the dialog changes its Code.
        /// </summary>
        AuthAppResult m_result = new AuthAppResult(AuthAppResultCode.Success);
        /// <summary>
        /// Modal progress dialog; it stays null until the checks pass, and BdAnalyze uses that null
        /// to tell whether the analysis ran.
        /// </summary>
        ProgressBar m_prgBar = null;
        /// <summary>
        /// Worker running Mpeg2MuiAnalyze; it is created in BdAnalyze but started only by
        /// m_prgBar_Shown.
        /// </summary>
        System.Threading.Thread m_thread = null;
        /// <summary>
        /// Asset being checked; it is set at the start of BdAnalyze and read by every check and by
        /// OutPutErrorLog for the file path, so none of those may run before it is set.
        /// </summary>
        VideoMPEG2 m_VideoMpeg2Class = null;

        /**
         * <summary>
         * コンストラクタです。
         * </summary>
         */
        public BdMpeg2Analyze(string muiPath)
        {
            // Only the path is stored; the MUI file is not used until BdAnalyze passes the checks.
            this.m_MuiFilePath = muiPath;
        }

        /**
         * <summary>
         * ビデオMPEG2解析を行う。
         * </summary>
         * <param name="assetClass">アセットクラス</param>
         * <returns>解析結果クラス</returns>
         * <remarks>
         * エラー発生の場合、
         * <list>
         * <item>結果クラスのFatalResultとメッセージにfalseとメッセージを設定する。</item>
         * <item>エラー状況のログをログファイルに出力する。</item>
         * </list>
         * </remarks>
         */
        public AuthAppResult BdAnalyze(Object assetClass)
        {
            // Starts as Success; each later step either replaces it with a check result or leaves
            // an error code in it.
            AuthAppResult oResultClass = new AuthAppResult(AuthAppResultCode.Success);

            // パラメータチェック
            if (!(assetClass is VideoMPEG2))
            {
                // Any other asset type, including null, is rejected with a plain Error code and no
                // message, as OutPutErrorLog would need the asset's file path.
                oResultClass.Code = AuthAppResultCode.Error;
                return oResultClass;
            }
            m_VideoMpeg2Class = (VideoMPEG2)assetClass;

            // tv_systems：
            // NTSCの場合：1
            // PALの場合：　2
            // 1920_1080i：３
            // 1280×720p：４
            switch (m_VideoMpeg2Class.VerticalSize)
            {
                // 480 i
                case 480: m_tvsystems = 1; break;
                // 576 i
                case 576: m_tvsystems = 2; break;
                // 720 p
                case 720: m_tvsystems = 4; break;
                // 1080 i
                case 1080: m_tvsystems = 3; break;

                // Any other height, for example 1088, stops here with a message naming
                // VerticalSize and the asset-value error code.
                default:
                    this.OutPutErrorLog(oResultClass, "VerticalSize");
                    return oResultClass;
            }

            // Each ParamCheck method returns a new result object, so the Success object made above
            // is replaced.
            switch (this.m_tvsystems)
            {
                //NTSC
                case 1:
                    oResultClass = ParamCheckNtsc();
                    break;
                //PAL
                case 2:
                    oResultClass = ParamCheckPal();
                    break;
                //1920_1080
                case 3:
                    oResultClass = ParamCheck1920_1080();
                    break;
                //1280_720
                case 4:
                    oResultClass = ParamCheck1280_720();
                    break;
                default:
                    oResultClass.Code = AuthAppResultCode.Error;
                    break;
            }
            // Only a fully passing check leads to the MUI analysis; a failing result skips the
            // dialog and is returned below.
            if (oResultClass.IsResultSuccess)
            {
                // SetMpeg2Param is called before the worker thread exists, so the format code and
                // asset are in place before Mpeg2MuiAnalyze can start.
                BdMUIFileAnalyze muiAnalyze = new BdMUIFileAnalyze(this.m_MuiFilePath);
                muiAnalyze.SetMpeg2Param(this.m_tvsystems, this.m_VideoMpeg2Class);
                m_prgBar = new ProgressBar();
                // Progress reports and cancel queries from the analyzer go to the dialog, and its
                // end notice goes to NoticeResult, which is what closes the dialog.
                muiAnalyze.UpdateProgressAndStatus += new NoticeProgressAndStatusHandler(m_prgBar.UpdateProgressAndStatus);
                muiAnalyze.InquireCancel += new InquireCancelHandler(m_prgBar.IsCancel);
                muiAnalyze.NoticeEnd += new NoticeResultHandler(NoticeResult);
                // Constructed here but not started; the Shown handler starts it.
                m_thread = new System.Threading.Thread(new System.Threading.ThreadStart(muiAnalyze.Mpeg2MuiAnalyze));
                // starts once the dialog is shown, so no progress report reaches a dialog still being built
                m_prgBar.Shown += new EventHandler(m_prgBar_Shown);

                // Blocks until the dialog closes, normally when NoticeResult calls Close after the
                // worker reports its end.
                m_prgBar.ShowDialog(ACU.MainForm);
                // A cancel on the dialog overrides whatever result NoticeResult stored by setting
                // its Code to Cancel.
                if (m_prgBar.IsCancel())
                    this.m_result.Code = AuthAppResultCode.Cancel;
            }
            // When the dialog path ran, m_result already holds the worker's result. When m_prgBar
            // is null, no analysis ran, and the check result becomes the return value.
            if (m_prgBar != null)
            {
                m_prgBar.Dispose();
            }
            else
            {
                m_result = oResultClass;
            }
            if (m_result.IsResultSuccess)
            {
                // The time-stamp warning is logged only for a successful result and does not
                // change that result.
                if (m_VideoMpeg2Class.IsStartTimeReseted)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "TimeStampIsInvalid",
                                        new object[] { m_VideoMpeg2Class.FilePath });
                }
            }
            return m_result;
        }

        /**
         * <summary>
         * パラメータチェック
         * </summary>
         * <returns>
         * エラーの場合：
         * <list>
         * <item>falseと、ファイルパスとパラメータ名のメッセージ：PG0021="[{0}]で[{1}]のパラメータが標準規格以外の為、取込出来ません。"</item>
         * <item>エラー発生の場合、エラー状況のログをログファイルに出力する。</item>
         * <item>trueと空のメッセージ</item>
         * </list>
         * </returns>
         */
        AuthAppResult ParamCheckNtsc()
        {
            // Checks run in a fixed order, and the first failure returns at once, so the message
            // names only the first rejected parameter. For example, a 704-wide stream with a valid
            // aspect and profile fails on HorizontalSize even if its frame rate is also wrong.
            AuthAppResult oResultClass = new AuthAppResult(AuthAppResultCode.Success);
            // Only the 4:3 and 16:9 aspect codes are accepted for 480-line video.
            if (AspectRatio.AspectRatio_4_3 != this.m_VideoMpeg2Class.AspectRatioCode
                && AspectRatio.AspectRatio_16_9 != this.m_VideoMpeg2Class.AspectRatioCode)
            {
                this.OutPutErrorLog(oResultClass, "AspectRatio");
                return oResultClass;
            }
            // With 72 = binary 1001000 and 68 = binary 1000100, a value passes if it contains all
            // bits of either constant. 72 passes the first mask. 70 (binary 1000110) fails the
            // first (70 & 72 = 64) but passes the second (70 & 68 = 68).
            if (Main_Main != (m_VideoMpeg2Class.ProfileAndLevel & Main_Main)
                && Main_High != (m_VideoMpeg2Class.ProfileAndLevel & Main_High))
            {
                this.OutPutErrorLog(oResultClass, "ProfileAndLevel");
                return oResultClass;
            }
            // Any nonzero LowDelay flag is rejected.
            if (0 != m_VideoMpeg2Class.LowDelay)
            {
                this.OutPutErrorLog(oResultClass, "LowDelay");
                return oResultClass;
            }
            if (720 != this.m_VideoMpeg2Class.HorizontalSize)
            {
                this.OutPutErrorLog(oResultClass, "HorizontalSize");
                return oResultClass;
            }
            // The display-extension fields are compared only when the stream carries that
            // extension.
            if (this.m_VideoMpeg2Class.ExistDisplayExtension)
            {
                // The three colour fields are compared only when a colour description is present,
                // and all three must equal 6.
                if (this.m_VideoMpeg2Class.ColourDescription)
                {
                    if (6 != this.m_VideoMpeg2Class.ColorPrimaries
                        || 6 != this.m_VideoMpeg2Class.TransferCharacteristics
                        || 6 != this.m_VideoMpeg2Class.MatrixCofficients)
                    {
                        this.OutPutErrorLog(oResultClass, "DisplayExtension");
                        return oResultClass;
                    }
                }
                // The display width must match the coded width, which is 720 by the check above.
                if (this.m_VideoMpeg2Class.HorizontalSize != this.m_VideoMpeg2Class.DisplayHorizontalSize)
                {
                    this.OutPutErrorLog(oResultClass, "DisplayExtension");
                    return oResultClass;
                }
                // VerticalSize is always 480 here because BdAnalyze dispatches on it, so in
                // practice this tests the display height.
                if (480 != this.m_VideoMpeg2Class.VerticalSize
                    || 480 != this.m_VideoMpeg2Class.DisplayVerticalSize)
                {
                    this.OutPutErrorLog(oResultClass, "DisplayExtension");
                    return oResultClass;
                }
            }
            // Only 29.97 interlaced passes; a progressive sequence fails even at 29.97.
            if (VideoFrameRate.Rate_29_97 != this.m_VideoMpeg2Class.FrameRateCode
                || this.m_VideoMpeg2Class.ProgressiveSequence)
            {
                this.OutPutErrorLog(oResultClass, "FrameRateCode and ProgressiveSequence");
                return oResultClass;
            }
            // The limit is chosen by exact equality with a profile constant. The comparison is
            // strict, so 15000000 passes for 72 and 15000001 fails.
            if (m_VideoMpeg2Class.ProfileAndLevel == Main_Main)
            {
                if (this.m_VideoMpeg2Class.BitRate > 15000000)
                {
                    this.OutPutErrorLog(oResultClass, "BitRate");
                    return oResultClass;
                }
            }
            else if (m_VideoMpeg2Class.ProfileAndLevel == Main_High)
            {
                if (this.m_VideoMpeg2Class.BitRate > 40000000)
                {
                    this.OutPutErrorLog(oResultClass, "BitRate");
                    return oResultClass;
                }
            }
            // Buffer limits follow the same exact-value choice: at most 1835008 for 72 and at most
            // 9781248 for 68.
            if (m_VideoMpeg2Class.ProfileAndLevel == Main_Main)
            {
                if (this.m_VideoMpeg2Class.VBVBufferSize > 1835008)
                {
                    this.OutPutErrorLog(oResultClass, "VBVBufferSize");
                    return oResultClass;
                }
            }
            else if (m_VideoMpeg2Class.ProfileAndLevel == Main_High)
            {
                if (this.m_VideoMpeg2Class.VBVBufferSize > 9781248)
                {
                    this.OutPutErrorLog(oResultClass, "VBVBufferSize");
                    return oResultClass;
                }
            }
            // Reaching here means every check passed, and the result still holds Success with no
            // message.
            return oResultClass;
        }

        /**
         * <summary>
         * パラメータチェック
         * </summary>
         * <returns>
         * エラーの場合：
         * <list>
         * <item>falseと、ファイルパスとパラメータ名のメッセージ：PG0021="[{0}]で[{1}]のパラメータが標準規格以外の為、取込出来ません。"</item>
         * <item>エラー発生の場合、エラー状況のログをログファイルに出力する。</item>
         * <item>trueと空のメッセージ</item>
         * </list>
         * </returns>
         */
        AuthAppResult ParamCheckPal()
        {
            // Same order of checks as the NTSC method, but with 576 lines, 25 frames per second
            // interlaced, colour fields equal to 5, and one bit-rate limit and one buffer limit
            // for both profiles.
            AuthAppResult oResultClass = new AuthAppResult(AuthAppResultCode.Success);
            if (AspectRatio.AspectRatio_4_3 != this.m_VideoMpeg2Class.AspectRatioCode
                && AspectRatio.AspectRatio_16_9 != this.m_VideoMpeg2Class.AspectRatioCode)
            {
                this.OutPutErrorLog(oResultClass, "AspectRatio");
                return oResultClass;
            }
            if (Main_Main != (m_VideoMpeg2Class.ProfileAndLevel & Main_Main)
                && Main_High != (m_VideoMpeg2Class.ProfileAndLevel & Main_High))
            {
                this.OutPutErrorLog(oResultClass, "ProfileAndLevel");
                return oResultClass;
            }
            if (0 != m_VideoMpeg2Class.LowDelay)
            {
                this.OutPutErrorLog(oResultClass, "LowDelay");
                return oResultClass;
            }
            if (720 != this.m_VideoMpeg2Class.HorizontalSize)
            {
                this.OutPutErrorLog(oResultClass, "HorizontalSize");
                return oResultClass;
            }
            if (this.m_VideoMpeg2Class.ExistDisplayExtension)
            {
                if (this.m_VideoMpeg2Class.ColourDescription)
                {
                    // All three colour fields must equal 5 when a colour description is present.
                    if (5 != this.m_VideoMpeg2Class.ColorPrimaries
                        || 5 != this.m_VideoMpeg2Class.TransferCharacteristics
                        || 5 != this.m_VideoMpeg2Class.MatrixCofficients)
                    {
                        this.OutPutErrorLog(oResultClass, "DisplayExtension");
                        return oResultClass;
                    }
                }
                if (this.m_VideoMpeg2Class.HorizontalSize != this.m_VideoMpeg2Class.DisplayHorizontalSize)
                {
                    this.OutPutErrorLog(oResultClass, "DisplayExtension");
                    return oResultClass;
                }
                if (576 != this.m_VideoMpeg2Class.VerticalSize
                    || 576 != this.m_VideoMpeg2Class.DisplayVerticalSize)
                {
                    this.OutPutErrorLog(oResultClass, "DisplayExtension");
                    return oResultClass;
                }
            }
            // Only 25 interlaced passes; unlike the NTSC method, the message names only
            // FrameRateCode, even when the sequence is progressive.
            if (VideoFrameRate.Rate_25_00 != this.m_VideoMpeg2Class.FrameRateCode
                || this.m_VideoMpeg2Class.ProgressiveSequence)
            {
                this.OutPutErrorLog(oResultClass, "FrameRateCode");
                return oResultClass;
            }
            // Applied whatever the profile: 40000000 passes, and 40000001 fails with BitRate.
            if (this.m_VideoMpeg2Class.BitRate > 40000000)
            {
                this.OutPutErrorLog(oResultClass, "BitRate");
                return oResultClass;
            }
            // One buffer limit, 9781248, for both accepted profiles.
            if (this.m_VideoMpeg2Class.VBVBufferSize > 9781248)
            {
                this.OutPutErrorLog(oResultClass, "VBVBufferSize");
                return oResultClass;
            }
            return oResultClass;
        }

        /**
         * <summary>
         * パラメータチェック
         * </summary>
         * <returns>
         * エラーの場合：
         * <list>
         * <item>falseと、ファイルパスとパラメータ名のメッセージ：PG0021="[{0}]で[{1}]のパラメータが標準規格以外の為、取込出来ません。"</item>
         * <item>エラー発生の場合、エラー状況のログをログファイルに出力する。</item>
         * <item>trueと空のメッセージ</item>
         * </list>
         * </returns>
         */
        private AuthAppResult ParamCheck1920_1080()
        {
            // Accepts 1080-line video in two widths and both scan types, with the allowed frame
            // rates chosen by ProgressiveSequence.
            AuthAppResult oResultClass = new AuthAppResult(AuthAppResultCode.Success);
            // The accepted aspect codes are 16:9 and the code named AspectRatio_Reserved_1; 4:3 is
            // rejected here, unlike in the 480 and 576 methods.
            if (AspectRatio.AspectRatio_Reserved_1 != this.m_VideoMpeg2Class.AspectRatioCode
                && AspectRatio.AspectRatio_16_9 != this.m_VideoMpeg2Class.AspectRatioCode)
            {
                this.OutPutErrorLog(oResultClass, "AspectRatio");
                return oResultClass;
            }
            // Mask test against 68 and 70. Both 68 and 70 pass, while 72 fails because 72 & 68 =
            // 64 and 72 & 70 = 64.
            if (Main_High != (m_VideoMpeg2Class.ProfileAndLevel & Main_High)
                && Main_H_14 != (m_VideoMpeg2Class.ProfileAndLevel & Main_H_14))
            {
                this.OutPutErrorLog(oResultClass, "ProfileAndLevel");
                return oResultClass;
            }
            if (0 != m_VideoMpeg2Class.LowDelay)
            {
                this.OutPutErrorLog(oResultClass, "LowDelay");
                return oResultClass;
            }
            // Both 1920 and 1440 coded widths are allowed.
            if (1920 != this.m_VideoMpeg2Class.HorizontalSize
                && 1440 != this.m_VideoMpeg2Class.HorizontalSize)
            {
                this.OutPutErrorLog(oResultClass, "HorizontalSize");
                return oResultClass;
            }
            if (this.m_VideoMpeg2Class.ExistDisplayExtension)
            {
                if (this.m_VideoMpeg2Class.ColourDescription)
                {
                    // All three colour fields must equal 1 when a colour description is present.
                    if (1 != this.m_VideoMpeg2Class.ColorPrimaries
                        || 1 != this.m_VideoMpeg2Class.TransferCharacteristics
                        || 1 != this.m_VideoMpeg2Class.MatrixCofficients)
                    {
                        this.OutPutErrorLog(oResultClass, "DisplayExtension");
                        return oResultClass;
                    }
                }
                // A 1440-wide stream must also declare a 1440 display width, so a 1920 display
                // width fails.
                if (this.m_VideoMpeg2Class.HorizontalSize != this.m_VideoMpeg2Class.DisplayHorizontalSize)
                {
                    this.OutPutErrorLog(oResultClass, "DisplayExtension");
                    return oResultClass;
                }
                if (1080 != this.m_VideoMpeg2Class.VerticalSize
                    || 1080 != this.m_VideoMpeg2Class.DisplayVerticalSize)
                {
                    this.OutPutErrorLog(oResultClass, "DisplayExtension");
                    return oResultClass;
                }
            }
            // Progressive streams must be 23.97 or 24 frames per second, and interlaced ones 25 or
            // 29.97; for example, progressive at 29.97 fails.
            if (this.m_VideoMpeg2Class.ProgressiveSequence)
            {
                if (VideoFrameRate.Rate_23_97 != this.m_VideoMpeg2Class.FrameRateCode
                    && VideoFrameRate.Rate_24_00 != this.m_VideoMpeg2Class.FrameRateCode)
                {
                    this.OutPutErrorLog(oResultClass, "FrameRateCode and ProgressiveSequence");
                    return oResultClass;
                }
            }
            else
            {
                if (VideoFrameRate.Rate_25_00 != this.m_VideoMpeg2Class.FrameRateCode
                    && VideoFrameRate.Rate_29_97 != this.m_VideoMpeg2Class.FrameRateCode)
                {
                    this.OutPutErrorLog(oResultClass, "FrameRateCode and ProgressiveSequence");
                    return oResultClass;
                }
            }
            // One bit-rate limit, 40000000 inclusive, for both profiles.
            if (this.m_VideoMpeg2Class.BitRate > 40000000)
            {
                this.OutPutErrorLog(oResultClass, "BitRate");
                return oResultClass;
            }
            // The buffer limit is chosen by exact profile value: 9781248 for 68 and 7340032 for
            // 70.
            if (Main_High == m_VideoMpeg2Class.ProfileAndLevel)
            {
                if (this.m_VideoMpeg2Class.VBVBufferSize > 9781248)
                {
                    this.OutPutErrorLog(oResultClass, "VBVBufferSize");
                    return oResultClass;
                }
            }
            else if (Main_H_14 == m_VideoMpeg2Class.ProfileAndLevel)
            {
                if (this.m_VideoMpeg2Class.VBVBufferSize > 7340032)
                {
                    this.OutPutErrorLog(oResultClass, "VBVBufferSize");
                    return oResultClass;
                }
            }
            return oResultClass;
        }

        /**
         * <summary>
         * パラメータチェック
         * </summary>
         * <returns>
         * エラーの場合：
         * <list>
         * <item>falseと、ファイルパスとパラメータ名のメッセージ：PG0021="[{0}]で[{1}]のパラメータが標準規格以外の為、取込出来ません。"</item>
         * <item>エラー発生の場合、エラー状況のログをログファイルに出力する。</item>
         * <item>trueと空のメッセージ</item>
         * </list>
         * </returns>
         */
        private AuthAppResult ParamCheck1280_720()
        {

            // Same structure as the 1080 method, but only a 1280 width is accepted and the stream
            // must be progressive.
            AuthAppResult oResultClass = new AuthAppResult(AuthAppResultCode.Success);
            if (AspectRatio.AspectRatio_Reserved_1 != this.m_VideoMpeg2Class.AspectRatioCode
                && AspectRatio.AspectRatio_16_9 != this.m_VideoMpeg2Class.AspectRatioCode)
            {
                this.OutPutErrorLog(oResultClass, "AspectRatio");
                return oResultClass;
            }
            if (Main_High != (m_VideoMpeg2Class.ProfileAndLevel & Main_High)
                && Main_H_14 != (m_VideoMpeg2Class.ProfileAndLevel & Main_H_14))
            {
                this.OutPutErrorLog(oResultClass, "ProfileAndLevel");
                return oResultClass;
            }
            if (0 != m_VideoMpeg2Class.LowDelay)
            {
                this.OutPutErrorLog(oResultClass, "LowDelay");
                return oResultClass;
            }
            // Only 1280 wide; there is no alternative width, unlike the 1080 method.
            if (1280 != this.m_VideoMpeg2Class.HorizontalSize)
            {
                this.OutPutErrorLog(oResultClass, "HorizontalSize");
                return oResultClass;
            }
            if (this.m_VideoMpeg2Class.ExistDisplayExtension)
            {
                if (this.m_VideoMpeg2Class.ColourDescription)
                {
                    if (1 != this.m_VideoMpeg2Class.ColorPrimaries
                        || 1 != this.m_VideoMpeg2Class.TransferCharacteristics
                        || 1 != this.m_VideoMpeg2Class.MatrixCofficients)
                    {
                        this.OutPutErrorLog(oResultClass, "DisplayExtension");
                        return oResultClass;
                    }
                }
                if (this.m_VideoMpeg2Class.HorizontalSize != this.m_VideoMpeg2Class.DisplayHorizontalSize)
                {
                    this.OutPutErrorLog(oResultClass, "DisplayExtension");
                    return oResultClass;
                }
                if (720 != this.m_VideoMpeg2Class.VerticalSize
                    || 720 != this.m_VideoMpeg2Class.DisplayVerticalSize)
                {
                    this.OutPutErrorLog(oResultClass, "DisplayExtension");
                    return oResultClass;
                }
            }
            // Progressive streams may use 23.97, 24, 50 or 59.94 frames per second. Any interlaced
            // stream fails with ProgressiveSequence before the frame rate is looked at.
            if (m_VideoMpeg2Class.ProgressiveSequence)
            {
                if (VideoFrameRate.Rate_23_97 != this.m_VideoMpeg2Class.FrameRateCode
                    && VideoFrameRate.Rate_24_00 != this.m_VideoMpeg2Class.FrameRateCode
                    && VideoFrameRate.Rate_50_00 != this.m_VideoMpeg2Class.FrameRateCode
                    && VideoFrameRate.Rate_59_94 != this.m_VideoMpeg2Class.FrameRateCode)
                {
                    this.OutPutErrorLog(oResultClass, "FrameRateCode");
                    return oResultClass;
                }
            }
            else
            {
                this.OutPutErrorLog(oResultClass, "ProgressiveSequence");
                return oResultClass;
            }
            // Checked after the scan type, so an interlaced stream that is also over this limit
            // reports ProgressiveSequence, not BitRate.
            if (this.m_VideoMpeg2Class.BitRate > 40000000)
            {
                this.OutPutErrorLog(oResultClass, "BitRate");
                return oResultClass;
            }
            // Same buffer limits as the 1080 method: 9781248 for 68 and 7340032 for 70.
            if (Main_High == m_VideoMpeg2Class.ProfileAndLevel)
            {
                if (this.m_VideoMpeg2Class.VBVBufferSize > 9781248)
                {
                    this.OutPutErrorLog(oResultClass, "VBVBufferSize");
                    return oResultClass;
                }
            }
            else if (Main_H_14 == m_VideoMpeg2Class.ProfileAndLevel)
            {
                if (this.m_VideoMpeg2Class.VBVBufferSize > 7340032)
                {
                    this.OutPutErrorLog(oResultClass, "VBVBufferSize");
                    return oResultClass;
                }
            }
            return oResultClass;
        }

        /**
       * <summary>
       * 解析の結果を通知する。
       * </summary>
       * <param name="ret">結果クラス</param>
       * <returns>なし</returns>
       */
        public void NoticeResult(AuthAppResult ret)
        {

            // Stored first, so the result is kept even when there is no dialog to close or the
            // dialog is already gone.
            this.m_result = ret;

            // With no dialog there is nothing to close, and BdAnalyze then returns its own check
            // result.
            if (null == m_prgBar) return;

            // Busy-waits without sleeping until the dialog's window exists. If the dialog is being
            // or has been disposed, it returns without closing.
            while (true)
            {
                if (m_prgBar.Disposing || m_prgBar.IsDisposed)
                    return;
                if (m_prgBar.Created)
                    break;
            }
            // When called off the dialog's thread, Close is marshalled through Invoke, which waits
            // until the dialog's thread has run it.
            if (m_prgBar.InvokeRequired)
            {
                m_prgBar.Invoke(new ProgressBarClose(m_prgBar.Close));
                return;
            }
            // Closing ends the ShowDialog call in BdAnalyze, which then reads the cancel state and
            // disposes the dialog.
            m_prgBar.Close();
        }

        /**
         * <summary>
         * 進捗ダイアログの表示後に解析スレッドを開始する。
         * </summary>
         */
        private void m_prgBar_Shown(object sender, EventArgs e)
        {
            // Shown fires when the dialog first appears, so the thread starts once per dialog;
            // Thread.Start on an already started thread throws ThreadStateException.
            m_thread.Start();
        }


        /// <summary>
        /// Matches the signature of Close, so Close can be passed to Invoke.
        /// </summary>
        private delegate void ProgressBarClose();

        /**
        * <summary>
        * ErrorCode:5015
        * [{0}]で[{1}]のパラメータが標準規格以外の為、取込出来ません。
        * </summary>
        * <param name="resultClass"></param>
        * <param name="s_ErrContent"></param>
        */
        public void OutPutErrorLog(AuthAppResult resultClass, string s_ErrContent)
        {
            // Fills the message from the NotSupported resource text, with the file path as the
            // first argument and the parameter name as the second, and sets the asset-value error
            // code. The result is changed in place, and nothing is logged here.
            resultClass.Message = string.Format(MessageResourceAccessor.GetMessage("NotSupported"),
                                                this.m_VideoMpeg2Class.FilePath,
                                                s_ErrContent);
            resultClass.Code = AuthAppResultCode.DataEngine_BdSpecAssetValueError;
        }
    }
}
