/*
 * Works out the point counts for one reception (受付) by turning the counts entered on it into lists
 * of dispensing-fee items. The base constructor receives the reception, and every member then
 * reads it through m_受付. The public-burden list and the full 調剤 sequence are fetched from the
 * reception once and then reused. 調剤基本料加算List and 薬学管理料List are rebuilt on each read. 薬学管理料List
 * walks the dispensing-act master for the dispensing date, filters the rows, and asks the private
 * count methods how often each parent row and each child add-on applies. Rows and children with a
 * count of zero are dropped. Divide rounds halves away from zero.
 */
using RPPMAN.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace RPPMAN.Models.点数計算
{
    /// <summary>
    /// 受付点数計算Implの基底クラス。
    /// </summary>
    public abstract class C受付点数計算Base : C受付計算<int>, ModelInterfaces.点数計算.I受付点数計算Base
    {
        /// <summary>
        /// Lazily filled by 公的負担List on first read and returned unchanged after that; while it is
        /// still null, each read calls m_受付.Get公的負担List() again.
        /// </summary>
        private ModelInterfaces.I公的負担List _公的負担List;

        /// <summary>
        /// 初期化
        /// </summary>
        public C受付点数計算Base(ModelInterfaces.I受付 受付)
               : base(受付)
        {
        }

        /// <summary>
        /// intをdecimalで割った結果を四捨五入する
        /// </summary>
        protected override int Divide(int p, decimal nkaisu)
        {
            // Rounds the decimal quotient half away from zero: p=7, nkaisu=2 gives 3.5 and then 4;
            // p=-7 gives -4; p=5, nkaisu=3 gives 1.67 and then 2. An nkaisu of zero throws
            // DivideByZeroException from the decimal division. A quotient outside the int range
            // makes Convert.ToInt32 throw OverflowException.
            int ret;
            ret = Convert.ToInt32(Math.Round(p / nkaisu,
                          MidpointRounding.AwayFromZero));
            return ret;
        }

        /// <summary>
        /// 保険者番号が入力されていない場合は true を返す。
        /// </summary>
        public bool Is医療保険なし
        {
            // string.IsNullOrEmpty treats null and "" as having no insurer number; a number made
            // only of spaces counts as present, so the result is false.
            get { return string.IsNullOrEmpty(m_受付.保険者番号); }
        }

        /// <summary>
        /// 一連の公費負担医療
        /// </summary>
        public virtual ModelInterfaces.I公的負担List 公的負担List
        {
            get
            {
                // The null check makes the fetch happen once per instance, so later reads see the
                // same list even if the reception changes afterwards.
                if (this._公的負担List == null)
                {
                    this._公的負担List = m_受付.Get公的負担List();
                }
                return _公的負担List;
            }
        }

        /// <summary>
        /// Backing field for 全調剤; it holds whatever sequence Get全調剤 returned and is not copied
        /// here.
        /// </summary>
        private IEnumerable<ModelInterfaces.I調剤> m_全調剤;

        public IEnumerable<ModelInterfaces.I調剤> 全調剤
        {
            get
            {
                // Same lazy pattern as 公的負担List: the first non-null result from m_受付.Get全調剤() is
                // kept for the life of this object and shared by Has調剤 and 調剤基本料加算List.
                if (m_全調剤 == null)
                {
                    m_全調剤 = m_受付.Get全調剤();
                }
                return m_全調剤;
            }
        }

        /// <summary>
        /// 調剤状態を保持しているか？
        /// </summary>
        public virtual bool Has調剤()
        {
            // FirstOrDefault returns null for an empty sequence, so an empty 全調剤 gives false. A
            // sequence whose first element is null also gives false.
            return 全調剤.FirstOrDefault() != null;
        }

        #region 調剤基本料

        /// <summary>
        /// 調剤基本料加算リスト
        /// </summary>
        public IEnumerable<ModelInterfaces.I調剤基本料加算> 調剤基本料加算List
        {
            get
            {
                // With no dispensing state, the result is an empty array and the master is not
                // queried.
                if (!Has調剤())
                    return new ModelInterfaces.I調剤基本料加算[] { };

                // Not cached: every read of this property calls C調剤基本料加算.LoadList again for the
                // current reception.
                return C調剤基本料加算.LoadList(m_受付);
            }
        }

        #endregion 調剤基本料

        #region 薬学管理料

        /// <summary>
        ///薬学管理料リスト
        /// </summary>
        public virtual ReadOnlyCollection<ModelInterfaces.I薬学管理料> 薬学管理料List
        {
            get
            {
                // The list is built fresh on every read, so callers that read the property twice
                // get two separate collections. Any error dialogs from the count methods also
                // appear again on each read.
                var list = new List<ModelInterfaces.I薬学管理料>();

                // Only master rows for the reception's dispensing date are considered. The checks
                // below keep parent rows that are 薬学管理料, have 注加算.連番 of 0, are not marked deleted,
                // and have an abolition date on or after the dispensing date. A 廃止年月日 equal to 調剤日
                // is kept.
                foreach (var 調剤行為 in C調剤行為マスター.GetList(m_受付.調剤日))
                {
                    // 薬学管理料以外
                    if (調剤行為.調剤行為種類1 != Enums.調剤行為種類1コード.薬学管理料) continue;
                    // 注加算
                    if (調剤行為.注加算.連番 != 0) continue;
                    // 削除
                    if (調剤行為.変更区分 == Enums.変更区分コード.削除) continue;
                    // 処理年月が廃止年月以降
                    if (調剤行為.廃止年月日 < m_受付.調剤日) continue;

                    // The elderly filter is one-sided in each branch. An elderly patient loses
                    // only the rows for non-elderly patients, and other patients lose only the
                    // elderly-only rows. Rows with any other 後期高齢者適用区分 pass for both groups.
                    if (m_受付.Is後期高齢者())
                    {
                        if (調剤行為.後期高齢者適用区分 == Enums.後期高齢者適用区分コード.後期高齢者以外が対象) continue;
                    }
                    else
                    {
                        if (調剤行為.後期高齢者適用区分 == Enums.後期高齢者適用区分コード.後期高齢者のみ対象) continue;
                    }

                    // The count is computed before the switch so the same value decides both
                    // whether the row is kept and, in the default path, how many times it is
                    // charged.
                    int count = Get薬学管理料回数(調剤行為);

                    //回数が０の場合は加算無し
                    switch (調剤行為.調剤行為種類2)
                    {
                        // For the two 外来服薬支援料 kinds, a zero count skips the row and its children.
                        // A non-zero count only breaks out of the switch, so the parent row itself
                        // is not added here and only its child add-ons are examined.
                        case Enums.調剤行為種類2コード.外来服薬支援料1:
                        case Enums.調剤行為種類2コード.外来服薬支援料2:
                            if (count == 0)
                                continue;
                            break;

                        // Every other kind is decided by its own master code. A `continue` inside
                        // this inner switch moves on to the next master row and also skips the
                        // child loop below.
                        default:

                            switch ((Enums.薬学管理料コード)調剤行為.調剤行為コード)
                            {
                                // This code is always left out, together with all of its children.
                                case Enums.薬学管理料コード._440015610:
                                    continue;

                                // 情報提供が無い場合は外す
                                case Enums.薬学管理料コード._440011910:
                                    // This code is kept only when the reception has a non-zero
                                    // 情報提供 count, rather than using its own count. Even then the
                                    // parent is not added to the list; only its children are
                                    // processed after the child list has been filtered by name.
                                    if (m_受付.Get薬学管理料回数(Enums.薬学管理料Types.情報提供) == 0)
                                        continue;
                                    break;
                                // The usual path: a zero count drops the row and every child
                                // add-on under it. Otherwise one C薬学管理料 carrying the count is
                                // added, and the children are examined next.
                                default:
                                    if (count == 0)
                                        continue;

                                    var x = new C薬学管理料(m_受付, 調剤行為, count);
                                    list.Add(x);
                                    break;
                            }
                            break;
                    }

                    // Child add-ons are fetched per parent for the dispensing date. They are
                    // filtered here only for deletion and abolition date; unlike the parents, they
                    // are not checked for elderly applicability or 注加算.連番.
                    var 加算list = 調剤行為.Get子List(m_受付.調剤日);
                    // For this one parent code, any child whose kanji name contains "在宅基幹" is
                    // removed before counting. The Where is lazy, so the filter runs while the
                    // foreach below enumerates.
                    if (調剤行為.調剤行為コード == (int)Enums.薬学管理料コード._440011910)
                    {// 在宅基幹を含むものは除く
                        加算list = 加算list.Where(x => !x.漢字名称.Contains("在宅基幹"));
                    }


                    // A child's count comes from Get薬学管理料加算回数, not from the parent's count. A
                    // child can therefore be charged a different number of times, and a zero-count
                    // child is skipped on its own.
                    foreach (var 調剤行為加算 in 加算list)
                    {
                        // 変更区分
                        if (調剤行為加算.変更区分 == Enums.変更区分コード.削除) continue;
                        // 処理年月が廃止年月以降
                        if (調剤行為加算.廃止年月日 < m_受付.調剤日) continue;

                        var 加算回数 = Get薬学管理料加算回数(調剤行為加算);
                        if (加算回数 == 0) continue;

                        // Each surviving child becomes its own C薬学管理料 entry, placed right after
                        // its parent (when the parent was added). The list order follows the
                        // master order returned by GetList and Get子List.
                        var 加算 = new C薬学管理料(m_受付, 調剤行為加算, 加算回数);

                        list.Add(加算);
                    }
                }

                // Wrapped as read-only so callers cannot add or remove entries; the items
                // themselves are the same objects that were just created.
                return list.AsReadOnly();
            }
        }

        /// <summary>
        /// 入力情報から薬学管理料の回数取得する
        /// </summary>
        /// <param name="調剤行為"></param>
        private int Get薬学管理料回数(C調剤行為マスター 調剤行為)
        {
            // Maps one master row to the number of times the reception says it applies. The row's
            // 調剤行為種類2 is tried first, and for some kinds the exact 調剤行為コード is then checked. Every
            // unrecognised kind or code shows an error dialog naming the row and returns 0, which
            // makes 薬学管理料List drop that row.
            switch (調剤行為.調剤行為種類2)
            {
                case Enums.調剤行為種類2コード.通常:
                    // For the 通常 kind, each listed code reads the reception's count for the
                    // matching 薬学管理料Types value, and several codes share one counter. Several of
                    // these codes also appear in Get薬学管理料加算回数 with the same counter, so they give
                    // the same count whether they show up as a parent or as a child.
                    switch ((Enums.薬学管理料コード)調剤行為.調剤行為コード)
                    {
                        case Enums.薬学管理料コード._440000810:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.重複投薬相互作用等防止加算);
                        case Enums.薬学管理料コード._440001510:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.重複投薬相互作用等防止加算_残薬調整);
                        case Enums.薬学管理料コード._440001910:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅重複投薬管理料);
                        case Enums.薬学管理料コード._440002110:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅重複投薬管理料_残薬調整);
                        case Enums.薬学管理料コード._440001610:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.服薬情報等提供料1);
                        case Enums.薬学管理料コード._440000470:
                        case Enums.薬学管理料コード._440003210:
                        case Enums.薬学管理料コード._440006310:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.特定薬剤管理指導加算);
                        case Enums.薬学管理料コード._440006410:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.特定薬剤管理指導加算3);
                        case Enums.薬学管理料コード._440004610:
                        case Enums.薬学管理料コード._440006510:
                        case Enums.薬学管理料コード._440022210:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.特定薬剤管理指導加算2);
                        case Enums.薬学管理料コード._440006610:
                        case Enums.薬学管理料コード._440022310:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.特定薬剤管理指導加算_抗悪性腫瘍剤);
                        case Enums.薬学管理料コード._440022410:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.医療情報取得加算);
                        case Enums.薬学管理料コード._440022510:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.医療情報取得加算2);
                        case Enums.薬学管理料コード._440010410:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.重複投薬相互作用等防止加算2);
                        case Enums.薬学管理料コード._440010510:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.重複投薬相互作用等防止加算2_残薬調整);
                        case Enums.薬学管理料コード._440010670:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.小児特定加算);
                        case Enums.薬学管理料コード._440010770:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.麻薬加算);
                        case Enums.薬学管理料コード._440010870:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.乳幼児加算);
                        case Enums.薬学管理料コード._440010970:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.吸入薬指導加算);
                        case Enums.薬学管理料コード._440011070:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.特定薬剤管理指導加算1);
                        case Enums.薬学管理料コード._440011170:
                        case Enums.薬学管理料コード._440019070:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.特定薬剤管理指導加算_後発);
                        case Enums.薬学管理料コード._440011270:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅移行初期管理料);
                        case Enums.薬学管理料コード._440011370:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅移行初期管理料2);
                        case Enums.薬学管理料コード._440011410:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.服薬情報等提供料3);
                        case Enums.薬学管理料コード._440014110:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.服薬情報等提供料_残薬);
                        case Enums.薬学管理料コード._440021210:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.特定薬剤管理指導加算4);
                        case Enums.薬学管理料コード._440021310:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.特定薬剤管理指導加算5);
                        case Enums.薬学管理料コード._440012670:
                        case Enums.薬学管理料コード._440013270:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅患者訪問薬剤管理指導料加算);
                        case Enums.薬学管理料コード._440012870:
                        case Enums.薬学管理料コード._440013470:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅訪問加算_特養);
                        case Enums.薬学管理料コード._440013070:
                        case Enums.薬学管理料コード._440013670:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅訪問加算_単一建物);
                        // Reached by a 通常 row whose code is not listed above; after the dialog,
                        // the row is dropped through the zero count.
                        default:
                            ErrorDialog.Show("薬学管理料「{0}」({1})に対する判定が実装されていません。", 調剤行為.漢字名称, 調剤行為.調剤行為コード);
                            return 0;
                    }

                // These kinds have a single counter on the reception, so the code is not checked.
                case Enums.調剤行為種類2コード.調剤情報提供料:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.調剤情報提供料);

                case Enums.調剤行為種類2コード.服薬情報等提供料:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.服薬情報等提供料);

                case Enums.調剤行為種類2コード.総合評価実施料:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.総合評価実施料);

                // All three 服薬管理指導料 kinds, and the かかりつけ kinds further down, are resolved by code
                // in Get服薬管理指導料回数, which also checks the reception's 服薬管理指導料種別.
                case Enums.調剤行為種類2コード.服薬管理指導料:
                case Enums.調剤行為種類2コード.服薬管理指導料_特例:
                case Enums.調剤行為種類2コード.服薬管理指導料_情報通信機器:
                    return Get服薬管理指導料回数(調剤行為);

                case Enums.調剤行為種類2コード.服用薬剤調整支援料:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.服用薬剤調整支援料);

                case Enums.調剤行為種類2コード.服用薬剤調整支援料2:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.服用薬剤調整支援料2);

                case Enums.調剤行為種類2コード.外来服薬支援料1:
                case Enums.調剤行為種類2コード.外来服薬支援料2:
                    // The count is 1 when the 外来服薬支援料２ extension reports the fee for this
                    // reception and row, and 0 otherwise; it is never more than 1.
                    return RPPMAN.ModelInterfaces.外来服薬支援料２Extensions.Has外来服薬支援料２(m_受付, 調剤行為) ? 1 : 0;

                case Enums.調剤行為種類2コード.経管投薬支援料:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.経管投薬支援料);

                case Enums.調剤行為種類2コード.服薬管理指導料_入院外_一般名処方加算1:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.服薬管理指導料_入院外_一般名処方加算1);

                // This kind always yields 0, so such rows never enter 薬学管理料List.
                case Enums.調剤行為種類2コード.広領域処方:
                    return 0;

                // Both kinds share one code table. Some codes here also appear under 通常 and read
                // the same counter, while others, such as the 在宅 variants, map to counters that
                // only exist in this branch.
                case Enums.調剤行為種類2コード.薬剤服用歴管理指導料_初回以外:
                case Enums.調剤行為種類2コード.薬剤服用歴管理指導料_2回目以降:
                    switch ((Enums.薬学管理料コード)調剤行為.調剤行為コード)
                    {
                        case Enums.薬学管理料コード._440000810:
                        case Enums.薬学管理料コード._440005710:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.重複投薬相互作用等防止加算);
                        case Enums.薬学管理料コード._440001510:
                        case Enums.薬学管理料コード._440005810:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.重複投薬相互作用等防止加算_残薬調整);
                        case Enums.薬学管理料コード._440005910:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.重複投薬相互作用等防止加算_在宅);
                        case Enums.薬学管理料コード._440001910:
                        case Enums.薬学管理料コード._440009710:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅重複投薬管理料);
                        case Enums.薬学管理料コード._440009810:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅重複投薬管理料_在宅);
                        case Enums.薬学管理料コード._440002110:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅重複投薬管理料_残薬調整);
                        case Enums.薬学管理料コード._440014110:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.服薬情報等提供料_残薬);
                        case Enums.薬学管理料コード._440010410:
                        case Enums.薬学管理料コード._440016610:
                        case Enums.薬学管理料コード._440018110:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.重複投薬相互作用等防止加算2);
                        case Enums.薬学管理料コード._440021410:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.重複投薬相互作用等防止加算4);
                        case Enums.薬学管理料コード._440010510:
                        case Enums.薬学管理料コード._440016710:
                        case Enums.薬学管理料コード._440018210:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.重複投薬相互作用等防止加算2_残薬調整);
                        case Enums.薬学管理料コード._440020110:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.重複投薬相互作用等防止加算3);
                        case Enums.薬学管理料コード._440021510:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.重複投薬相互作用等防止加算5);
                        default:
                            ErrorDialog.Show("薬学管理料「{0}」({1})に対する判定が実装されていません。", 調剤行為.漢字名称, 調剤行為.調剤行為コード);
                            return 0;
                    }

                case Enums.調剤行為種類2コード.かかりつけ薬剤師指導料:
                case Enums.調剤行為種類2コード.かかりつけ薬剤師包括管理料:
                    return Get服薬管理指導料回数(調剤行為);

                // The codes in this kind map partly to the same counters as 通常 and partly to
                // counters for after-dispensing guidance (調剤後) and 服薬情報等提供料3.
                case Enums.調剤行為種類2コード.特定薬剤管理指導加算:
                    switch ((Enums.薬学管理料コード)調剤行為.調剤行為コード)
                    {
                        case Enums.薬学管理料コード._440000470:
                        case Enums.薬学管理料コード._440003210:
                        case Enums.薬学管理料コード._440006310:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.特定薬剤管理指導加算);
                        case Enums.薬学管理料コード._440006410:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.特定薬剤管理指導加算3);
                        case Enums.薬学管理料コード._440021910:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.特定薬剤管理指導加算_調剤後2);
                        case Enums.薬学管理料コード._440022010:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.特定薬剤管理指導加算_調剤後3);
                        case Enums.薬学管理料コード._440022110:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.特定薬剤管理指導加算_調剤後4);
                        case Enums.薬学管理料コード._440014210:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.特定薬剤管理指導加算_調剤後);
                        case Enums.薬学管理料コード._440011410:
                        case Enums.薬学管理料コード._440016810:
                        case Enums.薬学管理料コード._440018010:
                            return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.服薬情報等提供料3);
                        default:
                            ErrorDialog.Show("薬学管理料「{0}」({1})に対する判定が実装されていません。", 調剤行為.漢字名称, 調剤行為.調剤行為コード);
                            return 0;
                    }

                // These kinds are fixed at 0 and so never produce an entry, whatever the reception
                // holds.
                case Enums.調剤行為種類2コード.かかりつけ薬剤師指導料_調剤情報提供料_情報提供の内容に変更を要さない場合:
                case Enums.調剤行為種類2コード.かかりつけ薬剤師指導料_調剤情報提供料_情報提供の内容に変更を要する場合:
                case Enums.調剤行為種類2コード.遠隔地調剤薬局:
                    return 0;

                case Enums.調剤行為種類2コード.情報提供_麻薬調剤:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.情報提供_麻薬調剤);
                case Enums.調剤行為種類2コード.情報提供_抗悪性腫瘍剤:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.情報提供_抗悪性腫瘍剤);
                case Enums.調剤行為種類2コード.情報提供_医療観察法:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.情報提供_医療観察法);
                case Enums.調剤行為種類2コード.在宅妊婦指導加算のみ:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅妊婦指導加算);

                // Rows marked as not billable (算定対象外) all count 0.
                case Enums.調剤行為種類2コード.算定対象外1:
                case Enums.調剤行為種類2コード.算定対象外2:
                case Enums.調剤行為種類2コード.算定対象外3:
                case Enums.調剤行為種類2コード.算定対象外4:
                    return 0;

                // This kind reads the 調剤後 counter, not a counter with a matching name.
                case Enums.調剤行為種類2コード.特定薬剤管理指導加算2:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.特定薬剤管理指導加算_調剤後);
                case Enums.調剤行為種類2コード.調剤後薬剤管理指導料:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.調剤後薬剤管理指導料);

                // Catches any 調剤行為種類2 not handled above, which includes values added to the enum
                // later.
                default:
                    ErrorDialog.Show("薬学管理料「{0}」({1})に対する判定が実装されていません。", 調剤行為.漢字名称, 調剤行為.調剤行為コード);
                    return 0;
            }
        }

        /// <summary>
        /// Resolves the 服薬管理指導料 and かかりつけ codes. Some codes read a reception counter directly. Most
        /// go through the overload below, which first requires the reception's 服薬管理指導料種別 to match
        /// the 種別 paired with that code.
        /// </summary>
        private int Get服薬管理指導料回数(C調剤行為マスター 調剤行為)
        {
            switch ((Enums.薬学管理料コード)調剤行為.調剤行為コード)
            {
                case Enums.薬学管理料コード._440000110:
                case Enums.薬学管理料コード._440002410:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.服薬管理指導料);
                case Enums.薬学管理料コード._440003410:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.服薬管理指導料_イ);
                case Enums.薬学管理料コード._440003510:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.服薬管理指導料_ロ);
                case Enums.薬学管理料コード._440003610:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.服薬管理指導料_ハ);
                case Enums.薬学管理料コード._440003710:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.服薬管理指導料_ニ);
                case Enums.薬学管理料コード._440003810:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.服薬管理指導料_ホ);

                // Each group of codes pairs one 種別 with the ロ, ホ or ハ counter. For example, with
                // the reception's 種別 set to イ, code _440006710 returns the ロ count, while
                // _440007010 returns 0 because it needs ロ.
                case Enums.薬学管理料コード._440006710:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.イ, Enums.薬学管理料Types.服薬管理指導料_ロ);
                case Enums.薬学管理料コード._440006810:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.イ, Enums.薬学管理料Types.服薬管理指導料_ホ);
                case Enums.薬学管理料コード._440006910:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.イ, Enums.薬学管理料Types.服薬管理指導料_ハ);

                case Enums.薬学管理料コード._440007010:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ロ, Enums.薬学管理料Types.服薬管理指導料_ロ);
                case Enums.薬学管理料コード._440007110:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ロ, Enums.薬学管理料Types.服薬管理指導料_ホ);
                case Enums.薬学管理料コード._440007210:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ロ, Enums.薬学管理料Types.服薬管理指導料_ハ);

                case Enums.薬学管理料コード._440007810:
                case Enums.薬学管理料コード._440012010:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ホ, Enums.薬学管理料Types.服薬管理指導料_ロ);
                case Enums.薬学管理料コード._440007910:
                case Enums.薬学管理料コード._440012110:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ホ, Enums.薬学管理料Types.服薬管理指導料_ホ);
                case Enums.薬学管理料コード._440008010:
                case Enums.薬学管理料コード._440012210:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ホ, Enums.薬学管理料Types.服薬管理指導料_ハ);

                // The cast to int compares the row's 改定 value with 21. From that value upward the
                // かかりつけ count also needs 種別 ホ; below it, the counter is read without any 種別 check.
                case Enums.薬学管理料コード._440004010:
                    if ((int)調剤行為.改定 >= 21)
                        return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ホ, Enums.薬学管理料Types.かかりつけ薬剤師指導料);
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.かかりつけ薬剤師指導料);
                case Enums.薬学管理料コード._440004510:
                    if ((int)調剤行為.改定 >= 21)
                        return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ホ, Enums.薬学管理料Types.かかりつけ薬剤師包括管理料);
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.かかりつけ薬剤師包括管理料);

                case Enums.薬学管理料コード._440007310:
                case Enums.薬学管理料コード._440008110:
                case Enums.薬学管理料コード._440012310:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ハ, Enums.薬学管理料Types.服薬管理指導料_ロ);
                case Enums.薬学管理料コード._440007410:
                case Enums.薬学管理料コード._440008210:
                case Enums.薬学管理料コード._440014310:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ハ, Enums.薬学管理料Types.服薬管理指導料_ホ);
                case Enums.薬学管理料コード._440007510:
                case Enums.薬学管理料コード._440008310:
                case Enums.薬学管理料コード._440014410:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ハ, Enums.薬学管理料Types.服薬管理指導料_ハ);

                case Enums.薬学管理料コード._440005310:
                case Enums.薬学管理料コード._440008910:
                case Enums.薬学管理料コード._440012710:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ニ, Enums.薬学管理料Types.服薬管理指導料_ロ);
                case Enums.薬学管理料コード._440007610:
                case Enums.薬学管理料コード._440009010:
                case Enums.薬学管理料コード._440012810:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ニ, Enums.薬学管理料Types.服薬管理指導料_ホ);
                case Enums.薬学管理料コード._440007710:
                case Enums.薬学管理料コード._440009110:
                case Enums.薬学管理料コード._440012910:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ニ, Enums.薬学管理料Types.服薬管理指導料_ハ);

                case Enums.薬学管理料コード._440008410:
                    // The 情報通信機器 counter is paired with ホ for one code and with ニ for the other.
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ホ, Enums.薬学管理料Types.服薬管理指導料_情報通信機器);
                case Enums.薬学管理料コード._440010010:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ニ, Enums.薬学管理料Types.服薬管理指導料_情報通信機器);

                case Enums.薬学管理料コード._440012410:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ヘ, Enums.薬学管理料Types.服薬管理指導料_ロ);
                case Enums.薬学管理料コード._440012510:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ヘ, Enums.薬学管理料Types.服薬管理指導料_ホ);
                case Enums.薬学管理料コード._440012610:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ヘ, Enums.薬学管理料Types.服薬管理指導料_ハ);
                case Enums.薬学管理料コード._440015710:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ヘ, Enums.薬学管理料Types.かかりつけ薬剤師指導料);
                case Enums.薬学管理料コード._440015810:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ヘ, Enums.薬学管理料Types.かかりつけ薬剤師包括管理料);

                case Enums.薬学管理料コード._440013010:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ト, Enums.薬学管理料Types.服薬管理指導料_ロ);
                case Enums.薬学管理料コード._440013110:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ト, Enums.薬学管理料Types.服薬管理指導料_ホ);
                case Enums.薬学管理料コード._440013210:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ト, Enums.薬学管理料Types.服薬管理指導料_ハ);

                case Enums.薬学管理料コード._440013310:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.チ, Enums.薬学管理料Types.服薬管理指導料_ロ);
                case Enums.薬学管理料コード._440014510:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.チ, Enums.薬学管理料Types.服薬管理指導料_ホ);
                case Enums.薬学管理料コード._440014610:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.チ, Enums.薬学管理料Types.服薬管理指導料_ハ);

                case Enums.薬学管理料コード._440015310:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.リ, Enums.薬学管理料Types.服薬管理指導料_ロ);
                case Enums.薬学管理料コード._440015410:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.リ, Enums.薬学管理料Types.服薬管理指導料_ホ);
                case Enums.薬学管理料コード._440015510:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.リ, Enums.薬学管理料Types.服薬管理指導料_ハ);

                // These codes read the _2 counters directly, without a 種別 check; the codes just
                // below read the same _2 counters but only under 種別 ニ.
                case Enums.薬学管理料コード._440016510:
                case Enums.薬学管理料コード._440017410:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.服薬管理指導料_ロ_2);
                case Enums.薬学管理料コード._440016910:
                case Enums.薬学管理料コード._440017510:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.服薬管理指導料_ホ_2);
                case Enums.薬学管理料コード._440017010:
                case Enums.薬学管理料コード._440017610:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.服薬管理指導料_ハ_2);

                case Enums.薬学管理料コード._440017110:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ニ, Enums.薬学管理料Types.服薬管理指導料_ロ_2);
                case Enums.薬学管理料コード._440017210:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ニ, Enums.薬学管理料Types.服薬管理指導料_ホ_2);
                case Enums.薬学管理料コード._440017310:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ニ, Enums.薬学管理料Types.服薬管理指導料_ハ_2);

                case Enums.薬学管理料コード._440017710:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ヌ, Enums.薬学管理料Types.服薬管理指導料_ロ);
                case Enums.薬学管理料コード._440017810:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ヌ, Enums.薬学管理料Types.服薬管理指導料_ホ);
                case Enums.薬学管理料コード._440017910:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ヌ, Enums.薬学管理料Types.服薬管理指導料_ハ);

                case Enums.薬学管理料コード._440019810:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ル, Enums.薬学管理料Types.服薬管理指導料_ロ);
                case Enums.薬学管理料コード._440019910:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ル, Enums.薬学管理料Types.服薬管理指導料_ホ);
                case Enums.薬学管理料コード._440020010:
                    return Get服薬管理指導料回数(Enums.服薬管理指導料種別.ル, Enums.薬学管理料Types.服薬管理指導料_ハ);

                // An unknown code here also ends as 0 after the dialog, so the row is dropped by
                // the caller.
                default:
                    ErrorDialog.Show("薬学管理料「{0}」({1})に対する判定が実装されていません。", 調剤行為.漢字名称, 調剤行為.調剤行為コード);
                    return 0;
            }
        }

        /// <summary>
        /// Gatekeeper for the 種別-dependent codes: it returns 0 unless the reception's 服薬管理指導料種別
        /// equals 種別, and otherwise returns the reception's count for input.
        /// </summary>
        private int Get服薬管理指導料回数(Enums.服薬管理指導料種別 種別, Enums.薬学管理料Types input)
        {
            if (m_受付.服薬管理指導料種別 != 種別) return 0;

            return m_受付.Get薬学管理料回数(input);
        }

        /// <summary>
        /// 薬学管理料加算の回数を取得
        /// </summary>
        private int Get薬学管理料加算回数(C調剤行為マスター 加算)
        {
            // Gives the count for one child add-on row, chosen by its 調剤行為コード alone; the kind
            // fields are not consulted. Most codes read a reception counter, several codes often
            // sharing one. Some derive 1 or 0 from other reception data, a few are fixed at 0, and
            // an unknown code shows a dialog and returns 0.
            switch ((Enums.薬学管理料コード)加算.調剤行為コード)
            {
                case Enums.薬学管理料コード._440011670:
                case Enums.薬学管理料コード._440015170:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅訪問小児特定加算);
                case Enums.薬学管理料コード._440011770:
                case Enums.薬学管理料コード._440015270:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅訪問小児特定加算_麻薬);
                // Each code has exactly one case in this switch; when a code is added to the
                // master, it has to be placed under the counter it should read, or it falls
                // through to the default.
                case Enums.薬学管理料コード._440000270:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.乳幼児服薬指導加算);
                case Enums.薬学管理料コード._440000970:
                case Enums.薬学管理料コード._440001170:
                case Enums.薬学管理料コード._440002070:
                case Enums.薬学管理料コード._440002270:
                case Enums.薬学管理料コード._440002570:
                case Enums.薬学管理料コード._440004170:
                case Enums.薬学管理料コード._440011970:
                case Enums.薬学管理料コード._440012670:
                case Enums.薬学管理料コード._440013270:
                case Enums.薬学管理料コード._440016470:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅患者訪問薬剤管理指導料加算);
                case Enums.薬学管理料コード._440006070:
                case Enums.薬学管理料コード._440006170:
                case Enums.薬学管理料コード._440006270:
                case Enums.薬学管理料コード._440012870:
                case Enums.薬学管理料コード._440013470:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅訪問加算_特養);
                case Enums.薬学管理料コード._440010170:
                case Enums.薬学管理料コード._440010270:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.調剤後薬剤管理指導加算);
                case Enums.薬学管理料コード._440012370:
                case Enums.薬学管理料コード._440012970:
                case Enums.薬学管理料コード._440013070:
                case Enums.薬学管理料コード._440013570:
                case Enums.薬学管理料コード._440013670:
                case Enums.薬学管理料コード._440013970:
                case Enums.薬学管理料コード._440014270:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅訪問加算_単一建物);
                case Enums.薬学管理料コード._440000370:
                case Enums.薬学管理料コード._440002670:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.麻薬管理指導加算);
                case Enums.薬学管理料コード._440001270:
                case Enums.薬学管理料コード._440002770:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅緊急訪問加算);
                case Enums.薬学管理料コード._440003970:
                case Enums.薬学管理料コード._440004270:
                case Enums.薬学管理料コード._440005170:
                case Enums.薬学管理料コード._440005470:
                case Enums.薬学管理料コード._440011470:
                case Enums.薬学管理料コード._440015570:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.緊急訪問麻薬管理指導加算);
                case Enums.薬学管理料コード._440005270:
                case Enums.薬学管理料コード._440005570:
                case Enums.薬学管理料コード._440011570:
                case Enums.薬学管理料コード._440015670:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.緊急訪問乳幼児加算);
                case Enums.薬学管理料コード._440001770:
                    return 0;
                case Enums.薬学管理料コード._440002970:
                case Enums.薬学管理料コード._440004370:
                case Enums.薬学管理料コード._440008570:
                case Enums.薬学管理料コード._440009270:
                case Enums.薬学管理料コード._440012070:
                case Enums.薬学管理料コード._440016570:
                case Enums.薬学管理料コード._440020270:
                case Enums.薬学管理料コード._440020670:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅麻薬管理指導加算);
                case Enums.薬学管理料コード._440020370:
                case Enums.薬学管理料コード._440020770:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅麻薬管理指導加算3);
                case Enums.薬学管理料コード._440008670:
                case Enums.薬学管理料コード._440009370:
                case Enums.薬学管理料コード._440012170:
                case Enums.薬学管理料コード._440016670:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅麻薬管理指導加算2);
                case Enums.薬学管理料コード._440020470:
                case Enums.薬学管理料コード._440020870:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅麻薬管理指導加算4);
                case Enums.薬学管理料コード._440020570:
                case Enums.薬学管理料コード._440020970:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅麻薬管理指導加算5);
                case Enums.薬学管理料コード._440003170:
                case Enums.薬学管理料コード._440004470:
                case Enums.薬学管理料コード._440012270:
                case Enums.薬学管理料コード._440016970:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅乳幼児加算);
                case Enums.薬学管理料コード._440008770:
                case Enums.薬学管理料コード._440012470:
                case Enums.薬学管理料コード._440016770:
                case Enums.薬学管理料コード._440021070:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅乳幼児加算2);
                case Enums.薬学管理料コード._440008870:
                case Enums.薬学管理料コード._440012570:
                case Enums.薬学管理料コード._440016870:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅小児特定加算);
                case Enums.薬学管理料コード._440011870:
                case Enums.薬学管理料コード._440015370:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.緊急訪問小児特定加算);
                case Enums.薬学管理料コード._440014570:
                case Enums.薬学管理料コード._440015470:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.緊急訪問小児特定加算_麻薬);
                case Enums.薬学管理料コード._440012770:
                case Enums.薬学管理料コード._440013370:
                case Enums.薬学管理料コード._440013870:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.オンライン服薬指導加算);
                case Enums.薬学管理料コード._440013170:
                case Enums.薬学管理料コード._440013770:
                case Enums.薬学管理料コード._440014070:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.オンライン服薬指導加算_麻薬);

                // Time add-ons yield 1 only when the reception's 受付時間区分 equals the category tested
                // in each case. For example, a reception in the 休日加算 category gives 1 for
                // _440004870 and 0 for the other three codes in this block.
                case Enums.薬学管理料コード._440004770:
                    return m_受付.受付時間区分 == Enums.時間加算区分コード.時間外加算 ? 1 : 0;
                case Enums.薬学管理料コード._440004870:
                    return m_受付.受付時間区分 == Enums.時間加算区分コード.休日加算 ? 1 : 0;
                case Enums.薬学管理料コード._440004970:
                    return m_受付.受付時間区分 == Enums.時間加算区分コード.深夜加算 ? 1 : 0;
                case Enums.薬学管理料コード._440005070:
                    return m_受付.受付時間区分 == Enums.時間加算区分コード.時間外特例加算 ? 1 : 0;

                // These child codes always count 0, so they never produce an entry.
                case Enums.薬学管理料コード._440014170:
                case Enums.薬学管理料コード._440014370:
                case Enums.薬学管理料コード._440014470:
                case Enums.薬学管理料コード._440014670:
                case Enums.薬学管理料コード._440014770:
                case Enums.薬学管理料コード._440014870:
                case Enums.薬学管理料コード._440014970:
                case Enums.薬学管理料コード._440015070:
                    return 0;

                // Charged once or not at all, as decided by 薬学管理料調剤感染症対策実施加算 below.
                case Enums.薬学管理料コード._440010370:
                    return 薬学管理料調剤感染症対策実施加算() ? 1 : 0;
                case Enums.薬学管理料コード._440010770:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.麻薬加算);
                case Enums.薬学管理料コード._440010870:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.乳幼児加算);
                case Enums.薬学管理料コード._440011270:
                case Enums.薬学管理料コード._440017570:
                case Enums.薬学管理料コード._440018870:
                case Enums.薬学管理料コード._440019670:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅移行初期管理料);
                case Enums.薬学管理料コード._440011370:
                case Enums.薬学管理料コード._440017670:
                case Enums.薬学管理料コード._440018970:
                case Enums.薬学管理料コード._440019770:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅移行初期管理料2);
                case Enums.薬学管理料コード._440010670:
                case Enums.薬学管理料コード._440017070:
                case Enums.薬学管理料コード._440018570:
                case Enums.薬学管理料コード._440019170:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.小児特定加算);
                case Enums.薬学管理料コード._440010970:
                case Enums.薬学管理料コード._440017170:
                case Enums.薬学管理料コード._440018670:
                case Enums.薬学管理料コード._440019270:
                case Enums.薬学管理料コード._440022770:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.吸入薬指導加算);
                case Enums.薬学管理料コード._440022870:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.吸入薬指導加算2);
                case Enums.薬学管理料コード._440011070:
                case Enums.薬学管理料コード._440017270:
                case Enums.薬学管理料コード._440018770:
                case Enums.薬学管理料コード._440019370:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.特定薬剤管理指導加算1);
                case Enums.薬学管理料コード._440022970:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.特定薬剤管理指導加算1_2);
                case Enums.薬学管理料コード._440023070:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.特定薬剤管理指導加算1_3);
                case Enums.薬学管理料コード._440011170:
                case Enums.薬学管理料コード._440017370:
                case Enums.薬学管理料コード._440019070:
                case Enums.薬学管理料コード._440019470:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.特定薬剤管理指導加算_後発);
                case Enums.薬学管理料コード._440017470:
                case Enums.薬学管理料コード._440019570:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅訪問特別管理加算);
                case Enums.薬学管理料コード._440017770:
                case Enums.薬学管理料コード._440018170:
                    // From the cut-off date in the condition onward these two codes count 0;
                    // before it they read the 在宅医療DX加算 counter. The comparison includes the
                    // cut-off day itself.
                    if (m_受付.調剤日 >= new DateTime(2024, 12, 1))
                        return 0;
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅医療DX加算);
                case Enums.薬学管理料コード._440017870:
                case Enums.薬学管理料コード._440018270:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.在宅医療DX加算2);

                // This second set of time codes also includes 夜間休日等加算, a category that the earlier
                // set does not test.
                case Enums.薬学管理料コード._440021670:
                    return m_受付.受付時間区分 == Enums.時間加算区分コード.夜間休日等加算 ? 1 : 0;
                case Enums.薬学管理料コード._440021770:
                    return m_受付.受付時間区分 == Enums.時間加算区分コード.休日加算 ? 1 : 0;
                case Enums.薬学管理料コード._440021870:
                    return m_受付.受付時間区分 == Enums.時間加算区分コード.深夜加算 ? 1 : 0;

                case Enums.薬学管理料コード._440021170:
                    return m_受付.Get薬学管理料回数(Enums.薬学管理料Types.薬剤総合評価調整管理料);

                // Any child code not listed above is reported by name and code, and the child is
                // skipped by returning 0.
                default:
                    ErrorDialog.Show("薬学管理料加算「{0}」({1})に対する判定が実装されていません。", 加算.漢字名称, 加算.調剤行為コード);
                    return 0;
            }
        }

        /// <summary>
        /// Returns false whenever Has調剤 reports any 調剤 for this reception; otherwise the answer
        /// comes from C調剤基本料加算.Is調剤感染症対策実施加算 for the same reception.
        /// </summary>
        private bool 薬学管理料調剤感染症対策実施加算()
        {
            if (Has調剤()) return false;

            return C調剤基本料加算.Is調剤感染症対策実施加算(m_受付);
        }

        #endregion 薬学管理料
    }
}
