/*
 * Extends VideoStreamBase with AVC-related values: profile and level bytes, frameMbsOnly and
 * longGOP flags, and two optional descriptor objects. The four simple values each carry a presence
 * flag raised by their setter. The descriptor objects use null for absence and have no flag. Their
 * setters keep the references given, so later changes made through the caller's reference show up
 * here.
 */
using System;

namespace QuareTor.Xml.MuxMaker
{
    /// <summary>
    /// 文件名：Mpeg4VideoStreamCL.cs
    /// 文件功能描述：关于XMLMpeg4VideoStreamCL的定义
    /// </summary>
    public class Mpeg4VideoStreamCL : VideoStreamBase
    {
        #region 私有变量

        /// <summary>
        /// Stored separately from the profileIdc and levelIdc in AvcVideoDescriptor, so setting one
        /// does not update the other.
        /// </summary>
        private Byte                   profileIdc;                  // profileIdc
        private Byte                   levelIdc;                    // levelIdc
        private Boolean                frameMbsOnlyFlag;            // frameMbsOnlyFlag
        private Boolean                longGOP;                     // longGOP
        private Boolean                profileIdcFlg;               // profileIdcFlg
        private Boolean                levelIdcFlg;                 // levelIdcFlg
        private Boolean                longGOPFlg;                  // longGOPFlg
        private Boolean                frameMbsOnlyFlagFlg;         // frameMbsOnlyFlagFlg
        /// <summary>
        /// Starts null, and an AvcVideoDescriptor attached later keeps its own presence flags,
        /// separate from the ones in this class.
        /// </summary>
        private AvcVideoDescriptor     avcVideoDescriptor;          // AVCVideoDescriptor
        /// <summary>
        /// Starts null and is replaced only through SetAvcTimingAndHrdDescriptor, so callers must
        /// null-check GetAvcTimingAndHrdDescriptor.
        /// </summary>
        private AvcTimingAndHrdDescriptor avcTimingAndHrdDescriptor;// AVCTimingAndHRDDescriptor
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public Mpeg4VideoStreamCL()
        {
            // The base constructor has already cleared the inherited flags; these lines reset this
            // class's values, flags and both descriptor references.
            frameMbsOnlyFlag = false;
            longGOP = false;
            profileIdcFlg = false;
            levelIdcFlg = false;
            frameMbsOnlyFlagFlg = false;
            longGOPFlg = false;
            avcVideoDescriptor = null;
            avcTimingAndHrdDescriptor = null;
        }

        #region [公有方法接口]

        /// <summary>
        /// 获取属性：profileIdc
        /// </summary>
        public Byte GetProfileIdc()
        {
            return profileIdc;
        }

        /// <summary>
        /// 设置属性值 ：profileIdc
        /// </summary>
        /// <param name="profileIdc">byte：profileIdc值</param>
        public void SetProfileIdc(Byte profileIdc)
        {
            this.profileIdc = profileIdc;
            // Any byte is accepted, and no profile value is rejected.
            profileIdcFlg = true;
        }

        /// <summary>
        /// 获取该成员是否存在
        /// </summary>
        /// <returns>是否存在，true存在：false不存在</returns>
        public bool IsProfileIdcFlg()
        {
            return profileIdcFlg;
        }

        /// <summary>
        /// 获取属性：levelIdc
        /// </summary>
        public Byte GetLevelIdc()
        {
            return levelIdc;
        }

        /// <summary>
        /// 设置属性值 ：levelIdc
        /// </summary>
        /// <param name="levelIdc">levelIdc值 byte</param>
        public void SetLevelIdc(Byte levelIdc)
        {
            this.levelIdc = levelIdc;
            levelIdcFlg = true;
        }

        /// <summary>
        /// 获取该成员是否存在
        /// </summary>
        /// <returns>是否存在，true存在：false不存在</returns>
        public bool IsLevelIdcFlg()
        {
            // True only after SetLevelIdc has run; otherwise GetLevelIdc returns the default 0.
            return levelIdcFlg;
        }

        /// <summary>
        /// 获取属性：frameMbsOnlyFlag
        /// </summary>
        public Boolean GetFrameMbsOnlyFlag()
        {
            // Returns false until set, which looks the same as an explicit false; use
            // IsFrameMbsOnlyFlagFlg to tell them apart.
            return frameMbsOnlyFlag;
        }

        /// <summary>
        /// 设置属性值 ：frameMbsOnlyFlag
        /// </summary>
        /// <param name="frameMbsOnlyFlag">frameMbsOnlyFlag值 Boolean</param>
        public void SetFrameMbsOnlyFlag(Boolean frameMbsOnlyFlag)
        {
            this.frameMbsOnlyFlag = frameMbsOnlyFlag;
            frameMbsOnlyFlagFlg = true;
        }

        /// <summary>
        /// 获取该成员是否存在
        /// </summary>
        /// <returns>是否存在，true存在：false不存在</returns>
        public bool IsFrameMbsOnlyFlagFlg()
        {
            return frameMbsOnlyFlagFlg;
        }

        /// <summary>
        /// 获取属性：longGOP
        /// </summary>
        public Boolean GetLongGOP()
        {
            return longGOP;
        }

        /// <summary>
        /// 设置属性值 ：longGOP
        /// </summary>
        /// <param name="longGOP">longGOP值 Boolean</param>
        public void SetLongGOP(Boolean longGOP)
        {
            this.longGOP= longGOP;
            // Raised for both true and false, marking longGOP as supplied.
            longGOPFlg = true;
        }

        /// <summary>
        /// 获取该成员是否存在
        /// </summary>
        /// <returns>是否存在，true存在：false不存在</returns>
        public bool IsLongGOPFlg()
        {
            return longGOPFlg;
        }

        /// <summary>
        /// 获取类成员：avcVideoDescriptor类的值
        /// </summary>
        public AvcVideoDescriptor GetAvcVideoDescriptor()
        {
            return avcVideoDescriptor;
        }

        /// <summary>
        /// 设置类成员：avcVideoDescriptor类值
        /// </summary>
        /// <param name="avcVideoDescriptor">avcVideoDescriptor类的值 AvcVideoDescriptor</param>
        public void SetAvcVideoDescriptor(AvcVideoDescriptor avcVideoDescriptor)
        {
            // Passing null detaches the descriptor, and there is no flag to update, so
            // GetAvcVideoDescriptor returns null again.
            this.avcVideoDescriptor = avcVideoDescriptor;
        }

        /// <summary>
        /// 获取类成员：AvcTimingAndHrdDescriptor类的值
        /// </summary>
        public AvcTimingAndHrdDescriptor GetAvcTimingAndHrdDescriptor()
        {
            // Returns null both when no descriptor was set and when null was set explicitly; the
            // two cases are not distinguished.
            return avcTimingAndHrdDescriptor;
        }

        /// <summary>
        /// 设置类成员：AvcTimingAndHrdDescriptor类值
        /// </summary>
        /// <param name="avcTimingAndHrdDescriptor">avcTimingAndHrdDescriptor类的值 AvcTimingAndHrdDescriptor</param>
        public void SetAvcTimingAndHrdDescriptor(AvcTimingAndHrdDescriptor avcTimingAndHrdDescriptor)
        {
            // Keeps the caller's reference rather than a copy, so the descriptor object is shared
            // with the caller.
            this.avcTimingAndHrdDescriptor = avcTimingAndHrdDescriptor;
        }
        # endregion // 公有方法
    }
}
