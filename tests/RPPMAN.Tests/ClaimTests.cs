using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using RPPMAN.Enums;
using RPPMAN.Factories;
using RPPMAN.Models;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetTableAdapters;
using RPPMAN.Records;
using RPPMAN.Views;
using Xunit;

namespace RPPMAN.Tests
{
    // The install folder with the sample masters, recept_master.mdb as the build made it and the
    // shipped recept.mdb migrated to the current schema (MigratedDatabase), as the claim jobs find
    // them. The tests begin behind the menu's checks (expiry, password, membership fee)
    // and call the screens' own code.
    public class ClaimData : IDisposable
    {
        public string Dir { get; }

        public ClaimData()
        {
            Dir = Path.Combine(Path.GetTempPath(), "rppman-claims-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            var bin = AppDomain.CurrentDomain.BaseDirectory;
            foreach (var file in Directory.GetFiles(bin, "*.csv").Concat(Directory.GetFiles(bin, "*.DAT"))
                .Concat(new[] { Path.Combine(bin, "地域公費.xml"), Path.Combine(bin, "RPPCFG.txt") }))
                File.Copy(file, Path.Combine(Dir, Path.GetFileName(file)));
            File.Copy(Path.Combine(bin, "Install", "recept_master.mdb"), Path.Combine(Dir, "recept_master.mdb"));
            MigratedDatabase.CopyTo(Dir);
        }

        public void Dispose()
        {
            Directory.Delete(Dir, true);
        }

        private bool m_filled;

        /// <summary>
        /// One patient's July 2024 reception (a clinic's prescription of one drug for 7 days, its
        /// info flags marking 長期投与); added once, with the data directory already set.
        /// </summary>
        public void Fill()
        {
            if (m_filled) return;
            m_filled = true;
            ClaimTests.AddReceptions();
        }
    }

    [Collection("DataDirectory")]
    public class ClaimTests : IClassFixture<ClaimData>, IDisposable
    {
        private readonly ClaimData data;
        private readonly IConfig config;

        public ClaimTests(ClaimData data)
        {
            this.data = data;
            AppDomain.CurrentDomain.SetData("DataDirectory", data.Dir + "/");
            data.Fill();
            config = RPPCFG.Instance;
            var cfg = new RPPCFG();
            cfg.都道府県 = Enums.都道府県コード.東京都;
            cfg.YkkCode = "1234567";
            cfg.YkkName = "テスト薬局";
            cfg.YTel = "03-1234-5678";
            RPPCFG.Instance = cfg;
        }

        public void Dispose()
        {
            RPPCFG.Instance = config;
        }

        // A month of receptions: the month dialog's calculation makes one claim per patient and
        // clinic for its payer, and the saved RECEIPTY.CYO holds the records of the format in
        // their order, in Shift_JIS, CRLF-separated and closed by 0x1A.
        [Fact]
        public void MonthOfReceptionsMakesTheClaimFile()
        {
            using (var form = new MonthInputForm())
            {
                form.Calc(new DateTime(2024, 7, 1), true);
                form.Result.Save();
            }
            var path = Path.Combine(data.Dir, @"R06_07\1社会保険診療報酬支払基金\RECEIPTY.CYO");
            var bytes = File.ReadAllBytes(path);
            Assert.Equal(0x1A, bytes[bytes.Length - 1]);
            var text = Encoding.GetEncoding("Shift_JIS").GetString(bytes, 0, bytes.Length - 1);
            Assert.EndsWith("\r\n", text);
            var lines = text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new[] { "YK", "RE", "HO", "SH", "CZ", "IY", "KI", "GO" }, lines.Select(l => l.Split(',')[0]));
            Assert.True(File.Exists(Path.Combine(data.Dir, @"R06_07\1社会保険診療報酬支払基金\receptinfo.xml")));
        }

        // A saved month is read back from its files (the month dialog without recalculation, the
        // record converters registered as the menu registers them): every record is placed and
        // parsed again, so saving what was read writes the same file.
        [Fact]
        public void SavedClaimFileReadsBackAsWritten()
        {
            var month = new DateTime(2024, 7, 1);
            var path = Path.Combine(data.Dir, @"R06_07\1社会保険診療報酬支払基金\RECEIPTY.CYO");
            using (var form = new MonthInputForm())
            {
                form.Calc(month, true);
                form.Result.Save();
            }
            var written = File.ReadAllBytes(path);
            using (var provider = new Views.Recept.CALCCSVTypeDescriptionProvider())
            using (var form = new MonthInputForm())
            {
                provider.AddProviders();
                form.Calc(month, false);
                Assert.Equal(8, form.Result[審査支払機関コード.社会保険診療報酬支払基金].Count);
                form.Result.Save();
            }
            Assert.Equal(written, File.ReadAllBytes(path));
        }

        // The claims' extra data as SaveInfo writes it to receptinfo.xml (XmlSerializer on a file
        // stream, indented) reads back with an injection's 特定器材.
        [Fact]
        public void ExtraDataWithAMaterialReadsBack()
        {
            var 関連データ = new Cレセプト共通Record.C関連データ { レセプト番号 = 1, 特定器材 = new Cレセプト共通Record.C特定器材Map { { 1, new Cレセプト共通Record.C特定器材Data(1, "注射針", "本") } } };
            var stream = new MemoryStream();
            new System.Xml.Serialization.XmlSerializer(typeof(List<Cレセプト共通Record.C関連データ>)).Serialize(stream, new List<Cレセプト共通Record.C関連データ> { 関連データ });
            stream.Position = 0;

            Assert.Equal("注射針", Cレセプト共通Record.C関連データ.Load(stream).Single().特定器材[1].名称);
        }

        // The re-claim copy holds only the claims that carry 履歴管理情報 lines, with the pharmacy
        // and totals records around them, the totals counted again.
        [Fact]
        public void ReclaimCopyHoldsTheClaimsWithHistory()
        {
            using (var form = new MonthInputForm())
            {
                form.Calc(new DateTime(2024, 7, 1), true);
                var file = form.Result[審査支払機関コード.社会保険診療報酬支払基金];
                file.レセプトList.First().履歴管理情報 = "80,1";
                form.Result.Save();
            }
            var text = File.ReadAllText(Path.Combine(data.Dir, @"R06_07\再請求\1社会保険診療報酬支払基金\RECEIPTY.CYO"), Encoding.GetEncoding("Shift_JIS"));
            var lines = text.TrimEnd('\x1A').Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new[] { "YK", "RE", "HO", "SH", "CZ", "IY", "KI", "80", "GO" }, lines.Select(l => l.Split(',')[0]));
            Assert.Equal("GO,1,97,99", lines.Last());
        }

        // The claim screen shows the month's file as a tree: the pharmacy, each claim and the
        // totals at the top, a claim's records under it once expanded (columns padded to their width
        // in Shift_JIS, a full-width character taking 2), and finding a drug record expands its claim
        // and prescription to select it.
        [Fact]
        public void ClaimScreenShowsTheFileAsATree()
        {
            using (var form = new MonthInputForm())
            using (var screen = new CALCCSV画面())
            {
                form.Calc(new DateTime(2024, 7, 1), true);
                screen.SetData(form.Result, form.Warnings);
                var tree = (CALCCSVTreeView)screen.Controls.Find("treeView", true).Single();
                Assert.Equal(3, tree.Nodes.Count);
                Assert.StartsWith("請求:R06/07 提出先:社会保険診療報酬支払基金", tree.Nodes[0].Text);
                Assert.Contains("山田　太郎", tree.Nodes[1].Text);
                Assert.Equal("総件数:1 総合計点数:97", tree.Nodes[2].Text);

                var drug = form.Result[審査支払機関コード.社会保険診療報酬支払基金].OfType<C医薬品Record>().Single();
                tree.SelectRecord(drug);
                Assert.Same(drug, tree.SelectedNode.Tag);
                Assert.Equal(new[] { "保険:01130012 1234・5678", "内服 １日３回食後服用     単位薬剤料:4", "受付回:1 調剤基本料: 45" },
                    tree.Nodes[1].Nodes.Cast<System.Windows.Forms.TreeNode>().Select(n => n.Text));
            }
        }

        // The password the user types is stored in the settings, where CalcCsv's check reads it
        // again; cancelling stores nothing.
        [Fact]
        public void PasswordDialogStoresWhatIsTyped()
        {
            RPPCFG.Instance.Password = "";
            using (var dialog = new PasswordDialog())
            {
                dialog.Show();
                dialog.Controls.Find("txtPassword", true).Single().Text = "123-456";
                ((System.Windows.Forms.Button)dialog.Controls.Find("btnCancel", true).Single()).PerformClick();
            }
            Assert.Equal("", RPPCFG.Instance.Password);
            using (var dialog = new PasswordDialog())
            {
                dialog.Show();
                dialog.Controls.Find("txtPassword", true).Single().Text = " 123-456 ";
                ((System.Windows.Forms.Button)dialog.Controls.Find("btnOK", true).Single()).PerformClick();
                Assert.Equal(System.Windows.Forms.DialogResult.OK, dialog.DialogResult);
            }
            Assert.Equal("123-456", RPPCFG.Instance.Password);
        }

        // 薬品使用量 on CHK画面: the month's drugs from RPPALL, by amount (price × quantity ÷ rate ×
        // days) and per patient, previewed and then printed; the total weighs each line by its days.
        [Fact]
        public void DrugStatisticsTotalTheMonthsDrugs()
        {
            var screen = new Views.Screens.CHK画面();
            using (var driver = new Tests.Editing.ModalDriver())
            using (var form = new MainForm(screen))
            {
                var result = Calc(form, screen);
                // 金額順: amount, quantity (3 a day for 7 days), the unit in 3 columns of Shift_JIS width
                // (錠 takes 2) and the name narrowed for the list
                Assert.Contains("305円     21.0錠 ﾛｷｿﾆﾝ錠60mg", result.Text);
                Assert.Matches("合計金額 +305円", result.Text);   // 14.50 × 3 × 7 = 304.5
                ReceptionPrintTests.PreviewThenPrint(driver, result, "305", "21.0");
                EditingTests.Find<RadioButton>(screen, "radioKAN").Checked = true;
                Assert.Contains("山田", result.Text);
            }
        }

        // 長期投与/お薬手帳/服薬指導 on Note画面: a reception counts for a list when its info flag is
        // set, so the patient is on the 長期投与 list, previewed and then printed, and not on the
        // お薬手帳 one.
        [Fact]
        public void NoteListsFollowTheReceptionFlags()
        {
            var screen = new Views.Screens.Note画面();
            using (var driver = new Tests.Editing.ModalDriver())
            using (var form = new MainForm(screen))
            {
                var result = Calc(form, screen);
                EditingTests.Find<RadioButton>(screen, "radioNAME").Checked = true;
                Assert.Contains("山田", result.Text);
                ReceptionPrintTests.PreviewThenPrint(driver, result, "山田");
                EditingTests.Find<RadioButton>(screen, "radioBOOK").Checked = true;
                Assert.DoesNotContain("山田", result.Text);
            }
            using (var model = new NoteModel())
            {
                model.Calc("R06/07", "R06/07");
                Assert.Equal("長期投与240701_240731.CSV", model.GetCSVFileName(true, NoteTypes.LONG, NoteSortTypes.NAME));
            }
        }

        /// <summary>The statistics screen shown, July 2024 calculated; its result box.</summary>
        internal static TextBox Calc(Form form, Control screen)
        {
            form.Show();
            Application.DoEvents();
            EditingTests.Find<TextBox>(screen, "txtBeginDate").Text = "R06/07";
            EditingTests.Find<TextBox>(screen, "txtEndDate").Text = "R06/07";
            EditingTests.Find<Button>(screen, "btnCalc").PerformClick();
            return EditingTests.Find<TextBox>(screen, "txtResult");
        }

        // A returned-claim file: each returned claim is stored with its 医療機関, 保険者番号 and
        // 検索番号, joined to the patient whose number the claim carries in 調剤録番号等, and its
        // 返戻理由 lines are stored under it; the file's 調剤年月 is the claims' month.
        [Fact]
        public void ReturnedClaimFileIsStored()
        {
            var path = Path.Combine(data.Dir, "RECEIPTY.HEN");
            var lines = new[]
            {
                new C返戻薬局Record { 審査支払機関 = 審査支払機関コード.社会保険診療報酬支払基金, 請求年月 = new DateTime(2024, 9, 1), 都道府県 = 都道府県コード.東京都, 薬局コード = 1234567 }.ToString(),
                new Cレセプト共通Record
                {
                    レセプト番号 = 1, レセプト種別 = new Models.Cレセプト種別(保険種別1コード.社_国, 1, 本人_家族コード.本人_外),
                    調剤年月 = new DateTime(2024, 7, 1), 氏名 = "山田　太郎", 男女区分 = 男女区分コード.男, 生年月日 = new DateTime(1975, 4, 1),
                    医療機関名称_所在地_コード_都道府県 = "13", 医療機関名称_所在地_コード_点数表 = "1", 医療機関名称_所在地_コード_医療機関コード = "1234567",
                    医療機関名称_所在地_名称 = "テスト医院", 調剤録番号等 = "1", 検索番号 = "202409123456",
                }.ToString(),
                new C保険者Record { 保険者番号 = "01130012", 処方箋受付回数 = 1, 合計点数 = 97 }.ToString(),
                new C返戻理由Record { 処理年月 = new DateTime(2024, 9, 1), 返戻区分 = 返戻区分コード.事務上の返戻, 返戻事由コード = "A1", 返戻理由 = "記号・番号の誤り", 補足事項 = "" }.ToString(),
                new C返戻合計Record { 総件数 = 1, 総合計点数 = 97 }.ToString(),
            };
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n\x1A", Encoding.GetEncoding("Shift_JIS"));

            var file = new ReturnReceiptFile();
            file.LoadFromFile(path);
            file.SaveToDB();

            Assert.Equal(new DateTime(2024, 7, 1), file.調剤年月);
            using (DbConnection conn = new ReceptConnectionFactory().Connect())
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT ReturnReceipt.患者ID, ReturnReceipt.保険者番号, ReturnReceipt.医療機関名称, ReturnReceipt.検索番号, ReturnReason.返戻事由コード, ReturnReason.返戻理由 FROM ReturnReceipt INNER JOIN ReturnReason ON ReturnReason.ReturnReceiptID = ReturnReceipt.ID";
                using (var reader = cmd.ExecuteReader())
                {
                    Assert.True(reader.Read());
                    Assert.Equal(1, Convert.ToInt32(reader[0]));
                    Assert.Equal("01130012", reader[1]);
                    Assert.Equal("テスト医院", reader[2]);
                    Assert.Equal("202409123456", reader[3]);
                    Assert.Equal("A1", reader[4]);
                    Assert.Equal("記号・番号の誤り", reader[5]);
                    Assert.False(reader.Read());
                }
            }
        }

        internal static void AddReceptions()
        {
            var ds = new ReceptDataSet();
            ds.MEDMAS.AddMEDMASRow(1, "ﾃｽﾄｲｲﾝ", "テスト医院", "03-0000-0000", null, "東京都千代田区", "１－１", null, "13", "1", "1234567", "100-0001");
            var doc = ds.MEDDOC.NewMEDDOCRow();
            doc.ID = 1;
            doc.medcod = 1;
            doc.doccod = 1;
            doc.docknj = "医師　一郎";
            ds.MEDDOC.AddMEDDOCRow(doc);
            var patient = ds.PATMAS.NewPATMASRow();
            patient.patcod = 1;
            patient.patknj = "山田　太郎";
            patient.patank = "ﾔﾏﾀﾞ ﾀﾛｳ";
            patient.patbdy = "S50/04/01";
            patient.patsex = "0";
            patient.kennum = "01130012";
            patient.ntenum = "1234･5678";
            patient.ntekbn = "0";
            patient.payrte1 = 30;
            patient.payrte2 = 30;
            patient.pbcpy1 = patient.pbcpy2 = patient.pbcpy3 = patient.pbcpy4 = "";
            patient.pbcrv1 = patient.pbcrv2 = patient.pbcrv3 = patient.pbcrv4 = "";
            ds.PATMAS.AddPATMASRow(patient);

            var hist = ds.RPPSTMHIST.NewRPPSTMHISTRow();
            hist.stmcode = 1;
            hist.stmday = "R06/07/05";
            hist.patcod = 1;
            hist.patknj = patient.patknj;
            hist.patank = patient.patank;
            hist.patbdy = patient.patbdy;
            hist.patsex = patient.patsex;
            hist.kennum = patient.kennum;
            hist.ntenum = patient.ntenum;
            hist.ntekbn = patient.ntekbn;
            hist.payrte1 = patient.payrte1;
            hist.payrte2 = patient.payrte2;
            hist.pbcpy1 = hist.pbcpy2 = hist.pbcpy3 = hist.pbcpy4 = "";
            hist.pbcrv1 = hist.pbcrv2 = hist.pbcrv3 = hist.pbcrv4 = "";
            // info: the 4th flag is 長期投与; the 8th (お薬手帳) is not set
            hist.info = "0001" + new string('0', 36);
            ds.RPPSTMHIST.AddRPPSTMHISTRow(hist);
            var byoin = ds.RPPSTMBYOIN.NewRPPSTMBYOINRow();
            byoin.paycode = 1;
            byoin.RPPSTMHISTRow = hist;
            byoin.b_patcod = 1;
            byoin.medcode = 1;
            byoin.doccode = 1;
            byoin.medname = "テスト医院";
            byoin.docname = "医師　一郎";
            byoin.outdate = "R06/07/05";
            ds.RPPSTMBYOIN.AddRPPSTMBYOINRow(byoin);
            var info = ds.RPPSTMINFO.NewRPPSTMINFORow();
            info.infocode = 1;
            info.RPPSTMBYOINRow = byoin;
            info.i_patcod = 1;
            info.days = 7;
            info.zain = "----";
            info.takemode = "内服";
            info.taketimes = "１日３回";
            info.taketime = "毎食後";
            ds.RPPSTMINFO.AddRPPSTMINFORow(info);
            var phy = ds.RPPSTMPHY.NewRPPSTMPHYRow();
            phy.phycode = 1;
            phy.RPPSTMINFORow = info;
            phy.p_patcod = 1;
            phy.knpplus = "620098801";
            phy.yakname = "ロキソニン錠６０ｍｇ";
            phy.heft = "3";
            phy.yakcost = "14.50";
            phy.yakrate = 1;
            phy.yakunit = "錠";
            ds.RPPSTMPHY.AddRPPSTMPHYRow(phy);

            var manager = new TableAdapterManager
            {
                PATMASTableAdapter = new PATMASTableAdapter(),
                RPPSTMHISTTableAdapter = new RPPSTMHISTTableAdapter(),
                RPPSTMBYOINTableAdapter = new RPPSTMBYOINTableAdapter(),
                RPPSTMINFOTableAdapter = new RPPSTMINFOTableAdapter(),
                RPPSTMPHYTableAdapter = new RPPSTMPHYTableAdapter(),
                MEDMASTableAdapter = new MEDMASTableAdapter(),
                MEDDOCTableAdapter = new MEDDOCTableAdapter(),
                UpdateOrder = TableAdapterManager.UpdateOrderOption.InsertUpdateDelete,
            };
            manager.UpdateAll(ds);
        }
    }
}
