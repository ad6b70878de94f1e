/*
 * Keeps a Jar asset's BD identifier, language code and update flag on top of the shared asset data
 * given to the base constructor, and builds the jar file name from the BD identifier.
 */
using System;

using QuareTor.Objects.Asset;
using QuareTor.Common;

namespace QuareTor.Objects.BD
{
    /// <summary>
    /// JarObjectを表すクラス
    /// </summary>
    [Serializable]
    public class Jar : AbstractAsset
    {
        #region メンバ変数

        long            m_BDID;
        String          m_languageCode;
        /// <summary>
        /// Starts true on every new instance; nothing in this class clears it.
        /// </summary>
        bool            m_updateFlag = true;

        #endregion

        #region コンストラクタ

        public Jar(Int64 id, Int64 bdid, String name, CodingType codingType, bool isVirtualAsset, String filePath)
            : base(id, name, codingType, isVirtualAsset, filePath)
        {
            // Set after the base constructor has run, so the object is always tagged as a Jar.
            this.ObjectType = ObjectType.Jar;

            m_BDID = bdid;
        }

        #endregion

        #region プロパティ

        public Int64 BDID
        {
            get { return m_BDID; }
            set { m_BDID = value; }
        }

        public bool UpdateFlag
        {
            get { return m_updateFlag; }
            set { m_updateFlag = value; }
        }

        public String LanguageCode
        {
            get { return m_languageCode; }
            set { m_languageCode = value; }
        }

        #endregion

        public String GetJarFileName()
        {
            // The "00000" format pads to at least five digits: BDID 42 gives "00042", 123456 gives
            // "123456" unpadded, and -7 gives "-00007".
            return m_BDID.ToString("00000");
        }
    }
}
