/*
 * Holds one promoted title's ID, image path and store links, read from and written to an XML Item
 * element with id, imgUrl, ios and android attributes. FromXML and ToXML use the same attribute
 * names, so a written item can be parsed back.
 */
using System.Xml;
using System.IO;
using System.Security;

namespace ZenviDor.OtherTitles
{
	/// <summary>
	/// Simple helper class to hold 
	/// data in memory & parse it from xml
	/// also contains calc methods for plattfrom dependet logic
	/// </summary>
	[System.Serializable]
	public sealed class OtherTitleBlueprint
	{
		public string ID = string.Empty;
		public string ImageURL = string.Empty;

		public string LinkToStore_IOS = string.Empty;
		public string LinkToStore_Android = string.Empty;

		public string ToXML()
		{
			// Values are escaped so quotes or ampersands in links cannot break the attribute
			// syntax.
			return string.Format("<Item id=\"{0}\" imgUrl=\"{1}\" ios=\"{2}\" android=\"{3}\"/>",
			                     SecurityElement.Escape(ID),
			                     SecurityElement.Escape(ImageURL),
			                     SecurityElement.Escape(LinkToStore_IOS),
			                     SecurityElement.Escape(LinkToStore_Android)
			                     );
		}

		public override string ToString ()
		{
			return string.Format("id=\"{0}\", imgUrl=\"{1}\", ios=\"{2}\", android=\"{3}\"",
			                     ID,
			                     ImageURL,
			                     LinkToStore_IOS,
			                     LinkToStore_Android
			                     );
		}

		public bool DoesTextureExist()
		{
			// ImageURL is checked as a local file path, not fetched.
			return File.Exists(ImageURL);
		}

		public bool HasShopUrl_iOS()
		{
			return !string.IsNullOrEmpty(LinkToStore_IOS);
		}

		public bool HasShopUrl_Android()
		{
			return !string.IsNullOrEmpty(LinkToStore_Android);
		}

		/// <summary>
		/// The current-platform methods always answer for Android, whatever the platform.
		/// </summary>
		public bool HasShopUrl_CurrentPlattform()
		{
			return HasShopUrl_Android();
		}

		public string GetShopURLForCurrentPlattform()
		{
			return LinkToStore_Android;
		}

		public static OtherTitleBlueprint FromXML(XmlNode xml)
		{
			OtherTitleBlueprint OTBp = new OtherTitleBlueprint();

			XmlNode node = xml.SelectSingleNode("@id");
			// A missing id or imgUrl attribute becomes "not specified"; missing store links stay
			// empty, so HasShopUrl returns false for them.
			OTBp.ID = node == null ? "not specified" : node.InnerText.Trim();

			node = xml.SelectSingleNode("@imgUrl");
			OTBp.ImageURL = node == null ? "not specified" : node.InnerText.Trim();

			node = xml.SelectSingleNode("@ios");
			OTBp.LinkToStore_IOS = node == null ? string.Empty : node.InnerText.Trim();

			node = xml.SelectSingleNode("@android");
			OTBp.LinkToStore_Android = node == null ? string.Empty : node.InnerText.Trim();

			return OTBp;
		}
	}
}
