/*
 * Holds a command list object. It keeps an ordered collection of Cmd entries appended by SetCmd, a
 * list of LabelInfo entries appended by AddLabelInfo, and one integer whose paired flag records
 * whether it was ever set. Both lists are created empty in the constructor and handed out by
 * reference, so callers reading them see every later append.
 */
using System;
using System.Collections;

using QuareTor.Database;
using QuareTor.Common;
using QuareTor.Common.Error; 

namespace QuareTor.Database
{
    /// <summary>
    /// コマンドリスト・ボタンコマンドを入れるためのクラスです
    /// </summary>
    public class CmdList : DbDataObjectBase
    {
        // メンバ変数
        private ArrayList cmdList;
        protected int m_movieOrBurron;
        protected ArrayList m_labelInfoList;
        /// <summary>
        /// Starts false and turns true only inside SetMovieOrBurron, so callers can tell a stored 0
        /// from the default 0 of m_movieOrBurron.
        /// </summary>
        protected Boolean m_movieOrBurronFlg;


        // コンストラクタ
        public CmdList()
            : base(12)
        {
            cmdList = new ArrayList();
            m_labelInfoList = new ArrayList();
            m_movieOrBurronFlg = false;
        }

        /// <summary>
        /// コマンドリストを返す
        /// </summary>
        /// <returns>コマンドリスト</returns>
        public ArrayList GetCmdList()
        {
            // Returns the live list, not a copy, so adding or removing through the result changes
            // this object's commands.
            return cmdList;
        }
        /// <summary>
        /// コマンドリストにコマンドを登録するメソッド。
        /// コマンドは複数登録できるようにArrayList型です
        /// </summary>
        /// <param name="cmd">登録したいコマンド</param>
        public void SetCmd(Cmd cmd)
        {
            // Appends at the end, so the list keeps call order and accepts duplicates and null.
            cmdList.Add(cmd);
        }

        /// <summary>
        /// コマンドリストがムービーかボタンかを返す
        /// </summary>
        /// <returns>フラグ</returns>
        public int GetMovieOrBurron()
        {
            return m_movieOrBurron;
        }

        /// <summary>
        /// コマンドリストがムービーかボタンかを設定する
        /// </summary>
        /// <param name="movieOrBurron">フラグ</param>
        public void SetMovieOrBurron(int movieOrBurron)
        {
            m_movieOrBurron = movieOrBurron;
            m_movieOrBurronFlg = true;
        }

        /// <summary>
        /// コマンドリストがムービーかボタンかのフラグを返す
        /// </summary>
        /// <returns>フラグの状態</returns>
        public Boolean IsMovieOrBurronFlg()
        {
            return m_movieOrBurronFlg;
        }


        /// <summary>
        /// ボタンラベル情報を返す
        /// </summary>
        /// <returns>ボタンラベル情報</returns>
        public ArrayList GetLabelInfoList()
        {
            return m_labelInfoList;
        }


        public void AddLabelInfo(LabelInfo labelInfo)
        {
            m_labelInfoList.Add(labelInfo);
        }



        /// <summary>
        /// 親オブジェクトIDを設定する
        /// </summary>
        /// <param name="parentObjectId">[Inputs] 設定値</param>
        public new void SetParentObjectId(long parentObjectId)
        {
            base.SetParentObjectId(parentObjectId);
        }

    }

}
