/*
 * Fills a ReceptDataSet from the database, either for one month or for a begin/end term, and
 * reports progress through callbacks the caller supplies. Both static Load entry points go through
 * GetInstance, and the month path reaches LoadDBBase through NormalDBLoader's override, which
 * first sets a status text. Each path turns constraints off, then fills eleven tables one table
 * adapter at a time while stepping progress from 0 to 11. It then hands the dataset to
 * Util.EnforceConstraints. Before a month load, Fix調剤日 rewrites stored RPPSTMHIST dates in the
 * database itself, so loading a month can change data and not only read it.
 */
using RPPMAN.ReceptDataSetTableAdapters;
using System;
using System.Data.OleDb;

namespace RPPMAN.Models
{
    public abstract class DBLoader
    {
        public static void Load(DateTime target_month, ReceptDataSet receptDataSet1, Action<string> SetStatusText, Action<int> SetProgressValue, Action<int> SetProgressMax)
        {
            GetInstance().LoadDB(target_month, receptDataSet1, SetStatusText, SetProgressValue, SetProgressMax);
        }
        public static void Load(string begin_date, string end_date, ReceptDataSet receptDataSet1, Action<int> SetProgressValue, Action<int> SetProgressMax)
        {
            GetInstance().LoadDB(begin_date, end_date, receptDataSet1, SetProgressValue, SetProgressMax);
        }
        /// <summary>
        /// Each Load call gets a new NormalDBLoader, so the month load sets the status text before
        /// any table is filled.
        /// </summary>
        private static DBLoader GetInstance()
        {
            return new NormalDBLoader();
        }

        /// <summary>
        /// Month-load hook; the override decides what happens around LoadDBBase, which does the
        /// filling.
        /// </summary>
        protected abstract void LoadDB(DateTime target_month, ReceptDataSet result, Action<string> SetStatusText, Action<int> SetProgressValue, Action<int> SetProgressMax);
        protected void LoadDBBase(DateTime target_month, ReceptDataSet result, Action<int> SetProgressValue, Action<int> SetProgressMax)
        {
            // 令和から平成対応補応急処置
            Fix調剤日(target_month);

            // Tables are filled one at a time, so child rows can arrive before their parent rows;
            // constraints stay off until Util.EnforceConstraints runs at the end.
            result.EnforceConstraints = false;
            // Builds the month key from the Japanese-era year/month, shortened by
            // Util.EraLongToShort, and appends the SQL wildcard % so the pattern covers any stmday
            // that begins with that year/month.
            var stmday = Util.EraLongToShort(target_month.ToString("gyy/MM", Util.Get和暦Culture()))+"%";
            // There are eleven fills, each followed by one progress step, so the value runs from 0
            // through 11.
            SetProgressMax(11);
            SetProgressValue(0);
            using (var adapter = new PATMASTableAdapter())
                adapter.FillByMonth(result.PATMAS, stmday);
            SetProgressValue(1);
            using (var adapter = new RPPSTMHISTTableAdapter())
                adapter.FillByMonth(result.RPPSTMHIST, stmday);
            SetProgressValue(2);
            using (var adapter = new MEDMASTableAdapter())
                adapter.FillByMonth(result.MEDMAS, stmday);
            SetProgressValue(3);
            using (var adapter = new MEDDOCTableAdapter())
                adapter.FillByMonth(result.MEDDOC, stmday);
            SetProgressValue(4);
            using (var adapter = new RPPSTMBYOINTableAdapter())
                adapter.FillByMonth(result.RPPSTMBYOIN, stmday);
            SetProgressValue(5);
            using (var adapter = new RPPSTMINFOTableAdapter())
                adapter.FillByMonth(result.RPPSTMINFO, stmday);
            SetProgressValue(6);
            using (var adapter = new RPPSTMPHYTableAdapter())
                adapter.FillByMonth(result.RPPSTMPHY, stmday);
            SetProgressValue(7);
            // KOUMODE is filled from the DateTime itself rather than from the era pattern.
            using (var adapter = new KOUMODETableAdapter())
                adapter.FillByMonth(result.KOUMODE, target_month);
            SetProgressValue(8);
            using (var adapter = new RPPSTMTEKIYOUTableAdapter())
                adapter.FillByMonth(result.RPPSTMTEKIYOU, stmday);
            SetProgressValue(9);
            // The last two tables are keyed by the Gregorian year/month, for example 2021/04, not
            // by the era pattern.
            var yyyymm = target_month.ToString("yyyy/MM", Util.Get西暦Culture());
            using (var adapter = new 自己負担限度額TableAdapter())
                adapter.FillByMonth(result.自己負担限度額, yyyymm);
            SetProgressValue(10);
            using (var adapter = new 他病院負担額TableAdapter())
                adapter.FillByMonth(result.他病院負担額, yyyymm);
            SetProgressValue(11);
            Util.EnforceConstraints(result);
        }
        // 令和対応: 平成表記(H3x)で保存された調剤日を
        // 令和表記(R0x)に書き換えておく
        private void Fix調剤日(DateTime target_month)
        {
            // This is the same era year/month string that LoadDBBase builds; only months whose
            // short form starts with R0 get the rewrite.
            string rDateStr = Util.EraLongToShort(target_month.ToString("gyy/MM", Util.Get和暦Culture()));
            if (!rDateStr.StartsWith("R0"))
                return;
            // ↓でいいはず
            var stmday = rDateStr.Replace("R0", "H3") + "%";
            // XXX: ここ直で実行、adapterの逃げ道が見当たらず
            using (var conn = new OleDbConnection(Properties.Settings.Default.ReceptConnectionString))
            {
                conn.Open();
                using (var cmd = new OleDbCommand())
                {
                    cmd.Connection = conn;
                    // MID is 1-based, so MID(stmday, 3) keeps everything after the first two
                    // characters. For a target month of R01/05, the pattern is H31/05%, and a
                    // stmday starting H31/05 becomes one starting R01/05.
                    cmd.CommandText = "UPDATE RPPSTMHIST SET stmday = 'R0' + MID(stmday, 3) WHERE stmday LIKE ?";
                    cmd.Parameters.AddWithValue("@stmday", stmday);
                    cmd.ExecuteScalar();
                }
            }
        }
        /// <summary>
        /// Term load used by the string Load overload; unlike the month path, it runs no date
        /// rewrite and sets no status text.
        /// </summary>
        private void LoadDB(string begin_date, string end_date, ReceptDataSet result, Action<int> SetProgressValue, Action<int> SetProgressMax)
        {
            result.EnforceConstraints = false;
            // A six-character end date is taken as year/month only, and the month's last day is
            // added so the term reaches the end of that month (and parses below).
            if (end_date.Length == 6)
                end_date += "/" + Util.ParseShortDate(end_date + "/01").AddMonths(1).AddDays(-1).Day.ToString("00");
            SetProgressMax(11);
            SetProgressValue(0);
            using (var adapter = new PATMASTableAdapter())
                adapter.FillByTerm(result.PATMAS, begin_date, end_date);
            SetProgressValue(1);
            using (var adapter = new RPPSTMHISTTableAdapter())
                adapter.FillByTerm(result.RPPSTMHIST, begin_date, end_date);
            SetProgressValue(2);
            using (var adapter = new MEDMASTableAdapter())
                adapter.FillByTerm(result.MEDMAS, begin_date, end_date);
            SetProgressValue(3);
            using (var adapter = new MEDDOCTableAdapter())
                adapter.FillByTerm(result.MEDDOC, begin_date, end_date);
            SetProgressValue(4);
            using (var adapter = new RPPSTMBYOINTableAdapter())
                adapter.FillByTerm(result.RPPSTMBYOIN, begin_date, end_date);
            SetProgressValue(5);
            using (var adapter = new RPPSTMINFOTableAdapter())
                adapter.FillByTerm(result.RPPSTMINFO, begin_date, end_date);
            SetProgressValue(6);
            using (var adapter = new RPPSTMPHYTableAdapter())
                adapter.FillByTerm(result.RPPSTMPHY, begin_date, end_date);
            SetProgressValue(7);
            // The string term is parsed to DateTime values for KOUMODE and for the Gregorian
            // year/month range of the last two tables.
            DateTime t0;
            DateTime t1;
            Util.TryParseShortDate(begin_date, out t0);
            Util.TryParseShortDate(end_date, out t1);
            using (var adapter = new KOUMODETableAdapter())
                adapter.FillByTerm(result.KOUMODE, t0, t1);
            SetProgressValue(8);
            using (var adapter = new RPPSTMTEKIYOUTableAdapter())
                adapter.FillByTerm(result.RPPSTMTEKIYOU, begin_date, end_date);
            SetProgressValue(9);
            var from_yyyymm = t0.ToString("yyyy/MM", Util.Get西暦Culture());
            var to_yyyymm = t1.ToString("yyyy/MM", Util.Get西暦Culture());
            using (var adapter = new 自己負担限度額TableAdapter())
                adapter.FillByTerm(result.自己負担限度額, from_yyyymm, to_yyyymm);
            SetProgressValue(10);
            using (var adapter = new 他病院負担額TableAdapter())
                adapter.FillByTerm(result.他病院負担額, from_yyyymm, to_yyyymm);
            SetProgressValue(11);
            Util.EnforceConstraints(result);
        }
    }
    /// <summary>
    /// GetInstance returns this loader; it shows a loading status and then runs the shared month
    /// load.
    /// </summary>
    class NormalDBLoader:DBLoader
    {
        protected override void LoadDB(DateTime target_month, ReceptDataSet result, Action<string> SetStatusText, Action<int> SetProgressValue, Action<int> SetProgressMax)
        {
            SetStatusText("読み込み中...");
            LoadDBBase(target_month, result, SetProgressValue, SetProgressMax);
        }
    }
}
