namespace QuareTor.Objects.Asset
{
    //-------------------------------------
    // Video type
    //-------------------------------------
    public enum VideoType
    {
        /// <summary>
        /// There is no 0 member, so a default-initialised value matches no name.
        /// </summary>
        VideoType_Unknown = -1,
        VideoType_Movie = 1,
        VideoType_TimebaseSlideShow = 2,
        VideoType_BrowsableSlideShow = 3,
        /// <summary>
        /// Interim BD video types; the analysers accept only progressive formats for them.
        /// </summary>
        VideoType_FullSizeBdInterim = 4,
        VideoType_SimpleBdInterim = 5,
        /// <summary>
        /// Interlaced (field or frame coded) video; the secondary AVC analyser accepts it only for interlaced formats.
        /// </summary>
        VideoType_InterlaceField = 6,
        VideoType_InterlaceFrame = 7,
        /// <summary>
        /// Pre-rendered video; VideoFrameGrid takes its PTS from the frame duration.
        /// </summary>
        VideoType_PreRender = 8,
        // Disc video formats offered by DataEditorEngine (035) for a type choice; no type above
        // means the same.
        BDMV = 9,
        VIDEO_TS = 10,
        HV_HD = 11,
        // Secondary video (BonusView) streams; EventMng makes their clips sub-path clips.
        SecondaryStream1 = 12,
        SecondaryStream2 = 13,
        SecondaryStream3 = 14,
        // Variable-speed, constrained and stereo-view video StreamEditorEngine (033) tests for.
        VARIABLESPEED = 15,
        CONSTRAINT = 16,
        LeftView = 17,
        RightView = 18
    };
}
