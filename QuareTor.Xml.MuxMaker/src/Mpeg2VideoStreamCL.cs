/*
 * Extends VideoStreamBase with four MPEG-2 picture attributes: horizontal size, vertical size, a
 * profile-and-level byte and a progressive flag, each tracked by its own presence flag. Inherited
 * fields such as frame rate and aspect ratio keep their own flags and range checks in the base
 * class. The setters here accept any value of their type and always raise the matching flag.
 */
using System;

namespace QuareTor.Xml.MuxMaker
{
    /// <summary>
    /// 文件名：Mpeg2VideoStreamCL.cs
    /// 文件功能描述：关于XMLMpeg2VideoStreamCL的定义
    /// </summary>
    public class Mpeg2VideoStreamCL : VideoStreamBase
    {
        #region 私有变量

        /// <summary>
        /// Sizes are UInt16, so each can be up to 65535, and no check ties them to the video format
        /// held in the base class.
        /// </summary>
        private UInt16         horizontalSizeValue;             // Mpeg2视频水平大小值
        private UInt16         verticalSizeValue;               // Mpeg2视频垂直大小值
        private Byte           profileAndLevelIndicator;        // Mpeg2视频轮廓和级别指示符
        /// <summary>
        /// Starts false both as a value and as present, so GetProgressiveSequence returns false
        /// until set.
        /// </summary>
        private Boolean        progressiveSequence;             // Mpeg2视频逐行排序
        private Boolean        horizontalSizeValueFlg;          // 是否存在Mpeg2视频水平大小值标志
        private Boolean        verticalSizeValueFlg;            // 是否存在Mpeg2视频垂直大小值标志
        private Boolean        profileAndLevelIndicatorFlg;     // 是否存在Mpeg2视频轮廓和级别指示符标志
        private Boolean        progressiveSequenceFlg;          // 是否存在Mpeg2视频逐行排序标志
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public Mpeg2VideoStreamCL()
        {
            // The base constructor has already run before these lines, so the inherited presence
            // flags are cleared too.
            progressiveSequence = false;
            horizontalSizeValueFlg = false;
            verticalSizeValueFlg = false;
            profileAndLevelIndicatorFlg = false;
            progressiveSequenceFlg = false;
        }

        #region [公有方法接口]

        /// <summary>
        /// 获取属性值：horizontalSizeValue
        /// </summary>
        /// <returns>属性horizontalSizeValue</returns>
        public UInt16 GetHorizontalSizeValue()
        {
            return horizontalSizeValue;
        }

        /// <summary>
        /// 设置属性值：horizontalSizeValue
        /// </summary>
        /// <param name="horizontalSizeValue">UInt16类型：horizontalSizeValue</param>
        public void SetHorizontalSizeValue(UInt16 horizontalSizeValue)
        {
            this.horizontalSizeValue = horizontalSizeValue;
            // Raising the flag here is what lets callers tell a width of 0 that was given from one
            // never supplied.
            horizontalSizeValueFlg = true;
        }

        /// <summary>
        /// 获取horizontalSizeValue是否存在标志
        /// </summary>
        public bool IsHorizontalSizeValueFlg()
        {
            return horizontalSizeValueFlg;
        }

        /// <summary>
        /// 获取属性值：verticalSizeValue
        /// </summary>
        /// <returns>UInt16类型：属性值</returns>
        public UInt16 GetVerticalSizeValue()
        {
            // Returns 0 when SetVerticalSizeValue has not been called, so check
            // IsVerticalSizeValueFlg first.
            return verticalSizeValue;
        }

        /// <summary>
        /// 设置属性值：verticalSizeValue
        /// </summary>
        /// <param name="verticalSizeValue">UInt16类型：verticalSizeValue</param>
        public void SetVerticalSizeValue(UInt16 verticalSizeValue)
        {
            this.verticalSizeValue = verticalSizeValue;
            verticalSizeValueFlg = true;
        }

        /// <summary>
        /// 获取verticalSizeValue是否存在标志
        /// </summary>
        public bool IsVerticalSizeValueFlg()
        {
            return verticalSizeValueFlg;
        }

        /// <summary>
        /// 获取属性值：profileAndLevelIndicator
        /// </summary>
        public Byte GetProfileAndLevelIndicator()
        {
            return profileAndLevelIndicator;
        }

        /// <summary>
        /// 设置属性值：profileAndLevelIndicator
        /// </summary>
        /// <param name="profileAndLevelIndicator">Byte类型：profileAndLevelIndicator</param>
        public void SetProfileAndLevelIndicator(Byte profileAndLevelIndicator)
        {
            this.profileAndLevelIndicator = profileAndLevelIndicator;
            // The byte is stored whole and is not split into separate profile and level parts
            // here.
            profileAndLevelIndicatorFlg = true;
        }

        /// <summary>
        /// 获取profileAndLevelIndicatorFlg 是否存在标志
        /// </summary>
        public bool IsProfileAndLevelIndicatorFlg()
        {
            return profileAndLevelIndicatorFlg;
        }

        /// <summary>
        /// 获取属性值：progressiveSequence
        /// </summary>
        public Boolean GetProgressiveSequence()
        {
            return progressiveSequence;
        }

        /// <summary>
        /// 设置属性值：progressiveSequence
        /// </summary>
        /// <param name="progressiveSequence">Boolean类型：progressiveSequence</param>
        public void SetProgressiveSequence(Boolean progressiveSequence)
        {
            this.progressiveSequence = progressiveSequence;
            // Calling with false still marks the value present, so an explicit false differs from
            // the unset state only through IsProgressiveSequenceFlg.
            progressiveSequenceFlg = true;
        }

        /// <summary>
        /// 获取progressiveSequenceFlg是否存在标志
        /// </summary>
        public bool IsProgressiveSequenceFlg()
        {
            // Reports the presence of progressiveSequence only; the inherited presence checks are
            // in VideoStreamBase.
            return progressiveSequenceFlg;
        }
        #endregion // 公有方法
    }
}
