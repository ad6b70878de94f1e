/*
 * Holds a starting source packet count and a program map PID, each with a presence flag. Unlike
 * the other classes here, the constructor gives both values defaults (0 and 256) and marks both as
 * present, so a fresh object reports them as set without any setter call.
 */
using System;
using System.Security.Cryptography;
using System.Xml;

namespace QuareTor.Xml.MuxMaker
{
    /// <summary>
    /// 文件名：ProgramSequences.cs
    /// 文件功能描述：关于Clpi文件定义ProgramSequences类
    /// </summary>
    public class ProgramSequences
    {
        #region 私有变量

        private UInt64              spnProgramSequenceStart;        // 源数据分组计数(SPN)开始
        private UInt16              programMapPid;                  // 节目描述表pid
        private Boolean             spnProgramSequenceStartFlg;     // 是否存在源数据分组计数开始属性标志
        private Boolean             programMapPidFlg;               // 是否存在节目描述表pid属性标志
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public ProgramSequences()
        {
            // Defaults are treated as supplied values: IsProgramMapPidFlg returns true and
            // GetProgramMapPid returns 256 even if SetProgramMapPid is never called.
            spnProgramSequenceStart = 0;
            programMapPid = 256;
            spnProgramSequenceStartFlg = true;
            programMapPidFlg = true;
        }

        #region [公有方法接口]

        /// <summary>
        /// 获取属性值：spnProgramSequenceStart
        /// </summary>
        /// <returns>UInt64类型：属性spnProgramSequenceStart的值</returns>
        public UInt64 GetSpnProgramSequenceStart()
        {
            return spnProgramSequenceStart;
        }

        /// <summary>
        /// 设置属性值：spnProgramSequenceStart的值
        /// </summary>
        /// <param name="spnProgramSequenceStart">UInt64类型：spnProgramSequenceStart</param>
        public void SetSpnProgramSequenceStart(UInt64 spnProgramSequenceStart)
        {
            // Overwrites the default 0, and any UInt64 is accepted.
            this.spnProgramSequenceStart = spnProgramSequenceStart;
            spnProgramSequenceStartFlg = true;
        }

        /// <summary>
        /// 获取属性spnProgramSequenceStart是否存在
        /// </summary>
        public bool IsSpnProgramSequenceStartFlg()
        {
            // Returns true for every instance, since the constructor raises the flag and nothing
            // here lowers it.
            return spnProgramSequenceStartFlg;
        }

        /// <summary>
        /// 获取属性programMapPid值
        /// </summary>
        /// <returns>UInt16类型：属性节目描述表Pid的值</returns>
        public UInt16 GetProgramMapPid()
        {
            // Returns 256 until replaced.
            return programMapPid;
        }

        /// <summary>
        /// 设置属性值：programMapPid值
        /// </summary>
        /// <param name="programMapPid">UInt16类型：programMapPid</param>
        public void SetProgramMapPid(UInt16 programMapPid)
        {
            // Replaces the default 256; values up to 65535 fit in the UInt16.
            this.programMapPid = programMapPid;
            programMapPidFlg = true;
        }

        /// <summary>
        /// 取programMapPid属性是否存在
        /// </summary>
        /// <returns>Boolean类型：属性programMapPid是否存在标志值</returns>
        public bool IsProgramMapPidFlg()
        {
            return programMapPidFlg;
        }
        # endregion [公有方法接口]
    }
}
