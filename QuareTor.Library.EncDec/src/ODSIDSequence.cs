/*
 * Builds and searches doubly linked chains of ODS segments, one per still image, taking each
 * segment from a shared ODSManager_IG pool. Regist starts a chain. IsAddOK checks whether an image
 * list already sits in the chains, matching in both list order and link direction. When part of it
 * is there, it fills PartialContainInf with the longest run that ends at a chain end. Add, given
 * that PartialContainInf, creates segments only for the images past that run and hangs them off
 * its end. Each new segment also goes into m_odsSeqList, which the lookups scan, while
 * NumberingObjectID walks the chain from m_firstIDODS.
 */
using System.Collections;

using QuareTor.Objects.Asset;
using QuareTor.Common.Error;
using QuareTor.UI.Log;

namespace QuareTor.Library.EncDec
{
    /// <summary>
    /// MXFファイル内に登録されているアセットを取得するためにリンクで関連しているODSリストを管理する機能を持つクラス
    /// 順方向のリストは
    /// str_odsManager ----> str_odsInf1 <-----> str_odsInf2 <-----> str_odsInf3 ----> NULL
    /// m_firstIDODS                                                   m_lastIDODS
    /// 逆方向のリストはm_odsManagerと逆向きにリンクされている　 
    /// </summary>
    public class ODSIDSequence
    {
        ///<summary>Still Imageを管理するリスト</summary>
        private ArrayList m_odsSeqList = null;

        ///<summary>ODSManagerクラスのオブジェクト</summary>
        private ODSManager_IG m_odsManager = null;

        ///<summary>Still Imageを管理する順方向リストの先頭</summary>
        private Segment_ODS_IG m_firstIDODS = null;

        ///<summary>Still Imageを管理する順方向リストの最後</summary>
        private Segment_ODS_IG m_lastIDODS = null;

        /// <summary>コンストラクタ</summary>
        public ODSIDSequence(ODSManager_IG odsManager)
        {
            // The manager is the segment pool. GetNewODS returning null means it is exhausted,
            // which each registering method logs against MaxNumberOfODSs and reports as
            // ExceedMaxNumberOfObject.
            m_odsManager = odsManager;
            m_odsSeqList = new ArrayList();
        }
        #region プロパティ
        /// <summary>順方向リストの先頭のODS</summary>
        public Segment_ODS_IG FirstIDODS
        {
            get{ return m_firstIDODS; }
        }

        /// <summary>順方向リストの最後のODS</summary>
        public Segment_ODS_IG LastIDODS
        {
            get{ return m_lastIDODS;}
        }
        #endregion

        #region グループIDを記録する方法変更に伴う処理の追加
        /// <summary>
        /// ODSIDSequenceの先頭から末尾へ、連番でobject_idを振る
        /// </summary>
        public void NumberingObjectID(ref ushort object_id)
        {
            // Walks only the chain reachable forward from m_firstIDODS, so segments in
            // m_odsSeqList that are not on that chain get no ID.
            Segment_ODS_IG forwardIDODS = m_firstIDODS;

            while (true)
            {
                if (forwardIDODS == null) break;

                // Post-increment with ref lets numbering continue across calls: starting at 5 with
                // three linked segments gives them 5, 6 and 7 and leaves the caller's counter at
                // 8.
                forwardIDODS.ID = object_id++;

                forwardIDODS = forwardIDODS.ForwardIDODS;
            }
        }
        #endregion

        /// <summary>
        /// 新規にOdsセグメントリストを生成し、指定したアセットリストを登録していく。
        /// 既に他のアセットが関連付けられていたとしても無関係に生成される。
        /// </summary>
        ///<param name="list"></param>
        public AuthAppResult Regist(ArrayList list, ODSGroup group)
        {
            // An offset of 0 and no predecessor means every image in the list gets a new segment
            // and the first one has no backward link.
            return Regist_Forword(list, 0, null, group);

        }

        /// <summary>
        /// 新規にOdsセグメントリストを生成し、Still Imageを登録する。
        /// 既に他のアセットが関連付けられていたとしても無関係に生成される。
        /// </summary>
        ///<param name="image"></param>
        public AuthAppResult Regist(StillImage image, ODSGroup group)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            //odsListにStill Imageのデータを登録し、ODSIDとバージョン番号が同じで、ファイルに記録されていないoｄｓを返す。
            Segment_ODS_IG newODS = (Segment_ODS_IG)m_odsManager.GetNewODS();
            if (newODS == null)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "NumberOfObjectsInADisplaySetExceedsMaximum", m_odsManager.MaxNumberOfODSs);
                return new AuthAppResult(AuthAppResultCode.ExceedMaxNumberOfObject);
            }

            newODS.Asset = image;
            newODS.VersionNumber = 0;
            newODS.ImageAssetID = image.ID;
            newODS.IsEncoded = false;
            newODS.Group = group;
            newODS.ForwardIDODS = null;
            newODS.BackwardIDODS = null;
            // Only Still_OSDImage assets are OdsAsset instances carrying a data offset; every
            // other coding type records 0.
            if (image.CodingType == CodingType.Still_OSDImage)
            {
                newODS.DataOffset_org = ((OdsAsset)(object)image).DataOffset;
            }
            else
            {
                newODS.DataOffset_org = 0;
            }

            m_odsSeqList.Add(newODS);
            m_lastIDODS = newODS;
            m_firstIDODS = newODS;

            return result;
        }

        #region SrfLibの拡張
        /// <summary>
        /// 指定したリスト(高い方から)の登録が可能かを判定される。
        /// 
        /// 判定結果
        ///  LocalResult
        ///      LocalResult.Impossible     1つも関連しているODSが存在しない
        ///      LocalResult.ContainAll     リストに含まれているアセットが全て含まれている
        ///      LocalResult.ContainPartial アセットが順方向もしくは逆方向に部分的にリストに含まれている
        ///  partialContainInf
        ///      direction      アセット部分を含んでいるリストの方向   Forward or Backward or None
        ///      continuaousODS アセットを含んでいるリストの開始ODS
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public LocalResult IsAddOK(ArrayList list, ref PartialContainInf partialContainInf)
        {
            LocalResult result = LocalResult.Impossible;

            //0:src->dst1, 1:src<-dst2
            PartialContainInf[] tmpPci = new PartialContainInf[2] ;
            int LoopNum = 1;

            partialContainInf.Initialyze();
            tmpPci[0].Initialyze(); tmpPci[1].Initialyze();

            //Srcに対するリストの先頭アセットでチェック
            result = IsAddOK2(list, ref tmpPci[0]);
            // Every image of the list, in its given order, is already a chain run, so nothing
            // needs creating.
            if (result == LocalResult.ContainAll) return LocalResult.ContainAll;

            // Reversing a one-element list gives the same list, so the reverse check runs only for
            // two or more images.
            if (list.Count != 1)
            {
                ArrayList rearrangeList = new ArrayList();
                // Checks the list back to front so that its last image can serve as the head
                // matched against existing segments.
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    StillImage image = (StillImage)list[i];

                    rearrangeList.Add(image);
                }

                //Srcに対するリストの最後尾アセットでチェック
                result = IsAddOK2(rearrangeList, ref tmpPci[1]);
                if (result == LocalResult.ContainAll) return LocalResult.ContainAll;

                // LoopNum counts the candidate slots filled in tmpPci, which the selection loop
                // below compares.
                LoopNum += 1;
            }

            //最も長く連結できる方向とODSを決定する
            for (int tmpCnt = 0; tmpCnt < LoopNum; tmpCnt++)
            {
                if (tmpPci[tmpCnt].direction_dst != Direction.None)
                {
                    // The strict comparison means that on equal counts the candidate from the
                    // list's own order, slot 0, is kept.
                    if (partialContainInf.numberOfContain < tmpPci[tmpCnt].numberOfContain)
                    {
                        // direction_src records whether Add must reverse the list before creating
                        // segments, so its order matches the order that was matched here.
                        if (tmpCnt == 0)
                            partialContainInf.direction_src = Direction.Forward;
                        else
                            partialContainInf.direction_src = Direction.Backward;

                        partialContainInf.direction_dst = tmpPci[tmpCnt].direction_dst;
                        partialContainInf.continuaousODS = tmpPci[tmpCnt].continuaousODS;
                        partialContainInf.startODS = tmpPci[tmpCnt].startODS;
                        partialContainInf.numberOfContain = tmpPci[tmpCnt].numberOfContain;
                    }
                    // Any candidate with a direction makes the result partial, even one that did
                    // not beat the other slot.
                    result = LocalResult.ContainPartial;
                }
            }

            // When no candidate had a direction, this is the result of the last IsAddOK2 call.
            return result;
        }

        /// <summary>
        /// ODSIDSequenceに含まれているリストの先頭のStill Imageのハッシュ値を
        /// StillImageに含まれているハッシュ値に基づいて検索する．
        /// （ファイルに記録されていないアイテムのハッシュ値は無視する）
        /// </summary>
        /// <param name="image"></param>
        /// <param name="partialContainInf"></param>
        /// <returns></returns>
        public LocalResult IsAddOK(StillImage image, ref PartialContainInf partialContainInf)
        {
            LocalResult result = LocalResult.Impossible;

            partialContainInf.Initialyze();

            for(int cnt=0; cnt<m_odsSeqList.Count; cnt++)
            {
                Segment_ODS_IG ods = (Segment_ODS_IG)m_odsSeqList[cnt];

                // A segment matches when its asset has the same ID or an equal hash. Segments are
                // not skipped by their IsEncoded state here.
                if (image.ID == ods.Asset.ID ||
                    ObjectHash.HashCmp(image.HashValue, ((StillImage)(object)ods.Asset).HashValue))
                {
                    result = LocalResult.ContainAll;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// 現在所有しているODSSequenceの最後尾にStill Imageを追加する
        /// </summary>
        /// <param name="image"></param>
        public AuthAppResult Add(StillImage image, ODSGroup group)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            Segment_ODS_IG newODS = (Segment_ODS_IG)m_odsManager.GetNewODS();
            if (newODS == null)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "NumberOfObjectsInADisplaySetExceedsMaximum", m_odsManager.MaxNumberOfODSs);
                return new AuthAppResult(AuthAppResultCode.ExceedMaxNumberOfObject);
            }

            newODS.Asset = image;
            newODS.VersionNumber = 0;
            newODS.ImageAssetID = image.ID;
            newODS.IsEncoded = false;
            newODS.Group = group;
            newODS.ForwardIDODS = null;
            newODS.BackwardIDODS = m_lastIDODS;
            // Needs an existing tail, so Regist must have run first; otherwise m_lastIDODS is null
            // and this line throws.
            m_lastIDODS.ForwardIDODS = newODS;
            if (image.CodingType == CodingType.Still_OSDImage)
            {
                newODS.DataOffset_org = ((OdsAsset)(object)image).DataOffset;
            }
            else
            {
                newODS.DataOffset_org = 0;
            }

            m_odsSeqList.Add(newODS);
            m_lastIDODS = newODS;

            return result;
        }

        /// <summary>
        /// 新規アセットを現在所有しているODSSequenceに追加する
        /// partialContainInf.directionの方向に、それ自身で構成されているODSSequenceを連結する．
        /// 連結方向が逆の場合は、指定された方法で受け取ったODSSequenceを逆にして処理する。
        /// 既に他のアセットが関連付けられていた場合は新規に登録がされる。
        /// IsAddODS()でLocalResult.ContainPartial("アセットの一部を含んでいるリスト")だった場合に使用する
        /// </summary>
        /// <param name="list_in"></param>
        public AuthAppResult Add(ArrayList list_in, ODSGroup group, PartialContainInf partialContainInf)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            // The caller's list is never reordered; a reversed copy is made only when
            // direction_src is Backward.
            ArrayList list = list_in;

            //連結方向が逆のリストの場合逆にする為、新規にリストを作成し順番を逆にして処理する
            if (partialContainInf.direction_src == Direction.Backward)
            {
                list = new ArrayList();
                for (int i = list_in.Count - 1; i >= 0; i--)
                {
                    StillImage image = (StillImage)list_in[i];

                    list.Add(image);
                }
            }

            // The first numberOfContain images already exist ending at continuaousODS. Only the
            // rest are created, joined to that segment in the matched direction.
            if (partialContainInf.direction_dst == Direction.Forward)
            {
                result = Regist_Forword(list, partialContainInf.numberOfContain,
                                           partialContainInf.continuaousODS, group);
            }
            else
            {
                result = Regist_Backword(list, partialContainInf.numberOfContain,
                                           partialContainInf.continuaousODS, group);
            }

            return result;
        }
        #endregion

        /// <summary>
        /// 指定したリストの追加可能を判定する補助メソッド
        /// </summary>
        ///<param name="list"></param>
        ///<param name="partialContainInf"></param>
        private LocalResult IsAddOK2(ArrayList list, ref PartialContainInf partialContainInf)
        {
            LocalResult result = LocalResult.Impossible;

            PartialContainInf[] tmpPci = new PartialContainInf[2];
            partialContainInf.Initialyze();

            //リストの先頭のアセットに関連しているODSを探して、最長の連結ODSを見つける
            StillImage headImage = (StillImage)list[0];
            for (int cnt = 0; cnt < m_odsSeqList.Count; cnt++)
            {
                Segment_ODS_IG odsInf = (Segment_ODS_IG)m_odsSeqList[cnt];
                // Any segment may match the head, so several starting points are tried and the
                // best partial run among them is kept.
                if (headImage.ID == odsInf.Asset.ID ||
                    ObjectHash.HashCmp(headImage.HashValue, ((StillImage)(object)odsInf.Asset).HashValue))
                {
                    //リストに関連しているアセットが一つだけの場合はContainAll．或いは下の処理をしないように抜ける．
                    if (list.Count == 1)
                    {
                        result = LocalResult.ContainAll;
                        break;
                    }

                    tmpPci[0].Initialyze(); tmpPci[1].Initialyze();
                    //アセットが関連しているODSがみつかれば、そのアセットから順・逆方法にリスト内のアセットが含まれているかを確認する
                    if ((result = IsContainAllImages(Direction.Forward, odsInf, list, ref tmpPci[0])) == LocalResult.ContainAll) break;
                    if ((result = IsContainAllImages(Direction.Backward, odsInf, list, ref tmpPci[1])) == LocalResult.ContainAll) break;

                    //比較して、ODSベース+探索方向が違うリストがあっても、最もHitした個数が多い場合はPartialContainInfに登録する
                    for( int tmpCnt=0; tmpCnt<2; tmpCnt++ ) 
                     if (tmpPci[tmpCnt].direction_dst != Direction.None &&
                           partialContainInf.numberOfContain < tmpPci[tmpCnt].numberOfContain)
                     {
                         partialContainInf.direction_dst = tmpPci[tmpCnt].direction_dst;
                         partialContainInf.continuaousODS = tmpPci[tmpCnt].continuaousODS;
                         // startODS is the segment that matched the head image, while
                         // continuaousODS is where the matched run ends.
                         partialContainInf.startODS = odsInf;
                         partialContainInf.numberOfContain = tmpPci[tmpCnt].numberOfContain;
                     }
                }
            }

            //完全にはコンテインしておらず、部分的にはエンコードされている場合は条件をセットする
            if (result != LocalResult.ContainAll && partialContainInf.direction_dst != Direction.None)
            {
                result = LocalResult.ContainPartial;
            }

            return result;
        }

        /// <summary>
        /// 指定したODSから指定した順方向に、リストAssetが含まれているかを確認する
        /// </summary>
        /// <param name="direction"></param>
        /// <param name="startODS"></param>
        /// <param name="list"></param>
        /// <param name="partialContainInf"></param>
        /// <returns></returns>
        private LocalResult IsContainAllImages(Direction direction, Segment_ODS_IG startODS,
                                               ArrayList list, ref  PartialContainInf partialContainInf)
        {
            LocalResult result = LocalResult.Impossible;
            Segment_ODS_IG ods = null;
            Segment_ODS_IG preODS = startODS;

            if (direction == Direction.Forward)
            {
                ods = startODS.ForwardIDODS;
            }
            else
            {
                ods = startODS.BackwardIDODS;
            }

            //最初のアセットのチェックはスキップすることで、無駄に処理しない
            for (int cnt = 1; cnt < list.Count; cnt++)
            {
                // The chain ended before the list did, so new segments could be attached at
                // preODS. Example: list A,B,C,D against chain X(A)->Y(B)->null going forward. Y
                // matches B, the chain then ends at cnt 2, and the result is continuaousODS=Y and
                // numberOfContain=2. C and D are then created after Y.
                if (ods == null)
                {
                    result = LocalResult.ContainPartial;
                    partialContainInf.direction_dst = direction;
                    partialContainInf.continuaousODS = preODS;
                    partialContainInf.numberOfContain = cnt;
                    break;
                }

                StillImage image = (StillImage)list[cnt];
                // From here on only hashes are compared, whereas the head image may also match by
                // ID.
                if (!ObjectHash.HashCmp(image.HashValue, ((StillImage)(object)ods.Asset).HashValue))
                {
                    // A mismatch inside the chain means the run cannot be extended, since new
                    // segments can only attach at a chain end.
                    result = LocalResult.Impossible;
                    break;
                }

                // Every remaining image matched consecutive segments.
                if (cnt == list.Count - 1)
                {
                    result = LocalResult.ContainAll;
                    break;
                }
                else
                {
                    preODS = ods;
                    if (direction == Direction.Forward)
                    {
                        ods = ods.ForwardIDODS;
                    }
                    else
                    {
                        ods = ods.BackwardIDODS;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Adds the matching segments to the caller's list in creation order, not chain order, and
        /// marks each one Used as it is added.
        /// </summary>
        public void GetODSListByGroup(ODSGroup group, ArrayList list)
        {
            for (int i = 0; i < m_odsSeqList.Count; i++)
            {
                Segment_ODS_IG ods = (Segment_ODS_IG)m_odsSeqList[i];
                if (ods.Group == group)
                {
                    list.Add(ods);
                    ods.Used = true;
                }
            }
        }
        #region プライベートメソッド
        /// <summary>
        /// 指定したリストに含まれているStill Imageの情報をODSIDSequenceのリストに登録してく。
        /// </summary>
        private AuthAppResult Regist_Forword(ArrayList list, int listOffset, Segment_ODS_IG backwardIDODS_in, ODSGroup group)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            Segment_ODS_IG backwardIDODS = backwardIDODS_in;
            Segment_ODS_IG newODS = null;

            // Images before listOffset already have segments ending at backwardIDODS_in and are
            // skipped.
            for (int cnt = listOffset; cnt < list.Count; cnt++)
            {
                newODS = (Segment_ODS_IG)m_odsManager.GetNewODS();
                // On exhaustion the segments created so far stay linked and listed, and the loop
                // stops with an error code.
                if (newODS == null)
                {
                    QuareTor.UI.Log.LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "NumberOfObjectsInADisplaySetExceedsMaximum", m_odsManager.MaxNumberOfODSs);
                    result.Code = AuthAppResultCode.ExceedMaxNumberOfObject;
                    break;

                }
                // Completes the two-way link: the previous segment now points forward to the new
                // one, and the new one points back on the next lines.
                if (backwardIDODS != null) backwardIDODS.ForwardIDODS = newODS;

                StillImage image = (StillImage)list[cnt];

                newODS.Asset = image;
                newODS.VersionNumber = 0;
                newODS.ImageAssetID = image.ID;
                newODS.IsEncoded = false;
                newODS.Group = group;
                newODS.BackwardIDODS = backwardIDODS;
                backwardIDODS = newODS;

                if (image.CodingType == CodingType.Still_OSDImage)
                {
                    newODS.DataOffset_org = ((OdsAsset)(object)image).DataOffset;
                }
                else
                {
                    newODS.DataOffset_org = 0;
                }

                m_odsSeqList.Add(newODS);

                // The first created segment becomes the head only when there is no head yet. When
                // extending from an existing segment, the head stays as it was.
                if (cnt == listOffset && m_firstIDODS == null) m_firstIDODS = newODS;
            }

            // After a full run newODS is the segment for the last list image, which becomes the
            // forward tail.
            m_lastIDODS = newODS;

            return result;
        }

        /// <summary>
        /// 指定したリストに含まれているStill Imageの情報をODSIDSequenceのリストに登録してく。
        /// </summary>
        private AuthAppResult Regist_Backword(ArrayList list, int listOffset, Segment_ODS_IG forwardIDODS_in, ODSGroup group)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            Segment_ODS_IG forwardIDODS = forwardIDODS_in;
            Segment_ODS_IG newODS = null;

            // Each new segment is placed before the previous one, so later list images end up
            // further back in the chain. With chain Q(B) whose backward neighbour is P(C), list
            // B,C,D,E and offset 2, D is placed before P, then E before D, giving the forward
            // order E,D,C,B.
            for (int cnt = listOffset; cnt < list.Count; cnt++)
            {
                newODS = (Segment_ODS_IG)m_odsManager.GetNewODS();
                if (newODS == null)
                {
                    QuareTor.UI.Log.LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "NumberOfObjectsInADisplaySetExceedsMaximum", m_odsManager.MaxNumberOfODSs);
                    result.Code = AuthAppResultCode.ExceedMaxNumberOfObject;
                    break;
                }
                // Completes the two-way link: the segment ahead now points back to the new one,
                // and the new one points forward on the following lines.
                if (forwardIDODS != null) forwardIDODS.BackwardIDODS = newODS;

                StillImage image = (StillImage)list[cnt];

                newODS.Asset = image;
                newODS.VersionNumber = 0;
                newODS.ImageAssetID = image.ID;
                newODS.IsEncoded = false;
                newODS.Group = group;
                newODS.ForwardIDODS = forwardIDODS;
                forwardIDODS = newODS;

                if (image.CodingType == CodingType.Still_OSDImage)
                {
                    newODS.DataOffset_org = ((OdsAsset)(object)image).DataOffset;
                }
                else
                {
                    newODS.DataOffset_org = 0;
                }

                m_odsSeqList.Add(newODS);
            }

            // The head changes only if at least one segment was created; the earliest segment
            // placed in the chain, the last one created, becomes m_firstIDODS.
            if (forwardIDODS != forwardIDODS_in) m_firstIDODS = forwardIDODS;

            return result;
        }
        #endregion
    }
}
