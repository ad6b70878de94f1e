/*
 * Orders values by the difference of their unsigned 32-bit conversions.
 */
using System;
using System.Collections;

public class CFileIDCompare : IComparer
{
    int IComparer.Compare(object x, object y)
    {
        int n = unchecked((int)(Convert.ToUInt32(x) - Convert.ToUInt32(y)));
        return n;
    }
}
