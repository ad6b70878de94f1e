/*
 * Holds header-style fields: a type indicator defaulting to "HDMV", a version string, a file name,
 * and an optional 64-bit extension data start address with a presence flag. The type indicator and
 * file name setters check length (four and five characters) and treat null as a request to clear,
 * while the version setter accepts anything. The address and its flag are protected, so derived
 * classes can read or set them directly without going through SetExtensionDataStartAddress.
 */
using System;

namespace QuareTor.Xml.MuxMaker
{
    /// <summary>
    /// 文件名：Clpi.cs
    /// 文件功能描述：关于Clpi的定义
    /// </summary>
    public class Clpi
    {
        #region 私有变量

        private String       typeIndicator;               // 类型标识
        private String       versionNumber;               // 版本号
        private string       fileName;                    // 文件名
        /// <summary>
        /// Because this is protected, a subclass writing it directly must also set
        /// m_extensionDataStartAddressFlg itself to keep the pair consistent.
        /// </summary>
        protected UInt64     m_extensionDataStartAddress;          // 扩张数据起始地址
        protected Boolean    m_extensionDataStartAddressFlg;       // 扩展数据起始地址标志
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public Clpi()
        {
            typeIndicator = "HDMV";
            versionNumber = null;
            fileName = null;
            m_extensionDataStartAddressFlg = false;
        }

        #region 公有方法

        /// <summary>
        /// 取得属性值：typeIndicator
        /// </summary>
        public String GetTypeIndicator()
        {
            return typeIndicator;
        }

        /// <summary>
        /// 设置属性值：typeIndicator
        /// </summary>
        /// <param name="typeIndicator">String：类型标识</param>
        /// <returns>bool类型：成功；true 失败；false</returns>
        public Boolean SetTypeIndicator(String typeIndicator)
        {
            Boolean ret = true;
            // Null replaces the default and reports success, so after SetTypeIndicator(null),
            // GetTypeIndicator returns null rather than "HDMV".
            if (null == typeIndicator)
            {
                this.typeIndicator = null;
                return ret;
            }
            //只有4个字符
            if (4 == typeIndicator.Length)
            {
                this.typeIndicator = typeIndicator;
            }
            else
            {
                // A wrong length, such as "ABC" or "ABCDE", returns false and keeps the previous
                // indicator.
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// 获取属性值：versionNumber
        /// </summary>
        public String GetVersionNumber()
        {
            return versionNumber;
        }

        /// <summary>
        /// 设置属性值：versionNumber
        /// </summary>
        /// <param name="versionNumber">String：版本号</param>
        /// <returns>bool类型：总是返回true</returns>
        public Boolean SetVersionNumber(String versionNumber)
        {
            this.versionNumber = versionNumber;
            return true;
        }

        /// <summary>
        /// 获取属性值：fileName
        /// </summary>
        public String GetFileName()
        {
            return fileName;
        }

        /// <summary>
        /// 设置属性值：fileName
        /// </summary>
        /// <param name="fileName">string：文件名</param>
        /// <returns>bool类型：成功；true 失败；false</returns>
        public Boolean SetFileName(string fileName)
        {
            Boolean ret = true;
            // Null clears the name and a five-character name such as "00001" is stored; any other
            // length returns false and leaves the old name.
            if (null == fileName)
            {
                this.fileName = null;
            }
            else if (5 == fileName.Length)
            {
                this.fileName = fileName;
            }
            else
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// 设置属性值：extensionDataStartAddress
        /// </summary>
        /// <param name="extensionDataStartAddress">UInt64类型：扩张数据起始地址</param>
        public void SetExtensionDataStartAddress(UInt64 extensionDataStartAddress)
        {
            m_extensionDataStartAddress = extensionDataStartAddress;
            // The flag is raised on every call, so it only tells that some address was given,
            // including 0.
            m_extensionDataStartAddressFlg = true;
        }

        /// <summary>
        /// 取得extensionDataStartAddress属性值
        /// </summary>
        public UInt64 GetExtensionDataStartAddress()
        {
            return m_extensionDataStartAddress;
        }

        /// <summary>
        /// 取是否存在extensionDataStartAddress属性值标志
        /// </summary>
        public bool IsExtensionDataStartAddressFlg()
        {
            return m_extensionDataStartAddressFlg;
        }
        #endregion // 公有方法
    }
}
