/*
 * Holds the five file names that ProjectDefinitionWriter.AddXmlList writes under XML_List. Each
 * setter accepts null, or a string of at most 512 characters. Longer input is rejected, and the
 * previous value is kept.
 */
using System;

namespace QuareTor.Xml.MuxMaker {
public class XmlList
{
	/// <summary>
	/// XML_List.IndexTableFile要素
	/// 必須、文字列型<`512
	/// </summary>
	protected string indexTableFile;

	/// <summary>
	/// XML_List.MovieObjectFile要素
	/// 必須、文字列型<`512
	/// </summary>
	protected string movieObjectFile;

	/// <summary>
	/// XML_List.MoviePlayListFile要素
	/// 必須、文字列型<`512
	/// </summary>
	protected string moviePlayListFile;

	/// <summary>
	/// XML_List.ClipDescriptorFile要素
	/// 必須、文字列型<`512
	/// </summary>
	protected string clipDescriptorFile;

	/// <summary>
	/// XML_List.FsDescriptorFile要素
	/// 必須、文字列型<`512
	/// </summary>
	protected string fsDescriptorFile;

	/// <summary>
	/// All fields start null, so AddXmlList rejects a new object until every setter has been given
	/// a non-null value.
	/// </summary>
	public XmlList()
	{
	}

	/**
	* 文字列型のIndexTableFileメンバーに引数の値を設定します
	* @param indexTableFile	XmlList情報のIndexTableFile
	*/
	public bool SetIndexTableFile(string indexTableFile) {
		// Returns true for null or for up to 512 characters. A 513-character name returns false
		// and leaves the previous value in place.
		bool fRetVal = false;
		// Null is accepted here and clears the field, but AddXmlList later refuses it.
		if(indexTableFile == null) {
			this.indexTableFile = null;
			fRetVal = true;
		} else if (indexTableFile.Length <= 512) {
			this.indexTableFile = indexTableFile;
			fRetVal = true;
		}
		return fRetVal;
	}

	/**
	* 文字列型のIndexTableFileメンバーの値を返します
	* @return String XmlList情報のIndexTableFile
	*/
	public string GetIndexTableFile() {
		return indexTableFile;
	}

	/**
	* 文字列型のMovieObjectFileメンバーに引数の値を設定します
	* @param movieObjectFile	XmlList情報のMovieObjectFile
	*/
	public bool SetMovieObjectFile(string movieObjectFile) {
		// Follows the same rule as SetIndexTableFile: null, or a string of at most 512 characters.
		bool fRetVal = false;
		if(movieObjectFile == null) {
			this.movieObjectFile = null;
			fRetVal = true;
		} else if (movieObjectFile.Length <= 512) {
			this.movieObjectFile = movieObjectFile;
			fRetVal = true;
		}
		return fRetVal;
	}

	/**
	* 文字列型のMovieObjectFileメンバーの値を返します
	* @return String XmlList情報のMovieObjectFile
	*/
	public string GetMovieObjectFile() {
		return movieObjectFile;
	}

	/**
	* 文字列型のMoviePlayListFileメンバーに引数の値を設定します
	* @param moviePlayListFile	XmlList情報のMoviePlayListFile
	*/
	public bool SetMoviePlayListFile(string moviePlayListFile) {
		// Follows the same rule: null, or a string of at most 512 characters. Otherwise it returns
		// false and the value is unchanged.
		bool fRetVal = false;
		if(moviePlayListFile == null) {
			this.moviePlayListFile = null;
			fRetVal = true;
		} else if (moviePlayListFile.Length <= 512) {
			this.moviePlayListFile = moviePlayListFile;
			fRetVal = true;
		}
		return fRetVal;
	}

	/**
	* 文字列型のMoviePlayListFileメンバーの値を返します
	* @return String XmlList情報のMoviePlayListFile
	*/
	public string GetMoviePlayListFile() {
		return moviePlayListFile;
	}

	/**
	* 文字列型のClipDescriptorFileメンバーに引数の値を設定します
	* @param clipDescriptorFile	XmlList情報のClipDescriptorFile
	*/
	public bool SetClipDescriptorFile(string clipDescriptorFile) {
		// Follows the same rule: null, or a string of at most 512 characters. Otherwise it returns
		// false and the value is unchanged.
		bool fRetVal = false;
		if(clipDescriptorFile == null) {
			this.clipDescriptorFile = null;
			fRetVal = true;
		} else if (clipDescriptorFile.Length <= 512) {
			this.clipDescriptorFile = clipDescriptorFile;
			fRetVal = true;
		}
		return fRetVal;
	}

	/**
	* 文字列型のClipDescriptorFileメンバーの値を返します
	* @return String XmlList情報のClipDescriptorFile
	*/
	public string GetClipDescriptorFile() {
		return clipDescriptorFile;
	}

	/**
	* 文字列型のFsDescriptorFileメンバーに引数の値を設定します
	* @param fsDescriptorFile	XmlList情報のFsDescriptorFile
	*/
	public bool SetFsDescriptorFile(string fsDescriptorFile) {
		// Follows the same rule: null, or a string of at most 512 characters. Otherwise it returns
		// false and the value is unchanged.
		bool fRetVal = false;
		if(fsDescriptorFile == null) {
			this.fsDescriptorFile = null;
			fRetVal = true;
		} else if (fsDescriptorFile.Length <= 512) {
			this.fsDescriptorFile = fsDescriptorFile;
			fRetVal = true;
		}
		return fRetVal;
	}

	/**
	* 文字列型のFsDescriptorFileメンバーの値を返します
	* @return String XmlList情報のFsDescriptorFile
	*/
	public string GetFsDescriptorFile() {
		return fsDescriptorFile;
	}
}
}
