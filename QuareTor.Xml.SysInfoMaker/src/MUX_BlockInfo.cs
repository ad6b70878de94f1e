using System;

namespace QuareTor.Xml.SysInfoMaker
{
    /// <summary>
    /// xml から生成するクラスのため、出力クラスに記述の必要はありません。
    /// </summary>
    public class MUX_BlockInfo
    {
        /// <summary>
        /// Holds at most 256 names, each of 259 characters or fewer. Both SetMUX_PC and
        /// SetMUXPCList enforce this.
        /// </summary>
        protected System.Collections.ArrayList MUX_PC;

        protected System.UInt32 Network_IOSize;

        protected System.UInt32 Local_IOSize;

        protected bool Network_IOSizeFlg;

        protected bool Local_IOSizeFlg;
        public MUX_BlockInfo()
        {
            MUX_PC = new System.Collections.ArrayList();
            // Preallocates room for the 256-entry maximum so adds up to that limit never
            // reallocate.
            MUX_PC.Capacity = 256;
            Network_IOSizeFlg = false;
            Local_IOSizeFlg = false;
        }
        /// <summary>
        /// MUX_PCを追加します。
        /// </summary>
        public bool SetMUX_PC(System.String in_str)
        {
            // A null name is silently ignored and still reports success.
            if (in_str == null)
            {
                return true;
            }
            // Rejects an over-long name or a full list, 256 entries, returning false without
            // adding anything.
            if (in_str.Length > 259
                || MUX_PC.Count >= 256)
            {
                return false;
            }
            MUX_PC.Add(in_str);
            return true;
        }

        /// <summary>
        /// MUX_PCを配列で設定します。
        /// </summary>
        /// <param name="muxPCList">MUX_PCの配列</param>
        /// <returns>false:NG、true:OK</returns>
        public bool SetMUXPCList(string[] muxPCList)
        {
            bool result = false;

            //配列の要素数チェック
            if (muxPCList.Length <= 256)
            {
                result = true;

                //要素内の値の長さチェック
                foreach (string key in muxPCList)
                {
                    if (key.Length > 259)
                    {
                        result = false;
                        break;
                    }
                }
                if (result)
                {
                    this.MUX_PC.Clear();
                    this.MUX_PC.AddRange(muxPCList);
                }
            }
            return result;
        }

        /// <summary>
        /// MUX_PCを返します。
        /// </summary>
        public System.Collections.ArrayList GetMUX_PC()
        {
            // Returns the internal ArrayList. Adding through it bypasses the 256-entry and
            // 259-character limits.
            return MUX_PC;
        }

        /// <summary>
        /// MUX_PCを配列で返します。
        /// </summary>
        /// <returns>MUX_PC</returns>
        public string[] GetMUXPCList()
        {
            // Returns a copy; changes to the array do not affect MUX_PC.
            return (string[])MUX_PC.ToArray(typeof(string));
        }

        /// <summary>
        /// mux network io buffer size.
        /// </summary>
        public void SetNetwork_IOSize(System.UInt32 in_size)
        {
            // Setting marks the size as present. Without this, a stored 0 could not be told apart
            // from an unset size.
            Network_IOSize = in_size;
            Network_IOSizeFlg = true;
        }
        /// <summary>
        /// mux network io buffer size.
        /// </summary>
        /// <returns></returns>
        public System.UInt32 GetNetwork_IOSize()
        {
            return Network_IOSize;
        }

        /// <summary>
        /// mux network io buffer size.
        /// </summary>
        /// <returns></returns>
        public bool IsNetwork_IOSizeFlg()
        {
            return Network_IOSizeFlg;
        }

        /// <summary>
        /// mux local io buffer size.
        /// </summary>
        public void SetLocal_IOSize(System.UInt32 in_size)
        {
            Local_IOSize = in_size;
            Local_IOSizeFlg = true;
        }
        /// <summary>
        /// mux local io buffer size.
        /// </summary>
        /// <returns></returns>
        public System.UInt32 GetLocal_IOSize()
        {
            return Local_IOSize;
        }

        /// <summary>
        /// mux local io buffer size.
        /// </summary>
        /// <returns></returns>
        public bool IsLocal_IOSizeFlg()
        {
            return Local_IOSizeFlg;
        }
    }
}
