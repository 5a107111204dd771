/*
 * Model of the MF record of a claim. It exposes the record's 窓口負担額区分 for editing and its 31
 * reserve items read-only. Calc窓口負担額 sets the class from whether the parent claim's insurer record
 * holds a 一部負担金. The list type holds these models under a claim model.
 */
using System;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Records
{
    /// <summary>
    /// 窓口負担額（MF）レコードのモデル。調剤では負担額の欄は予備で、窓口負担額区分だけを記録する。
    /// </summary>
    public class C窓口負担額Model : ReceptModelBase<I窓口負担額Record, Iレセプト共通Model>, I窓口負担額Model
    {
        /// <summary>
        /// 高額療養費の現物給付あり
        /// </summary>
        internal const 窓口負担額区分コード 高額療養費現物給付あり = (窓口負担額区分コード)1;

        /// <summary>
        /// The parent is the claim model whose insurer record Calc窓口負担額 reads.
        /// </summary>
        public C窓口負担額Model(I窓口負担額Record data, Iレセプト共通Model parent) : base(data, parent) { }

        /// <summary>
        /// 保険者レコードに一部負担金（高額療養費の限度額）が記録されていれば現物給付ありの区分、なければ区分なし（0）にする
        /// </summary>
        public void Calc窓口負担額(I調剤報酬明細 受付)
        {
            // A model with no parent, or a claim with no insurer record, yields null here, and
            // both cases end with class 0.
            var 保険者 = Parent?.保険者;
            // The class depends only on whether the amount has a value: 一部負担金 57600 gives class 1.
            // A null amount gives the enum default 0. Zero is still a value, so it also gives 1.
            窓口負担額区分 = (保険者 != null && 保険者.一部負担金.HasValue) ? 高額療養費現物給付あり : default(窓口負担額区分コード);
        }

        /// <summary>
        /// The setter writes through to the record and raises OnPropertyChanged, so the written
        /// record and any binding both change.
        /// </summary>
        public 窓口負担額区分コード 窓口負担額区分 { get { return Record.窓口負担額区分; } set { Record.窓口負担額区分 = value; OnPropertyChanged(); } }
        /// <summary>
        /// Reserve items have no setter, so their values come only from the record.
        /// </summary>
        public object 予備1 { get { return Record.予備1; } }
        public object 予備2 { get { return Record.予備2; } }
        public object 予備3 { get { return Record.予備3; } }
        public object 予備4 { get { return Record.予備4; } }
        public object 予備5 { get { return Record.予備5; } }
        public object 予備6 { get { return Record.予備6; } }
        public object 予備7 { get { return Record.予備7; } }
        public object 予備8 { get { return Record.予備8; } }
        public object 予備9 { get { return Record.予備9; } }
        public object 予備10 { get { return Record.予備10; } }
        public object 予備11 { get { return Record.予備11; } }
        public object 予備12 { get { return Record.予備12; } }
        public object 予備13 { get { return Record.予備13; } }
        public object 予備14 { get { return Record.予備14; } }
        public object 予備15 { get { return Record.予備15; } }
        public object 予備16 { get { return Record.予備16; } }
        public object 予備17 { get { return Record.予備17; } }
        public object 予備18 { get { return Record.予備18; } }
        public object 予備19 { get { return Record.予備19; } }
        public object 予備20 { get { return Record.予備20; } }
        public object 予備21 { get { return Record.予備21; } }
        public object 予備22 { get { return Record.予備22; } }
        public object 予備23 { get { return Record.予備23; } }
        public object 予備24 { get { return Record.予備24; } }
        public object 予備25 { get { return Record.予備25; } }
        public object 予備26 { get { return Record.予備26; } }
        public object 予備27 { get { return Record.予備27; } }
        public object 予備28 { get { return Record.予備28; } }
        public object 予備29 { get { return Record.予備29; } }
        public object 予備30 { get { return Record.予備30; } }
        public object 予備31 { get { return Record.予備31; } }
    }

    /// <summary>
    /// 窓口負担額レコードのリスト
    /// </summary>
    public class C窓口負担額List : ReceptModelList<I窓口負担額Model, Iレセプト共通Model>
    {
        /// <summary>
        /// The factory makes a new, empty model. The offset gives the position of the list's first
        /// record.
        /// </summary>
        public C窓口負担額List(Iレセプト共通Model parent, Func<I窓口負担額Model> factory, Func<int> offset) : base(parent, factory, offset) { }
    }
}
