// Stand-in for the Unity engine (UnityEngine): WWW downloads for real over HTTP; a coroutine that
// yields it waits until the download ends.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();

		Task<byte[]> download;
		string failure;

		public WWW(string url)
		{
			download = Fetch(url);
		}

		async Task<byte[]> Fetch(string url)
		{
			try {
				using (HttpResponseMessage response = await client.GetAsync(url)) {
					if (!response.IsSuccessStatusCode) {
						failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
					return await response.Content.ReadAsByteArrayAsync();
				}
			} catch (Exception e) {
				failure = e.Message;
				return new byte[0];
			}
		}

		public bool isDone { get { return download.IsCompleted; } }

		byte[] bytes { get { return download.Result; } }

		/// <summary>Empty when the download worked.</summary>
		public string error
		{
			get { return isDone ? failure : null; }
		}

		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public void LoadImageIntoTexture(Texture2D texture)
		{
			texture.LoadImage(bytes);
		}

		/// <summary>Lets go of the download; the request can't be read afterwards.</summary>
		public void Dispose()
		{
			download = null;
		}
	}
}
