/*
 * Describes one elementary stream entry: a PID, a 64-bit presentation start time, two input file
 * names and a read/write buffer size. The three numeric values each have a presence flag raised by
 * their setter. The two file names use null for absence and are limited to 512 characters.
 * StcSequence collects instances of this class in its list through SetEsDataTs.
 */
using System;

namespace QuareTor.Xml.MuxMaker
{
    /// <summary>
    /// 文件名：EsDataTs.cs
    /// 文件功能描述：关于Clpi文件定义EsDataTs类
    /// </summary>
    public class EsDataTs
    {
        #region 私有变量

        /// <summary>
        /// UInt16 allows values up to 65535, and SetStreamPid enforces no narrower range.
        /// </summary>
        private UInt16              streamPid;          // 流Pid
        private UInt64              streamPresentationStartTime; // 流插播起始时间
        private string              vesInputFilename;   // ves输入文件名
        private string              muiInputFilename;   // mui输入文件名
        /// <summary>
        /// Stored as given, including 0; nothing here allocates a buffer of this size.
        /// </summary>
        private UInt32              esDataRwBufferSize; // 原始数据读/写文件缓冲器的字节数
        private Boolean             streamPidFlg;           // 是否存在streamPid属性标志
        private Boolean             streamPresentationStartTimeFlg;           // 是否存在streamPresentationStartTime属性标志
        private Boolean             esDataRwBufferSizeFlg;      // 是否存在原始数据读/写文件缓冲器的字节数属性标志
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public EsDataTs()
        {
            // The explicit null matches the string default and marks both file names as absent,
            // since they have no presence flags.
            vesInputFilename = null;
            muiInputFilename = null;
            streamPidFlg = false;
            streamPresentationStartTimeFlg = false;
            esDataRwBufferSizeFlg = false;
        }

        #region [公有方法接口]

        /// <summary>
        /// 获取属性值：streamPid
        /// </summary>
        public UInt16 GetStreamPid()
        {
            return streamPid;
        }

        /// <summary>
        /// 设置属性值：streamPid
        /// </summary>
        /// <param name="streamPid">UInt16类型：streamPid</param>
        public void SetStreamPid(UInt16 streamPid)
        {
            this.streamPid = streamPid;
            streamPidFlg = true;
        }

        /// <summary>
        /// 取得streamPid是否存在标志
        /// </summary>
        public bool IsStreamPid()
        {
            // Despite the missing Flg suffix, this returns the presence flag, not the PID.
            return streamPidFlg;
        }

        /// <summary>
        /// 取得属性值：streamPresentationStartTime
        /// </summary>
        public UInt64 GetStreamPresentationStartTime()
        {
            return streamPresentationStartTime;
        }

        /// <summary>
        /// 设置属性值：streamPresentationStartTime
        /// </summary>
        /// <param name="streamPresentationStartTime">UInt64类型：streamPresentationStartTime</param>
        public void SetStreamPresentationStartTime(UInt64 streamPresentationStartTime)
        {
            // No ordering against other times is checked, and any UInt64 is stored.
            this.streamPresentationStartTime = streamPresentationStartTime;
            streamPresentationStartTimeFlg = true;
        }

        /// <summary>
        /// 取得streamPresentationStartTime是否存在标志
        /// </summary>
        public bool IsStreamPresentationStartTime()
        {
            // Returns whether a start time was set, not the time itself.
            return streamPresentationStartTimeFlg;
        }

        /// <summary>
        /// 取得属性值：vesInputFilename
        /// </summary>
        public string GetVesInputFilename()
        {
            return vesInputFilename;
        }

        /// <summary>
        /// 设置属性值：vesInputFilename
        /// </summary>
        /// <param name="vesInputFilename">String类型：vesInputFilename</param>
        /// <returns>bool类型：成功；true 失败；false</returns>
        public bool SetVesInputFilename(string vesInputFilename)
        {
            Boolean ret = true;
            // Null clears the name and succeeds before Length is read.
            if (null == vesInputFilename)
            {
                this.vesInputFilename = null;
                return ret;
            }
            // The bound is inclusive: a 512-character path is accepted, while 513 returns false
            // and keeps the earlier value. An empty string passes.
            if (vesInputFilename.Length <= 512)
            {
                this.vesInputFilename = vesInputFilename;
            }
            else
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// 取得属性值：muiInputFilename
        /// </summary>
        public string GetMuiInputFilename()
        {
            return muiInputFilename;
        }

        /// <summary>
        /// 设置属性值：muiInputFilename
        /// </summary>
        /// <param name="muiInputFilename">String类型：muiInputFilename</param>
        /// <returns>bool类型：成功；true 失败；false</returns>
        public bool SetMuiInputFilename(string muiInputFilename)
        {
            Boolean ret = true;
            if (null == muiInputFilename)
            {
                this.muiInputFilename = null;
                return ret;
            }
            // Follows the same rule as the ves name: null clears, lengths 0 through 512 are
            // stored, and longer strings are refused with false.
            if (muiInputFilename.Length <= 512)
            {
                this.muiInputFilename = muiInputFilename;
            }
            else
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// 取得属性值：esDataRwBufferSize
        /// </summary>
        public UInt32 GetEsDataRwBufferSize()
        {
            return esDataRwBufferSize;
        }

        /// <summary>
        /// 设置属性值：esDataRwBufferSize
        /// </summary>
        /// <param name="esDataRwBufferSize">UInt32类型：esDataRwBufferSize</param>
        public void SetEsDataRwBufferSize(UInt32 esDataRwBufferSize)
        {
            this.esDataRwBufferSize = esDataRwBufferSize;
            // Raised even for 0, so a size of 0 that was explicitly set is reported as present.
            esDataRwBufferSizeFlg = true;
        }

        /// <summary>
        /// 取得esDataRwBufferSize是否存在标志
        /// </summary>
        public bool IsEsDataRwBufferSizeFlg()
        {
            return esDataRwBufferSizeFlg;
        }
        # endregion // 公有方法
    }
}
