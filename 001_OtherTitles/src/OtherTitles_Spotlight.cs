/*
 * Holds the spotlight choice for the other-titles menu: a preferred title ID plus ordered fallback
 * IDs. ToXML writes a Spotlight element with one Try and an Alt for each non-empty alternative,
 * escaping the text, and FromXML reads such a node back, trimming Alt entries and dropping empty
 * ones.
 */
using System;
using System.Xml;
using System.Text;
using System.Security;
using System.Collections.Generic;

#region OtherTitle Spotlight
[Serializable]
public sealed class OtherTitles_Spotlight
{
	public string FirstOption = string.Empty;
	public string[] Alternatives;

	/// <summary>
	/// Empty means FirstOption is null or empty and no alternative holds text; null or blank
	/// entries do not count.
	/// </summary>
	public bool IsEmpty()
	{
		bool hasAlternatives = false;
		if(null != Alternatives && Alternatives.Length > 0)
		{
			foreach(string item in Alternatives)
			{
				if(!string.IsNullOrEmpty(item))
				{
					hasAlternatives = true;
					break;
				}
			}
		}
		
		return string.IsNullOrEmpty (FirstOption) && !hasAlternatives;
	}

	public int NumAlternatives()
	{
		return null == Alternatives ? 0 : Alternatives.Length;
	}

	public string ToXML()
	{
		string alternatives = string.Empty;
		
		StringBuilder sb = new StringBuilder();
		if(null != Alternatives && Alternatives.Length > 0)
		{
			foreach(string alt in Alternatives)
			{
				if(!string.IsNullOrEmpty(alt))
				{
					sb.Append(string.Format("<Alt>{0}</Alt>", SecurityElement.Escape(alt)));
				}
			}
			alternatives = sb.ToString();
		}

		return string.Format("<Spotlight><Try>{0}</Try>{1}</Spotlight>", SecurityElement.Escape(FirstOption), alternatives);
	}
	
	/// <summary>
	/// A missing Try yields an empty FirstOption; Alternatives stays null when no Alt node has
	/// text, so callers must check for null.
	/// </summary>
	public static OtherTitles_Spotlight FromXML(XmlNode xml)
	{
		OtherTitles_Spotlight spotlight = new OtherTitles_Spotlight();
		
		XmlNode firstOption = xml.SelectSingleNode("Try");
		spotlight.FirstOption = (null == firstOption) ? string.Empty : firstOption.InnerText;
		
		XmlNodeList alternatives = xml.SelectNodes ("Alt");
		if(null != alternatives && alternatives.Count > 0)
		{
			List<string> tempAlt = new List<string>();
			foreach(XmlNode altNode in alternatives)
			{
				string innerText = altNode.InnerText.Trim();
				if(!string.IsNullOrEmpty(innerText))
				{
					tempAlt.Add (innerText);
				}
			}
			if(tempAlt.Count > 0)
			{
				spotlight.Alternatives = tempAlt.ToArray();
			}
		}
		
		return spotlight;
	}
}
#endregion
