/*
 * Bundles one downloader run: the DownloaderConfigInfo sent in, the DownloaderResultData that
 * comes back, a server string and a request Guid. Config and result are held by reference, so
 * edits made through the object a getter returns change the stored object. The request ID has a
 * presence flag because a Guid cannot be null, while the server string relies on null instead.
 */
using System;

namespace QuareTor.Database
{
    public class DbDownloaderInfo
    {
        #region 宣言

        /// <summary>
        /// ダウンローダの設定
        /// </summary>
        protected DownloaderConfigInfo m_downloaderConfig;
        /// <summary>
        /// ダウンローダの結果情報
        /// </summary>
        protected DownloaderResultData m_downloaderResult;
        /// <summary>
        /// CMFサーバ
        /// </summary>
        protected string m_dwServer;
        /// <summary>
        /// CMF要求ID
        /// </summary>
        protected Guid m_dwRequestID;
        /// <summary>
        /// CMF要求ID 設定済みか
        /// </summary>
        protected bool m_isDWRequestIDFlg;

        #endregion

        #region コンストラクタ
        /// <summary>
        /// Only the request-ID flag is reset here; m_dwServer and m_dwRequestID keep their type
        /// defaults until they are set.
        /// </summary>
        public DbDownloaderInfo()
        {
            m_downloaderConfig = null;
            m_downloaderResult = null;
            m_isDWRequestIDFlg = false;
        }
        #endregion

        #region メソッド

        /// <summary>
        /// ダウンローダの設定セッター
        /// </summary>
        /// <param name="downloaderConfigInfo">ダウンローダの設定</param>
        public void SetDownloaderConfigInfo(DownloaderConfigInfo downloaderConfigInfo)
        {
            m_downloaderConfig = downloaderConfigInfo;
        }

        /// <summary>
        /// ダウンローダの設定ゲッター
        /// </summary>
        public DownloaderConfigInfo GetDownloaderConfigInfo()
        {
            return m_downloaderConfig;
        }

        /// <summary>
        /// ダウンローダの結果情報のセッター
        /// </summary>
        /// <param name="downloaderResultData">ダウンローダの結果情報</param>
        public void SetDownloaderResultData(DownloaderResultData downloaderResultData)
        {
            m_downloaderResult = downloaderResultData;
        }

        /// <summary>
        /// ダウンローダの結果情報のゲッター
        /// </summary>
        public DownloaderResultData GetDownloaderResultData()
        {
            return m_downloaderResult;
        }

        /// <summary>
        /// CMFサーバのセッター
        /// </summary>
        /// <param name="dwServer">CMFサーバ</param>
        public bool SetDWServer(string dwServer)
        {
            // Always returns true, and the value, null included, is stored without checks, so the
            // return value carries no information.
            m_dwServer = dwServer;
            return true;
        }

        /// <summary>
        /// CMFサーバのゲッター
        /// </summary>
        public string GetDWServer()
        {
            return m_dwServer;
        }

        /// <summary>
        /// CMF要求IDのセッター
        /// </summary>
        /// <param name="dwRequestID">CMF要求ID</param>
        public bool SetDWRequestID(Guid dwRequestID)
        {
            m_dwRequestID = dwRequestID;
            // Marks the ID as given; nothing resets this flag, so IsDWRequestIDFlg stays true from
            // here on.
            m_isDWRequestIDFlg = true;
            return true;
        }

        /// <summary>
        /// CMF要求IDのゲッター
        /// </summary>
        public Guid GetDWRequestID()
        {
            // Before SetDWRequestID runs, this returns the default Guid; callers go by
            // IsDWRequestIDFlg rather than by the value.
            return m_dwRequestID;
        }

        /// <summary>
        /// CMF要求IDのexists取得
        /// </summary>
        public bool IsDWRequestIDFlg()
        {
            return m_isDWRequestIDFlg;
        }

        #endregion

    }
}
