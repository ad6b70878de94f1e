/*
 * Models an interactive graphics asset as a tree: the asset holds a list of IGEpoch objects, and
 * each epoch holds a list of IGDisplaySet objects, each of which has pages. Page totals are
 * computed on demand by summing up through both levels. CreateDisplaySet enforces the order of
 * epoch flags: the first display set in an epoch must open the epoch, and later ones must not.
 * BitRateAdjustment is a stored factor that starts at 1.
 */
using System;
using System.Collections;
using System.Runtime;

using QuareTor.Common.Exceptions;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Resource;

namespace QuareTor.Objects.Asset
{
	///----------------------------------------------------------------------------------------
	/// <summary>
	///   IGアセットを格納するクラス
	/// </summary>
	///----------------------------------------------------------------------------------------
	[Serializable()]
	public class IGAsset : GraphBaseAsset
	{

        /// <summary>
        /// A multiplier that defaults to 1; this class only stores it and returns it.
        /// </summary>
        private float m_bitRateAdjustment = 1F;
        #region Constructor
        /// <summary>
        /// IGAssetのコンストラクタ
        /// 通常使われるコンストラクタ
        /// </summary>
		/// <param name="id">ID</param>
        /// <param name="name">アセット名</param>
        /// <param name="isVirtualAsset">バーチャルフラグ</param>
        /// <param name="filePath">ファイルパス</param>
		public  IGAsset(long id, string name, bool isVirtualAsset, string filePath)
            : base(id, name, isVirtualAsset, filePath, CodingType.InteractiveGraphics)
        {
            // Starts with an empty epoch list, so a new asset reports zero pages.
            this.m_bEpochs	= new ArrayList();
		}
		#endregion

        #region Property
        ///------------------------------------------------------------------------------------
        /// <summary>
        ///  ページの総数
        /// </summary>
        /// <value></value>
        /// <remarks>
        ///  [get]DisplaySetにてpageの数を数えて格納し返す。
        /// </remarks>
        ///------------------------------------------------------------------------------------
        public override Int32 NumberOfTotalPages
        {
            get
            {
                // Adds up each epoch's page count; for example, epochs with 2 and 3 pages give 5.
                // Every element must be an IGEpoch, or the cast throws.
                int ret = 0;
                for (int i = 0; i < m_bEpochs.Count; i++)
                {
                    ret += ((IGEpoch)m_bEpochs[i]).NumberOfPages;
                }
                return ret;
            }
        }
        #endregion

        #region Method
        ///----------------------------------------------------------------------------------------
        /// <summary>
        /// エポック作成
        /// </summary>
        /// <param name="lID"></param>
        /// <param name="strName"></param>
        /// <returns></returns>
        ///----------------------------------------------------------------------------------------
        public bool CreateEpoch(long lID, string strName)
        {
            // Epoch IDs are not checked for duplicates, and the method always returns true.
            IGEpoch espoch = new IGEpoch(lID, strName); //DSの作成
            // Recreates the list if it is null, so an epoch can still be added in that case.
            if (m_bEpochs == null)
            {
                m_bEpochs = new ArrayList();
            }
            m_bEpochs.Add(espoch); //DSの追加


            return true;
        }
        #endregion

        public float BitRateAdjustment
        {
            get { return m_bitRateAdjustment; }
            set { m_bitRateAdjustment = value; }
        }
	}

    ///----------------------------------------------------------------------------------------
    /// <summary>
    ///  IGEpochを格納するクラス
    /// </summary>
    ///----------------------------------------------------------------------------------------
    [Serializable()]
    public class IGEpoch : IGPGEpoch
    {
        #region コンストラクタ
        /// <summary>
        /// IGEpochのコンストラクタ
        /// 通常使われるコンストラクタ
        /// </summary>
        /// <param name="lID">ID</param>
        /// <param name="strName">Epoch名</param>
		public IGEpoch(long lID, string strName) : base(lID, strName)
        {
            // Only a null name is replaced, for example with "Epoch#7" for ID 7. An empty string
            // is kept as it is.
            if (strName == null)
                this.Name = "Epoch#" + lID.ToString();

            this.ObjectType = ObjectType.IGEpoch;
            // Starts with no display sets, so NumberOfPages is 0 and the next CreateDisplaySet
            // call must pass an epoch-opening flag.
            this.m_bDispSets = new ArrayList();
		}
        #endregion

        #region  Property
        ///------------------------------------------------------------------------------------
        /// <summary>
        /// ページの総数
        /// </summary>
        /// <value></value>
        ///------------------------------------------------------------------------------------
        public Int32 NumberOfPages
        {
            get
            {
                int ret = 0;
                // Sums the Pages.Count of every display set, and each element must be an
                // IGDisplaySet.
                for (int i = 0; i < m_bDispSets.Count; i++)
                {
                    ret += ((IGDisplaySet)m_bDispSets[i]).Pages.Count;
                }
                return ret;
            }
        }
        #endregion

        #region Method
        ///----------------------------------------------------------------------------------------
        /// <summary>
        /// DS作成
        /// </summary>
        /// <param name="lID"></param>
        /// <param name="strName"></param>
        /// <param name="fEpochFlag"></param>
        /// <returns></returns>
        ///----------------------------------------------------------------------------------------
        public bool CreateDisplaySet(long lID, string strName, EpochFlag fEpochFlag)
        {
            if (m_bDispSets == null)
            {
                m_bDispSets = new ArrayList();
            }

            // Once one display set exists, EpochStart or EpochContinue throws. For example, a
            // second call with EpochStart fails while AcquisitionPoint succeeds.
            if (m_bDispSets.Count > 0 && 
                (fEpochFlag == EpochFlag.EpochStart || fEpochFlag == EpochFlag.EpochContinue))
            {//2つ目以降のDSは前に更新されていないといけない。
                throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_CannotCreateDisplaySet"));
            }

            // The first display set of an epoch cannot use AcquisitionPoint or NormalCase, because
            // those flags build on an earlier display set.
            if (m_bDispSets.Count == 0 &&
                (fEpochFlag == EpochFlag.AcquisitionPoint || fEpochFlag == EpochFlag.NormalCase))
            {//1つ目のDSがNormal、AcquisitionPointではだめ
                throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_CannotCreateDisplaySet"));
            }

            // This is reached only after both order checks pass, so a rejected call leaves the
            // list unchanged. Failure is reported by an exception, never by returning false.
            IGDisplaySet ds = new IGDisplaySet(lID, strName, fEpochFlag); //DSの作成
            m_bDispSets.Add(ds); //DSの追加

            return true;
        }
        #endregion
    }
}
