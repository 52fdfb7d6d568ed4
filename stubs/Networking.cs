// Stands in for UnityEngine.Networking (UnityWebRequest and its download handlers): real HTTP over HttpClient in the background, file:// read from disk before SendWebRequest returns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		/// <summary>
		/// Connection attempts fail after three seconds here, whereas a new UnityWebRequest has no
		/// timeout by default.
		/// </summary>
		private static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { ConnectTimeout = TimeSpan.FromSeconds(3) }) { Timeout = Timeout.InfiniteTimeSpan };

		public string method = "GET";
		public DownloadHandler downloadHandler;

		private readonly string url;
		private readonly bool local;
		private readonly CancellationTokenSource cancel = new CancellationTokenSource();
		private System.Threading.Tasks.Task running;
		private volatile bool done;
		private volatile Dictionary<string, string> headers;
		private long received;
		private long length = -1;
		private long code;
		private volatile bool networkError;
		private volatile string errorText;

		public UnityWebRequest(string url)
		{
			this.url = url;
			local = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase);
		}

		public bool isDone
		{
			get { return done; }
		}

		public ulong downloadedBytes
		{
			get { return (ulong)Interlocked.Read(ref received); }
		}

		public float downloadProgress
		{
			get
			{
				if (done && errorText == null)
				{
					return 1f;
				}
				long total = Interlocked.Read(ref length);
				return total > 0 ? (float)Interlocked.Read(ref received) / total : 0f;
			}
		}

		public long responseCode
		{
			get { return Interlocked.Read(ref code); }
		}

		public bool isHttpError
		{
			get { return responseCode >= 400; }
		}

		public bool isNetworkError
		{
			get { return networkError; }
		}

		public string error
		{
			get { return errorText; }
		}

		/// <summary>
		/// Returns a WaitUntil that ends when the request is done, not Unity's
		/// UnityWebRequestAsyncOperation, so callers can only yield on it and cannot read progress
		/// or completion from the returned object.
		/// </summary>
		public object SendWebRequest()
		{
			running = local ? Run() : System.Threading.Tasks.Task.Run(Run);
			return new WaitUntil(() => done);
		}

		public string GetResponseHeader(string name)
		{
			string value = null;
			Dictionary<string, string> current = headers;
			if (current != null)
			{
				current.TryGetValue(name, out value);
			}
			return value;
		}

		public void Abort()
		{
			if (running == null || done)
			{
				return;
			}
			cancel.Cancel();
			running.Wait();
		}

		public void Dispose()
		{
			Abort();
			cancel.Dispose();
		}

		private async System.Threading.Tasks.Task Run()
		{
			try
			{
				if (local)
				{
					string path = url.Substring("file://".Length);
					if (!File.Exists(path))
					{
						Respond(404, "Not Found", new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase));
						return;
					}
					using (FileStream file = File.OpenRead(path))
					{
						Dictionary<string, string> fileHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
						fileHeaders["Content-Length"] = file.Length.ToString();
						Interlocked.Exchange(ref length, file.Length);
						Respond(200, "OK", fileHeaders);
						if (method != "HEAD")
						{
							await Receive(file);
						}
					}
					return;
				}
				using (HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), Redirect(url)))
				using (HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancel.Token))
				{
					Dictionary<string, string> httpHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					foreach (KeyValuePair<string, IEnumerable<string>> header in response.Headers)
					{
						httpHeaders[header.Key] = string.Join(", ", header.Value);
					}
					foreach (KeyValuePair<string, IEnumerable<string>> header in response.Content.Headers)
					{
						httpHeaders[header.Key] = string.Join(", ", header.Value);
					}
					Interlocked.Exchange(ref length, response.Content.Headers.ContentLength ?? -1);
					Respond((int)response.StatusCode, response.ReasonPhrase, httpHeaders);
					using (Stream body = await response.Content.ReadAsStreamAsync(cancel.Token))
					{
						await Receive(body);
					}
				}
			}
			catch (Exception e)
			{
				errorText = cancel.IsCancellationRequested ? "Request aborted" : (e.InnerException ?? e).Message;
				networkError = true;
			}
			finally
			{
				if (downloadHandler != null)
				{
					downloadHandler.Close();
				}
				done = true;
			}
		}

		private void Respond(long status, string reason, Dictionary<string, string> responseHeaders)
		{
			headers = responseHeaders;
			Interlocked.Exchange(ref code, status);
			if (status >= 400)
			{
				errorText = "HTTP/1.1 " + status + " " + reason;
			}
		}

		private async System.Threading.Tasks.Task Receive(Stream body)
		{
			Stream sink = downloadHandler != null ? downloadHandler.Open() : null;
			byte[] buffer = new byte[81920];
			int count;
			while ((count = local ? body.Read(buffer, 0, buffer.Length) : await body.ReadAsync(buffer, 0, buffer.Length, cancel.Token)) > 0)
			{
				if (sink != null)
				{
					sink.Write(buffer, 0, count);
				}
				Interlocked.Add(ref received, count);
			}
		}

		/// <summary>
		/// Unity sends to the URL as given; here, when STUB_WEB_BASE is set, the host becomes the
		/// first path segment under that base, so host h with path /a?b=1 goes to the base plus
		/// /h/a?b=1.
		/// </summary>
		private static string Redirect(string address)
		{
			string webBase = Environment.GetEnvironmentVariable("STUB_WEB_BASE");
			if (string.IsNullOrEmpty(webBase))
			{
				return address;
			}
			Uri uri = new Uri(address);
			return webBase.TrimEnd('/') + "/" + uri.Host + uri.PathAndQuery;
		}
	}

	public abstract class DownloadHandler
	{
		public virtual byte[] data
		{
			get { return null; }
		}

		public string text
		{
			get
			{
				byte[] bytes = data;
				return bytes == null ? null : Encoding.UTF8.GetString(bytes);
			}
		}

		internal abstract Stream Open();

		internal virtual void Close()
		{
		}
	}

	public class DownloadHandlerBuffer : DownloadHandler
	{
		private readonly MemoryStream body = new MemoryStream();

		public override byte[] data
		{
			get { return body.ToArray(); }
		}

		internal override Stream Open()
		{
			return body;
		}
	}

	public class DownloadHandlerFile : DownloadHandler
	{
		private readonly string path;
		private FileStream file;

		public DownloadHandlerFile(string path)
		{
			this.path = path;
		}

		internal override Stream Open()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			file = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read);
			return file;
		}

		internal override void Close()
		{
			if (file != null)
			{
				file.Dispose();
			}
		}
	}

	public class DownloadHandlerTexture : DownloadHandler
	{
		private readonly MemoryStream body = new MemoryStream();
		private Texture2D loaded;

		public override byte[] data
		{
			get { return body.ToArray(); }
		}

		public Texture2D texture
		{
			get
			{
				if (loaded == null)
				{
					Texture2D image = new Texture2D(2, 2, TextureFormat.RGBA32, false);
					if (image.LoadImage(data))
					{
						loaded = image;
					}
				}
				return loaded;
			}
		}

		internal override Stream Open()
		{
			return body;
		}
	}
}
