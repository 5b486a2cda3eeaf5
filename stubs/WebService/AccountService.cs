// Stands in for the game's account web service (api.php): the actions the client sends, accounts kept in memory.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;

/// <summary>
/// Answers GET api.php?Key=...&amp;Action=...&amp;... with a JSON object, as the game's client reads it: a "code",
/// or the user's fields for a log-in. Any other path ending in .png serves a small picture (profile photos).
/// </summary>
public sealed class AccountService : IDisposable
{
	public sealed class Account
	{
		public string UserID, EmailID, Passcode, Firstname, Lastname, ProfileType;
		public DateTime Created;
		public bool Verified;
	}

	/// <summary>A 2x1 PNG served for every .png path.</summary>
	public static readonly byte[] Picture = Convert.FromBase64String ("iVBORw0KGgoAAAANSUhEUgAAAAIAAAABCAIAAAB7QOjdAAAADUlEQVR4nGP4zwAE/wEHAAH/4iOeWQAAAABJRU5ErkJggg==");

	/// <summary>An unverified account may still log in for this long after sign-up.</summary>
	public static readonly TimeSpan VerificationTime = TimeSpan.FromDays (7);

	readonly HttpListener listener = new HttpListener ();
	readonly Dictionary<string, Account> accounts = new Dictionary<string, Account> (StringComparer.OrdinalIgnoreCase);
	int nextId = 1;

	/// <summary>The service address to put in WebServiceManager.BasicServiceURL.</summary>
	public string Url { get; private set; }
	/// <summary>Actions received (and picture paths), oldest first.</summary>
	public List<string> Requests { get; } = new List<string> ();

	/// <summary>Listens on 127.0.0.1 at that port (0: a free one).</summary>
	public static AccountService Start (int port = 0)
	{
		AccountService service = new AccountService ();
		if (port == 0) {
			TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
			probe.Start ();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop ();
		}
		service.listener.Prefixes.Add ("http://127.0.0.1:" + port + "/");
		service.listener.Start ();
		service.Url = "http://127.0.0.1:" + port + "/api.php";
		new Thread (service.Serve) { IsBackground = true, Name = "AccountService" }.Start ();
		return service;
	}

	/// <summary>Forgets every account and request.</summary>
	public void Reset ()
	{
		lock (accounts) {
			accounts.Clear ();
			Requests.Clear ();
		}
	}

	/// <summary>The account with that address, or null.</summary>
	public Account Find (string email)
	{
		lock (accounts) {
			Account a;
			return accounts.TryGetValue (email, out a) ? a : null;
		}
	}

	/// <summary>Adds an account as a sign-up would (the password in plain text).</summary>
	public Account Add (string email, string password, string firstname, string lastname, string profileType = "EMail")
	{
		lock (accounts) {
			Account a = new Account { UserID = (nextId++).ToString (), EmailID = email, Passcode = Md5 (password), Firstname = firstname,
				Lastname = lastname, ProfileType = profileType, Created = DateTime.UtcNow, Verified = profileType != "EMail" };
			accounts [email] = a;
			return a;
		}
	}

	public void Dispose ()
	{
		listener.Close ();
	}

	void Serve ()
	{
		while (listener.IsListening) {
			HttpListenerContext context;
			try {
				context = listener.GetContext ();
			} catch (Exception) {
				return;
			}
			byte[] body;
			if (context.Request.Url.AbsolutePath.EndsWith (".png", StringComparison.OrdinalIgnoreCase)) {
				lock (accounts) {
					Requests.Add (context.Request.Url.AbsolutePath);
				}
				context.Response.ContentType = "image/png";
				body = Picture;
			} else {
				Dictionary<string, string> query = new Dictionary<string, string> ();
				foreach (string key in context.Request.QueryString.AllKeys) {
					if (key != null) {
						query [key] = context.Request.QueryString [key];
					}
				}
				context.Response.ContentType = "application/json";
				lock (accounts) {
					body = Encoding.UTF8.GetBytes (JsonSerializer.Serialize (Answer (query, context.Request.RemoteEndPoint.Address.ToString ())));
				}
			}
			context.Response.OutputStream.Write (body, 0, body.Length);
			context.Response.Close ();
		}
	}

	static Dictionary<string, string> Code (int code)
	{
		return new Dictionary<string, string> { { "code", code.ToString () } };
	}

	string Get (Dictionary<string, string> query, string key)
	{
		string value;
		return query.TryGetValue (key, out value) && value != null ? value : string.Empty;
	}

	Dictionary<string, string> Answer (Dictionary<string, string> query, string remoteAddress)
	{
		string action = Get (query, "Action");
		Requests.Add (action);
		Account a;
		accounts.TryGetValue (Get (query, "EmailID"), out a);
		switch (action) {
		case "check_user":
			return Code (a != null ? 207 : 204);
		case "registration":
			if (a != null) {
				return Code (207);
			}
			a = Add (Get (query, "EmailID"), string.Empty, Get (query, "Firstname"), Get (query, "Lastname"), Get (query, "ProfileType"));
			a.Passcode = Get (query, "Passcode");
			if (!a.Verified) {
				Console.WriteLine ("[AccountService] mail: verification to " + a.EmailID);
			}
			return Code (101);
		case "authentication":
			if (a == null) {
				return Code (204);
			}
			if (a.Passcode != Get (query, "Passcode")) {
				return Code (201);
			}
			return new Dictionary<string, string> { { "UserID", a.UserID }, { "EmailID", a.EmailID }, { "Firstname", a.Firstname },
				{ "Lastname", a.Lastname }, { "datetime", a.Created.ToString ("dd-MMM-yyyy HH:mm:ss") }, { "Verified", a.Verified ? "Yes" : "No" } };
		case "user_verification":
			if (a == null) {
				return Code (204);
			}
			Dictionary<string, string> state = Code (220);
			state ["Verified"] = a.Verified ? "Yes" : "No";
			state ["TimeExceed"] = !a.Verified && DateTime.UtcNow - a.Created > VerificationTime ? "Yes" : "No";
			return state;
		case "resend_verifcation":
			if (a == null || a.Verified) {
				return Code (309);
			}
			Console.WriteLine ("[AccountService] mail: verification to " + a.EmailID);
			return Code (109);
		case "forgot_password":
			if (a == null) {
				return Code (204);
			}
			string password = Guid.NewGuid ().ToString ("N").Substring (0, 8);
			a.Passcode = Md5 (password);
			Console.WriteLine ("[AccountService] mail: password " + password + " to " + a.EmailID);
			return Code (104);
		case "profile_update":
			if (a == null || a.UserID != Get (query, "UserID") || Get (query, "Firstname").Trim ().Length == 0 || Get (query, "Lastname").Trim ().Length == 0) {
				return Code (302);
			}
			a.Firstname = Get (query, "Firstname");
			a.Lastname = Get (query, "Lastname");
			return Code (102);
		case "change_password":
			if (a == null || a.UserID != Get (query, "UserID") || a.Passcode != Get (query, "Current")) {
				return Code (201);
			}
			a.Passcode = Get (query, "New");
			return Code (103);
		case "device_details":
			return Code (a != null ? 105 : 204);
		case "ip2details":
			return new Dictionary<string, string> { { "query", remoteAddress }, { "country", string.Empty } };
		default:
			return new Dictionary<string, string> { { "error", "unknown action " + action } };
		}
	}

	/// <summary>The password digest the client sends (lower-case hex MD5 of the UTF-8 text).</summary>
	public static string Md5 (string text)
	{
		StringBuilder sb = new StringBuilder ();
		foreach (byte b in MD5.HashData (Encoding.UTF8.GetBytes (text))) {
			sb.Append (b.ToString ("x2"));
		}
		return sb.ToString ();
	}
}
