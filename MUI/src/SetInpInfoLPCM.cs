/*
 * Holds one input WAV's path, channel assign label and channel count.
 */
namespace MUI
{
	public class SetInpInfoLPCM
	{
		//wavへのパス
		public string m_wavPath;

		//wavのチャンネルアサインラベル番号
		public int m_nChannelAssign;
		
		//wavのチャンネル数
		public int m_nMultiChannelNum;

		public SetInpInfoLPCM()
		{

		}
	}
}
