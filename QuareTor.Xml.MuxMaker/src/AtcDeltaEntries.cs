/*
 * Holds a following clip file name, a codec identifier string and an optional 64-bit end time,
 * with a flag that records whether the end time was ever set. The constructor starts the
 * identifier at "M2TS" and the file name at null. The string setters accept null to clear a value;
 * on a wrong length they return false and keep the old value.
 */
using System;

namespace QuareTor.Xml.MuxMaker
{
    /// <summary>
    /// 文件名：AtcDeltaEntries.cs
    /// 文件功能描述：关于Clpi文件定义AtcDeltaEntries类
    /// </summary>
    public class AtcDeltaEntries
    {
        #region 私有变量

        private string    followingClipInformationFileName;              // 后环文件名
        private string    clipCodecIdentifier;                          // 剪辑编解码标识
        private UInt64    m_presentationEndTime27MHz;                   // 演示结束时间 27MHz
        /// <summary>
        /// Stays false until SetPresentationEndTime27MHz runs, so readers can tell a stored 0 from
        /// a value that was never given.
        /// </summary>
        private Boolean   m_presentationEndTime27MHzFlg;                // 演示结束时间是否存在
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public AtcDeltaEntries()
        {
            clipCodecIdentifier = "M2TS";
            followingClipInformationFileName = null;
            m_presentationEndTime27MHzFlg = false;
        }

        #region 公有方法

        /// <summary>
        /// 取得属性值：FollowingClipInformationFileName
        /// </summary>
        public string GetFollowingClipInformationFileName()
        {
            return followingClipInformationFileName;
        }

        /// <summary>
        /// 设置属性值：FollowingClipInformationFileName
        /// </summary>
        /// <param name="followingClipInformationFileName">String类型：FollowingClipInformationFileName</param>
        /// <returns>bool类型：成功；true 失败；false</returns>
        public bool SetFollowingClipInformationFileName(string followingClipInformationFileName)
        {
            Boolean ret = true;
            // Null clears the field and still reports success. Only a five-character name replaces
            // it: "00002" is kept, while "0002" returns false.
            if(null == followingClipInformationFileName)
            {
                this.followingClipInformationFileName = null;
            }
            else if(5 == followingClipInformationFileName.Length)
            {
                this.followingClipInformationFileName = followingClipInformationFileName;
            }
            else
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// 取得属性值：clipCodecIdentifier
        /// </summary>
        public string GetClipCodecIdentifier()
        {
            return clipCodecIdentifier;
        }

        /// <summary>
        /// 设置属性值：clipCodecIdentifier
        /// </summary>
        /// <param name="clipCodecIdentifier">String类型：clipCodecIdentifier</param>
        /// <returns>bool类型：成功；true 失败；false</returns>
        public bool SetClipCodecIdentifier(string clipCodecIdentifier)
        {
            Boolean ret = true;
            // Uses the same pattern with a length of four. A four-character string such as the
            // default is accepted; any other non-null length returns false and keeps the current
            // identifier.
            if(null == clipCodecIdentifier)
            {
                this.clipCodecIdentifier = null;
            }
            else if(4 == clipCodecIdentifier.Length)
            {
                this.clipCodecIdentifier = clipCodecIdentifier;
            }
            else
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// 取得属性值：presentationEndTime27MHz
        /// </summary>
        public UInt64 GetPresentationEndTime27MHz()
        {
            return m_presentationEndTime27MHz;
        }

        /// <summary>
        /// 设置属性值：presentationEndTime27MHz
        /// </summary>
        /// <param name="presentationEndTime27MHz">UInt64类型：presentationEndTime27MHz</param>
        public void SetPresentationEndTime27MHz(UInt64 presentationEndTime27MHz)
        {
            m_presentationEndTime27MHz = presentationEndTime27MHz;
            // Once set, the flag cannot be cleared through these methods, and setting again only
            // overwrites the value.
            m_presentationEndTime27MHzFlg = true;
        }

        /// <summary>
        /// 取得presentationEndTime27MHz是否存在标志
        /// </summary>
        public bool IsPresentationEndTime27MHzFlg()
        {
            return m_presentationEndTime27MHzFlg;
        }
        # endregion // 公有方法
    }
}
