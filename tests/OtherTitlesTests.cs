using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using UnityEngine;
using Xunit;

// O1-O3, O8, O9: the other-titles menu in the example's "menu" scene, against an HTTP listener on loopback that serves
// the titles server's sample data; WWW reaches it as its proxy, as a run reaches the titles server through http_proxy.
// O6, O7: the screen helpers of the "intro" scene.
public class OtherTitlesTests
{
	static readonly string Served = Path.Combine(FindRepo(AppContext.BaseDirectory), "stubs", "titles-server", "data");
	static readonly List<string> Requests = new List<string>();
	static bool Down;
	static readonly string[] Titles = { "Pixel Farm", "Moon Miner", "Tiny Tanks" }; // Android links, "Surf Rider" filtered, spotlight first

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

	// A fresh world on a new data folder with the example's scenes registered (and the titles server up).
	internal static string Begin(string data = null)
	{
		Host.Reset();
		Host.DataPath = data ?? Path.Combine(Path.GetTempPath(), "menu-tests", Guid.NewGuid().ToString("N"));
		Scenes.RegisterAll();
		return Host.DataPath;
	}

	// Starts the menu scene and runs it until the titles' background preparation reports (true: an error),
	// then lets the "more titles" button slide in.
	internal static bool? StartMenu(string data = null)
	{
		Begin(data);
		Host.Start("menu");
		bool? error = null;
		Find("OtherTitlesMenu").GetComponent<OtherTitlesMenu>()._backgroundLoadingDone += e => error = e;
		for(int i = 0; i < 3000 && error == null; i++) Host.Frame();
		Host.Wait(1f);
		return error;
	}

	internal static GameObject Find(string name) { return Host.Objects.First(go => go.name == name); }

	internal static void Tap(float x, float y)
	{
		Host.MouseDown(x, y);
		Host.Frame();
		Host.MouseUp(x, y);
		Host.Frame();
	}

	// Taps "more titles" and returns the grid's texts, left to right.
	static string[] OpenGrid()
	{
		Tap(864, 58);
		Host.Wait(1f);
		return Find("ContentAnchor").transform.Cast<Transform>().Where(t => t.gameObject.active).OrderBy(t => t.position.x)
			.Select(t => t.Find("Text").GetComponent<TextMesh>().text).ToArray();
	}

	[Fact]
	public void O1_FirstStartSyncsAndFillsTheGrid_SecondStartSameDayReadsTheLocalCopy()
	{
		int before = Requests.Count;
		string data = Begin();
		Assert.False(StartMenu(data));
		Assert.Contains("/titles.xml", Requests.Skip(before));
		Assert.Equal(5, Directory.GetFiles(Path.Combine(data, "OtherTitles"), "*.png").Length);
		Assert.Equal(Titles, OpenGrid());

		// The local copy (store links with '&') reads back: no request, the same grid, the spotlight first.
		int requests = Requests.Count;
		Assert.False(StartMenu(data));
		Assert.Equal(Titles, OpenGrid());
		Assert.Equal(requests, Requests.Count);

		// Shown with no preparation in the background: the grid fills once the titles have loaded.
		Begin(data);
		Host.Start("menu");
		UnityEngine.Object.DestroyImmediate(Find("OtherTitlesLoader"));
		Host.Wait(1f);
		Assert.Equal(Titles, OpenGrid());
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error"));
	}

	[Fact]
	public void O2_PreparedInBackground_ButtonSlidesIn_ServerDownShowsTheErrorOrTheLocalCopy()
	{
		string data = Begin();
		Assert.False(StartMenu(data));
		OtherTitlesMenu menu = Find("OtherTitlesMenu").GetComponent<OtherTitlesMenu>();
		Assert.False(menu.gameObject.active);
		Assert.Equal(5.9f, Find("MoreTitlesButton").transform.position.x, 2); // on screen: right edge 7.5, offset -1.6
		Assert.NotNull(menu.GetSpotlightIconTexture());
		Assert.Same(menu.GetSpotlightIconTexture(), Find("SpotlightIcon").renderer.sharedMaterials[0].GetTexture("_MainTex"));

		Down = true;
		try
		{
			Assert.True(StartMenu());
			Assert.Contains("error communicating with the server", Find("StatusText").GetComponent<TextMesh>().text);
			Assert.Equal(9.9f, Find("MoreTitlesButton").transform.position.x, 2); // still hidden, 4 to the right

			// A local copy from an earlier day: the sync is tried, fails, and the local titles show.
			string xml = Path.Combine(data, "OtherTitles", "titles.xml");
			XmlDocument doc = new XmlDocument();
			doc.Load(xml);
			doc.DocumentElement.SetAttribute("updated", DateTime.Today.AddDays(-1).ToString("s"));
			doc.Save(xml);
			int requests = Requests.Count;
			Assert.False(StartMenu(data));
			Assert.Equal(requests + 1, Requests.Count);
			Assert.Equal(Titles, OpenGrid());
		}
		finally { Down = false; }
	}

	[Fact]
	public void O3_TapOnATitleOpensItsAndroidLink_BackHidesTheMenu()
	{
		StartMenu();
		OpenGrid();
		Assert.False(Find("MoreTitlesButton").active);
		Tap(333, 339);
		Assert.Equal(new[] { "OpenURL: https://play.example.com/store/apps/details?id=com.studiotitles.moonminer&referrer=othertitles" },
			Host.Log.Where(l => l.StartsWith("OpenURL")).ToArray());

		Tap(77, 563);
		Assert.False(Find("OtherTitlesMenu").active);
		Assert.True(Find("MoreTitlesButton").active);
	}

	[Fact]
	public void O6_HoldingBackOneSecondDoesNotQuit_TwoSecondsDoes()
	{
		Begin();
		Host.Start("intro");
		Host.KeyDown(KeyCode.Escape);
		Host.Wait(1f);
		Host.KeyUp(KeyCode.Escape);
		Host.Frame();
		Assert.DoesNotContain("Quit", Host.Log);
		Host.KeyDown(KeyCode.Escape);
		Host.Wait(2.1f);
		Assert.Contains("Quit", Host.Log);
	}

	[Fact]
	public void O7_TheScreenNeverSleepsAtTheStart_AfterTheWaitTheSystemSettingIsBack()
	{
		Begin();
		Host.Start("intro");
		Host.Frame();
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Host.Wait(3f); // ScreenSleepReset.WaitSecs
		Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
	}

	[Fact]
	public void O8_BackStandsItsOffsetInsideTheLeftEdge_TheStatusText32PixelsFromIt()
	{
		StartMenu();
		OpenGrid();
		Assert.Equal(-7.5f + 1.2f, Find("BackButton").transform.position.x, 2); // the screen's left edge at x -7.5
		Assert.Equal(-7.5f + 32 / 64f, Find("StatusText").transform.position.x, 2); // 64 pixels a unit
	}

	[Fact]
	public void O9_MoreTitlesSwingsWithinItsRotationMax()
	{
		Begin();
		Host.Start("menu");
		Transform button = Find("MoreTitlesButton").transform;
		List<float> angles = new List<float>();
		for(int i = 0; i < 30; i++)
		{
			Host.Frame();
			float z = button.rotation.eulerAngles.z;
			angles.Add(z > 180 ? z - 360 : z);
		}
		Assert.All(angles.Zip(angles.Skip(1)), a => Assert.NotEqual(a.First, a.Second));
		Assert.All(angles, a => Assert.InRange(a, -8.001f, 8.001f));
		Assert.True(angles.Max() - angles.Min() > 8);
	}
}
