// Stand-in for the question CDN and the leaderboard server: serves the files in cdn/ and keeps
// the score that sava_top sends for each player key.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public static class Server
{
	const string CdnPath = "/unity/foodie/android/config/";
	public static Dictionary<string, string> Scores = new Dictionary<string, string>();

	static void Main(string[] Args)
	{
		int Port = Args.Length > 0 ? int.Parse(Args[0]) : 8765;
		Start(Port);
		Console.WriteLine("serving on port " + Port);
		Thread.Sleep(Timeout.Infinite);
	}

	public static HttpListener Start(int Port)
	{
		HttpListener Listener = new HttpListener();
		Listener.Prefixes.Add("http://+:" + Port + "/");
		Listener.Start();
		new Thread(() => Serve(Listener)) { IsBackground = true }.Start();
		return Listener;
	}

	static void Serve(HttpListener Listener)
	{
		try
		{
			while (true) Answer(Listener.GetContext());
		}
		catch (HttpListenerException) { }
	}

	static void Answer(HttpListenerContext Context)
	{
		string UrlPath = Context.Request.Url.AbsolutePath;
		string File = Path.Combine(AppContext.BaseDirectory, "cdn", Path.GetFileName(UrlPath));
		byte[] Body = null;
		if (UrlPath.StartsWith(CdnPath) && System.IO.File.Exists(File)) Body = System.IO.File.ReadAllBytes(File);
		else if (UrlPath == "/interface/foodie/sava_top") Body = Encoding.UTF8.GetBytes(Keep(Context.Request.QueryString));
		if (Body == null) Context.Response.StatusCode = 404;
		else Context.Response.OutputStream.Write(Body);
		Context.Response.Close();
	}

	static string Keep(System.Collections.Specialized.NameValueCollection Query)
	{
		string Entry = "name=" + Query["name"] + " score=" + Query["score"] + " leve=" + Query["leve"];
		lock (Scores) Scores[Query["key"]] = Entry;
		Console.WriteLine("sava_top key=" + Query["key"] + " " + Entry);
		return "ok";
	}
}
