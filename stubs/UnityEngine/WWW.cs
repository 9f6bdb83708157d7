// Stands in for Unity's WWW, WWWForm and Caching, over real HTTP (HttpClient), asynchronous: the game polls isDone (or
// yields the WWW) on the frame loop. THE SETTING: when the environment variable GAME_SERVER (e.g. http://127.0.0.1:5080)
// is set, every request goes to that address keeping the URL's path and query, with the original URL's host in the Host
// header (WWW.MapToGameServer, shared with the SocketIO stand-in). Errors read as Unity 5's ("404 Not Found",
// "Cannot connect to destination host", ...). LoadFromCacheOrDownload keeps downloaded bundles in memory; as Unity's
// Caching, a cached bundle is known by the URL's file name (last path segment; domain, path and query ignored) + version.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_Http = new HttpClient(new SocketsHttpHandler { AllowAutoRedirect = true, UseCookies = false, AutomaticDecompression = DecompressionMethods.All }) { Timeout = Timeout.InfiniteTimeSpan };

		readonly string m_Url;
		readonly CancellationTokenSource m_Cts = new CancellationTokenSource();
		volatile bool m_Done;
		volatile float m_Progress;
		byte[] m_Bytes;
		string m_Error;
		Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();
		AssetBundle m_Bundle;
		bool m_BundleRead;
		int m_CacheVersion = -1;

		public WWW(string url) : this(url, (byte[])null, null) { }
		public WWW(string url, WWWForm form) : this(url, form?.data, form?.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_Url = url;
			var h = headers != null ? new Dictionary<string, string>(headers) : new Dictionary<string, string>();
			Task.Run(() => Run(postData, h));
		}
		WWW(string url, int version, byte[] cached)
		{
			m_Url = url;
			m_CacheVersion = version;
			if (cached != null) Finish(cached, null, null);
			else Task.Run(() => Run(null, new Dictionary<string, string>()));
		}

		async Task Run(byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				string target = MapToGameServer(m_Url, out string host);
				var req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, target);
				if (host != null && target != m_Url) req.Headers.Host = host;
				if (postData != null)
				{
					req.Content = new ByteArrayContent(postData);
					if (!ContainsKey(headers, "Content-Type")) headers["Content-Type"] = "application/x-www-form-urlencoded";
				}
				foreach (var kv in headers)
				{
					if (kv.Key.Equals("Host", StringComparison.OrdinalIgnoreCase)) continue;
					if (!req.Headers.TryAddWithoutValidation(kv.Key, kv.Value) && req.Content != null)
					{
						req.Content.Headers.Remove(kv.Key);
						req.Content.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
					}
				}
				m_Progress = 0.1f;
				using var resp = await s_Http.SendAsync(req, HttpCompletionOption.ResponseHeadersRead, m_Cts.Token).ConfigureAwait(false);
				var rh = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				foreach (var h in resp.Headers) rh[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
				foreach (var h in resp.Content.Headers) rh[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
				rh["STATUS"] = "HTTP/" + resp.Version + " " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
				m_Progress = 0.5f;
				byte[] body = await resp.Content.ReadAsByteArrayAsync(m_Cts.Token).ConfigureAwait(false);
				string err = resp.IsSuccessStatusCode ? null : (int)resp.StatusCode + " " + resp.ReasonPhrase;
				if (err == null && m_CacheVersion >= 0)
				{
					if (AssetBundle.Parse(body, m_Url, false) == null) err = "Failed to decompress data for the AssetBundle '" + m_Url + "'.";
					else Caching.Store(m_Url, m_CacheVersion, body);
				}
				Finish(body, err, rh);
			}
			catch (OperationCanceledException) { Finish(null, "Aborted", null); }
			catch (Exception e) { Finish(null, ErrorText(e), null); }
		}

		static bool ContainsKey(Dictionary<string, string> d, string key)
		{
			foreach (var k in d.Keys) if (k.Equals(key, StringComparison.OrdinalIgnoreCase)) return true;
			return false;
		}

		static string ErrorText(Exception e)
		{
			for (Exception x = e; x != null; x = x.InnerException)
				if (x is SocketException se)
					switch (se.SocketErrorCode)
					{
						case SocketError.HostNotFound: case SocketError.NoData: case SocketError.TryAgain: return "Cannot resolve destination host";
						case SocketError.ConnectionRefused: case SocketError.HostUnreachable: case SocketError.NetworkUnreachable: return "Cannot connect to destination host";
						case SocketError.TimedOut: return "Request timeout";
						case SocketError.ConnectionReset: return "Connection reset";
					}
			if (e is UriFormatException || e is InvalidOperationException || e is ArgumentException || e is NotSupportedException) return "<url> malformed";
			return "Unknown Error";
		}

		void Finish(byte[] body, string error, Dictionary<string, string> headers)
		{
			m_Bytes = body ?? new byte[0];
			m_Error = error;
			if (headers != null) m_ResponseHeaders = headers;
			m_Progress = 1f;
			m_Done = true;
		}

		public override bool keepWaiting => !m_Done;
		public bool isDone => m_Done;
		public float progress => m_Done ? 1f : m_Progress;
		public string url => m_Url;
		public string error => m_Done ? m_Error : null;
		public byte[] bytes => m_Done ? m_Bytes : new byte[0];
		public int size => bytes.Length;
		public string text
		{
			get
			{
				if (!m_Done) return "";
				var b = m_Bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}
		public Texture2D texture
		{
			get
			{
				var t = new Texture2D(2, 2);
				if (m_Done && m_Error == null) t.LoadImage(m_Bytes);
				return t;
			}
		}
		public AssetBundle assetBundle
		{
			get
			{
				if (!m_Done || m_Error != null) return null;
				if (!m_BundleRead) { m_BundleRead = true; m_Bundle = AssetBundle.Parse(m_Bytes, m_Url, true); }
				return m_Bundle;
			}
		}
		public void Dispose() { if (!m_Done) m_Cts.Cancel(); }

		public static WWW LoadFromCacheOrDownload(string url, int version) => LoadFromCacheOrDownload(url, version, 0u);
		/// <summary>
		/// The crc argument is ignored here, so a bundle is never rejected for a checksum mismatch;
		/// Unity compares a nonzero crc against the downloaded bundle and fails the load when they
		/// differ.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) => new WWW(url, version, Caching.Get(url, version));

		// ---- URL helpers ----
		// The GAME_SERVER rule: returns the URL to contact and, in host, the original URL's authority (for the Host header).
		public static string MapToGameServer(string url, out string host)
		{
			host = null;
			if (string.IsNullOrEmpty(url)) return url;
			int sep = url.IndexOf("://", StringComparison.Ordinal);
			if (sep <= 0) return url;
			string scheme = url.Substring(0, sep).ToLowerInvariant();
			if (scheme != "http" && scheme != "https" && scheme != "ws" && scheme != "wss") return url;
			int start = sep + 3, end = start;
			while (end < url.Length && url[end] != '/' && url[end] != '?' && url[end] != '#') end++;
			string authority = url.Substring(start, end - start);
			int at = authority.LastIndexOf('@');
			if (at >= 0) authority = authority.Substring(at + 1);
			if (authority.Length == 0) return url;
			host = authority;
			string gs = Environment.GetEnvironmentVariable("GAME_SERVER");
			if (string.IsNullOrWhiteSpace(gs)) return url;
			gs = gs.Trim();
			int gsep = gs.IndexOf("://", StringComparison.Ordinal);
			if (gsep <= 0) return url;
			string gscheme = gs.Substring(0, gsep).ToLowerInvariant(), grest = gs.Substring(gsep + 3).TrimEnd('/');
			bool secure = gscheme == "https" || gscheme == "wss";
			string outScheme = scheme == "ws" || scheme == "wss" ? (secure ? "wss" : "ws") : (secure ? "https" : "http");
			string rest = url.Substring(end);
			int hash = rest.IndexOf('#');
			if (hash >= 0) rest = rest.Substring(0, hash);
			if (!rest.StartsWith("/")) rest = "/" + rest;
			return outScheme + "://" + grest + rest;
		}

		const string Forbidden = "@&;:<>=?\"'/\\!#%+$,{}|^[]`";
		internal static string Encode(string s, Encoding e, string space)
		{
			if (s == null) return "";
			var sb = new StringBuilder();
			foreach (byte b in (e ?? Encoding.UTF8).GetBytes(s))
			{
				if (b == ' ') sb.Append(space);
				else if (b < 32 || b > 126 || Forbidden.IndexOf((char)b) >= 0) sb.Append('%').Append(b.ToString("x2"));
				else sb.Append((char)b);
			}
			return sb.ToString();
		}
	}

	public class WWWForm
	{
		readonly List<string> m_Names = new List<string>();
		readonly List<byte[]> m_Values = new List<byte[]>();
		readonly List<string> m_FileNames = new List<string>();
		readonly List<string> m_Types = new List<string>();
		readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
		readonly string m_Boundary;
		bool m_HasFiles;

		public WWWForm()
		{
			const string chars = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
			var rnd = new System.Random();
			var sb = new StringBuilder();
			for (int i = 0; i < 40; i++) sb.Append(chars[rnd.Next(chars.Length)]);
			m_Boundary = sb.ToString();
		}

		public void AddField(string fieldName, string value) => AddField(fieldName, value, Encoding.UTF8);
		public void AddField(string fieldName, string value, Encoding e)
		{
			m_Names.Add(fieldName); m_Values.Add((e ?? Encoding.UTF8).GetBytes(value ?? "")); m_FileNames.Add(null); m_Types.Add("text/plain; charset=\"" + (e ?? Encoding.UTF8).WebName + "\"");
		}
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture));

		public Dictionary<string, string> headers
		{
			get
			{
				m_Headers["Content-Type"] = m_HasFiles ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded";
				return m_Headers;
			}
		}

		public byte[] data
		{
			get
			{
				var ms = new MemoryStream();
				void W(string s) { var b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); }
				if (!m_HasFiles)
				{
					for (int i = 0; i < m_Names.Count; i++)
					{
						if (i > 0) W("&");
						W(WWW.Encode(m_Names[i], Encoding.UTF8, "%20"));
						W("=");
						W(WWW.Encode(Encoding.UTF8.GetString(m_Values[i]), Encoding.UTF8, "%20"));
					}
					return ms.ToArray();
				}
				for (int i = 0; i < m_Names.Count; i++)
				{
					W("--" + m_Boundary + "\r\n");
					W("Content-Type: " + m_Types[i] + "\r\n");
					W("Content-disposition: form-data; name=\"" + m_Names[i] + "\"" + (m_FileNames[i] != null ? "; filename=\"" + m_FileNames[i] + "\"" : "") + "\r\n\r\n");
					ms.Write(m_Values[i], 0, m_Values[i].Length);
					W("\r\n");
				}
				W("--" + m_Boundary + "--\r\n");
				return ms.ToArray();
			}
		}
	}

	public sealed class Caching
	{
		Caching() { }
		static readonly Dictionary<string, byte[]> s_Store = new Dictionary<string, byte[]>();
		// Unity: "Cached bundles are identified solely by filename and version number".
		static string Key(string url, int version)
		{
			string s = url ?? "";
			int q = s.IndexOfAny(new[] { '?', '#' });
			if (q >= 0) s = s.Substring(0, q);
			s = s.TrimEnd('/');
			return s.Substring(s.LastIndexOfAny(new[] { '/', '\\' }) + 1) + "\n" + version;
		}
		public static bool ready => true;
		/// <summary>
		/// Setting enabled has no effect in this stub: LoadFromCacheOrDownload still reads and
		/// writes the in-memory store when it is false, whereas in Unity turning caching off stops
		/// bundles being cached.
		/// </summary>
		public static bool enabled { get; set; } = true;
		public static bool IsVersionCached(string url, int version) { lock (s_Store) return s_Store.ContainsKey(Key(url, version)); }
		public static bool CleanCache() { lock (s_Store) s_Store.Clear(); return true; }
		internal static byte[] Get(string url, int version) { lock (s_Store) return s_Store.TryGetValue(Key(url, version), out var v) ? v : null; }
		internal static void Store(string url, int version, byte[] data) { lock (s_Store) s_Store[Key(url, version)] = data; }
		internal static void EngineReset() => CleanCache();
	}
}
