// Stand-in for the Unity engine's network classes (WWW, Ping) and for the Android device behind
// AndroidJavaObject and AndroidJavaClass. Nothing leaves this machine: WWW sends only through an
// http_proxy on this machine, and Ping only to the address that PING_ADDRESS names in place of the
// one in the code.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>An HTTP GET; the answer is in before the next frame, as on a fast network.</summary>
	public class WWW
	{
		readonly Task task;
		string body = "", failure;

		public WWW(string url)
		{
			task = Fetch(url);
			Host.pending.Add(task);
		}

		async Task Fetch(string url)
		{
			try
			{
				Uri proxy;
				Uri.TryCreate(Environment.GetEnvironmentVariable("http_proxy") ?? "", UriKind.Absolute, out proxy);
				if (proxy == null || !proxy.IsLoopback) { throw new HttpRequestException("no network: http_proxy names no server on this machine"); }
				using (HttpClient client = new HttpClient(new HttpClientHandler { Proxy = new WebProxy(proxy), UseProxy = true }))
				{
					client.Timeout = TimeSpan.FromSeconds(5);
					HttpResponseMessage answer = await client.GetAsync(url);
					body = await answer.Content.ReadAsStringAsync();
					if (!answer.IsSuccessStatusCode) { failure = (int)answer.StatusCode + " " + answer.ReasonPhrase; }
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
		}

		public bool isDone { get { return task.IsCompleted; } }
		public string text { get { return isDone ? body : ""; } }
		public string error { get { return isDone ? failure : null; } }

		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}
	}

	/// <summary>An ICMP echo; time is -1 until the reply is seen, then the frame clock's milliseconds.</summary>
	public class Ping
	{
		readonly Task<PingReply> reply;
		readonly int sentFrame = Time.frameCount;
		int seenFrame = -1;

		public Ping(string address)
		{
			string target = Environment.GetEnvironmentVariable("PING_ADDRESS");
			if (string.IsNullOrEmpty(target)) { return; }
			reply = new System.Net.NetworkInformation.Ping().SendPingAsync(target, 3000);
			Host.pending.Add(reply);
		}

		public int time
		{
			get
			{
				if (seenFrame < 0 && reply != null && Time.frameCount > sentFrame && reply.IsCompletedSuccessfully && reply.Result.Status == IPStatus.Success)
				{
					seenFrame = Time.frameCount;
				}
				return seenFrame < 0 ? -1 : (seenFrame - sentFrame) * 1000 / 60;
			}
		}
	}

	/// <summary>Java objects of the device: the activity and its TelephonyManager, which, as on a
	/// device, only getSystemService hands out; its id is made from this machine's id. Any other
	/// class or method throws.</summary>
	public class AndroidJavaObject
	{
		internal string className;

		internal AndroidJavaObject() { }

		public AndroidJavaObject(string className, params object[] args)
		{
			throw new Exception("java.lang.NoSuchMethodError: no public constructor of " + className);
		}

		public T Call<T>(string method, params object[] args)
		{
			if (className == "android.app.Activity" && method == "getSystemService" && "phone".Equals(args[0]))
			{
				return (T)(object)new AndroidJavaObject { className = "android.telephony.TelephonyManager" };
			}
			if (className != "android.telephony.TelephonyManager" || method != "getDeviceId") { throw new Exception("java.lang.NoSuchMethodError: " + method); }
			byte[] hash = SHA256.HashData(Encoding.ASCII.GetBytes(File.ReadAllText("/etc/machine-id").Trim()));
			ulong id = BitConverter.ToUInt64(hash, 0) % 900000000000000UL + 100000000000000UL;
			return (T)(object)id.ToString();
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
			if (className != "com.unity3d.player.UnityPlayer") { throw new Exception("java.lang.ClassNotFoundException: " + className); }
		}

		public T GetStatic<T>(string field)
		{
			if (field != "currentActivity") { throw new Exception("java.lang.NoSuchFieldError: " + field); }
			return (T)(object)new AndroidJavaObject { className = "android.app.Activity" };
		}
	}
}
