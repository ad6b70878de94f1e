/*
 * Codes passed to IBCEvent.DBUpdateBC to say which asset or editor change occurred.
 */
namespace QuareTor.Common.Interface
{
    public enum BC_CODE
    {
        BC_UNKNOWN = -1,
        OBJECT_SELECTED = 0,  //  アセットにフォーカス
        OBJECT_ACTIVATED,     //  アセットをダブルクリック
        OBJECT_ADDED,         //  アセットの追加
        OBJECT_UPDATED,       //　アセットの更新(XMLデータやプロパティの変更)。名称の変更ではない
        OBJECT_REMOVED,       //  アセットの消去
        OBJECT_MOVED,         //  アセットの移動
        OBJECT_RENAMED,       //　アセットの名称変更
        OBJECT_EDITED,        //　アセットのXMLデータの編集
        EDITOR_INFO_UPDATED,  //  エディター情報の更新(XMLデータやプロパティの変更)
        OBJECT_CUT,           //　カット
        CUT_CLEAR,            //　カットクリア
        OBJECT_COPY,			// 複製
        /// <summary>
        /// Values count up from OBJECT_SELECTED = 0, so this one is 12; inserting a member above
        /// shifts every later value.
        /// </summary>
        FILE_STATE_UPDATED,
    }
}
