using System;
using System.IO;
using RPPMAN.ViewModels;

namespace RPPMAN.Tests
{
    /// <summary>
    /// recept.mdb as a first start leaves it: the database the program ships (schema version 0,
    /// beside the tests in Install/) taken through OldMigration.Migrate and Migrator.Run in the
    /// folder Migrated/ beside them, once a run, and copied into the data folders of the tests that
    /// want the current schema. The migration points the process-wide DataDirectory at that folder for its time, so
    /// it is made from tests of the DataDirectory collection.
    /// </summary>
    internal static class MigratedDatabase
    {
        private static readonly Lazy<string> s_path = new Lazy<string>(Migrate);

        public static void CopyTo(string dir)
        {
            File.Copy(s_path.Value, Path.Combine(dir, "recept.mdb"));
        }

        private static string Migrate()
        {
            var bin = AppDomain.CurrentDomain.BaseDirectory;
            var dir = Path.Combine(bin, "Migrated");
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            foreach (var mdb in new[] { "recept.mdb", "recept_master.mdb" })
                File.Copy(Path.Combine(bin, "Install", mdb), Path.Combine(dir, mdb));
            File.Copy(Path.Combine(bin, "RPPCFG.txt"), Path.Combine(dir, "RPPCFG.txt"));
            var previous = AppDomain.CurrentDomain.GetData("DataDirectory");
            Util.SetDataDirectory(dir + "/");
            try
            {
                OldMigration.Migrate(new Progress<ProgressInfo>());
                using (var migrator = new Migrator(new Progress<ProgressInfo>(), (message, icon) => { }))
                    migrator.Run();
            }
            finally
            {
                AppDomain.CurrentDomain.SetData("DataDirectory", previous);
            }
            return Path.Combine(dir, "recept.mdb");
        }
    }
}
