using System;

namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// テンプレート名 (TemplateNames の "名前#?") から、兄弟と重ならない連番の名前を作る
	/// </summary>
	public sealed class NameBuilder
	{
		/// <summary> テンプレート名の末尾 </summary>
		private const string TEMPLATE_SUFFIX = "?";

		/// <summary>
		/// テンプレート名かどうか
		/// </summary>
		/// <param name="name">名前</param>
		/// <returns>"#?" で終わる名前なら true</returns>
		public static bool IsTemplateName(string name)
		{
			return name != null && name.EndsWith("#" + TEMPLATE_SUFFIX);
		}

		/// <summary>
		/// テンプレート名の "?" を、兄弟の名前に使われていない最小の番号 (1から) に置き換える
		/// </summary>
		/// <param name="name">テンプレート名</param>
		/// <param name="childNames">兄弟の名前</param>
		/// <returns>連番の名前</returns>
		public static string GetNewOrderedName(string name, string[] childNames)
		{
			string prefix = name.Substring(0, name.Length - TEMPLATE_SUFFIX.Length);
			for (int number = 1; ; number++)
			{
				string newName = prefix + number.ToString();
				bool isUsed = false;
				if (childNames != null)
				{
					foreach (string childName in childNames)
					{
						if (string.Compare(childName, newName, true) == 0)
						{
							isUsed = true;
							break;
						}
					}
				}
				if (!isUsed)
				{
					return newName;
				}
			}
		}
	}
}
