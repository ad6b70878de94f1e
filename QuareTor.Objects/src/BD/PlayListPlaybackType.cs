/*
 * Playlist playback order codes 1 to 3, with 0 reserved.
 */
using System;

namespace QuareTor.Objects.BD
{
    public enum PlayListPlaybackType : byte
    {
        Reserved = 0x00,
        Sequential = 0x01,
        Random = 0x02,
        Shuffle = 0x03,
    }
}
