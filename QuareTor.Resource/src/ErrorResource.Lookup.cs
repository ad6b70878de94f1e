using System;

namespace QuareTor.Resource
{
    /// <summary>
    /// エラーリソースクラス
    /// </summary>
    public partial class ErrorResource : ResourceAccesser
    {
        #region コンストラクタ・デストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="resPath"></param>
        public ErrorResource(string resPath)
            : base(resPath, "error.resources")
        {
        }
        #endregion

        #region publicメソッド

        /// <summary>
        /// エラーコードから文言を取得するメソッド
        /// </summary>
        /// <param name="errCode"></param>
        /// <returns></returns>
        public String GetStringFromErrorCode(int errCode)
        {
            //-1して絶対値に変換する
            errCode = -errCode;
            // Codes are passed in as negatives and the key uses the positive value, so -12 looks
            // up ErrorKey_Code + "12".
            return GetString(ErrorKey_Code + errCode.ToString());
        }

        /// <summary>
        /// エラーキーから文言を取得するメソッド
        /// </summary>
        /// <param name="errKey"></param>
        /// <returns></returns>
        public String GetStringFromErrorKey(String errKey)
        {
            return GetString(errKey);
        }

        /// <summary>
        /// 例外を元にエラーを取得
        /// </summary>
        /// <param name="exceptionNo">例外ナンバー</param>
        /// <returns></returns>
        public String GetStringFromException(int exceptionNo)
        {
            // The exception number is appended as given, with no sign change, unlike the
            // error-code lookup.
            return GetString(ErrorKey_Exception_ + exceptionNo.ToString());
        }
        #endregion
    }
}
