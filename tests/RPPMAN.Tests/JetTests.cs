using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using RPPMAN.Factories;
using RPPMAN.Models;
using Xunit;

namespace RPPMAN.Tests
{
    // The program's OleDb code on the Jet stand-in (stubs/Jet). Each test works on copies of the
    // databases that the build made from Jet/*.sql through MakeMdb, in a data directory of its
    // own; the collection keeps tests that set "DataDirectory" from running at the same time.
    [Collection("DataDirectory")]
    public class JetTests : IDisposable
    {
        private readonly string dataDir;

        public JetTests()
        {
            dataDir = Path.Combine(Path.GetTempPath(), "rppman-jet-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataDir);
            var built = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Jet");
            foreach (var mdb in Directory.GetFiles(built, "*.mdb"))
                File.Copy(mdb, Path.Combine(dataDir, Path.GetFileName(mdb)));
            // As Util.SetDataDirectory sets it: a folder ending in "\".
            AppDomain.CurrentDomain.SetData("DataDirectory", dataDir + "\\");
        }

        public void Dispose()
        {
            Directory.Delete(dataDir, true);
        }

        // Interaction masters: the pharmacy's own INTSUB rows (recept.mdb) hide the INTACT rows
        // (recept_master.mdb) of the same actid; the columns land in the item's int and string
        // properties, which needs Jet's Int32 for long columns.
        [Fact]
        public void InteractionListReadsLocalRowsBeforeMasterRows()
        {
            var local = INTACTList.FindAllByActID(5).ToList();
            var master = INTACTList.FindAllByActID(6).ToList();

            Assert.Equal(new[] { 900 }, local.Select(i => i.code));
            Assert.Equal("local", local[0].item3);
            Assert.Equal(new[] { 101, 102 }, master.Select(i => i.code));
            Assert.Equal(new[] { "x", "y" }, master.Select(i => i.item4));
        }

        // A table adapter's round trip: Fill gives Jet's types, Update sends the changed, added and
        // deleted rows through positional parameters, and the original-value check refuses a row
        // that was changed meanwhile.
        [Fact]
        public void AdapterRoundTripKeepsJetTypesAndChecksOriginals()
        {
            using (DbConnection conn = new ReceptConnectionFactory().Connect())
            {
                var adapter = Adapter(conn, "SELECT patcod, patknj, payrte1, pbcpayrte1, 多数回該当, confirm_date FROM PATMAS ORDER BY patcod");
                var table = new DataTable();
                adapter.Fill(table);
                Assert.Equal(new[] { typeof(int), typeof(string), typeof(short), typeof(byte), typeof(bool), typeof(DateTime) },
                    table.Columns.Cast<DataColumn>().Select(c => c.DataType));
                Assert.Equal(new DateTime(2024, 4, 1, 9, 30, 0), table.Rows[0]["confirm_date"]);

                var current = DataRowVersion.Current;
                var original = DataRowVersion.Original;
                adapter.UpdateCommand = Command(conn, "UPDATE PATMAS SET patknj = ?, 多数回該当 = ? WHERE ((patcod = ?) AND ((? = 1 AND patknj IS NULL) OR (patknj = ?)))",
                    Tuple.Create("patknj", current, false), Tuple.Create("多数回該当", current, false), Tuple.Create("patcod", original, false),
                    Tuple.Create("patknj", original, true), Tuple.Create("patknj", original, false));
                adapter.InsertCommand = Command(conn, "INSERT INTO PATMAS (patcod, patknj, confirm_date) VALUES (?, ?, ?)",
                    Tuple.Create("patcod", current, false), Tuple.Create("patknj", current, false), Tuple.Create("confirm_date", current, false));
                adapter.DeleteCommand = Command(conn, "DELETE FROM PATMAS WHERE patcod = ?", Tuple.Create("patcod", original, false));
                table.Rows[0]["patknj"] = "山田 太郎";
                table.Rows[0]["多数回該当"] = false;
                table.Rows[1].Delete();
                table.Rows.Add(3, "新規", (short)-1, DBNull.Value, false, new DateTime(2025, 1, 2, 3, 4, 5));
                Assert.Equal(3, adapter.Update(table));

                var again = new DataTable();
                adapter.Fill(again);
                Assert.Equal(new object[] { 1, 3 }, again.Rows.Cast<DataRow>().Select(r => r["patcod"]));
                Assert.Equal(new object[] { "山田 太郎", false }, new[] { again.Rows[0]["patknj"], again.Rows[0]["多数回該当"] });
                Assert.Equal(new DateTime(2025, 1, 2, 3, 4, 5), again.Rows[1]["confirm_date"]);

                Exec(conn, "UPDATE PATMAS SET patknj = ? WHERE patcod = ?", "別人", 1);
                again.Rows[0]["patknj"] = "古い行から";
                Assert.Throws<DBConcurrencyException>(() => adapter.Update(again));
            }
        }

        // DBLoader's era rewrite (H31/05 on becomes R01/05): Jet's "+" joins the text and MID cuts
        // it, and the LIKE value is bound by position whatever the parameter's name.
        [Fact]
        public void EraRewriteOfDBLoaderChangesOnlyTheMonthsFromMay()
        {
            using (DbConnection conn = new ReceptConnectionFactory().Connect())
            {
                Exec(conn, "UPDATE RPPSTMHIST SET stmday = 'R0' + MID(stmday, 3) WHERE stmday LIKE ?", "H31/05%");

                Assert.Equal(new object[] { "H31/04/25", "R01/05/01", "R01/05/20" }, Rows(conn, "SELECT stmday FROM RPPSTMHIST ORDER BY stmcode").Select(r => r[0]));
            }
        }

        // The count of prescriptions with a flag in info (C…Model's query): SUM comes back as Double
        // and COUNT as Int32, which the code reads with GetDouble and GetInt32.
        [Fact]
        public void FlagCountQueryGivesJetAggregateTypes()
        {
            using (DbConnection conn = new ReceptConnectionFactory().Connect())
            {
                var row = Rows(conn, "SELECT SUM(IIF(MID(info, 2, 1) = '1', 1, 0)) as ari, SUM(IIF(MID(info,3,1)='1',1,0)) as nasi, COUNT(*) as histcount FROM RPPSTMHIST WHERE RPPSTMHIST.stmday >= @BeginDate AND RPPSTMHIST.stmday <= @EndDate",
                    "H31/05/01", "H31/05/31").Single();

                Assert.Equal(new object[] { 2.0, 1.0, 2 }, row);
            }
        }

        // Startup.CheckFiles stops when recept.mdb is missing: opening it fails with E_FAIL as with
        // Jet, and no empty database is made in its place.
        [Fact]
        public void MissingDatabaseFailsToOpen()
        {
            var path = Path.Combine(dataDir, "recept.mdb");
            File.Delete(path);

            var e = Assert.ThrowsAny<DbException>(() => new ReceptConnectionFactory().Connect());
            Assert.Equal(-2147467259, e.ErrorCode);
            Assert.False(File.Exists(path));
        }

        // The migrations' Jet DDL: ALTER COLUMN widens a column keeping its rows, ADD COLUMN … NOT
        // NULL leaves the rows there NULL, UPDATE … INNER JOIN copies from the joined table,
        // SELECT * INTO copies a table, and a counter numbers a row inserted without it.
        [Fact]
        public void MigrationDdlRunsAsOnJet()
        {
            using (DbConnection conn = new ReceptConnectionFactory().Connect())
            {
                Exec(conn, "ALTER TABLE RPPSTMHIST ALTER COLUMN info varchar(32)");
                Exec(conn, "UPDATE RPPSTMHIST SET info = @ WHERE stmcode = 10", new string('1', 32));
                Exec(conn, "ALTER TABLE RPPSTMHIST ADD COLUMN patknj varchar(30)");
                Exec(conn, "ALTER TABLE RPPSTMHIST ADD COLUMN split integer not null");
                Exec(conn, "UPDATE RPPSTMHIST INNER JOIN PATMAS ON PATMAS.patcod = RPPSTMHIST.patcod SET RPPSTMHIST.patknj = PATMAS.patknj");
                Exec(conn, "SELECT * INTO ZAIMASOLD FROM ZAIMAS");
                Exec(conn, "INSERT INTO ZAIMAS (bun_1, bun_3, zaikei) VALUES (2, '1', '外用')");

                Assert.Equal(new object[] { new string('1', 32), "0110", "1100" }, Rows(conn, "SELECT info FROM RPPSTMHIST ORDER BY stmcode").Select(r => r[0]));
                Assert.Equal(new object[] { "山田 花子", "山田 花子", "ｽｽﾞｷ" }, Rows(conn, "SELECT patknj FROM RPPSTMHIST ORDER BY stmcode").Select(r => r[0]));
                Assert.Equal(3, Rows(conn, "SELECT COUNT(*) FROM RPPSTMHIST WHERE split IS NULL").Single()[0]);
                Assert.Equal(new object[] { 1, "内服" }, Rows(conn, "SELECT ID, zaikei FROM ZAIMASOLD").Single());
                Assert.Equal(new object[] { 1, 2 }, Rows(conn, "SELECT ID FROM ZAIMAS ORDER BY ID").Select(r => r[0]));
            }
        }

        /// <summary>An OleDbDataAdapter over a query, made as the table adapters make theirs.</summary>
        private static DbDataAdapter Adapter(DbConnection conn, string sql)
        {
            var type = typeof(ReceptConnectionFactory).Assembly.GetType("System.Data.OleDb.OleDbDataAdapter");
            return (DbDataAdapter)Activator.CreateInstance(type, sql, conn);
        }

        /// <summary>A command whose parameters take (source column, row version, is-null flag).</summary>
        private static DbCommand Command(DbConnection conn, string sql, params Tuple<string, DataRowVersion, bool>[] sources)
        {
            var cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            foreach (var s in sources)
            {
                var p = cmd.CreateParameter();
                p.SourceColumn = s.Item1;
                p.SourceVersion = s.Item2;
                p.SourceColumnNullMapping = s.Item3;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        private static int Exec(DbConnection conn, string sql, params object[] values)
        {
            using (var cmd = Parameters(conn, sql, values))
                return cmd.ExecuteNonQuery();
        }

        private static List<object[]> Rows(DbConnection conn, string sql, params object[] values)
        {
            var rows = new List<object[]>();
            using (var cmd = Parameters(conn, sql, values))
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    rows.Add(row);
                }
            }
            return rows;
        }

        private static DbCommand Parameters(DbConnection conn, string sql, object[] values)
        {
            var cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            foreach (var value in values)
            {
                var p = cmd.CreateParameter();
                p.ParameterName = "@Value";
                p.Value = value;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }
    }
}
