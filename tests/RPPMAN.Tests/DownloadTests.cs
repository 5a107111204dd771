using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using HtmlAgilityPack;
using Ionic.Zip;
using MasterSites;
using RPPMAN.Models;
using RPPMAN.ViewModels;
using Xunit;

namespace RPPMAN.Tests
{
    /// <summary>
    /// stubs/MasterSites on a free port of localhost, serving a copy of its sample site, with the
    /// program's settings pointing the three downloaders at it.
    /// </summary>
    public sealed class DownloadSites : IDisposable
    {
        public readonly string Site;
        private readonly SiteServer server;

        public DownloadSites()
        {
            Site = Path.Combine(Path.GetTempPath(), "rppman-sites-" + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site"), Site);

            var free = new TcpListener(Dns.GetHostAddresses("localhost").First(), 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            server = new SiteServer(Site, port) { Log = null };
            server.Start();

            var settings = Properties.Settings.Default;
            settings["MasterBaseUrl"] = Url("shinryohoshu/kaitei/doKaiteiR06/");
            settings["MasterYakBaseUrl"] = Url("shinryohoshu/kaitei/doKaiteiR07/");
            settings["RevisionsBaseUrl"] = Url("smph/seikyushiharai/tensuhyo/kihonmasta/r06/kihonmasta_04.html");
            settings["PhotoBaseUrl1"] = Url("down");
            settings["PhotoBaseUrl2"] = Url("gazou");
        }

        private string Url(string path) => new Uri(server.BaseUri, path).ToString();

        /// <summary>
        /// A file of the served site, by its path below the site folder.
        /// </summary>
        public string File(string path) => Path.Combine(Site, path.Replace('/', Path.DirectorySeparatorChar));

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(Site, true);
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from))
                System.IO.File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (var dir in Directory.GetDirectories(from))
                Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }
    }

    // The master, 改定分 and photo downloads fetch from stubs/MasterSites into a data directory of
    // their own. Their Execute methods end in WPF (the restart through ResourceAssembly), which
    // does not load under Mono, so each test takes the rows from the page the way the screen does
    // and fetches them through the downloaders' own items, as Execute does. The master update is
    // the one behind ManageMasterViewModel's IsExpired gate: the test starts after it.
    [Collection("DataDirectory")]
    public class DownloadTests : IClassFixture<DownloadSites>, IDisposable
    {
        private const string 医薬品Zip = "shinryohoshu/kaitei/doKaiteiR07/医薬品マスター/y_ALL20250601.zip";
        private const string 特定器材Zip = "shinryohoshu/kaitei/doKaiteiR06/特定器材マスター/t_ALL20250601.zip";
        private const string 改定分 = "smph/seikyushiharai/tensuhyo/kihonmasta/r06/kihonmasta_04.html/";

        private readonly DownloadSites sites;
        private readonly string dataDir;
        private readonly Progress progress = new Progress();
        private readonly string previousDataDir = Util.GetDataDirectory();

        private class Progress : IProgress<ProgressInfo>
        {
            public readonly List<string> Texts = new List<string>();
            public void Report(ProgressInfo value) => Texts.Add(value.Text);
        }

        public DownloadTests(DownloadSites sites)
        {
            this.sites = sites;
            dataDir = Path.Combine(Path.GetTempPath(), "rppman-dl-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            // The folders Startup makes in the data directory.
            Directory.CreateDirectory(dataDir + "YAKIMG_NOW");
            Directory.CreateDirectory(dataDir + "YAKIMG_ARCHIVE");
            Util.SetDataDirectory(dataDir);
        }

        public void Dispose()
        {
            Util.SetDataDirectory(previousDataDir);
            Directory.Delete(dataDir, true);
        }

        // The rows of a download page that name a master file, as ManageMasterViewModel lists them.
        private static MasterUpdater.DownloadItem[] MasterRows(Uri page)
        {
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(MasterUpdater.DownloadString(page));
            return doc.DocumentNode.SelectNodes("//tr")
                .Select(tr => new MasterUpdater.DownloadItem(tr))
                .Where(item => item.MasterFile != null)
                .ToArray();
        }

        private static byte[] FirstEntry(string zipFile)
        {
            using (var zip = ZipFile.Read(zipFile))
            using (var bytes = new MemoryStream())
            {
                zip.Entries.First().Extract(bytes);
                return bytes.ToArray();
            }
        }

        // Runs a download, failing instead of waiting for ever when it never returns.
        private static Exception Within(Action download)
        {
            var task = Task.Run(download);
            Assert.True(Task.WhenAny(task, Task.Delay(TimeSpan.FromSeconds(60))).Result == task, "the download did not return");
            return task.Exception?.InnerException;
        }

        // Update: each master row of the two pages (Windows-31J, the 和暦 date in the third cell)
        // is fetched, its zip's first entry stored under the master's name with the page's date,
        // so that the row no longer needs an update.
        [Fact]
        public void MasterUpdateStoresEachMasterUnderItsNameWithThePageDate()
        {
            var published = new DateTime(2025, 6, 1);
            File.SetLastWriteTime(sites.File(医薬品Zip), published);
            File.SetLastWriteTime(sites.File(特定器材Zip), published);

            var rows = MasterRows(MasterUpdater.YAK_BASE_URL).Where(item => item.MasterFile == "医薬品マスター.csv")
                .Concat(MasterRows(MasterUpdater.BASE_URL).Where(item => item.MasterFile != "医薬品マスター.csv"))
                .ToArray();
            Assert.Equal(new[] { "医薬品マスター.csv", "特定器材マスター.csv" }, rows.Select(item => item.MasterFile));
            Assert.All(rows, item => Assert.Equal(published, item.LastModified));
            Assert.All(rows, item => Assert.True(item.NeedUpdate));

            foreach (var item in rows)
                Assert.Null(Within(() => item.Update(progress)));

            Assert.Equal(FirstEntry(sites.File(医薬品Zip)), File.ReadAllBytes(dataDir + "医薬品マスター.csv"));
            Assert.Equal(FirstEntry(sites.File(特定器材Zip)), File.ReadAllBytes(dataDir + "特定器材マスター.csv"));
            Assert.False(File.Exists(dataDir + "y_ALL20250601.csv"));
            Assert.All(rows, item => Assert.False(item.NeedUpdate));
        }

        // How a row of the download page is read: the last link names the master (the suffix
        // "(新レイアウト版)" dropped; a link to an R05 file or to another master is not taken), the
        // third cell its date (元年 read as 1); a date that cannot be read never asks for an
        // update, a master missing from the data folder always does.
        [Fact]
        public void PageRowsNameTheirMasterAndDate()
        {
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml("<table>"
                + "<tr><td>1</td><td>医薬品</td><td>令和 元年 5月 1日</td><td><a href='y.zip'>医薬品マスター(新レイアウト版)</a></td></tr>"
                + "<tr><td>2</td><td>医薬品</td><td>令和 7年 4月 1日</td><td><a href='R05/y.zip'>医薬品マスター</a></td></tr>"
                + "<tr><td>3</td><td>特定器材</td><td>近日公開</td><td><a href='old.zip'>旧版</a> <a href='t.zip'>特定器材マスター</a></td></tr>"
                + "<tr><td>4</td><td>傷病名</td><td>令和 7年 4月 1日</td><td><a href='b.zip'>傷病名マスター</a></td></tr>"
                + "</table>");
            var rows = doc.DocumentNode.SelectNodes("//tr").Select(tr => new MasterUpdater.DownloadItem(tr)).ToArray();

            Assert.Equal(new[] { "医薬品マスター.csv", null, "特定器材マスター.csv", null }, rows.Select(row => row.MasterFile));
            Assert.Equal(new DateTime(2019, 5, 1), rows[0].LastModified);
            Assert.Equal(DateTime.MinValue, rows[2].LastModified);
            Assert.Equal(new[] { true, false, false, false }, rows.Select(row => row.NeedUpdate));
        }

        // A file the site no longer has: the HTTP error reaches the caller (Execute shows it)
        // instead of leaving it waiting for the callback that failed.
        [Fact]
        public void MasterUpdateOfAMissingFileThrowsTheHttpError()
        {
            var row = MasterRows(MasterUpdater.BASE_URL).Single();
            File.Move(sites.File(特定器材Zip), sites.File(特定器材Zip) + ".away");
            try
            {
                var error = Within(() => row.Update(progress));

                var web = Assert.IsType<WebException>(error);
                Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)web.Response).StatusCode);
                Assert.False(File.Exists(dataDir + "特定器材マスター.csv"));
            }
            finally
            {
                File.Move(sites.File(特定器材Zip) + ".away", sites.File(特定器材Zip));
            }
        }

        // The maintenance mode (--dump-master-timestamp FOLDER): the two masters take the date of
        // their own page (医薬品 the R07 one, 特定器材 the R06 one), every other install file its
        // time in the folder; the file is copied to the working folder, and start-up reads the
        // dates back from it. (The mode's other step, CreateKaihiXml, signs the membership-fee
        // file and is not run.)
        [Fact]
        public void MaintenanceModeWritesThePagesDatesToMasterTimestamp()
        {
            File.SetLastWriteTime(sites.File(医薬品Zip), new DateTime(2025, 6, 1));
            File.SetLastWriteTime(sites.File(特定器材Zip), new DateTime(2025, 4, 1));
            File.WriteAllText(dataDir + "yak_code.csv", "");
            File.SetLastWriteTime(dataDir + "yak_code.csv", new DateTime(2025, 1, 15, 10, 30, 0));
            var work = Directory.CreateDirectory(dataDir + "work").FullName;
            var cwd = Environment.CurrentDirectory;
            var cache = typeof(Startup).GetField("_masterTimestampMap", BindingFlags.Static | BindingFlags.NonPublic);
            var read = typeof(Startup).GetMethod("GetMasterTimestamp", BindingFlags.Static | BindingFlags.NonPublic);
            Environment.CurrentDirectory = work;
            try
            {
                Startup.DumpMasterTimestamp(dataDir);
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }

            var lines = File.ReadAllLines(dataDir + "MasterTimestamp.txt");
            Assert.Equal(29, lines.Length);
            Assert.Equal("recept_master.mdb", lines[0].Split('\t')[0]);
            Assert.Contains("医薬品マスター.csv\t2025/06/01 0:00:00", lines);
            Assert.Contains("特定器材マスター.csv\t2025/04/01 0:00:00", lines);
            Assert.Contains("yak_code.csv\t2025/01/15 10:30:00", lines);
            Assert.Equal(lines, File.ReadAllLines(Path.Combine(work, "MasterTimestamp.txt")));
            cache.SetValue(null, null);
            try
            {
                Assert.Equal(new DateTime(2025, 6, 1), read.Invoke(null, new object[] { dataDir, "医薬品マスター.csv" }));
            }
            finally
            {
                cache.SetValue(null, null);
            }
        }

        // マスター管理: the list of the two pages, each master once, out of date where the data
        // folder has no copy; the update, forced update and revert stay shut for this version
        // (IsExpired), with the notice why, while the 改定分 download stays open.
        [Fact]
        public void MasterManagementListsThePagesAndKeepsTheUpdateShutForThisVersion()
        {
            var screen = new ManageMasterViewModel(() => new MasterUpdater(progress), () => new RevisionsDownloader(progress), new CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger());
            Assert.True(SpinWait.SpinUntil(() => screen.Message == "本バージョンでは改定未対応のためマスター更新できません。", TimeSpan.FromSeconds(30)), screen.Message);

            Assert.Equal(new[] { "医薬品マスター.csv", "特定器材マスター.csv" }, screen.Items.Select(item => item.MasterFile));
            Assert.All(screen.Items, item => Assert.Equal("✔", item.NeedUpdate));
            Assert.False(screen.UpdateMasterCommand.CanExecute(null));
            Assert.False(screen.ForceUpdateMasterCommand.CanExecute(null));
            Assert.False(screen.RevertMasterCommand.CanExecute(null));
            Assert.True(screen.DownloadRevisionsCommand.CanExecute(null));
        }

        // マスター管理 when the site answers with an error: the user is told the HTTP status, and
        // the list stays empty, every master command shut.
        [Fact]
        public void MasterManagementTellsTheSitesErrorAndListsNothing()
        {
            var page = sites.File("shinryohoshu/kaitei/doKaiteiR07/page.txt");
            File.Move(page, page + ".away");
            try
            {
                using (var driver = new Editing.ModalDriver())
                {
                    driver.Answer("診療報酬情報提供サービスからエラーが返されました。\n(コード:NotFound)", System.Windows.Forms.DialogResult.OK);
                    var screen = new ManageMasterViewModel(() => new MasterUpdater(progress), () => new RevisionsDownloader(progress), new CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger());
                    var until = DateTime.Now.AddSeconds(30);
                    while (driver.Pending > 0 && DateTime.Now < until)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        Thread.Sleep(20);
                    }
                    Assert.Equal(0, driver.Pending);
                    Assert.Empty(driver.Unexpected);
                    Assert.Null(screen.Items);
                    Assert.False(screen.ForceUpdateMasterCommand.CanExecute(null));
                }
            }
            finally
            {
                File.Move(page + ".away", page);
            }
        }

        // 改定分: the csv is stored as it is, the zip's first entry as a csv of the zip's name, both
        // under 医薬品改定分; a file already there is not fetched again.
        [Fact]
        public void RevisionsAreStoredOnceUnder医薬品改定分()
        {
            var wc = new WebClient { Encoding = Encoding.UTF8 };
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(wc.DownloadString(RevisionsDownloader.BASE_URL));
            var hrefs = doc.DocumentNode
                .SelectSingleNode("//table[descendant::th[contains(text(), '改定分')]]")
                .SelectNodes(".//a")
                .Select(a => a.GetAttributeValue("href", string.Empty))
                .Where(href => href.EndsWith(".csv") || href.EndsWith(".zip"))
                .Where(href => !href.EndsWith("Pre.zip"))
                .ToArray();
            var type = typeof(RevisionsDownloader).GetNestedType("DownloadItem", BindingFlags.NonPublic);
            Func<string, object> item = href => Activator.CreateInstance(type, href);
            Func<object, bool> download = it =>
            {
                Assert.Null(Within(() => type.GetMethod("Download").Invoke(it, new object[] { progress })));
                return (bool)type.GetProperty("IsDownloaded").GetValue(it);
            };

            Assert.All(hrefs.Select(item).ToArray(), it => Assert.True(download(it)));

            Assert.Equal(File.ReadAllBytes(sites.File(改定分 + "y_20250618.csv")), File.ReadAllBytes(dataDir + @"医薬品改定分\y_20250618.csv"));
            Assert.Equal(FirstEntry(sites.File(改定分 + "y_20250702.zip")), File.ReadAllBytes(dataDir + @"医薬品改定分\y_20250702.csv"));
            Assert.All(hrefs.Select(item).ToArray(), it => Assert.False(download(it)));
        }

        // Photos: the archives of both pages whose title names 画像 (not the 画像管理 tool) are
        // kept in YAKIMG_ARCHIVE and every image unpacked into YAKIMG_NOW.
        [Fact]
        public void PhotoArchivesAreKeptAndUnpackedIntoYAKIMG_NOW()
        {
            var wc = new WebClient { Encoding = Encoding.UTF8 };
            var items = PhotoUpdater.BASE_URLS.SelectMany(url =>
            {
                var doc = new HtmlAgilityPack.HtmlDocument();
                doc.LoadHtml(wc.DownloadString(url));
                return doc.DocumentNode.SelectNodes("//div[@class='item']").Select(div => new PhotoUpdater.DownloadItem(url, div));
            }).ToArray();
            var archives = items.Where(item => item.ArchiveFile != null).ToArray();
            Assert.Equal(new[] { "医薬品画像 2025年6月版", "医薬品画像 追加分" }, archives.Select(item => item.Title));
            Assert.Equal(3, items.Length);

            foreach (var item in archives)
                Assert.Null(Within(() => item.Download(progress)));

            Assert.All(archives, item => Assert.True(item.Downloaded));
            Assert.Equal(File.ReadAllBytes(sites.File("down/医薬品画像 2025年6月版/photo202506.zip")), File.ReadAllBytes(archives[0].DestPath));
            foreach (var image in new[] { "6200001010.jpg", "6200001020.jpg", "1149019F10300.jpg" })
                Assert.True(File.Exists(Path.Combine(dataDir + "YAKIMG_NOW", image)), image);
        }

        // An archive that is no zip fails while it is unpacked, inside the read callback: the error
        // reaches the caller instead of leaving it waiting, and the archive is not kept.
        [Fact]
        public void PhotoArchiveThatIsNoZipThrowsInsteadOfWaiting()
        {
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(new WebClient { Encoding = Encoding.UTF8 }.DownloadString(PhotoUpdater.BASE_URLS[1]));
            var item = new PhotoUpdater.DownloadItem(PhotoUpdater.BASE_URLS[1], doc.DocumentNode.SelectSingleNode("//div[@class='item']"));
            var zip = sites.File("gazou/医薬品画像 追加分/gazou202507.zip");
            var original = File.ReadAllBytes(zip);
            File.WriteAllText(zip, "not a zip");
            try
            {
                Assert.IsType<ZipException>(Within(() => item.Download(progress)));
                Assert.False(item.Downloaded);
            }
            finally
            {
                File.WriteAllBytes(zip, original);
            }
        }
    }
}
