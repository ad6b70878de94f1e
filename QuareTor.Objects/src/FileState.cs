using System;

namespace QuareTor.Objects
{
	/// <summary>
	/// ファイル情報の更新の状態を表す列挙型
	/// </summary>
	[Flags]
	public enum FileState
	{
		/// <summary>
		/// 更新されていない(実体で存在しなかったからこうなっている)
		/// </summary>
		None = 0,

		/// <summary>
		/// ファイルの情報に変更は無かった
		/// </summary>
		NoChange = 1,

		/// <summary>
		/// ファイルが存在しない
		/// </summary>
		Unavailable = 0x10000000,

		/// <summary>
		/// ファイルサイズの値が更新された
		/// </summary>
		LengthChanged = 16,

		/// <summary>
		/// 生成日の値が更新された
		/// </summary>
		CreationTimeChanged = 32,

		/// <summary>
		/// 更新日の値が更新された
		/// </summary>
		LastWriteTimeChanged = 64,

		/// <summary>
		/// ファイルのチェックサムが更新された
		/// </summary>
		ChecksumChanged = 128,

		/// <summary>
		/// ファイル情報が全部更新された
		/// </summary>
		Changed = ( LengthChanged | CreationTimeChanged | LastWriteTimeChanged | ChecksumChanged )
	}
}
