// Stand-in for the Unity 4 engine (UnityEngine): WWW over local files ("file://path" and
// "jar:file://PACKAGE!/ENTRY", PACKAGE a zip file or an unpacked folder), asset bundles, the cache
// and resources. Every request is finished when it is made.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine {
	public sealed class AsyncOperation {
	}

	public sealed class WWW : IDisposable {
		AssetBundle bundle;

		public WWW(string url) {
			try {
				bytes = Read(url);
			}
			catch (Exception e) {
				error = "Couldn't open " + url + ": " + e.Message;
			}
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) {
			return new WWW(url);
		}

		static byte[] Read(string url) {
			const string FILE = "file://", JAR = "jar:file://";
			if (url.StartsWith(FILE)) return File.ReadAllBytes(url.Substring(FILE.Length));
			int bang = url.IndexOf("!/");
			if (!url.StartsWith(JAR) || bang < 0) throw new NotSupportedException("only local files are read");
			string package = url.Substring(JAR.Length, bang - JAR.Length);
			string entry = url.Substring(bang + 2);
			if (Directory.Exists(package)) return File.ReadAllBytes(Path.Combine(package, entry));
			using (ZipArchive zip = ZipFile.OpenRead(package)) {
				ZipArchiveEntry e = zip.GetEntry(entry);
				if (e == null) throw new FileNotFoundException("no entry " + entry);
				using (Stream s = e.Open())
				using (MemoryStream m = new MemoryStream()) {
					s.CopyTo(m);
					return m.ToArray();
				}
			}
		}

		public string error { get; private set; }
		byte[] bytes;
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }

		/// <summary>
		/// A bundle when the entry was read, the same one each time.
		/// </summary>
		public AssetBundle assetBundle {
			get {
				if (bundle == null && bytes != null) bundle = new AssetBundle();
				return bundle;
			}
		}

		public void Dispose() {
		}
	}

	public sealed class AssetBundle : Object {
		internal AssetBundle() {
		}

		public Object[] LoadAll() {
			return new Object[0];
		}

		public void Unload(bool unloadAllLoadedObjects) {
		}
	}

	public static class Caching {
		public static bool Authorize(string name, string domain, long size, string signature) {
			return true;
		}

		public static bool CleanCache() {
			return true;
		}
	}

	public static class Resources {
		public static AsyncOperation UnloadUnusedAssets() {
			return new AsyncOperation();
		}
	}
}
