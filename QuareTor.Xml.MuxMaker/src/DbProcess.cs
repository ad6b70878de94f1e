using System;
using System.Collections;

namespace QuareTor.Xml.MuxMaker {
/// <summary>
/// Settings for the database step. The four boolean settings each have a flag that marks whether
/// they were set, and AddDbProcess fails unless all four flags are true. Playlist and clip ids
/// accumulate in lists.
/// </summary>
public class DbProcess
{
	/// <summary>
	/// DB_process.IndexTable_process要素
	/// 必須、ブール値
	/// </summary>
	protected bool indexTableProcess;

	/// <summary>
	/// DB_process.MovieObject_process要素
	/// 必須、ブール値
	/// </summary>
	protected bool movieObjectProcess;

	/// <summary>
	/// DB_process.MoviePlayList_List.Playlist_id要素
	/// 任意、文字列型
	/// </summary>
	protected ArrayList playListId;

	/// <summary>
	/// DB_process.MoviePlayList_List Attribute: All_PlayLists
	/// 必須、ブール値
	/// </summary>
	protected bool allPlayLists;

	/// <summary>
	/// DB_process.CLPI_List.CLIP_id要素
	/// 任意、文字列型
	/// </summary>
	protected ArrayList clipId;

	/// <summary>
	/// DB_process.CLPI_List Attribute: All_CLPI
	/// 必須、ブール値
	/// </summary>
	protected bool allClpi;

	/// <summary>
	/// DB_process.DB_dirs.DB_Intermediatefile_dir要素
	/// 必須、文字列型
	/// </summary>
	protected string dbIntermediatefileDir;

	/// <summary>
	/// DB_process.DB_dirs.DB_output_dir要素
	/// 必須、文字列型
	/// </summary>
	protected string dbOutputDir;

	/// <summary>
	/// DB処理情報のIndexTable_processの有効性を情報
	/// </summary>
	protected bool indexTableProcessFlag;

	/// <summary>
	/// DB処理情報のMovieObject_processの有効性を情報
	/// </summary>
	protected bool movieObjectProcessFlag;

	/// <summary>
	/// DB処理情報のAll_PlayListsの有効性を情報
	/// </summary>
	protected bool allPlayListsFlag;

	/// <summary>
	/// DB処理情報のAll_CLPIの有効性を情報
	/// </summary>
	protected bool allClpiFlag;

	public DbProcess()
	{
			// The id lists start empty, so the writer's null checks on them never fail for lists
			// made here; an empty list writes no id elements.
			playListId = new ArrayList();
			clipId = new ArrayList();
			// The values start false but count as unset until a setter raises the matching flag,
			// so false can still be written deliberately.
			indexTableProcess = false;
			movieObjectProcess = false;
			allPlayLists = false;
			allClpi = false;
			indexTableProcessFlag = false;
			movieObjectProcessFlag = false;
			allPlayListsFlag = false;
			allClpiFlag = false;
	}

	/**
	* ブール値のIndexTableProcessメンバーに引数の値を設定します
	* @param indexTableProcess	DB処理情報のIndexTableProcess
	*/
	public void SetIndexTableProcess(bool indexTableProcess) {
			this.indexTableProcess = indexTableProcess;
			indexTableProcessFlag = true;
	}

	/**
	* ブール値のIndexTableProcessメンバーの値を返します
	* @return boolean DB処理情報のIndexTableProcess
	*/
	public bool GetIndexTableProcess() {
			return indexTableProcess;
	}

	/**
	* DB処理情報のIndexTableProcess有効性の結果を返します
	* @return boolean trueは有効 falseは無効
	*/
	public bool IsIndexTableProcessFlag() {
			return indexTableProcessFlag;
	}

	/**
	* ブール値のMovieObjectProcessメンバーに引数の値を設定します
	* @param movieObjectProcess	DB処理情報のMovieObjectProcess
	*/
	public void SetMovieObjectProcess(bool movieObjectProcess) {
			this.movieObjectProcess = movieObjectProcess;
			movieObjectProcessFlag = true;
	}

	/**
	* ブール値のMovieObjectProcessメンバーの値を返します
	* @return boolean DB処理情報のMovieObjectProcess
	*/
	public bool GetMovieObjectProcess() {
			return movieObjectProcess;
	}

	/**
	* DB処理情報のMovieObjectProcess有効性の結果を返します
	* @return boolean trueは有効 falseは無効
	*/
	public bool IsMovieObjectProcessFlag() {
			return movieObjectProcessFlag;
	}

	/**
	* 文字列型のPlaylistIdメンバーに値を追加します。
	* @param playListId	DB処理情報のPlaylistId
	*/
	public bool SetPlayListId(string playListId) {
		// Appends rather than replaces, so calling it twice yields two Playlist_id elements, and
		// duplicates are kept. Only ids of exactly 5 characters are accepted; for example "00001"
		// is added, while "1" returns false and adds nothing.
		bool fRetVal = false;
			if(playListId == null) {
				// A null id is appended, not ignored, and it becomes one more Playlist_id entry
				// when written.
				this.playListId.Add(null);
				fRetVal = true;
			} else if (playListId.Length == 5) {
				this.playListId.Add(playListId);
				fRetVal = true;
			}
			return fRetVal;
	}

	/**
	* 文字列型のPlaylistIdメンバーの値を返します
	* @return ArrayList DB処理情報のPlaylistId
	*/
	public ArrayList GetPlayListId() {
			return playListId;
	}

	/**
	* ブール値のAllPlayListsメンバーに引数の値を設定します
	* @param allPlayLists	DB処理情報のAllPlayLists
	*/
	public void SetAllPlayLists(bool allPlayLists) {
			this.allPlayLists = allPlayLists;
			allPlayListsFlag = true;
	}

	/**
	* ブール値のAll_PlayListsメンバーの値を返します
	* @return boolean DB処理情報のAll_PlayLists
	*/
	public bool GetAllPlayLists() {
			return allPlayLists;
	}

	/**
	* DB処理情報のAllPlayLists有効性の結果を返します
	* @return boolean trueは有効 falseは無効
	*/
	public bool IsAllPlayListsFlag() {
			return allPlayListsFlag;
	}

	/**
	* 文字列型のClipIdメンバーに値を追加します
	* @param clipId	DB処理情報のAll_ClipIds
	*/
	public bool SetClipId(string clipId) {
		// Same append rule as SetPlayListId: only exactly 5 characters or null are accepted, and
		// duplicates are kept.
		bool fRetVal = false;
			if(clipId == null) {
				this.clipId.Add(null);
				fRetVal = true;
			} else if (clipId.Length == 5) {
				this.clipId.Add(clipId);
				fRetVal = true;
			}
			return fRetVal;
	}

	/**
	* 文字列型のClipIdメンバーの値を返します
	* @return ArrayList DB処理情報のClipId
	*/
	public ArrayList GetClipId() {
			return clipId;
	}

	/**
	* ブール値のAllClpiメンバーに引数の値を設定します
	* @param allClpi	DB処理情報のAllClpi
	*/
	public void SetAllClpi(bool allClpi) {
			this.allClpi = allClpi;
			allClpiFlag = true;
	}

	/**
	* ブール値のAll_Clpiメンバーの値を返します
	* @return boolean DB処理情報のAll_Clpi
	*/
	public bool GetAllClpi() {
			return allClpi;
	}

	/**
	* DB処理情報のAllClpi有効性の結果を返します
	* @return boolean trueは有効 falseは無効
	*/
	public bool IsAllClpiFlag() {
			return allClpiFlag;
	}

	/**
	* 文字列型のDbIntermediatefileDirメンバーに引数の値を設定します
	* @param dbIntermediatefileDir	DB処理情報のDbIntermediatefileDir
	*/
	public bool SetDbIntermediatefileDir(string dbIntermediatefileDir) {
		// Returns false and keeps the old value for paths longer than 512 characters. The writer
		// requires this path and the output path to be non-null.
		bool fRetVal = false;
		if(dbIntermediatefileDir == null) {
			this.dbIntermediatefileDir = null;
			fRetVal = true;
		} else if (dbIntermediatefileDir.Length <= 512) {
			this.dbIntermediatefileDir = dbIntermediatefileDir;
			fRetVal = true;
		}
		return fRetVal;
	}

	/**
	* 文字列型のDbIntermediatefileDirメンバーの値を返します
	* @return String DB処理情報のDbIntermediatefileDir
	*/
	public string GetDbIntermediatefileDir() {
			return dbIntermediatefileDir;
	}

	/**
	* 文字列型のDbOutputDirメンバーに引数の値を設定します
	* @param dbOutputDir	DB処理情報のDbOutputDir
	*/
	public bool SetDbOutputDir(string dbOutputDir) {
		bool fRetVal = false;
			if(dbOutputDir == null) {
			this.dbOutputDir = null;
			fRetVal = true;
			} else if (dbOutputDir.Length <= 512) {
			this.dbOutputDir = dbOutputDir;
			fRetVal = true;
			}
			return fRetVal;
	}

	/**
	* 文字列型のDbOutputDirメンバーの値を返します
	* @return String DB処理情報のDbOutputDir
	*/
	public string GetDbOutputDir() {
			return dbOutputDir;
	}
}
}
