/*
 * Prepares the application before the main window opens. On the calling thread, Run checks the
 * user settings: a corrupt settings file is deleted and the app restarts, settings are upgraded
 * once, the app refuses to run after the 使用期限 setting, and a synced Documents folder gets a
 * warning. It then returns a background task that copies shipped master and data files into the
 * data directory, asks for backup settings if needed, loads the master tables, runs migrations,
 * compacts the databases on every seventh start, and starts background loaders. Each stage is
 * reported through the IProgress passed to the constructor. A master file's freshness is judged
 * against MasterTimestamp.txt beside the executable, a file that DumpMasterTimestamp produces.
 */
using RPPMAN.Enums;
using RPPMAN.Models;
using RPPMAN.Views;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.OleDb;
using System.Threading.Tasks;

namespace RPPMAN
{
    using System;
    using System.IO;
    using System.Reflection;

    using RPPMAN.Print;
    using RPPMAN.Properties;
    using RPPMAN.ViewModels;

    using Settings = Properties.Settings;

    public class Startup
    {
        /// <summary>
        /// Run's background task reports through this as well, so reports also arrive from a
        /// thread-pool thread.
        /// </summary>
        readonly IProgress<ProgressInfo> m_progress;
        public Startup(IProgress<ProgressInfo> progress)
        {
            m_progress = progress;
        }
        /// <summary>
        /// Returns null only on paths that also restart or exit the process; otherwise it returns
        /// the running startup task.
        /// </summary>
        public Task Run()
        {
            try
            {
                // Reading any setting forces the user settings file to load, so a corrupt file
                // throws here, and the inner exception carries the file's name.
                var dummy = Settings.Default.SettingUpgraded;
            }
            catch (ConfigurationException ce)
            {
                // 設定が壊れている場合は削除して再起動
                File.Delete((ce.InnerException as ConfigurationException).Filename);
                System.Windows.Forms.Application.Restart();
                Environment.Exit(1);
                return null;
            }
            // The flag is false in a settings file that has not been upgraded yet, so Upgrade
            // pulls values over from a previous version once. A failed upgrade is swallowed and
            // the flag is still set, so the upgrade is not retried on later starts.
            if (!Settings.Default.SettingUpgraded)
            {
                try
                {
                    Settings.Default.Upgrade();
                }
                catch (ConfigurationException) { }
                Settings.Default.SettingUpgraded = true;
                Settings.Default.Save();
            }
            // The comparison is strict, so the app still runs on the expiry day itself when the
            // setting has no time part.
            if (DateTime.Today > Settings.Default.使用期限)
            {
                System.Windows.Forms.MessageBox.Show(
                    string.Format("このバージョンは使用期限({0})をすぎています。\r\n新しいバージョンに更新してください", Util.DateToFullString(Settings.Default.使用期限)),
                    "RPPMAN", System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
                Environment.Exit(1);
                return null;
            }
            // This is only a warning; startup continues either way.
            if (Environment.GetFolderPath(Environment.SpecialFolder.Personal).Contains("OneDrive"))
            {
                RPPMessageBox.Show(
                    "ドキュメントフォルダがOneDriveになっています。\r\n動作に問題が発生する恐れがあります。",
                    "RPPMAN", System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);
            }
            // This is reported before the task starts, so the progress display appears at once.
            m_progress.Report(new ProgressInfo("Startup():0", 0, 1));
            return Task.Run(() =>
            {
                try
                {
                    // The order matters. Files are copied into the data directory, and the current
                    // directory is set, before any master loads. CheckFiles opens the database
                    // before migrations change it, and CheckFiles2 runs after migration, as its
                    // own comment says.
                    CheckForShortcut();
                    SetEnvironments();
                    CheckForBackupConfig();
                    CheckFiles();
                    string[] args = Environment.GetCommandLineArgs();
                    // args[0] is the executable path, so migrations are skipped only when the
                    // first real argument is exactly "--skip-migrations".
                    if (!(args.Length >= 2 && args[1] == "--skip-migrations"))
                    {
                        OldMigration.Migrate(m_progress);
                        // The callback shows migration messages under the app title; the migrator
                        // is disposed once Run finishes.
                        using (Migrator migrator = new Migrator(m_progress, (message, icon) =>
                        {
                            RPPMessageBox.Show(message, "RPPMAN", System.Windows.Forms.MessageBoxButtons.OK, icon);
                        }))
                        {
                            migrator.Run();
                        }
                    }
                    CompactMDB();
                    CheckFiles2();  // 医薬品に依存するため、医薬品情報ファイルの警告は最後に出す
                    UpdateYAKSUB();
                    UpdatePrintTemplate();
                    YAKMASList.StartLoading();
                    C後発品有無マスター.StartLoading();
                    YJMap.StartLoading();
                    // Having no printer is a warning only; startup still completes.
                    if (System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count == 0)
                    {
                        RPPMessageBox.Show(
                            "プリンターがインストールされていないため、\r\n" +
                            "印刷およびプレビュー機能は動作しません。",
                            "RPPMAN",
                             System.Windows.Forms.MessageBoxButtons.OK,
                             System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                }
                catch (Exception ex)
                {
                    // A failure in a static constructor arrives wrapped in
                    // TypeInitializationException; unwrapping it shows the underlying message
                    // instead of the wrapper's.
                    if (ex is TypeInitializationException)
                    {
                        ex = ex.InnerException;
                    }
                    RPPMessageBox.Show(ex.Message, "RPPMAN",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                    Environment.Exit(1);
                }
                finally
                {
                    // Hides the progress display when the task body ends without exiting the
                    // process.
                    m_progress.Report(new ProgressInfo() { Visible = false });
                }
            });
        }
        /// <summary>
        /// SetupDataFile comes first because it creates the data directory that SetCurrentDirectory
        /// switches into.
        /// </summary>
        private void SetEnvironments()
        {
            SetupDataFile();
            System.IO.Directory.SetCurrentDirectory(Util.GetDataDirectory());
        }
        private void CheckFiles()
        {
            m_progress.Report(new ProgressInfo("ファイルチェック", 0, 1));
            try
            {
                // The looked-up result is discarded; the call only forces the act master's static
                // data to load now, so a bad file stops startup with a clear message.
                C調剤行為マスター.FromCode(調剤基本料コード.特別調剤基本料Ａ, DateTime.Now);
            }
            catch (TypeInitializationException ex)
            {
                RPPMessageBox.Show(
                    "調剤行為マスターの読み込みに失敗しました\n" + ex.InnerException.Message,
                    "RPPMAN",
                     System.Windows.Forms.MessageBoxButtons.OK,
                     System.Windows.Forms.MessageBoxIcon.Error);

                Environment.Exit(1);
            }
            try
            {
                // Each StartLoading below is wrapped separately, so the message names the file
                // that failed, and any IOException ends the process.
                C医薬品マスター.StartLoading();
            }
            catch (IOException ex)
            {
                RPPMessageBox.Show(
                    "医薬品マスター.csvの読み込みに失敗しました\n" + ex.Message,
                    "RPPMAN",
                     System.Windows.Forms.MessageBoxButtons.OK,
                     System.Windows.Forms.MessageBoxIcon.Error);

                Environment.Exit(1);
            }
            try
            {
                C医薬品改定分マスター.StartLoading();
            }
            catch (IOException ex)
            {
                RPPMessageBox.Show(
                    "医薬品改定分マスターの読み込みに失敗しました\n" + ex.Message,
                    "RPPMAN",
                     System.Windows.Forms.MessageBoxButtons.OK,
                     System.Windows.Forms.MessageBoxIcon.Error);

                Environment.Exit(1);
            }
            try
            {
                C特定器材マスター.StartLoading();
            }
            catch (IOException ex)
            {
                RPPMessageBox.Show(
                    "特定器材マスター.csvの読み込みに失敗しました\n" + ex.Message,
                    "RPPMAN",
                     System.Windows.Forms.MessageBoxButtons.OK,
                     System.Windows.Forms.MessageBoxIcon.Error);

                Environment.Exit(1);
            }
            try
            {
                C相互作用マスター.StartLoading();
            }
            catch (IOException ex)
            {
                RPPMessageBox.Show(
                    "相互作用_2.csvの読み込みに失敗しました\n" + ex.Message,
                    "RPPMAN",
                     System.Windows.Forms.MessageBoxButtons.OK,
                     System.Windows.Forms.MessageBoxIcon.Error);

                Environment.Exit(1);
            }
            try
            {
                C一般名処方マスタ.StartLoading();
            }
            catch (IOException ex)
            {
                RPPMessageBox.Show(
                    "一般名処方マスタ.csvの読み込みに失敗しました\n" + ex.Message,
                    "RPPMAN",
                     System.Windows.Forms.MessageBoxButtons.OK,
                     System.Windows.Forms.MessageBoxIcon.Error);

                Environment.Exit(1);
            }
            try
            {
                // Reading any member forces RPPCFG's static initialization, and a failure there is
                // fatal.
                var dummy = RPPCFG.Instance.YkkCode;
            }
            catch (TypeInitializationException ex)
            {
                RPPMessageBox.Show(ex.InnerException.Message, "RPPMAN",
                     System.Windows.Forms.MessageBoxButtons.OK,
                     System.Windows.Forms.MessageBoxIcon.Error);
                Environment.Exit(1);
            }
            // Opening and immediately closing a connection proves the recept database is reachable
            // before migrations touch it.
            using (var con = new OleDbConnection())
            {
                con.ConnectionString = Settings.Default.ReceptConnectionString;
                try
                {
                    con.Open();
                }
                catch (OleDbException e)
                {
                    RPPMessageBox.Show(e.Message, "RPPMAN",
                         System.Windows.Forms.MessageBoxButtons.OK,
                         System.Windows.Forms.MessageBoxIcon.Error);
                    Environment.Exit(1);
                }
            }
        }
        private void CheckFiles2()
        {
            try
            {
                // These loaders run after migration; an IOException from either one is fatal.
                C指導文マスター.StartLoading();
            }
            catch (IOException ex)
            {
                RPPMessageBox.Show(
                    "V3_SIDOU.DATの読み込みに失敗しました\n" + ex.Message,
                    "RPPMAN",
                     System.Windows.Forms.MessageBoxButtons.OK,
                     System.Windows.Forms.MessageBoxIcon.Error);

                Environment.Exit(1);
            }
            try
            {
                C薬品形状マスター.StartLoading();
            }
            catch (IOException ex)
            {
                RPPMessageBox.Show(
                    "yak_code.csvの読み込みに失敗しました\n" + ex.Message,
                    "RPPMAN",
                     System.Windows.Forms.MessageBoxButtons.OK,
                     System.Windows.Forms.MessageBoxIcon.Error);

                Environment.Exit(1);
            }
        }
        private void SetupDataFile()
        {
            // The source is the executable's directory with a trailing backslash. GetDataDirectory
            // is concatenated with plain names throughout, so it must also end with a separator.
            string from = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\";
            m_progress.Report(new ProgressInfo("データファイルコピー", 0, 1));
            // パス存在チェック
            if (!Directory.Exists(RPPMAN.Util.GetDataDirectory()))
            {
                Directory.CreateDirectory(RPPMAN.Util.GetDataDirectory());
            }
            foreach (var dir in IMAGE_DIRS)
            {
                if (!Directory.Exists(RPPMAN.Util.GetDataDirectory() + dir))
                {
                    Directory.CreateDirectory(RPPMAN.Util.GetDataDirectory() + dir);
                }
            }
            // Timestamps are repaired before CopyMasterFiles compares them, so a file with an
            // out-of-range date is not treated as newer than the shipped copy.
            FixMasterFileTimestamp();
            CopyMasterFiles(from);

            // A missing RPPCFG.txt is treated as a first install; only then are the user data
            // files and image folders seeded from the executable's directory.
            if (!File.Exists(RPPMAN.Util.GetDataDirectory() + "RPPCFG.txt"))
            {
                CopyDataFile(from);
            }
        }
        private static void CopyDataFile(string from)
        {
            // Adds a trailing backslash if needed, because the paths below are built by plain
            // concatenation.
            if (!from.EndsWith("\\"))
            {
                from += "\\";
            }
            foreach (string file in DATA_FILES)
            {
                // Only files that exist in the source are copied, and they overwrite the targets.
                if (File.Exists(from + file))
                {
                    File.Copy(from + file, RPPMAN.Util.GetDataDirectory() + file, true);
                }
            }
            foreach (string dir in IMAGE_DIRS)
            {
                if (Directory.Exists(from + dir))
                {
                    if (!Directory.Exists(RPPMAN.Util.GetDataDirectory() + dir))
                    {
                        Directory.CreateDirectory(RPPMAN.Util.GetDataDirectory() + dir);
                    }
                    // Only files directly inside each image folder are copied; subfolders are not.
                    foreach (string img_file in Directory.GetFiles(from + dir))
                    {
                        File.Copy(from + dir + "\\" + Path.GetFileName(img_file), RPPMAN.Util.GetDataDirectory() + dir + "\\" + Path.GetFileName(img_file), true);
                    }
                }
            }
            // Reloads RPPCFG so the freshly copied RPPCFG.txt takes effect in this run.
            RPPCFG.Instance.Load();
        }
        /// <summary>
        /// Each name here gets timestamp repair and copy-if-newer on every start, and a line in the
        /// manifest written by DumpMasterTimestamp. A new master file must be listed here and
        /// shipped beside the executable.
        /// </summary>
        static string[] MASTER_FILES = new string[]{
            "recept_master.mdb",
            "調剤行為マスター20.csv",
			"調剤行為マスター22.csv",
			"調剤行為マスター24.csv",
			"調剤行為マスター26.csv",
			"調剤行為マスター28.csv",
            "調剤行為マスター30.csv",
            "調剤行為マスター01.csv",
            "調剤行為マスター2020.csv",
            "調剤行為マスター2022.csv",
            "調剤行為マスター2023.csv",
            "調剤行為マスター2024.csv",
            "調剤行為マスター2025.csv",
			"医薬品マスター.csv",
            "医薬品マスター2024.csv",
            "医薬品マスター2023.csv",
            "特定器材マスター.csv",
			"特定器材マスター2022.csv",
            "特定器材マスター2020.csv",
            "特定器材マスター2019.csv",
            "特定器材マスター30.csv",
            "一般名処方マスタ.csv",
            "例外コード品目対照表.csv",
            "V3_SIDOU.DAT",
            "相互作用_2.csv",
            "config.xml",
            "地域公費.xml",
            "shouni.mdb",
            "yak_code.csv",
        };
        /// <summary>
        /// User data that is copied only during first-time setup, never on later starts.
        /// </summary>
        private static string[] DATA_FILES = new string[]{
            "RPPCFG.txt",
            "recept.mdb"
        };
        /// <summary>
        /// These folders are created in the data directory on every start; their files are copied
        /// only during first-time setup.
        /// </summary>
        private static string[] IMAGE_DIRS = new string[]{
            "YAKIMG_ARCHIVE",
            "YAKIMG_NOW",
            "YAKIMG_JIHOU",
            "YAKIMG_OVERRIDE",
            "kaigo",
            "薬剤情報等"
        };
        /// <summary>
        /// Filled lazily from MasterTimestamp.txt on the first GetMasterTimestamp call and kept for
        /// the life of the process.
        /// </summary>
        static Dictionary<string, DateTime> _masterTimestampMap = null;
        static void FixMasterFileTimestamp()
        {
            // 年が4000を超えているものは修正する
            foreach (string master_file in MASTER_FILES)
            {
                string path = RPPMAN.Util.GetDataDirectory() + master_file;
                DateTime timestamp = File.GetLastWriteTime(path);
                if (timestamp.Year > 4000)
                {
                    // Moves the year back by 2018 and keeps the rest of the timestamp, so year Y
                    // becomes Y−2018. The next start sees a year under 4000 and leaves the file
                    // alone.
                    timestamp = timestamp.AddYears(-2018);
                    File.SetLastWriteTime(path, timestamp);
                }
            }
        }
        static void CopyMasterFiles(string from)
        {
            foreach (string master_file in MASTER_FILES)
            {
                DateTime master_timestamp = GetMasterTimestamp(from, master_file);
                // A file is copied when it is missing locally, when the shipped timestamp is newer
                // than the local write time, or when it is forced. The copy is stamped with the
                // shipped time, so the next start finds equal times and skips it. A local file
                // with a later write time is kept.
                if (!File.Exists(RPPMAN.Util.GetDataDirectory() + master_file)
                    || master_timestamp > File.GetLastWriteTime(RPPMAN.Util.GetDataDirectory() + master_file)
                    || IsForceCopyMasterFile(master_file)
                    )
                {
                    CopyMasterFile(master_file, from);
                }
            }
        }
        /// <summary>
        /// タイムスタンプ判定によらず、上書きするファイルか判定する
        /// </summary>
        /// <param name="master_file"></param>
        /// <returns></returns>
        static bool IsForceCopyMasterFile(string master_file)
        {
            // 丸める前の値に戻っているのを修正するため
            if (master_file == "調剤行為マスター2022.csv")
            {
                // Forces a re-copy when the local file's date part, at any time of day, equals
                // either of the two fixed days; the line comments give the time seen on each.
                var ts = File.GetLastWriteTime(RPPMAN.Util.GetDataDirectory() + master_file);
                if (ts.Date == new DateTime(2023, 2, 1)  // 00:00:00 or 02:00:00
                    || ts.Date == new DateTime(2023, 3, 23)  // 23:59:58
                    )
                {
                    return true;
                }
            }
            return false;
        }
        static void CopyMasterFile(string master_file, string from)
        {
            // The write time is set to the manifest value rather than the copy time, which keeps
            // the comparison in CopyMasterFiles stable across starts.
            DateTime master_timestamp = GetMasterTimestamp(from, master_file);
            File.Copy(from + master_file, RPPMAN.Util.GetDataDirectory() + master_file, true);
            File.SetLastWriteTime(RPPMAN.Util.GetDataDirectory() + master_file, master_timestamp);
        }
        /// <summary>
        /// 実行ファイルの場所からマスターファイルをコピーする
        /// </summary>
        /// <param name="master_file"></param>
        public static void CopyMasterFile(string master_file)
        {
            // The timestamp map is read from whichever source directory is passed on the first
            // lookup; later calls reuse it no matter what directory they pass.
            string from = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\";
            CopyMasterFile(master_file, from);
        }

        private void CompactMDB()
        {
            // Counts starts in row 1 of RPPUSECNT and compacts when the stored value read is 0.
            int cnt = 0;
            using (OleDbConnection con = new OleDbConnection(Settings.Default.ReceptConnectionString))
            {
                con.Open();
                using (OleDbCommand cmd = new OleDbCommand("SELECT cnt FROM RPPUSECNT WHERE ID = 1", con))
                {
                    // A missing row, or a value that does not parse, leaves cnt at 0, which
                    // triggers compaction.
                    int.TryParse(cmd.ExecuteScalar() as string, out cnt);
                }
                using (OleDbCommand cmd = new OleDbCommand("UPDATE RPPUSECNT SET cnt = @Cnt WHERE ID=1", con))
                {
                    // Stores the next value modulo 7. For example, reading 6 stores 0 and skips
                    // compaction, and the following start reads 0, stores 1 and compacts, so
                    // compaction happens on one start in seven.
                    cmd.Parameters.AddWithValue("@Cnt", (cnt + 1) % 7);
                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (OleDbException e)
                    {
                        string msg = e.Message;
                        // For this particular error code the message is replaced with a
                        // write-permission message for recept.mdb; either way the process exits.
                        if (e.ErrorCode == -2147467259)
                        {
                            msg = RPPMAN.Util.GetDataDirectory() + "recept.mdb への書き込み権限がありません。";
                        }
                        RPPMessageBox.Show(msg,
                            "RPPMAN",
                             System.Windows.Forms.MessageBoxButtons.OK,
                             System.Windows.Forms.MessageBoxIcon.Error);
                        Environment.Exit(1);
                    }
                }
            }
            m_progress.Report(new ProgressInfo(string.Format("起動回数:{0}", cnt), 0, 1));
            if (cnt % 7 != 0)
            {
                return;
            }

            m_progress.Report(new ProgressInfo("データベース最適化", 0, 1));
            // Runs after the counter connection's using block has closed it, because compaction
            // rewrites the files themselves.
            CompactMDB(RPPMAN.Util.GetDataDirectory() + "recept.mdb");
            CompactMDB(RPPMAN.Util.GetDataDirectory() + "recept_master.mdb");
            using (OleDbConnection con = new OleDbConnection(Settings.Default.ReceptConnectionString))
            {
                using (OleDbCommand cmd = new OleDbCommand("UPDATE RPPUSECNT SET cnt = @Cnt WHERE ID=2", con))
                {
                    con.Open();
                    // Row 2 records recept_master.mdb's write time as it stands after compaction.
                    cmd.Parameters.AddWithValue("@Cnt", File.GetLastWriteTime(RPPMAN.Util.GetDataDirectory() + "recept_master.mdb"));
                    cmd.ExecuteNonQuery();
                }
            }
        }
        private void CompactMDB(string filename)
        {
            try
            {
                JRO.JetEngineClass engine = new JRO.JetEngineClass();
                // The database is compacted into tempdb.mdb in the data directory, in the format
                // Engine Type=5 selects, and then copied back over the original.
                string conn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filename;
                string conn2 = "Provider=Microsoft.Jet.OLEDB.4.0;Engine Type=5;Data Source=" +
                    RPPMAN.Util.GetDataDirectory() + "tempdb.mdb";
                engine.CompactDatabase(conn, conn2);
                File.Copy(RPPMAN.Util.GetDataDirectory() + "tempdb.mdb", filename, true);
            }
            catch (Exception ex)
            {
                // A failed compaction only shows a message; startup continues with the file left
                // as it was.
                RPPMessageBox.Show(
                    "データベースの最適化に失敗しました。:" + ex.Message,
                    "エラー",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                // The temporary file is removed whether or not compaction succeeded.
                File.Delete(RPPMAN.Util.GetDataDirectory() + "tempdb.mdb");
            }
        }
        private void UpdateYAKSUB()
        {
            YAKMASList.UpdateSub(m_progress);
        }
        private void UpdatePrintTemplate()
        {
            // The template update gets an open connection to the recept database.
            using (OleDbConnection con = new OleDbConnection(Settings.Default.ReceptConnectionString))
            {
                con.Open();
                介護領収書Document.UpdateTemplate(con);
            }
        }

        private void CheckForShortcut()
        {
            // Handle the ApplcationDeployment object only if the app is deployed
            //   and see if the app is being run for the first time after deployment, that is, after updating.
            if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed &&
                System.Deployment.Application.ApplicationDeployment.CurrentDeployment.IsFirstRun)
            {
                Assembly currAssem = Assembly.GetExecutingAssembly();
                // Get assembly company and title information.
                String productName = String.Empty;
                String productTitle = String.Empty;
                if (Attribute.IsDefined(currAssem, typeof(AssemblyCompanyAttribute)))
                {
                    productName =
                    ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(currAssem, typeof(AssemblyCompanyAttribute))).Company;
                }
                if (Attribute.IsDefined(currAssem, typeof(AssemblyDescriptionAttribute)))
                {
                    productTitle =
                    ((AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(currAssem, typeof(AssemblyDescriptionAttribute))).Description;
                }

                if ((productName != String.Empty) && (productTitle != String.Empty))
                {
                    string desktopFileNameFullPath = String.Empty;
                    // The desktop copy is named after the assembly description and overwrites any
                    // existing shortcut of that name.
                    desktopFileNameFullPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\" + productTitle + ".appref-ms";
                    string startMenuFileNameFullPath = String.Empty;

                    // Create Desktop shortcut pointing to the Start menu shortcut created by the installer.
                    // This insures that the shortcut's properties will be the same as in the Start Menu.
                    // Note this app only creates the Desktop shortcut the first time it is run.
                    File.Copy(
                        Environment.GetFolderPath(Environment.SpecialFolder.Programs) + "\\" + productName + "\\" + productTitle + ".appref-ms",
                        desktopFileNameFullPath, true);
                }
            }
        }
        private void CheckForBackupConfig()
        {
            if (RPPCFG.Instance.IsBackupConfigured)
            {
                return;
            }
            // This runs on the background task, so the dialog is shown synchronously on the WPF
            // dispatcher thread, and this thread waits for it to close.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                BackupConfigDialog dlg = new BackupConfigDialog();
                dlg.ShowDialog();
            });
            // The flag is set once the dialog closes, whatever the user chose, so the dialog
            // appears only while the flag is unset.
            RPPCFG.Instance.IsBackupConfigured = true;
        }
        internal static void DumpMasterTimestamp(string projectDir)
        {
            // Builds the master timestamp manifest from the download page. Each table row becomes
            // a DownloadItem, and rows without a master file name are skipped.
            string text = MasterUpdater.DownloadString(MasterUpdater.BASE_URL);
            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(text);

            Dictionary<string, DateTime> mapMasterTimestamp = new Dictionary<string, DateTime>();
            foreach (var node in doc.DocumentNode.SelectNodes("//tr"))
            {
                MasterUpdater.DownloadItem item = new MasterUpdater.DownloadItem(node);
                if (item.MasterFile == null)
                {
                    continue;
                }
                // When the drug master has its own page, its entry is taken from that page instead
                // of the main one.
                if (MasterUpdater.BASE_URL != MasterUpdater.YAK_BASE_URL && item.MasterFile == "医薬品マスター.csv")
                {
                    continue;
                }
                // Dictionary.Add throws if the same master file appears on two rows.
                mapMasterTimestamp.Add(item.MasterFile, item.LastModified);
            }
            if (MasterUpdater.BASE_URL != MasterUpdater.YAK_BASE_URL)
            {
                text = MasterUpdater.DownloadString(MasterUpdater.YAK_BASE_URL);
                HtmlAgilityPack.HtmlDocument doc2 = new HtmlAgilityPack.HtmlDocument();
                doc2.LoadHtml(text);
                foreach (var node in doc2.DocumentNode.SelectNodes("//tr"))
                {
                    MasterUpdater.DownloadItem item = new MasterUpdater.DownloadItem(node);
                    if (item.MasterFile == null)
                    {
                        continue;
                    }
                    if (item.MasterFile != "医薬品マスター.csv")
                    {
                        continue;
                    }
                    mapMasterTimestamp.Add(item.MasterFile, item.LastModified);
                }
            }
            using (StreamWriter w = new StreamWriter(projectDir + "MasterTimestamp.txt"))
            {
                foreach (string master_file in MASTER_FILES)
                {
                    DateTime lastModified;
                    if (mapMasterTimestamp.ContainsKey(master_file))
                    {
                        lastModified = mapMasterTimestamp[master_file];
                    }
                    else
                    {
                        // Files that are not on the page fall back to the project copy's write
                        // time.
                        lastModified = File.GetLastWriteTime(projectDir + master_file);
                    }
                    // Written with the same culture that GetMasterTimestamp parses with, so the
                    // value reads back correctly.
                    w.WriteLine("{0}\t{1}", master_file, lastModified.ToString(Util.Get西暦Culture()));
                }
            }
            // A copy also goes to the current directory next to the project copy.
            File.Copy(projectDir + "MasterTimestamp.txt", "MasterTimestamp.txt", true);

        }
        static DateTime GetMasterTimestamp(string from, string file)
        {
            // マスター更新日付を取得する
            if (_masterTimestampMap == null)
            {
                _masterTimestampMap = new Dictionary<string, DateTime>();
                using (StreamReader r = new StreamReader(from + "MasterTimestamp.txt"))
                {
                    while (!r.EndOfStream)
                    {
                        // Each line is "name<TAB>timestamp"; if a name appears more than once, the
                        // later line wins.
                        string[] cols = r.ReadLine().Split('\t');
                        _masterTimestampMap[cols[0]] = DateTime.Parse(cols[1], Util.Get西暦Culture());
                    }
                }
            }
            if (_masterTimestampMap.ContainsKey(file))
            {
                return _masterTimestampMap[file];
            }
            // Files without a manifest entry fall back to the source file's own write time.
            return File.GetLastWriteTime(from + file);
        }
        internal static void CreateKaihiXml(string projectDir)
        {
            C会費納入情報 kaihi_info = new C会費納入情報();
            // For each listed year, reads that year's kaihi.csv as Shift_JIS comma-separated rows
            // of a numeric prefecture code and a value.
            foreach (int year in new int[] { 2024, 2025 })
            {
                using (Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(
                    string.Format("{0}\\{1}kaihi.csv", projectDir, year), System.Text.Encoding.GetEncoding("Shift_JIS")))
                {
                    parser.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                    parser.SetDelimiters(",");
                    while (!parser.EndOfData)
                    {
                        string[] fields = parser.ReadFields();
                        // Rows with fewer than two fields are skipped; a non-numeric first field
                        // makes int.Parse throw.
                        if (fields.Length < 2) continue;
                        kaihi_info.Add(year, (都道府県コード)int.Parse(fields[0]), fields[1]);
                    }
                }
                // テスト用
                kaihi_info.Add(year, 都道府県コード.岐阜県, "9999999");
            }
            using (Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(
                string.Format("{0}\\module_license.csv", projectDir), System.Text.Encoding.GetEncoding("Shift_JIS")))
            {
                parser.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                parser.SetDelimiters(",");
                while (!parser.EndOfData)
                {
                    string[] fields = parser.ReadFields();
                    if (fields.Length < 2) continue;
                    // Module licenses use the same code-and-value layout but have no year.
                    kaihi_info.AddModuleLicense((都道府県コード)int.Parse(fields[0]), fields[1]);
                }
            }

            // Saves config.xml using the .pfx key file, then copies it to the current directory;
            // config.xml is also one of the shipped master files.
            kaihi_info.Save(projectDir + "config.xml", projectDir + "RPPCAL_TemporaryKey.pfx");
            File.Copy(projectDir + "config.xml", "config.xml", true);
        }
    }
}
