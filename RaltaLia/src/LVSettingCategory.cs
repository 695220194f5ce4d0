namespace RaltaLia
{
	using System;

	/// <summary>
	/// Names a group of settings, such as "Graph", that a settings panel shows together. Two
	/// categories with the same name are equal, so a new instance can be used to look one up.
	/// </summary>
	public class LVSettingCategory
	{
		protected string name;

		public LVSettingCategory(string aName)
		{
			name = aName;
		}

		public string Name
		{
			get
			{
				return name;
			}
		}

		public override bool Equals(object obj)
		{
			LVSettingCategory other = obj as LVSettingCategory;
			return other != null && other.name == name;
		}

		public override int GetHashCode()
		{
			return name == null ? 0 : name.GetHashCode();
		}

		public override string ToString()
		{
			return name;
		}
	}
}
