/*
 * Holds two strings, a version and a schema file path, both null until set. The setters store
 * whatever they are given, including null or empty strings, with no checks.
 */
using System.Xml;
using System.Xml.Xsl;

namespace QuareTor.Xml.MuxMaker {
    /// <summary>
    /// 文件名：ClipDescriptorFile.cs
    /// 文件功能描述：关于XMLClipDescriptorFile的定义
    /// </summary>
    public class ClipDescriptorFile {
        #region 私有变量
        /// <summary>
        /// Null means no version was supplied, and there is no separate presence flag, so callers
        /// test for null.
        /// </summary>
        private string version;                   // 版本
        private string schemaFilePath;            // 目录Schema文件路径
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClipDescriptorFile()
        {
            version = null;
            schemaFilePath = null;
        }

        #region 公有方法

        /// <summary>
        /// 获取指定节点的属性版本
        /// </summary>
        /// <returns>string：版本</returns>
        public string GetVersion()
        {
            return version;
        }

        /// <summary>
        /// 设置指定节点的属性版本
        /// </summary>
        /// <param name="version">string：版本</param>
        /// <returns>bool：总是返回true</returns>
        public bool SetVersion(string version)
        {
            // Unlike the length-checked setters in other classes, this one accepts any value, so
            // its true result carries no information.
            this.version = version;
            return true;
        }

        /// <summary>
        /// 获取属性：schema文件路径
        /// </summary>
        /// <returns>string：schema文件路径</returns>
        public string GetSchemaLocation()
        {
            return schemaFilePath;
        }

        /// <summary>
        /// 设置属性：schema文件路径
        /// </summary>
        /// <param name="schemaFilePath">string：schema文件路径</param>
        public void SetSchemaLocation(string schemaFilePath)
        {
            // This field is set and read through SetSchemaLocation and GetSchemaLocation, even
            // though it is named schemaFilePath.
            this.schemaFilePath = schemaFilePath;
        }
        #endregion // 公有方法
    }
}
