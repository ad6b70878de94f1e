using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Common.Error;
using System.Xml.XPath;

namespace QuareTor.Client.ProjectManager
{
    #region event ProjectStateChangedHandler
    /// <summary>プロジェクトの状態が変化したときに発火する</summary>
    /// <param name="e">プロジェクトの状態を外部に伝播する</param>
    public delegate void ProjectStateChangedHandler(ProjectStateChangedEventArgs e);
    #endregion
}
