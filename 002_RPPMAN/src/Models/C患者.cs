/*
 * Binds one patient row and its history rows into an editable model. Load reads the row, warns on
 * an unreadable birth date, then creates one child 受付 for each history row in ascending stmday
 * order. Property setters write straight to DataRow and raise change notifications, and a
 * constructor handler clears 資格確認日 when any insurance-number field changes. NewChild adds a
 * history row, then returns the child whose ID matches the new stmcode. The age checks at the end
 * decide whether a burden-ratio confirmation is still needed.
 */
#region


using System;
using System.ComponentModel;
using System.Linq;
using RPPMAN.ModelInterfaces;


#endregion


namespace RPPMAN.Models
{
    public class C患者 : PersonModelBase<ReceptDataSetInterfaces.IPATMASRow, C受付,
                                      ReceptDataSetInterfaces.IRPPSTMHISTRow, I受付>, I患者
    {
        #region 初期化とLoad処理
        public C患者(ModelSet modelset) : base(modelset)
        {
            // Children created through AddNew are C新規受付 instances, so new receptions can be told
            // apart from loaded ones.
            _children.AddingNew += (_, e) => e.NewObject = new C新規受付(modelset);
            DataRow.mermo = "35";

            _介護List = new C介護List(this);
            _介護List.ListChanged += (sender, e) =>
                // 新規介護の追加イベントのときはイベントを伝えない
                {
                    if (e.ListChangedType == ListChangedType.ItemAdded && 介護List[e.NewIndex] is C新規介護)
                        return;
                    OnPropertyChanged("介護List");
                };
            _介護List.AddingNew += (_, e) => e.NewObject = new C新規介護(this);

            // Setting 資格確認日 to null also raises 資格確認Text, so an edited insurance number makes a
            // shown status fall back to "未確認".
            PropertyChanged += (_, e) =>
            {
                switch (e.PropertyName)
                {
                    case "保険者番号":
                    case "被保険者記号":
                    case "被保険者番号":
                    case "枝番":
                        資格確認日 = null;
                        break;
                }
            };
        }

        private readonly C介護List _介護List;

        public override void Load(ReceptDataSetInterfaces.IPATMASRow person)
        {
            base.Load(person);
            DateTime DummyDateTime;
            // A bad date only adds a warning and loading goes on.
            if (!person.TryGet生年月日(out DummyDateTime))
                this.ModelSet.AddWarning($"生年月日「{person.patbdy}」の書式が間違っています", person);
            var rows = person.GetRPPSTMHISTRows();
            // Sorting first means Children are added in ascending stmday order, not in the order
            // the rows are stored.
            Array.Sort(rows,
                       (ReceptDataSetInterfaces.IRPPSTMHISTRow a, ReceptDataSetInterfaces.IRPPSTMHISTRow b)
                           => a.stmday.CompareTo(b.stmday));

            foreach (ReceptDataSet.RPPSTMHISTRow row in rows)
            {
                // A history row with neither 病院 nor 摘要 rows gets a warning. It is skipped only
                // under ModelSetForCalc and is otherwise still loaded as a child.
                if (row.GetRPPSTMBYOINRows().Length == 0 &&
                    row.GetRPPSTMTEKIYOURows().Length == 0)
                {
                    ModelSet.AddWarning("受付に内容がありません", (ReceptDataSetInterfaces.IRPPSTMHISTRow)row);
                    if (ModelSet is ModelSetForCalc)
                        continue;
                }

                var newchild = ModelSet.Create受付();
                Children.Add(newchild);
                newchild.Load(row);
            }
        }

        #endregion
        #region 患者特有の項目

        public virtual int ID
        {
            get => DataRow.patcod;
            set
            {
                // Because of short-circuiting, ID is read only when patcod has a value. The first
                // assignment always writes and notifies, even for a value equal to the default.
                if (((System.Data.DataRow)DataRow).IsNull("patcod") || value != ID)
                {
                    DataRow.patcod = value;
                    OnPropertyChanged();
                }
            }
        }

        public int 薬歴印刷行オフセット
        {
            get => DataRow.sabun;
            set
            {
                if (value == 薬歴印刷行オフセット)
                    return;
                DataRow.sabun = value;
                OnPropertyChanged();
            }
        }

        public bool 高齢者負担割合確認済
        {
            get => DataRow.高齢者負担割合確認済;
            set
            {
                if (value == 高齢者負担割合確認済)
                    return;
                DataRow.高齢者負担割合確認済 = value;
                OnPropertyChanged();
            }
        }

        public DateTime? 資格確認日
        {
            // A null confirm_date column maps to null.
            get => DataRow.Isconfirm_dateNull() ? null : (DateTime?)DataRow.confirm_date;
            set
            {
                // This setter raises both notifications even when the value has not changed.
                if (value != null) DataRow.confirm_date = (DateTime)value;
                else DataRow.Setconfirm_dateNull();
                OnPropertyChanged("資格確認日");
                OnPropertyChanged("資格確認Text");
            }
        }

        public bool 資格あり
        {
            // Any positive confirm_result counts as valid, not only 1.
            get => DataRow.confirm_result > 0;
            set
            {
                DataRow.confirm_result = value ? 1 : 0;
                OnPropertyChanged("資格あり");
                OnPropertyChanged("資格確認Text");
            }
        }

        /// <summary>
        /// Yields "未確認" while no date is set, otherwise "有効" or "無効", a space and the short date
        /// string.
        /// </summary>
        public override string 資格確認Text
            => (資格確認日 == null) ? "未確認"
                                    : $"{(資格あり ? "有効" : "無効")} {Util.DateToShortString((DateTime)資格確認日)}";

        public override string ToString() => 氏名;
        #endregion
        #region CompositeModelBase

        public override void Calc依存フィールド()
        {
            base.Calc依存フィールド();
            // Only a row that is new in this session and belongs to a 高齢受給者 is marked as confirmed
            // automatically.
            if (DataRow.RowState == System.Data.DataRowState.Added && Is高齢受給者())
                高齢者負担割合確認済 = true;
            // The same value is written in the constructor, so it is reapplied on every
            // recalculation.
            DataRow.mermo = "35";
        }

        public override I受付 NewChild()
        {
            var doc = DataRow.Table.DataSet as ReceptDataSet;
            var hist = doc.RPPSTMHIST.NewRPPSTMHISTRow();
            hist.stmcode = doc.RPPSTMHIST.GetNextStmCode();
            hist.PATMASRow = (ReceptDataSet.PATMASRow)DataRow;
            doc.RPPSTMHIST.AddRPPSTMHISTRow(hist);
            // First finds the child created for the new history row by matching ID to stmcode, and
            // throws if no such child exists.
            return Children.First(c => c.ID == hist.stmcode);
        }

        #endregion
        #region 介護

        public C介護 New介護() => 介護List.NewChild();

        #endregion

        public override DateTime 判定基準日 => DateTime.Today;

        public override DateTime 生年月日
        {
            get
            {
                DateTime _;
                // The parse result is ignored, so an unreadable patbdy returns whatever TryGet生年月日
                // leaves in the out value.
                DataRow.TryGet生年月日(out _);
                return _;
            }
            set
            {
                if (value == 生年月日)
                    return;
                var s = Util.DateToShortString(value);
                // The string compare avoids rewriting patbdy when the formatted text is unchanged.
                if (DataRow.patbdy != s)
                {
                    DataRow.patbdy = s;
                    OnPropertyChanged("生年月日");
                }
            }
        }

        public override int 情報レベル
        {
            get
            {
                int _;
                int.TryParse(DataRow.inflev, out _);
                // A failed parse gives 0, and a stored 9 also reads as 0: "3"→3, "9"→0, "x"→0.
                // Setting 0 over a stored "9" returns early, so "9" stays.
                return _ == 9 ? 0 : _;
            }
            set
            {
                if (value == 情報レベル)
                    return;
                DataRow.inflev = value.ToString();
                OnPropertyChanged();
            }
        }

        public override bool 先発品印字
        {
            get => DataRow.先発品印字;
            set
            {
                DataRow.先発品印字 = value;
                OnPropertyChanged();
            }
        }

        public string Comment
        {
            get => DataRow.Comment;
            set
            {
                DataRow.Comment = value;
                OnPropertyChanged();
            }
        }

        public override string Dump() => $"{ID} {氏名}\r\n";

        public C介護List 介護List => _介護List;


        #region 高齢受給者の自己負担割合の判定

        public bool Is後期高齢者負担割合確認が必要()
        {
            // The result turns true from the 75th birthday itself, because the cutoff is the day
            // before it.
            var 後期高齢者になる前日 = this.生年月日.AddYears(75).AddDays(-1);
            if (DateTime.Today <= 後期高齢者になる前日)
                return false;
            // Any public burden of type 特定疾患 or 難病 removes the need for confirmation.
            if (this.Get公的負担List().Any(p =>
            {
                var 種別 = p.Get種別();
                return (種別 == Enums.法別番号Types.特定疾患
                        || 種別 == Enums.法別番号Types.難病);
            }))
                return false;
            return true;
        }

        public bool Is高齢者負担割合確認が必要()
        {
            if (this.高齢者負担割合確認済)
                return false;
            var 高齢者になる前日 = this.生年月日.AddYears(70).AddDays(-1);
            // The month start is compared, not today. If the day before the 70th birthday is the
            // 15th, the check stays false all that month and applies from the next month. If the
            // birthday is on the 1st, the check already applies in the birthday month.
            if (new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1) <= 高齢者になる前日)
                return false; // これから70才なので通常の誕生月までは特例なし
            var 負担割合確認年度末最終日 = this.生年月日.AddYears(75).AddDays(-1);
            // The check applies up to and including the day before the 75th birthday, where
            // Is後期高齢者負担割合確認が必要 takes over.
            if (DateTime.Today > 負担割合確認年度末最終日)
                return false; // 条件により75歳以上は適用しない
            if (this.Get公的負担List().Any(p =>
            {
                var 種別 = p.Get種別();
                return (種別 == Enums.法別番号Types.特定疾患
                        || 種別 == Enums.法別番号Types.難病);
            }))
                return false;
            return true;
        }
        #endregion

    }
}
