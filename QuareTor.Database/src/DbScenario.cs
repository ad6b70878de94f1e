/*
 * Defines an abstract base for scenario entries: a BD id, a MoIdRef value, an index object type
 * and two title playback type bytes, each with a protected presence flag raised by its setter.
 * DbFirstPlayback and DbTopMenu add no members of their own and differ only in the code they pass
 * to the base constructor, so both carry the same attributes.
 */
using System;

using QuareTor.Common;
using QuareTor.Common.Error;

namespace QuareTor.Database
{
    /// <summary>
    /// ScenarioBaseクラス
    /// </summary>
    public abstract class ScenarioBase : DbDataObjectBase
    {
        // メンバ変数
        protected int m_bdId;
        /// <summary>
        /// Fields are protected, so a subclass can write them directly. Doing that bypasses the
        /// setters and leaves the matching flag unchanged.
        /// </summary>
        protected long m_moIdRef;
        protected byte m_indexObjectType;

        /// <summary>
        /// Two separate playback type bytes are kept, with separate flags; setting one leaves the
        /// other and its flag untouched.
        /// </summary>
        protected byte m_hdmvTitlePlaybackType;
        protected byte m_bdjTitlePlaybackType;

        // Flg on means the attribute is set.
        protected Boolean m_bdIdFlg;
        protected Boolean m_moIdRefFlg;
        protected Boolean m_indexObjectTypeFlg;
        protected Boolean m_hdmvTitlePlaybackTypeFlg;
        protected Boolean m_bdjTitlePlaybackTypeFlg;

        //コンストラクタ
        public ScenarioBase(byte dataObjectType)
            : base(dataObjectType)
        {
            // Only the flags are reset here; the values themselves stay at their defaults of 0
            // until a setter runs.
            m_moIdRefFlg = false;
            m_bdIdFlg = false;
            m_indexObjectTypeFlg = false;
            m_hdmvTitlePlaybackTypeFlg = false;
            m_bdjTitlePlaybackTypeFlg = false;
        }


        /// <summary>
        /// メンバ値としてMoIdRefを返す
        /// </summary>
        /// <returns>[Outputs]メンバ値としてMoIdRefを返す</returns>
        public long GetMoIdRef()
        {
            // Returns 0 until SetMoIdRef runs; check IsMoIdRefFlg before treating 0 as a stored
            // reference.
            return m_moIdRef;
        }

        /// <summary>
        /// メンバ値としてMoIdRefを設定する
        /// </summary>
        /// <param name="moId">[Inputs]設定値</param>
        public void SetMoIdRef(long moId)
        {
            // Overwrites any earlier reference and raises the flag, with no check that the id
            // exists.
            m_moIdRef = moId;
            m_moIdRefFlg = true;

        }

        /// <summary>
        /// メンバ値としてMoIdRefフラグを返す
        /// </summary>
        /// <returns>[Outputs]メンバ値としてMoIdRefフラグを返す</returns>
        public Boolean IsMoIdRefFlg()
        {
            // Flag query only; it does not say whether the referenced object exists.
            return m_moIdRefFlg;
        }




        /// <summary>
        /// メンバ値としてBdIdを返す
        /// </summary>
        /// <returns>[Outputs]メンバ値としてBdIdを返す</returns>
        public int GetBdId()
        {
            return m_bdId;
        }

        /// <summary>
        /// メンバ値としてBdIdを設定する
        /// </summary>
        /// <param name="bdId">[Inputs]設定値</param>
        public bool SetBdId(int bdId)
        {
            // Accepts any int. The method always returns true, so its result cannot signal a
            // rejected value.
            m_bdId = bdId;
            m_bdIdFlg = true;
            return true;
        }

        /// <summary>
        /// メンバ値としてBdIdフラグを返す
        /// </summary>
        /// <returns>[Outputs]メンバ値としてBdIdフラグを返す</returns>
        public Boolean IsBdIdFlg()
        {
            return m_bdIdFlg;
        }

        /// <summary>
        /// 「IndexObjectType」を返す
        /// </summary>
        /// <returns>[Outputs]「IndexObjectType」を返す</returns>
        public byte GetIndexObjectType()
        {
            // Returns 0 before SetIndexObjectType runs; IsIndexObjectTypeFlg separates this
            // default from a stored 0.
            return m_indexObjectType;
        }


        /// <summary>
        /// 「IndexObjectType」を設定する
        /// </summary>
        /// <param name="indexObjectType">[Inputs]設定値</param>
        public void SetIndexObjectType(byte indexObjectType)
        {
            // Stores any byte from 0 to 255 without validation.
            m_indexObjectType = indexObjectType;
            m_indexObjectTypeFlg = true;
        }

        /// <summary>
        /// 「m_indexObjectType フラグ」を返す
        /// </summary>
        /// <returns> [Outputs]「m_indexObjectType フラグ」</returns>
        public Boolean IsIndexObjectTypeFlg()
        {
            return m_indexObjectTypeFlg;
        }


        /// <summary>
        /// 「HdmvTitlePlaybackType」を返す
        /// </summary>
        /// <returns>[Outputs]「HdmvTitlePlaybackType」を返す</returns>
        public byte GetHdmvTitlePlaybackType()
        {
            return m_hdmvTitlePlaybackType;
        }


        /// <summary>
        /// 「HdmvTitlePlaybackType」を設定する
        /// </summary>
        /// <param name="hdmvTitlePlaybackType">[Inputs]設定値</param>
        public void SetHdmvTitlePlaybackType(byte hdmvTitlePlaybackType)
        {
            // Raises only the HDMV flag; BdjTitlePlaybackType and its flag are not touched.
            m_hdmvTitlePlaybackType = hdmvTitlePlaybackType;
            m_hdmvTitlePlaybackTypeFlg = true;
        }

        /// <summary>
        /// 「m_hdmvTitlePlaybackType フラグ」を返す
        /// </summary>
        /// <returns> [Outputs]「m_hdmvTitlePlaybackType フラグ」</returns>
        public Boolean IsHdmvTitlePlaybackTypeFlg()
        {
            return m_hdmvTitlePlaybackTypeFlg;
        }


        /// <summary>
        /// 「BdjTitlePlaybackType」を返す
        /// </summary>
        /// <returns>[Outputs]「BdjTitlePlaybackType」を返す</returns>
        public byte GetBdjTitlePlaybackType()
        {
            return m_bdjTitlePlaybackType;
        }


        /// <summary>
        /// 「BdjTitlePlaybackType」を設定する
        /// </summary>
        /// <param name="bdjTitlePlaybackType">[Inputs]設定値</param>
        public void SetBdjTitlePlaybackType(byte bdjTitlePlaybackType)
        {
            // Same pattern for the Bdj value: any byte is stored and only
            // m_bdjTitlePlaybackTypeFlg is raised.
            m_bdjTitlePlaybackType = bdjTitlePlaybackType;
            m_bdjTitlePlaybackTypeFlg = true;
        }

        /// <summary>
        /// 「m_bdjTitlePlaybackType フラグ」を返す
        /// </summary>
        /// <returns> [Outputs]「m_bdjTitlePlaybackType フラグ」</returns>
        public Boolean IsBdjTitlePlaybackTypeFlg()
        {
            return m_bdjTitlePlaybackTypeFlg;
        }

    }

    /// <summary>
    /// ファーストプレイバック用クラス
    /// </summary>
    public class DbFirstPlayback : ScenarioBase
    {

        // コンストラクタ
        public DbFirstPlayback()
            : base(39)
        {
        }
    }

    /// <summary>
    /// トップメニュー用クラス
    /// </summary>
    public class DbTopMenu : ScenarioBase
    {

        // コンストラクタ
        public DbTopMenu()
            : base(40)
        {
        }
    }

}
