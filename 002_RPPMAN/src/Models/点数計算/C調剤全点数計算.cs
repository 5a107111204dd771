/*
 * Computes the fees for one dispensing record (m_調剤, held by the base class): the preparation fee
 * (薬剤調製料), the management fee (調剤管理料), drug costs, and the add-ons each one claims. It also
 * decides which member of a same-preparation group, or of the whole reception, actually claims
 * each fee. Each result is computed on first read and stored in a nullable or flagged field, and
 * nothing here clears those fields. Many decisions read the same calculations on sibling
 * dispensings through their 全点数計算, walking split installments, same-group lists and reception-wide
 * priority lists. The calculated form (剤形_算定) feeds the 算定区分 decisions, and these set the Is…算定
 * flags that gate the fee properties and the claimed add-on lists.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace RPPMAN.Models.点数計算
{
    /// <summary>
    /// 調剤単位で点数計算を行ないます。
    /// </summary>
    public class C調剤全点数計算 : C調剤点数計算Base, I調剤全点数計算
    {
        /// <summary>
        /// 指定した調剤の点数計算を作成します。
        /// </summary>
        public C調剤全点数計算(I調剤 調剤)
            : base(調剤)
        {
        }

        /// <summary>
        /// 薬剤調製料を返します。
        /// 同一剤の同一行為合算対象数量を一度に算定する方式です。
        /// </summary>
        public override int 薬剤調製料
        {
            get
            {
                if (!m_薬剤調製料.HasValue)
                {
                    m_薬剤調製料 = Calc薬剤調製料();
                }
                return m_薬剤調製料.Value;
            }
        }
        private int? m_薬剤調製料 = null; // 薬剤調製料
        private int Calc薬剤調製料()
        {
            // A zero entered quantity yields 0 before any flag is consulted, so an empty
            // dispensing never scores even if its category would be 算定する.
            if (m_調剤.調剤数量_入力値 == 0)
            {
                return 0;
            }
            // Either the normal claim flag or, for one-packet liquid forms, the flag marking the
            // top-scoring such dispensing in the reception lets the cumulative difference points
            // through. Every other dispensing in a same-preparation group scores 0 here.
            if (Is薬剤調製料算定 || Is一包化薬薬剤調製料算定)
            {
                return 薬剤調製料点数_計算上;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 記号ごとに集計を行なった加算料の算定分を返します。
        /// </summary>
        public override int 加算料
        {
            get
            {
                if (!m_加算料.HasValue)
                {
                    // Sums only the add-ons this dispensing actually claims (加算料List_算定分), not the
                    // full computed list. Group-shared add-ons are therefore counted once, on the
                    // group head.
                    m_加算料 = 加算料List_算定分.Sum(加算料 => 加算料.点数);
                }
                return m_加算料.Value;
            }
        }
        private int? m_加算料 = null; // 加算料

        /// <summary>
        /// 薬剤料を返します。
        /// 薬剤調製料と同様、同一剤の同一行為合算対象数量を一度に算定する方式です。
        /// </summary>
        public override int 薬剤料
        {
            get
            {
                if (!m_薬剤料.HasValue)
                {
                    // Drug cost is the per-unit cost times the quantity before merging, so a 乙
                    // dispensing merged into another prescription still carries its own drugs. For
                    // example, a unit cost of 12 and a quantity of 14 give 168.
                    m_薬剤料 = m_調剤.処方.Get単位薬剤料() * 調剤数量_合算前;
                }
                return m_薬剤料.Value;
            }
        }
        private int? m_薬剤料 = null;

        /// <summary>
        /// 選定療養費算定の対象となる部分の薬剤料を返します。
        /// 1調剤内で薬剤料の合算は行ないます。
        /// </summary>
        public override int 選定療養薬剤料
        {
            get
            {
                if (!m_選定療養薬剤料.HasValue)
                {
                    // Same product as the drug cost, but using the per-unit amount subject to
                    // selected care. A unit of 3 over a quantity of 14 gives 42.
                    m_選定療養薬剤料 = m_調剤.処方.Get選定療養単位薬剤料() * 調剤数量_合算前;
                }
                return m_選定療養薬剤料.Value;
            }
        }
        private int? m_選定療養薬剤料 = null;

        /// <summary>
        /// 調剤管理料を返します。
        /// </summary>
        public override int 調剤管理料
        {
            get
            {
                if (!m_調剤管理料.HasValue)
                {
                    m_調剤管理料 = Calc調剤管理料();
                }
                return m_調剤管理料.Value;
            }
        }
        private int? m_調剤管理料 = null; // 調剤管理料
        /// <summary>
        /// Follows the same steps as Calc薬剤調製料. A zero entered quantity yields 0 first; after that,
        /// only a dispensing whose management-fee category resolved to 算定する gets the cumulative
        /// difference points.
        /// </summary>
        private int Calc調剤管理料()
        {
            if (m_調剤.調剤数量_入力値 == 0)
            {
                return 0;
            }
            if (Is調剤管理料算定)
            {
                return 調剤管理料点数_計算上;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 調剤管理料加算の合計を返します。
        /// 薬剤調製料と同様、一度に算定します。
        /// </summary>
        public override int 調剤管理料加算
        {
            get
            {
                if (!m_調剤管理料加算.HasValue)
                {
                    // This list is empty unless Is調剤管理料算定 holds, so the sum is 0 for dispensings
                    // that do not claim the management fee.
                    m_調剤管理料加算 = this.調剤管理料加算List_算定分.Sum(x => x.点数);
                }
                return m_調剤管理料加算.Value;
            }
        }
        private int? m_調剤管理料加算 = null;

        /// <summary>
        /// 調剤を含む受付の<see cref="I受付全点数計算"/>を返します。
        /// </summary>
        public I受付全点数計算 受付計算
        {
            // Returns null when the dispensing has no reception. In that case 同一剤List widens its
            // scope no further than this dispensing.
            get { return m_調剤.Get受付()?.全点数計算; }
        }

        /// <summary>
        /// 同一剤のリストを薬剤調製料の算定優先順で返します。
        /// </summary>
        public ReadOnlyCollection<I調剤> 同一剤List_薬剤調製料算定優先順
        {
            get
            {
                if (_同一剤List_薬剤調製料算定優先順 == null)
                {
                    // Sorts a copy so the cached 同一剤List keeps its own order. StableSort with
                    // C調剤.薬剤調製料算定優先順 ranks the copy, and element 0 becomes the group head read by
                    // 同一剤のうち薬剤調製料最優先調剤.
                    var list = new List<I調剤>(this.同一剤List);
                    list.StableSort(C調剤.薬剤調製料算定優先順);
                    _同一剤List_薬剤調製料算定優先順 = list.AsReadOnly();
                }
                return _同一剤List_薬剤調製料算定優先順;
            }
        }
        ReadOnlyCollection<I調剤> _同一剤List_薬剤調製料算定優先順 = null;

        /// <summary>
        /// 同一剤のリストを調剤管理料の算定優先順で返します。
        /// </summary>
        public ReadOnlyCollection<I調剤> 同一剤List_調剤管理料算定優先順
        {
            get
            {
                if (_同一剤List_調剤管理料算定優先順 == null)
                {
                    // Uses the management-fee comparer instead. Each fee takes its own head from
                    // element 0 of its own ordering.
                    var list = new List<I調剤>(this.同一剤List);
                    list.StableSort(C調剤.調剤管理料算定優先順);
                    _同一剤List_調剤管理料算定優先順 = list.AsReadOnly();
                }
                return _同一剤List_調剤管理料算定優先順;
            }
        }
        ReadOnlyCollection<I調剤> _同一剤List_調剤管理料算定優先順 = null;

        /// <summary>
        /// この調剤が所属する同一剤を返します。
        /// </summary>
        public IEnumerable<I調剤> 同一剤List
        {
            get
            {
                if (_同一剤List == null)
                {
                    // SameTimeCalcMode sets the scope searched for same-preparation partners. A
                    // value of 1 restricts it to dispensings on the same prescription sheet; any
                    // other value widens it to every dispensing in the reception. If the chosen
                    // container is missing, the scope is this dispensing alone.
                    var mode = RPPCFG.Instance.SameTimeCalcMode;
                    IEnumerable<I調剤> rel = new[] { this.m_調剤 };
                    if (mode == 1)
                    {
                        if (this.m_調剤.処方せん != null)
                        {
                            rel = this.m_調剤.処方せん.Children;
                        }
                    }
                    else
                    {
                        if (this.受付計算 != null)
                        {
                            rel = this.受付計算.全調剤;
                        }
                    }
                    var list = new List<I調剤>();
                    foreach (var 調剤 in rel)
                    {
                        // Membership is decided by Is同一剤 between this dispensing's prescription
                        // and each candidate's. The resulting list keeps the container's order and
                        // is stored as a plain List.
                        if (this.m_調剤.処方.Is同一剤(調剤.処方))
                        {
                            list.Add(調剤);
                        }
                    }
                    _同一剤List = list;
                }
                return _同一剤List;
            }
        }
        IEnumerable<I調剤> _同一剤List = null;

        /// <summary>
        /// 剤形（算定）を返します。
        /// </summary>
        public 剤形コード 剤形_算定
        {
            get
            {
                if (!_剤形_算定.HasValue)
                {
                    _剤形_算定 = Calc剤形_算定();
                }
                return _剤形_算定.Value;
            }
        }
        private 剤形コード? _剤形_算定 = null;
        private 剤形コード Calc剤形_算定()
        {
            // Only the one-packet liquid form is remapped; every other form is returned unchanged.
            var dan = this.m_調剤.処方.剤形;
            if (dan == 剤形コード.一包化薬内服液体)
            {
                // Under the H18_8 revision the one-packet liquid form is kept when there is no
                // reception or when the reception reports Is一包化(1). Under any other revision, or
                // without that packaging, it is treated as ordinary internal medicine (内服薬).
                if (m_調剤.調剤日.Get改定() == 改定.H18_8)
                {
                    if (m_調剤.Get受付() == null)
                    {
                        return 剤形コード.一包化薬内服液体;
                    }
                    else
                    {
                        if (this.受付計算.Is一包化(1))
                        {
                            return 剤形コード.一包化薬内服液体;
                        }
                        else
                        {
                            return 剤形コード.内服薬;
                        }
                    }
                }
                else
                {
                    return 剤形コード.内服薬;
                }
            }
            else
            {
                return dan;
            }
        }

        /// <summary>
        /// 剤形（算定）を利用して計算された薬剤調製料の点数を返します。
        /// </summary>
        public int 薬剤調製料点数_計算上
        {
            get
            {
                if (!_薬剤調製料点数_計算上.HasValue)
                {
                    // A reception with a 包括管理料等 entry suppresses the fee. This path returns 0
                    // without storing it, so the check repeats on every read.
                    var 受付計算 = this.m_調剤.Get受付();
                    if (受付計算 != null)
                    {
                        if (受付計算.包括管理料等() != null)
                        {
                            return 0;
                        }
                    }
                    // One-packet medicine is charged as internal medicine on the running
                    // packet-day total: the points for (reception packet days + this quantity)
                    // minus the points for the packet days alone. With 14 packet days and 7
                    // entered, the result is fee(21) − fee(14).
                    if (this.剤形_算定 == 剤形コード.一包化薬)
                    {
                        this._薬剤調製料点数_計算上 =
                                C調剤行為マスター.Get薬剤調製料(剤形コード.内服薬,
                                    受付計算.全点数計算.一包化日数 + this.m_調剤.調剤数量_入力値, this.m_調剤.調剤日)
                                    - C調剤行為マスター.Get薬剤調製料(剤形コード.内服薬,
                                        受付計算.全点数計算.一包化日数, this.m_調剤.調剤日);
                    }
                    else
                    {
                        // Otherwise the fee is the increment of the cumulative fee across split
                        // installments: fee(今回まで) − fee(前回まで). With made-up master values
                        // fee(14)=24 and fee(7)=11, a second installment of 7 after a first of 7
                        // scores 13. All installments together add up to fee(total) − fee(0).
                        this._薬剤調製料点数_計算上 =
                            C調剤行為マスター.Get薬剤調製料(this.剤形_算定, this.調剤数量_今回まで, this.m_調剤.調剤日)
                                - C調剤行為マスター.Get薬剤調製料(this.剤形_算定, this.調剤数量_前回まで, this.m_調剤.調剤日);
                    }
                }
                return this._薬剤調製料点数_計算上.Value;
            }
        }
        int? _薬剤調製料点数_計算上 = null;

        /// <summary>
        /// 剤形（算定）を利用して計算された調剤管理料の点数を返します。
        /// </summary>
        public int 調剤管理料点数_計算上
        {
            get
            {
                if (!_調剤管理料点数_計算上.HasValue)
                {
                    // Revisions ordered before H21 give no management fee here, and the 0 is
                    // returned without being stored.
                    if (m_調剤.調剤日.Get改定() < 改定.H21)
                    {
                        return 0;
                    }

                    var 受付 = m_調剤.Get受付();
                    // A reception recording zero 調剤管理料 counts disables the fee. With no reception,
                    // the null-conditional yields null, which does not equal 0, so calculation
                    // continues.
                    if (受付?.Get薬学管理料回数(薬学管理料Types.調剤管理料) == 0)
                    {
                        // 記録されていないため調剤管理料は算定しません
                        return 0;
                    }

                    // Uses the same cumulative difference as the preparation fee, with the same
                    // 今回まで/前回まで quantities and calculated form, but looks up the management-fee
                    // master.
                    this._調剤管理料点数_計算上 =
                        C調剤行為マスター.Get調剤管理料(this.剤形_算定, this.調剤数量_今回まで, this.m_調剤.調剤日)
                            - C調剤行為マスター.Get調剤管理料(this.剤形_算定, this.調剤数量_前回まで, this.m_調剤.調剤日);
                }
                return this._調剤管理料点数_計算上.Value;
            }
        }
        int? _調剤管理料点数_計算上 = null;

        /// <summary>
        /// 薬剤調製料の取得に利用する<see cref="C調剤行為マスター"/>を返します。
        /// </summary>
        /// <returns></returns>
        public C調剤行為マスター Get薬剤調製料_調剤行為()
        {
            var 受付 = this.m_調剤.Get受付();
            // Chooses the quantity used to look up the master action for each calculated form.
            // One-packet medicine uses reception packet days plus this quantity, looked up as
            // internal medicine. その他 uses the quantity written on the prescription. Every other
            // form uses the cumulative quantity through this installment, matching the basis of
            // 薬剤調製料点数_計算上.
            switch (剤形_算定)
            {
                case 剤形コード.一包化薬:
                    return C調剤行為マスター.Get調剤行為_薬剤調製料
                        (剤形コード.内服薬, 受付.全点数計算.一包化日数 + this.m_調剤.調剤数量_入力値, this.m_調剤.調剤日);
                case 剤形コード.その他:
                    return C調剤行為マスター.Get調剤行為_薬剤調製料
                        (剤形_算定, this.m_調剤.処方せん上の数量, this.m_調剤.調剤日);
                default:
                    return C調剤行為マスター.Get調剤行為_薬剤調製料
                        (剤形_算定, this.調剤数量_今回まで, this.m_調剤.調剤日);
            }
        }

        /// <summary>
        /// 薬剤調製料に後発医薬品の加算を加えた点数を返します。
        /// </summary>
        public int 時間外基本点数
        {
            get
            {
                if (!_時間外基本点数.HasValue)
                {
                    // Starts from the computed preparation points. A second or later split
                    // installment returns that base without the generic add-on, and the value is
                    // not stored.
                    var 時間外基本点数 = this.薬剤調製料点数_計算上;
                    if (this.m_調剤.分割調剤_前回 != null)
                    {
                        // 分割2回目以降は加算しない
                        return 時間外基本点数;
                    }
                    // If any drug in the prescription is generic, the points of the 後発医薬品調剤体制加算1
                    // master entry on the reception date are added. They are skipped if that entry
                    // is absent or marked 項目削除.
                    if (this.m_調剤.処方.Children.Any(医薬品 => 医薬品.Is後発品))
                    {
                        var 調剤行為マスター = C調剤行為マスター.FromCode(加算料コード.後発医薬品調剤体制加算1, this.m_調剤.Get受付().調剤日);
                        if (調剤行為マスター != null && 調剤行為マスター.変更区分 != 変更区分コード.項目削除)
                        {
                            時間外基本点数 += 調剤行為マスター.Get点数();
                        }
                    }
                    _時間外基本点数 = 時間外基本点数;
                }
                return _時間外基本点数.Value;
            }
        }
        int? _時間外基本点数 = null;

        /// <summary>
        /// 合算前の調剤数量を返します。
        /// 一包化の場合は一包化した数量の合算を行わない場合の調剤数量を返します。
        /// </summary>
        public int 調剤数量_合算前
        {
            get
            {
                if (!this._調剤数量_合算前.HasValue)
                {
                    this._調剤数量_合算前 = Calc調剤数量_合算前();
                }
                return this._調剤数量_合算前.Value;
            }
        }
        int? _調剤数量_合算前 = null;

        private int Calc調剤数量_合算前()
        {
            // Only the one-packet liquid form substitutes the packet-limited quantity; every other
            // form uses the entered quantity as is.
            if (this.剤形_算定 == 剤形コード.一包化薬内服液体)
            {
                return this.調剤数量_一包化分;
            }
            else
            {
                return this.m_調剤.調剤数量_入力値;
            }
        }

        /// <summary>
        /// A separate Calced flag is kept alongside this field because null is a legitimate result
        /// that must be cached too.
        /// </summary>
        int? _調剤数量_全体日数 = null;
        bool _調剤数量_全体日数_Calced = false;

        /// <summary>
        /// 全体日数を返します。
        /// </summary>
        public int? 調剤数量_全体日数
        {
            get
            {
                if (!this._調剤数量_全体日数_Calced)
                {
                    this._調剤数量_全体日数 = this.Calc調剤数量_全体日数();
                    this._調剤数量_全体日数_Calced = true;
                }
                return this._調剤数量_全体日数;
            }
        }
        private int? Calc調剤数量_全体日数()
        {
            // Only inpatient prescription sheets whose prescription has the packet, internal, その他
            // or packet-liquid form report the whole-days value; every other case yields null.
            if (this.m_調剤.処方せん == null) { return null; }
            if (this.m_調剤.処方せん.指示種別 != 指示種別コード.入院) { return null; }
            if (this.m_調剤.処方 == null) { return null; }
            switch (this.m_調剤.処方.剤形)
            {
                case 剤形コード.一包化薬:
                case 剤形コード.内服薬:
                case 剤形コード.その他:
                case 剤形コード.一包化薬内服液体:
                    return this.m_調剤.全体日数;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The dispensing's preparation day count, which Calc日数_合算後 sums when counting add-on days.
        /// </summary>
        public int 日数_合算前
        {
            get { return this.m_調剤.製剤日数; }
        }

        int? _調剤数量_一包化分 = null;
        int 調剤数量_一包化分
        {
            get
            {
                if (!this._調剤数量_一包化分.HasValue)
                {
                    this._調剤数量_一包化分 = Calc調剤数量_一包化分();
                }
                return this._調剤数量_一包化分.Value;
            }
        }
        private int Calc調剤数量_一包化分()
        {
            // Without a prescription sheet the entered quantity is used, since no reception packet
            // days can be reached.
            if (this.m_調剤.処方せん == null)
            {
                return this.m_調剤.調剤数量_入力値; // 処方せんがなければ仕方がないね
            }
            // Under H18_8 the quantity is capped by the reception's packet days: 14 packet days
            // and 28 entered give 14. Later revisions take the entered quantity.
            if (this.m_調剤.調剤日.Get改定() == 改定.H18_8)
            {
                return Math.Min
                (
                    this.m_調剤.処方せん.処方せん受付.全点数計算.一包化日数,
                    this.m_調剤.調剤数量_入力値
                );
            }
            else
            {
                return this.m_調剤.調剤数量_入力値;
            }
        }

        public I処方 薬剤調製料_合算算定先
        {
            get
            {
                // Only 乙 dispensings have a merge target. Others get null on every read, and
                // nothing is stored.
                if (this.m_調剤.処方.剤判定 != 剤判定Types.乙)
                {
                    return null;
                }

                if (_薬剤調製料_合算算定先 == null)
                {
                    _薬剤調製料_合算算定先 = this.Calc薬剤調製料_合算算定先();
                }
                return _薬剤調製料_合算算定先;
            }
        }
        I処方 _薬剤調製料_合算算定先 = null;

        I処方 Calc薬剤調製料_合算算定先()
        {
            // 合算先は直前の 乙 以外の処方
            I処方 ret = null;
            // Walks the sheet in order, keeping the latest non-乙 prescription seen (or the first
            // prescription if none has been kept yet), and stops at this dispensing. For A(甲),
            // B(乙), C(乙), both B and C merge into A. For B(乙), C(乙) with nothing before them, B
            // resolves to its own prescription and C to B's.
            foreach (var 調剤 in this.m_調剤.処方せん.Children)
            {
                if (調剤.処方.剤判定 != 剤判定Types.乙 || ret == null)
                {
                    ret = 調剤.処方;
                }
                if (調剤 == this.m_調剤)
                {
                    return ret;
                }
            }
            return ret;
        }

        int? _調剤数量_合算後 = null;

        public int 調剤数量_合算後
        {
            get
            {
                if (!this._調剤数量_合算後.HasValue)
                {
                    this._調剤数量_合算後 = Calc調剤数量_合算後();
                }
                return this._調剤数量_合算後.Value;
            }
        }
        private int Calc調剤数量_合算後()
        {
            return Calc調剤数量_合算後(調剤 => true);
        }
        private int Calc調剤数量_合算後(Predicate<I調剤> cond)
        {
            // Starts from this dispensing's own merge quantity and adds that of every other 乙
            // dispensing on the same sheet whose merge target is this prescription and that passes
            // cond. For A(甲) with 7 and B(乙) with 7 merged into A, A's merged quantity is 14.
            int ret = this.Get調剤数量_合算対象();
            if (this.m_調剤.処方せん == null) { return ret; }
            foreach (var 調剤 in this.m_調剤.処方せん.Children)
            {
                if (調剤 == this.m_調剤) { continue; }
                if (
                        調剤.処方.剤判定 == 剤判定Types.乙
                        && 調剤.全点数計算.薬剤調製料_合算算定先 == this.m_調剤.処方
                    )
                {
                    if (cond(調剤))
                    {
                        ret += 調剤.全点数計算.Get調剤数量_合算対象();
                    }
                }
            }
            return ret;
        }

        private int Calc日数_合算後(Predicate<I調剤> cond)
        {
            // Same walk as the quantity version, but summing 製剤日数. Get加算料対象数量 passes a filter so
            // only dispensings with the same 製剤 are added.
            int ret = this.日数_合算前;
            if (this.m_調剤.処方せん == null) { return ret; }
            foreach (var 調剤 in this.m_調剤.処方せん.Children)
            {
                if (調剤 == this.m_調剤) { continue; }
                if (
                        調剤.処方.剤判定 == 剤判定Types.乙
                        && 調剤.全点数計算.薬剤調製料_合算算定先 == this.m_調剤.処方
                    )
                {
                    if (cond(調剤))
                    {
                        ret += 調剤.全点数計算.日数_合算前;
                    }
                }
            }
            return ret;
        }

        public int Get加算料対象数量(I加算料 加算料)
        {
            // Packaging add-ons (一包化加算) count the reception's packet days. Every other add-on
            // counts the days of this dispensing plus those of the 乙 dispensings merged into it
            // that share its 製剤. The add-on passed in only chooses the branch.
            if (加算料.調剤行為.調剤行為種類2 == 調剤行為種類2コード.一包化加算)
            {
                return this.受付計算.一包化日数;
            }
            else
            {
                return
                    this.Calc日数_合算後(
                                           (other調剤) => this.m_調剤.製剤 == other調剤.製剤
                                       );
            }
        }

        public string 加算料内訳
        {
            get
            {
                if (this._加算料内訳 == null)
                {
                    // Appends each claimed add-on's symbol followed directly by its points, with
                    // no separator. An empty claimed list gives an empty string, which is cached
                    // like any other result.
                    var sb = new StringBuilder();
                    foreach (var 加算料 in this.加算料List_算定分)
                    {
                        sb.Append(加算料.Get記号());
                        sb.Append(加算料.点数);
                    }
                    this._加算料内訳 = sb.ToString();
                }
                return this._加算料内訳;
            }
        }
        string _加算料内訳 = null;

        public string 調剤管理料内訳
        {
            get
            {
                if (this._調剤管理料内訳 == null)
                {
                    var sb = new StringBuilder();
                    // Starts with the management fee, or "-" when it is 0, then appends symbol and
                    // points for each claimed management add-on.
                    sb.Append(this.調剤管理料 > 0 ? this.調剤管理料.ToString() : "-");
                    foreach (var 加算料 in this.調剤管理料加算List_算定分)
                    {
                        sb.Append(加算料.Get記号());
                        sb.Append(加算料.点数);
                    }
                    this._調剤管理料内訳 = sb.ToString();
                }
                return this._調剤管理料内訳;
            }
        }
        string _調剤管理料内訳 = null;

        public int 調剤数量_今回まで
        {
            get
            {
                if (!this._調剤数量_今回まで.HasValue)
                {
                    // Running total across split installments: earlier installments plus this
                    // one's merged quantity. A first installment of 5 and a second of 10 give the
                    // second one 前回まで 5 and 今回まで 15.
                    this._調剤数量_今回まで = this.調剤数量_前回まで + this.調剤数量_合算後;
                }
                return this._調剤数量_今回まで.Value;
            }
        }
        int? _調剤数量_今回まで = null;

        public int 調剤数量_前回まで
        {
            get
            {
                if (!this._調剤数量_前回まで.HasValue)
                {
                    this._調剤数量_前回まで = this.Calc調剤数量_前回まで();
                }
                return this._調剤数量_前回まで.Value;
            }
        }
        int? _調剤数量_前回まで = null;

        private int Calc調剤数量_前回まで()
        {
            // Recurses through the previous installment's own calculation, so the chain is
            // evaluated back to the first installment, which contributes 0.
            if (this.m_調剤.分割調剤_前回 == null)
            {
                return 0;
            }
            else
            {
                return this.m_調剤.分割調剤_前回.全点数計算.調剤数量_今回まで;
            }
        }
        /// <summary>
        /// Returns only the previous installment's own add-on count, not a running total; a first
        /// installment gets 0.
        /// </summary>
        public int Get加算料対象数量_前回まで(I加算料 加算料)
        {
            if (this.m_調剤.分割調剤_前回 == null)
            {
                return 0;
            }
            else
            {
                return this.m_調剤.分割調剤_前回.全点数計算.Get加算料対象数量(加算料);
            }
        }

        /// <summary>
        /// 計算上の加算料のリストを返します。
        /// </summary>
        public IEnumerable<I加算料> 加算料List_計算上
        {
            get
            {
                if (_加算料List_計算上 == null)
                {
                    // Loaded once from C加算料.LoadList for this dispensing. This is the candidate
                    // set, before deciding which dispensing claims each add-on.
                    _加算料List_計算上 = C加算料.LoadList(this.m_調剤);
                }
                return _加算料List_計算上;
            }
        }
        IEnumerable<I加算料> _加算料List_計算上 = null;

        /// <summary>
        /// 計算上の調剤管理料加算のリストを返します。
        /// </summary>
        public IEnumerable<I加算料> 調剤管理料加算List_計算上
        {
            get
            {
                if (_調剤管理料加算List_計算上 == null)
                {
                    _調剤管理料加算List_計算上 = C加算料.Load調剤管理料加算List(this.m_調剤);
                }
                return _調剤管理料加算List_計算上;
            }
        }
        IEnumerable<I加算料> _調剤管理料加算List_計算上 = null;

        public I調剤 同一剤のうち薬剤調製料最優先調剤
        {
            get
            {
                if (this._同一剤のうち薬剤調製料最優先調剤 == null)
                {
                    this._同一剤のうち薬剤調製料最優先調剤 = Calc同一剤のうち薬剤調製料最優先調剤();
                }
                return this._同一剤のうち薬剤調製料最優先調剤;
            }
        }
        I調剤 _同一剤のうち薬剤調製料最優先調剤 = null;
        private I調剤 Calc同一剤のうち薬剤調製料最優先調剤()
        {
            // A one-packet dispensing counts as its own head; other forms take element 0 of the
            // priority-sorted group.
            if (this.剤形_算定 == 剤形コード.一包化薬)
            {
                return this.m_調剤;
            }
            else
            {
                return this.同一剤List_薬剤調製料算定優先順[0];
            }
        }
        public I調剤 同一剤のうち調剤管理料最優先調剤
        {
            get
            {
                if (this._同一剤のうち調剤管理料最優先調剤 == null)
                {
                    this._同一剤のうち調剤管理料最優先調剤 = Calc同一剤のうち調剤管理料最優先調剤();
                }
                return this._同一剤のうち調剤管理料最優先調剤;
            }
        }
        I調剤 _同一剤のうち調剤管理料最優先調剤 = null;
        private I調剤 Calc同一剤のうち調剤管理料最優先調剤()
        {
            if (this.剤形_算定 == 剤形コード.一包化薬)
            {
                return this.m_調剤;
            }
            else
            {
                return this.同一剤List_調剤管理料算定優先順[0];
            }
        }

        /// <summary>
        /// この調剤で算定する算定分の加算料のリストを返します。
        /// </summary>
        public IEnumerable<I加算料> 加算料List_算定分
        {
            get
            {
                if (_加算料List_算定分 == null)
                {
                    _加算料List_算定分 = this.Calc加算料List_算定分();
                }
                return _加算料List_算定分;
            }
        }
        IEnumerable<I加算料> _加算料List_算定分 = null;
        private IEnumerable<I加算料> Calc加算料List_算定分()
        {
            var list = new List<I加算料>();

            // Fee-dependent add-ons are considered only when the group head claims the preparation
            // fee, or when this is the selected one-packet liquid dispensing. Prescriptions whose
            // raw form is 一包化薬 receive no add-ons in this branch.
            if (
                    this.同一剤のうち薬剤調製料最優先調剤.全点数計算.Is薬剤調製料算定
                    || this.Is一包化薬薬剤調製料算定
                )
            {
                if (this.m_調剤.処方.剤形 != 剤形コード.一包化薬)
                {
                    // Only the head gathers fee-dependent add-ons, taken from every member of the
                    // group in group order. The first one found per 調剤行為コード is kept, so a
                    // duplicate across members counts once.
                    if (this.m_調剤 == this.同一剤のうち薬剤調製料最優先調剤)
                    {
                        // これはこちら側で算定分になる処方せんです
                        foreach (var 調剤 in this.同一剤List)
                        {
                            foreach (var 加算料 in 調剤.全点数計算.加算料List_計算上)
                            {
                                if (
                                    加算料.Is薬剤調製料を算定する場合のみ算定可()
                                    && !list.Any(item => item.調剤行為.調剤行為コード == 加算料.調剤行為.調剤行為コード))
                                {
                                    list.Add(加算料);
                                }
                            }
                        }
                    }

                    // Independent add-ons are claimed per dispensing when Is同一剤のうちこの調剤で薬剤調製料算定
                    // selects this dispensing for that add-on.
                    foreach (var 加算料 in this.加算料List_計算上)
                    {
                        if
                        (
                            !加算料.Is薬剤調製料を算定する場合のみ算定可()
                            && m_調剤.Is同一剤のうちこの調剤で薬剤調製料算定(加算料)
                        )
                        {
                            list.Add(加算料);
                        }
                    }
                }
            }
            else
            {
                // With no preparation fee claimed, fee-dependent add-ons are dropped entirely and
                // only independent ones can be claimed.
                foreach (var 加算料 in this.加算料List_計算上)
                {
                    if
                    (
                        !加算料.Is薬剤調製料を算定する場合のみ算定可()
                        && m_調剤.Is同一剤のうちこの調剤で薬剤調製料算定(加算料)
                    )
                    {
                        list.Add(加算料);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// この調剤で算定する算定分の調剤管理料加算のリストを返します。
        /// </summary>
        public IEnumerable<I加算料> 調剤管理料加算List_算定分
        {
            get
            {
                if (_調剤管理料加算List_算定分 == null)
                {
                    _調剤管理料加算List_算定分 = this.Calc調剤管理料加算List_算定分();
                }
                return _調剤管理料加算List_算定分;
            }
        }
        IEnumerable<I加算料> _調剤管理料加算List_算定分 = null;
        private IEnumerable<I加算料> Calc調剤管理料加算List_算定分()
        {
            var list = new List<I加算料>();

            // All computed management add-ons are claimed together, or none when the management
            // fee is not claimed.
            if (this.Is調剤管理料算定)
            {
                foreach (var 加算料 in this.調剤管理料加算List_計算上)
                {
                    list.Add(加算料);
                }
            }

            return list;
        }



        internal bool Is一包化薬薬剤調製料算定
        {
            get
            {
                if (!this._Is一包化薬薬剤調製料算定.HasValue)
                {
                    this._Is一包化薬薬剤調製料算定 = this.CalcIs一包化薬薬剤調製料算定();
                }
                return this._Is一包化薬薬剤調製料算定.Value;
            }
        }
        bool? _Is一包化薬薬剤調製料算定 = null;
        private bool CalcIs一包化薬薬剤調製料算定()
        {
            // Only one-packet liquid dispensings compete. The winner is the one in the reception
            // with the strictly highest base points; the earlier one is kept on ties. Points 20,
            // 30, 30 pick the second. If every candidate scores 0 or less, nobody wins and this
            // returns false.
            if (this.剤形_算定 != 剤形コード.一包化薬内服液体)
            {
                return false;
            }

            int max = 0; // 一包化薬薬剤調製料計算基準点数
            I調剤 maxCalc = null;
            foreach (var 調剤 in this.受付計算.全調剤)
            {
                if (調剤.全点数計算.剤形_算定 == 剤形コード.一包化薬内服液体)
                {
                    var sample = 調剤.全点数計算.薬剤調製料算定基準点数;
                    if (sample > max)
                    {
                        max = sample;
                        maxCalc = 調剤;
                    }
                }
            }
            return maxCalc == this.m_調剤;
        }
        public int 薬剤調製料算定基準点数
        {
            get 
            {
                if (!this._薬剤調製料算定基準点数.HasValue)
                {
                    this._薬剤調製料算定基準点数 = this.Calc薬剤調製料算定基準点数();
                }
                return this._薬剤調製料算定基準点数.Value;
            }
        }
        private int? _薬剤調製料算定基準点数 = null;
        private int Calc薬剤調製料算定基準点数()
        {
            // 薬剤調製料を算定する加算料は薬剤調製料の算定基準点数に加算の点数を足します。
            var point = 薬剤調製料点数_計算上;
            // Fee-dependent add-ons follow the fee, so they count toward the ranking points. For
            // example, 24 fee points plus add-ons of 10 and 5 rank as 39.
            foreach (var 加算料 in 加算料List_計算上)
            {
                if (加算料.Is薬剤調製料を算定する場合のみ算定可())
                {
                    point += 加算料.点数;
                }
            }

            return point;
        }
        public bool Is薬剤調製料算定
        {
            get
            {
                if (!this._Is薬剤調製料算定.HasValue)
                {
                    this._Is薬剤調製料算定 = CalcIs薬剤調製料算定();
                }
                return this._Is薬剤調製料算定.Value;
            }
        }
        bool? _Is薬剤調製料算定 = null;
        private bool CalcIs薬剤調製料算定()
        {
            // A zero quantity never claims, whatever the category.
            if (this.m_調剤.調剤数量_入力値 == 0)
            {
                return false;
            }
            if (this.薬剤調製料_算定区分_算定分 == 算定区分コード.算定する)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public int 調剤管理料算定基準点数
        {
            get
            {
                if (!this._調剤管理料算定基準点数.HasValue)
                {
                    this._調剤管理料算定基準点数 = this.Calc調剤管理料算定基準点数();
                }
                return this._調剤管理料算定基準点数.Value;
            }
        }
        private int? _調剤管理料算定基準点数 = null;
        private int Calc調剤管理料算定基準点数()
        {
            // Unlike the preparation base, no add-ons are added to this ranking value.
            return this.調剤管理料点数_計算上;
        }
        public bool Is調剤管理料算定
        {
            get
            {
                if (!this._Is調剤管理料算定.HasValue)
                {
                    this._Is調剤管理料算定 = CalcIs調剤管理料算定();
                }
                return this._Is調剤管理料算定.Value;
            }
        }
        bool? _Is調剤管理料算定 = null;
        private bool CalcIs調剤管理料算定()
        {
            if (this.m_調剤.調剤数量_入力値 == 0)
            {
                return false;
            }
            // A null category means the reception recorded no management fee, which counts as not
            // claimed.
            var 調剤管理料算定区分_算定分 = this.調剤管理料_算定区分_算定分;
            if (調剤管理料算定区分_算定分.HasValue)
            {
                if (調剤管理料算定区分_算定分.Value == 算定区分コード.算定する)
                {
                    return true;
                }
            }
            return false;
        }
        public 算定区分コード 薬剤調製料_算定区分_算定分
        {
            get
            {
                if (!this._薬剤調製料_算定区分_算定分.HasValue)
                {
                    this._薬剤調製料_算定区分_算定分 = this.Calc薬剤調製料_算定区分_算定分();
                }
                return this._薬剤調製料_算定区分_算定分.Value;
            }
        }
        private 算定区分コード? _薬剤調製料_算定区分_算定分 = null;
        /// <summary>
        /// この調剤に係る薬剤調製料の算定区分（算定分）を返します。
        /// </summary>
        private 算定区分コード Calc薬剤調製料_算定区分_算定分()
        {
            // The checks run in order and the first match decides: packet liquid, then 乙, then 丙,
            // then non-head internal medicine, then the per-reception cap. A 乙 dispensing
            // therefore reports 不算定_乙 even if it would also fail the cap.
            if (this.剤形_算定 == 剤形コード.一包化薬内服液体)
            {
                return 算定区分コード.一包化薬;
            }
            if (this.m_調剤.処方.剤判定 == 剤判定Types.乙)
            {
                return 算定区分コード.不算定_乙;
            }
            if (this.m_調剤.処方.剤判定 == 剤判定Types.丙)
            {
                return 算定区分コード.DPCIVA;
            }
            if (this.剤形_算定 == 剤形コード.内服薬 && this.同一剤のうち薬剤調製料最優先調剤 != this.m_調剤)
            {
                // 来院に対しての同一剤最優先ではない
                return 算定区分コード.不算定_同一剤;
            }
            if (!this.Is薬剤調製料算定可能数に含まれる)
            {
                return 算定区分コード.不算定_所定回数;
            }
            return 算定区分コード.算定する;
        }
        public 算定区分コード? 調剤管理料_算定区分_算定分
        {
            get
            {
                // The Calced flag is needed because null is a valid, cached result.
                if (!this.調剤管理料_算定区分_算定分Calced)
                {
                    this._調剤管理料_算定区分_算定分 = this.Calc調剤管理料_算定区分_算定分();
                    this.調剤管理料_算定区分_算定分Calced = true;
                }
                return this._調剤管理料_算定区分_算定分;
            }
        }
        bool 調剤管理料_算定区分_算定分Calced = false;
        private 算定区分コード? _調剤管理料_算定区分_算定分 = null;
        private 算定区分コード? Calc調剤管理料_算定区分_算定分()
        {
            var 受付 = this.m_調剤.Get受付();
            // Zero recorded management-fee counts on the reception yield null, meaning the fee
            // does not apply at all, rather than a not-claimed code.
            if (受付.Get薬学管理料回数(薬学管理料Types.調剤管理料) == 0)
            {
                // 記録されていないので算定なしにします
                return null;
            }
            // Internal medicine ranks by its own management-fee head and cap; other forms reuse
            // the preparation-fee category.
            if (this.剤形_算定 == 剤形コード.内服薬)
            {
                return Calc調剤管理料_算定区分_算定分_内服();
            }
            else
            {
                var ret = this.薬剤調製料_算定区分_算定分;
                switch (ret)
                {
                    case 算定区分コード.算定する:
                        {
                            // 受付内に内服薬レベルのものがあるか見さね
                            var list = 受付.Get全調剤();
                            // A non-internal dispensing that claims preparation gets the
                            // management fee only if the reception has no internal-medicine
                            // dispensing and it is the first dispensing in Get全調剤 order that
                            // claims preparation. Otherwise it is capped out.
                            if (list.Any(x => x.全点数計算.剤形_算定 == 剤形コード.内服薬))
                            {
                                // 内服薬レベルのものがあるならもう不算定じゅん
                                return 算定区分コード.不算定_所定回数;
                            }
                            else
                            {
                                var 出力するCalc = list.FirstOrDefault(x => x.全点数計算.Is薬剤調製料算定);
                                if (this.m_調剤 == 出力するCalc)
                                {
                                    return 算定区分コード.算定する;
                                }
                                else
                                {
                                    return 算定区分コード.不算定_所定回数;
                                }
                            }
                        }
                    default:
                        return ret;
                }
            }
        }
        private 算定区分コード Calc調剤管理料_算定区分_算定分_内服()
        {
            // Runs the same ordered checks as the preparation category, minus the packet-liquid
            // case, using the management-fee head and the management-fee cap.
            if (this.m_調剤.処方.剤判定 == 剤判定Types.乙)
            {
                return 算定区分コード.不算定_乙;
            }
            if (this.m_調剤.処方.剤判定 == 剤判定Types.丙)
            {
                return 算定区分コード.DPCIVA;
            }
            if (this.剤形_算定 == 剤形コード.内服薬 && this.同一剤のうち調剤管理料最優先調剤 != this.m_調剤)
            {
                // 来院に対しての同一剤最優先ではない
                return 算定区分コード.不算定_同一剤;
            }
            if (!this.Is調剤管理料算定可能数に含まれる)
            {
                return 算定区分コード.不算定_所定回数;
            }
            return 算定区分コード.算定する;
        }

        internal bool Is薬剤調製料算定可能数に含まれる
        {
            get
            {
                if (!this._Is薬剤調製料算定可能数に含まれる.HasValue)
                {
                    this._Is薬剤調製料算定可能数に含まれる = CalcIs薬剤調製料算定可能数に含まれる();
                }
                return this._Is薬剤調製料算定可能数に含まれる.Value;
            }
        }
        bool? _Is薬剤調製料算定可能数に含まれる = null;
        private bool CalcIs薬剤調製料算定可能数に含まれる()
        {
            var 剤形 = this.剤形_算定;
            // Packet medicine is looked up as internal medicine. The master action for form,
            // pre-merge quantity and reception date supplies the per-reception cap. No matching
            // action, or a 自家調剤 reception, puts the dispensing outside the countable set.
            if (剤形 == 剤形コード.一包化薬)
            {
                剤形 = 剤形コード.内服薬;
            }
            var 行為 = C調剤行為マスター.Get調剤行為_薬剤調製料(剤形, this.調剤数量_合算前, this.m_調剤.Get受付().調剤日);
            if (行為 == null)
            {
                return false;
            }
            if (this.Is自家調剤())
            {
                return false;
            }

            // A cap of 0 means unlimited, so the dispensing is always within it.
            int opt上限回数 = 行為.処方せん受付回単位_上限回数;
            if (opt上限回数 == 0)
            {
                // 上限回数を超えることがなければ足切りになることがなくよい
                return true;
            }
            int カウント = 0;
            bool 処方順が早い場合の優先順位 = false;
            int 計算基準点数値 = this.薬剤調製料算定基準点数;
            // Counts the dispensings that outrank this one in the reception's priority order:
            // those of the same counting kind, not 乙 or 丙, and (for internal medicine) only group
            // heads. A competitor outranks when it is packet liquid, has higher base points, or
            // ties while appearing earlier. With a cap of 3, two outranking competitors keep this
            // dispensing within the cap; three push it out.
            foreach (var 調剤 in this.受付計算.全調剤_薬剤調製料算定優先順)
            {
                if (調剤 == this.m_調剤)
                {
                    // Once this dispensing is reached, later competitors with equal points no
                    // longer outrank it.
                    処方順が早い場合の優先順位 = true;
                }
                else if (
                        調剤.処方.剤判定 != 剤判定Types.乙
                        && 調剤.処方.剤判定 != 剤判定Types.丙
                        && this.m_調剤.Is算定可能数判定において同一種別扱い(調剤)
                    )
                {
                    if 
                    (
                        this.剤形_算定 != 剤形コード.内服薬
                        || 調剤.全点数計算.同一剤のうち薬剤調製料最優先調剤 == 調剤
                    )
                    { 
                        var 合算先薬点数 = 調剤.全点数計算.薬剤調製料算定基準点数;
                        if (調剤.全点数計算.剤形_算定 == 剤形コード.一包化薬内服液体 || 合算先薬点数 > 計算基準点数値 ||
                            (合算先薬点数 == 計算基準点数値 && 処方順が早い場合の優先順位 == false))
                        {
                            カウント++;
                        }
                    }
                }
            }
            return (opt上限回数 > カウント);
        }

        internal bool Is調剤管理料算定可能数に含まれる
        {
            get
            {
                if (!this._Is調剤管理料算定可能数に含まれる.HasValue)
                {
                    this._Is調剤管理料算定可能数に含まれる = CalcIs調剤管理料算定可能数に含まれる();
                }
                return this._Is調剤管理料算定可能数に含まれる.Value;
            }
        }
        bool? _Is調剤管理料算定可能数に含まれる = null;
        private bool CalcIs調剤管理料算定可能数に含まれる()
        {
            // Same counting as the preparation version, but driven by the management-fee master,
            // priority order, head and base points. 自家調剤 is not checked here.
            var 剤形 = this.剤形_算定;
            if (剤形 == 剤形コード.一包化薬)
            {
                剤形 = 剤形コード.内服薬;
            }
            var 行為 = C調剤行為マスター.Get調剤行為_調剤管理料(剤形, this.調剤数量_合算前, this.m_調剤.Get受付().調剤日);
            if (行為 == null)
            {
                return false;
            }

            int opt上限回数 = 行為.処方せん受付回単位_上限回数;
            if (opt上限回数 == 0)
            {
                // 上限回数を超えることがなければ足切りになることがなくよい
                return true;
            }
            int カウント = 0;
            bool 処方順が早い場合の優先順位 = false;
            int 計算基準点数値 = this.調剤管理料算定基準点数;
            foreach (var 調剤 in this.受付計算.全調剤_調剤管理料算定優先順)
            {
                if (調剤 == this.m_調剤)
                {
                    処方順が早い場合の優先順位 = true;
                }
                else if (
                        調剤.処方.剤判定 != 剤判定Types.乙
                        && 調剤.処方.剤判定 != 剤判定Types.丙
                        && this.m_調剤.Is算定可能数判定において同一種別扱い(調剤)
                    )
                {
                    if 
                    (
                        this.剤形_算定 != 剤形コード.内服薬
                        || 調剤.全点数計算.同一剤のうち調剤管理料最優先調剤 == 調剤
                    )
                    { 
                        var 合算先薬点数 = 調剤.全点数計算.調剤管理料算定基準点数;
                        if (調剤.全点数計算.剤形_算定 == 剤形コード.一包化薬内服液体 || 合算先薬点数 > 計算基準点数値 ||
                            (合算先薬点数 == 計算基準点数値 && 処方順が早い場合の優先順位 == false))
                        {
                            カウント++;
                        }
                    }
                }
            }
            return (opt上限回数 > カウント);
        }

        public int? 一包化日数
        {
            get
            {
                // Splits the reception-wide packet days over dispensings. A non-乙 dispensing gets
                // Util.Min of the packet days and its own pre-merge quantity.
                var month = this.m_調剤.Get受付().全点数計算.一包化日数;
                if (this.m_調剤.処方.剤判定 != 剤判定Types.乙)
                {
                    return Util.Min(new[] { month, this.調剤数量_合算前 });
                }
                else
                {
                    // A 乙 dispensing gets what the dispensings before it leave over. The balance
                    // resets to the packet days at each non-乙 sibling, and each sibling's
                    // pre-merge quantity is subtracted. With 14 days, A(甲,10), B(乙,3), C(乙,5): the
                    // balance before C is 14−10−3 = 1, which is then compared with C's 5. A result
                    // of 0 or less gives null.
                    int 残り = month;
                    foreach (var 調剤 in this.m_調剤.処方せん.Children)
                    {
                        if (調剤 == this.m_調剤)
                        {
                            var 日数 = Util.Min(new[] { 残り, this.調剤数量_合算前 });
                            if (日数 <= 0)
                            {
                                return null;
                            }
                            else
                            {
                                return 日数;
                            }
                        }
                        else
                        {
                            if (調剤.処方.剤判定 != 剤判定Types.乙)
                            {
                                残り = month;
                            }
                            残り -= 調剤.全点数計算.調剤数量_合算前;
                        }
                    }
                }
                // 以下の行には到達しないはず
                return null;
            }
        }

        public I処方 薬剤調製料_同一有効成分剤形算定先
        {
            get
            {
                // Only 丙 dispensings have a same-ingredient target; others get null on every read,
                // and nothing is stored.
                if (this.m_調剤.処方.剤判定 != 剤判定Types.丙)
                {
                    return null;
                }

                if (this._薬剤調製料_同一有効成分剤形算定先 == null)
                {
                    this._薬剤調製料_同一有効成分剤形算定先 = Calc薬剤調製料_同一有効成分剤形算定先();
                }
                return this._薬剤調製料_同一有効成分剤形算定先;
            }
        }
        I処方 _薬剤調製料_同一有効成分剤形算定先 = null;
        I処方 Calc薬剤調製料_同一有効成分剤形算定先()
        {
            // Uses only the first drug's 判定 code. Among all drugs of 甲 prescriptions in the
            // reception, it picks the one sharing the longest common prefix. The first best match
            // wins ties, and a zero-length prefix never matches, giving no target.
            var 医薬品 = this.m_調剤.処方.Children.FirstOrDefault();
            if (医薬品 == null)
            {
                return null;
            }
            string この処方の判定コード = 医薬品.Get同一有効成分剤形判定Code();

            var list = this.m_調剤.Get受付().Get全調剤().Select(x => x.処方)
                        .Where(x => x.剤判定 == 剤判定Types.甲)
                        .SelectMany(x => x.Children);
            I医薬品 ret = null;
            int maxLength = 0;
            foreach (var 医薬品_判定先 in list)
            {
                int match = MatchLength(この処方の判定コード, 医薬品_判定先.Get同一有効成分剤形判定Code());
                if (match > maxLength)
                {
                    ret = 医薬品_判定先;
                    maxLength = match;
                }
            }
            if (ret == null)
            {
                return null;
            }
            return ret.処方; 
        }
        /// <summary>
        /// Returns the length of the common prefix. Codes matching in their first 5 characters and
        /// then differing give 5; if one code is a prefix of the other, the result is the shorter
        /// length.
        /// </summary>
        static int MatchLength(string a, string b)
        {
            for (int i = 0 ; i < a.Length && i < b.Length ; i++)
            {
                if (a[i] != b[i])
                {
                    return i;
                }
            }
            return Math.Min(a.Length, b.Length);
        }
        private bool Is自家調剤()
        {
            // With no reception, the dispensing is not treated as 自家調剤.
            var 受付 = this.m_調剤.Get受付();
            if (受付 == null)
            {
                return false;
            }
            if (受付.レセプト特記事項.Contains(レセプト特記事項コード.自家調剤))
            {
                return true;
            }
            return false;
        }
    }
}
