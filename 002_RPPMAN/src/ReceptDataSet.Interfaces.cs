using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RPPMAN.Enums;
using RPPMAN.ReceptDataSetInterfaces;

namespace RPPMAN
{
    /// <summary>
    /// The typed rows and tables as the models see them, through the interfaces of
    /// RPPMAN.ReceptDataSetInterfaces.
    /// </summary>
    public partial class ReceptDataSet
    {
        partial class PATMASRow : IPATMASRow
        {
            public bool TryGet生年月日(out DateTime result)
            {
                return Util.TryParseShortDate(patbdy, out result);
            }

            /// <summary>
            /// The patient's 受付 in the data set. RPPSTMHIST.patcod is a short column and PATMAS.patcod
            /// a long one, so the two are joined here and not by a DataRelation.
            /// </summary>
            public RPPSTMHISTRow[] GetRPPSTMHISTRows()
            {
                var dataSet = Table.DataSet as ReceptDataSet;
                if (dataSet == null)
                {
                    return new RPPSTMHISTRow[0];
                }
                return dataSet.RPPSTMHIST.Where(row => IsLive(row) && !row.IsNull(dataSet.RPPSTMHIST.patcodColumn) && row.patcod == patcod).ToArray();
            }

            IRPPSTMHISTRow[] IPATMASRow.GetRPPSTMHISTRows() => GetRPPSTMHISTRows();
        }

        partial class RPPSTMHISTRow : IRPPSTMHISTRow
        {
            public bool TryGet生年月日(out DateTime result)
            {
                return Util.TryParseShortDate(patbdy, out result);
            }

            public bool TryGet調剤日(out DateTime result)
            {
                return Util.TryParseShortDate(stmday, out result);
            }

            /// <summary>
            /// Sets the flag of dpaychk at the position of t ('1' set, '0' clear).
            /// </summary>
            public void SetDpaychk(DpaychkTypes t, bool v)
            {
                dpaychk = SetFlag(dpaychk, (int)t, v ? '1' : '0', '0');
            }

            /// <summary>
            /// The patient of this 受付 (see PATMASRow.GetRPPSTMHISTRows); null when the patient is not
            /// in the data set.
            /// </summary>
            public PATMASRow PATMASRow
            {
                get
                {
                    var dataSet = Table.DataSet as ReceptDataSet;
                    if (dataSet == null || IsNull(tableRPPSTMHIST.patcodColumn))
                    {
                        return null;
                    }
                    return dataSet.PATMAS.FindBypatcod(patcod);
                }
                set
                {
                    if (value == null)
                    {
                        this[tableRPPSTMHIST.patcodColumn] = DBNull.Value;
                    }
                    else
                    {
                        patcod = checked((short)value.patcod);
                    }
                }
            }

            int IRPPSTMHISTRow.patcod
            {
                get => patcod;
                set => patcod = checked((short)value);
            }

            IPATMASRow IRPPSTMHISTRow.PATMASRow => PATMASRow;

            IRPPSTMBYOINRow[] IRPPSTMHISTRow.GetRPPSTMBYOINRows() => GetRPPSTMBYOINRows();

            IRPPSTMTEKIYOURow[] IRPPSTMHISTRow.GetRPPSTMTEKIYOURows() => GetRPPSTMTEKIYOURows();
        }

        partial class RPPSTMBYOINRow : IRPPSTMBYOINRow
        {
            public bool TryGet処方日(out DateTime result)
            {
                return Util.TryParseShortDate(outdate, out result);
            }

            IRPPSTMHISTRow IRPPSTMBYOINRow.RPPSTMHISTRow => RPPSTMHISTRow;

            IMEDDOCRow IRPPSTMBYOINRow.MEDDOCRowParent
            {
                get => MEDDOCRowParent;
                set => MEDDOCRowParent = (MEDDOCRow)value;
            }

            IMEDMASRow IRPPSTMBYOINRow.MEDMASRow
            {
                get => MEDMASRow;
                set => MEDMASRow = (MEDMASRow)value;
            }

            IRPPSTMINFORow[] IRPPSTMBYOINRow.GetRPPSTMINFORows() => GetRPPSTMINFORows();
        }

        partial class RPPSTMINFORow : IRPPSTMINFORow
        {
            /// <summary>
            /// The character of zain for the given part (剤形, 服用回数, 使用時期, 使用方法); '-' where
            /// zain is shorter.
            /// </summary>
            public char GetZain(ZainTypes 剤形)
            {
                var z = zain ?? "";
                return (int)剤形 < z.Length ? z[(int)剤形] : '-';
            }

            /// <summary>
            /// Pads zain with '-' to its four characters and sets the one of the given part.
            /// </summary>
            public void SetZain(ZainTypes 剤形, char v)
            {
                zain = SetFlag((zain ?? "").PadRight(4, '-'), (int)剤形, v, '-');
            }

            IRPPSTMBYOINRow IRPPSTMINFORow.RPPSTMBYOINRow => RPPSTMBYOINRow;

            IRPPSTMPHYRow[] IRPPSTMINFORow.GetRPPSTMPHYRows() => GetRPPSTMPHYRows();
        }

        partial class RPPSTMPHYRow : IRPPSTMPHYRow
        {
            IRPPSTMINFORow IRPPSTMPHYRow.RPPSTMINFORow => RPPSTMINFORow;
        }

        partial class RPPSTMTEKIYOURow : IRPPSTMTEKIYOURow
        {
        }

        partial class MEDMASRow : IMEDMASRow
        {
            /// <summary>
            /// The doctor of this 医療機関 whose kanji or kana name is the given one (spaces are not
            /// compared); doctors marked deleted are passed over. Null when there is none.
            /// </summary>
            public IMEDDOCRow FindDocByName(string name)
            {
                var dataSet = Table.DataSet as ReceptDataSet;
                if (dataSet == null || string.IsNullOrEmpty(name))
                {
                    return null;
                }
                var key = WithoutSpaces(name);
                return dataSet.MEDDOC.Rows.Cast<MEDDOCRow>().FirstOrDefault(doc => IsLive(doc) && !doc.IsNull(dataSet.MEDDOC.medcodColumn)
                    && doc.medcod == medcod && doc.Isdeleted_atNull()
                    && (WithoutSpaces(doc.docknj) == key || WithoutSpaces(doc.docank) == key));
            }
        }

        partial class MEDDOCRow : IMEDDOCRow
        {
        }

        partial class MEDMASDataTable : IMEDMASDataTable
        {
            IMEDMASRow IMEDMASDataTable.AddMEDMASRow(int medcod, string medank, string medknj, string telnum, string faxnum, string medad1, string medad2, string medmem, string prefcode, string kindcode, string orgcode, string 郵便番号)
            {
                return AddMEDMASRow(medcod, medank, medknj, telnum, faxnum, medad1, medad2, medmem, prefcode, kindcode, orgcode, 郵便番号);
            }

            /// <summary>
            /// The 医療機関 with the given 点数表, 都道府県 and 医療機関コード (prefcode two digits, kindcode
            /// one); null when there is none.
            /// </summary>
            public IMEDMASRow FindBy医療機関コード(点数表コード 点数表, 都道府県コード 都道府県, string orgcode)
            {
                var prefcode = ((int)都道府県).ToString("00");
                var kindcode = ((int)点数表).ToString();
                return Rows.Cast<MEDMASRow>().FirstOrDefault(row => IsLive(row) && row.prefcode == prefcode && row.kindcode == kindcode && row.orgcode == orgcode);
            }

            /// <summary>
            /// The 医療機関 whose kanji or kana name is the given one (spaces are not compared); null
            /// when there is none.
            /// </summary>
            public IMEDMASRow FindByName(string name)
            {
                if (string.IsNullOrEmpty(name))
                {
                    return null;
                }
                var key = WithoutSpaces(name);
                return Rows.Cast<MEDMASRow>().FirstOrDefault(row => IsLive(row) && (WithoutSpaces(row.medknj) == key || WithoutSpaces(row.medank) == key));
            }

            IEnumerator<IMEDMASRow> IEnumerable<IMEDMASRow>.GetEnumerator() => Rows.Cast<IMEDMASRow>().GetEnumerator();
        }

        partial class MEDDOCDataTable : IMEDDOCDataTable
        {
            IMEDDOCRow IMEDDOCDataTable.NewMEDDOCRow() => NewMEDDOCRow();

            void IMEDDOCDataTable.AddMEDDOCRow(IMEDDOCRow row) => AddMEDDOCRow((MEDDOCRow)row);

            IEnumerator<IMEDDOCRow> IEnumerable<IMEDDOCRow>.GetEnumerator() => Rows.Cast<IMEDDOCRow>().GetEnumerator();
        }

        private static string WithoutSpaces(string s)
        {
            return s?.Replace(" ", "").Replace("\u3000", "");
        }
    }
}
