// Stand-in for the Unity engine's WWW and WWWForm: real HTTP through HttpClient, a form posted as
// application/x-www-form-urlencoded. The player waits for a request in flight before its next frame.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public class WWW
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
		readonly Task m_Task;

		public string url { get; private set; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public byte[] bytes { get; private set; } = new byte[0];
		public string error { get; private set; }
		public bool isDone { get { return m_Task.IsCompleted; } }
		/// <summary>
		/// Jumps from 0 to 1 when the request ends; Unity's WWW reports fractional progress while
		/// the transfer runs.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0; } }
		public float uploadProgress { get { return isDone ? 1 : 0; } }

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			m_Task = Fetch(form);
			Player.s_Requests.Add(m_Task);
		}

		async Task Fetch(WWWForm form)
		{
			try
			{
				HttpResponseMessage reply = form == null ? await s_Client.GetAsync(url)
					: await s_Client.PostAsync(url, new FormUrlEncodedContent(form.m_Fields));
				bytes = await reply.Content.ReadAsByteArrayAsync();
				if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.InnerException?.Message ?? e.Message;
			}
		}
	}
}
