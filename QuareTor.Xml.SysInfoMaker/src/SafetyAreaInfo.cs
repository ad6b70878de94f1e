/*
 * Stores two unsigned area values, each paired with a flag that records whether its setter has
 * ever been called.
 */
using System;

namespace QuareTor.Xml.SysInfoMaker
{
    /// <summary>
    /// xml から生成するクラスのため、出力クラスに記述の必要はありません。
    /// </summary>
    public class SafetyAreaInfo
    {
        protected System.UInt32 Title_Area;

        protected System.UInt32 Action_Area;

        /// <summary>
        /// The flags exist because an unset UInt32 field reads as 0, which a caller could not tell
        /// apart from an explicit 0. They start false, and only the matching setter turns each one
        /// true. Nothing here resets them.
        /// </summary>
        protected bool Title_AreaFlg;

        protected bool Action_AreaFlg;

        public SafetyAreaInfo()
        {
            Title_AreaFlg = false;
            Action_AreaFlg = false;
        }
        /// <summary>
        /// SafetyAreaInfo.Title_Areaを写します。
        /// </summary>
        public void SetTitleArea(System.UInt32 in_area)
        {
            Title_Area = in_area;
            Title_AreaFlg = true;
        }
        /// <summary>
        /// SafetyAreaInfo.Action_Areaを写します。
        /// </summary>
        public void SetActionArea(System.UInt32 in_area)
        {
            Action_Area = in_area;
            Action_AreaFlg = true;
        }
        /// <summary>
        /// SafetyAreaInfo.Title_Areaを返します。
        /// </summary>
        public System.UInt32 GetTitleArea()
        {
            // Returns 0 when SetTitleArea was never called, so check IsTitleAreaFlg before
            // trusting a 0.
            return Title_Area;
        }
        /// <summary>
        /// SafetyAreaInfo.Action_Areaを返します。
        /// </summary>
        /// <returns></returns>
        public System.UInt32 GetActionArea()
        {
            // The same rule as GetTitleArea applies, using IsAction_AreaFlg to tell a supplied 0
            // from an unset field.
            return Action_Area;
        }

        /// <summary>
        /// Title_Areaが設定された場合に trueを返します。
        /// </summary>
        /// <returns></returns>
        public bool IsTitleAreaFlg()
        {
            return Title_AreaFlg;
        }

        /// <summary>
        /// Action_Areaが設定された場合に trueを返します。
        /// </summary>
        /// <returns></returns>
        public bool IsAction_AreaFlg()
        {
            return Action_AreaFlg;
        }
    }
}
