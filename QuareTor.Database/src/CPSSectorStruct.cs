/*
 * Holds the ROM mark settings for the CPS sector part of a DownloaderConfigInfo: an
 * initialization-vector string, where null means not given, and a boolean switch with its own
 * presence flag. The switch starts true, so readers check IsRomMarkFlagFlg to tell an explicit
 * value from that default.
 */
namespace QuareTor.Database
{
    public class CPSSectorStruct
    {
        #region 宣言

        protected string m_romMarkIV;
        protected bool m_romMarkFlag;
        protected bool m_romMarkFlagFlg;

        #endregion

        #region コンストラクタ

        public CPSSectorStruct()
        {
            m_romMarkIV = null;
            // The value defaults to true, so GetRomMarkFlag returns true while IsRomMarkFlagFlg is
            // still false, until SetRomMarkFlag is called.
            m_romMarkFlag = true;
            m_romMarkFlagFlg = false;
        }

        #endregion

        #region メソッド

        /// <summary>
        /// ROM マーク初期化ベクトルのセッター
        /// </summary>
        /// <param name="romMarkIV">ROM マーク初期化ベクトル</param>
        public void SetRomMarkIV(string romMarkIV)
        {
            // There is no presence flag for this value; passing null puts the field back in its
            // unset state.
            m_romMarkIV = romMarkIV;
        }

        /// <summary>
        /// ROM マーク初期化ベクトルのゲッター
        /// </summary>
        public string GetRomMarkIV()
        {
            return m_romMarkIV;
        }

        /// <summary>
        /// ROM マークフラグのセッター
        /// </summary>
        /// <param name="romMarkFlag">ROM マークフラグ</param>
        public void SetRomMarkFlag(bool romMarkFlag)
        {
            m_romMarkFlag = romMarkFlag;
            m_romMarkFlagFlg = true;
        }

        /// <summary>
        /// ROM マークフラグのゲッター
        /// </summary>
        public bool GetRomMarkFlag()
        {
            return m_romMarkFlag;
        }

        /// <summary>
        /// ROM マークフラグのexists取得
        /// </summary>
        public bool IsRomMarkFlagFlg()
        {
            return m_romMarkFlagFlg;
        }

        #endregion

    }
}
