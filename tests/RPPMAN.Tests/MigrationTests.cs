using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.Factories;
using RPPMAN.ReceptDataSetTableAdapters;
using RPPMAN.ViewModels;
using RPPMAN.ViewModels.Debug;
using Xunit;

namespace RPPMAN.Tests
{
    // The migrations on the databases the program ships (002_RPPMAN/install, made by the build):
    // each test works on copies of them in a data directory of its own, as Startup.CopyDataFile
    // and CopyMasterFiles leave them on a first install. The tests start behind Startup's checks
    // and call the migration code itself.
    [Collection("DataDirectory")]
    public class MigrationTests : IDisposable
    {
        private readonly string dataDir;
        private readonly List<string> messages = new List<string>();
        private readonly List<MessageBoxIcon> icons = new List<MessageBoxIcon>();

        public MigrationTests()
        {
            dataDir = Path.Combine(Path.GetTempPath(), "rppman-migration-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataDir);
            var bin = AppDomain.CurrentDomain.BaseDirectory;
            foreach (var mdb in new[] { "recept.mdb", "recept_master.mdb" })
                File.Copy(Path.Combine(bin, "Install", mdb), Path.Combine(dataDir, mdb));
            File.Copy(Path.Combine(bin, "RPPCFG.txt"), Path.Combine(dataDir, "RPPCFG.txt"));
            // The code joins file names to the folder, so it ends in a separator.
            Util.SetDataDirectory(dataDir + "/");
        }

        public void Dispose()
        {
            Directory.Delete(dataDir, true);
        }

        // A first install: OldMigration.Migrate takes the shipped recept.mdb (schema version 0)
        // through its 42 steps and Migrator.Run through the newer ones, after which every table and
        // column that the table adapters and the program's SQL name is there.
        [Fact]
        public void FirstStartMigratesTheShippedDatabaseToTheSchemaTheCodeUses()
        {
            OldMigration.Migrate(new Progress());
            using (var migrator = NewMigrator())
                migrator.Run();

            Assert.Empty(messages);
            foreach (var table in Expected)
                Assert.Superset(new HashSet<string>(table.Value.Split(' ')), Columns(table.Key));
            var data = Fill();
            Assert.Single(data.PRINT.Where(r => r.REPORT_TYPE == "LRN" && r.PRINT_ID == 2.1));
            Assert.NotNull(data.PRINTER.FindByreport_type("LFB"));
            Assert.Equal("内    服", data.ZAIMAS.Select("bun_1 = 1 AND bun_3 = '0'").Cast<ReceptDataSet.ZAIMASRow>().Single().zaikei);
            Assert.Equal(new object[] { 42 }, Values("SELECT version FROM SCHEMA_INFO"));
            Assert.Equal(new object[] { "20220401000000", "20221101000000", "20230126000000", "20230126000001", "20230401000000", "20230401000001", "20240601000000", "20241001000000", "20250509114842" },
                Values("SELECT version FROM SCHEMA_MIGRATIONS ORDER BY version"));
        }

        // A later start applies nothing again (most steps would fail if they ran twice), and a
        // version that no class of this program knows, left by a newer RPPMAN, is warned about.
        [Fact]
        public void LaterStartAppliesNothingAndWarnsOfANewerDatabase()
        {
            OldMigration.Migrate(new Progress());
            using (var migrator = NewMigrator())
                migrator.Run();
            using (DbConnection conn = new ReceptConnectionFactory().Connect())
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "INSERT INTO SCHEMA_MIGRATIONS (version) VALUES (?)";
                var p = cmd.CreateParameter();
                p.Value = "29991231000000";
                cmd.Parameters.Add(p);
                cmd.ExecuteNonQuery();
            }

            OldMigration.Migrate(new Progress());
            using (var migrator = NewMigrator())
                migrator.Run();

            Assert.Equal(MessageBoxIcon.Exclamation, Assert.Single(icons));
            Assert.StartsWith("データベース構造が本バージョンより新しいRPPMANによって更新されています。", messages[0]);
            Assert.Equal(new object[] { 42 }, Values("SELECT version FROM SCHEMA_INFO"));
        }

        // The debug window's migration panel: Up of one version applies it alone and records it,
        // Status tells applied from pending, Down with no version reverts the newest applied one,
        // and an unknown version is refused with a message; all of it goes to the panel's log.
        [Fact]
        public void DebugPanelAppliesAndRevertsOneVersion()
        {
            var panel = new MigrationControlViewModel(new WeakReferenceMessenger());
            panel.Version = "20221101000000";
            panel.UpCommand.Execute(null);
            panel.StatusCommand.Execute(null);

            Assert.Contains(":up   20221101000000 CreateReturnReceipt\r\n", panel.Log);
            Assert.Contains(":down 20250509114842 AddPbcpayateToPersonTables\r\n", panel.Log);
            Assert.Superset(new HashSet<string> { "ID", "調剤年月", "検索番号", "患者ID", "保険者番号" }, Columns("ReturnReceipt"));

            panel.ClearLogCommand.Execute(null);
            panel.Version = "";
            panel.DownCommand.Execute(null);
            panel.Version = "19990101000000";
            panel.UpCommand.Execute(null);
            panel.StatusCommand.Execute(null);

            Assert.ThrowsAny<DbException>(() => Columns("ReturnReceipt"));
            Assert.Contains(":down 20221101000000 CreateReturnReceipt\r\n", panel.Log);
            Assert.Contains(MessageBoxIcon.Error + ":19990101000000 の変更履歴はありません。\r\n", panel.Log);
        }

        /// <summary>
        /// The columns that the table adapters and the program's SQL read and write, by table (and
        /// the saved query RPPALL).
        /// </summary>
        private static readonly Dictionary<string, string> Expected = new Dictionary<string, string>
        {
            ["PATMAS"] = "patcod patank patknj patbdy patsex pattel patad1 patad2 kennum knpnam ntenum ntekbn payrte1 payrte2 ctynum oldnum pbcpy1 pbcrv1 pbcbab limday mfkchk inflev ropayrte skpayrte grpcod papcod mermo patgrp yprint sabun pbcpy2 pbcpy3 pbcpy4 pbcrv2 pbcrv3 pbcrv4 tokki 一部負担金区分 多数回該当 Comment 高齢者負担割合確認済 先発品印字 eda confirm_date confirm_result 減免割合 減免区分 減免金額 pbcpayrte1 pbcpayrte2 pbcpayrte3 pbcpayrte4",
            ["RPPSTMHIST"] = "stmcode stmday yakpaychk tenc tenchk yakpay info houmax sidomax hounisu timfg manual hutan dpaychk pbchk patcod printfg patank patknj patbdy patsex pattel patad1 patad2 kennum knpnam ntenum ntekbn payrte1 payrte2 pbcpy1 pbcrv1 pbcbab limday mfkchk inflev ropayrte skpayrte grpcod papcod patgrp split pbcpy2 pbcpy3 pbcpy4 pbcrv2 pbcrv3 pbcrv4 tokki collected_amount 一部負担金区分 多数回該当 時間加算日時 先発理由code 先発理由text eda nsips_code 減免割合 減免区分 減免金額 pbcpayrte1 pbcpayrte2 pbcpayrte3 pbcpayrte4",
            ["RPPSTMBYOIN"] = "paycode r_stmcode b_patcod medcode doccode medname docname outdate chkfg_1 指示種別 分割回 分割指示回数 後発品変更不可 疑義照会結果",
            ["RPPSTMINFO"] = "infocode r_paycode i_patcod chkk1 chkk2 days hoken_only jikan join_prev keyi mermo part1 part2 print_memo seizai_days taketime taketimes tokei tukinuketen 全体日数 zain takemode",
            ["RPPSTMPHY"] = "phycode r_infocode p_patcod knpplus yakname heft yakcost yakrate yakrule yakunit kouflag sidcode itacode kouhatu_code is_ippan ippanname",
            ["RPPSTMTEKIYOU"] = "id stmcode comment",
            ["MEDMAS"] = "medcod medank medknj telnum faxnum medad1 medad2 medmem prefcode kindcode orgcode 郵便番号",
            ["MEDDOC"] = "ID medcod doccod docank docknj deleted_at 診療科コード 診療科名",
            ["KOUMODE"] = "year_month enabled",
            ["ZAIMAS"] = "ID bun_1 bun_2 bun_3 zaikei search_1 search_2 bikou kaisi_pos",
            ["PRINT"] = "REPORT_TYPE PRINT_ID SPACE_SIZE FONT_SIZE PRINT_SETTING PRINT_DATA",
            ["PRINTER"] = "report_type",
            ["PILSUB"] = "knpplus yakname pilcol piltyp pilcod pilpak",
            ["V3SIDSUB"] = "code ingredient handbook effect sse sideeffect interaction instruction patcod",
            ["自己負担限度額"] = "id 年月 patcod 金額",
            ["他病院負担額"] = "id 日付 patcod 国公費金額 患者負担金額",
            ["ReturnReceipt"] = "ID 調剤年月 患者ID 検索番号 医療機関都道府県コード 医療機関点数表コード 医療機関コード 医療機関名称 保険者番号",
            ["ReturnReason"] = "ReturnReceiptID 返戻事由コード 返戻理由 補足事項",
            ["ElectronicPrescription"] = "Id Status AccessCode PrescriptionId DispensingResultId StmByoinId IssueDate DispensingDate RegisteredAt",
            ["YAKSUB20"] = "knpplus manyvol yakname yakcost yakrate yakrule yakflag yakunit sidcode itacode image_path",
            ["Y_rate"] = "knpplus rate",
            ["RPPUSECNT"] = "ID cnt",
            ["RPPALL"] = "patcod patknj yakname heft yakcost yakrate yakunit knpplus days stmday phycode",
        };

        private Migrator NewMigrator()
        {
            return new Migrator(new Progress(), (message, icon) => { messages.Add(message); icons.Add(icon); });
        }

        /// <summary>The column names of a table or view; throws when it does not exist.</summary>
        private static HashSet<string> Columns(string table)
        {
            using (DbConnection conn = new ReceptConnectionFactory().Connect())
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT * FROM " + table + " WHERE 1 = 0";
                using (var reader = cmd.ExecuteReader())
                {
                    var names = new HashSet<string>();
                    for (int i = 0; i < reader.FieldCount; i++)
                        names.Add(reader.GetName(i));
                    return names;
                }
            }
        }

        /// <summary>Every table of the DataSet, each filled by its table adapter.</summary>
        private static ReceptDataSet Fill()
        {
            var data = new ReceptDataSet();
            data.EnforceConstraints = false;
            new PATMASTableAdapter().Fill(data.PATMAS);
            new RPPSTMHISTTableAdapter().Fill(data.RPPSTMHIST);
            new RPPSTMBYOINTableAdapter().Fill(data.RPPSTMBYOIN);
            new RPPSTMINFOTableAdapter().Fill(data.RPPSTMINFO);
            new RPPSTMPHYTableAdapter().Fill(data.RPPSTMPHY);
            new RPPSTMTEKIYOUTableAdapter().Fill(data.RPPSTMTEKIYOU);
            new MEDMASTableAdapter().Fill(data.MEDMAS);
            new MEDDOCTableAdapter().Fill(data.MEDDOC);
            new KOUMODETableAdapter().Fill(data.KOUMODE);
            new ZAIMASTableAdapter().Fill(data.ZAIMAS);
            new PRINTTableAdapter().Fill(data.PRINT);
            new PRINTERTableAdapter().Fill(data.PRINTER);
            new PILSUBTableAdapter().Fill(data.PILSUB);
            new V3SIDSUBTableAdapter().Fill(data.V3SIDSUB);
            new 自己負担限度額TableAdapter().Fill(data.自己負担限度額);
            new 他病院負担額TableAdapter().Fill(data.他病院負担額);
            new ReturnReceiptTableAdapter().Fill(data.ReturnReceipt);
            new ReturnReasonTableAdapter().Fill(data.ReturnReason);
            new ElectronicPrescriptionTableAdapter().Fill(data.ElectronicPrescription);
            data.EnforceConstraints = true;
            return data;
        }

        /// <summary>The first column of every row of a query.</summary>
        private static List<object> Values(string sql)
        {
            var values = new List<object>();
            using (DbConnection conn = new ReceptConnectionFactory().Connect())
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = sql;
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        values.Add(reader.GetValue(0));
                }
            }
            return values;
        }

        private class Progress : IProgress<ProgressInfo>
        {
            public void Report(ProgressInfo value)
            {
            }
        }
    }
}
