// Stand-in for Unity's WWW and WWWForm (engine not available here): real HTTP to the server named by env KTB_SERVER.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		/// <summary>The game's fixed server base, replaced by env KTB_SERVER.</summary>
		internal const string GameServerBase = "http://www.server.example/KTB/Android/";
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

		internal static string ServerBase { get { return Environment.GetEnvironmentVariable("KTB_SERVER"); } }

		volatile bool done;
		string body = "";
		string failure;

		public string url { get; private set; }

		public WWW(string url) : this(url, (WWWForm)null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			string target = Rewrite(url);
			// No request is made when KTB_SERVER is unset or the URL lies outside the fixed base:
			// the fetch finishes at once with the error "offline", whereas Unity's WWW would
			// request the URL as given.
			if (target == null) { failure = "offline"; done = true; return; }
			Task.Run(() => Fetch(target, form));
		}

		static string Rewrite(string url)
		{
			string server = ServerBase;
			if (string.IsNullOrEmpty(server) || url == null || !url.StartsWith(GameServerBase)) return null;
			if (!server.EndsWith("/")) server += "/";
			return server + url.Substring(GameServerBase.Length);
		}

		async Task Fetch(string target, WWWForm form)
		{
			try
			{
				HttpResponseMessage response = form == null
					? await client.GetAsync(target)
					: await client.PostAsync(target, new FormUrlEncodedContent(form.fields));
				byte[] bytes = await response.Content.ReadAsByteArrayAsync();
				body = System.Text.Encoding.UTF8.GetString(bytes);
				if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { failure = e.Message; }
			done = true;
		}

		public bool isDone { get { return done; } }
		public string error { get { return done ? failure : null; } }
		public string text { get { return done ? body : ""; } }
	}

	public sealed class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
	}
}
