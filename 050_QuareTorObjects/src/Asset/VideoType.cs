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
        VideoType_BrowsableSlideShow = 3
    };
}
