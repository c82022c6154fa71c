// Stand-in for the analytics server that Analytics sends its GET requests to: listens on 127.0.0.1
// (port 8080 unless given another), prints each request's path and query and answers 200.
using System;
using System.Net;

public static class AnalyticsServer
{
	public static void Main (string[] args)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + (args.Length > 0 ? args[0] : "8080") + "/");
		listener.Start();
		Console.WriteLine("analytics stand-in listening on " + string.Join(" ", listener.Prefixes));
		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			Console.WriteLine(context.Request.Url.PathAndQuery);
			context.Response.StatusCode = 200;
			context.Response.Close();
		}
	}
}
