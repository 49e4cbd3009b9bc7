// Stand-in for the engine's web requests (UnityEngine: WWW, WWWForm): real, blocking HTTP through a shared
// HttpClient, so HttpClient.DefaultProxy (set by the Player or the tests) applies; isDone is true at once.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
	}

	public class WWW
	{
		static HttpClient http;
		static System.Net.IWebProxy proxy;
		public byte[] bytes { get; private set; } = new byte[0];
		public string error { get; private set; }
		public bool isDone => true;
		public string text => Encoding.UTF8.GetString(bytes);
		readonly string url;
		// The texture is named by the file of its URL.
		public Texture2D texture { get { var t = new Texture2D(8, 8) { name = System.IO.Path.GetFileName(new Uri(url).AbsolutePath) }; t.LoadImage(bytes); return t; } }

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			if (http is null || proxy != HttpClient.DefaultProxy) { proxy = HttpClient.DefaultProxy; http = new HttpClient { Timeout = TimeSpan.FromSeconds(20) }; }
			try
			{
				using HttpResponseMessage r = form is null ? http.GetAsync(url).GetAwaiter().GetResult()
					: http.PostAsync(url, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
				bytes = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
		}

		public void Dispose() { }
	}
}
