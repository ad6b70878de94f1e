using System.Collections;

using QuareTor.Objects.Layout;


namespace QuareTor.Library.BD
{
	/// <summary>
	/// 関連ストリームの参照情報
	/// </summary>
	public class RelevanceStreamInfo
	{
		/// <summary>
		/// クリップBDID
		/// </summary>
		int m_clipBDID;
		/// <summary>
		/// 次クリップリスト
		/// </summary>
		ArrayList m_nextClipList;
		/// <summary>
		/// 自クリップリスト
		/// </summary>
		ArrayList m_currentClipList;
		/// <summary>
		/// クリップグループ間の接続タイプ
		/// </summary>
		InterGroupType m_groupType;

		/// <summary>
		/// クリップBDIDプロパティ
		/// </summary>
		public int ClipBDID
		{
			get
			{
				return this.m_clipBDID;
			}
			set
			{
				this.m_clipBDID = value;
			}
		}
		/// <summary>
		/// 次クリップリストプロパティ
		/// </summary>
		public ArrayList NextClipList
		{
			get
			{
				return this.m_nextClipList;
			}
			// The list is stored by reference, so changes the caller makes afterwards show up
			// here.
			set
			{
				this.m_nextClipList = value;
			}
		}
		/// <summary>
		/// 自クリップリストプロパティ
		/// </summary>
		public ArrayList CurrentClipList
		{
			get
			{
				return this.m_currentClipList;
			}
			set
			{
				this.m_currentClipList = value;
			}
		}
		/// <summary>
		/// クリップグループ間の接続タイプ
		/// </summary>
		public InterGroupType GroupType
		{
			get
			{
				return this.m_groupType;
			}
			set
			{
				this.m_groupType = value;
			}
		}
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public RelevanceStreamInfo() : this( -1 )
		{
		}
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="clipBDID">クリップBDID</param>
		public RelevanceStreamInfo( int clipBDID )
		{
			// 各下位リストの生成
			this.m_nextClipList = new ArrayList();
			// Both lists start empty, not null, so callers can add to them straight away; a setter
			// can later replace them, even with null.
			this.m_currentClipList = new ArrayList();
			// 接続タイプはデフォルト対応
			this.m_groupType = InterGroupType.Unknown;
			
			// BDID設定
			this.m_clipBDID = clipBDID;
		}
	}
}
