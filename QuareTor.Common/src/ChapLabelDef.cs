/*
 * Provides the fixed label names used for chapter playback blocks: start, end and normal play,
 * plus a chapter play block name for each playlist. The fixed names are plain constants, returned
 * both by read-only properties and by getter methods that give the same values. The chapter name
 * is built at call time from a prefix and a playlist ID.
 */
namespace QuareTor.Common
{
    /// <summary>
    /// Chapter Label Define class
    /// </summary>
    public class ChapLabelDef
    {
        public const string LABEL_NAME_NORMAL_PLAY_BLOCK = "NormalPlayBlock";
        public const string LABEL_NAME_CHAP_PLAY_BLOCK = "ChapPlayBlock_PL#";       // '#' means 'PlayList ID'
        public const string LABEL_NAME_STAPRT_BLOCK = "StartBlock";
        public const string LABEL_NAME_END_BLOCK = "EndBlock";

        public ChapLabelDef()
        {

        }

        public string StartBlockLabelName
        {
            get { return GetChapLabelName_StartBlock(); }
        }
        public string NormalPlayBlockLabelName
        {
            get { return GetChapLabelName_NomalPlayBlock(); }
        }
        public string EndBlockLabelName
        {
            get { return GetChapLabelName_EndBlock(); }
        }

        public string GetChapLabelName_StartBlock()
        {
            return (LABEL_NAME_STAPRT_BLOCK);
        }
        public string GetChapLabelName_EndBlock()
        {
            return (LABEL_NAME_END_BLOCK);
        }
        public string GetChapLabelName_NomalPlayBlock()
        {
            return (LABEL_NAME_NORMAL_PLAY_BLOCK);
        }
        public string GetChapLabelName_ChapPlayBlock(int playListID)
        {
            // The ID's decimal text is appended after the whole prefix, so ID 3 gives
            // "ChapPlayBlock_PL#3" and -1 gives "ChapPlayBlock_PL#-1".
            string label = LABEL_NAME_CHAP_PLAY_BLOCK + playListID.ToString();
            return (label);
        }
    }
}
