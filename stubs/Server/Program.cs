// Stand-in for the game server (a plain stand-in, not the real server): an HttpListener on
// 127.0.0.1 that answers a POST to /slot/<action> with the file <replies>/<action>.xml, else
// <root></root>, and logs the action and its form fields to standard error. The n-th request of an
// action is answered by <action>.<n>.xml where there is one, so a run can script a series
// (free spins counting down, say). $SERVER in a reply
// stands for the stand-in's own address (127.0.0.1:port), so a reply can name it as the server.
// A file named as the action itself (/slot/Mission2.zip, a level's pack, say) is served as it is.
// Settings: SLOT_SERVER_PORT (default 18080), SLOT_SERVER_REPLIES (default: replies/ beside the program).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

public static class SlotServer
{
	public static void Main(string[] args)
	{
		int port = int.Parse(Environment.GetEnvironmentVariable("SLOT_SERVER_PORT") ?? "18080");
		string replies = Environment.GetEnvironmentVariable("SLOT_SERVER_REPLIES") ?? Path.Combine(AppContext.BaseDirectory, "replies");
		HttpListener listener = Start(port, replies);
		Console.Error.WriteLine("server stand-in on http://127.0.0.1:" + port + "/slot/ replies from " + replies);
		Thread.Sleep(Timeout.Infinite);
		GC.KeepAlive(listener);
	}

	/// <summary>Listens on 127.0.0.1:port and answers every request on a background thread.</summary>
	public static HttpListener Start(int port, string replies)
	{
		var listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		var counts = new Dictionary<string, int>();
		new Thread(() =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); } catch (Exception) { return; }
				// A request still being answered when the listener closes is dropped with it.
				try { Answer(context, replies, counts); } catch (Exception) when (!listener.IsListening) { return; }
			}
		}) { IsBackground = true }.Start();
		return listener;
	}

	static void Answer(HttpListenerContext context, string replies, Dictionary<string, int> counts)
	{
		string path = context.Request.Url.AbsolutePath;
		string action = path.StartsWith("/slot/") ? path.Substring("/slot/".Length) : "";
		string form = new StreamReader(context.Request.InputStream).ReadToEnd();
		string fields = string.Join(" ", form.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(WebUtility.UrlDecode));
		Console.Error.WriteLine("server: " + action + " " + fields);
		int count;
		counts[action] = count = counts.GetValueOrDefault(action) + 1;
		string file = Path.Combine(replies, action + "." + count + ".xml");
		if (!File.Exists(file)) file = Path.Combine(replies, action + ".xml");
		bool asIs = !File.Exists(file);
		if (asIs) file = Path.Combine(replies, action);
		bool known = action.Length > 0 && !action.Contains("..") && File.Exists(file);
		string reply = known ? (asIs ? null : File.ReadAllText(file).Replace("$SERVER", context.Request.Url.Authority)) : "<root></root>";
		byte[] body = reply == null ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes(reply);
		context.Response.ContentType = reply == null ? "application/octet-stream" : "text/xml; charset=utf-8";
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}
}
