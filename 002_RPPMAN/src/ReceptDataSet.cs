using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.Linq;
using RPPMAN.ReceptDataSetTableAdapters;

namespace RPPMAN
{
    public partial class ReceptDataSet
    {
        /// <summary>
        /// Drops the rows that break a foreign key because their parent was not loaded with them
        /// (a 処方せん whose b_patcod names this patient under another patient's 受付, a 剤 under a
        /// deleted 処方せん, ...), together with their own children. The rows are only taken out of
        /// the data set, not deleted in the database, and leave no pending change behind.
        /// </summary>
        public void FixConstraints()
        {
            var orphans = new List<DataRow>();
            foreach (DataTable table in Tables)
            {
                foreach (var constraint in table.Constraints.OfType<ForeignKeyConstraint>())
                {
                    foreach (DataRow row in table.Rows)
                    {
                        if (row.RowState != DataRowState.Deleted && IsOrphan(row, constraint))
                        {
                            CollectWithChildren(row, orphans);
                        }
                    }
                }
            }
            // Children first, so that no removal cascades onto a row still in the list.
            for (int i = orphans.Count - 1; i >= 0; i--)
            {
                if (orphans[i].RowState != DataRowState.Detached)
                {
                    orphans[i].Table.Rows.Remove(orphans[i]);
                }
            }
        }

        private static bool IsOrphan(DataRow row, ForeignKeyConstraint constraint)
        {
            var values = new object[constraint.Columns.Length];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = row[constraint.Columns[i]];
                // A child whose key is null has no parent to miss.
                if (values[i] == DBNull.Value)
                {
                    return false;
                }
            }
            return !constraint.RelatedTable.Rows.Cast<DataRow>().Any(parent => parent.RowState != DataRowState.Deleted
                && constraint.RelatedColumns.Select((column, i) => parent[column].Equals(values[i])).All(match => match));
        }

        private static void CollectWithChildren(DataRow row, List<DataRow> rows)
        {
            if (rows.Contains(row))
            {
                return;
            }
            rows.Add(row);
            foreach (DataRelation relation in row.Table.ChildRelations)
            {
                if (relation.ChildKeyConstraint == null)
                {
                    continue;
                }
                foreach (var child in row.GetChildRows(relation))
                {
                    CollectWithChildren(child, rows);
                }
            }
        }

        /// <summary>
        /// The larger of the highest value of the column in the table (deleted rows included, by
        /// their original value) and the highest one in the database, plus one. The rows of an
        /// edit are numbered before they are saved, so both count.
        /// </summary>
        internal static int NextValue(DataColumn column, int? databaseMax)
        {
            var max = databaseMax ?? 0;
            foreach (DataRow row in column.Table.Rows)
            {
                var version = row.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Default;
                if (row.RowState != DataRowState.Detached && !row.IsNull(column, version))
                {
                    max = Math.Max(max, (int)row[column, version]);
                }
            }
            return max + 1;
        }

        partial class PATMASDataTable
        {
            public int GetNextPatCod()
            {
                using (var adapter = new PATMASTableAdapter())
                {
                    return NextValue(patcodColumn, adapter.GetMaxPatcod());
                }
            }
        }

        partial class RPPSTMHISTDataTable
        {
            public int GetNextStmCode()
            {
                using (var adapter = new RPPSTMHISTTableAdapter())
                {
                    return NextValue(stmcodeColumn, adapter.GetMaxStmcode());
                }
            }
        }

        partial class RPPSTMBYOINDataTable
        {
            public int GetNextPayCode()
            {
                using (var adapter = new RPPSTMBYOINTableAdapter())
                {
                    return NextValue(paycodeColumn, adapter.GetMaxPaycode());
                }
            }
        }

        partial class RPPSTMINFODataTable
        {
            public int GetNextInfoCode()
            {
                using (var adapter = new RPPSTMINFOTableAdapter())
                {
                    return NextValue(infocodeColumn, adapter.GetMaxInfocode());
                }
            }
        }

        partial class RPPSTMPHYDataTable
        {
            public int GetNextPhyCode()
            {
                using (var adapter = new RPPSTMPHYTableAdapter())
                {
                    return NextValue(phycodeColumn, adapter.GetMaxPhycode());
                }
            }
        }

        partial class RPPSTMTEKIYOUDataTable
        {
            public int GetNextID()
            {
                using (var adapter = new RPPSTMTEKIYOUTableAdapter())
                {
                    return NextValue(idColumn, adapter.GetMaxId());
                }
            }
        }

        partial class MEDMASDataTable
        {
            public int GetNextMedcod()
            {
                using (var adapter = new MEDMASTableAdapter())
                {
                    return NextValue(medcodColumn, adapter.GetMaxMedcod());
                }
            }
        }

        partial class MEDDOCDataTable
        {
            public int GetNextID()
            {
                using (var adapter = new MEDDOCTableAdapter())
                {
                    return NextValue(IDColumn, adapter.GetMaxID());
                }
            }

            /// <summary>
            /// Doctors are numbered per 医療機関: the next doccod after the highest one of medcod.
            /// </summary>
            public int GetNextDoccod(int medcod)
            {
                int max;
                using (var adapter = new MEDDOCTableAdapter())
                {
                    max = adapter.GetMaxDoccod(medcod) ?? 0;
                }
                foreach (MEDDOCRow row in Rows)
                {
                    var version = row.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Default;
                    if (row.RowState != DataRowState.Detached && !row.IsNull(medcodColumn, version) && !row.IsNull(doccodColumn, version)
                        && (int)row[medcodColumn, version] == medcod)
                    {
                        max = Math.Max(max, (int)row[doccodColumn, version]);
                    }
                }
                return max + 1;
            }
        }

        partial class 自己負担限度額DataTable
        {
            public int GetNextId()
            {
                using (var adapter = new 自己負担限度額TableAdapter())
                {
                    return NextValue(idColumn, adapter.GetMaxId());
                }
            }
        }

        partial class 他病院負担額DataTable
        {
            public int GetNextId()
            {
                using (var adapter = new 他病院負担額TableAdapter())
                {
                    return NextValue(idColumn, adapter.GetMaxId());
                }
            }
        }

        partial class PRINTDataTable
        {
            /// <summary>
            /// The lines of one ひな形 (report type and format) in PRINT_ID order. A null format is the
            /// report's unnamed one ('').
            /// </summary>
            public PRINTRow[] SelectByReportTypeAndPrintData(string report_type, string print_data)
            {
                print_data = print_data ?? "";
                return this.Where(row => IsLive(row) && row.REPORT_TYPE == report_type && row.PRINT_DATA == print_data)
                    .OrderBy(row => row.PRINT_ID)
                    .ToArray();
            }

            /// <summary>
            /// The formats (PRINT_DATA) that the report type has, each once, in table order.
            /// </summary>
            public List<string> GetPrintDataListByReportType(string report_type)
            {
                return this.Where(row => IsLive(row) && row.REPORT_TYPE == report_type)
                    .Select(row => row.PRINT_DATA)
                    .Distinct()
                    .ToList();
            }
        }

        partial class PRINTERRow
        {
            /// <summary>
            /// Gives the document the saved page setup: margins (hundredths of an inch), printer,
            /// paper, paper source and orientation. A printer that is no longer installed, or a
            /// paper or source the printer does not offer, is left at the document's default.
            /// </summary>
            public void ReadSettings(PrintDocument document)
            {
                var page = document.DefaultPageSettings;
                if (!IsNull(tablePRINTER.margin_leftColumn) && !IsNull(tablePRINTER.margin_rightColumn)
                    && !IsNull(tablePRINTER.margin_topColumn) && !IsNull(tablePRINTER.margin_bottomColumn))
                {
                    page.Margins = new Margins(margin_left, margin_right, margin_top, margin_bottom);
                }
                var printerName = IsNull(tablePRINTER.printer_nameColumn) ? "" : printer_name;
                if (printerName != "" && PrinterSettings.InstalledPrinters.Cast<string>().Contains(printerName))
                {
                    document.PrinterSettings.PrinterName = printerName;
                    page = document.DefaultPageSettings;
                }
                if (!IsNull(tablePRINTER.paper_nameColumn))
                {
                    var paperSize = document.PrinterSettings.PaperSizes.Cast<PaperSize>().FirstOrDefault(p => p.PaperName == paper_name);
                    if (paperSize != null)
                    {
                        page.PaperSize = paperSize;
                    }
                }
                if (!IsNull(tablePRINTER.paper_sourceColumn))
                {
                    var paperSource = document.PrinterSettings.PaperSources.Cast<PaperSource>().FirstOrDefault(p => p.SourceName == paper_source);
                    if (paperSource != null)
                    {
                        page.PaperSource = paperSource;
                    }
                }
                if (!IsNull(tablePRINTER.landscapeColumn) && bool.TryParse(landscape, out var isLandscape))
                {
                    page.Landscape = isLandscape;
                }
            }

            /// <summary>
            /// Keeps the document's page setup in this row (see ReadSettings).
            /// </summary>
            public void WriteSettings(PrintDocument document)
            {
                var page = document.DefaultPageSettings;
                margin_left = page.Margins.Left;
                margin_right = page.Margins.Right;
                margin_top = page.Margins.Top;
                margin_bottom = page.Margins.Bottom;
                printer_name = document.PrinterSettings.PrinterName ?? "";
                paper_name = page.PaperSize?.PaperName ?? "";
                paper_source = page.PaperSource?.SourceName ?? "";
                landscape = page.Landscape.ToString();
            }
        }

        partial class RPPSTMINFORow
        {
            /// <summary>
            /// The flags of chkfg, one character each ('1' set, '0' clear) at the position of the
            /// member. Their meaning is not known; 不明4 is the one the preparation fee sets.
            /// </summary>
            public enum ChkfgTypes
            {
                不明1,
                不明2,
                不明3,
                不明4,
            }

            public void SetChkfg(ChkfgTypes type, bool value)
            {
                chkfg = SetFlag(chkfg, (int)type, value ? '1' : '0', '0');
            }
        }

        /// <summary>
        /// The flag string with the character at index set; a null or shorter string is first
        /// padded with pad.
        /// </summary>
        internal static string SetFlag(string flags, int index, char value, char pad)
        {
            var builder = new System.Text.StringBuilder(flags ?? "");
            while (builder.Length <= index)
            {
                builder.Append(pad);
            }
            builder[index] = value;
            return builder.ToString();
        }

        internal static bool IsLive(DataRow row)
        {
            return row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached;
        }
    }
}
