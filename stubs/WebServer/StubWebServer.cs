// Stands in for the launcher's web servers (version data, file hosting): serves a folder on 127.0.0.1 with GET and HEAD.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class StubWebServer
{
	private readonly string root;
	private readonly TcpListener listener;

	private StubWebServer(string folder, int port)
	{
		root = Path.GetFullPath(folder).TrimEnd('/') + "/";
		listener = new TcpListener(IPAddress.Loopback, port);
	}

	public int port
	{
		get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
	}

	public static StubWebServer Start(string folder, int port)
	{
		StubWebServer server = new StubWebServer(folder, port);
		server.listener.Start();
		server.Accept();
		return server;
	}

	public void Stop()
	{
		listener.Stop();
	}

	private async void Accept()
	{
		while (true)
		{
			TcpClient client;
			try
			{
				client = await listener.AcceptTcpClientAsync();
			}
			catch (Exception)
			{
				return;
			}
			_ = Task.Run(() => Serve(client));
		}
	}

	private async Task Serve(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (await reader.ReadLineAsync() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(await reader.ReadLineAsync()))
			{
			}
			string method = request[0];
			string target = request.Length > 1 ? request[1].Split('?')[0] : "/";
			string path = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(target).TrimStart('/')));
			bool found = path.StartsWith(root) && File.Exists(path);
			string status = method != "GET" && method != "HEAD" ? "405 Method Not Allowed" : found ? "200 OK" : "404 Not Found";
			long length = status == "200 OK" ? new FileInfo(path).Length : 0;
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + length + "\r\nConnection: close\r\n\r\n");
			await stream.WriteAsync(head, 0, head.Length);
			if (status == "200 OK" && method == "GET")
			{
				using (FileStream file = File.OpenRead(path))
				{
					await file.CopyToAsync(stream);
				}
			}
		}
	}
}
