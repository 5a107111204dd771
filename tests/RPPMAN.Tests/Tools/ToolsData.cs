using System;
using System.IO;
using System.Linq;
using RPPMAN.ReceptDataSetTableAdapters;

namespace RPPMAN.Tests.Tools
{
    /// <summary>
    /// The install folder's samples and the shipped recept.mdb taken through the migrations, as a
    /// first start leaves them, holding three receptions of one patient in July 2024 from one
    /// clinic, and one in April, for the statistics of the tools menu:
    ///   R06/07/05 ロキソニン錠60mg (a brand with generics) 3錠 7日 = 21, no お薬手帳 flag;
    ///   R06/07/12 カロナール錠300 (a generic) 6錠 14日 = 84, 薬剤服用歴 (手帳あり) flagged;
    ///   R06/07/19 カロナール錠300 3錠 14日 = 42, 薬剤名 (手帳なし) flagged.
    /// Their generic share is 126 / 147 = 85.71%. R06/04/10 ロキソニン錠60mg 3錠 7日 alone makes the
    /// share of February to April 0. In October カロナール 19999 and ロキソニン 5001 make 79.996%,
    /// beside a self-paid (no insurer) カロナール 1000.
    /// </summary>
    public sealed class ToolsData : IDisposable
    {
        public string Dir { get; }

        // The folder the tests before used, given back at the end (a test may read the settings
        // of the current folder without choosing one).
        private readonly string previousDir = Util.GetDataDirectory();

        public ToolsData()
        {
            Dir = Path.Combine(Path.GetTempPath(), "rppman-tools-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            var bin = AppDomain.CurrentDomain.BaseDirectory;
            foreach (var file in Directory.GetFiles(bin, "*.csv").Concat(Directory.GetFiles(bin, "*.DAT"))
                .Concat(new[] { Path.Combine(bin, "地域公費.xml"), Path.Combine(bin, "RPPCFG.txt") }))
                File.Copy(file, Path.Combine(Dir, Path.GetFileName(file)));
            foreach (var mdb in new[] { "recept.mdb", "recept_master.mdb" })
                File.Copy(Path.Combine(bin, "Install", mdb), Path.Combine(Dir, mdb));
            Use();
            OldMigration.Migrate(new Progress<ViewModels.ProgressInfo>());
            using (var migrator = new Migrator(new Progress<ViewModels.ProgressInfo>(), (message, icon) => { }))
                migrator.Run();
            AddReceptions();
        }

        /// <summary>Points the program's data folder here (the code joins names to it).</summary>
        public void Use()
        {
            Util.SetDataDirectory(Dir + "/");
        }

        public void Dispose()
        {
            Util.SetDataDirectory(previousDir);
            Directory.Delete(Dir, true);
        }

        // info: one character a flag; position 32 (index 31) is 薬剤服用歴, 35 (index 34) 薬剤名.
        private static string Info(int index)
        {
            var flags = new string('0', 40).ToCharArray();
            if (index >= 0)
                flags[index] = '1';
            return new string(flags);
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

            AddReception(ds, patient, 1, "R06/07/05", Info(-1), "620098801", "ロキソニン錠６０ｍｇ", "3", 7, "14.50", 0);
            AddReception(ds, patient, 2, "R06/07/12", Info(31), "620000033", "カロナール錠３００　３００ｍｇ", "6", 14, "7.90", 1);
            AddReception(ds, patient, 3, "R06/07/19", Info(34), "620000033", "カロナール錠３００　３００ｍｇ", "3", 14, "7.90", 1);
            AddReception(ds, patient, 4, "R06/04/10", Info(-1), "620098801", "ロキソニン錠６０ｍｇ", "3", 7, "14.50", 0);
            AddReception(ds, patient, 5, "R06/10/01", Info(-1), "620000033", "カロナール錠３００　３００ｍｇ", "19999", 1, "7.90", 1);
            AddReception(ds, patient, 6, "R06/10/02", Info(-1), "620098801", "ロキソニン錠６０ｍｇ", "5001", 1, "14.50", 0);
            AddReception(ds, patient, 7, "R06/10/03", Info(-1), "620000033", "カロナール錠３００　３００ｍｇ", "1000", 1, "7.90", 1, "");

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

        /// <summary>One reception of one prescription of one drug taken 毎食後 for some days.</summary>
        private static void AddReception(ReceptDataSet ds, ReceptDataSet.PATMASRow patient, int code, string day, string info,
            string knpplus, string yakname, string heft, int days, string yakcost, int kouflag, string kennum = null)
        {
            var hist = ds.RPPSTMHIST.NewRPPSTMHISTRow();
            hist.stmcode = code;
            hist.stmday = day;
            hist.patcod = 1;
            hist.patknj = patient.patknj;
            hist.patank = patient.patank;
            hist.patbdy = patient.patbdy;
            hist.patsex = patient.patsex;
            hist.kennum = kennum ?? patient.kennum;
            hist.ntenum = patient.ntenum;
            hist.ntekbn = patient.ntekbn;
            hist.payrte1 = patient.payrte1;
            hist.payrte2 = patient.payrte2;
            hist.pbcpy1 = hist.pbcpy2 = hist.pbcpy3 = hist.pbcpy4 = "";
            hist.pbcrv1 = hist.pbcrv2 = hist.pbcrv3 = hist.pbcrv4 = "";
            hist.info = info;
            ds.RPPSTMHIST.AddRPPSTMHISTRow(hist);
            var byoin = ds.RPPSTMBYOIN.NewRPPSTMBYOINRow();
            byoin.paycode = code;
            byoin.RPPSTMHISTRow = hist;
            byoin.b_patcod = 1;
            byoin.medcode = 1;
            byoin.doccode = 1;
            byoin.medname = "テスト医院";
            byoin.docname = "医師　一郎";
            byoin.outdate = day;
            ds.RPPSTMBYOIN.AddRPPSTMBYOINRow(byoin);
            var rx = ds.RPPSTMINFO.NewRPPSTMINFORow();
            rx.infocode = code;
            rx.RPPSTMBYOINRow = byoin;
            rx.i_patcod = 1;
            rx.days = days;
            rx.zain = "----";
            rx.takemode = "内服";
            rx.taketimes = "１日３回";
            rx.taketime = "毎食後";
            ds.RPPSTMINFO.AddRPPSTMINFORow(rx);
            var phy = ds.RPPSTMPHY.NewRPPSTMPHYRow();
            phy.phycode = code;
            phy.RPPSTMINFORow = rx;
            phy.p_patcod = 1;
            phy.knpplus = knpplus;
            phy.yakname = yakname;
            phy.heft = heft;
            phy.yakcost = yakcost;
            phy.yakrate = 1;
            phy.yakunit = "錠";
            phy.kouflag = kouflag;
            ds.RPPSTMPHY.AddRPPSTMPHYRow(phy);
        }
    }
}
