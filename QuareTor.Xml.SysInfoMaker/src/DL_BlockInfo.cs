/*
 * Holds a bounded list of strings with at most 256 entries, each at most 259 characters long.
 * Entries can be added one at a time with SetDL_PC or replaced all at once with SetDLPCList. They
 * are read back either as the stored list itself or as a copied string array.
 */
using System;

namespace QuareTor.Xml.SysInfoMaker
{
    /// <summary>
    /// xml から生成するクラスのため、出力クラスに記述の必要はありません。
    /// </summary>
    public class DL_BlockInfo
    {
        protected System.Collections.ArrayList DL_PC;

        public DL_BlockInfo()
        {
            DL_PC = new System.Collections.ArrayList();
            // Preallocates room for the 256 entries the setters allow.
            DL_PC.Capacity = 256;
        }
        /// <summary>
        /// DL_PCを追加します。
        /// </summary>
        public bool SetDL_PC(System.String in_str)
        {
            if (in_str == null)
            {
                // A null string adds nothing, yet the call still reports success.
                return true;
            }
            if (in_str.Length > 259
                || DL_PC.Count >= 256)
            {
                return false;
            }
            DL_PC.Add(in_str);
            return true;
        }

        /// <summary>
        /// DL_PCを配列で設定します。
        /// </summary>
        /// <param name="dlPCList">DL_PCの配列</param>
        /// <returns>false:NG、true:OK</returns>
        public bool SetDLPCList(string[] dlPCList)
        {
            bool result = false;

            //配列の要素数チェック
            if (dlPCList.Length <= 256)
            {
                result = true;

                //要素内の値の長さチェック
                foreach (string key in dlPCList)
                {
                    if (key.Length > 259)
                    {
                        result = false;
                        break;
                    }
                }
                // The update is all-or-nothing. For example, a 257-element array, or one holding a
                // 260-character string, returns false and leaves the old entries in place.
                if (result)
                {
                    this.DL_PC.Clear();
                    this.DL_PC.AddRange(dlPCList);
                }
            }
            return result;
        }

        /// <summary>
        /// DL_PCを返します。
        /// </summary>
        public System.Collections.ArrayList GetDL_PC()
        {
            // Returns the field itself, so entries added through it skip the count and length
            // checks.
            return DL_PC;
        }

        /// <summary>
        /// DL_PCを配列で返します。
        /// </summary>
        /// <returns>DL_PC</returns>
        public string[] GetDLPCList()
        {
            return (string[])DL_PC.ToArray(typeof(string));
        }
    }
}
