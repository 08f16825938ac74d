// Stand-in for the cross-promotion banner server that the main menu asks at the game's first start
// (an ad service, not rebuilt). It listens on the loopback only, on a free port, and answers plain
// HTTP GETs as they come through a proxy, whatever host they name: a banner impression
// (banner_server.php?accion=impresion) gets its one banner, banner.json beside it, as JSON with
// codigo 1; that banner's image (images/banners/banner<ID>.png) is banner.png, a blank placeholder;
// anything else is 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public static class BannerServer {
	private static readonly string folder = Path.Combine(AppContext.BaseDirectory, "BannerServer");

	// Starts the server; answers its address.
	public static string Start() {
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		new Thread(() => {
			while (true) {
				try { Serve(listener.AcceptTcpClient()); } catch (IOException) {}
			}
		}) { IsBackground = true }.Start();
		return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
	}

	private static void Serve(TcpClient client) {
		using (client) {
			NetworkStream stream = client.GetStream();
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine())) {}
			Dictionary<string, string> banner = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path.Combine(folder, "banner.json")));
			byte[] body = null;
			string type = null;
			Uri address;
			if (request[0] == "GET" && request.Length > 1 && Uri.TryCreate(new Uri("http://localhost"), request[1], out address)) {
				if (address.AbsolutePath.EndsWith("/banner_server.php") && address.Query.Contains("accion=impresion")) {
					Dictionary<string, string> answer = new Dictionary<string, string> { { "codigo", "1" } };
					foreach (KeyValuePair<string, string> field in banner) answer[field.Key] = field.Value;
					body = JsonSerializer.SerializeToUtf8Bytes(answer);
					type = "application/json";
				} else if (address.AbsolutePath.EndsWith("/images/banners/banner" + banner["id_banner"] + ".png")) {
					body = File.ReadAllBytes(Path.Combine(folder, "banner.png"));
					type = "image/png";
				}
			}
			string head = body == null ? "HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\n"
				: "HTTP/1.1 200 OK\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\n";
			byte[] headBytes = Encoding.ASCII.GetBytes(head + "Connection: close\r\n\r\n");
			stream.Write(headBytes, 0, headBytes.Length);
			if (body != null) stream.Write(body, 0, body.Length);
		}
	}
}
