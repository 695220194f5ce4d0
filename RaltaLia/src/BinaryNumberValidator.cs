/*
 * Checks that a value is a non-empty string of only 0 and 1 characters, plus spaces when the
 * object was built with acceptSpaces true. Null, non-string or empty input returns false. Any
 * other character throws a localized validation exception.
 */
namespace RaltaLia
{
	using System;

	class BinaryNumberValidator : IValidater
	{
		protected bool acceptSpaces;
		
		public BinaryNumberValidator()
		{
		}
		
		public bool Validate(object val)
		{
			bool retval = false;
			
			if(val != null && val is String)
			{
				String tmpval = (String) val;
				
				if(tmpval != "")
				{
					// Remove every 0's and 1's
					tmpval = tmpval.Replace("0", "");
					// Whatever remains after the digits (and the spaces, when allowed) are removed
					// is a forbidden character. "10 1" without acceptSpaces leaves " " and throws.
					tmpval = tmpval.Replace("1", "");
					
					// Remove the spaces, if wanted
					if(acceptSpaces)
					{ 
						tmpval = tmpval.Replace(" ", "");
					}
					
					if(tmpval.Length == 0)
					{
						return true;
					}
					else
					{
						throw new LVValidaterException(RaltaLia.Localization.LVLanguage.GetText("LKEY_17", System.Reflection.Assembly.GetExecutingAssembly()));
					}
				}
			}
			
			return retval;
		}

		public BinaryNumberValidator(bool acceptSpaces)
		{
			this.acceptSpaces = acceptSpaces;
		}
	}
}
