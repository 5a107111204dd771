/*
 * Applies numbered schema changes to the receipt database over OLE DB, recording the applied step
 * in a one-row SCHEMA_INFO table. MIGRATION_TABLE maps each version number to the migration that
 * brings the schema to that version, so Migrate climbs by calling Up on the next entry or descends
 * by calling Down on the current one, storing the new version after every step. The open
 * connection and the progress sink are kept in static fields that the protected helpers read, so
 * Execute, IsTableExist and GetPrimaryKeyName work only while Migrate(int) holds its connection
 * open.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using RPPMAN.ViewModels;
using RPPMAN.Views;

namespace RPPMAN
{
    // データベース構造の更新処理
    // 更新時、本クラスにActiveRecordのMigration要領でMigrationクラスを追加する。
    // MigrationにはUp, Downの２つのメソッドがあり、DBを変更する処理をそれぞれに定義する。
    // Up, Downで行ったことと逆のことをそれぞれ行うようにyく。Downできなきゃダメだよ！
    internal abstract class OldMigration
    {
        /// <summary>
        /// Assigned inside Migrate(int)'s using block and read by every helper here; outside that
        /// block it does not refer to an open connection.
        /// </summary>
        protected static OleDbConnection m_conn;
        /// <summary>
        /// Stored by Migrate(IProgress) for the migrations to report through; the code here only
        /// assigns it.
        /// </summary>
        protected static IProgress<ProgressInfo> m_progress;

        /// <summary>
        /// Index equals version: entry 0 is null because version 0 means nothing applied, and entry
        /// n moves the schema from n-1 to n. New migrations must be appended at the end, since each
        /// one's position is the number stored in SCHEMA_INFO.
        /// </summary>
        private static readonly OldMigration[] MIGRATION_TABLE = new OldMigration[] {
            null,
            new OldMigrations(),
            new AddPersonDataToRPPSTMHIST(),
            new CreateKouMode(),
            new CreateYakSub20(),
            new AddSplitToRPPSTMHIST(),
            new CreateRPPSTMTEKIYOU(),
            new AddHokenOnlyToRPPSTMINFO(),
            new AddKouhi(),
            new AddTokki(),
            new ModifyZAIMAS(),
            new UpdateInflev(),
            new AddZAIMASSelectionLabel(),
            new AddJoinPrevToRPPSTMINFO(),
            new ModifyPrintLFB(),
            new ModifyKOUMODE(),
            new AddCodeToMEDMAS(),
            new ChangeRPPSTMPHYyaknameLength(),
            new CreateV3SIDSUB(),
            new ModifyZAIMAS内服(),
            new AddCollectedAmountToRPPSTMHIST(),
            new CreateYRate(),
            new AddDeletedAtToMEDDOC(),
            new AddKouhatuCodeToRPPSTMPHY(),
            new AddIppanToRPPSTMPHY(),
            new Add高額医療費関連項目(),
            new Fix高額医療費関連項目(),
            new AddCommentToPATMAS(),
            new Add時間加算日時ToRPPSTMHIST(),
            new Add後発品変更不可ToRPPSTMBYOIN(),
            new Add高齢者負担割合確認済ToPATMAS(),
            new AddPatcodToV3SIDSUB(),
            new Add先発理由ToRPPSTMHIST(),
            new Add先発品印字ToPATMAS(),
            new Create公費上限管理(),
            new Add患者負担金額To他病院負担額(),
            new AddSeizaiDaysToRPPSTMINFO(),
            new ChangeRPPSTMHISTinfoLength(),
            new Add分割指示ToRPPSTMBYOIN(),
            new Add全体日数ToRPPSTMINFO(),
            new ChangePILSUBknpplusLength(),
            new AddImageToYAKSUB20(),
            new Add資格確認関連項目()
        };

        internal abstract void Up();

        internal abstract void Down();

        internal static void Migrate(IProgress<ProgressInfo> progress)
        {
            m_progress = progress;
            // Targets the last index, the newest version; with 43 entries (null plus 42
            // migrations) the target is 42.
            Migrate(MIGRATION_TABLE.Length - 1);
        }

        internal static void Migrate(int target_version)
        {
            using (var conn = new OleDbConnection(Properties.Settings.Default.ReceptConnectionString + ";Mode=12")) {
                conn.Open();
                m_conn = conn;

                // Already at the target: closes and releases pooled connections without touching
                // the schema.
                if (target_version == CurrentVersion()) {
                    conn.Close();
                    OleDbConnection.ReleaseObjectPool();
                    GC.Collect();
                    return;
                }

                // Each pass moves one step and rereads the version from the database, so a failing
                // Up or Down throws before SetVersion and the stored version stays at the last
                // completed step. Example: stored 40, target 42 runs Up on entries 41 and 42,
                // writing 41 then 42.
                do {
                    var current = CurrentVersion();
                    if (target_version > current) {
                        MIGRATION_TABLE[current + 1].Up();
                        SetVersion(current + 1);
                    } else {
                        // A stored version past the table's end means a newer program changed the
                        // schema; it warns and stops here instead of indexing past the array.
                        if (current >= MIGRATION_TABLE.Length) {
                            RPPMessageBox.Show("データベース構造が本バージョンより新しいRPPMANによって更新されています。\n新バージョンで追加された項目などは本バージョンでは考慮されないため、このままデータ登録などの操作を行うと不整合が発生する恐れがあります。",
                                "RPPMAN", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            conn.Close();
                            OleDbConnection.ReleaseObjectPool();
                            GC.Collect();
                            return;
                        }
                        // Down undoes the current entry, so going from 42 to 40 calls Down on
                        // entry 42, then on entry 41.
                        MIGRATION_TABLE[current].Down();
                        SetVersion(current - 1);
                    }
                } while (target_version != CurrentVersion());
            }

            // Same pool release and forced collection as the two early exits above.
            OleDbConnection.ReleaseObjectPool();
            GC.Collect();
        }

        private static int CurrentVersion()
        {
            // On first use the table is created and seeded with 0, so a fresh database counts as
            // version 0 and every migration from index 1 onward runs.
            if (!IsTableExist("SCHEMA_INFO")) {
                CreateSchemaInfo();
            }

            using (var command = new OleDbCommand()) {
                command.Connection = m_conn;
                command.CommandText = "SELECT version FROM SCHEMA_INFO";
                return (int)command.ExecuteScalar();
            }
        }

        protected static bool IsTableExist(string table_name)
        {
            // The restriction array is catalog, schema, table name, so only the named table is
            // listed; views do not count, but TABLE and PASS-THROUGH rows do.
            var schema = m_conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, table_name });
            foreach (DataRow row in schema.Rows) {
                var tableType = row["TABLE_TYPE"] as string;
                if (tableType == "TABLE" || tableType == "PASS-THROUGH") {
                    return true;
                }
            }
            return false;
        }

        private static void CreateSchemaInfo()
        {
            Execute("CREATE TABLE SCHEMA_INFO (version integer);");
            Execute("INSERT INTO SCHEMA_INFO (version) values (0);");
        }

        protected static void Execute(string sql)
        {
            Execute(sql, new object[0]);
        }

        protected static void Execute(string sql, object option)
        {
            Execute(sql, new object[] { option });
        }

        protected static void Execute(string sql, object[] options)
        {
            using (var command = new OleDbCommand()) {
                command.Connection = m_conn;
                command.CommandText = sql;
                // Each option becomes a parameter in array order; OleDbCommand binds parameters by
                // position, not by name.
                foreach (var option in options) {
                    var parameter = new OleDbParameter();
                    parameter.Value = option;
                    command.Parameters.Add(parameter);
                }
                command.ExecuteNonQuery();
            }
        }

        private static void SetVersion(int version)
        {
            // The version is passed as the single positional parameter; with no WHERE clause every
            // row is updated, and CreateSchemaInfo inserts just one row.
            Execute("UPDATE SCHEMA_INFO SET version = @", (object)version);
        }

        protected static string GetPrimaryKeyName(string tableName)
        {
            var schema = m_conn.GetOleDbSchemaTable(OleDbSchemaGuid.Primary_Keys, new object[] { null, null, tableName });
            // Takes PK_NAME from the first primary-key row; a table without a primary key returns
            // no rows, so Rows[0] throws.
            return (string)schema.Rows[0]["PK_NAME"];
        }
    }
}
