/*
 * Maps the dataset row interfaces onto the models of a prescription under edit. The prescription
 * row works on 処方せん, the dispensing row on 調剤 and its 処方, and the drug row on 医薬品 and the 処方 it
 * sits in. Parent rows are found by following model links up to the parent's DataRow. Child row
 * arrays are built anew from the model's Children on each call.
 */
using System;
using System.Linq;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;

namespace RPPMAN.Models.PrescriptionCSV
{
    // The rows of an imported prescription under edit are views of its models: the columns the
    // models hold read and write them, the rest are kept here; deleting a row takes its line out
    // of the prescription.

    #region IRPPSTMBYOINRow

    public partial class RPPSTMBYOINRowForEdit
    {
        public IRPPSTMHISTRow RPPSTMHISTRow => 処方せん.処方せん受付.DataRow;

        /// <summary>
        /// A new array is built on each call, in the order of 処方せん.Children, so it does not follow
        /// later changes to the prescription.
        /// </summary>
        public IRPPSTMINFORow[] GetRPPSTMINFORows()
        {
            return 処方せん.Children.Select(調剤 => 調剤.DataRow).ToArray();
        }

        public string outdate
        {
            get => Util.DateToShortString(処方せん.処方日);
            set => 処方せん.処方日 = Util.ParseShortDate(value);
        }

        /// <summary>
        /// Parses the text of outdate, so the result is 処方日 after a round trip through the short
        /// date form.
        /// </summary>
        public bool TryGet処方日(out DateTime result)
        {
            return Util.TryParseShortDate(outdate, out result);
        }

        public int 指示種別
        {
            get => (int)処方せん.指示種別;
            set => 処方せん.指示種別 = (指示種別コード)value;
        }

        public int 分割回
        {
            // Reads Value of a nullable, which throws InvalidOperationException when 分割回 is null;
            // check Is分割回Null first, as with a typed row column.
            get => 処方せん.分割回.Value;
            set => 処方せん.分割回 = value;
        }

        public bool Is分割回Null() => 処方せん.分割回 == null;

        public void Set分割回Null() => 処方せん.分割回 = null;

        public int 分割指示回数
        {
            // As with 分割回, the getter throws when 分割指示回数 is null.
            get => 処方せん.分割指示回数.Value;
            set => 処方せん.分割指示回数 = value;
        }

        public bool Is分割指示回数Null() => 処方せん.分割指示回数 == null;

        public void Set分割指示回数Null() => 処方せん.分割指示回数 = null;

        public bool 後発品変更不可
        {
            get => 処方せん.後発品変更不可;
            set => 処方せん.後発品変更不可 = value;
        }

        /// <summary>
        /// These columns have no model property, so they live only on this row object.
        /// </summary>
        public string chkfg_1 { get; set; }
        public short b_patcod { get; set; }
        public int paycode { get; set; }

        public void Delete()
        {
            処方せん.処方せん受付.Children.RemoveRef(処方せん);
        }
    }

    #endregion

    #region IRPPSTMINFORow

    public partial class RPPSTMINFORowForEdit
    {
        /// <summary>
        /// Null until seizai_days is set; until then the getter throws and Isseizai_daysNull is
        /// true.
        /// </summary>
        private int? m_seizai_days;

        public IRPPSTMBYOINRow RPPSTMBYOINRow => 調剤.処方せん.DataRow;

        public IRPPSTMPHYRow[] GetRPPSTMPHYRows()
        {
            return 調剤.処方.Children.Select(医薬品 => 医薬品.DataRow).ToArray();
        }

        /// <summary>
        /// days is the quantity as written on the prescription, not the 処方's 投薬日数.
        /// </summary>
        public int days
        {
            get => 調剤.処方せん上の数量;
            set => 調剤.処方せん上の数量 = value;
        }

        public int 全体日数
        {
            get => 調剤.全体日数;
            set => 調剤.全体日数 = value;
        }

        /// <summary>
        /// The model holds 全体日数 as a plain int, so it never reads as null.
        /// </summary>
        public bool Is全体日数Null() => false;

        public int seizai_days
        {
            get => m_seizai_days.Value;
            set => m_seizai_days = value;
        }

        public bool Isseizai_daysNull() => m_seizai_days == null;

        public int hoken_only
        {
            get => (int)調剤.公費除外;
            set => 調剤.公費除外 = (公費除外Flags)value;
        }

        /// <summary>
        /// Stored on the 処方, so every dispensing that shares that 処方 reads and writes the same
        /// value.
        /// </summary>
        public int join_prev
        {
            get => (int)調剤.処方.剤判定;
            set => 調剤.処方.剤判定 = (剤判定Types)value;
        }

        public string print_memo
        {
            get => 調剤.印刷用メモ;
            set => 調剤.印刷用メモ = value;
        }

        public string chkk1 { get; set; }
        public string chkk2 { get; set; }
        public short i_patcod { get; set; }
        public string jikan { get; set; }
        public string keyi { get; set; }
        public string mermo { get; set; }
        public string part1 { get; set; }
        public string part2 { get; set; }
        public string tokei { get; set; }
        public string tukinuketen { get; set; }
        public int infocode { get; set; }

        /// <summary>
        /// Reads zain as SetZain writes it; a position not yet set reads '-'.
        /// </summary>
        public char GetZain(ZainTypes type)
        {
            // The enum value is the character index: with zain "0A", a type whose value is 1 reads
            // 'A' and one whose value is 2 reads '-'.
            int p = (int)type;
            return (zain != null && p < zain.Length) ? zain[p] : '-';
        }

        public void Delete()
        {
            調剤.処方せん.Children.RemoveRef(調剤);
        }
    }

    #endregion

    #region IRPPSTMPHYRow

    internal partial class RPPSTMPHYRowForEdit
    {
        /// <summary>
        /// Null when the drug's parent is not a 処方; then RPPSTMINFORow is null and Delete does
        /// nothing.
        /// </summary>
        private I処方 処方 => 医薬品.Parent as I処方;

        public IRPPSTMINFORow RPPSTMINFORow => 処方?.DataRow;

        public int phycode { get; set; }
        public int p_patcod { get; set; }

        public void Delete()
        {
            処方?.Children.RemoveRef(医薬品);
        }
    }

    #endregion
}
