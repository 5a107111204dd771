using System;
using System.Linq;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.PrescriptionCSV;
using RPPMAN.Models;
using RPPMAN.Models.PrescriptionCSV;
using RPPMAN.ReceptDataSetTableAdapters;
using RPPMAN.Tests.Editing;
using RPPMAN.Tests.Online;
using RPPMAN.ViewModels.Input.処方せん取込;
using Xunit;

namespace RPPMAN.Tests
{
    // 処方せん取込: the prescription CSV of the 院外処方箋 2次元シンボル (JAHIS) read by PrescriptionCSV
    // into its edit data, as 処方せん取込DialogViewModel reads the QR text, and copied into a
    // reception as the reception list does when the dialog closes with OK. The dialog's view
    // model names WPF types in its signatures, so it does not load here; the tests start after
    // it. The data folder is a first install's (EditingData).
    [Collection("DataDirectory")]
    public class PrescriptionTests : IClassFixture<EditingData>, IDisposable
    {
        private readonly IConfig config;

        // A clinic's prescription for the patient of ClaimTests.AddReceptions: カロナール錠３００ 2錠
        // a day, 14 days, issued 2024-07-05 (in 和暦 as 5060705).
        internal const string Csv =
            "JAHIS10\r\n" +
            "1,1,1234567,13,テスト医院\r\n" +
            "5,,ｲｼ ｲﾁﾛｳ,医師　一郎\r\n" +
            "11,,山田　太郎,ﾔﾏﾀﾞ ﾀﾛｳ\r\n" +
            "12,1\r\n" +
            "13,3500401\r\n" +
            "21,1\r\n" +
            "22,01130012\r\n" +
            "23,1234,5678,1,\r\n" +
            "51,5060705\r\n" +
            "101,1,1,,14\r\n" +
            "111,1,1,,1日2回朝夕食後,2\r\n" +
            "201,1,1,1,2,620000033,カロナール錠３００,2,1,錠\r\n";

        public PrescriptionTests(EditingData data)
        {
            data.Use();
            config = RPPCFG.Instance;
            RPPCFG.Instance = EditingData.NewConfig();
        }

        public void Dispose()
        {
            RPPCFG.Instance = config;
        }

        // Job: 処方せん取込. The CSV read against the patient's new reception finds the patient, the
        // clinic and the doctor (MEDMAS/MEDDOC) and the drug in the master, so every row the
        // dialog lists is valid and OK may be pressed; copied into the reception and priced as of
        // its 調剤日, it is saved with it as its prescription, line and drug.
        [Fact]
        public void ImportedPrescriptionIsSavedWithTheReception()
        {
            ClaimTests.AddReceptions();
            var ds = Receptions.Load(1);
            using (var set = new ModelSetForEdit(ds))
            {
                var 受付 = set.患者List.Single().NewChild();
                受付.調剤日 = new DateTime(2024, 7, 19);
                var csv = PrescriptionCSV.Parse(Csv, 受付, new EditDataFactory());
                Assert.False(csv.HasErrors, csv.ErrorText);
                Assert.All(Items(csv), item => Assert.False(item.HasErrors, item.GetType().Name));

                var imported = csv.EditData.同一内容で新規作成(受付);
                imported.薬価更新(受付.調剤日);
                受付.Calc依存フィールド();
                Receptions.Save(ds);
            }

            var saved = Receptions.Load(1);
            var byoin = saved.RPPSTMHIST.Single(r => r.stmday == "R06/07/19").GetRPPSTMBYOINRows().Single();
            Assert.Equal(new object[] { 1, 1, "R06/07/05" }, new object[] { byoin.medcode, byoin.doccode, byoin.outdate });
            var info = byoin.GetRPPSTMINFORows().Single();
            var phy = info.GetRPPSTMPHYRows().Single();
            Assert.Equal(new object[] { 14, "１日２回", "朝夕食後" }, new object[] { info.days, info.taketimes, info.taketime });
            Assert.Equal(new object[] { "620000033", 2m, 7.9m, "錠" }, new object[] { phy.knpplus.Substring(0, 9), decimal.Parse(phy.heft), decimal.Parse(phy.yakcost), phy.yakunit });
        }

        /// <summary>
        /// The rows 処方せん取込DialogViewModel lists for a prescription: the patient, the
        /// prescription (no reception was taken today), then each line and its drugs.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<I処方せんItemViewModel> Items(IPrescriptionCSV csv)
        {
            var messenger = new StrongReferenceMessenger();
            yield return new 患者ViewModel(csv, null, null, messenger);
            yield return new 処方せんViewModel(csv, null, new I処方せん[0], messenger);
            foreach (var 剤 in csv.剤List)
            {
                yield return new 剤ViewModel(剤, null, messenger);
                foreach (var 薬品 in 剤.薬品情報List)
                    yield return new 薬品ViewModel(薬品, null, messenger);
            }
        }
    }
}
