namespace RaltaLia
{
	using System;
	using System.IO;
	using System.Security.Cryptography;
	using System.Text;
	using System.Xml;

	/// <summary>
	/// Settings kept as attributes of the elements of an XML file. A node is named by its parent
	/// element and its own name; a parent of "" stands for the document itself, so the node is the
	/// root element.
	/// </summary>
	public class LVXmlFileSettings
	{
		public LVXmlFileSettings()
		{
		}

		/// <summary>
		/// Value of the attribute, or null when the node or the attribute is missing. A missing or
		/// unreadable file throws.
		/// </summary>
		public static string GetAttribute(string path, string parentNode, string node, string attribute)
		{
			XmlDocument doc = Load(path);
			XmlElement element = FindNode(doc, parentNode, node);
			if (element == null || !element.HasAttribute(attribute))
				return null;
			return element.GetAttribute(attribute);
		}

		/// <summary>
		/// Adds the element node under parentNode with the given attributes, empty. With a parent of
		/// "" the node becomes the root of a new file, replacing any file already at path.
		/// </summary>
		public static void CreateNode(string path, string parentNode, string node, string[] attributes)
		{
			XmlDocument doc;
			XmlNode parent;
			if (parentNode == null || parentNode == "")
			{
				doc = new XmlDocument();
				doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
				parent = doc;
			}
			else
			{
				doc = Load(path);
				parent = doc.DocumentElement.Name == parentNode ? doc.DocumentElement : doc.DocumentElement.SelectSingleNode("//" + parentNode);
				if (parent == null)
					throw new XmlException("Node " + parentNode + " not found in " + path);
			}

			XmlElement element = doc.CreateElement(node);
			if (attributes != null)
			{
				foreach (string attribute in attributes)
					element.SetAttribute(attribute, "");
			}
			parent.AppendChild(element);
			Save(doc, path);
		}

		/// <summary>
		/// Sets the attribute of the node and saves the file. Returns false when the file cannot be
		/// read or written or the node is not there.
		/// </summary>
		public static bool ChangeAttribute(string path, string parentNode, string node, string attribute, string value)
		{
			try
			{
				XmlDocument doc = Load(path);
				XmlElement element = FindNode(doc, parentNode, node);
				if (element == null)
					return false;
				element.SetAttribute(attribute, value);
				Save(doc, path);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// One-way transform of a password: the base 64 of its SHA-256 hash. A typed password is
		/// checked by comparing its transform with the stored one; the stored text cannot be turned
		/// back into the password.
		/// </summary>
		public static string EncryptValue(string source)
		{
			using (SHA256 sha = SHA256.Create())
			{
				return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(source)));
			}
		}

		private static XmlDocument Load(string path)
		{
			// Read through a FileStream, which takes the path as the rest of the program gives it.
			XmlDocument doc = new XmlDocument();
			using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				doc.Load(stream);
			}
			return doc;
		}

		private static void Save(XmlDocument doc, string path)
		{
			using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
			{
				doc.Save(stream);
			}
		}

		private static XmlElement FindNode(XmlDocument doc, string parentNode, string node)
		{
			XmlElement root = doc.DocumentElement;
			if (root == null)
				return null;
			if (parentNode == null || parentNode == "")
				return root.Name == node ? root : null;
			XmlNode parent = root.Name == parentNode ? root : root.SelectSingleNode("//" + parentNode);
			return parent == null ? null : parent[node];
		}
	}
}
