// stubs/MasterSites: a local stand-in for the download sites that RPPMAN's updaters read, which
// this machine cannot reach: the 診療報酬情報提供サービス pages with the 医薬品/特定器材 master zips
// (MasterUpdater), the 支払基金 基本マスター page with the 改定分 csv/zip files (RevisionsDownloader)
// and the photo vendor's pages with the image archives (PhotoUpdater). Its own program, not part
// of RPPMAN.exe. RPPMAN's settings MasterBaseUrl, MasterYakBaseUrl, RevisionsBaseUrl,
// PhotoBaseUrl1 and PhotoBaseUrl2 point the updaters at it.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;

namespace MasterSites
{
    /// <summary>
    /// Serves a folder over HTTP on http://localhost:PORT/. A URL path names the file or folder at
    /// the same place under the folder. A folder that holds a page.txt is a page: its listing is
    /// built from the files below it (see <see cref="ListingPage"/>). A file is sent as it is.
    /// Anything else is 404.
    /// </summary>
    public sealed class SiteServer : IDisposable
    {
        private readonly string root;
        private readonly HttpListener listener = new HttpListener();
        private Thread thread;

        public SiteServer(string root, int port)
        {
            this.root = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            this.BaseUri = new Uri($"http://localhost:{port}/");
            this.listener.Prefixes.Add(this.BaseUri.ToString());
        }

        /// <summary>
        /// The address of the folder's root, http://localhost:PORT/.
        /// </summary>
        public Uri BaseUri { get; }

        /// <summary>
        /// Where each request is logged, one line each; null logs nothing.
        /// </summary>
        public TextWriter Log { get; set; } = Console.Out;

        /// <summary>
        /// The URL of every page the folder holds, its own folders first.
        /// </summary>
        public string[] Pages()
        {
            return Directory.GetFiles(this.root, ListingPage.FileName, SearchOption.AllDirectories)
                .Select(file => new Uri(this.BaseUri, ToUrlPath(Path.GetDirectoryName(file))).ToString())
                .OrderBy(url => url, StringComparer.Ordinal)
                .ToArray();
        }

        public void Start()
        {
            this.listener.Start();
            this.thread = new Thread(this.Serve) { IsBackground = true, Name = "MasterSites" };
            this.thread.Start();
        }

        public void Dispose()
        {
            this.listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = this.listener.GetContext();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => this.Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var response = context.Response;
            string urlPath = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
            try
            {
                string path = this.ToLocalPath(urlPath);
                if (path != null && Directory.Exists(path) && File.Exists(Path.Combine(path, ListingPage.FileName)))
                {
                    var page = ListingPage.Load(path);
                    this.Send(context, page.ContentType, page.Render(path, this.ToUrlPath), DateTime.Now);
                }
                else if (path != null && File.Exists(path) && Path.GetFileName(path) != ListingPage.FileName)
                {
                    this.Send(context, ContentTypeOf(path), File.ReadAllBytes(path), File.GetLastWriteTime(path));
                }
                else
                {
                    response.StatusCode = (int)HttpStatusCode.NotFound;
                }
            }
            catch (Exception e)
            {
                response.StatusCode = (int)HttpStatusCode.InternalServerError;
                this.Log?.WriteLine($"MasterSites: {urlPath}: {e.Message}");
            }
            finally
            {
                this.Log?.WriteLine($"{context.Request.HttpMethod} {urlPath} {response.StatusCode}");
                response.Close();
            }
        }

        private void Send(HttpListenerContext context, string contentType, byte[] body, DateTime lastModified)
        {
            var response = context.Response;
            response.StatusCode = (int)HttpStatusCode.OK;
            response.ContentType = contentType;
            response.Headers[HttpResponseHeader.LastModified] = lastModified.ToUniversalTime().ToString("r", CultureInfo.InvariantCulture);
            response.ContentLength64 = body.Length;
            if (context.Request.HttpMethod != "HEAD")
            {
                response.OutputStream.Write(body, 0, body.Length);
            }
        }

        /// <summary>
        /// The file or folder that a URL path names, or null when the path leaves the folder.
        /// </summary>
        private string ToLocalPath(string urlPath)
        {
            string relative = urlPath.TrimStart('/').Replace('/', Path.DirectorySeparatorChar);
            string full = Path.GetFullPath(Path.Combine(this.root, relative));
            if (!(full + Path.DirectorySeparatorChar).StartsWith(this.root, StringComparison.Ordinal))
            {
                return null;
            }
            return full.TrimEnd(Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// The absolute URL path of a file or folder under the folder, each segment escaped.
        /// </summary>
        private string ToUrlPath(string localPath)
        {
            string relative = Path.GetFullPath(localPath).Substring(this.root.Length - 1);
            return string.Join("/", relative.Split(Path.DirectorySeparatorChar).Select(Uri.EscapeDataString));
        }

        private static string ContentTypeOf(string path)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".zip":
                    return "application/zip";
                case ".csv":
                    return "text/csv";
                case ".html":
                case ".htm":
                    return "text/html";
                case ".jpg":
                case ".jpeg":
                    return "image/jpeg";
                default:
                    return "application/octet-stream";
            }
        }
    }
}
