/*
 * Downloads the revised drug master files (改定分) listed on a web page and restarts the application
 * when anything new arrives. Execute fetches the page at BASE_URL and collects the csv and zip
 * links from the 改定分 table. Each DownloadItem then fetches its file into the 医薬品改定分 folder under
 * the data directory, unless the target csv already exists. A DownloadItem runs an asynchronous
 * request whose callbacks share its response, buffer, stream and error fields, while Download
 * blocks on an AutoResetEvent until they finish. A zip is buffered in memory, and its first entry
 * is extracted and renamed to the csv target.
 */
using HtmlAgilityPack;
using Ionic.Zip;
using RPPMAN.ViewModels;
using RPPMAN.Views;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;

namespace RPPMAN.Models
{
    public class RevisionsDownloader
    {
        private readonly IProgress<ProgressInfo> progress;
        /// <summary>
        /// Read from settings once, when the class is first used; relative hrefs from the page are
        /// resolved against it.
        /// </summary>
        public static readonly Uri BASE_URL = new Uri(Properties.Settings.Default.RevisionsBaseUrl);

        public RevisionsDownloader(IProgress<ProgressInfo> progress)
        {
            this.progress = progress;
        }
        public Task Execute()
        {
            // Reported on the calling thread before the work moves to the thread pool.
            progress.Report(new ProgressInfo("医薬品の改定分マスターダウンロード中", 0, 1));
            return Task.Run(() =>
            {
                // ダウンロードファイルの一覧を取得
                DownloadItem[] items = null;
                try
                {
                    try
                    {
                        var wc = new WebClient();
                        wc.Encoding = Encoding.UTF8;
                        progress.Report(new ProgressInfo("ファイルダウンロードのページを取得中", 0, 1));
                        var httpData = wc.DownloadString(BASE_URL);
                        var doc = new HtmlAgilityPack.HtmlDocument();
                        doc.LoadHtml(httpData);

                        // Depends on a table whose header cell contains 改定分. Only .csv and .zip
                        // links are taken, and "Pre.zip" links are excluded. A page without that
                        // table or its links gives no items.
                        items = (doc.DocumentNode
                            .SelectSingleNode("//table[descendant::th[contains(text(), '改定分')]]")
                            ?.SelectNodes(".//a") ?? System.Linq.Enumerable.Empty<HtmlAgilityPack.HtmlNode>())
                            .Select(a => a.GetAttributeValue("href", string.Empty))
                            .Where(href => href.EndsWith(".csv") || href.EndsWith(".zip"))
                            .Where(href => !href.EndsWith("Pre.zip"))
                            .Select(href => new DownloadItem(href))
                            .ToArray();
                        // 落とすだけ落とす
                        foreach (var item in items)
                        {
                            // Items run one after another. Each Download blocks until its file is
                            // written or it throws, and a throw stops the remaining items.
                            item.Download(progress);
                        }
                    }
                    finally
                    {
                        // Progress is hidden whether the page and the downloads succeed or throw.
                        progress.Report(new ProgressInfo { Visible = false });
                    }
                }
                catch (WebException ex)
                {
                    string message = "ダウンロードページの取得に失敗しました。\nインターネット接続を確認してください。";
                    // webexceptionでサイトがダウンしている場合の処理
                    var res = ex.Response as HttpWebResponse;
                    // Response is null when no HTTP reply arrived, as with a connection failure,
                    // so the connection message stays. With a reply the status code is shown, and
                    // 503 gets its own message.
                    if (res != null)
                    {
                        message = $"社会保険診療報酬支払基金サイトからエラーが返されました。\n(コード:{res.StatusCode})";
                        if (res.StatusCode == HttpStatusCode.ServiceUnavailable)
                        {
                            message = "社会保険診療報酬支払基金サイトがメンテナンス中のため取得できませんでした。";
                        }
                    }
                    RPPMessageBox.Show(message, "RPPMAN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;// 終了する
                }

                // IsDownloaded is set only for files fetched in this run, so if every target
                // already existed nothing counts as new.
                if (!items.Any(item => item.IsDownloaded))
                {
                    // 新しいものは見つからない（全部ダウンロード済み）だった場合には何もしない
                    RPPMessageBox.Show("新しい改定分マスターはありませんでした。");
                    return;// 終了する
                }
                else
                {
                    RPPMessageBox.Show("医薬品の改定分マスターをダウンロードしました。");
                    // Starts a new instance of the application's executable with --restart, then
                    // ends this process with exit code 0; the returned task never completes in
                    // this case.
                    Process.Start(System.Windows.Application.ResourceAssembly.Location, "--restart");
                    Environment.Exit(0);
                }
            });
        }
        private class DownloadItem
        {
            private readonly string href;
            private readonly Uri url;
            private readonly string fileName;
            private readonly string destPath;

            /// <summary>
            /// Per-download state, written by Download and by the callbacks on other threads; the
            /// event orders the handoff between them.
            /// </summary>
            private IProgress<ProgressInfo> progress;
            private AutoResetEvent ev;
            private WebResponse res;
            private byte[] buf;
            private Stream content;
            private Exception error;

            public DownloadItem(string href)
            {
                this.href = href;
                this.url = new Uri(BASE_URL, href);
                // fileName is the last segment of the resolved URL's path.
                this.fileName = Path.GetFileName(url.LocalPath);
                // The data directory is joined without a separator, here and at the move below, so
                // it must end with one. Replace acts on the file name only. For example, "x_ALL.zip"
                // becomes "...医薬品改定分\x_.csv".
                destPath = string.Format(@"{0}{1}\{2}", Util.GetDataDirectory(), "医薬品改定分", fileName.Replace("ALL", "").Replace(".zip", ".csv"));
                this.IsDownloaded = false;
            }
            public void Download(IProgress<ProgressInfo> progress)
            {
                // An existing target csv counts as already downloaded: nothing is fetched, and
                // IsDownloaded stays false.
                if (File.Exists(destPath))
                    return;

                var dirPath = Path.GetDirectoryName(destPath);
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }

                this.progress = progress;
                progress.Report(new ProgressInfo($"{fileName}を取得します。", 0, 1));
                // A fresh unsignalled event and a cleared error for this download; the request is
                // passed as state so that ResponseCallback can end it.
                ev = new AutoResetEvent(false);
                error = null;
                var req = WebRequest.Create(url);
                req.BeginGetResponse(Guard(ResponseCallback), req);
                // Blocks until ReadCallback signals the end of the response stream, or until a
                // callback fails; its exception is then thrown here.
                ev.WaitOne();
                if (error != null) throw error;

                if (fileName.EndsWith(".zip"))
                {
                    progress.Report(new ProgressInfo(string.Format(fileName + "を展開中。"), 0, 1));
                    // After writing, the MemoryStream sits at its end, so it is rewound before
                    // ZipFile reads it.
                    content.Seek(0, SeekOrigin.Begin);
                    using (var zip = ZipFile.Read(content))
                    {
                        // Only the first entry is used; an empty archive makes First throw
                        // InvalidOperationException.
                        var entry = zip.Entries.First();
                        if (!IsInsideDirectory(Util.GetDataDirectory(), entry.FileName))
                        {
                            throw new InvalidDataException($"{fileName}に不正なファイル名が含まれています。");
                        }
                        // The entry is first written into the data directory, overwriting any
                        // earlier copy, then moved to destPath, which was absent when Download
                        // began.
                        entry.Extract(Util.GetDataDirectory(), ExtractExistingFileAction.OverwriteSilently);
                        File.Move(Util.GetDataDirectory() + entry.FileName, destPath);
                    }
                }

                // Reached only when the stream was fully read and, for a zip, its entry was moved.
                this.IsDownloaded = true;
            }

            /// <summary>
            /// Both paths are made absolute, and the root gets a trailing separator, so a sibling
            /// such as "data2" cannot pass as inside "data". For example, "..\x.csv" resolves above
            /// the root and gives false. The prefix test ignores case.
            /// </summary>
            private static bool IsInsideDirectory(string baseDir, string relativePath)
            {
                var root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    root += Path.DirectorySeparatorChar;
                }
                var full = Path.GetFullPath(Path.Combine(root, relativePath));
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }

            /// <summary>
            /// Wraps a Begin… callback so that an exception thrown inside it is handed to the waiting
            /// Download instead of leaving it blocked. The response is closed, and a csv begun is
            /// closed and deleted, so that it does not count as downloaded.
            /// </summary>
            private AsyncCallback Guard(AsyncCallback callback)
            {
                return ar =>
                {
                    try
                    {
                        callback(ar);
                    }
                    catch (Exception e)
                    {
                        res?.Close();
                        if (content is FileStream)
                        {
                            content.Close();
                            File.Delete(destPath);
                        }
                        // error is stored before Set, so Download sees it as soon as WaitOne
                        // returns.
                        error = e;
                        ev.Set();
                    }
                };
            }

            /// <summary>
            /// A zip is collected in memory and read as an archive once complete. A csv is streamed
            /// straight to destPath, which Guard deletes if a later read fails.
            /// </summary>
            private void ResponseCallback(IAsyncResult ar)
            {
                var req = (WebRequest)ar.AsyncState;
                res = req.EndGetResponse(ar);
                var stream = res.GetResponseStream();
                if (fileName.EndsWith(".zip"))
                {
                    content = new MemoryStream();
                }
                else
                {
                    content = new FileStream(destPath, FileMode.Create);
                }
                // One 1 KB buffer serves every read; reusing it works because the next read starts
                // only after the previous bytes are written.
                buf = new byte[1024];
                stream.BeginRead(buf, 0, buf.Length, Guard(ReadCallback), stream);
            }

            private void ReadCallback(IAsyncResult ar)
            {
                var s = (Stream)ar.AsyncState;
                // EndRead returning 0 marks the end of the response.
                int size = s.EndRead(ar);
                if (size > 0)
                {
                    content.Write(buf, 0, size);
                    // The size shown is total bytes so far divided by 1024 and truncated; 2560
                    // bytes shows 2kb.
                    progress.Report(new ProgressInfo($"{fileName}を取得中。({content.Length / 1024}kb)", 0, 1));
                    s.BeginRead(buf, 0, buf.Length, Guard(ReadCallback), s);
                }
                else
                {
                    // The zip's MemoryStream stays open for extraction in Download; a csv
                    // FileStream is closed here so the file is complete.
                    if (!fileName.EndsWith(".zip"))
                    {
                        content.Close();
                    }
                    s.Close();
                    res.Close();
                    // Releases Download only after every stream is closed.
                    ev.Set();
                }
            }

            public bool IsDownloaded { get; private set; }
        }
    }
}
