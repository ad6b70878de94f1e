/*
 * Defines the shared shape used for scene types, characters, actors and author definitions: lists
 * of descriptions and names, plus single id, relation and thumbnail strings. Every setter rejects
 * strings over 256 characters by returning false without storing them. AuthorDefType_Search adds a
 * list of child definitions of its own type, which allows a tree.
 */
using System.Collections;

namespace QuareTor.Xml.MetadataMaker
{
	/// <summary>
	/// シーンタイプ含む複数の情報を持つ、sceneTypeの型を定義するクラス。
	/// </summary>
	public class SceneSearchCommonType {
		protected ArrayList m_description;
		protected ArrayList m_name;
		protected string m_id;
		protected string m_relation;
		protected string m_thumbnail;

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		public SceneSearchCommonType() {
			m_description = new ArrayList();
			m_name = new ArrayList();
			m_id = null;
			m_relation = null;
			m_thumbnail = null;
		}

		public ArrayList GetDescription() {
			return m_description;
		}
		/// <summary>
		/// The description and name setters append, so one object can hold several values. The id,
		/// relation and thumbnail setters replace the single stored value.
		/// </summary>
		public bool SetDescription(string description) {
			// 長さが256文字以内かをチェック
			if (description.Length > 256) {
				return false;
			}
			m_description.Add(description);
			return true;
		}

		public ArrayList GetName() {
			return m_name;
		}
		public bool SetName(string name) {
			// 長さが256文字以内かをチェック
			if (name.Length > 256) {
				return false;
			}
			m_name.Add(name);
			return true;
		}

		public string GetId() {
			return m_id;
		}
		public bool SetId(string id) {
			// 長さが256文字以内かをチェック
			if (id.Length > 256) {
				return false;
			}
			m_id = id;
			return true;
		}

		public string GetRelation() {
			return m_relation;
		}
		public bool SetRelation(string relation) {
			// 長さが256文字以内かをチェック
			if (relation.Length > 256) {
				return false;
			}
			m_relation = relation;
			return true;
		}

		public string GetThumbnail() {
			return m_thumbnail;
		}
		public bool SetThumbnail(string thumbnail) {
			// 長さが256文字以内かをチェック
			if (thumbnail.Length > 256) {
				return false;
			}
			m_thumbnail = thumbnail;
			return true;
		}
	}

	/// <summary>
	/// authorDefTypeの型を定義したクラス。
	/// </summary>
	public class AuthorDefType_Search : SceneSearchCommonType {
		/// <summary>
		/// Child author definitions. The base constructor runs first, so the inherited lists are
		/// also empty when the object is created.
		/// </summary>
		protected ArrayList m_authorDefType;

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		public AuthorDefType_Search() {
			m_authorDefType = new ArrayList();
		}

		public ArrayList GetAuthorDefType() {
			return m_authorDefType;
		}
		/// <summary>
		/// Appends a child without any check, so nesting depth is limited only by the callers.
		/// </summary>
		public void SetAuthorDefType(AuthorDefType_Search authorDefType) {
			m_authorDefType.Add(authorDefType);
		}
	}
}
