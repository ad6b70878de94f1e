/*
 * One line of a navigation command listing as a value type; lineType decides which other fields
 * carry meaning.
 */
namespace QuareTor.Objects.BD
{
    public struct CmdLineInf
    {
        // コマンドライン番号
        public int cmdlineNo;

        //	ラベルか?
        public LineType lineType;

        // ラベルの場合のみ有効(成分番号)
        public int compId;

        //	機能コマンドにおいて有効(コマンド番号)
        public int cmdId;

        //	ラベルコマンドにおいて有効
        public bool IsWithLabel;

        // ラベルの場合のみ有効、かつ「IsWithLavel」がtrueのばあいのみ有効
        public LabelInf labelInf;

        //	機能コマンドにおいて有効(コマンドの塊の頭のコマンドID)
        //	同じコマンドの塊内では同一の値となる
        public int startCmdId;
    }
}
