/*
 * Records, for a reception whose dispensing is split on the doctor's instruction, the
 * technical-fee points before and after the split, for the insurer and for up to four public
 * payers. The record class keeps items 2 to 16 and raises OnTextChanged on every assignment. The
 * model forwards each property to its record and raises OnPropertyChanged, and its Calc fills
 * every item from one reception and the statement it belongs to. The list type holds these models
 * under a claim (レセプト共通) model, with the record position given by an offset function.
 */
using System;
using System.Linq;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Records
{
    /// <summary>
    /// 分割技術料レコード。医師の指示による分割調剤の、負担者ごとの分割前後の技術料点数を記録する。
    /// レコード識別情報が定まっていないため、ファイルからは読まれず、計算でも作られない（編集で追加したものだけが出力される）。
    /// </summary>
    public class C分割技術料Record : ReceptRecord, I分割技術料Record
    {
        private string m_医師番号;
        private DateTime m_処方月日;
        private DateTime m_調剤月日;
        private int m_処方せん受付回;
        private int m_分割指示回数;
        /// <summary>
        /// Point items are nullable: a payer that Calc does not reach keeps its slot null, or keeps
        /// whatever value it held before.
        /// </summary>
        private int? m_保険_分割対象点数;
        private int? m_保険_分割後点数;
        private int? m_公費1_分割対象点数;
        private int? m_公費1_分割後点数;
        private int? m_公費2_分割対象点数;
        private int? m_公費2_分割後点数;
        private int? m_公費3_分割対象点数;
        private int? m_公費3_分割後点数;
        private int? m_公費4_分割対象点数;
        private int? m_公費4_分割後点数;

        /// <summary>
        /// The first argument numbers the item. Items run from 2 to 16 without gaps, and only items
        /// 2 to 6 pass the trailing true.
        /// </summary>
        [項目(2, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.可変, true)]
        public string 医師番号 { get { return m_医師番号; } set { m_医師番号 = value; OnTextChanged(); } }
        [項目(3, 項目Attribute.Modes.数字, 8, 項目Attribute.項目形式Types.固定, true)]
        public DateTime 処方月日 { get { return m_処方月日; } set { m_処方月日 = value; OnTextChanged(); } }
        [項目(4, 項目Attribute.Modes.数字, 8, 項目Attribute.項目形式Types.固定, true)]
        public DateTime 調剤月日 { get { return m_調剤月日; } set { m_調剤月日 = value; OnTextChanged(); } }
        [項目(5, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.可変, true)]
        public int 処方せん受付回 { get { return m_処方せん受付回; } set { m_処方せん受付回 = value; OnTextChanged(); } }
        [項目(6, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.可変, true)]
        public int 分割指示回数 { get { return m_分割指示回数; } set { m_分割指示回数 = value; OnTextChanged(); } }
        /// <summary>
        /// Point items take up to seven digits in variable format.
        /// </summary>
        [項目(7, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.可変)]
        public int? 保険_分割対象点数 { get { return m_保険_分割対象点数; } set { m_保険_分割対象点数 = value; OnTextChanged(); } }
        [項目(8, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.可変)]
        public int? 保険_分割後点数 { get { return m_保険_分割後点数; } set { m_保険_分割後点数 = value; OnTextChanged(); } }
        [項目(9, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.可変)]
        public int? 公費1_分割対象点数 { get { return m_公費1_分割対象点数; } set { m_公費1_分割対象点数 = value; OnTextChanged(); } }
        [項目(10, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.可変)]
        public int? 公費1_分割後点数 { get { return m_公費1_分割後点数; } set { m_公費1_分割後点数 = value; OnTextChanged(); } }
        [項目(11, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.可変)]
        public int? 公費2_分割対象点数 { get { return m_公費2_分割対象点数; } set { m_公費2_分割対象点数 = value; OnTextChanged(); } }
        [項目(12, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.可変)]
        public int? 公費2_分割後点数 { get { return m_公費2_分割後点数; } set { m_公費2_分割後点数 = value; OnTextChanged(); } }
        [項目(13, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.可変)]
        public int? 公費3_分割対象点数 { get { return m_公費3_分割対象点数; } set { m_公費3_分割対象点数 = value; OnTextChanged(); } }
        [項目(14, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.可変)]
        public int? 公費3_分割後点数 { get { return m_公費3_分割後点数; } set { m_公費3_分割後点数 = value; OnTextChanged(); } }
        [項目(15, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.可変)]
        public int? 公費4_分割対象点数 { get { return m_公費4_分割対象点数; } set { m_公費4_分割対象点数 = value; OnTextChanged(); } }
        [項目(16, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.可変)]
        public int? 公費4_分割後点数 { get { return m_公費4_分割後点数; } set { m_公費4_分割後点数 = value; OnTextChanged(); } }

        /// <summary>
        /// Double dispatch, so the visitor's overload for this record type is the one that runs.
        /// </summary>
        public override void Accept(IReceptRecordVisitor visitor) { visitor.Visit(this); }
    }

    /// <summary>
    /// 分割技術料レコードのモデル
    /// </summary>
    public class C分割技術料Model : ReceptModelBase<I分割技術料Record, Iレセプト共通Model>, I分割技術料Model
    {
        public C分割技術料Model(I分割技術料Record data, Iレセプト共通Model parent) : base(data, parent) { }

        /// <summary>
        /// 受付の調剤技術料（加算込み）を、負担者ごとに分割前と分割指示回数で割った後の点数で記録する。
        /// 分割指示のない受付では何もしない。
        /// </summary>
        public void Calc(I受付 受付, I調剤報酬明細 調剤報酬明細, int 処方せん受付回)
        {
            // The split count is nullable. Null, zero or a negative count leaves the model
            // untouched, which also keeps the later division from dividing by zero.
            var 回数 = 受付.Get分割指示回数();
            if (!回数.HasValue || 回数.Value <= 0)
            {
                return;
            }
            // The first prescription supplies the doctor and the prescription date. With no
            // prescription, 医師番号 is null and 処方月日 falls back to the dispensing date.
            var 処方せん = 受付.Children.FirstOrDefault();
            // The doctor number is the one the statement assigns to this doctor, turned into text.
            医師番号 = 処方せん?.医師 == null ? null : 調剤報酬明細.Get医師番号(処方せん.医師).ToString();
            処方月日 = 処方せん == null ? 受付.調剤日 : 処方せん.処方日;
            調剤月日 = 受付.調剤日;
            // The parameter has the same name as the property, so "this." is needed to set the
            // property.
            this.処方せん受付回 = 処方せん受付回;
            分割指示回数 = 回数.Value;

            // n counts only public payers, so the first non-insurer payer in list order fills 公費1,
            // the next fills 公費2, and so on.
            int n = 0;
            foreach (var 公的負担 in 調剤報酬明細.Get公的負担List())
            {
                var 対象点数 = 受付.Get負担者別点数計算(公的負担).調剤技術料_加算込み;
                // Integer division truncates: 250 points over 3 splits gives 83.
                var 分割後点数 = 対象点数 / 回数.Value;
                // The insurer fills the 保険 items and skips the counter, so it never takes a 公費
                // slot. If the list held two insurers, the later one would overwrite the earlier.
                if (公的負担 is I保険者)
                {
                    保険_分割対象点数 = 対象点数;
                    保険_分割後点数 = 分割後点数;
                    continue;
                }
                ++n;
                // A fifth or later public payer matches no case, so its points are not stored.
                switch (n)
                {
                case 1: 公費1_分割対象点数 = 対象点数; 公費1_分割後点数 = 分割後点数; break;
                case 2: 公費2_分割対象点数 = 対象点数; 公費2_分割後点数 = 分割後点数; break;
                case 3: 公費3_分割対象点数 = 対象点数; 公費3_分割後点数 = 分割後点数; break;
                case 4: 公費4_分割対象点数 = 対象点数; 公費4_分割後点数 = 分割後点数; break;
                }
            }
        }

        /// <summary>
        /// Each setter writes to the record, which raises its own text change, and then notifies
        /// bindings of the model.
        /// </summary>
        public string 医師番号 { get { return Record.医師番号; } set { Record.医師番号 = value; OnPropertyChanged(); } }
        public DateTime 処方月日 { get { return Record.処方月日; } set { Record.処方月日 = value; OnPropertyChanged(); } }
        public DateTime 調剤月日 { get { return Record.調剤月日; } set { Record.調剤月日 = value; OnPropertyChanged(); } }
        public int 処方せん受付回 { get { return Record.処方せん受付回; } set { Record.処方せん受付回 = value; OnPropertyChanged(); } }
        public int 分割指示回数 { get { return Record.分割指示回数; } set { Record.分割指示回数 = value; OnPropertyChanged(); } }
        public int? 保険_分割対象点数 { get { return Record.保険_分割対象点数; } set { Record.保険_分割対象点数 = value; OnPropertyChanged(); } }
        public int? 保険_分割後点数 { get { return Record.保険_分割後点数; } set { Record.保険_分割後点数 = value; OnPropertyChanged(); } }
        public int? 公費1_分割対象点数 { get { return Record.公費1_分割対象点数; } set { Record.公費1_分割対象点数 = value; OnPropertyChanged(); } }
        public int? 公費1_分割後点数 { get { return Record.公費1_分割後点数; } set { Record.公費1_分割後点数 = value; OnPropertyChanged(); } }
        public int? 公費2_分割対象点数 { get { return Record.公費2_分割対象点数; } set { Record.公費2_分割対象点数 = value; OnPropertyChanged(); } }
        public int? 公費2_分割後点数 { get { return Record.公費2_分割後点数; } set { Record.公費2_分割後点数 = value; OnPropertyChanged(); } }
        public int? 公費3_分割対象点数 { get { return Record.公費3_分割対象点数; } set { Record.公費3_分割対象点数 = value; OnPropertyChanged(); } }
        public int? 公費3_分割後点数 { get { return Record.公費3_分割後点数; } set { Record.公費3_分割後点数 = value; OnPropertyChanged(); } }
        public int? 公費4_分割対象点数 { get { return Record.公費4_分割対象点数; } set { Record.公費4_分割対象点数 = value; OnPropertyChanged(); } }
        public int? 公費4_分割後点数 { get { return Record.公費4_分割後点数; } set { Record.公費4_分割後点数 = value; OnPropertyChanged(); } }
    }

    /// <summary>
    /// 分割技術料レコードのリスト
    /// </summary>
    public class C分割技術料List : ReceptModelList<I分割技術料Model, Iレセプト共通Model>
    {
        /// <summary>
        /// The offset is evaluated when needed. In ReceptFileModel, for example, it is the count of
        /// records that come before the list.
        /// </summary>
        public C分割技術料List(Iレセプト共通Model parent, Func<I分割技術料Model> factory, Func<int> offset) : base(parent, factory, offset) { }
    }
}
