/*
 * Models one prescription, stored in an IRPPSTMBYOINRow, whose children are dispensing entries
 * stored in IRPPSTMINFORow rows. Load validates the issue date and registers the institution and
 * doctor with the ModelSet. It then creates one child per info row in infocode order and registers
 * each child's 処方. Most properties read and write the data row directly. On top of that sit
 * generated extra entries for one-dose-packaged drugs beyond a day limit, copying into another
 * reception, warning checks and a multi-level ordering.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RPPMAN.Models
{
    public class C処方せん
        : CompositeModelBase<IRPPSTMBYOINRow, C調剤, IRPPSTMINFORow, I調剤>, I処方せん
    {
        /// <summary>
        /// Built on the first call to Get一包化薬つきぬけ調剤List and reused afterwards. Nothing here clears
        /// it, so later changes to Children or to the day limit are not reflected.
        /// </summary>
        List<I調剤> m_一包化薬つきぬけ調剤List;

        public virtual I受付 処方せん受付 { get { return this.Parent as I受付; } }

        public I医療機関 医療機関 { get; set; }

        public virtual I医師 医師 { get; set; }

        public string 電子処方せんID { get; set; }

        public virtual DateTime 処方日
        {
            get 
            {
                DateTime result = DateTime.MinValue;
                // The returned success flag is ignored, so a malformed outdate yields whatever
                // TryGet処方日 writes to result. Load reports that case as a warning instead.
                DataRow.TryGet処方日(out result);
                return result;
            }
            // Stored as a short date string in outdate and, unlike the properties below, raises no
            // change notification.
            set { DataRow.outdate = Util.DateToShortString(value); }
        }

        public bool 後発品変更不可
        {
            get { return DataRow.後発品変更不可; }
            set 
            { 
                DataRow.後発品変更不可 = value;
                OnPropertyChanged("後発品変更不可");
            }
        }

        public RPPMAN.Enums.指示種別コード 指示種別
        {
            get { return (RPPMAN.Enums.指示種別コード)DataRow.指示種別; }
            set
            {
                DataRow.指示種別 = (int)value;
                OnPropertyChanged("指示種別");
            }
        }

        public int? 分割指示回数
        {
            // A null column maps to a null int?, and assigning null clears the column. 分割回 below
            // follows the same pattern.
            get { return DataRow.Is分割指示回数Null() ? null : (int?)DataRow.分割指示回数; }
            set
            {
                if (value != null)
                    DataRow.分割指示回数 = (int)value;
                else
                    DataRow.Set分割指示回数Null();
            }
        }

        public int? 分割回
        {
            get { return DataRow.Is分割回Null() ? null : (int?)DataRow.分割回; }
            set
            {
                if (value != null)
                    DataRow.分割回 = (int)value;
                else
                    DataRow.Set分割回Null();
            }
        }

        public string 疑義照会結果
        {
            get { return DataRow.疑義照会結果; }
            set { DataRow.疑義照会結果 = value; }
        }
        
        public C処方せん(ModelSet modelset)
            :base(modelset)
        {
            // Set on every construction, before any Load call.
            DataRow.chkfg_1 = "000";
        }

        public IEnumerable<I調剤> Get調剤List_自動生成込み()
        {
            // Real children come first, followed by the generated entries. The Select calls only
            // retype each element as I調剤.
            return Children.Select(調剤 => 調剤).Concat(Get一包化薬つきぬけ調剤List().Select(調剤 => 調剤));
        }

        internal IEnumerable<I調剤> Get一包化薬つきぬけ調剤List()
        {
            if (m_一包化薬つきぬけ調剤List == null)
            {
                m_一包化薬つきぬけ調剤List = new List<I調剤>();
                // Only 一包化 entries whose entered quantity exceeds this limit get an extra entry.
                // For example, with a limit of 14 and 処方せん上の数量 21, the clone carries 21 - 14 = 7
                // with 剤形 なし. An entry of 14 or less is skipped.
                int 限度日数 = 処方せん受付.全点数計算.一包化日数;
                foreach (I調剤 調剤 in Children)
                {
                    if (調剤.全点数計算.剤形_算定 != RPPMAN.Enums.剤形コード.一包化
                        || (調剤.調剤数量_入力値 <= 限度日数))
                        continue;
                    // The 処方 is cloned so that setting 剤形 to なし leaves the original entry's 処方
                    // unchanged.
                    I処方 new_処方 = 調剤.処方.Clone();
                    new_処方.剤形 = RPPMAN.Enums.剤形コード.なし;


                    I調剤 new_調剤 = 調剤.Clone();
                    // The cloned 処方 is registered together with the remaining quantity, the same
                    // value that is assigned to the clone just after.
                    new_調剤.処方 = ModelSet.Regist(
                        new_処方,
                        new_調剤,
                        調剤.処方せん上の数量 - 限度日数);
                    new_調剤.処方せん上の数量 = 調剤.処方せん上の数量 - 限度日数;

                    m_一包化薬つきぬけ調剤List.Add(new_調剤);
                }
            }
            return m_一包化薬つきぬけ調剤List;
        }

        public I処方せん 同一内容で新規作成(I受付 dest_受付)
        {
            I処方せん dest_処方せん = dest_受付.NewChild();

            // Copies every column of this row into the new row except four. Those four keep
            // whatever dest_受付.NewChild put in them.
            var src = (System.Data.DataRow)DataRow;
            foreach (System.Data.DataColumn col in src.Table.Columns)
            {
                if (col.ColumnName == "paycode")
                    continue;
                else if (col.ColumnName == "r_stmcode")
                    continue;
                else if (col.ColumnName == "medcode")
                    continue;
                else if (col.ColumnName == "doccode")
                    continue;
                ((System.Data.DataRow)dest_処方せん.DataRow)[col] = src[col];
            }
            // The MEDDOC parent relation is set explicitly rather than through the column copy.
            dest_処方せん.DataRow.MEDDOCRowParent = DataRow.MEDDOCRowParent;
            dest_処方せん.処方日 = DateTime.Today;

            // Advances the split counter and wraps it. For example, with 分割指示回数 3, a 分割回 of 2
            // becomes 3, and 3 becomes 4, which exceeds 3 and resets to 1. A null 分割回 stays null.
            // A null 分割指示回数 makes the comparison false, so the counter only grows.
            switch (dest_処方せん.指示種別)
            {
                case Enums.指示種別コード.分割指示:
                case Enums.指示種別コード.回数指示:
                    dest_処方せん.分割回 += 1;
                    if (dest_処方せん.分割回 > dest_処方せん.分割指示回数)
                        dest_処方せん.分割回 = 1;
                    break;
            }

            // Children are copied after the header is complete, so each copy attaches to
            // dest_処方せん.
            foreach (var 調剤 in Children)
            {
                調剤.同一内容で新規作成(dest_処方せん);
            }
            return dest_処方せん;
        }

        public override string GetWarningText()
        {
            // Only the first failing check is reported, so the order of these checks decides which
            // message appears.
            if (処方日 > DateTime.Today)
                return "交付日が未来の日付になっています。";

            if (処方日 > 処方せん受付.調剤日)
                return "交付日が調剤日より後の日付になっています。";

            if (Is湿布薬枚数制限超過の摘要不足())
                return string.Format("湿布薬が{0}枚を越えていますが、必要が摘要がありません", 処方せん受付.Get湿布薬制限枚数());

            if (医療機関 != null && string.IsNullOrEmpty(医療機関.医療機関コード))
                return "医療機関コードが入力されていません";

            return "";
        }

        public override string GetErrorText()
        {
            return "";
        }

        public int CompareTo(I処方せん other)
        {
            int result;
            // At each level, a null value sorts before a non-null one, and the next level is
            // compared only when both sides are equal.
            if (医療機関 != null || other.医療機関 != null)
            {
                if (医療機関 == null) return -1;
                if (other.医療機関 == null) return 1;
                result = 医療機関.CompareTo(other.医療機関);
                if (result != 0) return result;
            }

            if (処方せん受付 != null || other.処方せん受付 != null)
            {
                if (処方せん受付 == null) return -1;
                if (other.処方せん受付 == null) return 1;
                result = 処方せん受付.CompareTo(other.処方せん受付);
                if (result != 0) return result;
            }

            if (医師 != null || other.医師 != null)
            {
                if (医師 == null) return -1;
                if (other.医師 == null) return 1;
                result = 医師.CompareTo(other.医師);
                if (result != 0) return result;
            }

            result = 処方日.CompareTo(other.処方日);
            if (result != 0) return result;

            // As a final tiebreak, both prescriptions are ordered by their position in this
            // reception's Children list. IndexOf gives -1 for one that is not in the list.
            var childBindingList = 処方せん受付.Children;
            var this_index = childBindingList.IndexOf(this);
            var other_index = childBindingList.IndexOf(other);
            result = this_index.CompareTo(other_index);
            if (result != 0) return result;

            return 0;
        }

        public override I調剤 NewChild()
        {
            var ds = ((System.Data.DataRow)DataRow).Table.DataSet as ReceptDataSet;
            var byoin = (ReceptDataSet.RPPSTMBYOINRow)DataRow;
            var row = ds.RPPSTMINFO.NewRPPSTMINFORow();
            row.infocode = ds.RPPSTMINFO.GetNextInfoCode();
            row.RPPSTMBYOINRow = byoin;
            ds.RPPSTMINFO.AddRPPSTMINFORow(row);
            // This method never adds to Children itself. It relies on the added row appearing as
            // the last child.
            return Children[Children.Count - 1];
        }

        public override void Load(IRPPSTMBYOINRow byoin)
        {
            base.Load(byoin);
            
            DateTime dummy;
            // The parsed date is discarded; this call only checks the format.
            if (!byoin.TryGet処方日(out dummy))
                ModelSet.AddWarning(string.Format("処方日「{0}」の書式が間違っています。", byoin.outdate), byoin);
            
            I医療機関 temp_医療機関 = ModelSet.Create医療機関();
            temp_医療機関.Load(byoin);
            this.医療機関 = ModelSet.Regist(temp_医療機関);

            I医師 temp_医師 = ModelSet.Create医師();
            temp_医師.Load(byoin);
            this.医師 = ModelSet.Regist(temp_医師);

            // Sorting by infocode makes the order of Children follow infocode.
            var rows = byoin
                .GetRPPSTMINFORows()
                .OrderBy(i => i.infocode);
            foreach (ReceptDataSet.RPPSTMINFORow row in rows)
            {
                var child = ModelSet.Create調剤();
                Children.Add(child);
                child.Load(row);
            }
            // Registration runs in a second pass, after every child has been loaded.
            foreach (var 調剤 in Children)
            {
                調剤.処方 = ModelSet.Regist(調剤.処方, 調剤, 調剤.DataRow.days);
            }
        }

        public override void Calc依存フィールド()
        {
            base.Calc依存フィールド();
            // The patient code comes from the parent RPPSTMHIST row and is narrowed to short.
            DataRow.b_patcod = (short)DataRow.RPPSTMHISTRow.patcod;
        }

        public void 薬価更新(DateTime 調剤日)
        {
            // Delegates to each child with the same dispensing date.
            foreach (var child in Children)
            {
                child.薬価更新(調剤日);
            }
        }

        public override string DumpSelf()
        {
            var sb = new StringBuilder();
            sb.AppendLine("処方日: " + Util.DateToShortString(処方日));
            sb.AppendLine("医療機関: " + 医療機関.名称);
            sb.AppendLine("医師: " + 医師.氏名);
            return sb.ToString();
        }

        private bool Is湿布薬枚数制限超過の摘要不足()
        {
            // True only when the limit is exceeded and no justifying comment exists.
            if (!this.Is湿布薬枚数制限超過())
                return false;
            return !Has湿布薬枚数制限超過の摘要();
        }

        private bool Has湿布薬枚数制限超過の摘要()
        {
            // Scans the reception's whole 摘要List. Either of the two comment codes is enough.
            foreach (I摘要 摘要 in 処方せん受付.摘要List)
            {
                switch (摘要.コメントコード)
                {
                    case Enums.コメントコード.湿布薬制限枚数超過の投薬について医師と合意済:
                    case Enums.コメントコード.湿布薬制限枚数超過の投薬を行った理由:
                        return true;
                }
            }
            return false;
        }
    }
}
