using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RPPMAN.ViewModels;

namespace RPPMAN
{
    /// <summary>
    /// 新形式のデータベース変更履歴(Migration)を適用する。
    /// プログラム中のMigrationクラスをVersion順に並べ、適用済みのVersionをSCHEMA_MIGRATIONSに記録する。
    /// OldMigration.Migrateの後に動かすこと。
    /// </summary>
    internal class Migrator : IDisposable
    {
        private readonly IProgress<ProgressInfo> m_progress;
        private readonly MigrateShowMessage m_showMessage;
        private readonly OleDbConnection m_conn;

        /// <summary>
        /// Every Migration class of the program, in ascending Version order.
        /// </summary>
        private readonly List<Migration> m_migrations;

        internal Migrator(IProgress<ProgressInfo> progress, MigrateShowMessage showMessage)
        {
            m_progress = progress;
            m_showMessage = showMessage;
            m_migrations = FindMigrations();
            m_conn = new OleDbConnection(Properties.Settings.Default.ReceptConnectionString);
            m_conn.Open();
            if (!IsTableExist("SCHEMA_MIGRATIONS")) {
                Execute("CREATE TABLE SCHEMA_MIGRATIONS (version varchar(14) NOT NULL, PRIMARY KEY (version))");
            }
        }

        /// <summary>
        /// Applies every migration not yet applied, oldest first. A failure is thrown to the caller
        /// and the versions applied before it stay recorded, so the next run starts with it.
        /// </summary>
        internal void Run()
        {
            var applied = AppliedVersions();
            if (applied.Any(version => !m_migrations.Any(m => m.Version == version))) {
                m_showMessage("データベース構造が本バージョンより新しいRPPMANによって更新されています。\n新バージョンで追加された項目などは本バージョンでは考慮されないため、このままデータ登録などの操作を行うと不整合が発生する恐れがあります。",
                    MessageBoxIcon.Exclamation);
            }
            var pending = m_migrations.Where(m => !applied.Contains(m.Version)).ToList();
            for (int i = 0; i < pending.Count; i++) {
                m_progress.Report(new ProgressInfo("データベースの更新 " + pending[i].Version, i, pending.Count));
                Apply(pending[i]);
            }
        }

        /// <summary>
        /// Shows one line per migration: up (applied) or down, the version and the class, then the
        /// applied versions that no class of this program knows.
        /// </summary>
        internal void Status()
        {
            var applied = AppliedVersions();
            foreach (var migration in m_migrations) {
                m_showMessage(string.Format("{0} {1} {2}", applied.Contains(migration.Version) ? "up  " : "down",
                    migration.Version, migration.GetType().Name), MessageBoxIcon.Information);
            }
            foreach (var version in applied.Where(v => !m_migrations.Any(m => m.Version == v))) {
                m_showMessage(string.Format("up   {0} (本バージョンにない変更)", version), MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Applies the migration of the given version; an empty version applies every pending one.
        /// Errors are shown, not thrown.
        /// </summary>
        internal void Up(string version)
        {
            try {
                if (string.IsNullOrEmpty(version)) {
                    Run();
                    return;
                }
                var migration = Find(version);
                if (migration == null) {
                    return;
                }
                if (AppliedVersions().Contains(version)) {
                    m_showMessage(version + " は適用済みです。", MessageBoxIcon.Information);
                    return;
                }
                m_progress.Report(new ProgressInfo("データベースの更新 " + version, 0, 1));
                Apply(migration);
            } catch (Exception e) {
                m_showMessage(e.Message, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reverts the migration of the given version; an empty version reverts the newest applied
        /// one. Errors are shown, not thrown.
        /// </summary>
        internal void Down(string version)
        {
            try {
                var applied = AppliedVersions();
                if (string.IsNullOrEmpty(version)) {
                    version = m_migrations.Select(m => m.Version).LastOrDefault(applied.Contains);
                    if (version == null) {
                        m_showMessage("適用済みの変更はありません。", MessageBoxIcon.Information);
                        return;
                    }
                }
                var migration = Find(version);
                if (migration == null) {
                    return;
                }
                if (!applied.Contains(version)) {
                    m_showMessage(version + " は適用されていません。", MessageBoxIcon.Information);
                    return;
                }
                m_progress.Report(new ProgressInfo("データベースの復元 " + version, 0, 1));
                migration.Connection = m_conn;
                migration.Down();
                Execute("DELETE FROM SCHEMA_MIGRATIONS WHERE version = ?", version);
            } catch (Exception e) {
                m_showMessage(e.Message, MessageBoxIcon.Error);
            }
        }

        public void Dispose()
        {
            m_conn.Dispose();
            // As after OldMigration.Migrate, the pooled connection is released so that other code
            // can open the file again.
            OleDbConnection.ReleaseObjectPool();
        }

        private void Apply(Migration migration)
        {
            migration.Connection = m_conn;
            migration.Up();
            Execute("INSERT INTO SCHEMA_MIGRATIONS (version) VALUES (?)", migration.Version);
        }

        private Migration Find(string version)
        {
            var migration = m_migrations.FirstOrDefault(m => m.Version == version);
            if (migration == null) {
                m_showMessage(version + " の変更履歴はありません。", MessageBoxIcon.Error);
            }
            return migration;
        }

        private HashSet<string> AppliedVersions()
        {
            var versions = new HashSet<string>();
            using (var command = new OleDbCommand("SELECT version FROM SCHEMA_MIGRATIONS", m_conn))
            using (var reader = command.ExecuteReader()) {
                while (reader.Read()) {
                    versions.Add(reader.GetString(0));
                }
            }
            return versions;
        }

        private static List<Migration> FindMigrations()
        {
            Type[] types;
            try {
                types = typeof(Migration).Assembly.GetTypes();
            } catch (ReflectionTypeLoadException e) {
                // Types whose base cannot be loaded (the WPF ones where there is no WPF) are left
                // out; the migrations need none of them.
                types = e.Types.Where(t => t != null).ToArray();
            }
            return types.Where(t => t.IsSubclassOf(typeof(Migration)) && !t.IsAbstract)
                .Select(t => (Migration)Activator.CreateInstance(t, true))
                .OrderBy(m => m.Version, StringComparer.Ordinal)
                .ToList();
        }

        private bool IsTableExist(string table_name)
        {
            // As OldMigration.IsTableExist: a view of the same name does not count.
            var schema = m_conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, table_name });
            foreach (DataRow row in schema.Rows) {
                var tableType = row["TABLE_TYPE"] as string;
                if (tableType == "TABLE" || tableType == "PASS-THROUGH") {
                    return true;
                }
            }
            return false;
        }

        private void Execute(string sql, params object[] values)
        {
            using (var command = new OleDbCommand(sql, m_conn)) {
                foreach (var value in values) {
                    var parameter = new OleDbParameter();
                    parameter.Value = value;
                    command.Parameters.Add(parameter);
                }
                command.ExecuteNonQuery();
            }
        }
    }
}
