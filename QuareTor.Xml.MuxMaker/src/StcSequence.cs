/*
 * Holds three 64-bit values (a start count and presentation start and end times), each with a
 * presence flag, plus a growing list of EsDataTs entries. The constructor creates the list,
 * SetEsDataTs appends to it, and GetEsDataTs hands out the same live object, so entries appear in
 * the order they were added.
 */
using System;
using System.Collections;

namespace QuareTor.Xml.MuxMaker
{
    /// <summary>
    /// 文件名：StcSequence.cs
    /// 文件功能描述：关于XMLStcSequence的定义
    /// </summary>
    public class StcSequence
    {
        #region 私有变量

        private UInt64              spnStcStart;            // 源数据分组计数 开始
        private UInt64              presentationStartTime;  // 表示起始时间
        private UInt64              presentationEndTime;    // 表示结束时间
        /// <summary>
        /// Typed as ArrayList, so readers cast each item back to EsDataTs.
        /// </summary>
        private ArrayList           esDataTs;               // 基本流定义
        private Boolean             spnStcStartFlg;         // 是否存在源数据分组计数开始标志
        private Boolean             presentationStartTimeFlg;   // 是否存在表示起始时间标志
        private Boolean             presentationEndTimeFlg;     // 是否存在表示结束时间标志
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public StcSequence()
        {
            // Created here so that SetEsDataTs and GetEsDataTs never deal with a null list.
            esDataTs = new ArrayList();
            spnStcStartFlg = false;
            presentationStartTimeFlg = false;
            presentationEndTimeFlg = false;
        }

        #region 公有方法

        /// <summary>
        /// 获取属性值：spnStcStart
        /// </summary>
        public UInt64 GetSpnStcStart()
        {
            return spnStcStart;
        }

        /// <summary>
        /// 设置属性值：spnStcStart
        /// </summary>
        /// <param name="spnStcStart">UInt64类型：spnStcStart</param>
        public void SetSpnStcStart(UInt64 spnStcStart)
        {
            // Any UInt64 is stored and the flag raised, so a start of 0 reads as present.
            this.spnStcStart = spnStcStart;
            spnStcStartFlg = true;
        }

        /// <summary>
        /// 取得spnStcStart是否存在标志
        /// </summary>
        public bool IsSpnStcStartFlg()
        {
            return spnStcStartFlg;
        }

        /// <summary>
        /// 取得属性值：presentationStartTime
        /// </summary>
        public UInt64 GetPresentationStartTime()
        {
            // Returns 0 until set; IsPresentationStartTimeFlg separates that from an explicit 0.
            return presentationStartTime;
        }

        /// <summary>
        /// 设置属性值：presentationStartTime
        /// </summary>
        /// <param name="presentationStartTime">UInt64类型：presentationStartTime</param>
        public void SetPresentationStartTime(UInt64 presentationStartTime)
        {
            this.presentationStartTime = presentationStartTime;
            presentationStartTimeFlg = true;
        }

        /// <summary>
        /// 取得presentationStartTime是否存在标志
        /// </summary>
        public bool IsPresentationStartTimeFlg()
        {
            return presentationStartTimeFlg;
        }

        /// <summary>
        /// 取得属性值：presentationEndTime
        /// </summary>
        public UInt64 GetPresentationEndTime()
        {
            return presentationEndTime;
        }

        /// <summary>
        /// 设置属性值：presentationEndTime
        /// </summary>
        /// <param name="presentationEndTime">UInt64类型：presentationEndTime</param>
        public void SetPresentationEndTime(UInt64 presentationEndTime)
        {
            // No check compares start and end, so an end time smaller than the start is stored as
            // given.
            this.presentationEndTime = presentationEndTime;
            presentationEndTimeFlg = true;
        }

        /// <summary>
        /// 取得presentationEndTime是否存在标志
        /// </summary>
        public bool IsPresentationEndTimeFlg()
        {
            return presentationEndTimeFlg;
        }

        /// <summary>
        /// 取得esDataTs属性值
        /// </summary>
        public ArrayList GetEsDataTs()
        {
            // Returns the internal list itself, so removing or reordering items through it changes
            // this sequence.
            return esDataTs;
        }

        /// <summary>
        /// 添加属性值：esDataTs
        /// </summary>
        /// <param name="esDataTs">EsDataTs类型：基本流定义</param>
        public void SetEsDataTs(EsDataTs esDataTs)
        {
            // Despite the Set prefix, this appends. Calling it twice with the same object keeps
            // two references to it, and null is added as an entry.
            this.esDataTs.Add(esDataTs);
        }
        # endregion // 公有方法
    }
}
