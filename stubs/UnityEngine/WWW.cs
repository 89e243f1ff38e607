// Stand-in for Unity's WWW and AssetBundle: a real HTTP GET through .NET's HttpClient, which
// honours http_proxy; a downloaded bundle is one TextAsset named after its file.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Web;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		public string error;
		public byte[] bytes;
		string Url;

		public WWW(string Url)
		{
			this.Url = Url;
			try
			{
				using HttpClient Client = new HttpClient();
				// Blocks until the reply arrives, whereas Unity's WWW downloads in the background.
				HttpResponseMessage Response = Client.GetAsync(Url).Result;
				if (Response.IsSuccessStatusCode) bytes = Response.Content.ReadAsByteArrayAsync().Result;
				else error = (int)Response.StatusCode + " " + Response.ReasonPhrase;
			}
			catch (Exception E) { error = E.GetBaseException().Message; }
		}

		public static WWW LoadFromCacheOrDownload(string Url, int Version)
		{
			// Ignores Version and caches nothing, unlike Unity.
			return new WWW(Url);
		}

		public AssetBundle assetBundle
		{
			get { return bytes == null ? null : new AssetBundle(new TextAsset { name = Path.GetFileNameWithoutExtension(new Uri(Url).AbsolutePath), text = Encoding.UTF8.GetString(bytes) }); }
		}

		public static string EscapeURL(string Text, Encoding Encoding)
		{
			return HttpUtility.UrlEncode(Text, Encoding);
		}

		public void Dispose() { }
	}

	public class AssetBundle : Object
	{
		public Object mainAsset;

		public AssetBundle(TextAsset Asset) { mainAsset = Asset; }

		public Object Load(string Name, Type Type)
		{
			return mainAsset.name == Name ? mainAsset : null;
		}

		public void Unload(bool All) { mainAsset = null; }
	}
}
