/*
 * Static helpers for the allocator. They check an image ID string for hex form and sum a metadata
 * size estimate over a directory tree. They tell which of two files comes later in a list, count
 * stream files on either side of a layer-break file and turn hex text into bytes.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

using FileAllocator;

/// <summary>
/// グローバル関数
/// </summary>
partial class Module
{
	/// <summary>
	/// 概要説明：ImageIDの値が正常か調べる
	/// 引数1：	IMAGE ID 判定したいするimage id( NULL可 )
	/// 戻り値：	正常な場合 ＴＲＵＥ
	/// 			異常な場合 ＦＡＬＳＥ
	/// </summary>
	[return:MarshalAs(UnmanagedType.U1)]
	static public bool IsValidImageIDAllocator(string id)
	{
		int n;
		char[] wImageID = null;
		bool result;

		// 文字列が Null なら正常とする
		if (id == null) {
			result = true;
		} else {
			// 文字列数が偶数じゃないかチェック
			if (id.Length %2 > 0) {
				result = false;
			} else {
				// 0-9, A-F, a-f だということをチェック
				wImageID = id.ToCharArray();
				result = true;
				for (n = 0; n < wImageID.Length; n++) {
					if (!((wImageID[n] >= '0' && wImageID[n] <= '9') 
						|| (wImageID[n] >= 'A' && wImageID[n] <= 'F') 
						|| (wImageID[n] >= 'a' && wImageID[n] <= 'f'))) {

						result = false;
						break;
					}
				}
			}
		}
		return result;
	}


	/// <summary>
	/// 概要説明：メタデータの大きさを計算する関数
	///			ファイルアロケーションのみ
	/// 引数：	サイズの格納される変数
	///			VolumeManagerクラス
	///			親ディレクトリ
	/// </summary>
	static public void CalcMetadataSize(ref uint size, 
		 FileAllocator.CVolumeManager  pVolume,
		 FileAllocator.CAllocationDirectory pParent	)//メタデータサイズ算出関数
	{
		int m;
		FileAllocator.CAllocationFile pFile = null;
		FileAllocator.CAllocationDirectory pDir = null;
		string szFullPathName = null;

		for (m = 0; m < pParent.NumOfFilesAndDirectories; m++) {

			//ファイルの場合の
			pFile = pParent.GetDirectoryOrFile(m) as FileAllocator.CAllocationFile;
			if (pFile != null)
			{
				szFullPathName = pVolume.GetLogicalFilePath(pFile);	//ファイル名
				size += (uint)szFullPathName.Length + 4;			//ファイル名 + 無駄4
				size += (uint)pFile.NumOfExtents * 10;				//extent
			} else {//ディレクトリならば
				pDir = pParent.GetDirectoryOrFile(m) as FileAllocator.CAllocationDirectory;
				if( pDir != null ) {
					CalcMetadataSize( ref size, pVolume, pDir);
				}
			}
		}
	}


	/// <summary>
	/// 一覧の中で From のファイルが To のファイルより後にあるか調べる
	/// </summary>
	[return:MarshalAs(UnmanagedType.U1)]
	static public bool IsFromAfterTo(uint nFromID, uint nToID, ArrayList pList)
	{
		uint nFrom = 0;
		uint nTo = 0;
		bool bFromFound = false;
		bool bToFound = false;
		int k;
		FileAllocator.CAllocationFile pFile = null;

		for (k = 0; k < pList.Count; k++) {
			pFile = pList[k] as FileAllocator.CAllocationFile;

			if (pFile.FileId == nFromID) {
				nFrom = (uint)k;
				bFromFound = true;
			} else if (pFile.FileId == nToID) {
				nTo = (uint)k;
				bToFound = true;
			}

			if (bFromFound && bToFound) {
				break;// もう見つかった
			}
		}
		//結果FromのほうがToよりindexが後
		byte result = ( (nFrom > nTo) ? (byte)1 : (byte)0);
		return result != 0;
	}


	/// <summary>
	/// ２つの値を入れ替える
	/// </summary>
	/// <param name="n1">値１</param>
	/// <param name="n2">値２</param>
	static public void Swap(ref uint n1, ref uint n2)
	{
		uint	dTmp = n1;
		n1 = n2;
		n2 = dTmp;
	}


	/// <summary>
	/// 概要説明 ： レイヤー割り当てファイルに含まれるストリームファイル個数
	/// 引数１ ： ファイル一覧
	/// 引数２ ： レイヤー割り当て終了ファイルID
	/// 引数３ ： レイヤー番号
	/// </summary>
	static public int CountStreamFiles(ArrayList files, uint layerBreakFileID, byte layerNo)
	{
		int count = 0;
		FileAllocator.CBaseFile		baseFile	= null;
		int nDirIndex;
		FileAllocator.CAllocationFile		pAlcFile = null;

		// 最初の layer なら（レイヤーブレーク無しで再生）、レイヤーブレーク処理は必要ない
		if (layerNo == 0) {
			// layer breakのファイルが見つかるまでストリームファイル数のカウント
			for (nDirIndex = 0; nDirIndex < files.Count; nDirIndex++) {
				baseFile = files[nDirIndex] as FileAllocator.CBaseFile;
				if (baseFile.FileType == 1) {
					continue;
				}
				pAlcFile = baseFile as FileAllocator.CAllocationFile;
				if (pAlcFile.IsStreamFile) {
					count++;
				}

				if ( layerBreakFileID == baseFile.FileId ) {
					break;
				}
			}
		} else {
			bool layBrkFileFnd = false;
			for (nDirIndex = 0; nDirIndex < files.Count; nDirIndex++) {
				baseFile = files[nDirIndex] as FileAllocator.CBaseFile;
				if (baseFile.FileType == 1) {
					continue;
				}
				if (layerBreakFileID == baseFile.FileId) {
					layBrkFileFnd = true;
				}

				pAlcFile = baseFile as FileAllocator.CAllocationFile;
				if ((layBrkFileFnd == true) && (pAlcFile.IsStreamFile)) {
					count++;
				}
			}
		}

		return count;
	}


	/// <summary>
	/// HEXの数字が入った文字列(必ず偶数長)を16進数Byte配列にする
	/// (エンディアン気にしない)
	/// </summary>
	static public void HexStringToBytes(String src, byte[] dst , int len)
	{
		int		i;

		for(i = 0; i < (len / 2); i++)
		{
			// ２文字単位で切り取りを行い、変換（エンディアンを気にしない
			ushort tmpWord = Convert.ToUInt16(src.Substring(i * 2, 2), 16);	//2文字取り出して、16進として読んで、バイトコードに直す
			dst[i] = (byte)tmpWord;
		}
	}

}
