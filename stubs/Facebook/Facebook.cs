// Stand-in for the Facebook Unity SDK (6.x), a sign-in service. Init answers at once. Login
// succeeds only when FB_TEST_USER names a test user id (FB_TEST_NAME its name, FB_TEST_FRIENDS its
// friends as "id:name,id:name"); then FB.UserId is that id. Requests answer from those settings
// (a profile picture is a blank one), and as cancelled when no one is logged in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Facebook
{
	public delegate void FacebookDelegate(FBResult result);
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public enum HttpMethod { GET, POST }

	namespace MiniJSON
	{
		/// <summary>JSON to Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long, double, bool or null.</summary>
		public static class Json
		{
			public static object Deserialize(string json)
			{
				try { return Convert(JsonDocument.Parse(json).RootElement); }
				catch (JsonException) { return null; }
			}

			static object Convert(JsonElement e)
			{
				switch (e.ValueKind)
				{
					case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
					case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToList();
					case JsonValueKind.String: return e.GetString();
					case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
					case JsonValueKind.True: return true;
					case JsonValueKind.False: return false;
					default: return null;
				}
			}
		}
	}
}

public class FBResult
{
	public FBResult(string text, string error = null, UnityEngine.Texture2D texture = null) { Text = text; Error = error; Texture = texture; }
	public string Text { get; private set; }
	public string Error { get; private set; }
	/// <summary>The picture a picture query answers.</summary>
	public UnityEngine.Texture2D Texture { get; private set; }
}

public class FB
{
	static string Setting(string name) { return Environment.GetEnvironmentVariable(name) ?? ""; }
	static int s_Requests;

	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; } = "";

	public static void Init(Facebook.InitDelegate onInitComplete, Facebook.HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		IsInitialized = true;
		onInitComplete?.Invoke();
	}

	public static void ActivateApp() { }

	public static void Login(string scope = "", Facebook.FacebookDelegate callback = null)
	{
		string user = Setting("FB_TEST_USER");
		IsLoggedIn = user != "";
		UserId = user;
		UnityEngine.Debug.Log("facebook: login " + (IsLoggedIn ? user : "cancelled"));
		callback?.Invoke(new FBResult(IsLoggedIn ? "{\"is_logged_in\":true,\"user_id\":\"" + user + "\"}" : "{\"is_logged_in\":false,\"cancelled\":true}"));
	}

	public static void Logout() { IsLoggedIn = false; UserId = ""; }

	static List<Dictionary<string, string>> Friends()
	{
		return Setting("FB_TEST_FRIENDS").Split(',', StringSplitOptions.RemoveEmptyEntries)
			.Select(f => f.Split(':')).Select(f => new Dictionary<string, string> { { "id", f[0] }, { "name", f.Length > 1 ? f[1] : f[0] } }).ToList();
	}

	/// <summary>
	/// "me" answers the test user's id and name, "me/friends" its friends, "&lt;id&gt;/picture" a blank
	/// picture named after the id; anything else an empty object.
	/// </summary>
	public static void API(string query, Facebook.HttpMethod method, Facebook.FacebookDelegate callback)
	{
		if (!IsLoggedIn) { callback?.Invoke(new FBResult("", "not logged in")); return; }
		string[] path = query.TrimStart('/').Split('?')[0].Split('/');
		if (path.Length == 2 && path[1] == "picture") { callback?.Invoke(new FBResult("{}", null, new UnityEngine.Texture2D { name = path[0] })); return; }
		object answer = new Dictionary<string, object>();
		if (query.TrimStart('/').StartsWith("me/friends")) answer = new Dictionary<string, object> { { "data", Friends() } };
		else if (query.TrimStart('/').StartsWith("me")) answer = new Dictionary<string, object> { { "id", UserId }, { "name", Setting("FB_TEST_NAME") } };
		callback?.Invoke(new FBResult(JsonSerializer.Serialize(answer)));
	}

	/// <summary>The request goes to 'to', else to every test friend; with no one logged in it is cancelled.</summary>
	public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", Facebook.FacebookDelegate callback = null)
	{
		string[] ids = to ?? Friends().Select(f => f["id"]).ToArray();
		if (!IsLoggedIn || ids.Length == 0) { callback?.Invoke(new FBResult("{\"cancelled\":true}")); return; }
		callback?.Invoke(new FBResult(JsonSerializer.Serialize(new Dictionary<string, object> { { "request", (++s_Requests).ToString() }, { "to", ids } })));
	}

	public class AppEvents
	{
		public static void LogEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) { }
	}
}
