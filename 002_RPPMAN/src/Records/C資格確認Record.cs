/*
 * Holds the SN record of a claim and the model that edits it. The record keeps burden type,
 * confirmation class, payer number, card symbol and number, branch number and recipient number as
 * items 2 to 8, plus an always-empty item 9, and raises OnTextChanged on each assignment. The
 * model forwards every item to its record and raises OnPropertyChanged. Its Calc資格確認 copies the
 * card identifiers from an insurer record. The list type holds these models under a claim model.
 */
using System;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Records
{
    /// <summary>
    /// 資格確認（SN）レコード。被保険者証等の枝番など、保険者レコードにない資格の情報を記録する。
    /// </summary>
    [レコード識別情報("SN")]
    public class C資格確認Record : ReceptRecord, I資格確認Record
    {
        private 負担者種別コード m_負担者種別;
        private 確認区分コード m_確認区分;
        private string m_保険者番号等;
        private string m_被保険者証等の記号;
        private string m_被保険者証等の番号;
        private string m_枝番;
        private string m_受給者番号;

        /// <summary>
        /// Items 2 and 3 are fixed width, at 1 and 2 digits. Items 4 to 9 are variable.
        /// </summary>
        [項目(2, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.固定, true)]
        public 負担者種別コード 負担者種別 { get { return m_負担者種別; } set { m_負担者種別 = value; OnTextChanged(); } }
        [項目(3, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.固定, true)]
        public 確認区分コード 確認区分 { get { return m_確認区分; } set { m_確認区分 = value; OnTextChanged(); } }
        [項目(4, 項目Attribute.Modes.英数, 8, 項目Attribute.項目形式Types.可変)]
        public string 保険者番号等 { get { return m_保険者番号等; } set { m_保険者番号等 = value; OnTextChanged(); } }
        /// <summary>
        /// The card symbol and number use kanji mode with up to 40 characters, so they are not
        /// limited to digits.
        /// </summary>
        [項目(5, 項目Attribute.Modes.漢字, 40, 項目Attribute.項目形式Types.可変)]
        public string 被保険者証等の記号 { get { return m_被保険者証等の記号; } set { m_被保険者証等の記号 = value; OnTextChanged(); } }
        [項目(6, 項目Attribute.Modes.漢字, 40, 項目Attribute.項目形式Types.可変)]
        public string 被保険者証等の番号 { get { return m_被保険者証等の番号; } set { m_被保険者証等の番号 = value; OnTextChanged(); } }
        [項目(7, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.可変)]
        public string 枝番 { get { return m_枝番; } set { m_枝番 = value; OnTextChanged(); } }
        [項目(8, 項目Attribute.Modes.英数, 7, 項目Attribute.項目形式Types.可変)]
        public string 受給者番号 { get { return m_受給者番号; } set { m_受給者番号 = value; OnTextChanged(); } }
        /// <summary>
        /// Item 9 is always null, so it is written with no value. It has no setter and no backing
        /// field.
        /// </summary>
        [項目(9, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.可変)]
        public object 予備1 { get { return null; } }

        /// <summary>
        /// Double dispatch, so the visitor's overload for this record type is the one that runs.
        /// </summary>
        public override void Accept(IReceptRecordVisitor visitor) { visitor.Visit(this); }
    }

    /// <summary>
    /// 資格確認レコードのモデル
    /// </summary>
    public class C資格確認Model : ReceptModelBase<I資格確認Record, Iレセプト共通Model>, I資格確認Model
    {
        public C資格確認Model(I資格確認Record data, Iレセプト共通Model parent) : base(data, parent) { }

        /// <summary>
        /// 保険（医療保険）の資格を、薬局窓口で確認したものとして記録する
        /// </summary>
        public void Calc資格確認(I保険者 保険者)
        {
            // The burden type and the confirmation class are the same fixed values whatever
            // insurer is passed. The insurer only supplies the identifiers.
            負担者種別 = 負担者種別コード.医療保険_国民健康保険_退職者医療又は後期高齢者医療;
            確認区分 = 確認区分コード.保険医療機関_薬局窓口等;
            // 保険者 is dereferenced directly, so a null insurer throws before any item changes
            // beyond the first two.
            保険者番号等 = 保険者.保険者番号;
            被保険者証等の記号 = 保険者.被保険者証の記号;
            被保険者証等の番号 = 保険者.被保険者証の番号;
            // 受給者番号 is not set here and keeps its previous value.
            枝番 = 保険者.枝番;
        }

        public 負担者種別コード 負担者種別 { get { return Record.負担者種別; } set { Record.負担者種別 = value; OnPropertyChanged(); } }
        public 確認区分コード 確認区分 { get { return Record.確認区分; } set { Record.確認区分 = value; OnPropertyChanged(); } }
        public string 保険者番号等 { get { return Record.保険者番号等; } set { Record.保険者番号等 = value; OnPropertyChanged(); } }
        public string 被保険者証等の記号 { get { return Record.被保険者証等の記号; } set { Record.被保険者証等の記号 = value; OnPropertyChanged(); } }
        public string 被保険者証等の番号 { get { return Record.被保険者証等の番号; } set { Record.被保険者証等の番号 = value; OnPropertyChanged(); } }
        public string 枝番 { get { return Record.枝番; } set { Record.枝番 = value; OnPropertyChanged(); } }
        public string 受給者番号 { get { return Record.受給者番号; } set { Record.受給者番号 = value; OnPropertyChanged(); } }
        /// <summary>
        /// Read-only; it mirrors the record's always-null reserve item.
        /// </summary>
        public object 予備1 { get { return Record.予備1; } }
    }

    /// <summary>
    /// 資格確認レコードのリスト
    /// </summary>
    public class C資格確認List : ReceptModelList<I資格確認Model, Iレセプト共通Model>
    {
        /// <summary>
        /// The factory makes a new, empty model. The offset gives the position of the list's first
        /// record.
        /// </summary>
        public C資格確認List(Iレセプト共通Model parent, Func<I資格確認Model> factory, Func<int> offset) : base(parent, factory, offset) { }
    }
}
