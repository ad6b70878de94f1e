/*
 * Orders data-set rows by Seq_ID. The row type and the sort direction come from two static fields
 * shared by every instance, so callers set m_nAttr and m_desc before sorting.
 */
using System.Collections;
using FileAllocator;

public class CSeqIDCompareClass : IComparer
{
    // What m_nAttr holds: the kind of rows being sorted.
    public enum AttrType
    {
        SEQUENCE = 0,       // NewDataSet.Sequence_File_IDRow
        INTERLEAVE = 1      // NewDataSet.Interleaved_File_IDRow
    }
    public static bool m_desc = false;
    public static int m_nAttr = 0;
    int IComparer.Compare(object x, object y)
    {
        int n;
        int n2;
        // Only 0 selects sequence rows; any nonzero m_nAttr, not just INTERLEAVE, treats both
        // arguments as interleaved rows.
        if (m_nAttr == 0)
        {
            n = (int)(x as NewDataSet.Sequence_File_IDRow).Seq_ID;
            n2 = (int)(y as NewDataSet.Sequence_File_IDRow).Seq_ID;
        }
        else
        {
            n = (int)(x as NewDataSet.Interleaved_File_IDRow).Seq_ID;
            n2 = (int)(y as NewDataSet.Interleaved_File_IDRow).Seq_ID;
        }
        checked
        {
            // The subtraction is checked, so a difference outside the int range throws
            // OverflowException instead of wrapping.
            return m_desc ? (n2 - n) : (n - n2);
        }
    }
}
