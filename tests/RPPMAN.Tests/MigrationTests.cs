using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Windows.Forms;
using RPPMAN.Factories;
using RPPMAN.ViewModels;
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
            var install = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Install");
            foreach (var mdb in new[] { "recept.mdb", "recept_master.mdb" })
                File.Copy(Path.Combine(install, mdb), Path.Combine(dataDir, mdb));
            // As Util.SetDataDirectory sets it: a folder ending in "\".
            AppDomain.CurrentDomain.SetData("DataDirectory", dataDir + "\\");
        }

        public void Dispose()
        {
            Directory.Delete(dataDir, true);
        }

        // The debug window's migration panel: Up of one version applies it alone and records it,
        // Status tells applied from pending, Down with no version reverts the newest applied one,
        // and an unknown version is refused with a message.
        [Fact]
        public void DebugPanelAppliesAndRevertsOneVersion()
        {
            using (var migrator = NewMigrator())
            {
                migrator.Up("20221101000000");
                migrator.Status();
            }
            Assert.Contains("up   20221101000000 CreateReturnReceipt", messages);
            Assert.Contains("down 20250509114842 AddPbcpayateToPersonTables", messages);
            Assert.Superset(new HashSet<string> { "ID", "調剤年月", "検索番号", "患者ID", "保険者番号" }, Columns("ReturnReceipt"));

            messages.Clear();
            icons.Clear();
            using (var migrator = NewMigrator())
            {
                migrator.Down("");
                migrator.Up("19990101000000");
                migrator.Status();
            }
            Assert.ThrowsAny<DbException>(() => Columns("ReturnReceipt"));
            Assert.Contains("down 20221101000000 CreateReturnReceipt", messages);
            Assert.Contains("19990101000000 の変更履歴はありません。", messages);
            Assert.Equal(MessageBoxIcon.Error, icons[messages.IndexOf("19990101000000 の変更履歴はありません。")]);
        }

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

        private class Progress : IProgress<ProgressInfo>
        {
            public void Report(ProgressInfo value)
            {
            }
        }
    }
}
