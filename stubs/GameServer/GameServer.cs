// Stands for the game's server (http://www.server.example/KTB/Android/, not available here): answers from a vars file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

// Serves, on loopback, what GameController asks its server for: `<Name>.php` answers the vars file's object "<Name>"
// (e.g. "PlayerLogin"), ServerVars/ktb_vars.php answers the file's other keys, anything else an empty page.
// Every request is printed with its form fields and kept in Requests.
public static class GameServer
{
	public class Request
	{
		public string Path;
		public Dictionary<string, string> Form;
	}

	static HttpListener listener;
	static JsonObject vars;
	static readonly List<Request> requests = new List<Request>();

	public static int Main(string[] args)
	{
		if (args.Length < 2) {
			Console.WriteLine("usage: GameServer <vars.json> <port>");
			return 1;
		}
		Console.WriteLine("game server at " + Start(args[0], int.Parse(args[1])));
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}

	// Starts serving the vars file on 127.0.0.1:port; returns the base URL (the value for KTB_SERVER).
	public static string Start(string varsPath, int port)
	{
		vars = JsonNode.Parse(File.ReadAllText(varsPath)).AsObject();
		lock (requests) {
			requests.Clear();
		}
		string prefix = "http://127.0.0.1:" + port + "/";
		listener = new HttpListener();
		listener.Prefixes.Add(prefix);
		listener.Start();
		HttpListener running = listener;
		new Thread(() => Serve(running)) { IsBackground = true }.Start();
		return prefix;
	}

	public static void Stop()
	{
		if (listener != null) {
			listener.Close();
			listener = null;
		}
	}

	// What was posted so far (a copy).
	public static List<Request> Requests
	{
		get { lock (requests) { return new List<Request>(requests); } }
	}

	static void Serve(HttpListener running)
	{
		while (running.IsListening) {
			HttpListenerContext context;
			try {
				context = running.GetContext();
			} catch (Exception) {
				return;
			}
			Answer(context);
		}
	}

	static void Answer(HttpListenerContext context)
	{
		Request request = new Request { Path = context.Request.Url.AbsolutePath.TrimStart('/'), Form = new Dictionary<string, string>() };
		string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
		foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
			string[] kv = pair.Split('=', 2);
			request.Form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
		}
		Console.WriteLine("server: " + context.Request.HttpMethod + " " + request.Path + " " + string.Join(" ", request.Form));
		lock (requests) {
			requests.Add(request);
		}

		string name = Path.GetFileNameWithoutExtension(request.Path);
		string reply = "";
		if (vars[name] is JsonObject) {
			reply = vars[name].ToJsonString();
		} else if (name == "ktb_vars") {
			JsonObject plain = new JsonObject();
			foreach (KeyValuePair<string, JsonNode> entry in vars) {
				if (!(entry.Value is JsonObject)) {
					plain[entry.Key] = entry.Value == null ? null : entry.Value.DeepClone();
				}
			}
			reply = plain.ToJsonString();
		}
		byte[] bytes = Encoding.UTF8.GetBytes(reply);
		context.Response.ContentType = "application/json";
		context.Response.ContentLength64 = bytes.Length;
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}
}
