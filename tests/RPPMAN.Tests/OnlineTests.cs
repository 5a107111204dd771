using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Moq;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models.PrescriptionProtocol;
using RPPMAN.Models.PrescriptionXML;
using RPPMAN.Models.資格確認;
using RPPMAN.Tests.Online;
using Xunit;

namespace RPPMAN.Tests
{
    // The round trips point the process-wide DataDirectory at their own config, so they run
    // alone, after the tests that run in parallel.
    [CollectionDefinition("Online", DisableParallelization = true)]
    public class OnlineCollection
    {
    }

    [Collection("Online")]
    public class OnlineTests
    {
        const string Organization = "1341234567";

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

        // 資格確認: the request file goes to the link application's folder, the stand-in answers
        // from its register, and the result is read back into the program's classes.
        [Fact]
        public async Task QualificationRoundTrip()
        {
            using (var oqs = new OqsStub())
            {
                var search = new QualificationConfirmSearchInfo
                {
                    QualificationConfirmationDate = new DateTime(2025, 1, 10),
                    InsurerNumber = "01130012",
                    InsuredCardSymbol = "1234",
                    InsuredIdentificationNumber = "5678",
                    InsuredBranchNumber = "00",
                    Birthdate = new DateTime(1980, 5, 15),
                };

                var res = await 資格確認Request.SendAsync(oqs.Config, search, Timeout());

                Assert.Equal(資格有効性.有効, res.Body.QualificationValidity);
                var result = Assert.Single(res.Body.ResultList);
                Assert.Equal("山田　太郎", result.Name);
                Assert.Equal(new DateTime(2025, 1, 10), result.資格確認日);
                Assert.True(result.IsValid);
                Assert.Empty(Directory.GetFiles(oqs.RequestFolder));
                Assert.Equal(oqs.ResultFolder, res.FileInfo.DirectoryName);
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
    }
}
