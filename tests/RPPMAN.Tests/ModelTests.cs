using System;
using System.IO;
using System.Linq;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using Xunit;

namespace RPPMAN.Tests
{
    // Receptions put into a ReceptDataSet and loaded into the model sets, computed by the present
    // calculation classes over the sample masters the build ships (調剤行為マスター2024.csv,
    // 医薬品マスター2024.csv) and a first install's RPPCFG.txt (調剤基本料１). The expected points are
    // worked out from the 調剤報酬点数表 of the 令和6年度 revision (令和6年6月1日施行).
    [Collection("DataDirectory")]
    public class ModelTests : IDisposable
    {
        private readonly string dir;
        private readonly IConfig config;

        public ModelTests()
        {
            dir = Path.Combine(Path.GetTempPath(), "rppman-model-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var bin = AppDomain.CurrentDomain.BaseDirectory;
            foreach (var file in Directory.GetFiles(bin, "*.csv").Concat(Directory.GetFiles(bin, "*.DAT"))
                .Concat(new[] { Path.Combine(bin, "地域公費.xml"), Path.Combine(bin, "RPPCFG.txt") }))
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            File.Copy(Path.Combine(bin, "Install", "recept_master.mdb"), Path.Combine(dir, "recept_master.mdb"));
            MigratedDatabase.CopyTo(dir);
            AppDomain.CurrentDomain.SetData("DataDirectory", dir + "/");
            config = RPPCFG.Instance;
            RPPCFG.Instance = new RPPCFG();
        }

        public void Dispose()
        {
            RPPCFG.Instance = config;
            Directory.Delete(dir, true);
        }

        // One reception, two internal-medicine lines taken at the same times (毎食後, 14 and 7
        // days), 調剤管理料 recorded, a 3割 insured patient:
        //   調剤基本料１                                        45
        //   薬剤調製料 内服薬, 1剤 (same 服用時点 = one 剤)       24
        //   調剤管理料 内服薬 8日分以上14日分以下                28
        //   薬剤料 ロキソニン錠60mg 14.50円×3錠=43.5円 → 4点×14 56
        //          カロナール錠300 7.90円×2錠=15.8円 → 2点×7    14
        //   合計 167点 = 1,670円, 3割 501円 → 10円未満四捨五入 500円
        [Fact]
        public void ReceptionComputesPointsAndCopayment()
        {
            var ds = new ReceptDataSet();
            var hist = AddReception(ds, 1, "R06/07/05");
            AddLine(AddLine(hist, 1, 14, "620098801", "ロキソニン錠６０ｍｇ", "3", "14.50"), 2, 7, "620000033", "カロナール錠３００", "2", "7.90");

            using (var set = new ModelSetForEdit(ds))
            {
                var 受付 = set.患者List.Single().Children.Single();
                var 計算 = 受付.全点数計算;
                Assert.Equal(45, 計算.調剤基本料_基本点);
                Assert.Equal(24, 計算.薬剤調製料_基本点);
                Assert.Equal(28, 計算.薬学管理料);
                Assert.Equal(70, 計算.薬剤料);
                Assert.Equal(167, 計算.合計);
                Assert.Equal(501, 受付.患者負担金額計算.患者負担金額_1円単位);
                Assert.Equal(500, 受付.患者負担金額計算.患者負担金額_10円単位);
            }
        }

        // 高額療養費: a 70歳未満 patient whose claim carries 多低 (24, 低所得 多数回該当) pays up to
        // 24,600 yen. 1,000円×3錠 → 300点×28 = 8,400点 of drugs; 3割 of the 8,498点 is 25,494 yen, above
        // that cap (and under the 35,400 yen of a first 低所得 month).
        [Fact]
        public void RepeatCaseLowIncomePatientPaysUpToItsCap()
        {
            var ds = new ReceptDataSet();
            var hist = AddReception(ds, 1, "R06/07/05");
            AddLine(hist.GetRPPSTMBYOINRows().Single(), 1, 28, "999000011", "自家登録薬", "3", "1000.00").GetRPPSTMPHYRows().Single().yakrule = 0;
            hist.tokki = "24";

            using (var set = new ModelSetForEdit(ds))
            {
                var 受付 = set.患者List.Single().Children.Single();
                Assert.Equal(24600, 受付.患者負担金額計算.患者負担金額_1円単位);
            }
        }

        // 薬剤調製料 注1: a psychotropic adds 8 points to the dispensing (向精神薬加算). A drug the
        // drug master does not hold is read by its stored class (yakrule 3: 向).
        //   45 + 24 + 4 (調剤管理料 7日分以下) + 8 + 薬剤料 10円×1錠 → 1点×7 = 88点
        [Fact]
        public void PsychotropicDrugAddsItsAddition()
        {
            var ds = new ReceptDataSet();
            var hist = AddReception(ds, 1, "R06/07/05");
            var info = AddLine(hist.GetRPPSTMBYOINRows().Single(), 1, 7, "999000011", "自家登録薬", "1", "10.00");
            info.GetRPPSTMPHYRows().Single().yakrule = 3;

            using (var set = new ModelSetForEdit(ds))
            {
                var 受付 = set.患者List.Single().Children.Single();
                var 調剤 = 受付.Get全調剤().Single();
                Assert.Equal(new[] { 8 }, 調剤.全点数計算.加算料List_算定分.Select(加算 => 加算.点数));
                Assert.Equal(88, 受付.全点数計算.合計);
            }
        }

        // 重複投薬・相互作用等防止加算 (place 22) needs its comment (摘要): without one the reception
        // warns; a 後発医薬品 count (place 110) needs none.
        [Fact]
        public void DuplicateMedicationAdditionWithoutItsCommentWarns()
        {
            var ds = new ReceptDataSet();
            var hist = AddLine(AddReception(ds, 1, "R06/07/05"), 1, 14, "620098801", "ロキソニン錠６０ｍｇ", "3", "14.50");
            hist.info = hist.info.Substring(0, 22) + "1" + hist.info.Substring(23);
            var other = AddLine(AddReception(ds, 2, "R06/07/12"), 2, 14, "620098801", "ロキソニン錠６０ｍｇ", "3", "14.50");
            other.info = other.info.PadRight(110, '0') + "1";

            using (var set = new ModelSetForEdit(ds))
            {
                var 受付 = set.患者List.Single().Children;
                Assert.Equal("重複投薬・相互作用等防止加算に必要な摘要がありません", 受付[0].GetWarningText());
                Assert.Equal("", 受付[1].GetWarningText());
            }
        }

        // 患者負担金額編集 of a reception lists the month's amounts paid at other clinics by its own
        // patient, and an entry deleted and a new one added there are saved together.
        [Fact]
        public void OtherClinicAmountsOfThePatientAreDeletedAndAdded()
        {
            var ds = new ReceptDataSet();
            AddLine(AddReception(ds, 1, "R06/07/05"), 1, 14, "620098801", "ロキソニン錠６０ｍｇ", "3", "14.50");
            var second = ds.PATMAS.NewPATMASRow();
            second.patcod = 2;
            ds.PATMAS.AddPATMASRow(second);
            foreach (var patient in ds.PATMAS)
            {
                var paid = ds.他病院負担額.New他病院負担額Row();
                paid.id = patient.patcod;
                paid.日付 = new DateTime(2024, 7, 10);
                paid.PATMASRow = patient;
                paid.国公費金額 = 100;
                ds.他病院負担額.Add他病院負担額Row(paid);
            }
            ds.AcceptChanges();

            using (var set = new ModelSetForEdit(ds))
            {
                var 受付 = set.患者List.First().Children.Single();
                var vm = new ViewModels.Input.患者負担金額編集.患者負担金額編集ViewModel(new CommunityToolkit.Mvvm.Messaging.StrongReferenceMessenger()) { IsUIValid = () => true };
                vm.LoadFromModel(受付);
                Assert.Equal(new[] { "C受付負担額Item", "C他病院負担額Item", "C新規負担額Item" }, vm.負担額List.Select(item => item.GetType().Name));
                vm.Selected負担額Index = 1;
                vm.DeleteCommand.Execute(null);
                vm.Selected負担額Index = 1;
                vm.日付 = new DateTime(2024, 7, 20);
                vm.国公費負担金額 = 200;
                vm.UpdateCommand.Execute(null);
                vm.SaveToModel(受付);
            }
            Assert.Equal(System.Data.DataRowState.Deleted, ds.他病院負担額.Rows[0].RowState);
            var added = ds.他病院負担額.Single(row => row.RowState == System.Data.DataRowState.Added);
            Assert.Equal(new[] { 1, 200 }, new[] { added.PATMASRow.patcod, added.国公費金額 });
        }

        // The claim's model set registers one 処方 for the same line in a patient's receptions of
        // the month (the statement lists it once); the editing set keeps each line its own.
        [Fact]
        public void CalcSetSharesTheSameLineEditSetDoesNot()
        {
            var ds = new ReceptDataSet();
            AddLine(AddReception(ds, 1, "R06/07/05"), 1, 14, "620098801", "ロキソニン錠６０ｍｇ", "3", "14.50");
            AddLine(AddReception(ds, 2, "R06/07/19"), 2, 14, "620098801", "ロキソニン錠６０ｍｇ", "3", "14.50");

            using (var calc = new ModelSetForCalc(ds.Copy() as ReceptDataSet))
            {
                var 処方 = calc.患者List.Single().Children.Select(受付 => 受付.Get全調剤().Single().処方).ToList();
                Assert.Same(処方[0], 処方[1]);
                Assert.Equal(2, 処方[0].調剤List.Count);
            }
            using (var edit = new ModelSetForEdit(ds))
            {
                var 処方 = edit.患者List.Single().Children.Select(受付 => 受付.Get全調剤().Single().処方).ToList();
                Assert.NotSame(処方[0], 処方[1]);
            }
        }

        // Rows added under a model's row become its children (that is how NewChild answers), a
        // deleted row drops its model, and a new patient row joins the patient list.
        [Fact]
        public void ModelTreeFollowsItsRows()
        {
            var ds = new ReceptDataSet();
            AddLine(AddReception(ds, 1, "R06/07/05"), 1, 14, "620098801", "ロキソニン錠６０ｍｇ", "3", "14.50");

            using (var set = new ModelSetForEdit(ds))
            {
                var 患者 = set.患者List.Single();
                var 受付 = 患者.NewChild();
                Assert.Same(受付, 患者.Children.Last());
                Assert.Equal(ds.RPPSTMHIST.Max(row => row.stmcode), 受付.ID);
                var 処方せん = 受付.NewChild();
                Assert.Same(受付, 処方せん.処方せん受付);

                処方せん.Delete();
                Assert.Empty(受付.Children);
                受付.Delete();
                Assert.Single(患者.Children);

                var patient = ds.PATMAS.NewPATMASRow();
                patient.patcod = 2;
                ds.PATMAS.AddPATMASRow(patient);
                Assert.Equal(2, set.患者List.Last().ID);
            }
        }

        internal static ReceptDataSet.RPPSTMHISTRow AddReception(ReceptDataSet ds, int stmcode, string stmday)
        {
            var patient = ds.PATMAS.FindBypatcod(1);
            if (patient == null)
            {
                patient = ds.PATMAS.NewPATMASRow();
                patient.patcod = 1;
                patient.patknj = "山田　太郎";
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
            }
            var hist = ds.RPPSTMHIST.NewRPPSTMHISTRow();
            hist.stmcode = stmcode;
            hist.stmday = stmday;
            hist.patcod = 1;
            foreach (var column in new[] { "patknj", "patbdy", "patsex", "kennum", "ntenum", "ntekbn", "payrte1", "payrte2",
                "pbcpy1", "pbcpy2", "pbcpy3", "pbcpy4", "pbcrv1", "pbcrv2", "pbcrv3", "pbcrv4" })
                hist[column] = patient[column];
            // info holds one count a 薬学管理料Types place: 調剤管理料 (place 20) recorded once
            hist.info = new string('0', 20) + "1" + new string('0', 19);
            ds.RPPSTMHIST.AddRPPSTMHISTRow(hist);
            var byoin = ds.RPPSTMBYOIN.NewRPPSTMBYOINRow();
            byoin.paycode = stmcode;
            byoin.RPPSTMHISTRow = hist;
            byoin.medcode = 1;
            byoin.doccode = 1;
            byoin.medname = "テスト医院";
            byoin.docname = "医師　一郎";
            byoin.outdate = stmday;
            ds.RPPSTMBYOIN.AddRPPSTMBYOINRow(byoin);
            return hist;
        }

        internal static ReceptDataSet.RPPSTMHISTRow AddLine(ReceptDataSet.RPPSTMHISTRow hist, int code, int days, string knpplus, string name, string heft, string yakcost)
        {
            AddLine(hist.GetRPPSTMBYOINRows().Single(), code, days, knpplus, name, heft, yakcost);
            return hist;
        }

        /// <summary>
        /// An internal-medicine line (毎食後, 1日3回) of one drug.
        /// </summary>
        private static ReceptDataSet.RPPSTMINFORow AddLine(ReceptDataSet.RPPSTMBYOINRow byoin, int code, int days, string knpplus, string name, string heft, string yakcost)
        {
            var ds = (ReceptDataSet)byoin.Table.DataSet;
            var info = ds.RPPSTMINFO.NewRPPSTMINFORow();
            info.infocode = code;
            info.RPPSTMBYOINRow = byoin;
            info.days = days;
            info.zain = "1---";
            info.takemode = "内服";
            info.taketimes = "１日３回";
            info.taketime = "毎食後";
            ds.RPPSTMINFO.AddRPPSTMINFORow(info);
            var phy = ds.RPPSTMPHY.NewRPPSTMPHYRow();
            phy.phycode = code;
            phy.RPPSTMINFORow = info;
            phy.knpplus = knpplus;
            phy.yakname = name;
            phy.heft = heft;
            phy.yakcost = yakcost;
            phy.yakrate = 1;
            phy.yakunit = "錠";
            ds.RPPSTMPHY.AddRPPSTMPHYRow(phy);
            return info;
        }
    }
}
