/*
 * Keeps a two-level registry of settings: category names map to item names, and each item to the
 * Type of the panel that edits it. Registering or unregistering updates the registry first and
 * then raises Changed with the affected path, category and item joined by "/". ParsePath splits
 * such a path back at the first "/". Together with GetAllPaths and GetTypeOfSettingPanelByPath,
 * this lets a consumer such as the settings dialog rebuild every panel from paths alone.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Specialized;

namespace QuareTor.UI.Common.Settings
{
	/// <summary>
	/// 维护应用程序设置项
	/// </summary>
	public class SettingsManager
	{
		// 设置项分类
		ListDictionary m_categories;
		/// <summary>
		/// Returns a new array of the category names, so callers cannot change the registry through
		/// it.
		/// </summary>
		public string[] Categories
		{
			get
			{
				string[] cs = new string[m_categories.Count];
				m_categories.Keys.CopyTo(cs, 0);
				return cs;
			}
		}
		// /设置项分类

		public const string PathSeparator = "/";

		// Events
		public SettingsManagerEventHandler Changed;

		public SettingsManager() : base()
		{
			m_categories = new ListDictionary();
		}

		#region 设置项操作
			#region 注册设置项
			/// <summary>
			/// 注册设置项.
			/// <exception cref="ArgumentException">若 <c>itemName</c> 已在有 <c>categoryName</c> 下，那么无法插入，抛出此异常</exception>
			/// </summary>
			/// <param name="categoryName">项目分类</param>
			/// <param name="itemName">项目名称</param>
			/// <param name="typeOfSettingPanel">设置本项目名所需的界面</param>
			public void RegisterSetting(string categoryName, string itemName, Type typeOfSettingPanel)
			{	
				RegisterSettingCore(categoryName,itemName,typeOfSettingPanel);
			}

			/// <summary>
			/// The category is created on first use. Registering an item a second time throws
			/// ArgumentException and raises no event. Example: ("General", "Fonts", t) stores t and
			/// raises SettingRegistered with path "General/Fonts".
			/// </summary>
			protected void RegisterSettingCore(string categoryName, string itemName, Type typeOfSettingPanel)
			{
				ListDictionary category;
				
				if(!m_categories.Contains(categoryName))
				{
					category = new ListDictionary();
					m_categories.Add(categoryName, category);
				}
				else
				{
					category = (ListDictionary)m_categories[categoryName];
				}

				if(!category.Contains(itemName))
				{
					category.Add(itemName, typeOfSettingPanel);
				}
				else throw new ArgumentException(MakePath(categoryName, itemName) + " already registered" ,"itemName");

				OnChanged(new SettingsManagerEventArgs(SettingsManagerEventReason.SettingRegistered, MakePath(categoryName,itemName)));
			}
			#endregion
		
			#region 注销设置项
			/// <summary>
			/// 注销设置项.
			/// </summary>
			/// <param name="categoryName">项目分类</param>
			/// <param name="itemName">项目名称</param>
			public void UnregisterSetting(string categoryName, string itemName)
			{
				UnregisterSettingCore(categoryName,itemName);
			}

			/// <summary>
			/// Indexing a missing key on ListDictionary returns null, which the null check relies
			/// on. A category emptied here is kept, so ContainsCategory stays true after its last
			/// item is removed.
			/// </summary>
			protected void UnregisterSettingCore(string categoryName, string itemName)
			{
				ListDictionary category = (ListDictionary) m_categories[categoryName]; 
					
				if(category == null)
					throw new ArgumentException(categoryName + " no such category registered.", "categoryName");

				if(category.Contains(itemName))
				{
					category.Remove(itemName);
				}
				else throw new ArgumentException(MakePath(categoryName, itemName) + " not found.", "itemName");

				OnChanged(new SettingsManagerEventArgs(SettingsManagerEventReason.SettingUnregistered, MakePath(categoryName,itemName)));
			}
			#endregion
			
			#region 检测某个设置项是否被登记过
			/// <summary>
			/// 检测某个分类是否被登记过
			/// </summary>
			/// <param name="categoryName">项目分类</param>
			public bool ContainsCategory(string categoryName)
			{
				return m_categories.Contains(categoryName);
			}

			/// <summary>
			/// 检测某个设置项是否被登记过
			/// </summary>
			/// <param name="categoryName">项目分类</param>
			/// <param name="itemName">项目名称</param>
			public bool ContainsItem(string categoryName, string itemName)
			{
				// Returns false instead of throwing when the category is unknown.
				ListDictionary category = (ListDictionary) m_categories[categoryName]; 
				
				if(category == null)
					return false;

				return category.Contains(itemName);
			}
			#endregion

			/// <summary>
			/// 获取某分类中所有设置项目名称
			/// <exception cref="ArgumentException">若 <c>categoryName</c> 没有被登记过，抛出此异常</exception>
			/// </summary>
			public string[] GetItems(string categoryName)
			{
				ListDictionary category = (ListDictionary) m_categories[categoryName]; 

				if(category == null)
					throw new ArgumentException(categoryName + " no such category registered.", "categoryName");

				string[] names = new string[category.Count];
				category.Keys.CopyTo(names,0);

				return names;
			}

			/// <summary>
			/// 获取某分类中的某个设置项的界面
			/// </summary>
			public Type GetTypeOfSettingPanel(string categoryName, string itemName)
			{
				// Null comes back both for an unknown category and for an unknown item, since the
				// indexer yields null for missing keys.
				ListDictionary category = (ListDictionary) m_categories[categoryName]; 

				if(category == null)
					return null;

				return (Type)category[itemName];
			}
		#endregion
				
		/// <summary>
		/// 构建设置项目路径
		/// </summary>
		/// <returns>设置项路径</returns>
		public string MakePath(string categoryName, string itemName)
		{
			// No escaping is done. MakePath("A", "B/C") gives "A/B/C", which ParsePath splits back
			// into "A" and "B/C". MakePath("X/Y", "Z") gives "X/Y/Z", which splits into "X" and
			// "Y/Z".
			return categoryName + PathSeparator + itemName;
		}

		/// <summary>
		/// 解析设置项路径
		/// </summary>
		/// <remarks>
		/// 在出错的情况下，返回长度为0的数组
		/// </remarks>
		public string[] ParsePath(string path)
		{
			// The category is the non-empty text before the first "/" and the item is everything
			// after it, possibly empty; the match is not anchored, so "/a/b" yields "a" and "b".
			Regex re = new Regex(@"(?<category>[^/]+)/(?<item>.*)");
			Match m = re.Match(path);

			if(m.Success)
			{
				string[] result = new string[2];
				result[0] = m.Groups["category"].Value;
				result[1] = m.Groups["item"].Value;
				
				return result;
			}

			// Callers tell failure apart by checking for two elements, as
			// GetTypeOfSettingPanelByPath does.
			string[] fail = new string[0];
			return fail;
		}

		/// <summary>
		/// 获取所有设置项路径
		/// </summary>
		public string[] GetAllPaths()
		{
			// Builds "category/item" for every item in every category; empty categories add
			// nothing.
			System.Collections.ArrayList paths = new System.Collections.ArrayList();

			foreach(string category in m_categories.Keys)
			{
				foreach(string item in ((ListDictionary)m_categories[category]).Keys)
				{
					paths.Add(MakePath(category,item));
				}
			}
			string[] pathArray = new string[paths.Count];
			paths.CopyTo(pathArray,0);
			return pathArray;
		}

		public Type GetTypeOfSettingPanelByPath(string path)
		{
			string[] parts = ParsePath(path);
			// A path without a usable "/" gives null instead of throwing.
			if(parts.Length != 2) return null;

			return GetTypeOfSettingPanel(parts[0], parts[1]);
		}

		/// <summary>
		/// 设置项集合发生任何改变， 此事件即被触发
		/// </summary>
		protected void OnChanged(SettingsManagerEventArgs e)
		{
			// Handlers run synchronously, after the registry has already been updated.
			if(Changed != null)
			{
				Changed(this, e);
			}
		}
	}

}
