/*
 * Enumerates project kinds; each nonzero member is a distinct single bit, and None is zero.
 */
namespace QuareTor.Common
{
    public enum ProjectType
    {
        None        = 0x00
        , Solution  = 0x01
        , Disc      = 0x02
        , Net       = 0x04
        , Share     = 0x08
        , DVD       = 0x10
        , EITHER    = 0x20
        , ARCADE    = 0x40
    }
}
