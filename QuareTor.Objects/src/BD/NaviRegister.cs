/*
 * Holds navigation register metadata: NaviRegisterItem pairs a numeric ID with a name, an
 * explanation, a RegisterAttri access attribute and a RegisterEditFlg, and NaviRegisterList
 * gathers items of one RegisterType in an ArrayList. SetNaviRegisterItem places each new item
 * ahead of the first entry with a larger ID, keeping items added that way in ascending ID order.
 * The List property and GetNaviRegisterList both return that same ArrayList instance, not a copy.
 */
namespace QuareTor.Objects.BD {
    using System;
    using System.Collections;

    /// <summary>
    /// NaviレジスタリストのIDとシステムユースフラグを管理するためのクラス
    /// </summary>
    public class NaviRegisterItem {
        // メンバ変数
        private int             m_ID;
        private string          m_name;
        private string          m_explanation;
        private RegisterAttri	m_attribute;
        private RegisterEditFlg	m_edit;
        
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NaviRegisterItem( int ID, string name, string explanation, RegisterAttri attribute ) {
            m_ID = ID;
            m_name = name;
            m_explanation = explanation;
            m_attribute = attribute;
            // Items built without an edit argument start as RegisterEditFlg.Non.
            m_edit = RegisterEditFlg.Non;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NaviRegisterItem( int ID, string name, string explanation ) {
            m_ID = ID;
            m_name = name;
            m_explanation = explanation;
            // Without an attribute argument the register defaults to RegisterAttri.SystemOnly.
            m_attribute = RegisterAttri.SystemOnly;
            m_edit = RegisterEditFlg.Non;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NaviRegisterItem( int ID, string name, string explanation, RegisterAttri attribute, RegisterEditFlg edit ) {
            m_ID = ID;
            m_name = name;
            m_explanation = explanation;
            m_attribute = attribute;
            m_edit = edit;
        }
        
        /// <summary>
        /// ID参照
        /// </summary>
        public int ID {
            // ID has no setter, so the position an item took in a NaviRegisterList when it was
            // inserted stays consistent with its ID.
            get {return m_ID;}
        }

        /// <summary>
        /// 名前参照プロパティ
        /// </summary>
        public string Name {
            get {return m_name;}
            set {m_name = value;}
        }
        
        /// <summary>
        /// 説明参照プロパティ
        /// </summary>
        public string Explanation {
            get {return m_explanation;}
            set {m_explanation = value;}
        }

        /// <summary>
        /// ユーザーからの変更可否属性参照プロパティ
        /// </summary>
        public RegisterAttri Attribute {
            get {return m_attribute;}
            set {m_attribute = value;}
        }

        /// <summary>
        /// 変更履歴属性参照プロパティ
        /// </summary>
        public RegisterEditFlg Edit {
            get {return m_edit;}
            set {m_edit = value;}
        }
    }


    /// <summary>
    /// NaviRegisterクラスタの管理を行うクラス
    /// </summary>
    public class NaviRegisterList {
        // メンバ変数
        private RegisterType        m_type;
        private ArrayList           m_NaviRegisterList;

        public NaviRegisterList( RegisterType type ) {
            m_type = type;
            // Starts empty; items are normally added through SetNaviRegisterItem.
            m_NaviRegisterList = new ArrayList();
        }
        
        public RegisterType Type {
            get {
                return m_type;
            }
        }

        /// <summary>
        /// NaviRegisterListプロパティ参照プロパティ
        /// </summary>
        public ArrayList List {
            get {
                return m_NaviRegisterList;
            }
        }
        
        /// <summary>
        /// Naviレジスタリストを返す関数
        /// </summary>
        public ArrayList GetNaviRegisterList() {
            return m_NaviRegisterList;
        }
        
        /// <summary>
        /// Naviレジスタリストへの書込み
        /// </summary>
        /// <param name="Data">書き込むNaviレジスタ</param>
        public void SetNaviRegisterItem( NaviRegisterItem Data ) {
            InsertItem( Data );
        }
        
        /// <summary>
        /// Naviリストへのアイテム追加実装処理
        /// </summary>
        /// <param name="Data">格納する値</param>
        private void InsertItem( NaviRegisterItem Data ) {
            int i;
            int n = m_NaviRegisterList.Count;
                                                        
            // Linear scan for the first entry whose ID is strictly larger; with IDs [1, 5, 9] and
            // a new ID 5, the scan stops at index 2, so an equal ID goes after the existing one
            // and duplicates are kept.
            for(i = 0; i < n; i++) {
                // The cast requires every stored element to be a NaviRegisterItem; any other
                // object in the list makes it throw InvalidCastException.
                if (Data.ID < ((NaviRegisterItem)m_NaviRegisterList[i]).ID) {
                    m_NaviRegisterList.Insert(i, Data);
                    break;
                }
            }
            // i equals n only when the loop finished without a break, meaning the list was empty
            // or no larger ID exists, so the item is appended at the end.
            if(i == n) {    // 格納位置未確定
                m_NaviRegisterList.Add(Data);                
            }
        }
    }
}
