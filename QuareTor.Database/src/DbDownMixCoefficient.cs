/*
 * Models a down-mix coefficient table as three nested levels. The top object keeps a list of
 * DbCoefficientEntry, each entry keeps a stream index byte and a list of DbCoefficientInfo, and
 * each info holds four byte values for left and right mix phase and down-mix coefficient. Lists
 * are created empty in the constructors and grow through Add methods, or are replaced whole by the
 * Set...List methods. Byte values carry a presence flag that only their setter raises.
 */
using System;

using QuareTor.Common;
using QuareTor.Common.Error;

using System.Collections;

namespace QuareTor.Database
{
    /// <summary>
    /// The base constructor receives a fixed code, and the list below is this class's only own
    /// state.
    /// </summary>
    public class DbDownMixCoefficient : DbPLSubordinate
    {
        // メンバ変数
        private ArrayList m_coefficientEntryList;


        public DbDownMixCoefficient()
            : base(45)
        {
            // Allocated at construction so AddCoefficientEntry works on a fresh object without a
            // prior SetCoefficientEntryList.
            m_coefficientEntryList = new ArrayList();
        }

        /// <summary>
        /// 「CoefficientEntryリスト」を返す
        /// </summary>
        /// <returns>[Outputs]「CoefficientEntryリスト」を返す</returns>
        public ArrayList GetCoefficientEntryList()
        {
            // Returns the live list; callers iterating it see entries in the order they were
            // added.
            return m_coefficientEntryList;
        }


        /// <summary>
        /// 「CoefficientEntryリスト」を設定する
        /// </summary>
        /// <param name="coefficientEntryList">[Inputs]設定値</param>
        public void SetCoefficientEntryList(ArrayList coefficientEntryList)
        {
            // Takes the caller's ArrayList as is, without copying or type checks, so elements that
            // are not DbCoefficientEntry can end up in the list. Passing null makes a later
            // AddCoefficientEntry throw NullReferenceException.
            m_coefficientEntryList = coefficientEntryList;
        }


        /// <summary>
        /// 「CoefficientEntry」を追加する
        /// </summary>
        /// <param name="entry">[Inputs]設定値</param>
        public void AddCoefficientEntry(DbCoefficientEntry entry)
        {
            // Appends at the end; the same entry can be added twice and then appears twice.
            m_coefficientEntryList.Add(entry);
        }
    }

    /// <summary>
    /// Pairs one RefToStreamIndex byte with a list of DbCoefficientInfo objects. The list has no
    /// flag, so empty and never-filled look alike.
    /// </summary>
    public class DbCoefficientEntry
    {

        private ArrayList m_coefficientInfoList;
        /// <summary>
        /// A byte, so the index range is 0 to 255, and the setter takes any byte without further
        /// checks.
        /// </summary>
        private byte m_refToStreamIndex;

        private bool m_refToStreamIndexFlg;

        public DbCoefficientEntry()
        {
            m_refToStreamIndexFlg = false;

            // Created after the flag is cleared. The order of these two lines does not matter,
            // since neither reads the other.
            m_coefficientInfoList = new ArrayList();
        }


        /// <summary>
        /// 「RefToStreamIndex」を返す
        /// </summary>
        /// <returns>[Outputs]「RefToStreamIndex」を返す</returns>
        public byte GetRefToStreamIndex()
        {
            // Returns 0 until SetRefToStreamIndex runs; IsRefToStreamIndexFlg tells whether 0 was
            // stored.
            return m_refToStreamIndex;
        }


        /// <summary>
        /// 「RefToStreamIndex」を設定する
        /// </summary>
        /// <param name="refToStreamIndex">[Inputs]設定値</param>
        public void SetRefToStreamIndex(byte refToStreamIndex)
        {
            m_refToStreamIndex = refToStreamIndex;
            m_refToStreamIndexFlg = true;
        }

        /// <summary>
        /// 「m_refToStreamIndex フラグ」を返す
        /// </summary>
        /// <returns> [Outputs]「m_refToStreamIndex フラグ」</returns>
        public Boolean IsRefToStreamIndexFlg()
        {
            return m_refToStreamIndexFlg;
        }


        /// <summary>
        /// 「CoefficientInfoリスト」を返す
        /// </summary>
        /// <returns>[Outputs]「CoefficientInfoリスト」を返す</returns>
        public ArrayList GetCoefficientInfoList()
        {
            return m_coefficientInfoList;
        }


        /// <summary>
        /// 「CoefficientInfoリスト」を設定する
        /// </summary>
        /// <param name="coefficientInfoList">[Inputs]設定値</param>
        public void SetCoefficientInfoList(ArrayList coefficientInfoList)
        {
            // Stores the given list reference, so the same sharing and null rules as
            // SetCoefficientEntryList apply.
            m_coefficientInfoList = coefficientInfoList;
        }


        /// <summary>
        /// 「CoefficientInfo」を追加する
        /// </summary>
        /// <param name="info">[Inputs]設定値</param>
        public void AddCoefficientInfo(DbCoefficientInfo info)
        {
            m_coefficientInfoList.Add(info);
        }
    }

    /// <summary>
    /// Holds four independent byte values, each 0 to 255 with its own flag. Setting the left value
    /// says nothing about the right one, so a reader must check all four flags.
    /// </summary>
    public class DbCoefficientInfo
    {
        private byte m_mixPhaseLeft;
        private byte m_mixPhaseRight;
        private byte m_downMixCoefficientLeft;
        private byte m_downMixCoefficientRight;

        private Boolean m_mixPhaseLeftFlg;
        private Boolean m_mixPhaseRightFlg;
        private Boolean m_downMixCoefficientLeftFlg;
        private Boolean m_downMixCoefficientRightFlg;


        public DbCoefficientInfo()
        {
            m_mixPhaseLeftFlg = false;
            m_mixPhaseRightFlg = false;
            m_downMixCoefficientLeftFlg = false;
            m_downMixCoefficientRightFlg = false;
        }

        /// <summary>
        /// 「MixPhaseLeft」を返す
        /// </summary>
        /// <returns>[Outputs]「MixPhaseLeft」を返す</returns>
        public byte GetMixPhaseLeft()
        {
            return m_mixPhaseLeft;
        }


        /// <summary>
        /// 「MixPhaseLeft」を設定する
        /// </summary>
        /// <param name="mixPhaseLeft">[Inputs]設定値</param>
        public void SetMixPhaseLeft(byte mixPhaseLeft)
        {
            // Stores the value and raises its flag, so SetMixPhaseLeft(0) still counts as set.
            m_mixPhaseLeft = mixPhaseLeft;
            m_mixPhaseLeftFlg = true;
        }

        /// <summary>
        /// 「m_mixPhaseLeft フラグ」を返す
        /// </summary>
        /// <returns> [Outputs]「m_mixPhaseLeft フラグ」</returns>
        public Boolean IsMixPhaseLeftFlg()
        {
            return m_mixPhaseLeftFlg;
        }




        /// <summary>
        /// 「MixPhaseRight」を返す
        /// </summary>
        /// <returns>[Outputs]「MixPhaseRight」を返す</returns>
        public byte GetMixPhaseRight()
        {
            return m_mixPhaseRight;
        }


        /// <summary>
        /// 「MixPhaseRight」を設定する
        /// </summary>
        /// <param name="mixPhaseRight">[Inputs]設定値</param>
        public void SetMixPhaseRight(byte mixPhaseRight)
        {
            m_mixPhaseRight = mixPhaseRight;
            m_mixPhaseRightFlg = true;
        }

        /// <summary>
        /// 「m_mixPhaseRight フラグ」を返す
        /// </summary>
        /// <returns> [Outputs]「m_mixPhaseRight フラグ」</returns>
        public Boolean IsMixPhaseRightFlg()
        {
            return m_mixPhaseRightFlg;
        }




        /// <summary>
        /// 「DownMixCoefficientLeft」を返す
        /// </summary>
        /// <returns>[Outputs]「DownMixCoefficientLeft」を返す</returns>
        public byte GetDownMixCoefficientLeft()
        {
            // Returns 0 before SetDownMixCoefficientLeft runs; the flag query below is the only
            // way to tell.
            return m_downMixCoefficientLeft;
        }


        /// <summary>
        /// 「DownMixCoefficientLeft」を設定する
        /// </summary>
        /// <param name="downMixCoefficientLeft">[Inputs]設定値</param>
        public void SetDownMixCoefficientLeft(byte downMixCoefficientLeft)
        {
            m_downMixCoefficientLeft = downMixCoefficientLeft;
            m_downMixCoefficientLeftFlg = true;
        }

        /// <summary>
        /// 「m_downMixCoefficientLeft フラグ」を返す
        /// </summary>
        /// <returns> [Outputs]「m_downMixCoefficientLeft フラグ」</returns>
        public Boolean IsDownMixCoefficientLeftFlg()
        {
            return m_downMixCoefficientLeftFlg;
        }






        /// <summary>
        /// 「DownMixCoefficientRight」を返す
        /// </summary>
        /// <returns>[Outputs]「DownMixCoefficientRight」を返す</returns>
        public byte GetDownMixCoefficientRight()
        {
            return m_downMixCoefficientRight;
        }


        /// <summary>
        /// 「DownMixCoefficientRight」を設定する
        /// </summary>
        /// <param name="downMixCoefficientRight">[Inputs]設定値</param>
        public void SetDownMixCoefficientRight(byte downMixCoefficientRight)
        {
            m_downMixCoefficientRight = downMixCoefficientRight;
            m_downMixCoefficientRightFlg = true;
        }

        /// <summary>
        /// 「m_downMixCoefficientRight フラグ」を返す
        /// </summary>
        /// <returns> [Outputs]「m_downMixCoefficientRight フラグ」</returns>
        public Boolean IsDownMixCoefficientRightFlg()
        {
            return m_downMixCoefficientRightFlg;
        }


    }

}
