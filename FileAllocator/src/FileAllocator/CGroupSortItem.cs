/*
 * Holds one physical group row for sorting. m_attr 0 marks a Sequence_unit row and other values an
 * Interleaved_unit row, and m_nGroup is set by the constructor.
 */
using System.Data;

// NAME
//     CGroupSortItem.cs

namespace FileAllocator
{
    public class CGroupSortItem
    {
        public int m_attr;       // Group属性
        public int m_nGroup;
        public DataRow m_pObject;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CGroupSortItem(int attr, DataRow pObject, int nGroup)
        {
            m_attr = attr;
            m_pObject = pObject;
            m_nGroup = nGroup;
        }

    }

}
