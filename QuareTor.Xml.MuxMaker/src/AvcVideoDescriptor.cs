/*
 * Stores AVC descriptor values (three byte fields and five Boolean fields), each paired with a
 * presence flag. Every setter writes its value and raises that value's presence flag, and each
 * Is...Flg method reports it, so a consumer can tell a supplied field from one still at its
 * default. The constructor clears all presence flags and the Boolean values, while the byte values
 * start at 0 by C# field defaults. No setter validates its input, and nothing lowers a flag once
 * raised.
 */
using System;

namespace QuareTor.Xml.MuxMaker
{
    /// <summary>
    /// 文件名：AvcVideoDescriptor.cs
    /// 文件功能描述：关于XMLAvcVideoDescriptor的定义
    /// </summary>
    public class AvcVideoDescriptor
    {
        #region 私有变量

        /// <summary>
        /// This field, levelIdc and avcCompatibleFlags are not set by the constructor, so they read
        /// 0 until a setter runs; check the matching flag before trusting a 0.
        /// </summary>
        private Byte         profileIdc;                  // profileIdc
        private Byte         levelIdc;                    // levelIdc
        private Boolean      constraintSet0Flag;          // constraintSet0Flag
        private Boolean      constraintSet1Flag;          // constraintSet1Flag
        private Boolean      constraintSet2Flag;          // constraintSet2Flag
        private Byte         avcCompatibleFlags;          // avcCompatibleFlags
        private Boolean      avcStillPresent;             // avcStillPresent
        private Boolean      avc24HourPictureFlag;        // avc24HourPictureFlag
        /// <summary>
        /// One presence flag per value field above, in the same order. A name ending in Flag gets a
        /// further Flg suffix: constraintSet0FlagFlg tells whether constraintSet0Flag was set, not
        /// what its value is.
        /// </summary>
        private Boolean      profileIdcFlg;               // profileIdcFlg
        private Boolean      levelIdcFlg;                 // levelIdcFlg
        private Boolean      constraintSet0FlagFlg;       // constraintSet0FlagFlg
        private Boolean      constraintSet1FlagFlg;       // constraintSet1FlagFlg
        private Boolean      constraintSet2FlagFlg;       // constraintSet2FlagFlg
        private Boolean      avcCompatibleFlagsFlg;       // avcCompatibleFlagsFlg
        private Boolean      avcStillPresentFlg;          // avcStillPresentFlg
        private Boolean      avc24HourPictureFlagFlg;     // avc24HourPictureFlagFlg
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public AvcVideoDescriptor()
        {
            // Setting the Boolean values to false repeats the C# default, so a Get before any Set
            // returns false while the presence flag is also false.
            constraintSet0Flag = false;
            constraintSet1Flag = false;
            constraintSet2Flag = false;
            avcStillPresent = false;
            avc24HourPictureFlag = false;
            profileIdcFlg = false;
            levelIdcFlg = false;
            constraintSet0FlagFlg = false;
            constraintSet1FlagFlg = false;
            constraintSet2FlagFlg = false;
            avcCompatibleFlagsFlg = false;
            avcStillPresentFlg = false;
            avc24HourPictureFlagFlg = false;
        }

        #region 公有方法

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
        /// <param name="profileIdc">Byte类型：profileIdc</param>
        public void SetProfileIdc(Byte profileIdc)
        {
            this.profileIdc = profileIdc;
            // Raised even when the same value is stored again, and there is no way to clear it
            // short of making a new descriptor.
            profileIdcFlg = true;
        }

        /// <summary>
        /// 获取该成员是否存在
        /// </summary>
        public bool IsProfileIdcFlg()
        {
            // Returns whether SetProfileIdc has run, not whether profileIdc is nonzero.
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
        /// <param name="levelIdc">Byte类型：levelIdc</param>
        public void SetLevelIdc(Byte levelIdc)
        {
            this.levelIdc = levelIdc;
            levelIdcFlg = true;
        }

        /// <summary>
        /// 获取该成员是否存在
        /// </summary>
        public bool IsLevelIdcFlg()
        {
            // When this returns false, GetLevelIdc yields the field default of 0.
            return levelIdcFlg;
        }

        /// <summary>
        /// 获取属性：constraintSet0Flag
        /// </summary>
        public Boolean GetConstraintSet0Flag()
        {
            return constraintSet0Flag;
        }

        /// <summary>
        /// 设置属性值 ：constraintSet0Flag
        /// </summary>
        /// <param name="constraintSet0Flag">Boolean类型：constraintSet0Flag</param>
        public void SetConstraintSet0Flag(Boolean constraintSet0Flag)
        {
            // Stores false as readily as true; only the presence flag tells an explicit false from
            // an unset one.
            this.constraintSet0Flag = constraintSet0Flag;
            constraintSet0FlagFlg = true;
        }

        /// <summary>
        /// 获取该成员是否存在
        /// </summary>
        public bool IsConstraintSet0FlagFlg()
        {
            return constraintSet0FlagFlg;
        }

        /// <summary>
        /// 获取属性：constraintSet1Flag
        /// </summary>
        public Boolean GetConstraintSet1Flag()
        {
            return constraintSet1Flag;
        }

        /// <summary>
        /// 设置属性值 ：constraintSet1Flag
        /// </summary>
        /// <param name="constraintSet1Flag">Boolean类型：constraintSet1Flag</param>
        public void SetConstraintSet1Flag(Boolean constraintSet1Flag)
        {
            this.constraintSet1Flag = constraintSet1Flag;
            constraintSet1FlagFlg = true;
        }

        /// <summary>
        /// 获取该成员是否存在
        /// </summary>
        public bool IsConstraintSet1FlagFlg()
        {
            return constraintSet1FlagFlg;
        }

        /// <summary>
        /// 获取属性：constraintSet2Flag
        /// </summary>
        public Boolean GetConstraintSet2Flag()
        {
            return constraintSet2Flag;
        }

        /// <summary>
        /// 设置属性值 ：constraintSet2Flag
        /// </summary>
        /// <param name="constraintSet2Flag">Boolean类型：constraintSet2Flag</param>
        public void SetConstraintSet2Flag(Boolean constraintSet2Flag)
        {
            this.constraintSet2Flag = constraintSet2Flag;
            constraintSet2FlagFlg = true;
        }

        /// <summary>
        /// 获取该成员是否存在
        /// </summary>
        public bool IsConstraintSet2FlagFlg()
        {
            return constraintSet2FlagFlg;
        }

        /// <summary>
        /// 获取属性：avcCompatibleFlags
        /// </summary>
        public Byte GetAvcCompatibleFlags()
        {
            // Returns the raw byte stored by SetAvcCompatibleFlags, or 0 if it was never called.
            return avcCompatibleFlags;
        }

        /// <summary>
        /// 设置属性值 ：avcCompatibleFlags
        /// </summary>
        /// <param name="avcCompatibleFlags">Byte类型：avcCompatibleFlags</param>
        public void SetAvcCompatibleFlags(Byte avcCompatibleFlags)
        {
            // The whole byte is stored as given, and no bits are masked or checked.
            this.avcCompatibleFlags = avcCompatibleFlags;
            avcCompatibleFlagsFlg = true;
        }

        /// <summary>
        /// 获取该成员是否存在
        /// </summary>
        public bool IsAvcCompatibleFlagsFlg()
        {
            return avcCompatibleFlagsFlg;
        }

        /// <summary>
        /// 获取属性：avcStillPresent
        /// </summary>
        public Boolean GetAvcStillPresent()
        {
            return avcStillPresent;
        }

        /// <summary>
        /// 设置属性值 ：avcStillPresent
        /// </summary>
        /// <param name="avcStillPresent">Boolean类型：avcStillPresent</param>
        public void SetAvcStillPresent(Boolean avcStillPresent)
        {
            // As with the constraint flags, calling this with false still marks avcStillPresent as
            // present.
            this.avcStillPresent = avcStillPresent;
            avcStillPresentFlg = true;
        }

        /// <summary>
        /// 获取该成员是否存在
        /// </summary>
        public bool IsAvcStillPresentFlg()
        {
            return avcStillPresentFlg;
        }

        /// <summary>
        /// 获取属性：avc24HourPictureFlag
        /// </summary>
        public Boolean GetAvc24HourPictureFlag()
        {
            return avc24HourPictureFlag;
        }

        /// <summary>
        /// 设置属性值 ：avc24HourPictureFlag
        /// </summary>
        /// <param name="avc24HourPictureFlag">Boolean类型：avc24HourPictureFlag</param>
        public void SetAvc24HourPictureFlag(Boolean avc24HourPictureFlag)
        {
            this.avc24HourPictureFlag = avc24HourPictureFlag;
            avc24HourPictureFlagFlg = true;
        }

        /// <summary>
        /// 判断该成员是否存在
        /// </summary>
        public bool IsAvc24HourPictureFlagFlg()
        {
            // Reports whether SetAvc24HourPictureFlag has been called at least once on this
            // object.
            return avc24HourPictureFlagFlg;
        }
        # endregion
    }
}
