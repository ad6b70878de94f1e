/*
 * Declares the enums for anchor, effect, fade and palette choices, and a global Hashtable holder
 * that any code in the assembly can reach.
 */
using System.Collections;
using QuareTor.Common.Error;

internal class SharedTable {
    /// <summary>
    /// Static and never initialised here, so it stays null until assigned.
    /// </summary>
    internal static Hashtable Entries;
}

namespace QuareTor.Library.BDNImport {
    /// <summary>
    /// AnchorType の概要の説明
    /// </summary>
    public enum AnchorType {
        Start,
        End,
        Else
    }

    public enum EffectType {
        None,
        Fade,
        Color,
        Crop,
        Position,
        Else
    }

    public enum FadeType {
        FadeIn,
        FadeOut,
        Else
    }

    public enum SelectPalette {
        Image1,
        Image2,

        /// <summary>
        /// Sits after the image entries, so its value, 2, equals their count.
        /// </summary>
        EntryMax,
        None
    }
}
