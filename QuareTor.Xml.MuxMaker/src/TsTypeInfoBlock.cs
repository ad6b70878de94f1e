/*
 * Holds four fixed-length byte arrays: a one-byte validity field and three arrays of four, nine
 * and sixteen bytes. The constructor fills them with starting bytes or zeros. The three array
 * setters replace an array only when the new one has the expected length, while null is stored as
 * given. Getters return the internal arrays, so callers can change bytes in place without any
 * length check.
 */
using System;
using System.Security.Cryptography;
using System.Xml;

namespace QuareTor.Xml.MuxMaker
{
    /// <summary>
    /// 文件名：TsTypeInfoBlock.cs
    /// 文件功能描述：关于Clpi文件定义TsTypeInfoBlock类
    /// </summary>
    public class TsTypeInfoBlock
    {
        #region 私有变量

        private byte[]             formatIdentifier;                 // FormatIdentifier
        /// <summary>
        /// Always the one-element array created in the constructor; SetValidityFlags overwrites
        /// that element instead of replacing the array.
        /// </summary>
        private byte[]             validityFlags;                    // ValidityFlags[1]
        private byte[]             networkInformation;               // NetworkInformation[9]
        private byte[]             streamFormatName;                 // StreamFormatName[16]
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public TsTypeInfoBlock()
        {
            // Starting bytes are set as literals here, and a new array is made per instance, so
            // changes to one object's bytes do not reach another.
            validityFlags = new byte[1] { 0x80 };
            formatIdentifier = new byte[4] { 0x48, 0x44, 0x4D, 0x56 };
            // Both arrays start as all zeros by C# array defaults, at their required lengths of 9
            // and 16.
            networkInformation = new byte[9];
            streamFormatName = new byte[16];
        }

        #region [公有方法接口]

        /// <summary>
        /// 获取ValidityFlags的值
        /// </summary>
        public byte[] GetValidityFlags()
        {
            return validityFlags;
        }

        /// <summary>
        /// 设置ValidityFlags的值
        /// </summary>
        /// <param name="validityFlags">byte类型：validityFlags的值</param>
        public void SetValidityFlags(byte validityFlags)
        {
            // Writes only element 0, so callers holding the array from GetValidityFlags see the
            // change.
            this.validityFlags[0] = validityFlags;
        }

        /// <summary>
        /// 获取属性formatIdentifier的值
        /// </summary>
        /// <returns>Byte类型：属性formatIdentifier的值 </returns>
        public Byte[] GetFormatIdentifier()
        {
            return formatIdentifier;
        }

        /// <summary>
        /// 设置属性formatIdentifier的值
        /// </summary>
        /// <param name="formatIdentifier">Byte  类型：formatIdentifier的值</param>
        /// <returns>bool；成功：true ，失败：false</returns>
        public bool SetFormatIdentifier(byte[] formatIdentifier)
        {
            bool ret = true;
            // Null is accepted and stored with ret still true, so a later GetFormatIdentifier can
            // return null.
            if (null == formatIdentifier)
            {
                this.formatIdentifier = null;
            }
            else
            {
                // Only a four-byte array replaces the current one; a three- or five-byte array
                // returns false and keeps the previous identifier.
                if (4 == formatIdentifier.Length)
                {
                    // The caller's array is kept by reference, not copied, so later edits by the
                    // caller change this object.
                    this.formatIdentifier = formatIdentifier;
                }
                else
                {
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// 获取属性networkInformation的值
        /// </summary>
        /// <returns>Byte类型：networkInformation的值 </returns>
        public byte[] GetNetworkInformation()
        {
            return networkInformation;
        }

        /// <summary>
        /// 设置属性networkInformation的值
        /// </summary>
        /// <param name="networkInformation">Byte 类型:networkInformation的值</param>
        /// <returns>bool；成功：true ，失败：false</returns>
        public bool SetNetworkInformation(byte[] networkInformation)
        {
            bool ret = true;
            if(null == networkInformation)
            {
                this.networkInformation = null;
            }
            else
            {
                // Follows the same rule with a length of nine: null is stored, nine bytes replace
                // the array, and other lengths return false.
                if(9 == networkInformation.Length)
                {
                    this.networkInformation = networkInformation;
                }
                else
                {
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// 获取属性streamFormatName的值
        /// </summary>
        /// <returns>Byte类型:属性streamFormatName的值 </returns>
        public byte[] GetStreamFormatName()
        {
            return streamFormatName;
        }

        /// <summary>
        /// 设置streamFormatName属性值 （byte型数组）
        /// </summary>
        /// <param name="streamFormatName">byte类型：streamFormatName属性值</param>
        /// <returns>bool；成功：true ，失败：false</returns>
        public bool SetStreamFormatName(byte[] streamFormatName)
        {
            bool ret = true;
            if (null == streamFormatName)
            {
                this.streamFormatName = null;
            }
            else
            {
                // Requires exactly sixteen bytes, so a shorter name must be padded by the caller
                // before this accepts it.
                if (16 == streamFormatName.Length)
                {
                    this.streamFormatName = streamFormatName;
                }
                else
                {
                    ret = false;
                }
            }
            return ret;
        }
        # endregion // 公有方法
    }
}
