/*
 * Serializable 32-bit key mask, one bit per key from the top down; a key set is the OR of members,
 * e.g. VK_PLAY | VK_PAUSE = 0x82000000.
 */
using System;

namespace QuareTor.Objects.BD
{
	[Serializable]
	public enum KeyInterestType : uint
    {
		// 再生関連
        VK_PLAY		                =  0x80000000,
        VK_STOP		                =  0x40000000,
        VK_FAST_FWD	                =  0x20000000,
        VK_REWIND	                =  0x10000000,
        VK_TRACK_NEXT               =  0x08000000,
        VK_TRACK_PREV	            =  0x04000000,
        VK_PAUSE	                =  0x02000000,
		// IG
        VK_STILL_OFF	            =  0x01000000,
        // Secondaryストリーム関連
        VK_SECONDARY_AUDIO_ENABLE_DISABLE	  = 0x00800000,
        /// <summary>
        /// Keys use bits 31 down to 21; bits 0 to 20 stay clear.
        /// </summary>
        VK_SECONDARY_VIDEO_ENABLE_DISABLE	  = 0x00400000,
		// 字幕関連
        VK_PG_TEXTST_ENABLE_DISABLE			  = 0x00200000
	};
}
