using System;
using System.Linq;
using System.Windows.Forms;
using CommunityToolkit.Mvvm.Messaging;
using Moq;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.PrescriptionCSV;
using RPPMAN.Models;
using RPPMAN.Models.PrescriptionCSV;
using RPPMAN.Tests.Editing;
using RPPMAN.ViewModels.Input.処方せん取込;
using RPPMAN.Views;
using RPPMAN.Views.Screens;
using Xunit;

namespace RPPMAN.Tests
{
    // 処方せん取込: the prescription CSV of the 院外処方箋 2次元シンボル (JAHIS) read by PrescriptionCSV
    // into its edit data, as 処方せん取込DialogViewModel reads the QR text, and made into a
    // reception as the patient list does when the dialog closes with OK. The dialog's view
    // model names WPF types in its signatures, so it does not load here; the tests start after
    // it. The data folder is a first install's (EditingData).
    [Collection("DataDirectory")]
    public class PrescriptionTests : IClassFixture<PrescriptionData>, IDisposable
    {
        private readonly IConfig config;

        // A prescription of the clinic of ClaimTests.AddReceptions for its patient: カロナール錠３００
        // 2錠 a day, 14 days, issued 2024-07-05 (in 和暦 as 5060705).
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

        public PrescriptionTests(PrescriptionData data)
        {
            data.Editing.Use();
            config = RPPCFG.Instance;
            RPPCFG.Instance = EditingData.NewConfig();
        }

        public void Dispose()
        {
            RPPCFG.Instance = config;
        }

        // Job: 処方せん取込 from the patient list (F3). The CSV, with a second drug, read against
        // 患者一覧画面's patients as the dialog reads it, finds the patient, the clinic, the doctor
        // and the drugs, so every row the dialog lists is valid and OK may be pressed; then
        // 受付一覧画面.Create受付From makes and saves today's reception of it, the first of a split in
        // three (63) saved as a 分割指示, and the patient's 受付一覧画面 opened again (F1) shows it
        // with its prescription, both drugs and its points.
        [Fact]
        public void ImportedPrescriptionIsSavedWithTheReception()
        {
            using (var driver = new ModalDriver())
            {
                var patients = new 患者一覧画面();
                using (var form = new MainForm(patients))
                {
                    form.Show();
                    Application.DoEvents();
                    var csv = PrescriptionCSV.Parse(Csv.Replace("51,", "63,3,1\r\n51,") + "201,1,2,1,2,620098801,ロキソニン錠６０ｍｇ,3,1,錠\r\n", ((ViewModels.Input.患者選択.I患者マスタ)patients).Items, new EditDataFactory());
                    Assert.False(csv.HasErrors, csv.ErrorText);
                    Assert.All(Items(csv), item => Assert.False(item.HasErrors, item.GetType().Name));
                    using (var screen = new 受付一覧画面())
                        screen.Create受付From(csv.EditData);
                    Assert.Equal(new object[] { 1 }, Db.Query("SELECT 指示種別 FROM RPPSTMBYOIN WHERE 分割指示回数 = 3 AND 分割回 = 1"));
                    // The 用法 read as 朝夕食後 keeps the table's own wording for the code.
                    Assert.Equal("朝夕食後服用", Cコード化用法.FromCode(Enums.用法コード.朝夕食後).使用時期);

                    EditingTests.Find<TextBox>(patients, "searchTextBox").Text = "ﾔﾏﾀﾞ";
                    var grid = EditingTests.Find<DataGridView>(patients, "c患者DataGridView");
                    EditingTests.SelectPatient(grid, 1);
                    driver.Then<MainForm>(child =>
                    {
                        var list = EditingTests.Find<DataGridView>(child, "dataGridView1");
                        Assert.Equal(new[] { "交付日 R06/07/05 テスト医院 医師　一郎", "処方 1) 内服 １日２回　朝夕食後 14日", "薬品 ｶﾛﾅｰﾙ錠300 300mg 2錠", "薬品 ﾛｷｿﾆﾝ錠60mg 3錠" },
                            list.Rows.Cast<DataGridViewRow>().Skip(1).Take(4).Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => ((string)c.FormattedValue).Trim())).Trim()));
                        // 7.9 x 2 + 14.5 x 3 = 59.3 yen a day is 6 points, for 14 days.
                        Assert.Equal("84点", EditingTests.Find<Label>(child, "label薬剤料").Text);
                        child.DialogResult = DialogResult.Cancel;
                    });
                    EditingTests.Press(grid, Keys.F1);
                    Assert.True(driver.Unexpected.Count == 0, string.Join("\n", driver.Unexpected));
                    Assert.Equal(0, driver.Pending);
                }
            }
        }

        // The parser: a line it cannot read (an unknown record, a date that is none) is an error
        // of that line and the others load, a date in either notation; a text that does not open
        // with a JAHIS or SJ version stops after its first line (not a prescription).
        [Fact]
        public void ParserKeepsTheLinesItReadsAndStopsAtAForeignHeader()
        {
            var csv = PrescriptionCSV.Parse("JAHIS10\r\n99,1\r\n13,19750401\r\n51,R060705\r\n" + Csv.Substring(Csv.IndexOf("101,")), new EditDataFactory());

            Assert.Equal(new[] { "2行目", "4行目" }, csv.ErrorText.Split('\n').Select(line => line.Split(' ')[0]));
            Assert.Equal(new DateTime(1975, 4, 1), csv.患者生年月日);
            Assert.Equal(DateTime.MinValue, csv.処方せん交付年月日);
            Assert.Equal("620000033", csv.剤List.Single().薬品情報List.Single().薬品コード);

            var other = PrescriptionCSV.Parse("QRCODE01\r\n" + Csv, new EditDataFactory());
            Assert.False(other.Records.OfType<ModelInterfaces.PrescriptionCSV.Records.IVersionRecord>().Single().Is処方せん);
            Assert.Single(other.Records);
            Assert.False(other.HasErrors);
        }

        // The prescription row of the dialog: the clinic and the doctor must be found, and a
        // refill (64) must say which use it is, which a split record (63) does.
        [Theory]
        [InlineData("", "", "")]
        [InlineData("64,3\r\n", "", "リフィル処方せんです\n何回目の使用か入力してください")]
        [InlineData("64,3\r\n63,3,2\r\n", "", "")]
        [InlineData("", "1,1,7654321,13,別の医院\r\n", "医療機関を選択してください|医師を選択してください")]
        public void PrescriptionRowNeedsClinicDoctorAndTheUseOfARefill(string extra, string clinic, string error)
        {
            var text = Csv.Replace("51,", extra + "51,");
            if (clinic != "")
                text = text.Replace("1,1,1234567,13,テスト医院\r\n", clinic);
            var row = new 処方せんViewModel(PrescriptionCSV.Parse(text, (System.Collections.Generic.IEnumerable<I患者>)null, new EditDataFactory()), null, new I処方せん[0], new StrongReferenceMessenger());

            var errors = new[] { "医療機関", "医師", "処方せん" }.SelectMany(name => row.GetErrors(name).Cast<string>());
            Assert.Equal(error, string.Join("|", errors));
        }

        // From the patient list the patient is found by the card, then the birth date, the name
        // and the kana, each narrowing what the ones before left (or skipped when it would leave
        // none): one patient must remain, found by two of them at least.
        [Theory]
        [InlineData("太郎 花子", "山田　太郎")] // the card finds both, the birth date the one
        [InlineData("太郎 太郎", null)] // two alike
        [InlineData("一郎", null)] // the birth date alone
        public void PatientIsFoundByTwoOfCardBirthDateAndName(string patients, string found)
        {
            var list = patients.Split(' ').Select(name => Patient(name)).ToList();

            var csv = PrescriptionCSV.Parse(Csv, list, new EditDataFactory());

            Assert.Equal(found, csv.EditData.処方せん受付.患者?.氏名);
        }

        private static I患者 Patient(string name)
        {
            switch (name)
            {
                case "太郎":
                    return Mock.Of<I患者>(p => p.保険者番号 == "01130012" && p.被保険者記号 == "１２３４" && p.被保険者番号 == "5678" && p.生年月日 == new DateTime(1975, 4, 1) && p.氏名 == "山田　太郎" && p.フリガナ == "ﾔﾏﾀﾞ ﾀﾛｳ");
                case "花子":
                    return Mock.Of<I患者>(p => p.保険者番号 == "01130012" && p.被保険者記号 == "1234" && p.被保険者番号 == "5678" && p.生年月日 == new DateTime(1982, 3, 10) && p.氏名 == "山田　花子" && p.フリガナ == "ﾔﾏﾀﾞ ﾊﾅｺ");
                default:
                    return Mock.Of<I患者>(p => p.保険者番号 == "06130011" && p.被保険者記号 == "12" && p.被保険者番号 == "345" && p.生年月日 == new DateTime(1975, 4, 1) && p.氏名 == "佐藤　一郎" && p.フリガナ == "ｻﾄｳ ｲﾁﾛｳ");
            }
        }

        /// <summary>
        /// The rows 処方せん取込DialogViewModel lists for a prescription: the patient, the
        /// prescription (no reception was taken today), then each line and its drugs.
        /// </summary>
        internal static System.Collections.Generic.IEnumerable<I処方せんItemViewModel> Items(IPrescriptionCSV csv)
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

    /// <summary>
    /// A first install's data folder (EditingData) holding the receptions of
    /// ClaimTests.AddReceptions: a patient, a clinic with its doctor, a reception of July 2024.
    /// </summary>
    public sealed class PrescriptionData : IDisposable
    {
        public EditingData Editing { get; } = new EditingData();

        public PrescriptionData()
        {
            ClaimTests.AddReceptions();
        }

        public void Dispose()
        {
            Editing.Dispose();
        }
    }
}
