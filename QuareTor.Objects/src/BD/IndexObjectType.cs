/*
 * Index object kind byte: movie object 0x01, BD-J object 0x02.
 */
namespace QuareTor.Objects.BD
{
    public enum IndexObjectType : byte
    {
        MovieObject = 0x01,
        BDJObject = 0x02
    }
}
