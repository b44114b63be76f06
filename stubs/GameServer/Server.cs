// Stand-in for the game's server (settings XML, install check, share texts and image), on loopback for tests and runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace GameServer {
	public class Server {
		static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC");
		readonly TcpListener listener;

		public int Port { get; private set; }
		public List<string> Requests { get; } = new List<string>();

		Server(int port) {
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		}

		public static Server Start(int port = 0) {
			var server = new Server(port);
			Task.Run(server.AcceptLoop);
			return server;
		}

		public void Stop() {
			listener.Stop();
		}

		async Task AcceptLoop() {
			while (true) {
				TcpClient client;
				try {
					client = await listener.AcceptTcpClientAsync();
				} catch (Exception) {
					return;
				}
				_ = Task.Run(() => Handle(client));
			}
		}

		void Handle(TcpClient client) {
			using (client)
			using (var stream = client.GetStream()) {
				try {
					Serve(stream);
				} catch (IOException) {
				}
			}
		}

		void Serve(NetworkStream stream) {
			// Head: request line and headers, up to the blank line.
			var head = new List<byte>();
			int b;
			while ((b = stream.ReadByte()) >= 0) {
				head.Add((byte)b);
				if (head.Count >= 4 && head[head.Count - 4] == '\r' && head[head.Count - 3] == '\n' && head[head.Count - 2] == '\r' && head[head.Count - 1] == '\n') break;
			}
			var lines = Encoding.ASCII.GetString(head.ToArray()).Split("\r\n");
			var first = lines[0].Split(' ');
			if (first.Length < 3) return;
			string method = first[0], target = first[1];
			// Proxy form carries the whole URI; keep its path and query.
			if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase)) target = new Uri(target).PathAndQuery;
			int length = 0;
			foreach (var line in lines.Skip(1)) {
				int colon = line.IndexOf(':');
				if (colon > 0 && line.Substring(0, colon).Trim().Equals("Content-Length", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(colon + 1).Trim());
			}
			var body = new byte[length];
			for (int read = 0; read < length; ) {
				int n = stream.Read(body, read, length - read);
				if (n <= 0) break;
				read += n;
			}
			var form = new Dictionary<string, string>();
			foreach (var pair in Encoding.UTF8.GetString(body).Split('&', StringSplitOptions.RemoveEmptyEntries)) {
				var kv = pair.Split('=', 2);
				form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : string.Empty;
			}

			var log = method + " " + target;
			if (form.Count > 0) log += " " + string.Join("&", form.Select(kv => kv.Key + "=" + kv.Value));
			lock (Requests) Requests.Add(log);
			Console.WriteLine(log);

			string path = target.Split('?')[0];
			int status = 200;
			string type = "text/plain; charset=utf-8";
			byte[] content = new byte[0];
			if (path.EndsWith("/init_and.php")) {
				var settings = LoadData();
				settings.Element("shares")?.Remove();
				type = "text/xml; charset=utf-8";
				content = Encoding.UTF8.GetBytes(settings.ToString());
			} else if (path.EndsWith("/installcheck.php")) {
			} else if (path.EndsWith("/twitter/str.php") || path.EndsWith("/line/str.php") || path.EndsWith("/share/str.php")) {
				string com;
				form.TryGetValue("com", out com);
				var share = LoadData().Element("shares").Elements("share").FirstOrDefault(e => (string)e.Attribute("com") == com);
				content = Encoding.UTF8.GetBytes(share == null ? string.Empty : share.Value);
			} else if (path.EndsWith("/share/share_ss.png")) {
				type = "image/png";
				content = BlankPng;
			} else {
				status = 404;
			}

			var reply = $"HTTP/1.1 {status} {(status == 200 ? "OK" : "Not Found")}\r\nContent-Type: {type}\r\nContent-Length: {content.Length}\r\nConnection: close\r\n\r\n";
			stream.Write(Encoding.ASCII.GetBytes(reply));
			stream.Write(content);
		}

		static XElement LoadData() {
			return XElement.Load(Path.Combine(AppContext.BaseDirectory, "settings.xml"));
		}
	}

	public static class Program {
		public static void Main(string[] args) {
			var server = Server.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
			Console.WriteLine("listening on " + server.Port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
