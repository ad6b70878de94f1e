using System.Collections;

namespace QuareTor.Xml.MetadataMaker
{
	/// <summary>
	/// Searchタグに対応するクラス。
	/// </summary>
	public class Search {
		/// <summary>
		/// Holds scenes in insertion order. The list is returned by reference, so callers can
		/// change it directly.
		/// </summary>
		protected ArrayList m_scene; // SceneType型のArrayList

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		public Search() {
			m_scene = new ArrayList();
		}

		/// <summary>
		/// シーン情報を取得する。
		/// </summary>
		/// <returns>シーン情報のArrayList</returns>
		public ArrayList GetScene() {
			return m_scene;
		}

		/// <summary>
		/// シーン情報を設定する。
		/// </summary>
		/// <param name="scene">シーン情報</param>
		public void SetScene(SceneType scene) {
			// Appends the scene and never replaces earlier ones, despite the name.
			m_scene.Add(scene);
		}
	}
}
