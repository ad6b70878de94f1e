/*
 * Holds the most recent error code and message for one component, and when a source object is
 * given, also records that object's class name and the name of the method that called
 * SetErrorList. It then pushes a six-entry description array to that object through
 * CMuxBase.SetErrorInfo. SetError and SetExceptionError overwrite the stored state without
 * reporting, and ClearError resets it to null and 0. GetErrorList reads the class, method and
 * detail last stored, so it reflects whichever SetErrorList call ran most recently.
 */
namespace GaltaVo {
using System;
using MuxBase;
using MuxCommon;

public class CErrorDetail {
	// ErrorCode 説明
	public struct ErrorDescription
	{
		public MuxStatusCode code;
		public string Message;
	}

	// イベント主体のクラス名
	private string m_pClassName;
	// イベント主体のメソッド名
	private string m_pMethodName;

	// 現在のエラーメッセージ内容
	private string		m_pDetail;
	/// <summary>最後に指定されたエラーコード</summary>
	private MuxStatusCode		m_eErrorCode;
	// ErrorCode 説明テーブル
	private ErrorDescription[] m_DescTable;
	/// <summary>
	/// Entry count for m_DescTable; InitDescTable sets it to 5 and sizes the array from it, leaving
	/// every entry at its default value.
	/// </summary>
	private uint m_DescTableCnt;

	/// <summary>誤り情報を作る。</summary>
	public CErrorDetail()
	{
		m_pDetail		= null;
		m_eErrorCode	= 0;

		InitDescTable();
	}

	/// <summary>ErrorCode エラーコード説明テーブルの初期化</summary>
	private void InitDescTable()
	{
		m_DescTableCnt	= 5;
		m_DescTable		= new ErrorDescription[m_DescTableCnt];
	}

	private void _DbgTrace(string pStr1, string pStr2)
	{
	}

	private void _DbgTrace(string pStr)
	{
	}

	/// <summary>誤り情報を指定する</summary>
	/// すでに同類エラーが指定されているならば、標準のエラーにより上書きする。
	/// <param name="code">誤り番号</param>
	/// <param name="Detail">言語依存に基づく誤りメッセージ</param>
	public void SetError(MuxStatusCode code, string Detail)
	{
		m_eErrorCode	= code;
		m_pDetail		= Detail;
	}
	
	/// <summary>
	/// Replaces only the code; the message from an earlier call stays in m_pDetail, so
	/// GetLastErrorDescription can return text that belongs to a previous error.
	/// </summary>
	public void SetError(MuxStatusCode code)
	{
		m_eErrorCode = code;
	}
	
	public void SetExceptionError(string pException)
	{
		m_eErrorCode = MuxStatusCode.OSError;
		m_pDetail	= pException;
	}

	/// <summary>最後に登録された誤り情報を得る。</summary>
	/// <returns>誤りメッセージ（登録したままの文字列）を返す。未登録なら null</returns>
	public string GetLastErrorDescription() {
		return m_pDetail;
	}

	/// <summary>最後に登録した誤りコードを得る。</summary>
	/// <returns>登録されている誤りコード。未登録なら 0 を返す。</returns>
	public int GetLastError() {
		return (int)m_eErrorCode;
	}

	/// <summary>エラー情報をクリアする。</summary>
	public void ClearError() {
		m_pDetail	= null;
		m_eErrorCode	= 0;
	}

	/// <summary>誤り情報を指定する</summary>
	/// すでに同類エラーが指定されているならば、標準のエラーにより上書きする。
	/// <param name="code">誤り番号</param>
	/// <param name="pObj">エラーを起こしたオブジェクトのThis</param>
	/// <param name="pDetail">言語依存に基づく誤りメッセージ</param>

	public void SetErrorList(MuxStatusCode code, object pObj, string pDetail)
	{
        string[] ppError;
		SetError(code, pDetail);
		
		if(pObj != null){
			// 例外を発生したクラス名を取得
			m_pClassName = pObj.GetType().Name;
			
			// スタックトレースから、fault関数の呼び出し元メソッド名を取得する
			System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
			// Frame 0 is SetErrorList itself, so frame 1 is the method that called it; with fewer
			// frames the method name from the previous call is kept.
			if(st.FrameCount >= 2){
				System.Diagnostics.StackFrame sfr = st.GetFrame(1);
				System.Reflection.MethodBase mb = sfr.GetMethod();
				m_pMethodName = mb.Name;
			}
			ppError = GetErrorList();
			(pObj as CMuxBase).SetErrorInfo(code,ppError);
		}
	}

    public void SetErrorList(MuxStatusCode code, object pObj)
    {
        string[] ppError;
        SetError(code);

        if (pObj != null)
        {
            // 例外を発生したクラス名を取得
            m_pClassName = pObj.GetType().Name;

            // スタックトレースから、fault関数の呼び出し元メソッド名を取得する
            System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
            if (st.FrameCount >= 2)
            {
                System.Diagnostics.StackFrame sfr = st.GetFrame(1);
                System.Reflection.MethodBase mb = sfr.GetMethod();
                m_pMethodName = mb.Name;
            }
            ppError = GetErrorList();
            (pObj as CMuxBase).SetErrorInfo(code, ppError);
        }
    }

    public string[] GetErrorList()
    {
        string[] ppError;
        // Fixed layout of six slots: component label, class name, method name, two empty slots and
        // the detail text; the class, method and detail slots are null if they were never set.
        int ErrCnt = 6;

        ppError = new string[ErrCnt];
        for (int cnt = 0; cnt < ppError.Length; cnt++) ppError[cnt] = "";
        ppError[0] = "FS Component";
        ppError[1] = m_pClassName;
        ppError[2] = m_pMethodName;
        ppError[3] = "";
        ppError[4] = "";
        ppError[5] = m_pDetail;

        return ppError;
    }

	~CErrorDetail()
	{
		GC.SuppressFinalize(this);
	}

}
}
