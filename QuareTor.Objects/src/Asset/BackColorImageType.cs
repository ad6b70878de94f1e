/*
 * Background image source: none (0), a still image asset or a video asset.
 */
namespace QuareTor.Objects.Asset
{
    public enum BackColorImageType
    {
        None = 0,
        StillImageAsset = 1,
        VideoAsset = 2
    };
}
