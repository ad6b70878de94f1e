/*
 * Orders CGroupSortItem objects by m_nGroup: ascending by default, descending when the static
 * m_desc flag is set.
 */
using System.Collections;
using FileAllocator;

public class CGroupIDCompareClass : IComparer
{
    public static bool m_desc = false;
    int IComparer.Compare(object x, object y)
    {
        CGroupSortItem o;
        CGroupSortItem o2 = o = null;
        o2 = (x as CGroupSortItem);
        o = (y as CGroupSortItem);
        return m_desc ? (o.m_nGroup - o2.m_nGroup) : (o2.m_nGroup - o.m_nGroup);
    }
}
