/*
 * Orders strings alphabetically with case ignored, using string.Compare with ignoreCase set to
 * true.
 */
using System.Collections;

public class COutFileNameCompareClass : IComparer
{
    int IComparer.Compare(object x, object y)
    {
        string strB;
        string strA = strB = null;
        strA = (x as string);
        strB = (y as string);
        return string.Compare(strA, strB, true);
    }
}
