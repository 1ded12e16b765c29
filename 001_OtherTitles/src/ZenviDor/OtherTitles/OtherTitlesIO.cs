/*
 * Keeps the other titles and the spotlight entry in memory and mirrors them in an xml file under
 * the app's persistent data folder, with icons saved beside it. LoadFromDisk refills both from
 * that file and reads the last sync time from the root's updated attribute. SyncWithThese replaces
 * the list with fresh nodes and points each title at its saved icon when the file exists.
 * DownloadMissingIcons then fetches the other icons, rewrites the xml with the current time and
 * raises CompletedDownloadingMissingIcons, so it should follow SetSpotlightData and SyncWithThese.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace ZenviDor.OtherTitles
{
	/// <summary>
	/// Local copy of the other titles: the same Items/Spotlight/Item xml the server sends,
	/// kept in persistentDataPath with the date of the last sync on the Items root,
	/// and the title icons downloaded beside it.
	/// </summary>
	public sealed class OtherTitlesIO
	{
		public static readonly OtherTitlesIO Instance = new OtherTitlesIO();
		public static DateTime localDataLastUpdated = DateTime.MinValue;
		public static event Action CompletedDownloadingMissingIcons;

		List<OtherTitleBlueprint> _titles = new List<OtherTitleBlueprint>();
		OtherTitles_Spotlight _spotlight = null;

		static string Folder { get { return Path.Combine(Application.persistentDataPath, "OtherTitles"); } }
		static string XmlPath { get { return Path.Combine(Folder, "titles.xml"); } }

		public List<OtherTitleBlueprint> GetTitles() { return _titles; }
		public OtherTitles_Spotlight GetSpotlightData() { return _spotlight; }

		public IEnumerator LoadFromDisk()
		{
			// Reset first so that with no file the result is an empty list, no spotlight and a
			// MinValue sync time.
			_titles = new List<OtherTitleBlueprint>();
			_spotlight = null;
			localDataLastUpdated = DateTime.MinValue;
			if(File.Exists(XmlPath))
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(XmlPath);
				XmlNode updated = doc.SelectSingleNode("Items/@updated");
				// The value is the "s" format written at save time, parsed with the same invariant
				// culture.
				if(null != updated)
					localDataLastUpdated = DateTime.Parse(updated.Value, CultureInfo.InvariantCulture);
				SetSpotlightData(doc.SelectSingleNode("Items/Spotlight"));
				foreach(XmlNode node in doc.SelectNodes("Items/Item"))
					_titles.Add(OtherTitleBlueprint.FromXML(node));
			}
			// Runs to the end on the first step of the coroutine.
			yield break;
		}

		public void SetSpotlightData(XmlNode node)
		{
			_spotlight = null == node ? null : OtherTitles_Spotlight.FromXML(node);
		}

		public void SyncWithThese(XmlNodeList nodes)
		{
			_titles = new List<OtherTitleBlueprint>();
			foreach(XmlNode node in nodes)
			{
				OtherTitleBlueprint bp = OtherTitleBlueprint.FromXML(node);
				// A saved icon replaces the remote URL so it is not fetched again.
				if(File.Exists(IconPath(bp.ImageURL)))
					bp.ImageURL = IconPath(bp.ImageURL);
				_titles.Add(bp);
			}
		}

		public IEnumerator DownloadMissingIcons()
		{
			Directory.CreateDirectory(Folder);
			foreach(OtherTitleBlueprint bp in _titles)
			{
				if(bp.DoesTextureExist())
					continue;
				WWW www = new WWW(bp.ImageURL);
				yield return www;
				// A failed icon keeps its remote URL and is retried on the next sync.
				if(!string.IsNullOrEmpty(www.error))
				{
					Debug.LogWarning("OtherTitlesIO => icon of " + bp.ID + " not downloaded: " + www.error);
					continue;
				}
				File.WriteAllBytes(IconPath(bp.ImageURL), www.bytes);
				// The rewritten xml below then stores the local path.
				bp.ImageURL = IconPath(bp.ImageURL);
			}

			localDataLastUpdated = DateTime.Now;
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("<Items updated=\"{0}\">", localDataLastUpdated.ToString("s", CultureInfo.InvariantCulture));
			if(null != _spotlight)
				sb.Append(_spotlight.ToXML());
			foreach(OtherTitleBlueprint bp in _titles)
				sb.Append(bp.ToXML());
			sb.Append("</Items>");
			File.WriteAllText(XmlPath, sb.ToString());

			if(null != CompletedDownloadingMissingIcons)
				CompletedDownloadingMissingIcons();
		}

		static string IconPath(string url)
		{
			// The query is dropped, so "a/icon.png?v=2" maps to icon.png in Folder; two URLs
			// ending in the same file name share one file.
			return Path.Combine(Folder, Path.GetFileName(url.Split('?')[0]));
		}
	}
}
