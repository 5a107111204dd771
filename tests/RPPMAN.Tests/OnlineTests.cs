using System;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Moq;
using RPPMAN.Factories;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.Models.DispensingCSV;
using RPPMAN.Models.PrescriptionCSV;
using RPPMAN.Models.PrescriptionProtocol;
using RPPMAN.Models.PrescriptionXML;
using RPPMAN.Models.資格確認;
using RPPMAN.Providers;
using RPPMAN.ReceptDataSetTableAdapters;
using RPPMAN.Tests.Editing;
using RPPMAN.Tests.Online;
using RPPMAN.ViewModels;
using RPPMAN.ViewModels.Input.患者選択;
using RPPMAN.ViewModels.電子処方せん;
using RPPMAN.Views;
using RPPMAN.Views.Screens;
using Xunit;

namespace RPPMAN.Tests
{
    // The round trips point the process-wide DataDirectory at their own config, so they run
    // alone, after the tests that run in parallel.
    [CollectionDefinition("Online", DisableParallelization = true)]
    public class OnlineCollection
    {
    }

    // The round trips with the OQS stand-in (資格確認 and the 電子処方箋 messages) and the signing
    // module. The e-prescription jobs run on a copy of a first install's recept.mdb with the masters
    // of EditingData, from the reception the prescription is taken into; they start behind the
    // menu's checks, and the licence keeps refusing (OqsStub).
    [Collection("Online")]
    public class OnlineTests : IClassFixture<EditingData>, IDisposable
    {
        const string Organization = "1341234567";
        const string AccessCode = "4826391057";
        const string PrescriptionId = "7d1f7a52-3c4e-4b1a-9a7e-0b6f1c2d3e41";

        private readonly EditingData data;
        private readonly IConfig config = RPPCFG.Instance;

        public OnlineTests(EditingData data)
        {
            this.data = data;
        }

        public void Dispose()
        {
            RPPCFG.Instance = config;
        }

        static string DispensingDocument(string csv)
        {
            var encoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(csv));
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Document xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" id=\"Document\" xsi:noNamespaceSchemaLocation=\"ED.xsd\">"
                + "<DispensingManagement id=\"DispensingManagement\"><Version Value=\"EPD1.0\"/></DispensingManagement>"
                + $"<Dispensing id=\"Dispensing\"><DispensingDocument id=\"DispensingDocument\">{encoded}</DispensingDocument></Dispensing></Document>";
        }

        // 調剤結果登録 signs the dispensing XML through ESigService, which reaches the signing module
        // (here the stand-in found by its ProgId, as COM is missing) and hands back the signed XML.
        [Fact]
        public void DispensingIsSignedThroughTheSigningModule()
        {
            var signed = ESigService.SignDispensing(Organization, DispensingDocument("CJ1,\n5,20250110,\n"));

            Assert.Equal(ESigService.ReturnCode.OK, signed.ReturnCode);
            Assert.Equal(ResultItemLevel.None, signed.ResultList.Level());
            Assert.Contains("<DispensingSign>", signed.SignedXML);
            var verified = ESigService.VerifyPrescription(Organization, signed.SignedXML,
                new ESigService.VerifyOption { TargetSign = ESigService.SignKind.DispensingSign });
            Assert.Equal(ESigService.ReturnCode.OK, verified.ReturnCode);
        }

        // A document changed after signing fails verification, and the module's reason reaches
        // the caller through the parsed result list.
        [Fact]
        public void ChangedDocumentFailsVerification()
        {
            var signed = ESigService.SignDispensing(Organization, DispensingDocument("CJ1,\n5,20250110,\n")).SignedXML;
            var encoded = Convert.ToBase64String(Encoding.UTF8.GetBytes("CJ1,\n5,20250111,\n"));
            var changed = System.Text.RegularExpressions.Regex.Replace(signed,
                "(<DispensingDocument id=\"DispensingDocument\">)[^<]*", "${1}" + encoded);

            var verified = ESigService.VerifyPrescription(Organization, changed,
                new ESigService.VerifyOption { TargetSign = ESigService.SignKind.DispensingSign });

            Assert.Equal(ESigService.ReturnCode.Error, verified.ReturnCode);
            Assert.NotEqual(ESigService.VerifyReasonCode.NONE, Assert.Single(verified.VerifyResults).ReasonCode);
        }

        static CancellationToken Timeout() => new CancellationTokenSource(TimeSpan.FromSeconds(60)).Token;

        // Job: 資格確認 of a patient registered on 患者一覧画面 (F5, F1) and not yet confirmed. The card
        // is typed into 資格確認要求DialogViewModel, the stand-in answers from its register, and the
        // result is applied through 資格確認結果反映DialogViewModel and saved by the screen. The
        // dialogs are WPF and 資格確認患者選択DialogViewModel names WPF's CollectionViewSource, so the
        // test does what its OK does: the view models and the screen's I患者マスタ.
        [Fact]
        public async Task QualificationOfARegisteredPatientIsAppliedAndSaved()
        {
            using (var oqs = Start())
            {
                RPPCFG.Instance = EditingData.NewConfig();
                var screen = new 患者一覧画面();
                using (var driver = new ModalDriver())
                using (var form = new MainForm(screen))
                {
                    form.Show();
                    Application.DoEvents();
                    EditingTests.Press(EditingTests.Find<Control>(screen, "c患者DataGridView"), Keys.F5);
                    var edit = EditingTests.Find<Control>(screen, "患者編集Control1");
                    EditingTests.Find<TextBox>(edit, "フリガナTextBox").Text = "ﾔﾏﾀﾞ ﾀﾛｳ";
                    EditingTests.Find<TextBox>(edit, "氏名TextBox").Text = "山田 太郎";
                    EditingTests.Find<TextBox>(edit, "生年月日TextBox").Text = "S55/05/15";
                    EditingTests.Find<TextBox>(edit, "保険者番号TextBox").Text = "01130012";
                    EditingTests.Find<TextBox>(edit, "被保険者記号TextBox").Text = "1234";
                    EditingTests.Find<TextBox>(edit, "被保険者番号TextBox").Text = "5678";
                    EditingTests.Find<TextBox>(edit, "一部負担金の割合TextBox").Text = "3";
                    EditingTests.Press(EditingTests.Find<Control>(edit, "氏名TextBox"), Keys.F1);

                    var request = new 資格確認要求DialogViewModel(new StrongReferenceMessenger())
                    {
                        SearchInfo = new QualificationConfirmSearchInfo { QualificationConfirmationDate = DateTime.Today },
                        保険者番号 = "01130012", 記号 = "1234", 番号 = "5678", 枝番 = "00", 生年月日 = "S55/05/15",
                    };
                    request.CloseCommand.Execute(true);
                    // Sent off the screen's thread: Mono's WinForms context posts every continuation
                    // to the thread that first made one, here another test's.
                    var sent = Task.Run(() => 資格確認Request.SendAsync(RPPCFG.Instance, request.SearchInfo, Timeout()));
                    Assert.True(SpinWait.SpinUntil(() => sent.IsCompleted, 60000));
                    var res = await sent;
                    Assert.Equal(資格有効性.有効, res.Body.QualificationValidity);
                    Assert.Empty(Directory.GetFiles(oqs.RequestFolder));

                    var 患者 = ((I患者マスタ)screen).Items.Single(p => p.氏名 == "山田 太郎");
                    var apply = new 資格確認結果反映DialogViewModel(new StrongReferenceMessenger(), RPPCFG.Instance, null) { 患者 = 患者 };
                    apply.Set資格確認結果(res, new[] { Assert.Single(res.Body.ResultList) });
                    Assert.True(apply.HasDiff);
                    患者.Apply資格確認(apply.ApplyDiffList);
                    患者.Calc依存フィールド();
                    ((I患者マスタ)screen).SaveChanges();
                    Assert.True(driver.Unexpected.Count == 0, string.Join("\n", driver.Unexpected));
                }

                var table = new ReceptDataSet.PATMASDataTable();
                using (var adapter = new PATMASTableAdapter())
                    adapter.Fill(table);
                var row = Assert.Single(table);
                Assert.Equal(new object[] { "01130012", "1234･5678", "00", DateTime.Today, 1 },
                    new object[] { row.kennum, row.ntenum, row.eda, row.confirm_date, row.confirm_result });
            }
        }

        // A request the link application cannot read is answered with an .err line, which the
        // response turns into an abnormal-end header with the code and message.
        [Fact]
        public async Task UnreadableRequestComesBackAsErrorHeader()
        {
            using (var oqs = new OqsStub())
            {
                var search = new QualificationConfirmSearchInfo
                {
                    QualificationConfirmationDate = new DateTime(2025, 1, 10),
                    InsuredIdentificationNumber = "5678",
                    Birthdate = new DateTime(1980, 5, 15),
                };

                var res = await 資格確認Request.SendAsync(oqs.Config, search, Timeout());

                Assert.Equal(".err", res.FileInfo.Extension);
                Assert.Equal(処理結果区分.異常終了, res.Header.SegmentOfResult);
                Assert.Equal("EOQS0001", res.Header.ErrorCode.Code);
                Assert.Null(res.Body);
            }
        }

        // The other answers of 資格確認 as the program reads them: a card lost before the day, with
        // the person's newer qualification beside it (its reason of loss read from its code); no
        // one for a card; the limit certificate only with the patient's consent.
        [Fact]
        public async Task QualificationAnswersLossNoOneAndTheLimitCertificate()
        {
            using (var oqs = new OqsStub())
            {
                QualificationConfirmSearchInfo Search(string insurer, string symbol, string number, string branch, DateTime birth) => new QualificationConfirmSearchInfo
                {
                    QualificationConfirmationDate = new DateTime(2025, 1, 10),
                    InsurerNumber = insurer,
                    InsuredCardSymbol = symbol,
                    InsuredIdentificationNumber = number,
                    InsuredBranchNumber = branch,
                    Birthdate = birth,
                };

                var lost = (await 資格確認Request.SendAsync(oqs.Config, Search("  138057", "杉並", "12345", null, new DateTime(1955, 1, 1)), Timeout())).Body;
                Assert.Equal(資格有効性.無効_新しい資格あり, lost.QualificationValidity);
                Assert.Equal(new[] { false, true }, lost.ResultList.Select(r => r.IsValid));
                Assert.Equal(資格喪失事由.医療保険等の資格取得, lost.ResultList.First().ReasonOfLoss);
                Assert.Equal("06135678", lost.ResultList.Last().InsurerNumber);

                var none = (await 資格確認Request.SendAsync(oqs.Config, Search("01130012", "1234", "9999", "00", new DateTime(1980, 5, 15)), Timeout())).Body;
                Assert.Equal(資格有効性.該当資格なし, none.QualificationValidity);
                Assert.Empty(none.ResultList ?? System.Linq.Enumerable.Empty<ResultOfQualificationConfirmation>());

                var search = Search("01130012", "1234", "5678", "00", new DateTime(1980, 5, 15));
                Assert.Null(Assert.Single((await 資格確認Request.SendAsync(oqs.Config, search, Timeout())).Body.ResultList).LimitApplicationCertificateRelatedInfo);
                search.LimitApplicationCertificateRelatedConsFlg = 限度額適用認定証同意フラグ.同意;
                Assert.NotNull(Assert.Single((await 資格確認Request.SendAsync(oqs.Config, search, Timeout())).Body.ResultList).LimitApplicationCertificateRelatedInfo);
            }
        }

        // 処方せん受付: the access code and the patient's card fetch the prescription, whose
        // signature the signing module verifies.
        [Fact]
        public async Task PrescriptionAcceptRoundTrip()
        {
            using (var oqs = new OqsStub())
            {
                var person = Mock.Of<IPersonModelBase>(x => x.保険者番号 == "01130012" && x.被保険者記号 == "1234" && x.被保険者番号 == "5678" && x.枝番 == "00");

                var res = await 処方せん受付Request.SendAsync(oqs.Config, person, "4826391057", Timeout());

                Assert.Equal(ResultItemLevel.None, res.ResultList.Level());
                Assert.Equal("7d1f7a52-3c4e-4b1a-9a7e-0b6f1c2d3e41", res.MessageBody.PrescriptionId);
                var xml = PrescriptionXML.Parse(res.MessageBody.PrescriptionInfo);
                Assert.Equal(res.MessageBody.PrescriptionId, xml.Prescription.PrescriptionId);
                Assert.Contains("ロキソプロフェン", xml.Prescription.PrescriptionDocument);
                Assert.Equal(ESigService.ReturnCode.OK, PrescriptionXML.Verify(Organization, res.MessageBody.PrescriptionInfo).ReturnCode);
            }
        }

        // The service refuses an access code given with another person's card; the refusal is an
        // error in the response's result list, so nothing is imported.
        [Fact]
        public async Task AccessCodeOfAnotherPersonIsRefused()
        {
            using (var oqs = new OqsStub())
            {
                var person = Mock.Of<IPersonModelBase>(x => x.保険者番号 == "01130012" && x.被保険者記号 == "1234" && x.被保険者番号 == "5678" && x.枝番 == "01");

                var res = await 処方せん受付Request.SendAsync(oqs.Config, person, "4826391057", Timeout());

                Assert.Equal(ResultItemLevel.Error, res.ResultList.Level());
                Assert.Null(res.MessageBody.PrescriptionInfo);
            }
        }

        // Job: 電子処方箋 受付. The prescription fetched by its access code is stored (a row of
        // ElectronicPrescription, 調剤中, and its file), read into today's reception and saved,
        // and its row then points at the reception's prescription.
        [Fact]
        public async Task ReceivedPrescriptionIsStoredAndLinkedToItsReception()
        {
            using (var oqs = Start())
            {
                var paycode = await Receive(oqs);

                var row = Rows(oqs.Config).FindByPrescriptionId(PrescriptionId);
                Assert.Equal(new object[] { PrescriptionStatus.調剤中, AccessCode, new DateTime(2024, 4, 1), paycode }, new object[] { row.Status, row.AccessCode, row.IssueDate, row.StmByoinId });
                Assert.Equal(PrescriptionId, row.PrescriptionXML.Prescription.PrescriptionId);
                var byoin = Receptions.Load(1).RPPSTMBYOIN.Single(r => r.paycode == paycode);
                Assert.Equal("620098801", byoin.GetRPPSTMINFORows().Single().GetRPPSTMPHYRows().Single().knpplus.Substring(0, 9));
            }
        }

        // Job: 調剤結果登録 (the reception list's F5). The reception's dispensing is signed and sent as
        // a new result, whose id the service writes into the XML it returns, kept by the row and
        // the file; a second registration changes that result under its id (調剤結果変更).
        [Fact]
        public async Task DispensingResultIsRegisteredThenChanged()
        {
            using (var oqs = Start())
            {
                var paycode = await Receive(oqs);
                var rows = Rows(oqs.Config);
                var registerer = new 調剤結果Registerer(oqs.Config, rows, new DispensingCSVDrugCodeNameMapper());
                var 受付 = TodaysReception();

                Assert.True(registerer.HasRegisterTarget(受付));
                Assert.NotEqual(ResultItemLevel.Error, (await registerer.Register(受付, Timeout())).Level());
                var row = rows.FindByStmByoinId(paycode);
                Assert.Equal(PrescriptionStatus.調剤済, row.Status);
                Assert.Equal(row.DispensingResultId, row.DispensingXML.DispensingId);
                Assert.Equal(PrescriptionId, row.DispensingXML.Dispensing.ReferencePrescription.PrescriptionId);

                Assert.NotEqual(ResultItemLevel.Error, (await registerer.Register(受付, Timeout())).Level());
                Assert.Equal(row.DispensingResultId, rows.FindByStmByoinId(paycode).DispensingResultId);
            }
        }

        // Job: 重複投薬等チェック (the reception list's F9). The dialog's view model sends each of the
        // reception's prescriptions, the same clinic's data included; a drug whose registered
        // dispensing still lasts comes back as a 重複投薬 result.
        [Fact]
        public async Task DuplicateCheckFindsTheDrugStillInUse()
        {
            using (var oqs = Start())
            {
                await Receive(oqs);
                var mapper = new DispensingCSVDrugCodeNameMapper();
                await new 調剤結果Registerer(oqs.Config, Rows(oqs.Config), mapper).Register(TodaysReception(), Timeout());

                var vm = new 重複投薬チェックDialogViewModel(new StrongReferenceMessenger(), oqs.Config, mapper)
                {
                    受付 = TodaysReception(),
                    IsSameMedicalInstitutionAlert = true,
                };
                await ((IAsyncRelayCommand)vm.FetchCommand).ExecuteAsync(null);

                var result = Assert.Single(vm.CheckResultBody.CheckResultList);
                Assert.Equal("重複投薬", result.MessageCategory);
                Assert.Contains("ロキソ", result.PastPharmaceuticalName);
            }
        }

        // Job: the list of dispensed e-prescriptions (the 電子処方せん dialog). A search by
        // registration date first fetches the results registered in those days (リスト, then 取得
        // of each) and stores them, so a data folder that had none lists the prescription as
        // dispensed, with its result.
        [Fact]
        public async Task SearchByRegistrationDateFetchesTheRegisteredResults()
        {
            using (var oqs = Start())
            {
                await Receive(oqs);
                await new 調剤結果Registerer(oqs.Config, Rows(oqs.Config), new DispensingCSVDrugCodeNameMapper()).Register(TodaysReception(), Timeout());
                // Another terminal's data folder: no row, no result file.
                using (DbConnection conn = new ReceptConnectionFactory().Connect())
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "DELETE FROM ElectronicPrescription";
                    cmd.ExecuteNonQuery();
                }
                Directory.Delete(Path.Combine(Util.GetDataDirectory(), "調剤済電子処方せん"), true);

                var messenger = new StrongReferenceMessenger();
                var editData = new EditDataFactory();
                var vm = new 電子処方せんDialogViewModel(oqs.Config, messenger, Rows(oqs.Config),
                    () => new PrescriptionViewModel(messenger, null, editData, null, () => new ResultListDialogViewModel(messenger)));
                Assert.True(SpinWait.SpinUntil(() => !vm.Loading, 30000));
                Assert.Empty(vm.電子処方せんList);
                vm.RegisterDateRange.StartDate = DateTime.Today;
                vm.RegisterDateRange.EndDate = DateTime.Today;
                await ((IAsyncRelayCommand)vm.SearchCommand).ExecuteAsync(null);

                var item = Assert.Single(vm.電子処方せんList);
                Assert.Equal("調剤済", item.Status);
                Assert.Equal(PrescriptionId, item.Details.Single(d => d.Label == "処方せんID").Text);
                Assert.NotEmpty(item.Details.Single(d => d.Label == "調剤結果ID").Text);
            }
        }

        // A row command of the 電子処方せん dialog changes the local state only when the service
        // agrees: 受付取消 of the accepted prescription makes it 未受付 (取消成功); the same from a
        // row still showing it 調剤中 is refused (取消失敗) and leaves the row as it is.
        [Fact]
        public async Task CancelOfReceptionChangesTheRowOnlyWhenTheServiceAgrees()
        {
            using (var oqs = Start())
            {
                await Receive(oqs);
                var rows = Rows(oqs.Config);
                var stale = rows.FindByPrescriptionId(PrescriptionId);
                var messenger = new StrongReferenceMessenger();
                var titles = new System.Collections.Generic.List<string>();
                PrescriptionViewModel Row(IPrescriptionDBRow row)
                {
                    var vm = new PrescriptionViewModel(messenger, null, new EditDataFactory(), null, () => new ResultListDialogViewModel(messenger)) { Row = row };
                    messenger.Register<ShowChildScreenMessage<IResultListDialogViewModel>, string>(vm, vm.Token, (_, m) => titles.Add(m.ViewModel.Title));
                    return vm;
                }

                var current = Row(rows.FindByPrescriptionId(PrescriptionId));
                await ((IAsyncRelayCommand)current.受付取消Command).ExecuteAsync(null);
                Assert.Equal(PrescriptionStatus.未受付, rows.FindByPrescriptionId(PrescriptionId).Status);
                Assert.False(current.受付取消Command.CanExecute(null));

                await ((IAsyncRelayCommand)Row(stale).受付取消Command).ExecuteAsync(null);
                Assert.Equal(new[] { "取消成功", "取消失敗" }, titles);
                Assert.Equal(PrescriptionStatus.未受付, rows.FindByPrescriptionId(PrescriptionId).Status);
            }
        }

        /// <summary>
        /// The stand-in on copies of the fixture's databases, its config the program's own.
        /// </summary>
        private OqsStub Start()
        {
            var oqs = new OqsStub(data.Dir);
            RPPCFG.Instance = oqs.Config;
            return oqs;
        }

        private static PrescriptionDBRowFactory Rows(IConfig config)
        {
            return new PrescriptionDBRowFactory(config, new ReceptConnectionFactory(), new DirectoryProvider(), new EditDataFactory());
        }

        /// <summary>
        /// 処方せん受付 as the program joins it: the prescription fetched by its access code for the
        /// patient's new reception of today and stored (処方せん取込DialogViewModel.LoadResponse),
        /// its rows valid as the dialog lists them, then copied into the reception with its id,
        /// priced and saved, and the row attached (受付一覧画面). The patient and the clinic are
        /// those of ClaimTests.AddReceptions, with the prescription's doctor added. Returns the
        /// reception's prescription code (paycode).
        /// </summary>
        private static async Task<int> Receive(OqsStub oqs)
        {
            ClaimTests.AddReceptions();
            var doctors = new ReceptDataSet.MEDDOCDataTable();
            var doctor = doctors.NewMEDDOCRow();
            doctor.ID = 2;
            doctor.medcod = 1;
            doctor.doccod = 2;
            doctor.docknj = "手洲都　医師";
            doctor.docank = "ﾃｽﾄ ｲｼ";
            doctors.AddMEDDOCRow(doctor);
            using (var adapter = new MEDDOCTableAdapter())
                adapter.Update(doctors);

            var rows = Rows(oqs.Config);
            var ds = Receptions.Load(1);
            using (var set = new ModelSetForEdit(ds))
            {
                var 患者 = set.患者List.Single();
                var 受付 = 患者.NewChild();
                ((IPersonModelBase)受付).SetPersonData(患者);
                受付.調剤日 = DateTime.Today;
                var response = await 処方せん受付Request.SendAsync(oqs.Config, 受付, AccessCode, Timeout());
                Assert.True(response.ResultList.Level() == ResultItemLevel.None, string.Join("\n", response.ResultList.Select(x => x.Code + " " + x.Message)) + "|" + 受付.保険者番号 + "|" + 受付.被保険者記号 + "|" + 受付.被保険者番号 + "|" + 受付.枝番);
                var info = response.MessageBody.PrescriptionInfo;
                rows.FindByPrescriptionId(response.MessageBody.PrescriptionId).SavePrescription(AccessCode, info);
                var csv = PrescriptionCSV.Parse(PrescriptionXML.Parse(info).Prescription.PrescriptionDocument, 受付, new EditDataFactory());
                csv.EditData.電子処方せんID = response.MessageBody.PrescriptionId;
                Assert.All(PrescriptionTests.Items(csv).ToList(), item => Assert.False(item.HasErrors, item.GetType().Name));

                var imported = csv.EditData.同一内容で新規作成(受付);
                imported.電子処方せんID = csv.EditData.電子処方せんID;
                imported.薬価更新(受付.調剤日);
                受付.Calc依存フィールド();
                Receptions.Save(ds);
                rows.Attach(受付);
                return imported.DataRow.paycode;
            }
        }

        /// <summary>The patient's reception of today, as the reception list loads it.</summary>
        private static I受付 TodaysReception()
        {
            return new ModelSetForEdit(Receptions.Load(1)).患者List.Single().Children.Single(r => r.調剤日 == DateTime.Today);
        }
    }
}
