// Engine stand-in: Unity's WWW and WWWForm as a real HTTP POST (or GET), finished before the
// constructor returns, with a short timeout; error is set when it fails.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(3) };
        public string url { get; }
        public string text { get; } = "";
        public string error { get; }
        /// <summary>
        /// isDone is fixed at true and progress at 1, unlike Unity, where both change while the
        /// download runs.
        /// </summary>
        public bool isDone => true;
        public float progress => 1f;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            try
            {
                HttpResponseMessage response = form == null ? client.GetAsync(url).Result
                    : client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
                text = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = (e.InnerException ?? e).Message;
                if (string.IsNullOrEmpty(error)) error = "Cannot connect to destination host";
            }
        }
        public void Dispose() { }
    }
}
