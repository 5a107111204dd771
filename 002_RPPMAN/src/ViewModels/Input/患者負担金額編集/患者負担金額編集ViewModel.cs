/*
 * Edits one patient's per-day amounts for a dispensing month and writes them back to the
 * ReceptDataSet. LoadFromModel reads the month's 自己負担限度額 row. It then fills a shared C負担額List with
 * the month's receptions, the patient's live 他病院負担額 rows and a trailing C新規負担額Item placeholder,
 * sorts it, and selects the last entry. Selecting an entry copies it into the edit fields and
 * UpdateCommand copies them back. DeleteCommand parks entries until SaveToModel, which saves the
 * limit, then deletions, then each entry. Running totals walk the list in order, and reception
 * entries recompute their capped 国公費負担金額 on every CollectionChanged.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace RPPMAN.ViewModels.Input.患者負担金額編集
{
    /// <summary>
    /// A month entry backed by a 他病院負担額 row; its date and 国公費負担金額 are editable and it can be
    /// deleted.
    /// </summary>
    public class C他病院負担額Item : C負担額Item
    {
        /// <summary>
        /// Either a detached row made by the first constructor or an existing table row; Save
        /// attaches the detached case.
        /// </summary>
        private readonly ReceptDataSet.他病院負担額Row row;

        /// <summary>
        /// New他病院負担額Row binds the row to the table without adding it, so Save can reach the table
        /// later through row.Table; the id comes from GetNextId and the edit values start empty for
        /// the caller to fill.
        /// </summary>
        public C他病院負担額Item(C負担額List parent, ReceptDataSet.他病院負担額DataTable table, ReceptDataSetInterfaces.IPATMASRow patmasRow) : base(parent)
        {
            this.row = table.New他病院負担額Row();
            this.row.id = table.GetNextId();
            this.row.PATMASRow = (ReceptDataSet.PATMASRow)patmasRow;

            this.日付 = null;
            this.国公費負担金額 = null;
            this.Is患者負担自動 = false;
            this.患者負担手動金額 = null;
        }

        public C他病院負担額Item(C負担額List parent, ReceptDataSet.他病院負担額Row row) : base(parent)
        {
            this.row = row;
            this.日付 = row.日付;
            this.国公費負担金額 = row.国公費金額;
            // A null 患者負担金額 column means automatic mode, so the manual amount stays null.
            this.Is患者負担自動 = this.row.Is患者負担金額Null();
            if (this.row.Is患者負担金額Null())
            {
                this.患者負担手動金額 = null;
            }
            else
            {
                this.患者負担手動金額 = this.row.患者負担金額;
            }
        }

        public override bool CanEdit日付 => true;

        public override bool Is国公費負担金額ReadOnly => false;

        public override string 医療機関 => "他の医療機関";

        [System.ComponentModel.ReadOnly(true)]
        public override int? 患者負担自動金額 => 国公費負担金額;

        /// <summary>
        /// Same-day rank used by CompareTo: 他病院 entries (1) sort before receptions (2) and the
        /// placeholder (3).
        /// </summary>
        public override int 同一日順序 => 1;

        /// <summary>
        /// Tie-break within the same day and rank is the row id.
        /// </summary>
        public override int 同一日同一種順序 => row.id;

        public override bool CanDelete => true;

        public ReceptDataSet.他病院負担額Row DataRow => row;

        public override int? 国公費点数 => null;

        public override int? 総点数 => null;

        /// <summary>
        /// 日付 and 国公費負担金額 must hold values, since .Value throws otherwise; UpdateCommandCanExecute
        /// checks both before values reach an entry. In manual mode with no amount, the stored
        /// 患者負担金額 is left as it was.
        /// </summary>
        public override void Save()
        {
            this.row.日付 = this.日付.Value;
            this.row.国公費金額 = this.国公費負担金額.Value;
            if (this.Is患者負担自動)
            {
                this.row.Set患者負担金額Null();
            }
            else
            {
                if (this.患者負担手動金額.HasValue)
                {
                    this.row.患者負担金額 = this.患者負担手動金額.Value;
                }
            }

            // Only a row from the first constructor is still detached here. Its id is checked
            // against every row in the table, deleted ones included, and moved past the largest if
            // taken: ids 3, 5 and 7 with this row holding 5 gives 8. Any is false on an empty
            // table, so Max is never reached there.
            if (this.row.RowState == System.Data.DataRowState.Detached)
            {
                var table = this.row.Table as ReceptDataSet.他病院負担額DataTable;

                if (table.Any(r => IdOf(r) == row.id))
                {
                    row.id = table.Max(r => IdOf(r)) + 1; // 模産入力で重複する場合があるため
                }
                table.Add他病院負担額Row(this.row);
            }
        }

        /// <summary>
        /// Reading a field of a deleted row's current version throws, so a deleted row reports the
        /// id from its original version.
        /// </summary>
        private static int IdOf(ReceptDataSet.他病院負担額Row r)
        {
            if (r.RowState == System.Data.DataRowState.Deleted)
            {
                return (int)r["id", System.Data.DataRowVersion.Original];
            }
            return r.id;
        }
    }

    /// <summary>
    /// A month entry backed by one reception; its date is fixed and its 国公費負担金額 is computed rather
    /// than typed.
    /// </summary>
    public class C受付負担額Item : C負担額Item
    {
        /// <summary>
        /// The owning view model, read for the monthly limit on each recalculation.
        /// </summary>
        private readonly 患者負担金額編集ViewModel _outer;
        private readonly ModelInterfaces.I受付 _data;

        public C受付負担額Item(C負担額List parent, 患者負担金額編集ViewModel outer, ModelInterfaces.I受付 受付) : base(parent)
        {
            this._outer = outer;
            this._data = 受付;
            this.日付 = _data.調剤日;
            // At construction the entry is not yet in the list, so the sum in Calc国公費負担金額 covers
            // every entry added before it; LoadFromModel sets the limit before creating entries so
            // this call sees it.
            this.国公費負担金額 = this.Calc国公費負担金額();
            // A negative 患者負担金額_入力値 marks automatic mode; Save writes -1 for that mode.
            if (this._data.患者負担金額_入力値 < 0)
            {
                Is患者負担自動 = true;
                this.患者負担手動金額 = null;
            }
            else
            {
                Is患者負担自動 = false;
                this.患者負担手動金額 = this._data.患者負担金額_入力値;
            }
            // Recomputes on any list change, including the Reset raised by C負担額List.Refresh; the
            // sum follows current list order, so sorting must happen before Refresh for the values
            // to match the displayed order.
            parent.CollectionChanged += (_, e) =>
            {
                this.国公費負担金額 = this.Calc国公費負担金額();
            };
        }

        public override bool CanEdit日付 => false;

        public override bool Is国公費負担金額ReadOnly => true;

        public override string 医療機関 => "自薬局";

        private int Calc国公費負担金額()
        {
            // Rounds the uncapped amount to the nearest ten, halves away from zero: 1234 gives
            // 1230 and 1235 gives 1240. With no limit this value is used as is.
            var p = Convert.ToInt32(Math.Round(_data.国公費一部負担金額計算.自動金額_公費自己負担限度額適用前 / 10m, MidpointRounding.AwayFromZero) * 10);
            var lim = this._outer.国公費月額自己負担上限額;
            if (!lim.HasValue)
            {
                return p;
            }
            // Adds the 国公費負担金額 of entries ahead of this one, then caps this entry so the running
            // total stays within the limit. Example: limit 5000, earlier entries 4200 and p 1230
            // gives 800; earlier entries already above 5000 give 0.
            var sum = 0;
            foreach (var i in this.parent)
            {
                if (i == this)
                {
                    break;
                }
                if (i.国公費負担金額.HasValue)
                {
                    sum += i.国公費負担金額.Value;
                }
            }
            if (sum + p <= lim.Value)
            {
                return p;
            }
            if (lim.Value - sum >= 0)
            {
                return lim.Value - sum;
            }
            return 0;
        }

        /// <summary>
        /// 公費、患者負担の自己負担限度額の算出を未接続。10円単位の金額を返している。
        /// </summary>
        public override int? 患者負担自動金額
        {
            get 
            {
                return _data.患者負担金額計算.自動金額_10円単位; 
            }

        }

        public override int 同一日順序 => 2;

        /// <summary>
        /// Tie-break within the same day uses the reception ID.
        /// </summary>
        public override int 同一日同一種順序 => _data.ID;

        public override int? 国公費点数 => _data.国公費一部負担金額計算.点数計算.合計;

        public override int? 総点数 => _data.全点数計算.合計;

        /// <summary>
        /// Only the patient-share mode and manual amount reach the reception; 日付 and 国公費負担金額 are
        /// not written back. In manual mode with no amount the stored value is kept.
        /// </summary>
        public override void Save()
        {
            if (this.Is患者負担自動)
            {
                _data.患者負担金額_入力値 = -1;
            }
            else
            {

                if (this.患者負担手動金額.HasValue)
                {
                    _data.患者負担金額_入力値 = this.患者負担手動金額.Value;
                }
            }
        }
    }

    /// <summary>
    /// Placeholder kept at the end of the list. It has no date and a highlighted background, and
    /// its Save does nothing. UpdateCommand turns edits made on it into a new C他病院負担額Item.
    /// </summary>
    public class C新規負担額Item : C負担額Item
    {
        public C新規負担額Item(C負担額List parent) : base(parent)
        {
            this.日付 = null;
            this.国公費負担金額 = null;
            this.Is患者負担自動 = false;
            this.患者負担手動金額 = null;
        }

        public override bool CanEdit日付 => true;

        public override bool Is国公費負担金額ReadOnly => false;

        public override string 医療機関 => "他の医療機関";

        public override int? 患者負担自動金額 => null;

        public override int 同一日順序 => 3;

        public override int 同一日同一種順序 => 1;

        public override string Background => "LightYellow";

        public override int? 国公費点数 => null;

        public override int? 総点数 => null;

        public override void Save()
        {
            // 何もしない
        }
    }

    /// <summary>
    /// Base for list entries; holds the editable values and defines the order used by
    /// C負担額List.Sort.
    /// </summary>
    public abstract class C負担額Item : IComparable<C負担額Item>
    {
        public abstract int? 患者負担自動金額 { get; }

        public abstract int 同一日順序 { get; }

        public abstract int 同一日同一種順序 { get; }

        protected readonly C負担額List parent;

        public abstract string 医療機関 { get; }

        public abstract bool CanEdit日付 { get; }

        public abstract bool Is国公費負担金額ReadOnly { get; }

        protected C負担額Item(C負担額List parent)
        {
            this.parent = parent;
        }

        public DateTime? 日付 { get; set; }

        public int? 国公費負担金額 { get; set; }

        public bool Is患者負担自動 { get; set; }
        public int? 患者負担手動金額 { get; set; }

        /// <summary>
        /// Undated entries sort after dated ones, then entries compare by calendar day with the
        /// time ignored, then by 同一日順序, then by the difference of 同一日同一種順序. Example: a 他病院 entry
        /// (rank 1) and a reception (rank 2) on the same day put the 他病院 entry first.
        /// </summary>
        public int CompareTo(C負担額Item other)
        {
            if (!(this.日付.HasValue))
            {
                return 1;
            }
            if (!(other.日付.HasValue))
            {
                return -1;
            }
            if (this.日付.Value.Date > other.日付.Value.Date)
            {
                return 1;
            }
            if (this.日付.Value.Date < other.日付.Value.Date)
            {
                return -1;
            }
            if (this.同一日順序 > other.同一日順序)
            {
                return 1;
            }
            if (this.同一日順序 < other.同一日順序)
            {
                return -1;
            }
            return this.同一日同一種順序 - other.同一日同一種順序;
        }

        public virtual string Background => "White";

        public abstract void Save();

        public virtual bool CanDelete => false;

        /// <summary>
        /// Running total in list order up to and including this entry; null amounts count as zero.
        /// </summary>
        public int 国公費累積金額
        {
            get
            {
                int sum = 0;
                foreach (var i in this.parent)
                {
                    if (i.国公費負担金額.HasValue)
                    {
                        sum += i.国公費負担金額.Value;
                    }
                    if (i == this)
                    {
                        break;
                    }
                }
                return sum;
            }
        }

        /// <summary>
        /// Picks the automatic or manual amount by mode, so the result can be null in either mode.
        /// </summary>
        public int? 患者負担金額
        {
            get
            {
                if (this.Is患者負担自動)
                {
                    return this.患者負担自動金額;
                }
                else
                {
                    return this.患者負担手動金額;
                }
            }
        }

        /// <summary>
        /// Running patient-share total up to and including this entry, with nulls counted as zero.
        /// </summary>
        public int 患者負担累積金額
        {
            get
            {
                int sum = 0;
                foreach (var i in this.parent)
                {
                    if (i.患者負担金額.HasValue)
                    {
                        sum += i.患者負担金額.Value;
                    }
                    if (i == this)
                    {
                        break;
                    }
                }
                return sum;
            }
        }

        public abstract int? 国公費点数 { get; }

        public abstract int? 総点数 { get; }
    }

    /// <summary>
    /// The ordered, observable list shared by all entries and the view model; entries read it for
    /// running totals.
    /// </summary>
    public class C負担額List : ObservableCollection<C負担額Item>
    {
        /// <summary>
        /// ArrayList.Adapter sorts this same collection in place through its indexer, so the bound
        /// instance is kept; the order comes from C負担額Item.CompareTo.
        /// </summary>
        public void Sort()
        {
            var al = ArrayList.Adapter(this);
            al.Sort(Comparer<C負担額Item>.Default);
        }

        /// <summary>
        /// A Reset makes bound views re-read every entry and makes reception entries recompute
        /// their capped amounts.
        /// </summary>
        public void Refresh()
        {
            this.OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }
    }

    public class 患者負担金額編集ViewModel : ViewModelBase, I患者負担金額編集ViewModel
    {
        private readonly C負担額List _負担額List = new C負担額List();
        /// <summary>
        /// Entries removed by DeleteCommand, held until SaveToModel deletes their rows.
        /// </summary>
        private readonly C負担額List deleteList = new C負担額List();
        private ModelInterfaces.I受付 _受付 = null;

        /// <summary>
        /// Reached through the loaded reception's row in LoadFromModel; SaveToModel and
        /// UpdateCommand use it, so LoadFromModel must run first.
        /// </summary>
        private ReceptDataSet dataSet;

        private int? _国公費月額自己負担上限額;
        /// <summary>
        /// Edit fields for the selected entry; they change only the view model until UpdateCommand
        /// copies them into the entry.
        /// </summary>
        private DateTime? _日付;
        private int? _国公費負担金額;
        private bool _is患者負担自動;
        private int? _患者負担手動金額;

        private readonly RelayCommand deleteCommand;
        private readonly RelayCommand updateCommand;

        /// <summary>
        /// Index into _負担額List; values outside the list mean no selection.
        /// </summary>
        private int selected負担額Index;

        public 患者負担金額編集ViewModel(IMessenger messenger) : base(messenger)
        {
            deleteCommand = new RelayCommand(DeleteCommandExecute, DeleteCommandCanExecute);
            updateCommand = new RelayCommand(UpdateCommandExecute, UpdateCommandCanExecute);
        }

        public void LoadFromModel(ModelInterfaces.I受付 model)
        {
            this._受付 = model;

            this.dataSet = ((System.Data.DataRow)this._受付.DataRow).Table.DataSet as ReceptDataSet;

            this.OnPropertyChanged("国公費種別");

            // First day of the dispensing month; limit rows are keyed by patcod and this date.
            var date = new DateTime(this._受付.調剤日.Year, this._受付.調剤日.Month, 1);

            var c = this.dataSet.自己負担限度額
                .FirstOrDefault(r => r.patcod == this._受付.DataRow.patcod && r.年月 == date);
            // A missing row or a null 金額 means no limit, and reception entries then keep their
            // rounded amounts uncapped.
            if ((c != null) && (!c.Is金額Null()))
            {
                this.国公費月額自己負担上限額 = c.金額;
            }
            else
            {
                this.国公費月額自己負担上限額 = null;
            }

            _負担額List.Clear();
            // Also discards deletions not yet saved, so a reload restores removed entries.
            deleteList.Clear();

            // 当月の調剤
            foreach (var i in _受付.患者.Children)
            {
                // Keeps only the patient's receptions dated in the same year and month as the
                // loaded one.
                if (_受付.調剤日.Year != i.調剤日.Year)
                {
                    continue;
                }
                if (_受付.調剤日.Month != i.調剤日.Month)
                {
                    continue;
                }
                _負担額List.Add(new C受付負担額Item(_負担額List, this, i));
            }
            // 当月の他病院
            foreach (var i in this.dataSet.他病院負担額)
            {
                // Deleted rows are skipped before their fields are read, since reading a deleted
                // row's current values throws.
                if (i.RowState == System.Data.DataRowState.Deleted)
                {
                    continue;
                }
                // Matches the patient by reference to the PATMAS row object.
                if (!ReferenceEquals(i.PATMASRow, this._受付.患者.DataRow))
                {
                    continue;
                }
                if (_受付.調剤日.Year != i.日付.Year)
                {
                    continue;
                }
                if (_受付.調剤日.Month != i.日付.Month)
                {
                    continue;
                }
                _負担額List.Add(new C他病院負担額Item(_負担額List, i));
            }
            // 新規
            _負担額List.Add(new C新規負担額Item(_負担額List));

            // ソート
            _負担額List.Sort();

            // 最終要素を選択させる
            Selected負担額Index = _負担額List.Count - 1; // これだけで 国公費負担金額、日付が決まる
        }

        /// <summary>
        /// Works on the reception and data set from LoadFromModel; the model argument is not read.
        /// Steps run as the limit row, then deletions, then each entry's Save, which attaches new
        /// 他病院 rows.
        /// </summary>
        public void SaveToModel(ModelInterfaces.I受付 model)
        {
            // 限度額の保存
            var date = new DateTime(this._受付.調剤日.Year, this._受付.調剤日.Month, 1);
            var c = this.dataSet.自己負担限度額
                .FirstOrDefault(r => r.patcod == this._受付.DataRow.patcod && r.年月 == date);

            // Creates and keys a limit row when none exists; it is attached below only after 金額 is
            // set.
            if (c == null)
            {
                c = this.dataSet.自己負担限度額.New自己負担限度額Row();
                c.id = this.dataSet.自己負担限度額.GetNextId();
                c.patcod = this._受付.DataRow.patcod;
                c.年月 = date;
            }
            if (this.国公費月額自己負担上限額 != null)
            {
                c.金額 = this.国公費月額自己負担上限額.Value;
            }
            else
            {
                c.Set金額Null();
            }
            if (c.RowState == System.Data.DataRowState.Detached)
            {
                dataSet.自己負担限度額.Add自己負担限度額Row(c);
            }

            // 削除
            foreach (var i in this.deleteList.OfType<C他病院負担額Item>())
            {
                i.DataRow.Delete();
            }

            // 更新
            foreach (var i in this._負担額List)
            {
                i.Save();
            }
        }

        /// <summary>
        /// Null for an index below zero or past the end, such as -1 when the view has no selection.
        /// </summary>
        private C負担額Item Selected負担額
        {
            get
            {
                int index = this.Selected負担額Index;
                if (index < 0)
                {
                    return null;
                }
                if (index >= this._負担額List.Count)
                {
                    return null;
                }
                return this._負担額List[index];
            }
        }

        private void DeleteCommandExecute()
        {
            var selected = this.Selected負担額;
            if (selected == null)
            {
                return;
            }

            this._負担額List.Remove(selected);

            deleteList.Add(selected);

            // The Reset lets reception entries recompute their caps without the removed amount.
            this._負担額List.Refresh();
        }

        private bool DeleteCommandCanExecute()
        {
            var selected = this.Selected負担額;
            if (selected == null)
            {
                return false;
            }

            return selected.CanDelete;
        }

        /// <summary>
        /// Does nothing unless the view's IsUIValid callback is set and returns true.
        /// </summary>
        private void UpdateCommandExecute()
        {
            if (this.IsUIValid == null)
            {
                return;
            }

            if (!this.IsUIValid.Invoke())
            {
                return;
            }

            var selected = this.Selected負担額;
            if (selected == null)
            {
                return;
            }
            if (!this.日付.HasValue)
            {
                return;
            }

            bool isAdd = false;

            // The placeholder itself is never edited: a new C他病院負担額Item takes the values and is
            // added, and the placeholder stays for the next addition.
            if (selected is C新規負担額Item)
            {
                isAdd = true;
                selected = new C他病院負担額Item(this._負担額List, this.dataSet.他病院負担額, this._受付.患者.DataRow);
            }
            selected.日付 = this.日付;
            // For a reception entry this value is replaced on the next CollectionChanged, which
            // the Refresh below raises.
            selected.国公費負担金額 = this.国公費負担金額;
            selected.Is患者負担自動 = this.Is患者負担自動;
            selected.患者負担手動金額 = this.患者負担手動金額;

            if (isAdd)
            {
                this._負担額List.Add(selected);
            }

            // Sorting before Refresh makes the caps recompute in the new order.
            this._負担額List.Sort();
            this._負担額List.Refresh();

            // Reselects the entry by reference after sorting so the edit fields and totals reload
            // from it.
            for (int i = 0; i < this._負担額List.Count; i++)
            {
                if (this._負担額List[i] == selected)
                {
                    this.Selected負担額Index = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Matches what saving needs: a 他病院 entry's Save reads 日付 and 国公費負担金額 with .Value, and
        /// manual mode needs an amount.
        /// </summary>
        private bool UpdateCommandCanExecute()
        {
            if (this.Selected負担額 == null)
            {
                return false;
            }

            if (!this.日付.HasValue)
            {
                return false;
            }

            if (!this.国公費負担金額.HasValue)
            {
                return false;
            }

            if (this.Is患者負担手動)
            {
                if (!this.患者負担手動金額.HasValue)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Set by the view; while it is null UpdateCommand does nothing.
        /// </summary>
        public Func<bool> IsUIValid { get; set; }

        public string 国公費種別
        {
            get
            {
                if (this._受付 == null)
                {
                    return "";
                }
                // Uses the first entry of 公費上限金額対象; its kind is cast to int and padded to two
                // digits, so 5 gives "05". Empty before loading or when the sequence is empty.
                var obj = this._受付.公費上限金額対象().FirstOrDefault();
                if (obj == null)
                {
                    return "";
                }
                return $"{(int)obj.Get種別():00}";
            }
        }

        public int? 国公費月額自己負担上限額 
        { 
            get => this._国公費月額自己負担上限額; 
            set
            {
                this._国公費月額自己負担上限額 = value;
                this.OnPropertyChanged(nameof(this.国公費月額自己負担上限額));
                // Refresh makes reception entries recompute their caps against the new limit
                // before the total is re-read.
                this._負担額List.Refresh();
                this.OnPropertyChanged(nameof(this.国公費累積金額));
            }
        }



        /// <summary>
        /// どの医療機関かの表示
        /// </summary>
        public string 医療機関
        {
            get
            {
                var obj = this.Selected負担額;
                if (obj == null)
                {
                    return "";
                }
                return obj.医療機関;
            }
        }

        public DateTime? 日付 
        { 
            get=> this._日付;
            set
            {
                this._日付 = value;
                this.OnPropertyChanged(nameof(this.日付));
                this.updateCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// 日付の最小値
        /// </summary>
        public DateTime Min日付
        {
            get
            {
                if (this._受付 == null)
                {
                    // Before LoadFromModel the range falls back to the current month; afterwards
                    // it starts at the dispensing month's first day.
                    return new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                }
                return new DateTime(this._受付.調剤日.Year, this._受付.調剤日.Month, 1);
            }
        }

        /// <summary>
        /// 日付の最大値
        /// </summary>
        public DateTime Max日付
        {
            get
            {
                var d = this.Min日付;
                // Adding a month and subtracting a day gives the month's last day, so a leap-year
                // February gives the 29th.
                return d.AddMonths(1).AddDays(-1);
            }
        }

        /// <summary>
        /// 日付の編集を許可するかどうか。true = 編集可能
        /// </summary>
        public bool CanEdit日付
        {
            get
            {
                var selected = this.Selected負担額;
                if (selected == null)
                {
                    return false;
                }
                return selected.CanEdit日付;
            }
        }

        public int? 国公費点数
        {
            get
            {
                var selected = this.Selected負担額;
                if (selected == null)
                {
                    return null;
                }

                return selected.国公費点数;
            }
        }

        public int? 国公費負担金額
        {
            get=> this._国公費負担金額;
            set
            {
                this._国公費負担金額 = value;
                this.OnPropertyChanged(nameof(this.国公費負担金額));
                this.updateCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// 国公費担金額をソフトで算出するのを継続することを示すプロパティ
        /// </summary>
        public bool Is国公費負担金額ReadOnly
        {
            get
            {
                var selected = this.Selected負担額;
                if (selected == null)
                {
                    return true;
                }
                return selected.Is国公費負担金額ReadOnly;
            }
        }

        /// <summary>
        /// 国公費累積金額
        /// </summary>
        public int? 国公費累積金額
        {
            get
            {
                var selected = this.Selected負担額;
                if (selected == null)
                {
                    return null;
                }
                // Adds stored amounts of entries ahead of the selection, then the edit field
                // instead of the selected entry's own value, so the total shows the pending edit.
                // Example: earlier entries 3000 and 1000 with 500 in the edit field gives 4500.
                int sum = 0;
                foreach (var i in this._負担額List)
                {
                    if (i == selected)
                    {
                        break;
                    }
                    if (i.国公費負担金額.HasValue)
                    {
                        sum += i.国公費負担金額.Value;
                    }
                }
                if (this.国公費負担金額.HasValue)
                {
                    sum += this.国公費負担金額.Value;
                }
                return sum;
            }
        }

        /// <summary>
        /// 総点数
        /// </summary>
        public int? 総点数
        {
            get
            {
                var selected = this.Selected負担額;
                if (selected == null)
                {
                    return null;
                }
                return selected.総点数;
            }
        }

        public bool Is患者負担自動 
        { 
            get=> this._is患者負担自動;
            set
            {
                this._is患者負担自動 = value;
                this.OnPropertyChanged(nameof(this.Is患者負担自動));
                this.OnPropertyChanged(nameof(this.Is患者負担手動));
                this.updateCommand.NotifyCanExecuteChanged();
            }
        }
        /// <summary>
        /// Inverse of Is患者負担自動; setting goes through that setter so both names are notified and the
        /// update command re-evaluates.
        /// </summary>
        public bool Is患者負担手動 
        { 
            get=> !this._is患者負担自動;
            set
            {
                this.Is患者負担自動 = !value;
            }
        }

        /// <summary>
        /// 患者負担金額自動算出している部分の金額
        /// </summary>
        public int? 患者負担自動金額
        {
            get
            {
                var selected = this.Selected負担額;
                if (selected == null)
                {
                    return null;
                }
                return selected.患者負担自動金額;
            }
        }

        public int? 患者負担手動金額 
        { 
            get=> this._患者負担手動金額;
            set
            {
                this._患者負担手動金額 = value;
                this.OnPropertyChanged(nameof(this.患者負担手動金額));
                this.updateCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// 患者負担累積金額
        /// </summary>
        public int? 患者負担累積金額
        {
            get
            {
                var selected = this.Selected負担額;
                if (selected == null)
                {
                    return null;
                }
                // Same pattern for the patient share; the current entry adds the selected entry's
                // automatic amount or the manual edit value, chosen by the edit-field mode.
                int sum = 0;
                foreach (var i in this._負担額List)
                {
                    if (i == selected)
                    {
                        break;
                    }
                    if (i.患者負担金額.HasValue)
                    {
                        sum += i.患者負担金額.Value;
                    }
                }
                if (this.Is患者負担自動)
                {
                    if (this.患者負担自動金額.HasValue)
                    {
                        sum += this.患者負担自動金額.Value;
                    }
                }
                else
                {
                    if (this.患者負担手動金額.HasValue)
                    {
                        sum += this.患者負担手動金額.Value;
                    }
                }
                return sum;
            }
        }



        public ICommand DeleteCommand => this.deleteCommand;

        public ICommand UpdateCommand => this.updateCommand;

        public IEnumerable<C負担額Item> 負担額List => this._負担額List;

        public int Selected負担額Index 
        { 
            get=> this.selected負担額Index;
            // Copies the entry's values into the edit fields and notifies every derived property;
            // an out-of-range index returns early and leaves the previous edit values in place.
            set
            {
                this.selected負担額Index = value;
                this.OnPropertyChanged(nameof(this.Selected負担額Index));

                var selected = Selected負担額;
                if (selected == null)
                {
                    return;
                }
                this.日付 = selected.日付;
                this.国公費負担金額 = selected.国公費負担金額;
                this.Is患者負担自動 = selected.Is患者負担自動;
                this.患者負担手動金額 = selected.患者負担手動金額;

                this.OnPropertyChanged(nameof(this.Is国公費負担金額ReadOnly));
                this.OnPropertyChanged(nameof(this.国公費累積金額));
                this.OnPropertyChanged(nameof(this.医療機関));
                this.OnPropertyChanged(nameof(this.患者負担自動金額));
                this.OnPropertyChanged(nameof(this.CanEdit日付));
                this.OnPropertyChanged(nameof(this.国公費点数));
                this.OnPropertyChanged(nameof(this.総点数));

                this.updateCommand.NotifyCanExecuteChanged();
                this.deleteCommand.NotifyCanExecuteChanged();
            }
        }
    }
}
