// Stand-in for UnityEngine.WWW and Caching: files and file:// URLs are read; an http(s) URL is answered only from the
// local folder WWW.LocalServerFolder (the URL's path under it), never from the network. A request is done in the frame
// after it starts. Caching keeps what LoadFromCacheOrDownload fetched in the device folder, by URL and version.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        /// <summary>Host: the folder that stands in for the web servers; null means no network.</summary>
        public static string LocalServerFolder;

        readonly string url;
        readonly int startFrame;
        readonly string failure;
        byte[] data;
        Texture2D image;
        AssetBundle bundle;

        public WWW(string url) : this(url, null) { }

        WWW(string url, string cachedFile)
        {
            this.url = url ?? "";
            startFrame = Time.frameCount;
            string path = cachedFile ?? LocalPath(this.url, out failure);
            if (path == null) return;
            if (File.Exists(path)) data = File.ReadAllBytes(path);
            else failure = IsHttp(this.url) ? "404 Not Found" : "Couldn't open file " + path;
        }

        public bool isDone { get { return Time.frameCount > startFrame; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? failure : null; } }

        public string text
        {
            get
            {
                if (!isDone || data == null) return "";
                string s = Encoding.UTF8.GetString(data);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        // No image is decoded: a blank texture named after the file.
        public Texture2D texture { get { return image ?? (image = new Texture2D { name = FileName() }); } }

        public AssetBundle assetBundle { get { return isDone && data != null ? bundle ?? (bundle = new AssetBundle(FileName())) : null; } }

        public void Dispose() { data = null; }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            string file = Caching.FileOf(url, version);
            bool cached = Caching.IsVersionCached(url, version);
            var www = new WWW(url, cached ? file : null);
            if (!cached && www.data != null) Caching.Keep(file, www.data, www);
            return www;
        }

        static bool IsHttp(string url) { return url.StartsWith("http://") || url.StartsWith("https://"); }

        static string LocalPath(string url, out string failure)
        {
            failure = null;
            if (IsHttp(url))
            {
                if (LocalServerFolder == null || !Uri.TryCreate(url, UriKind.Absolute, out Uri web)) { failure = "Couldn't resolve host name"; return null; }
                return Path.Combine(LocalServerFolder, Uri.UnescapeDataString(web.AbsolutePath).TrimStart('/'));
            }
            if (!url.StartsWith("file://")) return url;
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri file)) return file.LocalPath;
            failure = "Malformed URL";
            return null;
        }

        string FileName()
        {
            string path = url.Split('?')[0];
            return Path.GetFileNameWithoutExtension(path.Substring(path.LastIndexOf('/') + 1));
        }
    }

    public static class Caching
    {
        static readonly List<(string file, WWW download)> downloads = new List<(string, WWW)>();

        // A download counts as cached once it is done.
        public static bool IsVersionCached(string url, int version)
        {
            downloads.RemoveAll(d => d.download.isDone);
            string file = FileOf(url, version);
            return File.Exists(file) && !downloads.Any(d => d.file == file);
        }

        internal static string FileOf(string url, int version)
        {
            return Path.Combine(Application.persistentDataPath, "Cache", Uri.EscapeDataString(url) + "." + version);
        }

        internal static void Keep(string file, byte[] data, WWW download)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, data);
            downloads.Add((file, download));
        }
    }
}
