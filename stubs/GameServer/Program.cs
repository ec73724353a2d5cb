// Stand-in for the game's web server: answers Auth, Info and Invite on any host name, so that the
// game reaches it as its HTTP proxy (http_proxy=http://127.0.0.1:PORT). It listens on 127.0.0.1 only.
// Usage: dotnet run --project stubs/GameServer -- PORT VERSION NEWS…
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

public static class GameServer
{
	static readonly Dictionary<string, string> codes = new Dictionary<string, string>();
	static readonly Dictionary<string, string> invitedBy = new Dictionary<string, string>();
	static readonly HashSet<string> inviters = new HashSet<string>();

	public static void Main(string[] args)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
		listener.Start();
		string info = args[1] + ";" + string.Join(" ", args, 2, args.Length - 2);
		Console.WriteLine("game server on 127.0.0.1:" + args[0]);
		while (true)
		{
			using (TcpClient client = listener.AcceptTcpClient())
			{
				try { Serve(client.GetStream(), info); }
				catch (IOException) { }
			}
		}
	}

	/// <summary>Reads one GET (its target may be a whole URL, as a proxy gets it) and answers it.</summary>
	static void Serve(NetworkStream stream, string info)
	{
		StreamReader reader = new StreamReader(stream);
		string[] request = (reader.ReadLine() ?? "").Split(' ');
		while (!string.IsNullOrEmpty(reader.ReadLine())) { }
		if (request.Length < 2) { return; }
		string answer = Answer(new Uri(new Uri("http://server/"), request[1]), info);
		Console.WriteLine(request[1] + " -> " + answer);
		byte[] body = Encoding.UTF8.GetBytes(answer);
		byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
		stream.Write(head, 0, head.Length);
		stream.Write(body, 0, body.Length);
	}

	static string Answer(Uri url, string info)
	{
		Dictionary<string, string> query = new Dictionary<string, string>();
		foreach (string pair in url.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] kv = pair.Split('=', 2);
			query[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
		}
		string imei, friend;
		if (!query.TryGetValue("imei", out imei)) { imei = ""; }
		switch (url.Segments[url.Segments.Length - 1])
		{
			case "Info":
				return info;
			case "Auth":
				return "ok";
			case "Invite":
				if (!query.TryGetValue("friend_code", out friend)) { return Code(imei); }
				string inviter = null;
				foreach (KeyValuePair<string, string> kv in codes) { if (kv.Value == friend) { inviter = kv.Key; } }
				if (inviter == null) { return "1"; }
				if (inviter == imei || invitedBy.ContainsKey(imei) || inviters.Contains(imei)) { return "2"; }
				invitedBy[imei] = inviter;
				inviters.Add(inviter);
				return "0";
		}
		return "";
	}

	/// <summary>The device's invite code, made the first time it asks.</summary>
	static string Code(string imei)
	{
		string code;
		if (!codes.TryGetValue(imei, out code))
		{
			do { code = Random.Shared.Next(100000, 1000000).ToString(); } while (codes.ContainsValue(code));
			codes[imei] = code;
		}
		return code;
	}
}
