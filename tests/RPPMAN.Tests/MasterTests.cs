using System;
using System.IO;
using System.Linq;
using System.Text;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using Xunit;

namespace RPPMAN.Tests
{
    // The install folder as Startup.CopyMasterFiles leaves it in the data folder: the sample masters
    // of 002_RPPMAN/install that the build copied beside the tests, recept_master.mdb as the build
    // made it, and a migrated recept.mdb (MigratedDatabase) for the masters that read the
    // pharmacy's own rows. The masters keep what they load for the whole process, so
    // every test class that reads them must use these same files.
    public class MasterData : IDisposable
    {
        public string Dir { get; }

        public MasterData()
        {
            Dir = Path.Combine(Path.GetTempPath(), "rppman-masters-" + Guid.NewGuid().ToString("N"));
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
    }

    [Collection("DataDirectory")]
    public class MasterTests : IClassFixture<MasterData>, IDisposable
    {
        private readonly MasterData data;
        private readonly IConfig config;

        public MasterTests(MasterData data)
        {
            this.data = data;
            // The loaders join the file name to the folder, so the folder ends in a separator.
            AppDomain.CurrentDomain.SetData("DataDirectory", data.Dir + "/");
            // The sample RPPCFG.txt of a new install.
            config = RPPCFG.Instance;
            RPPCFG.Instance = new RPPCFG();
        }

        public void Dispose()
        {
            RPPCFG.Instance = config;
        }

        // 調剤行為マスター: the file of the revision in force on the dispensing date answers, so
        // 調剤基本料１ is 42 points before the 2024-06 revision and 45 after it.
        [Fact]
        public void DispensingActMasterAnswersFromTheRevisionOfTheDate()
        {
            Assert.Equal(42, C調剤行為マスター.FromCode(調剤基本料コード.調剤基本料１, new DateTime(2024, 5, 31)).Get点数());
            Assert.Equal(45, C調剤行為マスター.FromCode(調剤基本料コード.調剤基本料１, new DateTime(2024, 6, 1)).Get点数());
            Assert.Equal(40, C調剤行為マスター.FromCode(調剤基本料コード.調剤基本料, 改定.H24_04).Get点数());
            Assert.Null(C調剤行為マスター.FromCode(調剤基本料コード.特別調剤基本料Ａ, new DateTime(2024, 5, 31)));
        }

        // 薬剤調製料 and 調剤管理料 by dosage form and days: the row whose range holds the quantity,
        // the per-day step of the older 調剤料 (5 points a day up to 7, then 4), a form without a row
        // of its own takes the form-free row, and no quantity is no fee (the split-dispensing
        // difference of a first split).
        [Fact]
        public void PreparationAndManagementFeesFollowFormAndDays()
        {
            var h28 = new DateTime(2016, 6, 1);
            var r6 = new DateTime(2024, 7, 1);
            Assert.Equal(47, C調剤行為マスター.Get薬剤調製料(剤形コード.内服, 10, h28));
            Assert.Equal(47, C調剤行為マスター.Get薬剤調製料(剤形コード.内服, 10, new DateTime(2019, 1, 1)));
            Assert.Equal(24, C調剤行為マスター.Get薬剤調製料(剤形コード.内服, 56, r6));
            Assert.Equal(0, C調剤行為マスター.Get薬剤調製料(剤形コード.内服, 0, r6));
            Assert.Equal(50, C調剤行為マスター.Get調剤管理料(剤形コード.内服, 15, r6));
            Assert.Equal(4, C調剤行為マスター.Get調剤管理料(剤形コード.屯服, 3, r6));
            Assert.Equal(420001810, C調剤行為マスター.Get調剤行為_薬剤調製料(剤形コード.内服, 7, r6).調剤行為コード);
        }

        // Add-ons: a % add-on takes its points from the base item it belongs to, a deduction is
        // negative, and the 一包化加算 steps by 7 days.
        [Fact]
        public void AddOnsTakeTheirPointsFromTheirBase()
        {
            var r6 = new DateTime(2024, 7, 1);
            I調剤行為マスター 時間外 = C調剤行為マスター.FromCode(調剤基本料加算コード.時間外加算_調剤基本料, r6);
            Assert.Equal(45, 時間外.Get点数(1));
            var 減算 = C調剤行為マスター.FromCode(調剤基本料加算コード.調剤基本料減算_後発医薬品減算, r6);
            Assert.Equal(-5, 減算.Get点数());
            Assert.Equal('減', 減算.GetGradeMark());
            Assert.Equal(68, C調剤行為マスター.FromCode(加算料コード.外来服薬支援料２_４２日分以下, r6).Get点数(14));
            Assert.Contains(C調剤行為マスター.FromCode(調剤基本料コード.調剤基本料１, r6).子List, x => x.調剤行為コード == (int)調剤基本料加算コード.地域支援体制加算１);
        }

        // The 薬学管理料 screens name their fees: the name is the master code, so the revision's row
        // answers with its points (R06: 服薬管理指導料１ 45, ２ for a patient not back within 3
        // months 59), and 調剤管理料 carries its add-ons.
        [Fact]
        public void NamedPharmacyManagementFeesAreFoundInTheMaster()
        {
            var r6 = new DateTime(2024, 7, 1);
            var 手帳あり = C調剤行為マスター.FromCode(薬学管理料コード._3月以内処方箋あり, r6);
            Assert.Equal(440012010, 手帳あり.調剤行為コード);
            Assert.Equal(45, 手帳あり.Get点数());
            Assert.Equal(59, C調剤行為マスター.FromCode(薬学管理料コード._3月以内処方箋以外, r6).Get点数());
            Assert.Contains(C調剤行為マスター.FromCode(薬学管理料コード.調剤管理料, r6).子List, x => x.調剤行為コード == (int)薬学管理料コード._医療情報取得加算１);
        }

        // Startup.CheckFiles relies on a failed load of 調剤行為マスター surfacing as
        // TypeInitializationException: run it in an AppDomain of its own over an empty folder.
        [Fact]
        public void DispensingActMasterFailsAsTypeInitialization()
        {
            var empty = Directory.CreateDirectory(Path.Combine(data.Dir, "empty")).FullName;
            var domain = AppDomain.CreateDomain("masters-empty", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData("DataDirectory", empty + "/");
                domain.DoCallBack(LookUpBaseFee);
                Assert.Equal(typeof(TypeInitializationException).FullName, domain.GetData("result"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void LookUpBaseFee()
        {
            try
            {
                C調剤行為マスター.FromCode(調剤基本料コード.調剤基本料１, DateTime.Today);
                AppDomain.CurrentDomain.SetData("result", "loaded");
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("result", e.GetType().FullName);
            }
        }

        // 医薬品マスター, and through it 一般名処方マスタ (by 一般名コード) and 後発品有無 (by 薬価基準コード).
        [Fact]
        public void DrugMasterAnswersByCodeWithGenericNameAndAvailability()
        {
            var date = new DateTime(2024, 7, 1);
            var drug = C医薬品マスター.FromCode(620098801, date);
            Assert.Equal("ロキソニン錠６０ｍｇ", drug.漢字名称);
            Assert.Equal(14.50m, drug.Get金額(date));
            Assert.Equal("1149019F1560", drug.薬価基準コード.ToString());
            Assert.Equal("ロキソプロフェンＮａ錠６０ｍｇ", drug.一般名.名称);
            Assert.Equal(1, C医薬品マスター.FromKnpplus("6200000330", date).後発品);
            Assert.Equal("2", C後発品有無マスター.Get後発品有無("1149019F1560", date));
            Assert.Null(C後発品有無マスター.Get後発品有無("1149019F1560", new DateTime(2018, 3, 31)));
            Assert.Equal(new[] { "1149019F1560" }, YJMap.ReceptCodeToYJCodes(620098801));
        }

        // 特定器材マスター: the device of the file, and the 針折れ防止型 code that the loader makes
        // from it when the file has only the older code.
        [Fact]
        public void DeviceMasterAnswersByCode()
        {
            Assert.Equal(17.00m, C特定器材マスター.FromCode(710010093).新又は現金額);
            Assert.Equal("万年筆型注入器用注射針（針折れ防止型）", C特定器材マスター.FromCode(710010094).漢字名称);
        }

        // 相互作用: a pair of the file answers from both drugs (the loader adds the reverse), by
        // 基金コード and by the ingredient part of the 薬価基準コード.
        [Fact]
        public void InteractionMasterAnswersBothWays()
        {
            Assert.Contains(C相互作用マスター.From基金コード(620098801), x => x.基金コード2 == 613330003);
            Assert.Contains(C相互作用マスター.From基金コード(613330003), x => x.基金コード2 == 620098801);
            Assert.Contains(C相互作用マスター.From厚生省コード先頭(new C薬価基準コード("3332001F1016")), x => x.厚生省コード2先頭 == "1180107");
        }

        // 指導文 of V3_SIDOU.DAT by the ingredient code, an untagged line continuing the field before
        // it, and the tablet's looks of yak_code.csv.
        [Fact]
        public void GuidanceAndShapeMastersAnswerByPriceCode()
        {
            var 指導文 = C指導文マスター.From薬価基準コード(-1, "1149019F1560");
            Assert.Equal("ロキソプロフェンナトリウム水和物", 指導文.成分名);
            Assert.Equal("なるべく空腹時をさけて服用してください。\n{妊娠中の方は医師に伝えてください。}", 指導文.注意);
            Assert.Equal("淡紅色", C薬品形状マスター.FromCode("1149019F1560").色);
        }

        // 地域公費.xml: a subsidy by prefecture and 法別番号, and the default for an unknown one.
        [Fact]
        public void RegionalSubsidyAnswersByPrefectureAndLaw()
        {
            var 乳幼児 = C地域公費.Get(都道府県コード.東京都, (法別番号Types)88);
            Assert.True(乳幼児.Is乳幼児);
            Assert.Equal(0m, 乳幼児.負担割合);
            Assert.Equal("default", C地域公費.Get(都道府県コード.東京都, (法別番号Types)89).Name);
        }

        // 一般名処方マスタ keeps codes of 7 characters and more; one shorter than 9 is looked up as
        // it stands (it used to be cut to 9 characters, which killed the loader's thread and left
        // every lookup waiting). Own files, so in an AppDomain of its own.
        [Fact]
        public void GenericNameMasterKeepsCodesShorterThanNine()
        {
            var dir = Directory.CreateDirectory(Path.Combine(data.Dir, "ippan")).FullName;
            var sjis = Encoding.GetEncoding("Shift_JIS");
            File.WriteAllText(Path.Combine(dir, "一般名処方マスタ.csv"),
                "区分,一般名コード,一般名処方の標準的な記載,成分名,規格,同一剤形・規格内の最低薬価,備考\r\n" +
                "内用薬,1149019F,【般】ロキソプロフェンＮａ錠,ロキソプロフェンナトリウム水和物,,,\r\n", sjis);
            File.WriteAllText(Path.Combine(dir, "例外コード品目対照表.csv"),
                "区分,一般名コード,一般名処方の標準的な記載,成分名,規格,薬価,備考,薬価基準収載医薬品コード\r\n", sjis);
            var domain = AppDomain.CreateDomain("masters-ippan", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData("DataDirectory", dir + "/");
                domain.DoCallBack(LookUpShortGenericCode);
                Assert.Equal("ロキソプロフェンＮａ錠", domain.GetData("result"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void LookUpShortGenericCode()
        {
            AppDomain.CurrentDomain.SetData("result", C一般名処方マスタ.From薬価基準コード("1149019F")?.名称);
        }
    }
}
