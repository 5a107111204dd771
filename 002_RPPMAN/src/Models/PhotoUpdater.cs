/*
 * Downloads image archives listed on a downloads page and unpacks them into the data directory.
 * Execute runs DownloadItem.Download on a worker task for each target in turn. Each Download
 * starts an asynchronous response and read chain, then blocks on an AutoResetEvent until the chain
 * finishes or fails, and rethrows any stored error on the worker thread. A WebException ends the
 * batch with an error dialog. Otherwise the downloaded titles are listed, a new instance is
 * started with --restart, and the process exits.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Ionic.Zip;
using HtmlAgilityPack;
using RPPMAN.ViewModels;
using RPPMAN.Views;

namespace RPPMAN.Models
{
    public class PhotoUpdater
    {
        public static readonly Uri[] BASE_URLS = new Uri[] {
            new Uri(Properties.Settings.Default.PhotoBaseUrl1),
            new Uri(Properties.Settings.Default.PhotoBaseUrl2)
        };
        private readonly IProgress<ProgressInfo> progress;
        public PhotoUpdater(IProgress<ProgressInfo> progress)
        {
            this.progress = progress;
        }
        /// <summary>
        /// Items are downloaded one after another on a single Task.Run worker. Only WebException is
        /// caught here, so any other exception leaves the returned task faulted, without a dialog
        /// or restart.
        /// </summary>
        public Task Execute(IEnumerable<DownloadItem> targets)
        {
            progress.Report(new ProgressInfo("画像アーカイブダウンロード中", 0, 1));
            return Task.Run(() => {
                var downloadedFiles = new List<string>();
                try {
                    // The inner finally hides the progress display whether the loop completes or
                    // throws, before the outer catch shows its dialog.
                    try {
                        foreach (var item in targets) {
                            item.Download(progress);
                            downloadedFiles.Add(item.Title);
                        }
                    }
                    finally {
                        progress.Report(new ProgressInfo {
                            Visible = false
                        });
                    }
                }
                catch (WebException e) {
                    var message = "ダウンロードページの取得に失敗しました。\nインターネット接続を確認してください。";
                    var res = e.Response as HttpWebResponse;
                    // With no HTTP response (for example, a connection failure) the generic
                    // connectivity message stays. With a response, the status code is shown,
                    // except 403 and 503, which map to the maintenance message.
                    if (res != null) {
                        message = string.Format("downloads.exampleからエラーが返されました。\n(コード:{0})", res.StatusCode);
                        switch (res.StatusCode) {
                            case HttpStatusCode.Forbidden:
                            case HttpStatusCode.ServiceUnavailable:
                                message = "downloads.exampleがメンテナンス中のため取得できませんでした。";
                                break;
                        }
                    }
                    RPPMessageBox.Show(message, "RPPMAN", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;

                }
                RPPMessageBox.Show("以下の画像アーカイブをダウンロードしました。\n\n" + string.Join("\n", downloadedFiles));
                // Starts the application's own assembly again with --restart, then exits this
                // process.
                Process.Start(System.Windows.Application.ResourceAssembly.Location, "--restart");
                Environment.Exit(0);
            });
        }
        public class DownloadItem
        {
            private readonly Uri baseUrl;
            private readonly HtmlNode div;
            private IProgress<ProgressInfo> progress;
            private AutoResetEvent waitEvent;
            private WebResponse res;
            private byte[] buf;
            private FileStream content;
            private Exception error;

            /// <summary>
            /// Href and Title both read the first anchor inside an h3 of the item's div, and are
            /// null when there is none.
            /// </summary>
            public string Href { get { 
                var node = div.SelectSingleNode(".//h3//a");
                return node == null ? null : node.GetAttributeValue("href", null);
            } }
            public Uri Url { get { return new Uri(baseUrl, Href); } }
            public string Title { get {
                var node = div.SelectSingleNode(".//h3//a");
                return node == null ? null : node.InnerText;
            } }
            /// <summary>
            /// Href is resolved against baseUrl, and the last path segment is used. For example,
            /// Href "files/pack.zip" gives "pack.zip".
            /// </summary>
            public string BaseName { get { return Href == null ? null : Url.Segments.LastOrDefault(); } }
            /// <summary>
            /// Returns the file name only for a .zip whose title contains 画像 but not 画像管理. It
            /// returns null in every other case, including a missing link or title.
            /// </summary>
            public string ArchiveFile {
                get {
                    if (BaseName == null) return null;
                    if (!BaseName.EndsWith(".zip")) return null;
                    if (Title == null) return null;
                    if (Title.Contains("画像管理")) return null;
                    if (!Title.Contains("画像")) return null;
                    return BaseName;
                }
            }
            public string DestPath { get { return Util.GetDataDirectory() + @"YAKIMG_ARCHIVE\" + BaseName; } }

            /// <summary>
            /// True as soon as a file exists at DestPath. Guard deletes the file on failure, so
            /// this check relies on that cleanup.
            /// </summary>
            public bool Downloaded { get { return File.Exists(DestPath); } }

            public DownloadItem(Uri baseUrl, HtmlNode div)
            {
                this.baseUrl = baseUrl;
                this.div = div;
            }
            /// <summary>
            /// Blocks the calling thread until the callback chain signals waitEvent. A fresh event
            /// and a cleared error on each call let the same item be downloaded again.
            /// </summary>
            public void Download(IProgress<ProgressInfo> progress)
            {
                this.progress = progress;
                progress.Report(new ProgressInfo($"{this.Title}を取得します。", 0, 1));
                waitEvent = new AutoResetEvent(false);
                error = null;
                var req = WebRequest.Create(Url);
                req.BeginGetResponse(Guard(ResponseCallback), req);
                waitEvent.WaitOne();
                // Rethrows on the caller's thread so that Execute's catch can see failures raised
                // on callback threads.
                if (error != null) throw error;
            }
            /// <summary>
            /// Wraps a Begin… callback so that an exception thrown inside it is handed to the waiting
            /// Download instead of leaving it blocked. The response is closed, and the archive file
            /// is closed and deleted, so that a broken archive does not count as downloaded.
            /// </summary>
            private AsyncCallback Guard(AsyncCallback callback)
            {
                return ar => {
                    try {
                        callback(ar);
                    }
                    catch (Exception e) {
                        res?.Close();
                        if (content != null) {
                            content.Close();
                            File.Delete(DestPath);
                        }
                        error = e;
                        waitEvent.Set();
                    }
                };
            }
            private void ResponseCallback(IAsyncResult ar)
            {
                var req = (WebRequest)ar.AsyncState;
                try {
                    res = req.EndGetResponse(ar);
                }
                catch (WebException e) {
                    error = e;
                    waitEvent.Set();
                    return;
                }
                var stream = res.GetResponseStream();
                // FileMode.Create truncates any earlier archive with the same name.
                content = new FileStream(DestPath, FileMode.Create);
                buf = new byte[1024];
                stream.BeginRead(buf, 0, buf.Length, Guard(ReadCallback), stream);
            }
            private void ReadCallback(IAsyncResult ar)
            {
                var stream = (Stream)ar.AsyncState;
                var readSize = stream.EndRead(ar);
                // A read of zero bytes marks the end of the response. Each non-empty chunk is
                // written, then the next 1024-byte read is chained, again wrapped in Guard.
                if (readSize > 0) {
                    content.Write(buf, 0, readSize);
                    // The size shown uses integer division. For example, 3000 bytes written gives
                    // "2kb".
                    progress.Report(new ProgressInfo($"{Title}を取得中。({content.Length / 1024}kb)", 0, 1));
                    stream.BeginRead(buf, 0, buf.Length, Guard(ReadCallback), stream);
                }
                else {
                    progress.Report(new ProgressInfo($"{Title}を展開中。", 0, 1));
                    // Extraction runs before content is closed, because ExtractArchive reads the
                    // same open FileStream.
                    ExtractArchive();
                    content.Close();
                    stream.Close();
                    res.Close();
                    waitEvent.Set();
                }
            }

            private void ExtractArchive()
            {
                // After writing, the stream position is at the end, so it is rewound before the
                // zip reader parses it.
                content.Seek(0, SeekOrigin.Begin);
                var extractDir = Util.GetDataDirectory() + @"YAKIMG_NOW";
                using(var zip = ZipFile.Read(content)) {
                    foreach (var entry in zip.Entries) {
                        // Entries that would resolve outside YAKIMG_NOW are skipped. Kept entries
                        // overwrite existing files without prompting.
                        if (!IsInsideDirectory(extractDir, entry.FileName)) continue;
                        entry.Extract(extractDir, ExtractExistingFileAction.OverwriteSilently);
                    }
                }
            }

            private static bool IsInsideDirectory(string baseDir, string entryName)
            {
                // The trailing separator stops a sibling such as YAKIMG_NOW2 from matching the
                // prefix. For example, root "C:\d\YAKIMG_NOW\" with entry "../x.png" resolves to
                // "C:\d\x.png", which is rejected.
                var root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                var target = Path.GetFullPath(Path.Combine(root, entryName));
                // The comparison is case-insensitive, so differences in letter case alone do not
                // push a path outside the root.
                return target.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
        }

    }
}
