namespace QuareTor.Objects.Asset
{
    //-------------------------------------
    // EpochFlag Data
    //-------------------------------------
    public enum EpochFlag : byte
    { 
        /// <summary>
        /// This is a two-bit field in the top of a byte. 0x40 and 0x80 are separate bits, and
        /// EpochContinue (0xC0) has both set.
        /// </summary>
        NormalCase = 0x00,
        AcquisitionPoint = 0x40,
        EpochStart = 0x80,
        EpochContinue = 0xC0,
        Reserved = 0x01,
        /// <summary>
        /// Returned by DataEditorEngine.GetFirstCompositiionState (035) when a PG asset has no
        /// first display set; no flag above means that.
        /// </summary>
        Error = 0xFF
    };
}
