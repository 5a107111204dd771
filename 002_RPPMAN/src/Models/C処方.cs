/*
 * Models one prescription panel on top of an IRPPSTMINFORow, with its medicines as children built
 * from the related RPPSTMPHYRow records in Load. Dosage form, dosage, days and the 剤判定 flag are
 * read from and written back to that row. Several checks also look at the panel that follows this
 * one's first 調剤 inside its 処方せん, so the panels' order there matters. The unit drug fee is
 * computed from the summed prices of every medicine in panels that share one prescription column.
 * Only the first of those panels gets the total, so the column's cost is counted once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;

namespace RPPMAN.Models
{
    /// <summary>
    /// 薬剤パネル（処方）のデータを扱うクラス。
    /// </summary>
    public class C処方 : CompositeModelBase<IRPPSTMINFORow, C医薬品, IRPPSTMPHYRow, I医薬品>, I処方
    {
        /// <summary>
        /// 調剤（薬袋）オブジェクトのリスト。
        /// </summary>
        private readonly BindingList<I調剤> m_調剤List = new BindingList<I調剤>();
        /// <summary>
        /// Many members read 調剤List[0] as the owning dispensing entry (Is剤判定,
        /// 医薬品List_同一処方欄にまとめられるものを含む, CompareTo, Get受付), and Get負担者 calls First() on it, so most
        /// logic expects at least one entry.
        /// </summary>
        public virtual BindingList<I調剤> 調剤List => m_調剤List;

        /// <summary>
        /// コメントオブジェクトのリスト。
        /// </summary>
        private readonly BindingList<Iコメント> m_コメントList = new BindingList<Iコメント>();
        public BindingList<Iコメント> コメントList => m_コメントList;

        /// <summary>
        /// 剤形を保持するプロパティ
        /// </summary>
        private Enums.剤形コード m_剤形;
        public virtual Enums.剤形コード 剤形
        {
            get
            {
                // The field doubles as a cache with none meaning not loaded yet, so the row is
                // re-read on every get for as long as the row itself also yields none.
                if (this.m_剤形 == Enums.剤形コード.none)
                    this.m_剤形 = Zain.Get剤形(DataRow);
                return this.m_剤形;
            }
            set
            {
                this.m_剤形 = value;
                // Cache and row are both updated so later gets and anything reading the row
                // directly agree.
                Zain.Set剤形(DataRow, value);
                OnPropertyChanged("剤形");
            }
        }

        /// <summary>
        /// 用法を取得・設定する。
        /// </summary>
        public virtual I用法 用法
        {
            // Not cached: the dosage is rebuilt from the row's fields on each get, so changes must
            // go through the setter to reach the row.
            get => C用法.FromInfoRow(this.DataRow);
            set
            {
                if (value != null)
                    value.ToInfoRow(this.DataRow);
                else
                {
                    // A null dosage is stored as empty taketime/taketimes strings rather than left
                    // unchanged.
                    this.DataRow.taketime = string.Empty;
                    this.DataRow.taketimes = string.Empty;
                }
                OnPropertyChanged("用法");
            }
        }

        /// <summary>
        /// 剤判定（合算など）を表すプロパティ。
        /// </summary>
        public Enums.剤判定Types 剤判定
        {
            get => (Enums.剤判定Types)DataRow.join_prev;
            set
            {
                DataRow.join_prev = (int)value;
            }
        }
        public bool Is合算あり()
        {
            return Is剤判定(剤判定Types.合算あり);
        }
        public bool Is配合不適()
        {
            return Is剤判定(剤判定Types.配合不適);
        }
        public bool Is継続()
        {
            return Is剤判定(剤判定Types.継続);
        }
        private bool Is剤判定(剤判定Types type)
        {
            // True when this panel carries the flag itself or when the panel right after its first
            // 調剤 in the prescription does; e.g. with children [A, B], A counts as 合算あり if only B
            // is marked.
            if (剤判定 == type) return true;
            if (this.調剤List.Count == 0) return false;
            I調剤 qnm = this.調剤List[0];
            if (qnm.処方せん == null) return false;
            var index = qnm.処方せん.Children.IndexOfRef(qnm);
            index++;
            return index < qnm.処方せん.Children.Count && qnm.処方せん.Children[index].処方.剤判定 == type;
        }

        /// <summary>
        /// 公費除外を反映した最終的な公的負担範囲を返す。
        /// </summary>
        public IEnumerable<I公的負担> Get負担者(IEnumerable<I公的負担> 公的負担List)
        {
            // At most one insurer is yielded, always ahead of the public-funding entries.
            I保険者 iHoken = 公的負担List.OfType<I保険者>().FirstOrDefault();
            if (iHoken != null)
                yield return iHoken;
            // Exclusion flags come from the first 調剤 only; First() throws
            // InvalidOperationException when 調剤List is empty, which happens on enumeration because
            // this is a lazy iterator.
            Enums.公費除外Flags e公費除外 = this.調剤List.First().公費除外;
            var i = 1;
            // i is the 1-based position among I公費 entries; e.g. three entries with only F公費除外_2
            // set yield the 1st and 3rd, and any fifth or later entry is never yielded because
            // work stays false.
            foreach (var item in 公的負担List.OfType<I公費>())
            {
                var work = false;
                switch (i)
                {
                    case 1:
                        if ((e公費除外 & Enums.公費除外Flags.F公費除外_1) == 0)
                            work = true;
                        break;
                    case 2:
                        if ((e公費除外 & Enums.公費除外Flags.F公費除外_2) == 0)
                            work = true;
                        break;
                    case 3:
                        if ((e公費除外 & Enums.公費除外Flags.F公費除外_3) == 0)
                            work = true;
                        break;
                    case 4:
                        if ((e公費除外 & Enums.公費除外Flags.F公費除外_4) == 0)
                            work = true;
                        break;
                }

                if (work)
                    yield return item;
                i++;
            }
        }

        /// <summary>
        /// 投薬日数を表すプロパティ。頓服以外では0を返す。
        /// </summary>
        public int 投薬日数
        {
            set
            {
                DataRow.days = value;
                OnPropertyChanged("投薬日数");
            }
            get
            {
                // The setter stores any value, but non-頓服 panels report 0, which also flows into
                // ReceptComparer and Clone.
                if (this.剤形 != 剤形コード.頓服)
                    return 0;
                else
                    return DataRow.days;
            }
        }

        /// <summary>
        /// 一日に服用する回数を返す。
        /// </summary>
        public decimal 一日に服用する回数
        {
            get
            {
                return this.用法.一日に服用する回数;
            }
        }

        /// <summary>
        /// このオブジェクトの概要を文字列で返す
        /// </summary>
        /// <returns>このオブジェクトの概要</returns>
        public override string ToString()
        {
            // A null dosage contributes an empty string after the form name.
            return this.剤形 + " " + this.用法?.ToString();
        }

        #region Constructor

        public C処方(IModelSet modelset) : base(modelset)
        {
        }

        /// <summary>
        /// このオブジェクトを複製する
        /// </summary>
        public I処方 Clone()
        {
            // The initializer sets 剤形 before 投薬日数, so the copied day count is the getter's value
            // under the copied form; medicines and comments are the same object references, not
            // copies.
            var result = new C処方(ModelSet) { 剤形 = this.剤形, 投薬日数 = this.投薬日数 };
            result.用法 = this.用法;
            foreach (var item in Children)
                result.Children.Add(item);
            foreach (var item in this.コメントList)
                result.コメントList.Add(item);
            return result;
        }

        #endregion

        #region 単位薬剤料計算

        /// <summary>
        /// 単位薬剤料を計算する。
        /// </summary>
        public int Get単位薬剤料(Predicate<IEnumerable<I公的負担>> check)
        {
            // The sum covers only medicines passing check, and only on the column's first panel
            // (others get 0).
            decimal costSum = Get薬価合計(check);
            if (this.剤形 == 剤形コード.歯科用薬剤)
                return Decimal.ToInt32(Decimal.Round(costSum / 10, MidpointRounding.AwayFromZero));
            if (costSum == Decimal.Zero) return 0;
            // Other forms: up to 15 gives 1, above that (cost-15)/10+1 rounded up, e.g. 27.3 gives
            // 2.23 and then 3, and 15.01 gives 2.
            if (costSum <= 15)
                return 1;
            return Decimal.ToInt32(Decimal.Ceiling((costSum - 15) / 10 + 1));
        }

        private decimal Get薬価合計(Predicate<IEnumerable<I公的負担>> check)
        {
            // With no check every medicine counts; otherwise check receives each medicine's own
            // 負担者 list.
            Predicate<I医薬品> predicate = x => true;
            if (check != null)
            {
                predicate = x =>
                {
                    var checkargument = x.Get負担者();
                    return check(checkargument);
                };
            }

            var costSum = Decimal.Zero;
            foreach (I医薬品 item in this.医薬品List_同一処方欄にまとめられるものを含む)
            {
                if (predicate(item))
                    costSum += item.Get使用分薬価();
            }

            return costSum;
        }

        // 選定療養については、自費の別処方があるはずなので、Check処理を省略
        public int Get選定療養単位薬剤料()
        {
            // Same banding as Get単位薬剤料 but with no dental case and no filter.
            decimal costSum = Get選定療養薬価合計();
            if (costSum == Decimal.Zero) return 0;
            if (costSum <= 15)
                return 1;
            return Decimal.ToInt32(Decimal.Ceiling((costSum - 15) / 10 + 1));
        }

        private decimal Get選定療養薬価合計()
        {
            var costSum = Decimal.Zero;
            foreach (I医薬品 item in this.医薬品List_同一処方欄にまとめられるものを含む)
                costSum += item.Get使用分選定療養薬価();

            return costSum;
        }

        /// <summary>
        /// 同一処方欄にまとめられる剤の医薬品を含む医薬品一覧を返す。
        /// 先頭の剤でない場合は空の一覧を返す。
        /// </summary>
        public IEnumerable<I医薬品> 医薬品List_同一処方欄にまとめられるものを含む
        {
            get
            {
                // Unknown and injection panels are never merged and return only their own
                // medicines, as do panels without a 調剤 or 処方せん.
                switch (this.剤形)
                {
                    case 剤形コード.none:
                    case 剤形コード.注射薬:
                        return Children;
                }
                if (this.調剤List.Count == 0) return Children;
                I調剤 qnm = this.調剤List[0];
                if (qnm.処方せん == null) return Children;

                var 同一処方欄にまとめられ可能なものか = false;
                var result = new List<I医薬品>();
                // Walks every 調剤 in the prescription in order and gathers the medicines of those
                // mergeable with this panel's first 調剤. If the first mergeable one is not this
                // panel, the result is empty. E.g. with P1 and P2 mergeable, P1 gets both panels'
                // medicines and P2 gets none.
                foreach (I調剤 item in qnm.処方せん.Children)
                {
                    if (qnm.Is医薬品を同一処方欄にまとめられる(item))
                    {
                        if (同一処方欄にまとめられ可能なものか == false)
                        {
                            if (ReferenceEquals(this, item.処方) == false)
                            {
                                result.Clear();
                                return result;
                            }
                        }
                        同一処方欄にまとめられ可能なものか = true;
                        result.AddRange(item.処方.Children);
                    }
                }
                return result;
            }
        }

        #endregion

        #region IComparable<I処方> メンバー

        /// <summary>
        /// Equal panels compare as 0; otherwise ordering follows the first 調剤 of each, which both
        /// must have.
        /// </summary>
        int IComparable<I処方>.CompareTo(I処方 other)
        {
            if (Equals(other))
                return 0;
            return this.調剤List[0].CompareTo(other.調剤List[0]);
        }

        /// <summary>
        /// 比較対象が同一の剤であるかを判定する。
        /// </summary>
        public bool Is同一剤(I処方 other)
        {
            if (ReferenceEquals(this, other)) return true;
            if (other is null) return false;
            // Only a pair of 内服薬/調剤 panels can qualify. They need an equal dosage and the same
            // presence of liquids, and this panel must not count as 配合不適 or 継続 (the other's flags
            // are not checked). When only one side counts as 合算あり, every 合算あり panel in that side's
            // prescription must share this panel's dosage.
            switch (this.剤形)
            {
                case 剤形コード.内服薬:
                case 剤形コード.調剤:
                    switch (other.剤形)
                    {
                        case 剤形コード.内服薬:
                        case 剤形コード.調剤:
                            if (this.用法.Equals(other.用法) == false) return false;
                            if (Is液剤を含む() != other.Is液剤を含む()) return false;
                            if (Is配合不適()) return false;
                            if (Is継続()) return false;
                            var ismerge = Is合算あり();
                            if (ismerge != other.Is合算あり())
                            {
                                foreach (I調剤 item in (ismerge ? this : other).調剤List[0].処方せん.Children)
                                {
                                    if (item.処方.Is合算あり() && 用法.Equals(item.処方.用法) == false)
                                        return false;
                                }
                            }
                            return true;
                    }
                    break;
            }
            return false;
        }

        public bool Is液剤を含む()
        {
            return Children.Any(医薬品 => 医薬品.Is液剤());
        }
        #endregion

        #region CompositeModelBase

        public override string GetWarningText()
        {
            return "";
        }

        public override string GetErrorText()
        {
            return "";
        }

        public override void Load(IRPPSTMINFORow info)
        {
            base.Load(info);
            switch (DataRow.GetZain(ZainTypes.剤形))
            {
                // Codes '0' to '8' are accepted; anything else adds a warning but loading still
                // continues.
                case '0': break;
                case '1': break;
                case '2': break;
                case '3': break;
                case '4': break;
                case '5': break;
                case '6': break;
                case '7': break;
                case '8': break;
                default:
                    ModelSet.AddWarning($"剤形が入力されていません", info);
                    break;
            }

            // Medicines are created in phycode order and added to Children before being loaded
            // from their row.
            foreach (ReceptDataSet.RPPSTMPHYRow item in info.GetRPPSTMPHYRows().OrderBy(p => p.phycode))
            {
                I医薬品 new医薬品 = ModelSet.Create医薬品();
                Children.Add(new医薬品);
                ((IModelBase<IRPPSTMPHYRow>)new医薬品).Load(item);
            }
        }

        /// <summary>
        /// 新しい医薬品データを作成
        /// </summary>
        public override I医薬品 NewChild()
        {
            // Adds a new RPPSTMPHYRow under this info row with the next phycode. The result is
            // taken as the last element of Children, so the new row must appear there once
            // AddRPPSTMPHYRow returns.
            ReceptDataSet dataSet = ((System.Data.DataRow)DataRow).Table.DataSet as ReceptDataSet;

            ReceptDataSet.RPPSTMPHYRow phy = dataSet.RPPSTMPHY.NewRPPSTMPHYRow();
            phy.phycode = dataSet.RPPSTMPHY.GetNextPhyCode();
            phy.RPPSTMINFORow = (ReceptDataSet.RPPSTMINFORow)DataRow;
            dataSet.RPPSTMPHY.AddRPPSTMPHYRow(phy);
            return Children[Children.Count - 1];
        }
        #endregion

        #region 薬剤料算定単位について
        public I受付 Get受付()
        {
            // Returns null when the panel has no dispensing entry.
            if (this.調剤List.Count == 0) return null;
            return this.調剤List[0].Get受付();
        }

        public void 薬価更新(DateTime 調剤日)
        {
            foreach (I医薬品 item in this.Children)
                item.薬価更新(調剤日);
        }

        public Enums.薬剤料の算定単位Types Get薬剤料の算定単位(DateTime 調剤日)
        {
            return this.Get薬剤料の算定単位(Util.Get改定(調剤日));
        }

        public Enums.薬剤料の算定単位Types Get薬剤料の算定単位(Enums.改定 改定)
        {
            // Unknown, oral and 調剤 forms count per tablet; 頓服 counts per 剤 only under the
            // 2022-04-01 revision and per tablet otherwise; every other form counts per 剤.
            switch (this.剤形)
            {
                case 剤形コード.none:
                case 剤形コード.内服薬:
                case 剤形コード.調剤:
                    return Enums.薬剤料の算定単位Types.錠;
                case 剤形コード.頓服:
                    switch (改定)
                    {
                        case Enums.改定._2022_04_01:
                            return Enums.薬剤料の算定単位Types.剤;
                    }
                    return Enums.薬剤料の算定単位Types.錠;
            }
            return Enums.薬剤料の算定単位Types.剤;
        }
        #endregion


        #region override CompositeModelBase
        public override string DumpSelf()
        {
            // Same text as ToString, terminated with CRLF for dump output.
            return this.剤形 + " " + this.用法?.ToString() + "\r\n";
        }
        #endregion
    }
}
