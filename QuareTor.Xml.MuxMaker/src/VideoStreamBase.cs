/*
 * Shared video stream attributes for the derived video stream classes: three small codes (video
 * format, frame rate, aspect ratio), closed-caption settings, an Isrc object and a language code.
 * Most values have a presence flag raised by their setter, while isrc and language use null
 * instead. The three code setters reject values above 15 and return false without touching the
 * value or its flag. The language setter accepts only null or three characters.
 */
using System;

namespace QuareTor.Xml.MuxMaker
{
    /// <summary>
    /// 文件名：VideoStreamBase.cs
    /// 文件功能描述：关于XMLVideoStream的定义，VideoStreamBase是StreamsInPs部分各视频流类的基类
    /// </summary>
    public class VideoStreamBase
    {
        #region 私有变量

        /// <summary>
        /// Like frameRate and aspectRatio, its setter limits it to 0 through 15, the range of four
        /// bits.
        /// </summary>
        private Byte        videoFormat;                 // 视频格式
        private Byte        frameRate;                   // 帧率
        private Byte        aspectRatio;                 // 宽高比
        private Boolean     ccFlag;                      // cc标识
        /// <summary>
        /// Null until SetIsrc stores a reference; there is no presence flag, so null means absent.
        /// </summary>
        private Isrc        isrc;                        // isrc
        private string      language;                    // 标准语言
        /// <summary>
        /// ccType, line21Field, easyReader and wideAspectRatio have no trailing comment but follow
        /// the same pattern: a Boolean value whose setter raises a matching flag.
        /// </summary>
        private Boolean     ccType;
        private Boolean     line21Field;
        private Byte        captionServiceNumber;        // captionServiceNumber
        private Boolean     easyReader;
        private Boolean     wideAspectRatio;
        private Boolean     videoFormatFlg;              // videoFormatFlg
        private Boolean     frameRateFlg;                // frameRateFlg
        private Boolean     aspectRatioFlg;              // aspectRatioFlg
        private Boolean     ccFlagFlg;                   // ccFlagFlg
        private Boolean     ccTypeFlg;
        private Boolean     line21FieldFlg;
        private Boolean     captionServiceNumberFlg;     // captionServiceNumberFlg
        private Boolean     easyReaderFlg;
        private Boolean     wideAspectRatioFlg;
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public VideoStreamBase()
        {
            // Value fields other than isrc and language are left at C# defaults (0 or false); only
            // the presence flags are cleared explicitly, so an unset value must be detected
            // through its Is...Flg method.
            isrc = null;
            language = null;
            videoFormatFlg = false;
            frameRateFlg = false;
            aspectRatioFlg = false;
            ccFlagFlg = false;
            ccTypeFlg = false;
            line21FieldFlg = false;
            captionServiceNumberFlg = false;
            easyReaderFlg = false;
            wideAspectRatioFlg = false;
        }

        #region 公有方法

        /// <summary>
        /// 获取属性值：videoFormat
        /// </summary>
        /// <returns>Byte：videoFormat类属性值</returns>
        public Byte GetVideoFormat()
        {
            return videoFormat;
        }

        /// <summary>
        /// 设置属性值：videoFormat
        /// </summary>
        /// <param name="videoFormat">Byte类型：videoFormat类属性值</param>
        /// <returns>bool类型：成功；true 失败；false</returns>
        public bool SetVideoFormat(Byte videoFormat)
        {
            // The range check comes before any write: SetVideoFormat(15) stores 15 and returns
            // true, while SetVideoFormat(16) returns false and leaves both the old value and
            // videoFormatFlg as they were.
            if (videoFormat > 15)
            {
                return false;
            }
            this.videoFormat = videoFormat;
            videoFormatFlg = true;
            return true;
        }

        /// <summary>
        /// 获取属性值：videoFormatFlg
        /// </summary>
        /// <returns>Boolean：videoFormatFlg类属性值</returns>
        public bool IsVideoFormatFlg()
        {
            // True only after a successful SetVideoFormat; a call that returned false does not
            // raise it.
            return videoFormatFlg;
        }

        /// <summary>
        /// 获取属性值：frameRate
        /// </summary>
        /// <returns>Byte：frameRate类属性值</returns>
        public Byte GetFrameRate()
        {
            return frameRate;
        }

        /// <summary>
        /// 设置属性值：frameRate
        /// </summary>
        /// <param name="frameRate">Byte类型：frameRate类属性值</param>
        /// <returns>bool类型：成功；true 失败；false</returns>
        public bool SetFrameRate(Byte frameRate)
        {
            // Applies the same 0 to 15 limit: a frame rate code of 20 is refused, and a refused
            // first call leaves IsFrameRateFlg false.
            if (frameRate > 15)
            {
                return false;
            }
            this.frameRate = frameRate;
            frameRateFlg = true;
            return true;
        }

        /// <summary>
        /// 获取属性值：frameRateFlg
        /// </summary>
        /// <returns>Boolean：frameRateFlg类属性值</returns>
        public bool IsFrameRateFlg()
        {
            return frameRateFlg;
        }

        /// <summary>
        /// 获取属性值：aspectRatio
        /// </summary>
        /// <returns>Byte：aspectRatio类属性值</returns>
        public Byte GetAspectRatio()
        {
            // Returns 0 until a valid aspect ratio is set.
            return aspectRatio;
        }

        /// <summary>
        /// 设置属性值：aspectRatio
        /// </summary>
        /// <param name="aspectRatio">Byte类型：aspectRatio类属性值</param>
        /// <returns>bool类型：成功；true 失败；false</returns>
        public bool SetAspectRatio(Byte aspectRatio)
        {
            // Applies the identical check for the aspect ratio code: 255 fails and 0 passes.
            if (aspectRatio > 15)
            {
                return false;
            }
            this.aspectRatio = aspectRatio;
            aspectRatioFlg = true;
            return true;
        }

        /// <summary>
        /// 获取属性值：aspectRatioFlg
        /// </summary>
        /// <returns>Boolean：aspectRatioFlg类属性值</returns>
        public bool IsAspectRatioFlg()
        {
            return aspectRatioFlg;
        }

        /// <summary>
        /// 获取属性值：ccFlag
        /// </summary>
        /// <returns>Boolean类型：只有true、false两种值，默认值是false</returns>
        public Boolean GetCcFlag()
        {
            // Returns false both by default and after an explicit false; IsCcFlagFlg tells these
            // apart.
            return ccFlag;
        }

        /// <summary>
        /// 设置属性值：ccFlag
        /// </summary>
        /// <param name="ccFlag">Boolean类型：ccFlag类属性值</param>
        public void SetCcFlag(bool ccFlag)
        {
            // No link to ccType or the other caption fields is enforced, and each is set
            // independently.
            this.ccFlag = ccFlag;
            ccFlagFlg = true;
        }

        /// <summary>
        /// 获取属性值：ccFlagFlg
        /// </summary>
        /// <returns>Boolean：ccFlagFlg类属性值</returns>
        public bool IsCcFlagFlg()
        {
            // Set on every SetCcFlag call, whatever the value.
            return ccFlagFlg;
        }

        /// <summary>
        /// 获取属性值：isrc
        /// </summary>
        /// <returns>Isrc：isrc类属性值</returns>
        public Isrc GetIsrc()
        {
            return isrc;
        }

        /// <summary>
        /// 设置属性值：isrc
        /// </summary>
        /// <param name="isrc">Isrc类型：isrc类属性值</param>
        public void SetIsrc(Isrc isrc)
        {
            // Stores the reference as given, and null clears it.
            this.isrc = isrc;
        }

        /// <summary>
        /// 获取属性值：language
        /// </summary>
        public string GetLanguage()
        {
            // Null when unset or cleared; otherwise a string of exactly three characters.
            return language;
        }

        /// <summary>
        /// 设置属性值：language
        /// </summary>
        /// <param name="language">String类型：language类属性值</param>
        /// <returns>bool类型：成功；true 失败；false</returns>
        public bool SetLanguage(string language)
        {
            Boolean ret = true;
            // Null clears the language and succeeds, and a three-character code such as "eng" is
            // stored; "en" or "engl" returns false and keeps the earlier code.
            if(null == language)
            {
                this.language = null;
            }
            else if(3 == language.Length)
            {
                this.language = language;
            }
            else
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// 获取属性值：ccType
        /// </summary>
        public bool GetCcType()
        {
            return ccType;
        }

        /// <summary>
        /// 设置属性值：ccType
        /// </summary>
        /// <param name="ccType">Boolean类型：ccType类属性值</param>
        public void SetCcType(bool ccType)
        {
            // ccType is a Boolean here, so only two choices can be stored.
            this.ccType = ccType;
            ccTypeFlg = true;
        }

        /// <summary>
        /// 获取属性值：ccTypeFlg
        /// </summary>
        public bool IsCcTypeFlg()
        {
            return ccTypeFlg;
        }

        /// <summary>
        /// 获取属性值：line21Field
        /// </summary>
        /// <returns>Boolean：line21Field类属性值</returns>
        public Boolean GetLine21Field()
        {
            // Returns false until SetLine21Field stores a value; check IsLine21FieldFlg to see
            // whether it was given.
            return line21Field;
        }

        /// <summary>
        /// 设置属性值：line21Field
        /// </summary>
        /// <param name="line21Field">Boolean类型：line21Field类属性值</param>
        public void SetLine21Field(bool line21Field)
        {
            this.line21Field = line21Field;
            line21FieldFlg = true;
        }

        /// <summary>
        /// 获取属性值：line21FieldFlg
        /// </summary>
        /// <returns>Boolean：line21FieldFlg类属性值</returns>
        public bool IsLine21FieldFlg()
        {
            return line21FieldFlg;
        }

        /// <summary>
        /// 获取属性值：captionServiceNumber
        /// </summary>
        /// <returns>Byte：captionServiceNumber类属性值</returns>
        public Byte GetCaptionServiceNumber()
        {
            // Returns 0 before any call to SetCaptionServiceNumber, the same as a stored 0.
            return captionServiceNumber;
        }

        /// <summary>
        /// 设置属性值：captionServiceNumber
        /// </summary>
        /// <param name="captionServiceNumber">Byte类型：captionServiceNumber类属性值</param>
        public void SetCaptionServiceNumber(Byte captionServiceNumber)
        {
            // Any byte is accepted; unlike the three code setters above, no upper bound is
            // checked.
            this.captionServiceNumber = captionServiceNumber;
            captionServiceNumberFlg = true;
        }

        /// <summary>
        /// 获取属性值：captionServiceNumberFlg
        /// </summary>
        /// <returns>Boolean：captionServiceNumberFlg类属性值</returns>
        public bool IsCaptionServiceNumberFlg()
        {
            return captionServiceNumberFlg;
        }

        /// <summary>
        /// 获取属性值：easyReader
        /// </summary>
        /// <returns>Boolean：easyReader类属性值</returns>
        public bool GetEasyReader()
        {
            return easyReader;
        }

        /// <summary>
        /// 设置属性值：easyReader
        /// </summary>
        /// <param name="easyReader">Boolean类型：easyReader类属性值</param>
        public void SetEasyReader(bool easyReader)
        {
            // Raises easyReaderFlg for both true and false.
            this.easyReader = easyReader;
            easyReaderFlg = true;
        }

        /// <summary>
        /// 获取属性值：easyReaderFlg
        /// </summary>
        /// <returns>Boolean：easyReaderFlg类属性值</returns>
        public bool IsEasyReaderFlg()
        {
            return easyReaderFlg;
        }

        /// <summary>
        /// 获取属性值：wideAspectRatio
        /// </summary>
        /// <returns>Boolean：wideAspectRatio类属性值</returns>
        public bool GetWideAspectRatio()
        {
            return wideAspectRatio;
        }

        /// <summary>
        /// 设置属性值：wideAspectRatio
        /// </summary>
        /// <param name="wideAspectRatio">Boolean类型：wideAspectRatio类属性值</param>
        public void SetWideAspectRatio(bool wideAspectRatio)
        {
            this.wideAspectRatio = wideAspectRatio;
            // Like the other setters, this one cannot clear its flag, so an object reused for
            // another stream keeps its earlier presence marks.
            wideAspectRatioFlg = true;
        }

        /// <summary>
        /// 获取属性值：wideAspectRatioFlg
        /// </summary>
        /// <returns>Boolean：wideAspectRatioFlg类属性值</returns>
        public bool IsWideAspectRatioFlg()
        {
            // Reports only whether SetWideAspectRatio has been called on this instance.
            return wideAspectRatioFlg;
        }
        # endregion // 公有方法
    }
}
