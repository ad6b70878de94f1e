using System;
using System.Collections.Generic;

namespace QuareTor.Common
{
    /// <summary>
    /// Internal GPR Information
    /// </summary>
    public class SystemGprInf
    {
        // GPR ID on PSR registers
        public const int SYS_GPRID_SK_PLAYLIST = 4091;		// SK_PlayList
        /// <summary>
        /// The reserved IDs run 4091 to 4095 with no gaps; a new reserved register needs an ID
        /// outside this range and a new entry in DefineReservedGpr.
        /// </summary>
        public const int SYS_GPRID_IS_CHAP_JMP = 4092;          // IsChapJump
        public const int SYS_GPRID_CHAP_MO       = 4093;		// ChapMO
        public const int SYS_GPRID_CHAP_PL       = 4094;		// ChapPL
        public const int SYS_GPRID_CHAP_PLMARK = 4095;		// ChapPlMark

        // Reserved GPR names
        public const string SYS_GPRNAME_SK_PLAYLIST = "SK_PlayList";		// SK_PlayList
        public const string SYS_GPRNAME_IS_CHAP_JMP = "IsChapJump";          // IsChapJump
        public const string SYS_GPRNAME_CHAP_MO = "ChapMO";		// ChapMO
        public const string SYS_GPRNAME_CHAP_PL = "ChapPL";		// ChapPL
        /// <summary>
        /// The name uses "PLMark" while the trailing comment says "PlMark"; the string value is
        /// what gets compared, so keep it as written.
        /// </summary>
        public const string SYS_GPRNAME_CHAP_PLMARK = "ChapPLMark";		// ChapPlMark

        // Boolean
        public const int TRUE  = 1;
        public const int FALSE = 0;

        private ReservedGpr[] m_reservedGpr;

        public SystemGprInf()
        {
            DefineReservedGpr();
        }

        /// <summary>
        /// Reserved GPR's Information
        /// </summary>
        public struct ReservedGpr
        {
            public int    gprID;
            public string gprName;
            public string gprMemo;
        }

        /// <summary>
        /// Get Reserved Gpr Infomation Table
        /// </summary>
        /// <returns>Reserved Gpr List</returns>
        public ReservedGpr[] GetReservedGpr()
        {
            // The internal array itself is returned, so a caller writing to an element changes
            // this instance's table.
            return m_reservedGpr;
        }

        /// <summary>
        /// 内部使用GPRの定義
        /// </summary>
        private void DefineReservedGpr()
        {
            // Five entries, one per reserved GPR constant; the array is rebuilt per instance, so a
            // caller that changes an element only changes its own copy of the table.
            m_reservedGpr = new ReservedGpr[5];

            // 1. IsChapJump
            m_reservedGpr[0].gprID  = SYS_GPRID_IS_CHAP_JMP;
            m_reservedGpr[0].gprName = SYS_GPRNAME_IS_CHAP_JMP;
            m_reservedGpr[0].gprMemo = "";

            // 2. ChapMO: A temporary GPR used while executing an MovieObject.
            // チャプターの再生時にどのＭＯを実行していたかを保存するGPR
            m_reservedGpr[1].gprID  = SYS_GPRID_CHAP_MO;
            m_reservedGpr[1].gprName = SYS_GPRNAME_CHAP_MO;
            m_reservedGpr[1].gprMemo = "";

            // 3. ChapPL: A temporary GPR used while executing an PlayList.
            // チャプターの再生時にどのPLを実行していたかを保存するGPR
            m_reservedGpr[2].gprID  = SYS_GPRID_CHAP_PL;
            m_reservedGpr[2].gprName = SYS_GPRNAME_CHAP_PL;
            m_reservedGpr[2].gprMemo = "";

            // 4. ChapPLMark: A temporary GPR used while executing an PlayList.
            // チャプターの再生時にどのPLMarkを実行していたかをを保存するGPR
            m_reservedGpr[3].gprID  = SYS_GPRID_CHAP_PLMARK;
            m_reservedGpr[3].gprName = SYS_GPRNAME_CHAP_PLMARK;
            m_reservedGpr[3].gprMemo = "";

            // 5. SK_PlayList: A temporary GPR used while executing an PlayList
            // この値は直接使用されないが、他の目的と重複しないよう宣言している。
            m_reservedGpr[4].gprID  = SYS_GPRID_SK_PLAYLIST;
            m_reservedGpr[4].gprName = SYS_GPRNAME_SK_PLAYLIST;
            m_reservedGpr[4].gprMemo = "";


        }
    }
}
