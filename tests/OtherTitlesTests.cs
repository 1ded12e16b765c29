using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using UnityEngine;
using Xunit;
using ZenviDor.OtherTitles;

// O1-O3: the other-titles menu against an HTTP listener on loopback that serves the titles server's
// sample data; WWW reaches it as its proxy, as a run reaches the titles server through http_proxy.
public class OtherTitlesTests
{
	static readonly string Repo = FindRepo(AppContext.BaseDirectory);
	static readonly string Served = Path.Combine(Repo, "stubs", "titles-server", "data");
	static readonly List<string> Requests = new List<string>();
	static bool Down;

	static OtherTitlesTests() { StartServer(); }

	static string FindRepo(string dir) { return Directory.Exists(Path.Combine(dir, "stubs")) ? dir : FindRepo(Path.GetDirectoryName(dir)); }

	static void StartServer()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		Task.Run(async () => { while(true) { TcpClient c = await listener.AcceptTcpClientAsync(); _ = Task.Run(() => Serve(c)); } });
	}

	// Requests arrive with absolute URIs (proxy form); a server that is down closes without an answer.
	static void Serve(TcpClient client)
	{
		using(client)
		using(NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string path = new Uri(reader.ReadLine().Split(' ')[1]).AbsolutePath;
			while(!string.IsNullOrEmpty(reader.ReadLine())) {}
			lock(Requests) Requests.Add(path);
			if(Down) return;
			string file = Path.Combine(Served, path.TrimStart('/'));
			byte[] body = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
			stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + (body.Length > 0 ? "200 OK" : "404 Not Found") + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
			stream.Write(body);
		}
	}

	class Scene { public OtherTitlesMenu Menu; public GameObject Button, SpotIcon, Hidden, Back; public TextMesh Status; public bool? Error; }

	static string NewDataFolder() { return Path.Combine(AppContext.BaseDirectory, "othertitles-data", Guid.NewGuid().ToString("N")); }

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// A start of the menu scene: camera, item prefab, the menu (hidden until shown), the "more titles"
	// button and its loader; runs frames until the background preparation reports, then lets the button slide.
	static Scene Load(string dataPath)
	{
		Host.Reset();
		Host.DataPath = dataPath;
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		Camera camera = cam.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 5;

		GameObject item = new GameObject("OtherTitlesItem");
		item.active = false;
		item.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
		item.AddComponent<BrowserOpener>();
		Child(item, "Icon").AddComponent<MeshRenderer>();
		Child(item, "Text").AddComponent<TextMesh>();
		Host.RegisterPrefab("OtherTitlesItem", item);

		Scene s = new Scene();
		s.Hidden = new GameObject("MainMenuPage");
		GameObject menuGo = new GameObject("OtherTitlesMenu");
		menuGo.active = false;
		Child(menuGo, "ContentAnchor").transform.localPosition = new Vector3(-4, 0, 0);
		s.Status = Child(menuGo, "StatusText").AddComponent<TextMesh>();
		s.Back = Child(menuGo, "BackButton");
		s.Back.AddComponent<SendMessageButton>()._message = "ClickedBack";
		s.Menu = menuGo.AddComponent<OtherTitlesMenu>();
		s.Menu._scrollSeconds = 0.5f;
		s.Menu._gameObjectsToDeActivateOnShow = new GameObject[] { s.Hidden };
		typeof(OtherTitlesMenu).GetField("_filteredTitles", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(s.Menu, new string[] { "Surf Rider" });
		s.Menu._backgroundLoadingDone += error => s.Error = error;

		s.Button = new GameObject("MoreTitlesButton");
		s.SpotIcon = Child(s.Button, "SpotlightIcon");
		s.SpotIcon.AddComponent<MeshRenderer>();
		OtherTitlesManagedLoader loader = new GameObject("OtherTitlesLoader").AddComponent<OtherTitlesManagedLoader>();
		loader._objToShowWhenLoaded = s.Button;
		loader._otherTitlesMenu = s.Menu;
		loader._spotLightIcon = s.SpotIcon;
		loader._animateSecs = 0.5f;
		loader._objHiddenPosOffset = new Vector3(3, 0, 0);

		for(int i = 0; i < 5000 && null == s.Error; i++) { Host.Frame(); Thread.Sleep(1); }
		Host.Wait(1f);
		return s;
	}

	// Shows the menu as the "more titles" ActivationButton does; returns the grid's texts in grid order.
	static string[] Show(Scene s)
	{
		s.Menu.gameObject.SetActiveRecursively(true);
		Host.Wait(1f);
		return Items(s).Select(t => t.Find("Text").GetComponent<TextMesh>().text).ToArray();
	}

	static IEnumerable<Transform> Items(Scene s)
	{
		return s.Menu.transform.Find("ContentAnchor").Cast<Transform>().Where(t => t.gameObject.active)
			.OrderBy(t => t.localPosition.y * 100 + t.localPosition.x);
	}

	static void Run(IEnumerator routine)
	{
		while(routine.MoveNext())
			while(routine.Current is WWW www && !www.isDone) Thread.Sleep(5);
	}

	[Fact]
	public void O1_FirstStartSyncsAndFillsTheGrid_SecondStartSameDayUsesTheLocalCopy()
	{
		string data = NewDataFolder();
		Scene s = Load(data);
		Assert.Contains("/titles.xml", Requests);
		Assert.Equal(5, Directory.GetFiles(Path.Combine(data, "OtherTitles"), "*.png").Length);
		string[] grid = Show(s);
		Assert.Equal(new[] { "Pixel Farm", "Moon Miner", "Tiny Tanks" }, grid);
		Assert.False(s.Hidden.active);

		int requests = Requests.Count;
		s = Load(data);
		Assert.Equal(requests, Requests.Count);
		Assert.Equal(grid, Show(s));
	}

	[Fact]
	public void O2_PreparedInBackground_ButtonSlidesIn_ServerDownLeavesItHidden()
	{
		string data = NewDataFolder();
		Scene s = Load(data);
		Assert.False(s.Error);
		Assert.Equal(7.5f, s.Button.transform.position.x, 2);
		Assert.True(s.SpotIcon.active);
		Assert.NotNull(s.Menu.GetSpotlightIconTexture());
		Assert.Same(s.Menu.GetSpotlightIconTexture(), s.SpotIcon.renderer.sharedMaterials[0].GetTexture("_MainTex"));

		Down = true;
		try
		{
			s = Load(NewDataFolder());
			Assert.True(s.Error);
			Assert.Contains("error communicating with the server", s.Status.text);
			Assert.Equal(10.5f, s.Button.transform.position.x, 2);

			// A local copy from an earlier day still shows its titles when the server is down.
			string xml = Path.Combine(data, "OtherTitles", "titles.xml");
			XmlDocument doc = new XmlDocument();
			doc.Load(xml);
			doc.DocumentElement.SetAttribute("updated", DateTime.Today.AddDays(-1).ToString("s"));
			doc.Save(xml);
			int requests = Requests.Count;
			s = Load(data);
			Assert.Equal(requests + 1, Requests.Count);
			Assert.False(s.Error);
			Assert.Equal(new[] { "Pixel Farm", "Moon Miner", "Tiny Tanks" }, Show(s));
		}
		finally { Down = false; }
	}

	[Fact]
	public void O3_ClickOnATitleOpensItsAndroidLink_BackHidesTheMenu()
	{
		Scene s = Load(NewDataFolder());
		Show(s);
		Vector3 p = Items(s).First(t => t.Find("Text").GetComponent<TextMesh>().text == "Moon Miner").position;
		Host.MouseDown((p.x / 7.5f + 1) * 480, (p.y / 5f + 1) * 320);
		Host.Frame();
		Assert.Equal(new[] { "OpenURL: https://play.example.com/store/apps/details?id=com.studiotitles.moonminer&referrer=othertitles" },
			Host.Log.Where(l => l.StartsWith("OpenURL")).ToArray());

		s.Back.SendMessage("clicked");
		Assert.False(s.Menu.gameObject.active);
		Assert.True(s.Hidden.active);
	}

	[Fact]
	public void LocalCopyReadsBackWithAmpersandsInStoreLinks()
	{
		Host.Reset();
		Host.DataPath = NewDataFolder();
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(Served, "titles.xml"));
		OtherTitlesIO io = OtherTitlesIO.Instance;
		io.SetSpotlightData(doc.SelectSingleNode("Items/Spotlight"));
		io.SyncWithThese(doc.SelectNodes("Items/Item"));
		int completed = 0;
		Action done = () => completed++;
		OtherTitlesIO.CompletedDownloadingMissingIcons += done;
		Run(io.DownloadMissingIcons());
		OtherTitlesIO.CompletedDownloadingMissingIcons -= done;
		string written = string.Join("\n", io.GetTitles());
		string spotlight = io.GetSpotlightData().ToXML();

		Run(io.LoadFromDisk());
		Assert.Equal(1, completed);
		Assert.Equal(DateTime.Today, OtherTitlesIO.localDataLastUpdated.Date);
		Assert.Equal(written, string.Join("\n", io.GetTitles()));
		Assert.Equal(spotlight, io.GetSpotlightData().ToXML());
		Assert.Contains("id=com.studiotitles.moonminer&referrer=othertitles", written);
		Assert.All(io.GetTitles(), t => Assert.True(t.DoesTextureExist()));
	}
}
