// Stand-in for UnityEngine.WWW and WWWForm: file:// reads and http(s) GET/POST through HttpClient, done on a later frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {

	public class WWW : CustomYieldInstruction, IDisposable {
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		private readonly int startFrame;
		private Task<HttpResponseMessage> request;
		private byte[] data = new byte[0];
		private string failure;
		private bool done;
		private bool isFile;

		public WWW(string url) : this(url, (byte[])null, null) {
		}

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) {
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers) {
			startFrame = Time.frameCount;
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) {
				isFile = true;
				string path = url.Substring("file://".Length);
				while (path.StartsWith("//")) {
					path = path.Substring(1);
				}
				try {
					data = File.ReadAllBytes(path);
				} catch (Exception) {
					failure = "Couldn't open file " + path;
				}
				return;
			}
			try {
				HttpRequestMessage message = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
				if (postData != null) {
					message.Content = new ByteArrayContent(postData);
					message.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null) {
					foreach (KeyValuePair<string, string> header in headers) {
						if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null) {
							message.Content.Headers.Remove(header.Key);
							message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
						}
					}
				}
				request = client.SendAsync(message);
			} catch (Exception e) {
				failure = e.Message;
			}
		}

		// Done on the first frame after the one that started it; an unfinished download is then
		// waited for, so a coroutine's `yield return www` resumes with the answer.
		public bool isDone {
			get {
				if (!done && Time.frameCount > startFrame) {
					Finish();
				}
				return done;
			}
		}

		public override bool keepWaiting {
			get { return !isDone; }
		}

		public float progress {
			get { return isDone ? 1f : 0f; }
		}

		public string error {
			get { return isDone ? failure : null; }
		}

		public byte[] bytes {
			get { return Ready() ? data : new byte[0]; }
		}

		public string text {
			get { return Ready() ? Encoding.UTF8.GetString(data) : ""; }
		}

		public Texture2D texture {
			get {
				Texture2D tex = new Texture2D(8, 8);
				if (Ready()) {
					tex.LoadImage(data);
				}
				return tex;
			}
		}

		// The stand-in has no asset bundle format, so no download is ever a bundle.
		public AssetBundle assetBundle {
			get { return null; }
		}

		// Releases the download's response.
		public void Dispose() {
			if (request != null && request.IsCompletedSuccessfully) {
				request.Result.Dispose();
			}
		}

		// As Unity: a local file can be waited for at once, a download must be done.
		private bool Ready() {
			if (isFile && !done) {
				Finish();
			}
			if (!isDone) {
				Debug.LogError("You are trying to load data from a www stream which has not completed the download yet.");
				return false;
			}
			return true;
		}

		private void Finish() {
			done = true;
			if (request == null) {
				return;
			}
			try {
				HttpResponseMessage response = request.GetAwaiter().GetResult();
				data = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) {
					failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) {
				failure = e.GetBaseException().Message;
			}
		}
	}

	public class WWWForm {
		private readonly string boundary = "----UnityFormBoundary" + Guid.NewGuid().ToString("N").Substring(0, 16);
		private readonly List<string> names = new List<string>();
		private readonly List<byte[]> values = new List<byte[]>();
		private readonly List<string> fileNames = new List<string>();
		private readonly List<string> types = new List<string>();
		private bool containsFiles;

		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) {
			containsFiles = true;
			names.Add(fieldName);
			values.Add(contents);
			fileNames.Add(fileName ?? fieldName + ".dat");
			types.Add(mimeType ?? "application/octet-stream");
		}

		// A new dictionary on each call, as Unity.
		public Dictionary<string, string> headers {
			get {
				Dictionary<string, string> result = new Dictionary<string, string>();
				result["Content-Type"] = containsFiles ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded";
				return result;
			}
		}

		public byte[] data {
			get {
				MemoryStream body = new MemoryStream();
				if (!containsFiles) {
					for (int i = 0; i < names.Count; i++) {
						string pair = (i > 0 ? "&" : "") + Uri.EscapeDataString(names[i]) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(values[i]));
						Write(body, pair);
					}
					return body.ToArray();
				}
				for (int i = 0; i < names.Count; i++) {
					Write(body, "--" + boundary + "\r\nContent-Type: " + types[i] + "\r\nContent-disposition: form-data; name=\"" + names[i] + "\"");
					if (fileNames[i] != null) {
						Write(body, "; filename=\"" + fileNames[i] + "\"");
					}
					Write(body, "\r\n\r\n");
					body.Write(values[i], 0, values[i].Length);
					Write(body, "\r\n");
				}
				Write(body, "--" + boundary + "--\r\n");
				return body.ToArray();
			}
		}

		private static void Write(MemoryStream stream, string s) {
			byte[] b = Encoding.UTF8.GetBytes(s);
			stream.Write(b, 0, b.Length);
		}
	}
}
