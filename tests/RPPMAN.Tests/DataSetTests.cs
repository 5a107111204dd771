/*
 * Checks that the typed ReceptDataSet and its table adapters save and read back rows in a fresh
 * copy of the migrated database. For each test, the constructor makes its own temp folder and
 * copies recept.mdb into it. It points the process-wide DataDirectory at that folder and empties
 * PRINT, PRINTER and ZAIMAS; Dispose deletes the folder. Tests build rows in memory with
 * AddPatient and Add受付 and save them through a TableAdapterManager from Manager. They then read
 * the rows into new data sets with FillAll or the adapters' FillBy methods and compare what came
 * back.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using RPPMAN.Factories;
using RPPMAN.ReceptDataSetTableAdapters;
using Xunit;

namespace RPPMAN.Tests
{
    // The typed DataSet and its table adapters on the Jet stand-in, against a copy of the shipped
    // recept.mdb migrated to the current schema (MigratedDatabase) in a data directory of the
    // test's own.
    [Collection("DataDirectory")]
    public class DataSetTests : IDisposable
    {
        /// <summary>
        /// Unique to each test: xUnit builds a new instance of the class for every test, so each
        /// test has its own folder and database file.
        /// </summary>
        private readonly string dataDir;

        public DataSetTests()
        {
            // The "N" format gives 32 hex digits with no hyphens, so folders of different tests
            // never collide and the name is valid on any file system.
            dataDir = Path.Combine(Path.GetTempPath(), "rppman-dataset-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataDir);
            // The migration behind this runs at most once per run; each test only pays for a file
            // copy. File.Copy would throw if recept.mdb were already in the folder, which the
            // fresh folder rules out.
            MigratedDatabase.CopyTo(dataDir);
            // Set before the first connection below is opened; the setting is process-wide, which
            // is why the class sits in the DataDirectory collection and does not run alongside
            // other tests that change it.
            AppDomain.CurrentDomain.SetData("DataDirectory", dataDir + "\\");
            // The tables the migrations fill (the print templates, the printer row, the ZAIMAS
            // dosage lists) start empty here, so each test sees only its own rows.
            using (DbConnection conn = new ReceptConnectionFactory().Connect())
            using (var cmd = conn.CreateCommand())
            {
                // One command object is reused: only its CommandText changes between the three
                // DELETE statements. Without this step, the single-row count checked in
                // UpdateAllSavesEveryTableAndFillReadsItBack would fail on rows the migrations
                // left behind.
                foreach (var table in new[] { "PRINT", "PRINTER", "ZAIMAS" })
                {
                    cmd.CommandText = "DELETE FROM " + table;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Deletes the folder recursively, database included; DataDirectory is left pointing at the
        /// deleted folder until the next test sets it again.
        /// </summary>
        public void Dispose()
        {
            Directory.Delete(dataDir, true);
        }

        /// <summary>
        /// Builds fresh adapters on every call, so no test shares adapter state with another.
        /// InsertUpdateDelete makes UpdateAll send all inserts first, then updates, then deletes.
        /// This lets one call both change rows and remove a 受付 in the second save of the first
        /// test.
        /// </summary>
        private static TableAdapterManager Manager()
        {
            return new TableAdapterManager
            {
                PATMASTableAdapter = new PATMASTableAdapter(),
                RPPSTMHISTTableAdapter = new RPPSTMHISTTableAdapter(),
                RPPSTMBYOINTableAdapter = new RPPSTMBYOINTableAdapter(),
                RPPSTMINFOTableAdapter = new RPPSTMINFOTableAdapter(),
                RPPSTMPHYTableAdapter = new RPPSTMPHYTableAdapter(),
                RPPSTMTEKIYOUTableAdapter = new RPPSTMTEKIYOUTableAdapter(),
                MEDMASTableAdapter = new MEDMASTableAdapter(),
                MEDDOCTableAdapter = new MEDDOCTableAdapter(),
                KOUMODETableAdapter = new KOUMODETableAdapter(),
                ZAIMASTableAdapter = new ZAIMASTableAdapter(),
                PRINTTableAdapter = new PRINTTableAdapter(),
                PRINTERTableAdapter = new PRINTERTableAdapter(),
                PILSUBTableAdapter = new PILSUBTableAdapter(),
                V3SIDSUBTableAdapter = new V3SIDSUBTableAdapter(),
                自己負担限度額TableAdapter = new 自己負担限度額TableAdapter(),
                他病院負担額TableAdapter = new 他病院負担額TableAdapter(),
                ReturnReceiptTableAdapter = new ReturnReceiptTableAdapter(),
                ReturnReasonTableAdapter = new ReturnReasonTableAdapter(),
                ElectronicPrescriptionTableAdapter = new ElectronicPrescriptionTableAdapter(),
                UpdateOrder = TableAdapterManager.UpdateOrderOption.InsertUpdateDelete,
            };
        }

        /// <summary>
        /// Loads every table whole into a new data set. Parent tables come before their children
        /// (PATMAS, then RPPSTMHIST, RPPSTMBYOIN, RPPSTMINFO, RPPSTMPHY), so each child row's
        /// parent is already present when it arrives.
        /// </summary>
        private static ReceptDataSet FillAll()
        {
            var ds = new ReceptDataSet();
            var m = Manager();
            m.PATMASTableAdapter.Fill(ds.PATMAS);
            m.RPPSTMHISTTableAdapter.Fill(ds.RPPSTMHIST);
            m.RPPSTMBYOINTableAdapter.Fill(ds.RPPSTMBYOIN);
            m.RPPSTMINFOTableAdapter.Fill(ds.RPPSTMINFO);
            m.RPPSTMPHYTableAdapter.Fill(ds.RPPSTMPHY);
            m.RPPSTMTEKIYOUTableAdapter.Fill(ds.RPPSTMTEKIYOU);
            m.MEDMASTableAdapter.Fill(ds.MEDMAS);
            m.MEDDOCTableAdapter.Fill(ds.MEDDOC);
            m.KOUMODETableAdapter.Fill(ds.KOUMODE);
            m.ZAIMASTableAdapter.Fill(ds.ZAIMAS);
            m.PRINTTableAdapter.Fill(ds.PRINT);
            m.PRINTERTableAdapter.Fill(ds.PRINTER);
            m.PILSUBTableAdapter.Fill(ds.PILSUB);
            m.V3SIDSUBTableAdapter.Fill(ds.V3SIDSUB);
            m.自己負担限度額TableAdapter.Fill(ds.自己負担限度額);
            m.他病院負担額TableAdapter.Fill(ds.他病院負担額);
            m.ReturnReceiptTableAdapter.Fill(ds.ReturnReceipt);
            m.ReturnReasonTableAdapter.Fill(ds.ReturnReason);
            m.ElectronicPrescriptionTableAdapter.Fill(ds.ElectronicPrescription);
            return ds;
        }

        // One patient with a 受付 of the given day: 処方せん, 剤, 薬剤 and 摘要 under it, codes from
        // code upwards.
        private static ReceptDataSet.RPPSTMHISTRow Add受付(ReceptDataSet ds, int code, short patcod, string stmday)
        {
            // Every row of the chain takes the same key, code, so a test can find them all by one
            // number. Each level also carries the patient in its own column (patcod, b_patcod,
            // i_patcod, p_patcod), because the person loads filter on those columns.
            var hist = ds.RPPSTMHIST.NewRPPSTMHISTRow();
            hist.stmcode = code;
            hist.stmday = stmday;
            hist.patcod = patcod;
            ds.RPPSTMHIST.AddRPPSTMHISTRow(hist);
            var byoin = ds.RPPSTMBYOIN.NewRPPSTMBYOINRow();
            byoin.paycode = code;
            // Setting the parent row through the typed relation property fills the child's foreign
            // key from the parent's key, so the key is never typed twice.
            byoin.RPPSTMHISTRow = hist;
            byoin.b_patcod = patcod;
            byoin.medcode = 1;
            byoin.doccode = 1;
            ds.RPPSTMBYOIN.AddRPPSTMBYOINRow(byoin);
            var info = ds.RPPSTMINFO.NewRPPSTMINFORow();
            info.infocode = code;
            info.RPPSTMBYOINRow = byoin;
            info.i_patcod = patcod;
            info.days = 7;
            // After the save and a Fill, this single flag is expected back as the text "0001" in
            // chkfg.
            info.SetChkfg(ReceptDataSet.RPPSTMINFORow.ChkfgTypes.不明4, true);
            ds.RPPSTMINFO.AddRPPSTMINFORow(info);
            var phy = ds.RPPSTMPHY.NewRPPSTMPHYRow();
            phy.phycode = code;
            phy.RPPSTMINFORow = info;
            phy.p_patcod = patcod;
            phy.yakname = "テスト錠";
            ds.RPPSTMPHY.AddRPPSTMPHYRow(phy);
            var tekiyou = ds.RPPSTMTEKIYOU.NewRPPSTMTEKIYOURow();
            tekiyou.id = code;
            tekiyou.RPPSTMHISTRow = hist;
            tekiyou.comment = "摘要";
            ds.RPPSTMTEKIYOU.AddRPPSTMTEKIYOURow(tekiyou);
            return hist;
        }

        /// <summary>
        /// The values are chosen to check type round trips after a save: payrte1 -1 must come back
        /// as a short, pbcpayrte1 10 as a byte, and confirm_date with its time of day intact.
        /// </summary>
        private static void AddPatient(ReceptDataSet ds, int patcod)
        {
            var patient = ds.PATMAS.NewPATMASRow();
            patient.patcod = patcod;
            patient.patknj = "山田 太郎";
            patient.payrte1 = -1;
            patient.pbcpayrte1 = 10;
            patient.confirm_date = new DateTime(2024, 5, 1, 10, 0, 0);
            ds.PATMAS.AddPATMASRow(patient);
        }

        // UpdateAll saves a new row in each of the 19 tables through its adapter's InsertCommand;
        // Fill brings them back with Jet's types and the unset columns null or at their default;
        // then a change of each row and the delete of a 受付 (cascading to its 処方せん, 剤, 薬剤 and
        // 摘要) go through the UpdateCommand and DeleteCommand with their original values.
        [Fact]
        public void UpdateAllSavesEveryTableAndFillReadsItBack()
        {
            var ds = new ReceptDataSet();
            AddPatient(ds, 1);
            Add受付(ds, 10, 1, "R06/05/10");
            // Positional values follow the MEDMAS column order; the nulls leave those columns
            // unset.
            ds.MEDMAS.AddMEDMASRow(1, "ｸﾘﾆｯｸ", "クリニック", null, null, null, null, null, "13", "1", "1234567", "100-0001");
            var doc = ds.MEDDOC.NewMEDDOCRow();
            doc.ID = 1;
            doc.medcod = 1;
            doc.doccod = 1;
            doc.docknj = "医師 一郎";
            ds.MEDDOC.AddMEDDOCRow(doc);
            var koumode = ds.KOUMODE.NewKOUMODERow();
            koumode.year_month = new DateTime(2024, 5, 1);
            koumode.enabled = 1;
            ds.KOUMODE.AddKOUMODERow(koumode);
            // ZAIMAS was emptied in the constructor, so this row is the only one and is read back
            // with ID 1.
            ds.ZAIMAS.AddZAIMASRow(1, 0, "0", "内服", 2, 1, "", "");
            ds.PRINT.AddPRINTRow("LFB", 1, 0, 11, "%NAME", "薬歴印刷1");
            var printer = ds.PRINTER.NewPRINTERRow();
            printer.report_type = "LFB";
            ds.PRINTER.AddPRINTERRow(printer);
            ds.PILSUB.AddPILSUBRow("620000001", "テスト錠", "白", "錠", "T1", "PTP");
            ds.V3SIDSUB.AddV3SIDSUBRow("1234567", "成分", "手帳", "効果", "", "", "", "", 1);
            var limit = ds.自己負担限度額.New自己負担限度額Row();
            limit.id = 1;
            limit.年月 = new DateTime(2024, 5, 1);
            limit.patcod = 1;
            ds.自己負担限度額.Add自己負担限度額Row(limit);
            var other = ds.他病院負担額.New他病院負担額Row();
            other.id = 1;
            other.日付 = new DateTime(2024, 5, 15);
            // Unlike the later 他病院負担額 rows, the patient is set through the relation here; the row
            // found must already be in the data set, which AddPatient above ensures.
            other.PATMASRow = ds.PATMAS.FindBypatcod(1);
            other.国公費金額 = 100;
            ds.他病院負担額.Add他病院負担額Row(other);
            // Untyped Rows.Add takes the values in column order.
            ds.ReturnReceipt.Rows.Add(null, new DateTime(2024, 5, 1), 1, "1", "13", "1", "1234567", "クリニック", "06130012");
            ds.ReturnReason.Rows.Add(null, 1, "A1", "理由", "");
            ds.ElectronicPrescription.Rows.Add(null, 2, "AC", "uuid", null, 10, new DateTime(2024, 5, 9), null, new DateTime(2024, 5, 10, 9, 0, 0));

            Manager().UpdateAll(ds);
            // UpdateAll accepts the changes of the rows it saved, so nothing is left pending.
            Assert.False(ds.HasChanges());

            var read = FillAll();
            // Covers every table of the data set, not only the ones named here; a table added to
            // ReceptDataSet but not filled in FillAll would show zero rows and fail this check.
            Assert.All(read.Tables.Cast<DataTable>(), table => Assert.Equal(1, table.Rows.Count));
            var patient = read.PATMAS[0];
            Assert.Equal((short)-1, patient.payrte1);
            Assert.Equal((byte)10, patient.pbcpayrte1);
            Assert.Equal(new DateTime(2024, 5, 1, 10, 0, 0), patient.confirm_date);
            Assert.True(patient.Ispbcpayrte2Null());
            Assert.True(patient.IsNull("patank"));
            // collected_amount was never set, so the -1 read back comes from the column's default.
            Assert.Equal(-1, read.RPPSTMHIST[0].collected_amount);
            Assert.Equal("0001", read.RPPSTMINFO[0].chkfg);
            Assert.True(read.他病院負担額[0].Is患者負担金額Null());
            Assert.Equal(1, read.ZAIMAS[0].ID);
            // Turning constraints on checks every loaded row against its relations and throws
            // ConstraintException if any child lacks its parent.
            read.EnforceConstraints = true;

            // Only the 受付 row is marked deleted; its 処方せん, 剤, 薬剤 and 摘要 are removed by the
            // database, as the five empty tables checked below show.
            read.RPPSTMHIST[0].Delete();
            read.PATMAS[0].patank = "ﾔﾏﾀﾞ ﾀﾛｳ";
            read.MEDMAS[0].telnum = "03-0000-0000";
            read.MEDDOC[0].docank = "ｲｼ";
            read.KOUMODE[0].enabled = 2;
            read.ZAIMAS[0].zaikei = "内　服";
            read.PRINT[0].FONT_SIZE = 12;
            read.PRINTER[0].landscape = "True";
            read.PILSUB[0].pilcol = "赤";
            read.V3SIDSUB[0].sse = "SSE";
            read.自己負担限度額[0].金額 = 10000;
            read.他病院負担額[0].患者負担金額 = 500;
            read.ReturnReceipt[0]["検索番号"] = "2";
            read.ReturnReason[0]["補足事項"] = "補足";
            read.ElectronicPrescription[0]["Status"] = 3;
            // The changes and the delete go in one call; each UPDATE matches its row by the
            // original values read in FillAll.
            Manager().UpdateAll(read);

            var again = FillAll();
            foreach (var table in new DataTable[] { again.RPPSTMHIST, again.RPPSTMBYOIN, again.RPPSTMINFO, again.RPPSTMPHY, again.RPPSTMTEKIYOU })
            {
                Assert.Equal(0, table.Rows.Count);
            }
            Assert.Equal("ﾔﾏﾀﾞ ﾀﾛｳ", again.PATMAS[0].patank);
            Assert.Equal("03-0000-0000", again.MEDMAS[0].telnum);
            Assert.Equal("ｲｼ", again.MEDDOC[0].docank);
            Assert.Equal(2, again.KOUMODE[0].enabled);
            Assert.Equal("内　服", again.ZAIMAS[0].zaikei);
            Assert.Equal(12, again.PRINT[0].FONT_SIZE);
            Assert.Equal("True", again.PRINTER[0].landscape);
            Assert.Equal("赤", again.PILSUB[0].pilcol);
            Assert.Equal("SSE", again.V3SIDSUB[0].sse);
            Assert.Equal(10000, again.自己負担限度額[0].金額);
            Assert.Equal(500, again.他病院負担額[0].患者負担金額);
            Assert.Equal("2", again.ReturnReceipt[0]["検索番号"]);
            Assert.Equal("補足", again.ReturnReason[0]["補足事項"]);
            Assert.Equal(3, again.ElectronicPrescription[0]["Status"]);
        }

        // A row changed in the database since it was read is not overwritten: the original
        // values in the UPDATE's WHERE clause no longer match, and the update fails.
        [Fact]
        public void UpdateRefusesARowChangedMeanwhile()
        {
            var ds = new ReceptDataSet();
            AddPatient(ds, 1);
            // Saves one patient, so both fills below read the same row with patknj "山田 太郎".
            Manager().UpdateAll(ds);

            var first = FillAll();
            var second = FillAll();
            first.PATMAS[0].patknj = "佐藤 一郎";
            // After this update the database holds "佐藤 一郎", while the second data set still holds
            // "山田 太郎" as its original value.
            new PATMASTableAdapter().Update(first.PATMAS[0]);
            second.PATMAS[0].patknj = "鈴木 次郎";
            Assert.Throws<DBConcurrencyException>(() => new PATMASTableAdapter().Update(second.PATMAS));
        }

        // The month, term and person loads take the 受付 of that month, term or patient with the
        // rows under them and the patients and 医療機関 they name, so that the relations hold when
        // constraints are turned back on; KOUMODE and 他病院負担額 are taken by the month of their
        // date, the whole last day included.
        [Fact]
        public void FillByMonthTermAndPersonTakeTheirReceptionsWholly()
        {
            var ds = new ReceptDataSet();
            AddPatient(ds, 1);
            AddPatient(ds, 2);
            Add受付(ds, 10, 1, "R06/05/10");
            Add受付(ds, 20, 2, "R06/06/03");
            Add受付(ds, 30, 1, "R06/07/01");
            ds.MEDMAS.AddMEDMASRow(1, "ｸﾘﾆｯｸ", "クリニック", null, null, null, null, null, "13", "1", "1234567", null);
            ds.MEDMAS.AddMEDMASRow(2, "ﾍﾞﾂ", "別の医院", null, null, null, null, null, "13", "1", "7654321", null);
            foreach (var day in new[] { new DateTime(2024, 5, 1), new DateTime(2024, 6, 1) })
            {
                var koumode = ds.KOUMODE.NewKOUMODERow();
                koumode.year_month = day;
                ds.KOUMODE.AddKOUMODERow(koumode);
            }
            foreach (var day in new[] { new DateTime(2024, 6, 30, 18, 0, 0), new DateTime(2024, 7, 1) })
            {
                var other = ds.他病院負担額.New他病院負担額Row();
                other.id = day.Month;
                other.日付 = day;
                other.patcod = 1;
                other.国公費金額 = 100;
                ds.他病院負担額.Add他病院負担額Row(other);
            }
            Manager().UpdateAll(ds);

            // Constraints are off while single tables are filled, so rows may arrive before their
            // parents. They are turned back on at the end of the load, which checks that the month
            // load brought every parent it needs.
            var month = new ReceptDataSet { EnforceConstraints = false };
            var m = Manager();
            // "R06/06%" is a LIKE pattern on the reception day. It matches only 受付 20
            // ("R06/06/03"), so patient 2 is loaded, and only 医療機関 1, the one Add受付 names.
            m.PATMASTableAdapter.FillByMonth(month.PATMAS, "R06/06%");
            m.RPPSTMHISTTableAdapter.FillByMonth(month.RPPSTMHIST, "R06/06%");
            m.MEDMASTableAdapter.FillByMonth(month.MEDMAS, "R06/06%");
            m.RPPSTMBYOINTableAdapter.FillByMonth(month.RPPSTMBYOIN, "R06/06%");
            m.RPPSTMINFOTableAdapter.FillByMonth(month.RPPSTMINFO, "R06/06%");
            m.RPPSTMPHYTableAdapter.FillByMonth(month.RPPSTMPHY, "R06/06%");
            m.RPPSTMTEKIYOUTableAdapter.FillByMonth(month.RPPSTMTEKIYOU, "R06/06%");
            month.EnforceConstraints = true;
            Assert.Equal(new[] { 2 }, month.PATMAS.Select(r => r.patcod));
            Assert.Equal(new[] { 20 }, month.RPPSTMHIST.Select(r => r.stmcode));
            Assert.Equal(new[] { 1 }, month.MEDMAS.Rows.Cast<ReceptDataSet.MEDMASRow>().Select(r => r.medcod));
            Assert.Equal(20, month.RPPSTMPHY[0].RPPSTMINFORow.RPPSTMBYOINRow.RPPSTMHISTRow.stmcode);
            Assert.Single(month.RPPSTMTEKIYOU);
            // Any day of the month selects that month. June 20 finds the KOUMODE row of June 1 and
            // not the one of May 1.
            m.KOUMODETableAdapter.FillByMonth(month.KOUMODE, new DateTime(2024, 6, 20));
            Assert.Equal(new[] { new DateTime(2024, 6, 1) }, month.KOUMODE.Select(r => r.year_month));
            // "2024/06" takes the row of June 30 at 18:00 (id 6) but not the one of July 1 (id 7).
            // A date cut off at midnight of the 30th would lose the 18:00 row.
            m.他病院負担額TableAdapter.FillByMonth(month.他病院負担額, "2024/06");
            Assert.Equal(new[] { 6 }, month.他病院負担額.Select(r => r.id));

            var term = new ReceptDataSet { EnforceConstraints = false };
            // Both ends are included: "R06/06/01" to "R06/07/31" takes 受付 20 ("R06/06/03") and 30
            // ("R06/07/01") and leaves out 10 ("R06/05/10").
            m.RPPSTMHISTTableAdapter.FillByTerm(term.RPPSTMHIST, "R06/06/01", "R06/07/31");
            m.RPPSTMINFOTableAdapter.FillByTerm(term.RPPSTMINFO, "R06/06/01", "R06/07/31");
            Assert.Equal(new[] { 20, 30 }, term.RPPSTMHIST.Select(r => r.stmcode).OrderBy(c => c));
            Assert.Equal(new[] { 20, 30 }, term.RPPSTMINFO.Select(r => r.infocode).OrderBy(c => c));
            // The term from April 1 to May 31 takes the May row and not the June one.
            m.KOUMODETableAdapter.FillByTerm(term.KOUMODE, new DateTime(2024, 4, 1), new DateTime(2024, 5, 31));
            Assert.Equal(new[] { new DateTime(2024, 5, 1) }, term.KOUMODE.Select(r => r.year_month));
            // From "2024/05" to "2024/07" includes both the June 30 row and the July 1 row.
            m.他病院負担額TableAdapter.FillByTerm(term.他病院負担額, "2024/05", "2024/07");
            Assert.Equal(2, term.他病院負担額.Count);

            var person = new ReceptDataSet { EnforceConstraints = false };
            // Patient 1 owns 受付 10 and 30; 20 belongs to patient 2.
            m.RPPSTMHISTTableAdapter.FillByPerson(person.RPPSTMHIST, 1);
            m.RPPSTMPHYTableAdapter.FillByPerson(person.RPPSTMPHY, 1);
            Assert.Equal(new[] { 10, 30 }, person.RPPSTMHIST.Select(r => r.stmcode).OrderBy(c => c));
            Assert.Equal(new[] { 10, 30 }, person.RPPSTMPHY.Select(r => r.phycode).OrderBy(c => c));
            // GetDataByPerson returns a new table rather than filling one, with the same two 受付.
            Assert.Equal(2, m.RPPSTMHISTTableAdapter.GetDataByPerson(1).Count);
        }

        // A 処方せん filed under the patient (b_patcod) but hanging from another patient's 受付 is
        // loaded without its parent; FixConstraints takes it out of the data set with the 剤 under
        // it, leaves nothing to save, and the constraints then hold.
        [Fact]
        public void FixConstraintsDropsRowsWhoseParentWasNotLoaded()
        {
            var ds = new ReceptDataSet();
            AddPatient(ds, 1);
            AddPatient(ds, 2);
            Add受付(ds, 10, 1, "R06/05/10");
            var other = Add受付(ds, 20, 2, "R06/05/11");
            // This 受付's 処方せん and 剤 now name patient 1 although the 受付 is patient 2's, so a load
            // for patient 1 picks them up without their parent.
            other.GetRPPSTMBYOINRows()[0].b_patcod = 1;
            other.GetRPPSTMBYOINRows()[0].GetRPPSTMINFORows()[0].i_patcod = 1;
            Manager().UpdateAll(ds);

            var person = new ReceptDataSet { EnforceConstraints = false };
            var m = Manager();
            // The 受付 load for patient 1 takes only 10, but the two loads below, filtered on
            // b_patcod and i_patcod, take the rows of both 10 and 20.
            m.RPPSTMHISTTableAdapter.FillByPerson(person.RPPSTMHIST, 1);
            m.RPPSTMBYOINTableAdapter.FillByPerson(person.RPPSTMBYOIN, 1);
            m.RPPSTMINFOTableAdapter.FillByPerson(person.RPPSTMINFO, 1);
            Assert.Equal(2, person.RPPSTMBYOIN.Count);

            person.FixConstraints();

            Assert.Equal(new[] { 10 }, person.RPPSTMBYOIN.Select(r => r.paycode));
            Assert.Equal(new[] { 10 }, person.RPPSTMINFO.Select(r => r.infocode));
            // The dropped rows leave no pending deletes behind, so a later UpdateAll would not
            // remove them from the database.
            Assert.False(person.HasChanges());
            person.EnforceConstraints = true;
        }

        // New codes come after both the highest one saved and the highest one of the rows not yet
        // saved; a doctor's code counts within its 医療機関 only.
        [Fact]
        public void GetNextCodesCountSavedAndUnsavedRows()
        {
            var ds = new ReceptDataSet();
            Add受付(ds, 5, 1, "R06/05/10");
            var doc = ds.MEDDOC.NewMEDDOCRow();
            doc.ID = 3;
            doc.medcod = 1;
            doc.doccod = 4;
            ds.MEDDOC.AddMEDDOCRow(doc);
            // The database now holds stmcode 5 and, under 医療機関 1, doccod 4.
            Manager().UpdateAll(ds);

            var edit = new ReceptDataSet();
            // The empty data set has no rows, so 6 comes from the saved maximum 5 plus one.
            Assert.Equal(6, edit.RPPSTMHIST.GetNextStmCode());
            Add受付(edit, 7, 1, "R06/05/11");
            // The unsaved 受付 7 is above the saved 5, so 7 + 1 = 8. 剤 codes follow the same rule,
            // since Add受付 gave its 剤 code 7 as well.
            Assert.Equal(8, edit.RPPSTMHIST.GetNextStmCode());
            Assert.Equal(8, edit.RPPSTMPHY.GetNextPhyCode());
            // 医療機関 1 has doccod 4, giving 5. 医療機関 2 has no doctors yet, so its first code is 1.
            Assert.Equal(5, edit.MEDDOC.GetNextDoccod(1));
            Assert.Equal(1, edit.MEDDOC.GetNextDoccod(2));
            // Add受付 adds no patient row and none was saved, so the first patient code is 1.
            Assert.Equal(1, edit.PATMAS.GetNextPatCod());
        }

        // A ひな形 is rewritten by deleting its lines and adding new ones under the same keys
        // (印刷設定画面): the lines come back in PRINT_ID order, and the save deletes before it
        // inserts.
        [Fact]
        public void PrintTemplateLinesAreReplacedUnderTheSameKeys()
        {
            var ds = new ReceptDataSet();
            // The two lines of "薬歴印刷1" are added in reverse order, with their second values 2 and
            // then 1, so the order read back below comes from sorting and not from insertion.
            ds.PRINT.AddPRINTRow("LFB", 2, 0, 11, "%FILE", "薬歴印刷1");
            ds.PRINT.AddPRINTRow("LFB", 1, 300, 22, "薬剤服用歴記録", "薬歴印刷1");
            ds.PRINT.AddPRINTRow("LFB", 1, 0, 11, "%NAME", "薬歴印刷2");
            new PRINTTableAdapter().Update(ds.PRINT);

            Assert.Equal(new[] { "薬剤服用歴記録", "%FILE" }, ds.PRINT.SelectByReportTypeAndPrintData("LFB", "薬歴印刷1").Select(r => r.PRINT_SETTING));
            // Each print data name of the report type is listed once.
            Assert.Equal(new[] { "薬歴印刷1", "薬歴印刷2" }, ds.PRINT.GetPrintDataListByReportType("LFB"));
            foreach (var row in ds.PRINT.SelectByReportTypeAndPrintData("LFB", "薬歴印刷1"))
            {
                row.Delete();
            }
            // This new line takes the same report type, number and name as a deleted one. Saving
            // it only works because the deleted row is removed before the new row is inserted.
            ds.PRINT.AddPRINTRow("LFB", 1, 0, 11, "新しい行", "薬歴印刷1");
            new PRINTTableAdapter().Update(ds.PRINT);

            var read = new ReceptDataSet();
            // A fresh read shows what the database holds: only the new line is left under "薬歴印刷1".
            new PRINTTableAdapter().Fill(read.PRINT);
            Assert.Equal(new[] { "新しい行" }, read.PRINT.SelectByReportTypeAndPrintData("LFB", "薬歴印刷1").Select(r => r.PRINT_SETTING));
        }
    }
}
