using System;

namespace QuareTor.Xml.MuxMaker {
using QuareTor.Resource;

/// <summary>
/// Project information. ProjectName, Author and Manufacturer are required by the writer, and
/// DriveType is optional.
/// </summary>
public class Information
{

	/// <summary>
	/// Information.ProjectName要素
	/// 必須、文字列型<`512
	/// </summary>
	protected string projectName;

	/// <summary>
	/// Information.Author要素
	/// 必須、文字列型<`255
	/// </summary>
	protected string author;

	/// <summary>
	/// Information.Manufacturer要素
	/// 必須、文字列型<`255
	/// </summary>
	protected string manufacturer;

	/// <summary>
	/// Information.DriveType要素
	/// 任意、文字列型
	/// </summary>
	protected string driveType;

	public Information()
	{
	}
	/**
	* 文字列型のProjectNameメンバーに引数の値を設定します
	* @param projectName	Information情報のProjectName
	*/
	public bool SetProjectName(string projectName) {
		// Returns false and keeps the previous value when the name is longer than 512 characters.
		// Null is accepted, which clears the field, but the writer then rejects the whole
		// Information block.
		bool fRetVal = false;
		if (projectName == null) {
			this.projectName = null;
			fRetVal = true;
		} else if (projectName.Length <= 512) {
			this.projectName = projectName;
			fRetVal = true;
		}
		return fRetVal;
	}

	/**
	* 文字列型のProjectNameメンバーの値を返します
	* @return String Information情報のProjectName
	*/
	public string GetProjectName() {
		return projectName;
	}

	/**
	* 文字列型のAuthorメンバーに引数の値を設定します
	* @param author	Information情報のAuthor
	*/
	public bool SetAuthor(string author) {
		// Same rule with a limit of 255 characters, so a 256-character author returns false and
		// the old value stays.
		bool fRetVal = false;
		if(author == null) {
			this.author = null;
			fRetVal = true;
		} else if (author.Length <= 255) {
			this.author = author;
			fRetVal = true;
		}
		return fRetVal;
	}

	/**
	* 文字列型のAuthorメンバーの値を返します
	* @return String Information情報のAuthor
	*/
	public string GetAuthor() {
		return author;
	}

	/**
	* 文字列型のManufacturerメンバーに引数の値を設定します
	* @param manufacturer	Information情報のManufacturer
	*/
	public bool SetManufacturer(string manufacturer) {
		// Same 255-character limit as Author.
		bool fRetVal = false;
		if(manufacturer == null) {
			this.manufacturer = null;
			fRetVal = true;
		} else if (manufacturer.Length <= 255) {
			this.manufacturer = manufacturer;
			fRetVal = true;
		}
		return fRetVal;
	}

	/**
	* 文字列型のManufacturerメンバーの値を返します
	* @return String Information情報のManufacturer
	*/
	public string GetManufacturer() {
		return manufacturer;
	}

	/**
	* 文字列型のDriveTypeメンバーに引数の値を設定します
	* @param drivetype	Information情報のDriveType
	*/
	public bool SetDriveType(string driveType) {
		// There is no length limit; both branches store the value and return true.
		bool fRetVal = false;
		if (driveType == null) {
			this.driveType = null;
			fRetVal = true;
		} else {
			this.driveType = driveType;
			fRetVal = true;
		}
		return fRetVal;
	}

	/**
	* 文字列型のDriveTypeメンバーの値を返します
	* @return String Information情報のDriveType
	*/
	public string GetDriveType() {
		return driveType;
	}
}
}
