using System;
using System.Xml.XPath;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Common.Error;

namespace QuareTor.Client.ProjectManager
{
    #region enum NumberingMaxId
    /// <summary>
    /// 通番の最大ID
    /// </summary>
	internal enum NumberingMaxId : ulong
	{
		/// <summary> int64の最大値 = 9223372036854775807 </summary>
		ID_MAX_SIGNED_LONG			= 9223372036854775807UL,
		/// <summary> int32の最大値 = 2147483647 </summary>
		ID_MAX_SIGNED_INT			= 2147483647UL,
		/// <summary> uint16の最大値 = 65535 </summary>
		ID_MAX_UNSIGNED_SHORT       = 65535UL,
	}
    #endregion
    #region enum NumberingType
    /// <summary>
    /// 通番の種類
    /// </summary>
    public enum NumberingType : byte
    {
        /// <summary> アプリケーションID </summary>
        ApplicationId,
        /// <summary> Playlistフォルダ:(拡張子:mpls) </summary>
        PlayListBDID,
        /// <summary> Movieオブジェクト:(拡張子:bdmv)</summary>
        MovieObjectBDID,
        /// <summary> タイトル単位のBD-Jオブジェクト:(拡張子:bdmv)</summary>
        TitleBDID,
        /// <summary> Streamフォルダ:(拡張子:clip)</summary>
        ClipInfoBDID,
        /// <summary> Auxiliaryフォルダ 効果音データ:(拡張子:wav)</summary>
        SoundID,
        /// <summary> Auxiliaryフォルダ フォントデータ</summary>
        FontFileNameID,
        /// <summary> BDJオブジェクト:(拡張子:bdmv)</summary>
        BDJObjectBDID,
        /// <summary> BD-Jフォルダ:(拡張子:jar)　jarはjava関係。新規で作った場合はjarを生成しなければいけないので注意</summary>
        JarBDID,
        /// <summary> 列挙サイズ num of element </summary>
        TypeNum,
    }
    #endregion
}
