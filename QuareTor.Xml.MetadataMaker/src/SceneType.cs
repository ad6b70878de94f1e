/*
 * Holds the data of one scene as plain fields and lists. These are an optional scene type object
 * and its reference; lists of characters, actors and author definitions, each paired with a list
 * of string references; and single strings for entry point, duration, angle number and thumbnail.
 * Set methods on list fields append rather than replace, so repeated calls build up the list.
 * Setters for reference strings and the thumbnail reject values longer than 256 characters by
 * returning false and leaving the stored data unchanged.
 */
using System.Collections;

namespace QuareTor.Xml.MetadataMaker
{
	/// <summary>
	/// シーン情報に対応するクラス。
	/// </summary>
	public class SceneType {
		/// <summary>
		/// Optional inline scene type. It stays null until SetSceneType is called, and nothing here
		/// ties it to m_sceneTypeRef.
		/// </summary>
		protected SceneSearchCommonType m_sceneType; 
		protected string m_sceneTypeRef;
		protected ArrayList m_character;
		protected ArrayList m_characterRef;
		protected ArrayList m_actor;
		protected ArrayList m_actorRef;
		protected ArrayList m_authorDef;
		protected ArrayList m_authorDefRef;
		protected string m_entryPoint;
		protected string m_duration;
		protected string m_angleNum;
		protected string m_thumbnail;

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		public SceneType() {
			m_sceneType = null;
			m_sceneTypeRef = null;
			// Lists start empty rather than null, so callers can enumerate them without a null
			// check.
			m_character = new ArrayList();
			m_characterRef = new ArrayList();
			m_actor = new ArrayList();
			m_actorRef = new ArrayList();
			m_authorDef = new ArrayList();
			m_authorDefRef = new ArrayList();
			m_entryPoint = null;
			m_duration = null;
			m_angleNum = null;
			m_thumbnail = null;
		}

		public SceneSearchCommonType GetSceneType() {
			return m_sceneType;
		}
		public void SetSceneType(SceneSearchCommonType sceneType) {
			m_sceneType = sceneType;
		}

		public string GetSceneTypeRef() {
			return m_sceneTypeRef;
		}
		/// <summary>
		/// Returns false for strings over 256 characters and keeps the previous value. Exactly 256
		/// characters is accepted. A null argument throws NullReferenceException at the Length
		/// check.
		/// </summary>
		public bool SetSceneTypeRef(string sceneTypeRef) {
			// 長さが256文字以内かをチェック
			if (sceneTypeRef.Length > 256) {
				return false;
			}
			m_sceneTypeRef = sceneTypeRef;
			return true;
		}

		public ArrayList GetCharacter() {
			return m_character;
		}
		/// <summary>
		/// Appends to the character list with no length or duplicate check. The Get method returns
		/// the live list, so edits made through it change this object.
		/// </summary>
		public void SetCharacter(SceneSearchCommonType character) {
			m_character.Add(character);
		}

		public ArrayList GetCharacterRef() {
			return m_characterRef;
		}
		public bool SetCharacterRef(string characterRef) {
			// 長さが256文字以内かをチェック
			if (characterRef.Length > 256) {
				return false;
			}
			m_characterRef.Add(characterRef);
			return true;
		}

		public ArrayList GetActor() {
			return m_actor;
		}
		public void SetActor(SceneSearchCommonType actor) {
			m_actor.Add(actor);
		}

		public ArrayList GetActorRef() {
			return m_actorRef;
		}
		public bool SetActorRef(string actorRef) {
			// 長さが256文字以内かをチェック
			if (actorRef.Length > 256) {
				return false;
			}
			m_actorRef.Add(actorRef);
			return true;
		}

		public ArrayList GetAuthorDef() {
			return m_authorDef;
		}
		public void SetAuthorDef(AuthorDefType_Search authorDef) {
			m_authorDef.Add(authorDef);
		}

		public ArrayList GetAuthorDefRef() {
			return m_authorDefRef;
		}
		public bool SetAuthorDefRef(string authorDefRef) {
			// 長さが256文字以内かをチェック
			if (authorDefRef.Length > 256) {
				return false;
			}
			m_authorDefRef.Add(authorDefRef);
			return true;
		}

		public string GetEntryPoint() {
			return m_entryPoint;
		}
		/// <summary>
		/// Entry point, duration and angle number are stored as given and always report success. No
		/// format or length is checked.
		/// </summary>
		public bool SetEntryPoint(string entryPoint) {
			m_entryPoint = entryPoint;
			return true;
		}

		public string GetDuration() {
			return m_duration;
		}
		public bool SetDuration(string duration) {
			m_duration = duration;
			return true;
		}

		public string GetAngleNum() {
			return m_angleNum;
		}
		public bool SetAngleNum(string angleNum) {
			m_angleNum = angleNum;
			return true;
		}

		public string GetThumbnail() {
			return m_thumbnail;
		}
		/// <summary>
		/// Same 256-character limit as the reference setters. A rejected value leaves the earlier
		/// thumbnail in place.
		/// </summary>
		public bool SetThumbnail(string thumbnail) {
			// 長さが256文字以内かをチェック
			if (thumbnail.Length > 256) {
				return false;
			}
			m_thumbnail = thumbnail;
			return true;
		}
	}
}
