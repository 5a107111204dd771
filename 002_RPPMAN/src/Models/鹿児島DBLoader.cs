/*
 * Loads receipt data for a target month and for the month before it, then combines the two into
 * the caller's dataset. LoadDB fills two fresh datasets through LoadDBBase, updating the status
 * text before each phase, and then hands both to MergeData. Master tables (patients, medicines,
 * doctors) keep every current-month row and add a previous-month row only when its key is not
 * already present. History and its dependent tables are split on whether the history row's pbcpy1
 * starts with "12": rows without that prefix come from the current month, and rows with it come
 * from the previous month.
 */
using RPPMAN.Models;
using System;

namespace RPPMAN.Models
{
    internal class 鹿児島DBLoader : DBLoader
    {
        /// <summary>
        /// Both months are loaded into separate new datasets rather than into result, so result is
        /// written only by MergeData after both loads finish.
        /// </summary>
        protected override void LoadDB(DateTime target_month, RPPMAN.ReceptDataSet result, Action<string> SetStatusText, Action<int> SetProgressValue, Action<int> SetProgressMax)
        {
            ReceptDataSet current_dataset = new ReceptDataSet();
            SetStatusText("指定月データ読み込み中...");
            LoadDBBase(target_month, current_dataset, SetProgressValue, SetProgressMax);
            // AddMonths rolls the year back for the first month and clamps the day to the shorter
            // month's length, so the 31st becomes the 30th in a 30-day month.
            DateTime prev_date = target_month.AddMonths(-1);
            ReceptDataSet prev_dataset = new ReceptDataSet();
            SetStatusText("前月データ読み込み中...");
            LoadDBBase(prev_date, prev_dataset, SetProgressValue, SetProgressMax);
            SetStatusText("データ合成中...");
            MergeData(result, current_dataset, prev_dataset, SetProgressValue, SetProgressMax);
        }


        /// <summary>
        /// Clears result and imports rows from nine tables, moving progress from 0 to 9 with one
        /// step per table. EnforceConstraints is still false when the method returns, because
        /// nothing here sets it back.
        /// </summary>
        private void MergeData(ReceptDataSet result, ReceptDataSet current_dataset, ReceptDataSet prev_dataset, Action<int> SetProgressValue, Action<int> SetProgressMax)
        {
            result.Clear();
            result.EnforceConstraints = false;  // 参照整合性エラーチェックするとMergeに失敗するんで、チェックしないように
            SetProgressMax(9);
            SetProgressValue(0);
            MergePATMAS(result.PATMAS, current_dataset.PATMAS, prev_dataset.PATMAS);
            SetProgressValue(1);
            MergeRPPSTMHIST(result.RPPSTMHIST, current_dataset.RPPSTMHIST, prev_dataset.RPPSTMHIST);
            SetProgressValue(2);
            MergeMEDMAS(result.MEDMAS, current_dataset.MEDMAS, prev_dataset.MEDMAS);
            SetProgressValue(3);
            MergeMEDDOC(result.MEDDOC, current_dataset.MEDDOC, prev_dataset.MEDDOC);
            SetProgressValue(4);
            MergeRPPSTMBYOIN(result.RPPSTMBYOIN, current_dataset.RPPSTMBYOIN, prev_dataset.RPPSTMBYOIN);
            SetProgressValue(5);
            MergeRPPSTMINFO(result.RPPSTMINFO, current_dataset.RPPSTMINFO, prev_dataset.RPPSTMINFO);
            SetProgressValue(6);
            MergeRPPSTMPHY(result.RPPSTMPHY, current_dataset.RPPSTMPHY, prev_dataset.RPPSTMPHY);
            SetProgressValue(7);
            MergeKOUMODE(result.KOUMODE, current_dataset.KOUMODE, prev_dataset.KOUMODE);
            SetProgressValue(8);
            MergeRPPSTMTEKIYOU(result.RPPSTMTEKIYOU, current_dataset.RPPSTMTEKIYOU, prev_dataset.RPPSTMTEKIYOU);
            SetProgressValue(9);
            // ImportRow keeps each source row's state, and AcceptChanges then marks every imported
            // row Unchanged.
            result.AcceptChanges();
        }

        /// <summary>
        /// Current-month rows are imported first, so a patcod found in both months keeps its
        /// current version. A patcod found only in the previous month is added from prev.
        /// </summary>
        private static void MergePATMAS(ReceptDataSet.PATMASDataTable result, ReceptDataSet.PATMASDataTable current, ReceptDataSet.PATMASDataTable prev)
        {
            foreach (ReceptDataSet.PATMASRow r in current)//更新月
            {
                result.ImportRow(r);
            }
            foreach (ReceptDataSet.PATMASRow r in prev)
            {
                if (result.FindBypatcod(r.patcod) == null)
                {
                    result.ImportRow(r);
                }
            }
        }


        /// <summary>
        /// The two passes are complementary. A row whose pbcpy1 is "12…" is taken only from prev,
        /// and any other row is taken only from current. The same pbcpy1 value in both months
        /// therefore never yields two rows.
        /// </summary>
        private static void MergeRPPSTMHIST(ReceptDataSet.RPPSTMHISTDataTable result, ReceptDataSet.RPPSTMHISTDataTable current, ReceptDataSet.RPPSTMHISTDataTable prev)
        {
            foreach (ReceptDataSet.RPPSTMHISTRow r in current)//更新月
            {
                if (!r.pbcpy1.StartsWith("12"))
                {
                    result.ImportRow(r);
                }
            }
            foreach (ReceptDataSet.RPPSTMHISTRow r in prev)//前月の12
            {
                if (r.pbcpy1.StartsWith("12"))
                {
                    result.ImportRow(r);
                }
            }
        }

        /// <summary>
        /// Same rule as MergePATMAS, keyed on medcod: current wins, and prev fills in codes that
        /// current lacks.
        /// </summary>
        private static void MergeMEDMAS(ReceptDataSet.MEDMASDataTable result, ReceptDataSet.MEDMASDataTable current, ReceptDataSet.MEDMASDataTable prev)
        {
            foreach (ReceptDataSet.MEDMASRow r in current)//更新月
            {
                result.ImportRow(r);
            }
            foreach (ReceptDataSet.MEDMASRow r in prev)
            {
                if (result.FindBymedcod(r.medcod) == null)
                {
                    result.ImportRow(r);
                }
            }
        }


        /// <summary>
        /// Same rule as MergePATMAS, keyed on ID.
        /// </summary>
        private static void MergeMEDDOC(ReceptDataSet.MEDDOCDataTable result, ReceptDataSet.MEDDOCDataTable current, ReceptDataSet.MEDDOCDataTable prev)
        {
            foreach (ReceptDataSet.MEDDOCRow r in current)//更新月
            {
                result.ImportRow(r);
            }
            foreach (ReceptDataSet.MEDDOCRow r in prev)
            {
                if (result.FindByID(r.ID) == null)
                {
                    result.ImportRow(r);
                }
            }
        }

        /// <summary>
        /// The prefix is read from the parent history row in the source dataset, so each row
        /// follows its history row into or out of result. A row with no parent makes RPPSTMHISTRow
        /// null, and reading pbcpy1 then throws.
        /// </summary>
        private static void MergeRPPSTMBYOIN(ReceptDataSet.RPPSTMBYOINDataTable result, ReceptDataSet.RPPSTMBYOINDataTable current, ReceptDataSet.RPPSTMBYOINDataTable prev)
        {
            foreach (ReceptDataSet.RPPSTMBYOINRow r in current)//更新月
            {
                if (!r.RPPSTMHISTRow.pbcpy1.StartsWith("12"))
                {
                    result.ImportRow(r);
                }
            }
            foreach (ReceptDataSet.RPPSTMBYOINRow r in prev)//前月の12
            {
                if (r.RPPSTMHISTRow.pbcpy1.StartsWith("12"))
                {
                    result.ImportRow(r);
                }
            }

        }
        /// <summary>
        /// Walks two relations up to the history row, so each row is kept or dropped together with
        /// its BYOIN parent.
        /// </summary>
        private static void MergeRPPSTMINFO(ReceptDataSet.RPPSTMINFODataTable result, ReceptDataSet.RPPSTMINFODataTable current, ReceptDataSet.RPPSTMINFODataTable prev)
        {
            foreach (ReceptDataSet.RPPSTMINFORow r in current)//更新月
            {
                if (!r.RPPSTMBYOINRow.RPPSTMHISTRow.pbcpy1.StartsWith("12"))
                {
                    result.ImportRow(r);
                }
            }
            foreach (ReceptDataSet.RPPSTMINFORow r in prev)//前月の12
            {
                if (r.RPPSTMBYOINRow.RPPSTMHISTRow.pbcpy1.StartsWith("12"))
                {
                    result.ImportRow(r);
                }
            }
        }

        /// <summary>
        /// Walks three relations up (INFO, then BYOIN, then HIST), so these rows follow the same
        /// month choice as their ancestors.
        /// </summary>
        private static void MergeRPPSTMPHY(ReceptDataSet.RPPSTMPHYDataTable result, ReceptDataSet.RPPSTMPHYDataTable current, ReceptDataSet.RPPSTMPHYDataTable prev)
        {
            foreach (ReceptDataSet.RPPSTMPHYRow r in current)//更新月
            {
                if (!r.RPPSTMINFORow.RPPSTMBYOINRow.RPPSTMHISTRow.pbcpy1.StartsWith("12"))
                {
                    result.ImportRow(r);
                }
            }
            foreach (ReceptDataSet.RPPSTMPHYRow r in prev)//前月の12
            {
                if (r.RPPSTMINFORow.RPPSTMBYOINRow.RPPSTMHISTRow.pbcpy1.StartsWith("12"))
                {
                    result.ImportRow(r);
                }
            }
        }

        /// <summary>
        /// No key lookup or prefix filter applies here. Every row from both months is imported, so
        /// a row present in both months appears twice.
        /// </summary>
        private static void MergeKOUMODE(ReceptDataSet.KOUMODEDataTable result, ReceptDataSet.KOUMODEDataTable current, ReceptDataSet.KOUMODEDataTable prev)
        {
            foreach (ReceptDataSet.KOUMODERow r in current)//更新月
            {
                result.ImportRow(r);
            }
            foreach (ReceptDataSet.KOUMODERow r in prev)
            {
                result.ImportRow(r);
            }
        }

        /// <summary>
        /// Like MergeRPPSTMBYOIN, this reads pbcpy1 from the directly related history row to pick
        /// the month.
        /// </summary>
        private static void MergeRPPSTMTEKIYOU(ReceptDataSet.RPPSTMTEKIYOUDataTable result, ReceptDataSet.RPPSTMTEKIYOUDataTable current, ReceptDataSet.RPPSTMTEKIYOUDataTable prev)
        {
            foreach (ReceptDataSet.RPPSTMTEKIYOURow r in current)//更新月
            {
                if (!r.RPPSTMHISTRow.pbcpy1.StartsWith("12"))
                {
                    result.ImportRow(r);
                }
            }
            foreach (ReceptDataSet.RPPSTMTEKIYOURow r in prev)//前月の12
            {
                if (r.RPPSTMHISTRow.pbcpy1.StartsWith("12"))
                {
                    result.ImportRow(r);
                }
            }
        }
    }
}
