/*
 * Gives selected ZAIMAS usage rows a list of options. Each parent gets a new set row in the next
 * bun_1 group, option rows numbered by bun_3 under that set, and search_1/search_2 pointing at the
 * set. Up loads the whole table through the typed adapter on m_conn, changes it in memory and
 * writes everything back with one Update at the end. Down selects the first group of parents
 * again, deletes their child rows and resets their search columns to -1.
 */
using RPPMAN.ReceptDataSetTableAdapters;
using System;
using System.Linq;

namespace RPPMAN
{
    class ModifyZAIMAS内服 : OldMigration
    {
        internal override void Up()
        {
            using (ZAIMASTableAdapter zaimasAdapter = new ZAIMASTableAdapter())
            {
                zaimasAdapter.Connection = m_conn;
                ReceptDataSet.ZAIMASDataTable zaimasTable = new ReceptDataSet.ZAIMASDataTable();
                zaimasAdapter.Fill(zaimasTable);
                // Each Select returns its matches before the loop runs, so rows added inside the
                // loop are not visited. This filter takes zaikei values ending in 前 or 後 that do
                // not contain 寝.
                foreach (var item in zaimasTable.Select("(zaikei like '%前' or zaikei like '%後') and zaikei not like '%寝%'"))
                {
                    Add食前後使用方法(zaimasTable, (ReceptDataSet.ZAIMASRow)item);
                }
                foreach (var item in zaimasTable.Select("zaikei = '就寝前'"))
                {
                    Add就寝前使用方法(zaimasTable, (ReceptDataSet.ZAIMASRow)item);
                }
                foreach (var item in zaimasTable.Select("zaikei = '起床時'"))
                {
                    Add起床時使用方法(zaimasTable, (ReceptDataSet.ZAIMASRow)item);
                }
                zaimasAdapter.Update(zaimasTable);
            }
        }

        private void Add食前後使用方法(ReceptDataSet.ZAIMASDataTable table, ReceptDataSet.ZAIMASRow parent)
        {
            ReceptDataSet.ZAIMASRow selection = Addセット(table, parent);
            parent.search_1 = selection.bun_1;
            parent.search_2 = selection.bun_2;
            // For zaikei 食後, the options read 食後, 食直後, 食後１０分 and 食後３０分.
            Add選択肢(table, selection, 1, parent.zaikei, parent.kaisi_pos);
            Add選択肢(table, selection, 2, parent.zaikei.Replace("食", "食直"), parent.kaisi_pos);
            Add選択肢(table, selection, 3, parent.zaikei + "１０分", parent.kaisi_pos);
            Add選択肢(table, selection, 4, parent.zaikei + "３０分", parent.kaisi_pos);
        }

        private void Add就寝前使用方法(ReceptDataSet.ZAIMASDataTable table, ReceptDataSet.ZAIMASRow parent)
        {
            ReceptDataSet.ZAIMASRow selection = Addセット(table, parent);
            parent.search_1 = selection.bun_1;
            parent.search_2 = selection.bun_2;
            Add選択肢(table, selection, 1, parent.zaikei, parent.kaisi_pos);
            Add選択肢(table, selection, 2, "就寝直前", parent.kaisi_pos);
        }

        private void Add起床時使用方法(ReceptDataSet.ZAIMASDataTable table, ReceptDataSet.ZAIMASRow parent)
        {
            ReceptDataSet.ZAIMASRow selection = Addセット(table, parent);
            parent.search_1 = selection.bun_1;
            parent.search_2 = selection.bun_2;
            Add選択肢(table, selection, 1, parent.zaikei, parent.kaisi_pos);
            Add選択肢(table, selection, 2, "起床時直ぐ", parent.kaisi_pos);
        }

        private ReceptDataSet.ZAIMASRow Addセット(ReceptDataSet.ZAIMASDataTable table, ReceptDataSet.ZAIMASRow parent)
        {
            ReceptDataSet.ZAIMASRow row = table.NewZAIMASRow();
            // The new set joins group bun_1 + 1 and takes the next free bun_2 there. Rows added
            // earlier in the same run are in the table, so their sets are counted too.
            var list = table.Select(string.Format("bun_1 = {0}", parent.bun_1 + 1));
            ReceptDataSet.ZAIMASRow[] rows = list != null ? (ReceptDataSet.ZAIMASRow[])list : new ReceptDataSet.ZAIMASRow[0];

            row.bun_1 = parent.bun_1 + 1;
            // Concat with 0 gives bun_2 1 for an empty group, and a group holding 1 and 5 gives 6.
            row.bun_2 = rows.Select(_ => _.bun_2).Concat(new int[] { 0 }).Max() + 1;
            // The set row takes bun_3 "-1", while its options take "1", "2" and so on.
            row.bun_3 = "-1";
            row.zaikei = parent.zaikei + "選択肢";
            row.search_1 = -1;
            row.search_2 = -1;

            table.AddZAIMASRow(row);

            return row;
        }

        private void Add選択肢(ReceptDataSet.ZAIMASDataTable table, ReceptDataSet.ZAIMASRow selection, int bun_3, string zaikei, string kaisi_pos)
        {
            ReceptDataSet.ZAIMASRow row = table.NewZAIMASRow();
            row.bun_1 = selection.bun_1;
            row.bun_2 = selection.bun_2;
            row.bun_3 = bun_3.ToString();
            row.zaikei = zaikei;
            row.search_1 = -1;
            row.search_2 = -1;
            // Options copy the parent's kaisi_pos, while Addセット leaves it unset on the set row.
            row.kaisi_pos = kaisi_pos;

            table.AddZAIMASRow(row);
        }

        internal override void Down()
        {
            using (ZAIMASTableAdapter zaimasAdapter = new ZAIMASTableAdapter())
            {
                zaimasAdapter.Connection = m_conn;
                ReceptDataSet.ZAIMASDataTable zaimasTable = new ReceptDataSet.ZAIMASDataTable();
                zaimasAdapter.Fill(zaimasTable);
                foreach (var item in zaimasTable.Select("(zaikei like '%前' or zaikei like '%後') and zaikei not like '%寝%'"))
                {
                    // Each row returned by the typed dataset's GetZAIMASRows is marked deleted,
                    // and the Update below removes it from the database.
                    foreach (var child in ((ReceptDataSet.ZAIMASRow)item).GetZAIMASRows())
                    {
                        child.Delete();
                    }
                    ((ReceptDataSet.ZAIMASRow)item).search_1 = -1;
                    ((ReceptDataSet.ZAIMASRow)item).search_2 = -1;
                }
                zaimasAdapter.Update(zaimasTable);
            }
        }
    }
}
