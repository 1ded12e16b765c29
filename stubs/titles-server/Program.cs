// Stand-in of the studio's titles server (appdata.studio-titles.example), which can't be had:
// serves the files of a folder by path to any host name, also as the target of http_proxy
// (absolute-URI requests). Args: [folder=data/, copied beside the program] [port=8089].
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

string folder = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "data"));
int port = args.Length > 1 ? int.Parse(args[1]) : 8089;
TcpListener listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"Titles server: serving {folder} on http://127.0.0.1:{port}/");
while(true)
{
	TcpClient client = await listener.AcceptTcpClientAsync();
	_ = Task.Run(() => Serve(client));
}

void Serve(TcpClient client)
{
	using(client)
	using(NetworkStream stream = client.GetStream())
	{
		StreamReader reader = new StreamReader(stream, Encoding.ASCII);
		string[] request = (reader.ReadLine() ?? "").Split(' ');
		while(!string.IsNullOrEmpty(reader.ReadLine())) {}
		if(request.Length < 3) return;
		string path = request[1];
		if(Uri.TryCreate(path, UriKind.Absolute, out Uri uri)) path = uri.AbsolutePath;
		string file = Path.GetFullPath(Path.Combine(folder, Uri.UnescapeDataString(path.Split('?')[0]).TrimStart('/')));
		bool found = request[0] == "GET" && file.StartsWith(folder) && File.Exists(file);
		byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("Not Found");
		string type = file.EndsWith(".xml") ? "text/xml" : file.EndsWith(".png") ? "image/png" : "text/plain";
		Console.WriteLine($"{request[0]} {request[1]} -> {(found ? 200 : 404)}");
		string head = $"HTTP/1.1 {(found ? "200 OK" : "404 Not Found")}\r\nContent-Type: {type}\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n";
		stream.Write(Encoding.ASCII.GetBytes(head));
		stream.Write(body);
	}
}
