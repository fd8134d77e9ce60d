// Stand-in for the game's server: it takes the shake report and answers the result request that
// DiceController sends, as an HTTP proxy receives them (the absolute URL in the request line).
// Usage: DiceServer PORT [FACE], FACE 0 to 6 (0: no change; n: the dice go to face n-1). It listens on 127.0.0.1.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

public static class DiceServer
{
	public static void Main(string[] args)
	{
		int port = int.Parse(args[0]);
		string face = args.Length > 1 ? args[1] : "0";
		var listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("dice server on 127.0.0.1:" + port + ", face " + face);
		while (true)
		{
			using var client = listener.AcceptTcpClient();
			using var stream = client.GetStream();
			var reader = new StreamReader(stream);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine()))
			{
			}
			string[] path = request.Length > 1 ? request[1].Split('/') : new string[0];
			int at = Array.IndexOf(path, "baucua");
			string status = "200 OK";
			string body = "";
			if (at >= 0 && path.Length == at + 5 && path[at + 1] == "add_device")
				Console.WriteLine("add_device: device " + path[at + 2] + ", face " + path[at + 3] + ", name " + path[at + 4]);
			else if (at >= 0 && path.Length == at + 3 && path[at + 1] == "get_device_result")
			{
				Console.WriteLine("get_device_result: device " + path[at + 2] + ", answer " + face);
				body = face;
			}
			else
				status = "404 Not Found";
			byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
			stream.Write(answer, 0, answer.Length);
		}
	}
}
