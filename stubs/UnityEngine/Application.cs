// Stand-in for the Unity engine (UnityEngine Application, AsyncOperation, PlayerPrefs, Resources, WWW, Debug, SystemInfo, Handheld): level loads through the Host's registered scenes, prefs in a file, real HTTP for WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

	public sealed class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Reports only 0 or 1, unlike Unity, whose load progress passes through values in between.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0; } }
		internal AsyncOperation() {}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = string.Empty;

		/// <summary>At the end of the frame: everything but DontDestroyOnLoad objects goes, then the Host's builder of that scene runs.</summary>
		public static void LoadLevel(string name)
		{
			if(!Host.HasScene(name)) { Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings."); return; }
			Host.pendingLoad = name;
		}

		public static void LoadLevel(int index)
		{
			if(index < 0 || index >= Host.sceneNames.Count) { Debug.LogError("Level '' (" + index + ") couldn't be loaded because it has not been added to the build settings."); return; }
			Host.pendingLoad = Host.sceneNames[index];
		}

		/// <summary>Loads as LoadLevel does; the operation is done once the scene is built.</summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			if(Host.pendingLoad != name) return null;
			AsyncOperation op = new AsyncOperation();
			Host.pendingOps.Add(op);
			return op;
		}

		public static bool CanStreamedLevelBeLoaded(string name) { return Host.HasScene(name); }
		public static float GetStreamProgressForLevel(int index) { return index >= 0 && index < Host.sceneNames.Count ? 1 : 0; }
		public static float GetStreamProgressForLevel(string name) { return Host.HasScene(name) ? 1 : 0; }
		/// <summary>
		/// Only logs the URL, unlike Unity, which opens it in the system's browser or handler.
		/// </summary>
		public static void OpenURL(string url) { Host.Write("OpenURL: " + url); }
		/// <summary>
		/// Only sets Host.QuitRequested and logs, and frames keep running afterwards, unlike a
		/// Unity player, which shuts down.
		/// </summary>
		public static void Quit() { Host.QuitRequested = true; Host.Write("Quit"); }
		public static string persistentDataPath { get { Directory.CreateDirectory(Host.DataPath); return Host.DataPath; } }
		public static NetworkReachability internetReachability
		{
			// Never reports ReachableViaCarrierDataNetwork; Host.InternetReachable chooses only
			// between local network and not reachable.
			get { return Host.InternetReachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}
	}

	/// <summary>Kept in persistentDataPath/PlayerPrefs.txt, written on every change.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> cache;

		static Dictionary<string, object> Prefs
		{
			get
			{
				if(cache != null) return cache;
				cache = new Dictionary<string, object>();
				string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
				if(File.Exists(file))
					foreach(string line in File.ReadAllLines(file))
					{
						string[] p = line.Split(' ');
						if(p.Length != 3) continue;
						string v = Uri.UnescapeDataString(p[2]);
						cache[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? (object)int.Parse(v) : p[0] == "f" ? (object)float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : v;
					}
				return cache;
			}
		}

		/// <summary>
		/// Every set rewrites the whole file, unlike Unity, which writes prefs to disk only on Save
		/// or when the application quits.
		/// </summary>
		static void Set(string key, object value) { Prefs[key] = value; Save(); }

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach(KeyValuePair<string, object> kv in Prefs)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
				sb.Append(type).Append(' ').Append(Uri.EscapeDataString(kv.Key)).Append(' ').Append(Uri.EscapeDataString(v)).Append('\n');
			}
			File.WriteAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"), sb.ToString());
		}

		public static int GetInt(string key, int defaultValue = 0) { return Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static float GetFloat(string key, float defaultValue = 0) { return Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static string GetString(string key, string defaultValue = "") { return Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { if(Prefs.Remove(key)) Save(); }
	}

	public static class Resources
	{
		/// <summary>The prefab the Host registered under that name, else null.</summary>
		public static Object Load(string path) { return Host.prefabs.TryGetValue(path, out Object o) ? o : null; }
		/// <summary>
		/// Done at once and frees nothing, unlike Unity, which unloads unused assets over time.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	/// <summary>A real HTTP GET in the background (one request, through the machine's proxy setting, http_proxy), or a file:// read.</summary>
	public sealed class WWW
	{
		readonly Task task;
		byte[] _bytes = new byte[0];
		string _error;
		public string url { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			Host.downloads.Add(this);
			task = Task.Run(() => Fetch());
		}

		async Task Fetch()
		{
			string asked = null;
			bool retried = false;
			try
			{
				Uri uri = new Uri(url);
				if(uri.IsFile) { _bytes = File.ReadAllBytes(uri.LocalPath); return; }
				// .NET would silently send the GET again (up to 3 times) when a connection closes unanswered; WWW asks once.
				SocketsHttpHandler handler = new SocketsHttpHandler { UseProxy = true, Proxy = HttpClient.DefaultProxy };
				handler.ConnectCallback = async (context, token) =>
				{
					string target = context.InitialRequestMessage.RequestUri.ToString();
					if(target == asked) { retried = true; throw new IOException("Empty reply from server"); }
					asked = target;
					Socket socket = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
					try { await socket.ConnectAsync(context.DnsEndPoint, token); }
					catch { socket.Dispose(); throw; }
					return new NetworkStream(socket, true);
				};
				using(HttpClient client = new HttpClient(handler))
				using(HttpResponseMessage response = await client.GetAsync(uri))
				{
					if(!response.IsSuccessStatusCode) { _error = (int)response.StatusCode + " " + response.ReasonPhrase; return; }
					_bytes = await response.Content.ReadAsByteArrayAsync();
				}
			}
			catch(Exception e) { _error = retried ? "Empty reply from server" : e.Message; }
		}

		public bool isDone { get { return task.IsCompleted; } }
		/// <summary>
		/// Jumps from 0 to 1 on completion, unlike Unity's WWW, whose progress follows the
		/// download.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0; } }
		public string error { get { return isDone ? _error : null; } }
		public byte[] bytes { get { return isDone ? _bytes : new byte[0]; } }
		public string text
		{
			get
			{
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}
	}

	/// <summary>Lines go to Host.Log (and Host.OnLog); warnings start "Warning: ", errors "Error: ".</summary>
	public static class Debug
	{
		public static void Log(object message) { Host.Write(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Host.Write("Warning: " + message); }
		public static void LogError(object message) { Host.Write("Error: " + message); }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// A fixed string here; Unity reports the real graphics API and driver version.
		/// </summary>
		public static string graphicsDeviceVersion { get { return "Unity stand-in"; } }
	}

	public static class Handheld
	{
		/// <summary>A device stand-in: logs the movie and returns at once.</summary>
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Host.Write("PlayFullScreenMovie: " + path);
			return true;
		}
	}
}
