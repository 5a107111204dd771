using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using CommunityToolkit.Mvvm.Messaging;
using Moq;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.Models.Nsips;
using RPPMAN.ReceptDataSetTableAdapters;
using RPPMAN.Tests.Editing;
using RPPMAN.ViewModels.Input;
using Xunit;

namespace RPPMAN.Tests
{
    // NSIPS export: the batch dialog's view model (the main menu's NSIPS job) and the records and
    // encodings its files are made of. The data folder is a first install's (EditingData, whose
    // services hold the NsipsManager the dialog resolves); the tests start behind the menu's checks.
    [Collection("DataDirectory")]
    public class NsipsTests : IClassFixture<EditingData>, IDisposable
    {
        private readonly EditingData data;
        private readonly IConfig config;

        public NsipsTests(EditingData data)
        {
            this.data = data;
            data.Use();
            config = RPPCFG.Instance;
        }

        public void Dispose()
        {
            RPPCFG.Instance = config;
        }

        /// <summary>
        /// The pharmacy's settings with NSIPS on, one enabled target, writing Windows Shift_JIS
        /// into the given folder; kept in memory (the test's own, not the install's RPPCFG.txt).
        /// </summary>
        private static RPPCFG NsipsConfig(string folder)
        {
            var cfg = new RPPCFG { AutoSave = false };
            cfg.都道府県 = 都道府県コード.東京都;
            cfg.YkkCode = "1234567";
            cfg.YkkName = "テスト,薬局\r\n本店";
            cfg.IsNsipsEnabled = true;
            cfg.NsipsFolder = folder;
            cfg.NsipsEncoding = NsipsEncodeMode.MS932;
            cfg.NsipsTargets = new[] { Mock.Of<INsipsTarget>(t => t.IsEnabled && t.Name == "薬袋") };
            return cfg;
        }

        // Job: NSIPS export. The batch dialog loads the month's receptions (DBLoader, the model
        // set), gives each a code, saves it to RPPSTMHIST and writes one file per reception into
        // SIPS1\DATA of the NSIPS folder, with an empty file of the same name in SIPS1\INDEX; the
        // file holds the header and the records 1 to 6 in Windows Shift_JIS, each ending in CRLF,
        // then one 0x1A.
        [Fact]
        public void BatchDialogWritesTheMonthsReceptionToTheNsipsFolder()
        {
            ClaimTests.AddReceptions();
            var folder = Path.Combine(data.Dir, "NSIPS");
            RPPCFG.Instance = NsipsConfig(folder);
            var messenger = new StrongReferenceMessenger();
            var vm = new NsipsBatchDialogViewModel(RPPCFG.Instance, messenger);
            string shown = null;
            messenger.Register<MessageBoxMessage, string>(this, vm.Token, (_, m) => shown = m.MessageText);

            vm.StartDateInput = "R06/07";
            vm.LoadCommand.Execute(null);
            Assert.True(SpinWait.SpinUntil(() => vm.StatusText == "受付を読み込みました", 30000), vm.StatusText);
            Assert.Equal("山田　太郎", Assert.Single(vm.受付List).患者名);
            vm.SendCommand.Execute(null);
            Assert.True(SpinWait.SpinUntil(() => shown != null, 30000), vm.StatusText);

            Assert.Equal("出力完了しました。", shown);
            var hist = new ReceptDataSet.RPPSTMHISTDataTable();
            using (var adapter = new RPPSTMHISTTableAdapter())
                adapter.Fill(hist);
            var code = Assert.Single(hist).nsips_code;
            Assert.Equal("00" + DateTime.Today.ToString("yyyyMMdd") + "00001", code);
            var file = Assert.Single(Directory.GetFiles(Path.Combine(folder, "SIPS1", "DATA")));
            Assert.Equal("B" + code + "00000.txt", Path.GetFileName(file));
            Assert.True(File.Exists(Path.Combine(folder, "SIPS1", "INDEX", Path.GetFileName(file))));
            var bytes = File.ReadAllBytes(file);
            Assert.Equal(0x1A, bytes[bytes.Length - 1]);
            var text = Encoding.GetEncoding(932).GetString(bytes, 0, bytes.Length - 1);
            Assert.EndsWith("\r\n", text);
            var records = text.Substring(0, text.Length - 2).Split(new[] { "\r\n" }, StringSplitOptions.None).Select(r => r.Split(',')).ToList();
            Assert.Equal(new[] { 12, 50, 45, 22, 41, 21, 29 }, records.Select(r => r.Length));
            Assert.Equal(new[] { "VER010601", "13", "4", "1234567", "テスト，薬局 本店" }, Fields(records[0], 1, 5, 6, 7, 8));
            // 患者情報: code, name, birth date, insurer, card, 本人, 3割 of a 7割 insurance
            Assert.Equal(new[] { "1", "1", "山田　太郎", "19750401", "01130012", "1234", "5678", "1", "30", "70" }, Fields(records[1], 1, 2, 4, 6, 15, 17, 18, 19, 20, 21));
            // 処方箋情報: the code and its 受付番号, 一括送信, issue and dispensing dates, the clinic, the doctor
            Assert.Equal(new[] { "2", code, "1", "B", "20240705", "20240705", "1234567", "テスト医院", "医師　一郎" }, Fields(records[2], 1, 2, 3, 4, 5, 8, 13, 15, 25));
            // 用法: RP 1, 内服 by days, 7 days, 3 times a day, one drug
            Assert.Equal(new[] { "3", "1", "１日３回　毎食後", "2", "1", "7", "3", "1" }, Fields(records[3], 1, 2, 4, 9, 10, 11, 12, 14));
            // 薬品: the drug of RP 1 with its codes, 3 錠 a day at 14.5 yen, 1 a time
            Assert.Equal(new[] { "4", "1", "1", "1", "1149019F1560", "620098801", "ロキソニン錠６０ｍｇ", "3", "錠", "14.5", "1" }, Fields(records[4], 1, 2, 3, 4, 5, 6, 9, 17, 19, 25, 36));
            // 調剤録: 薬剤料 28, 薬剤調製料 24, 97 points, 290 yen to pay
            Assert.Equal(new[] { "5", "28", "24", "97", "290" }, Fields(records[5], 1, 2, 3, 13, 14));
            // 調剤録明細 of RP 1: 調製料 24 + 薬剤料 28 for 7 days
            Assert.Equal(new[] { "6", "1", "24", "28", "7", "52", "52" }, Fields(records[6], 1, 2, 3, 4, 5, 6, 8));
        }

        // Saving a reception on the reception list sends it through NsipsManager.Send to every
        // enabled target: nothing while NSIPS is off; the first send gives the reception its code
        // and goes out as 新規 (A), later ones as 更新 (U), each file under the first counter free.
        [Fact]
        public void SavedReceptionGoesOutAsNewThenAsUpdates()
        {
            var folder = Path.Combine(data.Dir, "NSIPS-save");
            var cfg = NsipsConfig(folder);
            using (var set = new ModelSetForEdit(Reception()))
            {
                var 受付 = set.患者List.Single().Children.Single();
                cfg.IsNsipsEnabled = false;
                new NsipsManager(cfg).Send(受付);
                Assert.Equal("", 受付.NsipsCode);
                Assert.False(Directory.Exists(folder));

                cfg.IsNsipsEnabled = true;
                var manager = new NsipsManager(cfg);
                manager.Send(受付);
                manager.Send(受付);
                manager.Send(受付);

                var code = 受付.NsipsCode;
                var dir = Path.Combine(folder, "SIPS1", "DATA");
                Assert.Equal(new[] { $"A{code}00000.txt", $"U{code}00000.txt", $"U{code}00001.txt" },
                    Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
                var text = Encoding.GetEncoding(932).GetString(File.ReadAllBytes(Path.Combine(dir, $"U{code}00001.txt")));
                Assert.Equal("U", text.Split(new[] { "\r\n" }, StringSplitOptions.None)[2].Split(',')[3]);
            }
        }

        // 患者情報: 患者負担率 is the share left by the insurance or, when lower, by a subsidy
        // (生活保護 leaves none), 保険給付率 the insurance's benefit alone; 枝番 goes as it is.
        [Theory]
        [InlineData("", "30")]
        [InlineData("54136015", "20")] // 指定難病, 2割
        [InlineData("12136016", "0")] // 生活保護
        public void PatientRecordTakesTheShareLeftByInsuranceAndSubsidy(string 公費負担者番号, string 患者負担率)
        {
            var ds = Reception();
            var hist = ds.RPPSTMHIST[0];
            hist.pbcpy1 = 公費負担者番号;
            hist.pbcrv1 = 公費負担者番号 == "" ? "" : "1234566";
            hist.eda = "01";
            using (var set = new ModelSetForEdit(ds))
            {
                var 受付 = set.患者List.Single().Children.Single();
                受付.NsipsCode = "002024070500001";
                var record = new NsipsMessage(NsipsConfig(""), Nsips更新区分.新規, 受付).Records.OfType<Nsips患者情報Record>().Single();

                Assert.Equal(new[] { 患者負担率, "70", "01" }, Fields(record.Text.TrimEnd().Split(','), 20, 21, 50));
            }
        }

        // The encodings of the file: Windows Shift_JIS keeps what code page 932 holds (the NEC
        // specials too), plain Shift_JIS only JIS X 0208 and printable ASCII, UTF-8 everything;
        // the rest becomes ■, and a decomposed kana is composed first.
        [Theory]
        [InlineData(NsipsEncodeMode.MS932, "亜①\tが■")]
        [InlineData(NsipsEncodeMode.SJIS, "亜■■が■")]
        [InlineData(NsipsEncodeMode.UTF8, "亜①\tが\U00020BB7")]
        public void EncodingKeepsWhatTheCodeHolds(NsipsEncodeMode mode, string expected)
        {
            var bytes = NsipsWriter.Encode("亜①\tか\u3099\U00020BB7", mode);

            Assert.Equal(expected, (mode == NsipsEncodeMode.UTF8 ? Encoding.UTF8 : Encoding.GetEncoding(932)).GetString(bytes));
        }

        /// <summary>
        /// A 3割 insured patient's reception of 2024-07-05 (a clinic's prescription of one drug for
        /// 7 days) in a data set of its own, as the reception list holds it.
        /// </summary>
        private static ReceptDataSet Reception()
        {
            var ds = new ReceptDataSet();
            ds.MEDMAS.AddMEDMASRow(1, "ﾃｽﾄｲｲﾝ", "テスト医院", "03-0000-0000", null, "東京都千代田区", "１－１", null, "13", "1", "1234567", "100-0001");
            var doc = ds.MEDDOC.NewMEDDOCRow();
            doc.ID = 1;
            doc.medcod = 1;
            doc.doccod = 1;
            doc.docknj = "医師　一郎";
            ds.MEDDOC.AddMEDDOCRow(doc);
            ModelTests.AddLine(ModelTests.AddReception(ds, 1, "R06/07/05"), 1, 7, "620098801", "ロキソニン錠６０ｍｇ", "3", "14.50");
            return ds;
        }

        /// <summary>The fields at the given 1-based indexes.</summary>
        private static string[] Fields(string[] record, params int[] at)
        {
            return at.Select(i => record[i - 1]).ToArray();
        }
    }
}
