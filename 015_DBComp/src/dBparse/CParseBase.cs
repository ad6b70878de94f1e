namespace DBComp.dBparse
{
    /// <summary>
    /// Base class of the database file parsers (CParseIndex, CParseClipDescriptor).
    /// </summary>
    class CParseBase
    {
    }
}
