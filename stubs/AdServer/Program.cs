// Stand-in for the house-ad server: listens on 127.0.0.1 at the port it is given and answers the house ad's
// requests, reached as an HTTP proxy: a banner request gets "-vg-<click address>-vg-<image address>",
// the image address a blank PNG, and the click address with "&givelink=1" the ad's link.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;

public static class AdServer
{
	const string Host = "http://mads.example/";
	const string Link = "market://details?id=com.example.stunttrucks";

	public static void Main(string[] args)
	{
		var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
		listener.Start();
		Console.WriteLine("house-ad server on 127.0.0.1:" + args[0]);
		int banner = 0;
		while (true)
			using (TcpClient client = listener.AcceptTcpClient())
			using (NetworkStream stream = client.GetStream())
			{
				var reader = new StreamReader(stream, Encoding.ASCII);
				string[] request = (reader.ReadLine() ?? "").Split(' ');
				while (!string.IsNullOrEmpty(reader.ReadLine())) { }
				string url = request.Length > 1 ? request[1] : "";
				Console.WriteLine("GET " + url);
				byte[] body;
				string type = "text/plain";
				if (url.Contains("givelink=1")) body = Encoding.UTF8.GetBytes(Link);
				else if (url.Contains("md.request.php"))
				{
					banner++;
					body = Encoding.UTF8.GetBytes("-vg-" + Host + "click.php?ad=" + banner + "-vg-" + Host + "banner" + banner + ".png");
				}
				else if (url.EndsWith(".png")) { body = BlankPng(300, 250); type = "image/png"; }
				else body = new byte[0];
				byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + (body.Length > 0 ? "200 OK" : "404 Not Found") + "\r\nContent-Type: " + type
					+ "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(head, 0, head.Length);
				stream.Write(body, 0, body.Length);
			}
	}

	static byte[] BlankPng(int width, int height)
	{
		var png = new MemoryStream();
		png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
		var header = new MemoryStream();
		header.Write(BigEndian(width), 0, 4);
		header.Write(BigEndian(height), 0, 4);
		header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
		Chunk(png, "IHDR", header.ToArray());
		var pixels = new MemoryStream();
		using (var z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
			for (int y = 0; y < height; y++) z.Write(new byte[1 + width * 4], 0, 1 + width * 4);
		Chunk(png, "IDAT", pixels.ToArray());
		Chunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}

	static void Chunk(Stream png, string type, byte[] data)
	{
		byte[] typed = Encoding.ASCII.GetBytes(type);
		png.Write(BigEndian(data.Length), 0, 4);
		png.Write(typed, 0, 4);
		png.Write(data, 0, data.Length);
		uint crc = 0xffffffff;
		foreach (byte b in typed) crc = Crc(crc, b);
		foreach (byte b in data) crc = Crc(crc, b);
		png.Write(BigEndian((int)~crc), 0, 4);
	}

	static uint Crc(uint crc, byte b)
	{
		crc ^= b;
		for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
		return crc;
	}

	static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
}
