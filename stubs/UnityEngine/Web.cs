// Stand-in for Unity's legacy WWW and WWWForm (engine not available here).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public WWWForm() { }

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }

		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	// Real HTTP on a background task through one HttpClient with default settings (so http_proxy applies).
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		volatile bool finished;
		byte[] body = new byte[0];
		string failure;

		public WWW(string url) { Task.Run(() => Fetch(() => client.GetAsync(url))); }

		public WWW(string url, WWWForm form)
		{
			var content = new FormUrlEncodedContent(form.fields);
			Task.Run(() => Fetch(() => client.PostAsync(url, content)));
		}

		async Task Fetch(Func<Task<HttpResponseMessage>> send)
		{
			try {
				using (HttpResponseMessage res = await send()) {
					body = await res.Content.ReadAsByteArrayAsync();
					if (!res.IsSuccessStatusCode) failure = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
			} catch (Exception e) {
				failure = e.Message;
			}
			finished = true;
		}

		public bool isDone { get { return finished; } }

		public byte[] bytes { get { return finished ? body : new byte[0]; } }

		public string text { get { return finished ? Encoding.UTF8.GetString(body) : ""; } }

		public string error { get { return finished ? failure : null; } }

		/// <summary>
		/// Dispose does nothing in this stub, unlike Unity's WWW, which stops a download still in
		/// progress and frees its data.
		/// </summary>
		public void Dispose() { }

		// As Unity: form-style escaping, spaces as '+', lower-case hex.
		public static string EscapeURL(string s)
		{
			const string forbidden = "@&;:<>=?\"'/\\!#%+$,{}|^[]`";
			var sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(s)) {
				if (b == ' ') sb.Append('+');
				else if (b < 32 || b > 126 || forbidden.IndexOf((char)b) >= 0) sb.Append('%').Append(b.ToString("x2"));
				else sb.Append((char)b);
			}
			return sb.ToString();
		}
	}
}
