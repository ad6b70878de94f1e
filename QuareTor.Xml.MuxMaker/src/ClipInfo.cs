/*
 * Stores four clip attributes (two bytes, a Boolean and a 64-bit rate), each with a presence flag
 * that its setter raises. The constructor clears only the flags; the values start at C# defaults
 * (0 and false). A caller should therefore consult the matching Is...Flg method before using a Get
 * result. No setter checks its argument or returns a status.
 */
using System;

namespace QuareTor.Xml.MuxMaker
{
    /// <summary>
    /// 文件名：ClipInfo.cs
    /// 文件功能描述：关于XMLClipInfo的定义
    /// </summary>
    public class ClipInfo
    {
        #region 私有变量

        private Byte         clipStreamType;              // clipStreamType
        private Byte         applicationType;             // applicationType
        private Boolean      isAtcDelta;                  // isAtcDelta
        private UInt64       tsRecordingRate;             // tsRecordingRate
        /// <summary>
        /// Presence flags for the four values above; each turns true on the first call to its
        /// setter and stays true.
        /// </summary>
        private Boolean      clipStreamTypeFlg;           // clipStreamTypeFlg
        private Boolean      applicationTypeFlg;          // applicationTypeFlg
        private Boolean      isAtcDeltaFlg;               // isAtcDeltaFlg
        private Boolean      tsRecordingRateFlg;          // tsRecordingRateFlg
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClipInfo()
        {
            clipStreamTypeFlg = false;
            applicationTypeFlg = false;
            isAtcDeltaFlg = false;
            tsRecordingRateFlg = false;
        }

        #region [公有方法接口]
        /// <summary>
        /// 获取clipStreamType
        /// </summary>
        public Byte GetClipStreamType()
        {
            return clipStreamType;
        }

        /// <summary>
        /// 设置clipStreamType属性值
        /// </summary>
        /// <param name="clipStreamType">byte类型：clipStreamType</param>
        public void SetClipStreamType(Byte clipStreamType)
        {
            // Any byte from 0 to 255 is accepted, since no range is enforced here.
            this.clipStreamType = clipStreamType;
            clipStreamTypeFlg = true;
        }

        /// <summary>
        /// 取得clipStreamType是否存在标志
        /// </summary>
        public bool IsClipStreamTypeFlg()
        {
            return clipStreamTypeFlg;
        }

        /// <summary>
        /// 取得属性值：applicationType
        /// </summary>
        public Byte GetApplicationType()
        {
            // Returns 0 before SetApplicationType is called, which cannot be told apart from a
            // stored 0 without IsApplicationTypeFlg.
            return applicationType;
        }

        /// <summary>
        /// 设置属性值：applicationType
        /// </summary>
        /// <param name="applicationType">Byte类型：applicationType</param>
        public void SetApplicationType(Byte applicationType)
        {
            this.applicationType = applicationType;
            applicationTypeFlg = true;
        }

        /// <summary>
        /// 取得applicationType是否存在标志
        /// </summary>
        public bool IsApplicationTypeFlg()
        {
            return applicationTypeFlg;
        }

        /// <summary>
        /// 取得属性值：isAtcDelta
        /// </summary>
        public Boolean GetIsAtcDelta()
        {
            // Returns false both when false was set and when nothing was set; IsIsAtcDeltaFlg
            // separates the two cases.
            return isAtcDelta;
        }

        /// <summary>
        /// 设置属性值：isAtcDelta
        /// </summary>
        /// <param name="isAtcDelta">Boolean类型：isAtcDelta</param>
        public void SetIsAtcDelta(Boolean isAtcDelta)
        {
            this.isAtcDelta = isAtcDelta;
            isAtcDeltaFlg = true;
        }

        /// <summary>
        /// 取得isAtcDelta是否存在标志
        /// </summary>
        public bool IsIsAtcDeltaFlg()
        {
            // True once SetIsAtcDelta has run, whatever value it stored.
            return isAtcDeltaFlg;
        }

        /// <summary>
        /// 取得属性值：tsRecordingRate
        /// </summary>
        public UInt64 GetTsRecordingRate()
        {
            return tsRecordingRate;
        }

        /// <summary>
        /// 设置属性值：tsRecordingRate
        /// </summary>
        /// <param name="tsRecordingRate">UInt64类型：tsRecordingRate</param>
        public void SetTsRecordingRate(UInt64 tsRecordingRate)
        {
            // The full UInt64 range is stored unchanged, with no unit conversion or limit applied.
            this.tsRecordingRate = tsRecordingRate;
            tsRecordingRateFlg = true;
        }

        /// <summary>
        /// 取得tsRecordingRate是否存在标志
        /// </summary>
        public bool IsTsRecordingRateFlg()
        {
            // Lets a caller tell a rate of 0 that was set from a rate that was never given.
            return tsRecordingRateFlg;
        }
        # endregion [公有方法接口]
    }
}
