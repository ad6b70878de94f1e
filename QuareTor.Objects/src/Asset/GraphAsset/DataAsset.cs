using System;
using QuareTor.Common;

namespace QuareTor.Objects.Asset.GraphAsset
{
	/// <summary>
	/// このクラスは、データアセットを表すクラスです。
	/// VOBファイルは、１本のVOB をデータアセットとして扱います。
	/// データアセットは、VOB に含まれるビデオ・オーディオ等の情報は保持できませ
	/// ん。
	/// </summary>
    [Serializable]
    public class DataAsset : AbstractAsset
    {
        /// <summary>作成日時</summary>
        protected DateTime m_CreatedDateTime;
        /// <summary>変更日時</summary>
        protected DateTime m_UpdatedDateTime;
        /// <summary>
        /// コンストラクタ<br/>
        /// 作成日時を引数で取らないバージョンのコンストラクタです。
        /// このクラスのコンストラクタを利用したインスタンスでは、作成日時はシステ
        /// ムの現在日時となります。
        /// </summary>
        /// <param name="lID">アセットに割り当てるID</param>
        /// <param name="strName">アセット名称</param>
        public DataAsset(long lID, string strName)
				: base(lID, strName, CodingType.Unknown, true, null)
        {
            // This constructor always stamps the creation time with the current local time; use
            // the other one when restoring a stored time.
            this.ObjectType = QuareTor.Common.ObjectType.Unknown;
            m_CreatedDateTime = DateTime.Now;
        }
        /// <summary>
        /// コンストラクタ<br/>
        /// 作成日時を引数で指定するクラスコンストラクタです。
        /// データベースからデータアセットデータを取り出す場合等に利用します。
        /// </summary>
        /// <param name="lID">アセットに割り当てるID</param>
        /// <param name="strName">アセット名称</param>
        /// <param name="bCreated">アセット作成日時</param>
        public DataAsset(long lID, string strName, DateTime bCreated)
				: base(lID, strName, CodingType.Unknown, true, null)
        {
            this.ObjectType = QuareTor.Common.ObjectType.Unknown;
            // 引数でもらった作成日時を設定します。
            m_CreatedDateTime = bCreated;
        }
        /// <summary>プロパティ CreatedDateTime</summary>
        public DateTime CreatedDateTime
        {
            get { return m_CreatedDateTime; }
        }
        /// <summary>プロパティ CreatedDateTimeDB</summary>
        public DateTime CreatedDateTimeDB
        {
            // Write-only setters let stored values be loaded, while the read properties have no
            // setter.
            set { m_CreatedDateTime = value; }
        }
        /// <summary>プロパティ UpdatedDateTime</summary>
        public DateTime UpdatedDateTime
        {
            get { return m_UpdatedDateTime; }
        }
        /// <summary>プロパティ UpdatedDateTimeDB</summary>
        public DateTime UpdatedDateTimeDB
        {
            set { m_UpdatedDateTime = value; }
        }
        /// <summary>
        /// メソッド UpdateTime<br/>
        /// メソッドの呼び出し時に実行されたシステムの現在日時を、アセットの更新時刻
        /// として設定します。
        /// </summary>
        public void UpdateTime()
        {
            // アセット更新日時をシステム現在時刻に設定
            m_UpdatedDateTime = DateTime.Now;
        }
    }
}
