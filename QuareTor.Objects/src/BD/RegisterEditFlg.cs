/*
 * Edit state of a register entry: none, added, deleted or updated.
 */
namespace QuareTor.Objects.BD
{
    public enum RegisterEditFlg
    {
        Non = 0x00,
        Add = 0x01,
        Del = 0x02,
        Update = 0x03
    }
}
