/*
 * Common base for graphic and text objects: a forced flag, a path that only subclasses can write,
 * and an effect list. AddEffect checks and adjusts Steps before appending. Free clears the list
 * and sets it to null; after that NumberOfEffects reports 0 and AddEffect builds a new list.
 */
using System;
using System.Collections;
using QuareTor.Common.Error;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Layout;
using QuareTor.Common.Exceptions;

namespace QuareTor.Library.BDNImport
{
	/// <summary>
	/// BdnGraphicTextCommon の概要の説明です。
	/// </summary>
	public class BdnGraphicTextCommon
	{

        // フォースドフラグ
		private bool m_bForced = false;
		/// <summary>
		/// フォースドフラグ
		/// </summary>
		public bool Forced
		{
			get 
			{
				return  m_bForced; 
			}
			set 
			{
				m_bForced = value;
			}
		}

        // 画像パス
		protected string m_sFilePath = "";
		/// <summary>
		/// 画像パス
		/// </summary>
		public string FilePath
		{
			get 
			{
				return m_sFilePath;
			}
		}

        /// <summary>
        /// エフェクト数
        /// </summary>
		public int NumberOfEffects
		{
			get
			{
				// Guards against the null list left by Free.
				if(m_Effectlist == null)
				{
					return 0;
				}
				else
				{
					return m_Effectlist.Count;
				}
			}
		}

        // エフェクトリスト
		private ArrayList m_Effectlist = new ArrayList();
		/// <summary>
		/// エフェクトリスト
		/// </summary>
		/// <returns></returns>
		public ArrayList EffectList
		{
			get
			{
				return m_Effectlist;
			}
		}

		/// <summary>
		/// エフェクトの取得
		/// </summary>
		/// <param name="idx">Index</param>
		/// <returns>BdnEffect</returns>
		public BdnEffect GetEffect(int idx)
		{
            // An index at or past the end returns null instead of throwing.
            if(idx < m_Effectlist.Count)
            {
                return (BdnEffect)m_Effectlist[idx];
            }
            return null;
		}

        /// <summary>
        /// エフェクトの追加
        /// </summary>
        /// <param name="effect">BdnEffect</param>
		public AuthAppResult AddEffect(BdnEffect effect)
		{
			// Steps -1 becomes 255 and the effect is added. Steps 256, 1 or 0 are logged and
			// return Error without adding, and 2 to 255 pass unchanged.
			if(effect.Steps == -1)
			{
				//steps属性が未記述の場合にはsteps256
				effect.Steps = 255;
			}
			else if(effect.Steps>255 || effect.Steps<=1 )
			{
				// steps属性が256以上、又は1以下の場合はエラー
				BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidStepsNum, new string[]{});
				return new AuthAppResult(AuthAppResultCode.Error);
			}

			// Rebuilds the list after Free has set it to null.
			if(m_Effectlist == null)
			{
				m_Effectlist = new ArrayList();
			}
			
			m_Effectlist.Add(effect);

			return new AuthAppResult(AuthAppResultCode.Success);
		}

        /// <summary>
        /// エフェクトリストの削除
        /// </summary>
		public void EffectClear()
		{
			// Must not be called after Free, which leaves the list null.
			m_Effectlist.Clear();
		}

		/// <summary>
		/// 専用リソース破棄処理(オブジェクト(Graphic,Text))
        /// EffectListにClearをかけ破棄する
		/// </summary>
		public void Free()
		{
			m_Effectlist.Clear();
			m_Effectlist = null;
		}


	}
}
