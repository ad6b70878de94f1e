/*
 * Flags enum for command state whose values combine bitwise, with answer flags in the low 16 bits.
 */
using System;

namespace QuareTor.UI.Common.Commands
{
    /// <summary>
    /// Command‚ÌÝ’èƒtƒ‰ƒO‚ð‚±‚Ìenum‚ðg‚Á‚ÄŽ¦‚·
    /// </summary>
    [Flags]
    public enum CommandState
    {
        None = 0x0000,

        Normal = 0x0001,
        Inactive = 0x0002,
        Checked = 0x0004,
        Hidden = 0x0010,

        /// <summary>
        /// Masking with 0xffff drops both hint flags.
        /// </summary>
        AnswerMask = 0xffff,

        UnspecifiedArgHint = 0x10000,
        AvoidVisibilityChangeHint = 0x100000
    }
}
