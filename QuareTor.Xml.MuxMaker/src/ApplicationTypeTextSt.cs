/*
 * Collects font file names that are exactly five characters long in a list, and returns false for
 * any other input; the list is created in the constructor and handed out by reference.
 */
using System;

namespace QuareTor.Xml.MuxMaker
{
    /// <summary>
    /// 文件名：ApplicationTypeTextSt.cs
    /// 文件功能描述：关于XMLApplicationTypeTextSt的定义
    /// </summary>
    public class ApplicationTypeTextSt
    {
        #region 私有变量

        /// <summary>
        /// Keeps accepted names in the order they were added, and duplicates stay because Add does
        /// no lookup.
        /// </summary>
        private System.Collections.ArrayList m_fontFileNameList;                       //字体文件名列表
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public ApplicationTypeTextSt()
        {
            m_fontFileNameList = new System.Collections.ArrayList();
        }

        #region 公有方法

        /// <summary>
        /// 添加字体文件名
        /// </summary>
        /// <param name="fontFileName">String类型：字体文件名</param>
        /// <returns>bool类型：成功；true 失败；false</returns>
        public bool SetFontFileName(string fontFileName)
        {
            Boolean ret = true;
            // Null is refused before Length is read, since reading Length on null would throw. For
            // example, "abcde" is added, while "abcd" returns false and leaves the list unchanged.
            if (null == fontFileName)
            {
                return false;
            }
            if (fontFileName.Length == 5)
            {
                m_fontFileNameList.Add(fontFileName);
            }
            else
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// 取得字体文件名列表
        /// </summary>
        public System.Collections.ArrayList GetFontFileNameList()
        {
            // Returns the live list, so callers that add or remove items change this object's
            // contents.
            return m_fontFileNameList;
        }
        # endregion
    }
}
