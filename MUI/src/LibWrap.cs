/*
 * Declares the entry points of the native MUIGenerator library for use through P/Invoke, grouped
 * by task: generation, reading a VES through an integer handle, time shift and range copy, and
 * LPCM multichannel assignment. MUICaller calls the generation entries in a fixed order: Init,
 * SetCallBack, SetVESParam, AddESItem once per stream, DoGenerate and then Terminate. A handle
 * from CreateVesInfo is passed to the VES and unit queries and is freed with DeleteVesInfo. After
 * a call fails, GetErrorCode and GetErrorString give the library's error, which MUICaller copies
 * into its status.
 */
using System;
using System.Runtime.InteropServices;

namespace MUI
{
	/// <summary>
	/// ライブラリへのラップ
	/// </summary>
	internal class LibWrap
	{
		#region パブリック

		#region シークコントロールへの機能

        /// <summary>初期化</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern void Init();

        /// <summary>終了処理</summary>
        [DllImport("MUIGenerator.dll")]
        public static extern void Terminate();

        /// <summary>コールバック関数設定</summary>
        /// <param name="pf">コールバック関数ポインタ</param>
        /// <param name="reserved">予約</param>
        [DllImport("MUIGenerator.dll")]
		public static extern void SetCallBack(MUIDLLCallBack pf, int reserved);

        /// <summary>VESファイル保存</summary>
        /// <param name="path">保存先ファイル名(export.ves)へのパス。パス部分だけをmTSから抜き出すなどして使用してください。</param>
        /// <param name="startPTS">有効時間の開始 90KHzのPTS絶対時刻</param>
        /// <param name="outText">テキストファイルを同時出力するときはTRUE</param>
        [DllImport("MUIGenerator.dll")]
		public static extern void SetVESParam(string path, long startPTS, bool outText, int ChannelAssign);

        /// <param name="esItem">ES情報</param>
        /// <param name="subStream">サブストリームリスト</param>
        [DllImport("MUIGenerator.dll")]
		public static extern bool AddESItem(StMUIESItem esItem, string subStream);

        /// <summary>生成</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern bool DoGenerate();        

        /// <summary>WAVの情報を取得</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern bool GetWAVInfo(string path, ref int sf, ref int ss, ref int ch);

        /// <summary>ストリームのクローズドキャプション有無</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern bool HaveCC(string path, MUIESType type);

        /// <summary>エラー番号の取得</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern int GetErrorCode();

        /// <summary>エラー時の文字列を取得</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern string GetErrorString();

        /// <summary>実行ファイル名（パス込）取得</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern string GetExecutingPath();

        #endregion

        #region VES情報の読み込み

        /// <summary>VES情報の作成</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern int CreateVesInfo(string vesPath);

        /// <summary>VES情報の取得</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern bool GetVesInfo(int handle, ref StVesInfo info);

        /// <summary>VES中のストリーム数取得</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern int GetVesEsCount(int handle);

        /// <summary>VES中のストリーム名取得</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern string GetVesEsName(int handle, int no);

        /// <summary>VESユーザーデータを取得</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern string GetVesParamString(int handle, string tag);

        /// <summary>VESユーザーデータを設定</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern bool SetVesParamString(int handle, string tag, string data);

		#endregion

        #region VES情報の取得及びユニットの取得

        /// <summary>ビデオタイミングの27Mクロックを取得</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern UInt64 GetVideoGrid27M(int handle, Int64 pts);

        /// <summary>指定時間にあるユニットを探す</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern int FindUnit(int handle, Int64 pts, MUIFrameType frameType, Int64 effectiveRange);

        /// <summary>開始ユニットから次のI/Pピクチャ、又は音声ユニットを検索</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern int GetNextUnit(int handle, int start, MUIFrameType frameType);

        /// <summary>開始ユニットから前のI/Pピクチャ、又は音声ユニットを検索</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern int GetPrevUnit(int handle, int start, MUIFrameType frameType);

        /// <summary>任意のユニットの情報を取得</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern bool GetUnitInfo(int handle, int no, int ChNo, ref StUnitInfo info);
        
        /// <summary>マージ時のみ使用可能、指定したビデオユニットと対となる音声ユニットを取ります</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern bool GetVirtualUnitInfo(int handle, int no, ref StUnitInfo info);

        /// <summary>解放</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern void DeleteVesInfo(int handle);

		#endregion

        #region タイムコードのシフト・範囲指定コピー

        /// <summary>シフトが実行可能かどうかチェック</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern bool IsValidShiftTime(string srcVes, int startUnitNo, int frames);

        /// <summary>バックグラウンドでシフトを実行</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern bool ShiftTime(string srcVes, string dstVes, int startUnitNo, int frames, bool outText);

        /// <summary>指定範囲のコピーが可能かどうかチェック</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern bool IsValidSetRange(string srcVes, int unitOffset, int unitCount);

        /// <summary>指定範囲のコピー</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern bool SetRange(string srcVes, string dstVes, int unitOffset, int unitCount, bool outText);

        /// <summary>指定範囲のコピー(バックグラウンドで実行)</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern bool StartRange(string srcVes, string dstVes, int unitOffset, int unitCount, bool outText);

		#endregion

        #region LPCMのチャンネルアサイン

        /// <summary>wav情報の設定</summary>
        [DllImport("MUIGenerator.dll")]
		public static extern bool SetInpLPCMMultiChannelAssign(string BasewavPath, string wavPath, int nChannelAssign, int nMultiChannelNum);

		///<summary>wav情報の取得</summary>
		[DllImport("MUIGenerator.dll")]
		public static extern bool GetInpLPCMMultiChannelAssign(string wavPath, int nChannelAssign);

		///<summary>各チャンネル数の保存</summary>
		[DllImport("MUIGenerator.dll")]
		public static extern bool SetLPCMMultiChannelAssignVal(int nMultiChannelNum);

		/// <summary>LPCM マルチチャンネルアサイン情報構造体に入力されたwavデータを入れる。</summary>
		[DllImport("MUIGenerator.dll")]
		public static extern void AddMltWavESItem(string cInpWavPath, int nInpWavChAssgn, int nMltWavChNum);
		
		/// <summary>
		/// Takes an ES path, an input channel assign value and an item number, the same parameter
		/// shape as nTestAdd below.
		/// </summary>
		[DllImport("MUIGenerator.dll")]
		public static extern void nTestWrap(string esPath, int nInpWavChAssgn, int nItem);

		/// <summary>LPCM マルチチャンネルアサイン情報クリア</summary>
		[DllImport("MUIGenerator.dll")]
		public static extern void ClearLPCMMultiInfo();

		/// <summary>LPCM マルチチャンネルアサイン情報構造体に入力されたwavデータを入れる。</summary>
		[DllImport("MUIGenerator.dll")]
		public static extern void nTestAdd(string esPath, int nInpWavChAssgn, int nItem);

		#endregion

		#endregion
	}
}
