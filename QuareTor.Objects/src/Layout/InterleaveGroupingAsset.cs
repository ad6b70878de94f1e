/*
 * Keeps the list of interleave groups, each a LayoutGroupEntry with a type, an ID and an ordered
 * list of file IDs. Callers use it to create groups, look them up and move file IDs in and out.
 * AddGroup gives a new group the lowest free ID among groups of the same type, and
 * GetPhysicalFileSequence flattens all file IDs in list order. File-level edits find the group
 * through GetGroup or GetGroupEntryByFileID, then call SetGroup, which replaces the match by type
 * and ID or appends. RemoveGroup leaves the last remaining group in place.
 */
using System;
using System.Collections;

using QuareTor.Common.Interface;
using System.Collections.Generic;

namespace QuareTor.Objects.Layout {
    /// <summary>
    /// InterleaveGroupingモードのデータ情報
    /// </summary>
    public class InterleaveGroupingAsset : IAssetObject {
        /// <summary>
        /// Untyped list whose elements are cast to LayoutGroupEntry while iterating, so other types
        /// stored through the setter throw during lookups.
        /// </summary>
        private ArrayList m_interleaveGroupList;        //Group情報を格納する領域

        #region プロパティ
        public ArrayList InterleaveGroupList {
            get { return m_interleaveGroupList; }
            set { m_interleaveGroupList = value; }
        }
        #endregion

        #region IAssetObject メンバ
        /// <summary>
        /// オブジェクトID
        /// </summary>
        public long ID {
            // ID always reads 0 and the parent IDs -1; all three setters discard the value.
            get { return 0; }
            set { ; }
        }
        /// <summary>
        /// オブジェクト名
        /// </summary>
        public string Name {
            get { return "Layout_InterleaveGrouping"; }
        }
        /// <summary>
        /// オブジェクトタイプ
        /// </summary>
        public QuareTor.Common.ObjectType ObjectType {
            get { return QuareTor.Common.ObjectType.InterleaveGrouping; }
        }
        /// <summary>
        /// 仮想ファイル判定フラグ
        /// </summary>
        public bool IsVirtual {
            get { return false; }
        }
        /// <summary>
        /// 属するフォルダのID
        /// </summary>
        public long ParentFolderID {
            get { return -1; }
            set { ; }
        }
        /// <summary>
        /// 属するドキュメントのID
        /// </summary>
        public long ParentObjectID {
            get { return -1; }
            set { ; }
        }

        /// <summary>
        /// Starts true; this class only exposes it and never changes it.
        /// </summary>
        private bool m_updateFlag = true;
        /// <summary>
        /// Indexテーブルの更新が必要かどうか。
        /// またInter Leaved Modeを最初に選択した時、【m_interleaveGroupList】情報を初期化するのに利用する。
        /// </summary>
        public bool UpdateFlag {
            get { return m_updateFlag; }
            set { m_updateFlag = value; }
        }

        #endregion

        #region コンストラクタ
        /// <summary>
        /// InterleaveGroupingAsset コンストラクタ
        /// </summary>
        public InterleaveGroupingAsset() {
            //Initialize
            m_interleaveGroupList = new ArrayList();
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 初期用のインターリーブグループエントリを生成とインターリーブグループリスに追加する
        /// </summary>
        public void InitGroupEntry() {
            // Seeds one Sequence group with ID 0 and file IDs 2, 3, 12, 14, 16 and 17, in that
            // order. It appends, so a second call yields two Sequence groups with ID 0, of which
            // GetGroup finds only the first.
            ArrayList groupFileIDList = new ArrayList();
            groupFileIDList.Add(2);                                 //FileID #2 "MPEGSTRM1V.M2TS"
            groupFileIDList.Add(3);                                 //FileID #3 "MPEGSTRM1V.AC3"
            groupFileIDList.Add(12);                                //FileID #12 "MPEGSTRM2V.M2TS"
            groupFileIDList.Add(14);                                //FileID #14 "MPEGSTRM2V.AC3"
            groupFileIDList.Add(16);                                //FileID #16 "MPEGSTRM2V.PGS"
            groupFileIDList.Add(17);                                //FileID #17 "MPEGSTRM2V.TXT"
            LayoutGroupEntry groupEntry = new LayoutGroupEntry(
                0, InterGroupType.Sequence, groupFileIDList);       //Group生成
            m_interleaveGroupList.Add(groupEntry);                  //Group追加
        }
        /// <summary>
        /// インターリーブGroup追加
        /// </summary>
        /// <param name="GroupType">追加するGroupのタイプ</param>
        /// <returns>追加したIndex</returns>
        public LayoutGroupEntry AddGroup(InterGroupType GroupType) {
            // Unknown is rejected with null, and nothing is added.
            if (GroupType == InterGroupType.Unknown) {
                return null;
            }

            LayoutGroupEntry entry = null;
            ArrayList groupIDList = new ArrayList();

            //IDが歯抜けになった場合のために、格納されているIDを調べる
            foreach (LayoutGroupEntry groupEntry in m_interleaveGroupList) {
                // Only IDs from groups of the same type are collected, so each type numbers its
                // groups independently.
                if (GroupType.Equals(groupEntry.GroupType)) {
                    groupIDList.Add(groupEntry.GroupID);
                }
            }
            groupIDList.Sort();

            //登録されていないIDを探す
            int i = 0;
            // After sorting, the first position whose ID differs from its index is a gap, and that
            // index becomes the new ID. For example, IDs [0, 1, 3] give 2 and [1, 2] give 0, while
            // [0, 1, 2] contain no gap.
            for (i = 0; i < groupIDList.Count; i++) {
                if (i != (int)groupIDList[i]) {
                    entry = new LayoutGroupEntry(i, GroupType, new ArrayList());
                    break;
                }
            }
            // With no gap the new ID is the count, e.g. [0, 1, 2] gives 3; with no groups of this
            // type, i is still 0, so the first group gets ID 0.
            if (entry == null) {
                if (groupIDList.Count != 0) {
                    i = groupIDList.Count;
                }
                entry = new LayoutGroupEntry(i, GroupType, new ArrayList());
            }

            // The new group starts with an empty file list and is appended at the end. Its place
            // in the list, and so in GetPhysicalFileSequence, therefore follows all existing
            // groups whatever its ID.
            m_interleaveGroupList.Add(entry);

            return entry;
        }

        /// <summary>
        /// インターリーブGroup削除
        /// </summary>
        /// <param name="groupEntry"></param>
        /// <returns></returns>
        public int RemoveGroup(LayoutGroupEntry groupEntry) {
            // With one group left the call does nothing and returns 1. Otherwise ArrayList.Remove
            // drops the first element equal to the argument, and a group not in the list leaves
            // the count unchanged.
            if (m_interleaveGroupList.Count > 1) {
                m_interleaveGroupList.Remove(groupEntry);
            }

            return m_interleaveGroupList.Count;
        }

        /// <summary>
        /// 指定行の情報を取得する
        /// </summary>
        /// <param name="groupType">グループのタイプ</param>
        /// <param name="groupID">グループのID</param>
        /// <returns>取得したグループEntry(見つからない場合はnullを返す)</returns>
        public LayoutGroupEntry GetGroup(InterGroupType groupType, int groupID) {
            // Returns the first group matching both type and ID, in list order.
            foreach (LayoutGroupEntry entry in m_interleaveGroupList) {
                if ((entry.GroupType == groupType) && (entry.GroupID == groupID)) {
                    return entry;
                }
            }

            return null;
        }

        /// <summary>
        /// 対象のFileIDが含まれているか調べる
        /// </summary>
        /// <param name="fileID"></param>
        /// <returns></returns>
        public LayoutGroupEntry GetGroupEntryByFileID(int fileID) {
            // The break leaves only the inner loop, so the scan goes on through later groups; if
            // several groups hold fileID, the last one in the list is returned.
            LayoutGroupEntry found = null;
            foreach (LayoutGroupEntry entry in m_interleaveGroupList) {
                if (entry.FileIDList.Count != 0) {
                    foreach (int id in entry.FileIDList) {
                        if (id == fileID) {
                            found = entry;
                            break;
                        }
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// インターリーブListの更新
        /// </summary>
        /// <param name="groupEntry">設定するデータ</param>
        /// <returns>現在のグループエントリ数</returns>
        public int SetGroup(LayoutGroupEntry groupEntry) {

            // Matches on ID and type, and i stops at the match, so i reaching Count means nothing
            // matched and the entry is appended. For example, with two groups and no match the
            // loop ends at i = 2, the entry is added, and 3 is returned.
            int i;
            for (i = 0; i < m_interleaveGroupList.Count; i++) {
                LayoutGroupEntry entry = (LayoutGroupEntry)m_interleaveGroupList[i];
                if ((entry.GroupID == groupEntry.GroupID) &&
                        (entry.GroupType == groupEntry.GroupType)) {
                    m_interleaveGroupList[i] = groupEntry;
                    break;
                }
            }
            
            if (m_interleaveGroupList.Count <= i) {
                m_interleaveGroupList.Add(groupEntry);
            }

            return m_interleaveGroupList.Count;
        }

        /// <summary>
        /// 指定したグループタイプのグループ数取得
        /// </summary>
        /// <param name="groupType">検索するグループタイプ</param>
        /// <returns>対象のグループ数</returns>
        public int GetNumberOfGroup(InterGroupType groupType) {
            int count = 0;
            foreach (LayoutGroupEntry entry in m_interleaveGroupList) {
                if (entry.GroupType == groupType) {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// シーケンスグループで設定されてるファイルIDの順番と同じに並んだ情報を取得する
        /// </summary>
        /// <returns></returns>
        public ArrayList GetPhysicalFileSequence() {
            // Concatenates every group's file IDs in group order with no filter on group type, so
            // a file ID held by two groups appears twice.
            ArrayList list = new ArrayList();

            //メソッド定義時は、対象のグループのみだったが、今はグループ種類は、Sequence
            //のみなのでgroupEntry.GroupType == InterGroupType.Sequenceは不要
            foreach (LayoutGroupEntry groupEntry in m_interleaveGroupList) {
                foreach (int fileID in groupEntry.FileIDList) {
                    list.Add(fileID);
                }
            }

            return list;
        }

        /// <summary>
        /// GroupEntryにFileIDを追加する
        /// </summary>
        /// <param name="groupType">追加するグループのタイプ</param>
        /// <param name="groupID">追加するグループのID</param>
        /// <param name="fileID"></param>
        /// <returns></returns>
        public int AddFileEntryGroup(InterGroupType groupType, int groupID, int fileID, int idx) {
            // Returns the group's new file count, or -1 when the group is missing or already holds
            // fileID; idx is handed to LayoutGroupEntry.AddFileEntry together with fileID.
            int ret = -1;
            LayoutGroupEntry entry = GetGroup(groupType, groupID);
            if ((entry != null) && !entry.FileIDList.Contains(fileID)) {
                entry.AddFileEntry(idx, fileID);
                ret = entry.FileIDList.Count;
                // GetGroup returned the first list element with this type and ID, which is the
                // same slot SetGroup matches, so the entry is stored back in its own place.
                SetGroup(entry);
            }
            return ret;
        }

        /// <summary>
        /// FileEntryを指定したグループから削除する
        /// </summary>
        /// <param name="groupType"></param>
        /// <param name="groupID"></param>
        /// <param name="fileID"></param>
        /// <returns></returns>
        public int RemoveFileEntryGroup(InterGroupType groupType, int groupID, int fileID) {
            int ret = -1;
            LayoutGroupEntry entry = GetGroup(groupType, groupID);
            if ((entry != null) && entry.FileIDList.Contains(fileID)) {
                // Returns the remaining file count, or -1 if the group is missing or does not hold
                // fileID.
                entry.FileIDList.Remove(fileID);
                ret = entry.FileIDList.Count;
                SetGroup(entry);
            }
            return ret;
        }

        /// <summary>
        /// 登録されている部分から指定したFileIDを削除する
        /// </summary>
        /// <param name="fileID"></param>
        /// <returns></returns>
        public int RemoveFileEntryGroup(int fileID) {
            int ret = -1;
            // Works on the group GetGroupEntryByFileID picks, which is the last one holding
            // fileID, so other groups holding the same ID keep it.
            LayoutGroupEntry entry = GetGroupEntryByFileID(fileID);
            if ((entry != null) && entry.FileIDList.Contains(fileID)) {
                entry.FileIDList.Remove(fileID);
                ret = entry.FileIDList.Count;
                SetGroup(entry);
            }
            return ret;
        }

        #endregion
    }
}
