/*
 * Picture type codes 1 to 4; zero has no member.
 */
namespace QuareTor.Objects.Asset
{
    public enum PictureType
    {
        PictureType_I = 1,
        PictureType_P = 2,
        PictureType_B = 3,
        PictureType_IPB = 4
    }
}
