namespace QuareTor.UI.Log
{
  /// <summary>
  /// ログウィンドウ種別
  /// </summary>
  public enum LogWindowType
  {
    /// <summary>
    /// 解析結果ログウィンドウ
    /// </summary>
    Result = 0,

    /// <summary>
    /// 外部ツールログウィンドウ
    /// </summary>
    External = 1,

    /// <summary>
    /// シミュレーションログウィンドウ
    /// </summary>
    Simulate = 2
  }
}
