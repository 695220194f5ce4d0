/*
 * Maps enum members to localized display text and back. Each member's TranslationAttribute gives a
 * resource base name and a key, and the text is read through a ResourceManager built on the enum's
 * own assembly. The reverse lookup scans every member and compares each one's translated text.
 */
using System;
using System.Resources;
using System.Reflection;

using RaltaLia.Settings;

namespace RaltaLia.Settings
{
	internal class EnumLocalization
	{
		public static string GetStringsClass(object value)
		{
			Type t = value.GetType();
			if(!t.IsEnum) return "";
			object[] att = t.GetField(Enum.GetName(t, value)).GetCustomAttributes(typeof(TranslationAttribute),false);
			if(att.Length > 0)
			{
				TranslationAttribute attr = (TranslationAttribute)att[0];
				return attr.StringsClass;
			}
			return "";
		}

		public static string GetTextKey(object value)
		{
			Type t = value.GetType();
			if(!t.IsEnum) return "";
			object[] att = t.GetField(Enum.GetName(t, value)).GetCustomAttributes(typeof(TranslationAttribute),false);
			if(att.Length > 0)
			{
				TranslationAttribute attr = (TranslationAttribute)att[0];
				return attr.NameKey;
			}
			return "";
		}

		public static string GetTranslatedText(object Value)
		{
			string resources = GetStringsClass(Value);
			string resKey = GetTextKey(Value);
			// Both parts must be present, so a member without the attribute yields "" rather than
			// its name; ResourceManager.GetString returns null for a key that isn't in the
			// resources.
			if(resources != "" && resKey != "")
			{
				return GetText(Value.GetType(),resources, resKey);
			}
			else return "";
		}

		private static string GetText(Type type, string resources, string key)
		{
			Assembly ass = type.Assembly;
			ResourceManager rm = new ResourceManager(resources,ass);
			return rm.GetString(key);
		}			

		public static Enum GetEnumFromTranslatedText(string text, Type enumType)
		{
			// Members are tried in Enum.GetValues order and the first match wins, so the text ""
			// matches the first member that has no translation.
			foreach(Enum e in Enum.GetValues(enumType))
			{
				if(GetTranslatedText(e) == text) 
					return e;
			}
			throw new ArgumentException("Le texte spécifié n'existe pour aucun élément de l'enum: " + enumType.ToString());
		}


	}
}
