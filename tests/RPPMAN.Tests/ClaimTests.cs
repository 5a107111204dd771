using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using RPPMAN.Models;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetTableAdapters;
using RPPMAN.Records;
using RPPMAN.Views;
using Xunit;

namespace RPPMAN.Tests
{
    // The install folder with the sample masters, recept_master.mdb as the build made it and a
    // recept.mdb of the current schema (the DataSet tests' Jet/recept_current.mdb), as the claim
    // jobs find them. The tests begin behind the menu's checks (expiry, password, membership fee)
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
            File.Copy(Path.Combine(bin, "Jet", "recept_current.mdb"), Path.Combine(Dir, "recept.mdb"));
        }

        public void Dispose()
        {
            Directory.Delete(Dir, true);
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
            AddReceptions();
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
        }

        private static void AddReceptions()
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
            hist.info = new string('0', 40);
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
