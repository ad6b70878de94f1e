using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using QuareTor.Xml;

namespace QuareTor.Xml.MuxMaker
{
	/// <summary>
	/// レイヤー情報クラス
	/// </summary>
	/// @date 2024/11/15 RTN_TS_XML.379 レイヤー情報追加
	public class LayerInfo
	{
		/// <summary>
		/// layerMaxSize defaults to 0, and the flag tells whether a size was given at all.
		/// </summary>
		protected uint layerMaxSize;					//	レイヤー最大サイズ
		protected bool layerMaxSizeFlg;					//	レイヤー最大サイズ存在フラグ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public LayerInfo()
		{
			layerMaxSizeFlg			= false;			//	レイヤー最大サイズ存在フラグ
		}

		/// <summary>
		/// layerMaxSize情報設定
		/// </summary>
		/// <param name="layerMaxSize">layerMaxSize情報</param>
		public void SetLayerMaxSize(uint layerMaxSize)
		{
			this.layerMaxSize = layerMaxSize;
			// Once set, the flag stays true; a later call only replaces the size.
			layerMaxSizeFlg = true;						//	レイヤー最大サイズ存在フラグON
		}

		/// <summary>
		/// layerMaxSize情報取得
		/// </summary>
		/// <returns>layerMaxSize情報</returns>
		public uint GetLayerMaxSize()
		{
			return layerMaxSize;
		}

		/// <summary>
		/// layerMaxSizeFlg情報取得
		/// </summary>
		/// <returns>layerMaxSizeFlg情報</returns>
		public bool IsLayerMaxSizeFlg()
		{
			return(layerMaxSizeFlg);
		}
	}
}
