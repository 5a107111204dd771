/*
 * Reads one patient's reception tree, plus every patient, clinic and doctor, into a ReceptDataSet,
 * and writes an edited set back through one TableAdapterManager. Load fills with constraints off,
 * marks the rows unchanged, then runs the set's constraint steps before returning it. Save is
 * meant for a set from Load.
 */
using RPPMAN.ReceptDataSetTableAdapters;

namespace RPPMAN.Tests.Online
{
    /// <summary>
    /// A patient's receptions read and saved as the reception list (受付一覧画面) reads and saves
    /// them: the patients, clinics and doctors whole, the patient's reception tree by person; the
    /// tables the screen's TableAdapterManager saves.
    /// </summary>
    internal static class Receptions
    {
        public static ReceptDataSet Load(int 患者ID)
        {
            // Constraints stay off while the tables fill one by one, so no relation is checked
            // before every table holds its rows.
            var ds = new ReceptDataSet { EnforceConstraints = false };
            using (var adapter = new PATMASTableAdapter())
                adapter.Fill(ds.PATMAS);
            using (var adapter = new MEDMASTableAdapter())
                adapter.Fill(ds.MEDMAS);
            using (var adapter = new MEDDOCTableAdapter())
                adapter.Fill(ds.MEDDOC);
            // Only the reception tables are narrowed to the patient. These adapters take the id as
            // short; RPPSTMPHY's takes it as int.
            using (var adapter = new RPPSTMHISTTableAdapter())
                adapter.FillByPerson(ds.RPPSTMHIST, (short)患者ID);
            using (var adapter = new RPPSTMBYOINTableAdapter())
                adapter.FillByPerson(ds.RPPSTMBYOIN, (short)患者ID);
            using (var adapter = new RPPSTMINFOTableAdapter())
                adapter.FillByPerson(ds.RPPSTMINFO, (short)患者ID);
            using (var adapter = new RPPSTMPHYTableAdapter())
                adapter.FillByPerson(ds.RPPSTMPHY, 患者ID);
            using (var adapter = new RPPSTMTEKIYOUTableAdapter())
                adapter.FillByPerson(ds.RPPSTMTEKIYOU, (short)患者ID);
            // With every row unchanged, a later Save writes only what is edited after Load.
            ds.AcceptChanges();
            ds.FixConstraints();
            Util.EnforceConstraints(ds);
            return ds;
        }

        public static void Save(ReceptDataSet ds)
        {
            var manager = new TableAdapterManager
            {
                PATMASTableAdapter = new PATMASTableAdapter(),
                MEDMASTableAdapter = new MEDMASTableAdapter(),
                MEDDOCTableAdapter = new MEDDOCTableAdapter(),
                RPPSTMHISTTableAdapter = new RPPSTMHISTTableAdapter(),
                RPPSTMBYOINTableAdapter = new RPPSTMBYOINTableAdapter(),
                RPPSTMINFOTableAdapter = new RPPSTMINFOTableAdapter(),
                RPPSTMPHYTableAdapter = new RPPSTMPHYTableAdapter(),
                RPPSTMTEKIYOUTableAdapter = new RPPSTMTEKIYOUTableAdapter(),
                UpdateOrder = TableAdapterManager.UpdateOrderOption.InsertUpdateDelete,
            };
            // InsertUpdateDelete makes the manager insert in every table first, then update, then
            // delete.
            manager.UpdateAll(ds);
        }
    }
}
