/*
 * Wraps a CultureInfo whose display text is its native name with the first letter upper-cased and
 * the rest lower-cased.
 */
using System;
using System.Globalization;

namespace RaltaLia.Localization
{
	#region Class LVCultureInfo
	/// <summary>
	/// Class that represents a CultureInfo.
	/// </summary>
	class LVCultureInfo
	{
		#region Fields
		#region Protected fields
		/// <summary>
		/// CultureInfo instance.
		/// </summary>
		protected CultureInfo mCultureInfo;
		#endregion
		#endregion
	
		#region Constructor
		public LVCultureInfo(CultureInfo aCultureInfo)
		{
			mCultureInfo = aCultureInfo;
		}
		#endregion
	
		#region Properties
		#region CultureInfo
		/// <summary>
		/// CultureInfo.
		/// </summary>
		public CultureInfo CultureInfo
		{
			get
			{
				return mCultureInfo;
			}
			set
			{
				mCultureInfo = value;
			}
		}
		#endregion
		#endregion
	
		#region Methods
		#region ToString
		/// <summary>
		/// Overrides the Object.ToString method.
		/// </summary>
		/// <returns>String.</returns>
		public override string ToString()
		{
			// NativeName must be non-empty for Substring(0, 1). Case is changed with the current
			// culture; for example, "English (United States)" becomes "English (united states)".
			string lsName = mCultureInfo.NativeName;

			string lsFirstChar = lsName.Substring(0, 1).ToUpper();
			string lsOther     = lsName.Substring(1, lsName.Length - 1).ToLower();
			return lsFirstChar + lsOther;
		}
		#endregion
		#endregion
	}
	#endregion
}
