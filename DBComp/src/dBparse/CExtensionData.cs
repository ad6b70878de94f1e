namespace DBComp.dBparse
{
    /// <summary>
    /// The ExtensionData section of a database file, held by the parsed file data.
    /// </summary>
    class CExtensionData
    {
    }
}
