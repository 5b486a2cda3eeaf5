// Stands in for the game's account web service host: serves AccountService on 127.0.0.1 until stopped (Ctrl+C).
using System;
using System.Threading;

public static class WebServiceHost
{
	/// <summary>Usage: WebService [port] (default: a free port). Prints the service URL and serves until stopped.</summary>
	public static int Main (string[] args)
	{
		using (AccountService service = AccountService.Start (args.Length > 0 ? int.Parse (args [0]) : 0)) {
			Console.WriteLine (service.Url);
			Thread.Sleep (Timeout.Infinite);
		}
		return 0;
	}
}
