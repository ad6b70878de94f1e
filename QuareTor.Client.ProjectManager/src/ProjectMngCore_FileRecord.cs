using System;

namespace QuareTor.Client.ProjectManager
{
    using QuareTor.Common.Error;
    using QuareTor.Database;

    /// <summary>
    /// ファイルレコードの取得・更新・削除 (ProjectMng から呼ばれ、IProjectMngDBIF に委譲する)
    /// </summary>
    public partial class ProjectMngCore
    {
        /// <summary>
        /// ファイルパスに対応するファイルレコードを取得する
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <returns>ファイルに対応するレコード</returns>
        public DbFileRecord GetFileRecord(string filePath)
        {
            return access.GetDbFileRecord(filePath);
        }

        /// <summary>
        /// ファイルレコードを更新する
        /// </summary>
        /// <param name="fileRecord">ファイルレコード</param>
        /// <returns>処理結果</returns>
        public AuthAppResult SetFileRecord(DbFileRecord fileRecord)
        {
            return access.SetDbFileRecord(fileRecord);
        }

        /// <summary>
        /// ファイルパスに対応するファイルレコードを削除する
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <returns>処理結果</returns>
        public AuthAppResult RemoveFileRecord(string filePath)
        {
            return access.RemoveDbFileRecord(filePath);
        }

        /// <summary>
        /// ファイルレコードに登録されているファイルパスの情報を取得する
        /// </summary>
        /// <returns>ファイルパスの情報</returns>
        public string[] GetFilePathsOfFileRecords()
        {
            return access.GetFilePathsOfFileRecords();
        }

        /// <summary>
        /// ファイルレコードに登録されていないファイルだが、登録すべきファイルが指定されたかどうか
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <returns>true==(filePathを処理対象に登録する必要がある) false==(filePathは処理対象外で良い)</returns>
        public bool IsUnlinkFileRecord(string filePath)
        {
            return access.IsUnlinkDbFileRecord(filePath);
        }
    }
}
