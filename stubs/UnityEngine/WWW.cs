// Stand-in for Unity's WWW: a real HTTP GET through .NET's HttpClient, which honours http_proxy.
using System;
using System.Net.Http;
using System.Text;
using System.Web;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static HttpClient Client = new HttpClient();
		public string error;
		public byte[] bytes;

		public WWW(string Url)
		{
			try
			{
				HttpResponseMessage Response = Client.GetAsync(Url).Result;
				if (Response.IsSuccessStatusCode) bytes = Response.Content.ReadAsByteArrayAsync().Result;
				else error = (int)Response.StatusCode + " " + Response.ReasonPhrase;
			}
			catch (Exception E) { error = E.GetBaseException().Message; }
		}

		public static string EscapeURL(string Text, Encoding Encoding)
		{
			return HttpUtility.UrlEncode(Text, Encoding);
		}

		public void Dispose() { }
	}
}
