using System;

namespace RaltaLia.Settings
{
	/// <summary>
	/// class informant for localisation
	/// </summary>
	class TranslationAttribute : Attribute
	{
		/// <summary>
		/// base const..
		/// </summary>
		/// <param name="stringsClass">Specifies the strings resources file.</param>
		/// <param name="nameKey">Specifies the name resource key.</param>
		public TranslationAttribute(string stringsClass, string nameKey)
		{
			// Keys that are not given are set to empty strings, not null, so comparisons against
			// empty strings still work.
			this.categoryKey = "";
			this.nameKey = nameKey;
			this.descriptionKey = "";
			this.stringsClass = stringsClass;
			// The shorter constructors leave the order at zero, so the category is not moved up in
			// the grid.
			this.order = 0;
		}
		/// <summary>
		/// const...
		/// </summary>
		/// <param name="stringsClass">Specifies the strings resources file.</param>
		/// <param name="catKey">Specifies the category keyname.</param>
		/// <param name="nameKey">Specifies the name keyname.</param>
		/// <param name="descKey">Specifies the description keyname.</param>
		public TranslationAttribute(string stringsClass, string catKey, string nameKey, string descKey)
		{
			this.categoryKey = catKey;
			this.nameKey = nameKey;
			this.descriptionKey = descKey;
			this.stringsClass = stringsClass;
			this.order = 0;
		}
		/// <summary>
		/// All infos here.
		/// </summary>
		/// <param name="stringsClass">Specifies the strings resources file.</param>
		/// <param name="categoryOrder">Specifies the category order.</param>
		/// <param name="categoryKey">Specifies the category keyname.</param>
		/// <param name="nameKey">Specifies the name keyname.</param>
		/// <param name="descKey">Specifies the description keyname.</param>
		public TranslationAttribute(string stringsClass, int categoryOrder,
			string categoryKey, string nameKey, string descKey)
		{
			// The order is the number of carriage returns that ChangeCategory puts in front of the
			// category name to move it up in the grid.
			this.order = categoryOrder;
			this.categoryKey = categoryKey;
			this.nameKey = nameKey;
			this.descriptionKey = descKey;
			this.stringsClass = stringsClass;
		}
		/// <summary>
		/// Gets or sets the category order.
		/// </summary>
		/// <value>The order.</value>
		public int Order
		{
			get
			{
				return this.order;
			}
			set
			{
				this.order = value;
			}
		}
		/// <summary>
		/// Gets or sets the strings class.
		/// </summary>
		/// <value>The name of the desired strings class.</value>
		public string StringsClass
		{
			get
			{
				return this.stringsClass;
			}
			set
			{
				this.stringsClass = value;
			}
		}
		/// <summary>
		/// Gets or sets the category key.
		/// </summary>
		/// <value>The category key.</value>
		public string CategoryKey
		{
			get
			{
				return this.categoryKey;
			}
			set
			{
				this.categoryKey = value;
			}
		}
		/// <summary>
		/// Gets or sets the name key.
		/// </summary>
		/// <value>The name key.</value>
		public string NameKey
		{
			get
			{
				return this.nameKey;
			}
			set
			{
				this.nameKey = value;
			}
		}
		/// <summary>
		/// Gets or sets the description key.
		/// </summary>
		/// <value>The description key.</value>
		public string DescriptionKey
		{
			get
			{
				return this.descriptionKey;
			}
			set
			{
				this.descriptionKey = value;
			}
		}
		/// <summary>
		/// Order of the category
		/// </summary>
		private int order;
		/// <summary>
		/// The class name that contains the translated strings
		/// </summary>
		private string stringsClass;
		/// <summary>
		/// The category key in the strings class
		/// </summary>
		private string categoryKey;
		/// <summary>
		/// The name key in the strings class
		/// </summary>
		private string nameKey;
		/// <summary>
		/// The description key in the strings class
		/// </summary>
		private string descriptionKey;
	}
}
