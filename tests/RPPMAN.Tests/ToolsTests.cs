using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.Enums;
using RPPMAN.Factories;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.Tests.Editing;
using RPPMAN.Tests.Tools;
using RPPMAN.ViewModels;
using RPPMAN.ViewModels.Input;
using RPPMAN.ViewModels.Input.薬学管理料;
using RPPMAN.Views;
using Xunit;

namespace RPPMAN.Tests
{
    // Start-up behind the expiry check: the steps Startup.Run takes on its worker thread, each
    // through Startup's own (private) method, on a data folder of a first install. Run itself
    // stops at the expiry date (使用期限, past today), which stays in force.
    [Collection("DataDirectory")]
    public class StartupTests : IDisposable
    {
        private readonly string root;
        private readonly string install;
        private readonly string dataDir;
        private readonly IConfig config;
        private readonly string previousDataDir = Util.GetDataDirectory();
        private readonly Startup startup;
        private readonly List<string> progress = new List<string>();

        public StartupTests()
        {
            root = Path.Combine(Path.GetTempPath(), "rppman-startup-" + Guid.NewGuid().ToString("N"));
            // SetupDataFile takes the install folder from the entry assembly (none in a test host)
            // and joins it with '\': the folder is given here as it gives it (MONO_IOMAP=all reads
            // the '\' as '/').
            install = root + "/install\\";
            dataDir = root + "/data/";
            Directory.CreateDirectory(root + "/install");
            Directory.CreateDirectory(dataDir);
            var bin = AppDomain.CurrentDomain.BaseDirectory;
            foreach (var file in Directory.GetFiles(bin, "*.csv").Concat(Directory.GetFiles(bin, "*.DAT"))
                .Concat(Directory.GetFiles(bin, "*.xml")).Concat(Directory.GetFiles(Path.Combine(bin, "Install"), "*.mdb"))
                .Concat(new[] { Path.Combine(bin, "RPPCFG.txt"), Path.Combine(bin, "MasterTimestamp.txt") }))
                File.Copy(file, install + Path.GetFileName(file));
            Util.SetDataDirectory(dataDir);
            config = RPPCFG.Instance;
            RPPCFG.Instance = new RPPCFG();
            // The timestamps of MasterTimestamp.txt are read once a process; this install's are read.
            typeof(Startup).GetField("_masterTimestampMap", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            startup = new Startup(new ProgressLog(progress));
        }

        public void Dispose()
        {
            // The folder and settings of the test before are given back (some tests read them).
            Util.SetDataDirectory(previousDataDir);
            RPPCFG.Instance = config;
            Directory.Delete(root, true);
        }

        private void Step(string name, params object[] args)
        {
            var method = typeof(Startup).GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic,
                null, args.Select(a => a.GetType()).ToArray(), null);
            try
            {
                method.Invoke(method.IsStatic ? null : startup, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        // A first start, not installed by ClickOnce (no desktop shortcut is made): the masters are
        // copied with the dates of MasterTimestamp.txt, RPPCFG.txt and the empty recept.mdb beside
        // them; the database is taken to the current schema, the start counted (and the database
        // compacted, the count being 0), the 介護領収書 template written, and the masters answer.
        [Fact]
        public void FirstStartCopiesTheInstallMigratesAndLoadsTheMasters()
        {
            Step("CheckForShortcut");
            Step("CopyMasterFiles", install);
            Step("CopyDataFile", install);

            Assert.Equal(new DateTime(2024, 6, 1), File.GetLastWriteTime(dataDir + "調剤行為マスター2024.csv"));
            Assert.Equal(File.ReadAllBytes(install + "医薬品マスター.csv"), File.ReadAllBytes(dataDir + "医薬品マスター.csv"));
            Assert.True(File.Exists(dataDir + "shouni.mdb"));
            Assert.Equal(File.ReadAllBytes(install + "RPPCFG.txt"), File.ReadAllBytes(dataDir + "RPPCFG.txt"));

            using (var driver = new ModalDriver())
            {
                Step("CheckFiles");
                OldMigration.Migrate(new ProgressLog(progress));
                var messages = new List<string>();
                using (var migrator = new Migrator(new ProgressLog(progress), (message, icon) => messages.Add(message)))
                    migrator.Run();
                Step("CompactMDB");
                Step("CheckFiles2");
                Step("UpdateYAKSUB");
                Step("UpdatePrintTemplate");
                Assert.Empty(messages);
                Assert.Empty(driver.Unexpected);
            }

            Assert.Equal(new object[] { 42 }, Db.Query("SELECT version FROM SCHEMA_INFO"));
            Assert.Equal(new object[] { "1" }, Db.Query("SELECT cnt FROM RPPUSECNT WHERE ID = 1"));
            Assert.Contains("データベース最適化", progress);
            Assert.False(File.Exists(dataDir + "tempdb.mdb"));
            Assert.Equal(new object[] { "%NAME 様" }, Db.Query("SELECT PRINT_SETTING FROM PRINT WHERE REPORT_TYPE = '介護領収書' AND PRINT_ID = 7"));
            var date = new DateTime(2024, 7, 1);
            Assert.Equal(45, C調剤行為マスター.FromCode(調剤基本料コード.調剤基本料１, date).Get点数());
            Assert.Equal("ロキソプロフェンＮａ錠６０ｍｇ", C医薬品マスター.FromCode(620098801, date).一般名.名称);
            Assert.Equal("淡紅色", C薬品形状マスター.FromCode("1149019F1560").色);
            Assert.Equal(17.00m, C特定器材マスター.FromCode(710010093).新又は現金額);
            Assert.Contains(C相互作用マスター.From基金コード(620098801), x => x.基金コード2 == 613330003);
        }

        // A later start: a master is copied again only when the install's date is newer than the
        // copy's, whatever its content, except 調剤行為マスター2022.csv, replaced whenever it bears
        // one of the two dates of a former faulty copy; the start counter runs modulo 7 and the
        // database is compacted only when it was 0.
        [Fact]
        public void LaterStartReplacesOnlyOutdatedMastersAndCompactsEverySeventhStart()
        {
            Step("CopyMasterFiles", install);
            Step("CopyDataFile", install);
            OldMigration.Migrate(new ProgressLog(progress));
            foreach (var name in new[] { "医薬品マスター.csv", "特定器材マスター2022.csv", "調剤行為マスター2022.csv" })
                File.WriteAllText(dataDir + name, "changed");
            File.SetLastWriteTime(dataDir + "特定器材マスター2022.csv", new DateTime(2022, 3, 31));
            File.SetLastWriteTime(dataDir + "調剤行為マスター2022.csv", new DateTime(2023, 2, 1, 2, 0, 0));
            using (DbConnection conn = new ReceptConnectionFactory().Connect())
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "UPDATE RPPUSECNT SET cnt = '6' WHERE ID = 1";
                cmd.ExecuteNonQuery();
            }

            Step("CopyMasterFiles", install);
            Step("CompactMDB");

            Assert.Equal("changed", File.ReadAllText(dataDir + "医薬品マスター.csv"));
            Assert.Equal(File.ReadAllBytes(install + "特定器材マスター2022.csv"), File.ReadAllBytes(dataDir + "特定器材マスター2022.csv"));
            Assert.Equal(new DateTime(2022, 4, 1), File.GetLastWriteTime(dataDir + "特定器材マスター2022.csv"));
            Assert.Equal(File.ReadAllBytes(install + "調剤行為マスター2022.csv"), File.ReadAllBytes(dataDir + "調剤行為マスター2022.csv"));
            Assert.Equal(new object[] { "0" }, Db.Query("SELECT cnt FROM RPPUSECNT WHERE ID = 1"));
            Assert.Contains("起動回数:6", progress);
            Assert.DoesNotContain("データベース最適化", progress);
        }
    }

    // Exit with backup: the backup settings as the first start's BackupConfigDialog stores them,
    // and the copy Shutdown.Run makes of recept.mdb before the program ends. Run's last step, the
    // toasts' shutdown, is WPF: its backup step is called.
    [Collection("DataDirectory")]
    public class ShutdownTests : IDisposable
    {
        private readonly string dataDir;
        private readonly string backup;
        private readonly IConfig config;
        private readonly string previousDataDir = Util.GetDataDirectory();

        public ShutdownTests()
        {
            dataDir = Path.Combine(Path.GetTempPath(), "rppman-shutdown-" + Guid.NewGuid().ToString("N")) + "/";
            backup = dataDir + "backup";
            Directory.CreateDirectory(dataDir);
            var bin = AppDomain.CurrentDomain.BaseDirectory;
            File.Copy(Path.Combine(bin, "RPPCFG.txt"), dataDir + "RPPCFG.txt");
            File.Copy(Path.Combine(bin, "Install", "recept.mdb"), dataDir + "recept.mdb");
            Util.SetDataDirectory(dataDir);
            config = RPPCFG.Instance;
            RPPCFG.Instance = new RPPCFG();
        }

        public void Dispose()
        {
            // The folder and settings of the test before are given back (some tests read them).
            Util.SetDataDirectory(previousDataDir);
            RPPCFG.Instance = config;
            Directory.Delete(dataDir, true);
        }

        private static bool Backup()
        {
            var shutdown = Activator.CreateInstance(typeof(Shutdown), true);
            return (bool)typeof(Shutdown).GetMethod("Backup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(shutdown, null);
        }

        // The dialog makes the folder and stores the three settings; at exit recept.mdb is copied
        // there as recept{today}.mdb (an earlier copy of the day replaced), and of the copies the
        // newest BACKUP_COUNT are kept, other files left alone.
        [Fact]
        public void ExitCopiesTheDataToTheBackupFolderAndKeepsTheNewestCopies()
        {
            using (var dialog = new BackupConfigDialog())
            {
                dialog.Show();
                Find<CheckBox>(dialog, "checkBoxEnable").Checked = true;
                Find<TextBox>(dialog, "textBoxFolder").Text = backup;
                Find<NumericUpDown>(dialog, "numericUpDownCount").Value = 2;
                Find<Button>(dialog, "buttonOK").PerformClick();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            var saved = new RPPCFG();
            Assert.True(saved.EnableBackup);
            Assert.Equal(backup, saved.BackupFolder);
            Assert.Equal(2, saved.BackupCount);
            Assert.True(saved.IsBackupConfigured);

            var today = Path.Combine(backup, "recept" + DateTime.Today.ToString("yyyyMMdd") + ".mdb");
            foreach (var (name, days) in new[] { ("recept20240101.mdb", -30), ("recept20240102.mdb", -20), (Path.GetFileName(today), -1), ("memo.mdb", -40) })
            {
                File.WriteAllText(Path.Combine(backup, name), name);
                File.SetLastWriteTime(Path.Combine(backup, name), DateTime.Now.AddDays(days));
            }
            File.SetLastWriteTime(dataDir + "recept.mdb", DateTime.Now);

            Assert.True(Backup());

            Assert.Equal(File.ReadAllBytes(dataDir + "recept.mdb"), File.ReadAllBytes(today));
            Assert.Equal(new[] { "memo.mdb", "recept20240102.mdb", Path.GetFileName(today) },
                Directory.GetFiles(backup).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
        }

        // A backup that fails asks what to do: 中止 keeps the program open, 無視 lets it end; with
        // backup off nothing is asked or copied.
        [Fact]
        public void FailedBackupLetsTheUserKeepTheProgramOpenOrEndIt()
        {
            var blocked = dataDir + "file";
            File.WriteAllText(blocked, "");
            RPPCFG.Instance.EnableBackup = true;
            RPPCFG.Instance.BackupFolder = blocked + "/backup";
            using (var driver = new ModalDriver())
            {
                driver.Answer("データのバックアップに失敗しました。", DialogResult.Abort);
                Assert.False(Backup());
                driver.Answer("データのバックアップに失敗しました。", DialogResult.Ignore);
                Assert.True(Backup());
                RPPCFG.Instance.EnableBackup = false;
                Assert.True(Backup());
                Assert.Equal(0, driver.Pending);
                Assert.Empty(driver.Unexpected);
            }
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }
    }

    // The tools of the main menu over a first install's data folder (ToolsData): print
    // settings, dosage settings, self-pay drugs and devices, 基本設定.
    [Collection("DataDirectory")]
    public class ToolsTests : IClassFixture<ToolsData>, IDisposable
    {
        private const int WM_KEYDOWN = 0x100;

        private readonly IConfig config;

        public ToolsTests(ToolsData data)
        {
            data.Use();
            config = RPPCFG.Instance;
            RPPCFG.Instance = new RPPCFG();
        }

        public void Dispose()
        {
            RPPCFG.Instance = config;
        }

        // 印刷設定: a report type's ひな形 is shown as "indent|size|text" lines; the edited lines are
        // saved when the screen closes (F12, "save?" answered yes), renumbered, a text keeping its
        // own '|' and a line without two '|' dropped, and the screen shows them again when opened.
        [Fact]
        public void PrintTemplateEditedOnTheScreenIsSavedAndShownAgain()
        {
            using (var driver = new ModalDriver())
            {
                var screen = new Views.Screens.各印刷設定画面();
                using (var form = new MainForm(screen))
                {
                    form.Show();
                    Application.DoEvents();
                    Assert.Equal("LFC", Find<ComboBox>(screen, "comboBox種別").SelectedValue);
                    Assert.Equal("領収証書1", Find<ComboBox>(screen, "comboBox書式").Text);
                    var text = Find<TextBox>(screen, "textBox内容");
                    Assert.Equal(new[] { "0600|11|%JDTE発行", "0350|22|領収証" }, text.Lines.Take(2));

                    text.Lines = new[] { "0600|11|%JDTE発行", "0350|22|領収書", "no line", "0100|16|%NAME|様" };
                    driver.Answer("データが変更されています。保存しますか?", DialogResult.Yes);
                    Press(text, Keys.F12);
                    Assert.False(form.Visible);
                }
                Assert.Empty(driver.Unexpected);
            }
            var saved = new ReceptDataSet();
            new ReceptDataSetTableAdapters.PRINTTableAdapter().Fill(saved.PRINT);
            Assert.Equal(new[] { "1 600 11 %JDTE発行", "2 350 22 領収書", "3 100 16 %NAME|様" },
                saved.PRINT.SelectByReportTypeAndPrintData("LFC", "領収証書1").Select(r => $"{r.PRINT_ID} {r.SPACE_SIZE} {r.FONT_SIZE} {r.PRINT_SETTING}"));

            using (var screen = new Views.Screens.各印刷設定画面())
            {
                Assert.Equal(new[] { "0600|11|%JDTE発行", "0350|22|領収書", "0100|16|%NAME|様" }, Find<TextBox>(screen, "textBox内容").Lines);
            }
        }

        // A changed ひな形 is asked about once when another type is chosen: yes saves it under its
        // own type and the other type's ひな形 is shown; no drops the change.
        [Fact]
        public void ChangedTemplateIsSavedUnderItsOwnTypeWhenAnotherIsChosen()
        {
            var before = new ReceptDataSet();
            new ReceptDataSetTableAdapters.PRINTTableAdapter().Fill(before.PRINT);
            Func<ReceptDataSet, string, IEnumerable<string>> lines = (data, reportType) =>
                data.PRINT.Where(r => r.REPORT_TYPE == reportType).OrderBy(r => r.PRINT_ID).Select(r => $"{r.SPACE_SIZE:0000}|{r.FONT_SIZE}|{r.PRINT_SETTING}");
            using (var driver = new ModalDriver())
            using (var screen = new Views.Screens.各印刷設定画面())
            {
                var type = Find<ComboBox>(screen, "comboBox種別");
                var text = Find<TextBox>(screen, "textBox内容");
                type.SelectedValue = "LFS";
                text.Lines = new[] { "0000|11|変更した指導文書" };
                driver.Answer("データが変更されています。保存しますか?", DialogResult.Yes);
                type.SelectedValue = "LFI";
                Application.DoEvents();

                Assert.Equal("相互作用1", Find<ComboBox>(screen, "comboBox書式").Text);
                Assert.Equal(lines(before, "LFI"), text.Lines);

                text.Lines = new[] { "0000|11|捨てる変更" };
                driver.Answer("データが変更されています。保存しますか?", DialogResult.No);
                type.SelectedValue = "LFS";
                Application.DoEvents();

                Assert.Equal(new[] { "0000|11|変更した指導文書" }, text.Lines);
                Assert.Equal(0, driver.Pending);
                Assert.Empty(driver.Unexpected);
            }
            var saved = new ReceptDataSet();
            new ReceptDataSetTableAdapters.PRINTTableAdapter().Fill(saved.PRINT);
            Assert.Equal(new[] { "0000|11|変更した指導文書" }, lines(saved, "LFS"));
            Assert.Equal(lines(before, "LFI"), lines(saved, "LFI"));
        }

        // 用法設定: an entry of the ZAIMAS tree picked, its name and 用法コード set (kept in
        // kaisi_pos as the code's number) and saved; a later change closed without saving is not
        // kept, and the tree shows the saved entry with its code.
        [Fact]
        public void DosageEntryNamedAndCodedIsSavedToZAIMAS()
        {
            using (var dialog = new 用法設定Dialog())
            {
                dialog.Show();
                Application.DoEvents();
                var その他 = Node(dialog, "内    服", "その他");
                Find<TreeView>(dialog, "treeView").SelectedNode = その他;
                Find<TextBox>(dialog, "txt名称").Text = "その他の用法";
                Find<ComboBox>(dialog, "combo用法コード").SelectedValue = "900";
                Assert.Equal("その他の用法  [900]", その他.Text);
                Find<Button>(dialog, "btnOK").PerformClick();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            using (var dialog = new 用法設定Dialog())
            {
                dialog.Show();
                Application.DoEvents();
                Find<TreeView>(dialog, "treeView").SelectedNode = Node(dialog, "内    服", "その他の用法  [900]");
                Assert.Equal("900", Find<ComboBox>(dialog, "combo用法コード").SelectedValue);
                Find<TextBox>(dialog, "txt名称").Text = "保存しない";
                Find<Button>(dialog, "btnCancel").PerformClick();
            }
            var saved = new ReceptDataSet();
            new ReceptDataSetTableAdapters.ZAIMASTableAdapter().Fill(saved.ZAIMAS);
            var row = saved.ZAIMAS.Single(r => r.zaikei == "その他の用法");
            Assert.Equal("900", row.kaisi_pos);
            Assert.Equal(用法コード.v未コード化用法, (用法コード)int.Parse(row.kaisi_pos));
        }

        // 自費医薬品・特定器材: a self-pay drug entered on its tab is added under this month's 自費
        // code (99, 和暦 year and month, a counter), a device picked from the 特定器材マスター under
        // its code and the next letter; the list shows both, the drug is edited (the image chosen
        // becomes its own), and both are deleted from YAKSUB20.
        [Fact]
        public void SelfPayDrugAndDeviceAreAddedEditedAndDeleted()
        {
            var messenger = new CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger();
            var list = new ViewModels.Input.YAKSUBEdit.ItemListViewModel(YAKMASList.Sub, messenger);
            var resets = 0;
            list.CollectionChanged += (_, e) => resets++;
            var drug = new ViewModels.Input.YAKSUBEdit.自費医薬品ViewModel(messenger);
            Assert.False(drug.SaveCommand.CanExecute(null));
            drug.名称 = "自費サプリメント";
            drug.単価 = "120.5";
            drug.単位名 = "包";
            Assert.True(drug.SaveCommand.CanExecute(null));
            drug.SaveCommand.Execute(null);
            Assert.Equal("自費サプリメントを追加しました", drug.Status);
            new ViewModels.Input.YAKSUBEdit.特定器材MasterListViewModel().Single(m => m.IsMatch("針折れ"))
                .AddToYAKSUB("注射針（針折れ防止）", "本", null);

            var code = DateTime.Today.ToString("99yyMM", Util.Get和暦Culture()) + "0010";
            var 自費 = list.Single(item => item.Item.knpplus == code);
            Assert.True(自費.Is自費医薬品);
            Assert.Equal("(自費医薬品)", 自費.一般名);
            Assert.Equal("120.50", 自費.薬価);
            var 器材 = list.Single(item => item.Item.knpplus == "710010094A");
            Assert.True(器材.Is特定器材);
            Assert.Equal("17.00", 器材.薬価);
            Assert.True(器材.IsMatch("針折れ"));
            Assert.False(自費.IsMatch("針折れ"));

            drug.EditingItem = 自費;
            Assert.Equal("保存", drug.SaveCommandLabel);
            drug.単価 = "abc";
            Assert.False(drug.SaveCommand.CanExecute(null));
            drug.単価 = "130";
            var image = Path.Combine(Util.GetDataDirectory(), "自費サプリメント.jpg");
            // The folder a first start makes (Startup).
            Directory.CreateDirectory(Path.Combine(Util.GetDataDirectory(), "YAKIMG_OVERRIDE"));
            File.WriteAllText(image, "画像");
            drug.薬品画像 = new C薬品画像(image);
            drug.SaveCommand.Execute(null);
            Assert.Equal("画像", File.ReadAllText(Path.Combine(Util.GetDataDirectory(), "YAKIMG_OVERRIDE", code + ".jpg")));
            Assert.Equal(new object[] { "自費サプリメント", 130d, 1, "包" }, Db.Row("SELECT yakname, yakcost, yakrate, yakunit FROM YAKSUB20 WHERE knpplus = '" + code + "'"));
            Assert.Equal(new object[] { "注射針（針折れ防止）" }, Db.Query("SELECT yakname FROM YAKSUB20 WHERE knpplus = '710010094A'"));

            自費.Remove();
            器材.Remove();
            Assert.Empty(Db.Query("SELECT knpplus FROM YAKSUB20 WHERE knpplus IN ('" + code + "', '710010094A')"));
            Assert.DoesNotContain(list, item => item.Item.knpplus == code || item.Item.knpplus == "710010094A");
            Assert.True(resets >= 4);
        }

        private static TreeNode Node(Control dialog, params string[] path)
        {
            var nodes = Find<TreeView>(dialog, "treeView").Nodes;
            TreeNode node = null;
            foreach (var text in path)
            {
                node = nodes.Cast<TreeNode>().Single(n => n.Text == text);
                nodes = node.Nodes;
            }
            return node;
        }

        // Cancelling the question keeps the type and the changed text on the screen; the change
        // is asked about again, and saved, when the screen closes.
        [Fact]
        public void CancelledQuestionKeepsTheChangeOnTheScreen()
        {
            using (var driver = new ModalDriver())
            {
                var screen = new Views.Screens.各印刷設定画面();
                using (var form = new MainForm(screen))
                {
                    form.Show();
                    Application.DoEvents();
                    var type = Find<ComboBox>(screen, "comboBox種別");
                    var text = Find<TextBox>(screen, "textBox内容");
                    type.SelectedValue = "LFD";
                    text.Lines = new[] { "0000|11|変更した薬剤情報" };
                    driver.Answer("データが変更されています。保存しますか?", DialogResult.Cancel);
                    type.SelectedValue = "LFB";
                    Application.DoEvents();

                    Assert.Equal("LFD", type.SelectedValue);
                    Assert.Equal("薬剤情報1", Find<ComboBox>(screen, "comboBox書式").Text);
                    Assert.Equal(new[] { "0000|11|変更した薬剤情報" }, text.Lines);

                    driver.Answer("データが変更されています。保存しますか?", DialogResult.Yes);
                    Press(text, Keys.F12);
                    Assert.False(form.Visible);
                }
                Assert.Equal(0, driver.Pending);
                Assert.Empty(driver.Unexpected);
            }
            var saved = new ReceptDataSet();
            new ReceptDataSetTableAdapters.PRINTTableAdapter().Fill(saved.PRINT);
            Assert.Equal(new[] { "変更した薬剤情報" }, saved.PRINT.Where(r => r.REPORT_TYPE == "LFD").Select(r => r.PRINT_SETTING));
        }

        // 基本設定 (menu 6) on a new install, its view model built as Program.Bootstrap's container
        // builds it: an empty backup count keeps OK disabled with its message; the pharmacy code,
        // 調剤基本料, backup folder and QR reader (this machine's last serial port, if any) changed
        // are written to RPPCFG.txt by OK. The 薬学管理料 dialogs' view models of the same container
        // load a reception's fee, R06 for its date and R04 for the same reception in 令和4年.
        [Fact]
        public void BasicSettingsChangedAreSavedToRPPCFGByOK()
        {
            var file = Util.GetDataDirectory() + "RPPCFG.txt";
            var before = File.ReadAllBytes(file);
            var backup = Path.Combine(Util.GetDataDirectory(), "backup");
            Directory.CreateDirectory(backup);
            var container = new SimpleInjector.Container();
            container.Options.DefaultScopedLifestyle = new SimpleInjector.Lifestyles.ThreadScopedLifestyle();
            container.Options.EnableAutoVerification = false;
            container.RegisterInstance<IMessenger>(WeakReferenceMessenger.Default);
            container.RegisterInstance<IConfig>(RPPCFG.Instance);
            container.Register<IConfigDialogViewModel, ConfigDialogViewModel>(SimpleInjector.Lifestyle.Scoped);
            container.Register<I薬学管理料R04編集DialogViewModel, 薬学管理料R04編集DialogViewModel>(SimpleInjector.Lifestyle.Scoped);
            container.Register<I薬学管理料R06編集DialogViewModel, 薬学管理料R06編集DialogViewModel>(SimpleInjector.Lifestyle.Scoped);
            var results = new List<bool>();
            try
            {
                // The scope is left open: ending it disposes the view model, whose Dispose asks
                // WPF's Application, which Mono has not.
                SimpleInjector.Lifestyles.ThreadScopedLifestyle.BeginScope(container);
                var vm = (ConfigDialogViewModel)container.GetInstance<IConfigDialogViewModel>();
                WeakReferenceMessenger.Default.Register<DialogResultMessage, string>(results, vm.Token, (r, m) => results.Add(m.DialogResult));
                vm.薬局コード = "12-34567";
                vm.調剤基本料 = vm.調剤基本料List.Single(x => x.Code == 調剤基本料コード.調剤基本料１);
                vm.ReaderDevice = vm.ReaderDeviceList.Last();
                vm.EnableBackup = true;
                vm.BackupFolder = backup;
                vm.BackupCount = null;
                Assert.False(vm.CloseCommand.CanExecute(true));
                Assert.Equal(new[] { "1以上の数を入力してください。" }, vm.GetErrors(nameof(vm.BackupCount)).Cast<string>());
                vm.BackupCount = 3;
                Assert.True(vm.CloseCommand.CanExecute(true));
                vm.CloseCommand.Execute(true);

                Assert.Equal(new[] { true }, results);
                var saved = new RPPCFG();
                Assert.Equal("1234567", saved.YkkCode);
                Assert.Equal((int)調剤基本料コード.調剤基本料１, saved.BasModeH30);
                Assert.Equal(vm.ReaderDevice.Caption, saved.ReaderDevice);
                Assert.True(saved.EnableBackup);
                Assert.Equal(backup, saved.BackupFolder);
                Assert.Equal(3, saved.BackupCount);

                var 受付 = new ModelSetForEdit(Online.Receptions.Load(1)).患者List.Single().Children.Single(r => r.調剤日 == new DateTime(2024, 7, 12));
                var r06 = (薬学管理料R06編集DialogViewModel)container.GetInstance<I薬学管理料R06編集DialogViewModel>();
                r06.LoadFromModel(受付);
                Assert.Equal("３月以内再度処方箋・手帳あり", r06.Selected服薬管理指導料.ToString());
                受付.調剤日 = new DateTime(2023, 7, 12);
                var r04 = (薬学管理料R04編集DialogViewModel)container.GetInstance<I薬学管理料R04編集DialogViewModel>();
                r04.LoadFromModel(受付);
                Assert.Equal("３月以内再度処方箋・手帳あり", r04.Selected服薬管理指導料.ToString());

                // A variant saved with one fee is not kept when a fee without it is chosen (the
                // combo box reads the fee's variants, as its binding does).
                受付.調剤日 = new DateTime(2024, 7, 12);
                r06.LoadFromModel(受付);
                r06.Selected服薬管理指導料Variant = r06.服薬管理指導料VariantList.Single(x => x.ToString() == "特養等訪問");
                r06.SaveToModel(受付);
                Assert.Equal(1, 受付.Get薬学管理料回数(薬学管理料Types.介護老人福祉施設等を訪問));
                r06.Selected服薬管理指導料 = r06.服薬管理指導料List.Single(x => x.ToString() == "かかりつけ薬剤師指導料");
                Assert.Equal("（通常）", r06.服薬管理指導料VariantList.First().ToString());
                r06.SaveToModel(受付);
                Assert.Equal(0, 受付.Get薬学管理料回数(薬学管理料Types.介護老人福祉施設等を訪問));
            }
            finally
            {
                WeakReferenceMessenger.Default.UnregisterAll(results);
                File.WriteAllBytes(file, before);
            }
        }

        private static void Press(Control focused, Keys key)
        {
            var msg = Message.Create(focused.Handle, WM_KEYDOWN, (IntPtr)key, IntPtr.Zero);
            focused.PreProcessMessage(ref msg);
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }
    }

    // The statistics of the tools menu over the receptions of ToolsData: the generic-drug ratio
    // and its 加算, the お薬手帳 ratio, DASN.
    [Collection("DataDirectory")]
    public class StatisticsTests : IClassFixture<ToolsData>, IDisposable
    {
        private readonly IConfig config;
        private readonly List<string> errors = new List<string>();

        public StatisticsTests(ToolsData data)
        {
            data.Use();
            config = RPPCFG.Instance;
            RPPCFG.Instance = new RPPCFG();
        }

        public void Dispose()
        {
            RPPCFG.Instance = config;
        }

        /// <summary>The problems a calculation reports (the WPF list that shows them stays shut).</summary>
        private sealed class Errors : I後発品割合Errors
        {
            private readonly List<string> list;

            public Errors(List<string> list)
            {
                this.list = list;
            }

            public void Add(string 薬品名, DateTime 調剤日, string knpplus, string message)
            {
                lock (list)
                    list.Add(薬品名 + " " + message);
            }

            public void Show()
            {
            }
        }

        // 後発品調剤体制加算: each month's row shows the share of the three months before it and the
        // 加算 that share reaches (2024-08: 126 of 147 = 85.71%, 加算2 of 28 points; 2024-05: 0%,
        // 減算 of -5), the current month's row is added with the 加算 its share selects (none:
        // no receptions) and saved at once, and the 加算 chosen for a month is saved on OK.
        [Fact]
        public void GenericDrugRatioShowsEachMonthsShareAndTheAdditionItReaches()
        {
            using (var adapter = new ReceptDataSetTableAdapters.KOUMODETableAdapter())
            {
                var table = new ReceptDataSet.KOUMODEDataTable();
                adapter.Fill(table);
                foreach (var month in new[] { new DateTime(2024, 8, 1), new DateTime(2024, 5, 1) })
                {
                    var row = table.NewKOUMODERow();
                    row.year_month = month;
                    row.enabled = 0;
                    table.AddKOUMODERow(row);
                }
                adapter.Update(table);
            }
            var thisMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            using (var driver = new ModalDriver())
            using (var dialog = new 後発品調剤体制加算Dialog(() => new Errors(errors)))
            {
                dialog.Show();
                var grid = Find<DataGridView>(dialog, "kOUMODEDataGridView");
                Func<DataGridViewRow, ReceptDataSet.KOUMODERow> koumode = r => (ReceptDataSet.KOUMODERow)((System.Data.DataRowView)r.DataBoundItem).Row;
                // The months are calculated on a thread of the dialog that waits on the form.
                var until = DateTime.Now.AddSeconds(60);
                while (grid.Rows.Cast<DataGridViewRow>().Any(r => koumode(r).CalcedRate == null) && DateTime.Now < until)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                Func<DateTime, string[]> cells = month => grid.Rows.Cast<DataGridViewRow>().Single(r => koumode(r).year_month == month)
                    .Cells.Cast<DataGridViewCell>().Skip(1).Select(c => (string)c.FormattedValue).ToArray();

                Assert.Equal(new[] { "令和 6年 8月", "126.00", "147.00", "147.00", "100.00%", "85.71%", "２ 28点" }, cells(new DateTime(2024, 8, 1)));
                Assert.Equal(new[] { "0.00%", "減 -5点" }, cells(new DateTime(2024, 5, 1)).Skip(5));
                Assert.Equal("  0点", cells(thisMonth)[6]);
                Assert.Equal(new object[] { 0 }, Db.Query("SELECT enabled FROM KOUMODE WHERE year_month = #" + thisMonth.ToString("yyyy-MM-dd") + "#"));

                grid.Rows.Cast<DataGridViewRow>().Single(r => koumode(r).year_month == new DateTime(2024, 8, 1)).Cells["enabled"].Value = 2;
                Find<Button>(dialog, "buttonOK").PerformClick();
                Assert.Empty(driver.Unexpected);
            }
            Assert.Equal(new object[] { 2 }, Db.Query("SELECT enabled FROM KOUMODE WHERE year_month = #2024-08-01#"));
            Assert.Empty(errors);
        }

        // The 加算 a share selects: a share just under a line (79.996%) does not reach it, the
        // share being cut, not rounded, to 0.01%, and a reception with no insurer (自費) is not
        // counted; that share is above the 減算 line (50%), so neither applies.
        [Fact]
        public void ShareJustUnderALineSelectsNoAddition()
        {
            var row = new ReceptDataSet.KOUMODEDataTable().NewKOUMODERow();
            row.year_month = new DateTime(2025, 1, 1);

            Assert.Equal(0, row.CalcEnabled(new Errors(errors)));
            Assert.Equal(19999d, row.後発品数量);
            Assert.Equal(25000d, row.対象数量);
            Assert.Equal(0.79996, row.CalcedRate.Value, 10);
            Assert.Empty(errors);
        }

        // 後発医薬品使用割合 of a term: the share, the quantities, and for each line of the revision
        // in force three months after the start the generics still needed (90%: 147 × 0.9 - 126 =
        // 6.3, shown as 7); the お薬手帳 share of the same term beside it.
        [Fact]
        public void TermRatioShowsTheShareAndTheGenericsEachLineStillNeeds()
        {
            using (var dialog = new 後発医薬品使用割合Dialog(() => new Errors(errors)))
            {
                dialog.Show();
                Find<DateTimePicker>(dialog, "dateTimePicker開始日").Value = new DateTime(2024, 5, 1);
                Find<DateTimePicker>(dialog, "dateTimePicker終了日").Value = new DateTime(2024, 7, 31);
                Find<Button>(dialog, "buttonCalc").PerformClick();

                Assert.StartsWith("85.71%", Find<TextBox>(dialog, "textBox使用割合").Text);
                Assert.StartsWith("100.00%", Find<TextBox>(dialog, "textBox対象割合").Text);
                Assert.StartsWith("126.00", Find<TextBox>(dialog, "textBox後発品使用数量").Text);
                Assert.Equal("147.00 ", Find<TextBox>(dialog, "textBox総医薬品使用数量").Text);
                Assert.Equal(new[] { "80%ライン:", "85%ライン:", "90%ライン:" }, new[] { "label後発1", "label後発2", "label後発3" }.Select(n => Find<Label>(dialog, n).Text));
                Assert.Equal(new[] { "OK", "OK", "7" }, new[] { "textBox後発1目標", "textBox後発2目標", "textBox後発3目標" }.Select(n => Find<TextBox>(dialog, n).Text));
                Assert.Equal("50.00%", Find<TextBox>(dialog, "textBox手帳あり割合").Text);
            }
            Assert.Empty(errors);
        }

        // 手帳割合: a row per month from the month after the first reception to this one, each
        // the お薬手帳 share of its three months before, calculated in the background: 2024-08 has
        // one visit with a 手帳 and one without (50%, a warning), 2024-05 none flagged (no share).
        [Fact]
        public void NotebookRatioListsEachMonthsShare()
        {
            var list = new ViewModels.手帳割合.ItemListViewModel(new CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger()).ToList();
            Assert.Equal("令和 6年 5月", list.First().年月);
            Assert.Equal((DateTime.Today.Year - 2024) * 12 + DateTime.Today.Month - 5 + 1, list.Count);
            Assert.True(SpinWait.SpinUntil(() => list[0].手帳あり受付回数 != "-", TimeSpan.FromSeconds(60)));

            var august = list[3];
            Assert.Equal("令和 6年 8月", august.年月);
            Assert.Equal(new[] { "1", "2", "3", "50.00%" }, new[] { august.手帳あり受付回数, august.対象受付回数, august.全受付回数, august.手帳あり割合 });
            Assert.True(august.IsWarn);
            Assert.Equal(new[] { "0", "0", "1", "-" }, new[] { list[0].手帳あり受付回数, list[0].対象受付回数, list[0].全受付回数, list[0].手帳あり割合 });
            Assert.False(list[0].IsWarn);
        }

        // DASN (処方せん受付の集計): a month's receptions by patient and by clinic, and the month's
        // number of prescriptions, on the screen, previewed and then printed.
        [Fact]
        public void DasnCountsTheMonthsPrescriptionsByPatientAndClinic()
        {
            var screen = new Views.Screens.DASN画面();
            using (var driver = new ModalDriver())
            using (var form = new MainForm(screen))
            {
                var result = ClaimTests.Calc(form, screen);
                var lines = result.Lines.Select(l => l.TrimEnd()).ToArray();
                ReceptionPrintTests.PreviewThenPrint(driver, result, "テスト医院", "3枚");
                form.Close();

                Assert.Equal(new[]
                {
                    "患者番号=    1 山田　太郎      令和06年07月05日 テスト医院",
                    "患者番号=    1 山田　太郎      令和06年07月12日 テスト医院",
                    "患者番号=    1 山田　太郎      令和06年07月19日 テスト医院",
                }, lines.Skip(2).Take(3));
                Assert.Contains("   テスト医院                     ････････    3枚", lines);
                Assert.Equal("令和  6年  7月の処方せん枚数の合計       ･･･   3枚", lines.Last(l => l != ""));
            }
        }

        // DASN's CSV of a term given by days: a prescription counts as generic when it holds a
        // generic (2 of the 3 of 1 to 19 July), the shares per clinic and in all, and the file is
        // named by the term's days; the per-date list (DHIZUKE) puts its total under 本日の枚数, and
        // the 地域支援体制加算 list (TIIKI) of a term without receptions counts none.
        [Fact]
        public void DasnCsvCountsGenericPrescriptionsOfATermOfDays()
        {
            var model = new DASNModel();
            model.Calc("R06/07/01", "R06/07/19", text => { }, value => { }, max => { });
            var csv = new CSV();
            model.WriteCSV(csv, DASNTypes.DASN1);
            var lines = csv.ToString().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

            Assert.Equal("DASNMED240701_240719.CSV", model.GetCSVFileName(DASNTypes.DASN1));
            Assert.Contains("令和 6年 7月 1日から", lines[0]);
            Assert.Contains("令和 6年 7月19日まで", lines[0]);
            Assert.Equal(new[] { "テスト医院", "3", "2", "100.00", "66.67" }, Cells(lines[2]));
            Assert.Equal(new[] { "枚数の総合計", "3", "2", "100.0", "66.67" }, Cells(lines[3]));
            var dhizuke = new CSV();
            model.WriteCSV(dhizuke, DASNTypes.DHIZUKE);
            Assert.Equal(new[] { "枚数の総合計", "", "", "", "", "3枚" }, Cells(dhizuke.ToString().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries).Last()));

            model.Calc("R06/01/01", "R06/01/31", text => { }, value => { }, max => { });
            var tiiki = new CSV();
            model.WriteCSV(tiiki, DASNTypes.TIIKI);
            Assert.Contains("受付回数,0", tiiki.ToString());
        }

        private static string[] Cells(string line)
        {
            return line.Split(',').Select(cell => cell.Trim('"')).ToArray();
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }
    }

    /// <summary>Reads recept.mdb of the data folder.</summary>
    internal static class Db
    {
        /// <summary>The first column of every row of a query.</summary>
        internal static List<object> Query(string sql)
        {
            var values = new List<object>();
            using (DbConnection conn = new ReceptConnectionFactory().Connect())
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = sql;
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        values.Add(reader.GetValue(0));
                }
            }
            return values;
        }

        /// <summary>The columns of the one row of a query.</summary>
        internal static object[] Row(string sql)
        {
            using (DbConnection conn = new ReceptConnectionFactory().Connect())
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = sql;
                using (var reader = cmd.ExecuteReader())
                {
                    Assert.True(reader.Read(), sql);
                    var values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    Assert.False(reader.Read(), sql);
                    return values;
                }
            }
        }
    }

    /// <summary>Records the texts a step reports.</summary>
    internal sealed class ProgressLog : IProgress<ProgressInfo>
    {
        private readonly List<string> texts;

        public ProgressLog(List<string> texts)
        {
            this.texts = texts;
        }

        public void Report(ProgressInfo value)
        {
            lock (texts)
                texts.Add(value.Text);
        }
    }
}
