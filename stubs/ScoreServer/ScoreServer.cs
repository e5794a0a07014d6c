// A plain stand-in for the game's score server. It listens on 127.0.0.1 at the port it is given
// and is reached as an HTTP proxy (http_proxy=http://127.0.0.1:PORT), so the game's addresses stay
// as they are. TOP.php registers a new NIKNAME with its PASS and answers OK, OK again for that
// NIKNAME with the same PASS, and NOT for it with another; any other address (the game's
// connection check) gets 200.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

public static class ScoreServer {
	static Dictionary<string, string> players = new Dictionary<string, string>();

	public static void Main(string[] args) {
		var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
		listener.Start();
		Console.WriteLine("score server stand-in on 127.0.0.1:" + args[0]);
		Serve(listener);
	}

	public static void Serve(TcpListener listener) {
		while (true) {
			TcpClient client;
			try { client = listener.AcceptTcpClient(); }
			catch (SocketException) { return; }
			Task.Run(() => Answer(client));
		}
	}

	static void Answer(TcpClient client) {
		using (client) {
			var stream = client.GetStream();
			var reader = new StreamReader(stream, Encoding.ASCII);
			var request = reader.ReadLine()?.Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine())) { }
			if (request == null || request.Length < 2) return;
			var url = new Uri(request[1], UriKind.RelativeOrAbsolute);
			string body = "200";
			if (url.IsAbsoluteUri && url.AbsolutePath.EndsWith("/TOP.php")) {
				var query = HttpUtility.ParseQueryString(url.Query);
				string name = query["NIKNAME"] ?? "", pass = query["PASS"] ?? "";
				lock (players) body = players.TryAdd(name, pass) || players[name] == pass ? "OK" : "NOT";
			}
			var bytes = Encoding.UTF8.GetBytes(body);
			var head = "HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n";
			stream.Write(Encoding.ASCII.GetBytes(head));
			stream.Write(bytes);
		}
	}
}
