/*
 * Defines the insurer (HO), public-expense (KO) and prescription-basic (SH) lines of a receipt
 * file, with each field's position, character mode, length and fixed or variable form declared
 * through the 項目 attribute. Record classes hold the raw values, and each setter calls
 * OnTextChanged after storing. Model classes wrap a record and forward each property to it,
 * raising OnPropertyChanged after every write. C保険者Model.Calc保険者 and C公費Model.Calc公費 fill their
 * records from source insurer, public-expense and statement objects; the insurer path also derives
 * the partial-payment amount through Calc一部負担金. The list and property classes only hand their
 * constructor arguments to their base classes.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using System;
using System.Linq;

namespace RPPMAN.Records
{
    /// <summary>
    /// 5　保険者【HO】
    /// </summary>
    [レコード識別情報("HO")]
    public class C保険者Record : ReceptRecord, I公的負担Record, I保険者Record
    {
        #region "INTERFACE PART"
        /// <summary>
        /// 保険者番号
        /// </summary>
        [項目(2, 項目Attribute.Modes.英数, 8, 項目Attribute.項目形式Types.固定, true)]
        public string 保険者番号
        {
            // Plain read of the backing field; the getter does no formatting, so any padding or
            // normalising must happen before the value is assigned, as Calc保険者 does.
            get { return m_保険者番号; }
            set
            {
                // The value is stored before OnTextChanged is called, so anything OnTextChanged
                // reads already sees the new value; each setter in these record classes keeps this
                // order.
                m_保険者番号 = value;
                OnTextChanged();
            }
        }
        private string m_保険者番号;
        /// <summary>
        /// 被保険者証の記号
        /// </summary>
        [項目(3, 項目Attribute.Modes.漢字, 40, 項目Attribute.項目形式Types.可変)]
        public string 被保険者証の記号
        {
            get { return m_被保険者証の記号; }
            set
            {
                m_被保険者証の記号 = value;
                OnTextChanged();
            }
        }
        private string m_被保険者証の記号;
        /// <summary>
        /// 被保険者証の番号
        /// </summary>
        [項目(4, 項目Attribute.Modes.漢字, 40, 項目Attribute.項目形式Types.可変)]
        public string 被保険者証の番号
        {
            get { return m_被保険者証の番号; }
            set
            {
                m_被保険者証の番号 = value;
                OnTextChanged();
            }
        }
        private string m_被保険者証の番号;
        /// <summary>
        /// 処方箋受付回数
        /// </summary>
        [項目(5, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.可変, true)]
        public int 処方箋受付回数
        {
            // Non-nullable int, so this field holds 0 until it is set, unlike the int? fields
            // further down, which can hold null.
            get { return m_処方箋受付回数; }
            set
            {
                m_処方箋受付回数 = value;
                OnTextChanged();
            }
        }
        private int m_処方箋受付回数;

        /// <summary>
        /// 合計点数
        /// </summary>
        [項目(6, 項目Attribute.Modes.数字, 8, 項目Attribute.項目形式Types.可変, true)]
        public int 合計点数
        {
            get { return m_合計点数; }
            set
            {
                m_合計点数 = value;
                OnTextChanged();
            }
        }
        private int m_合計点数;

        /// <summary>
        /// 予備
        /// </summary>
        [項目(7, 項目Attribute.Modes.数字, 5, 項目Attribute.項目形式Types.可変)]
        public object 予備1 => null;

        /// <summary>
        /// 職務上の事由
        /// </summary>
        [項目(8, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.可変)]
        public 職務上の事由コード? 職務上の事由
        {
            // Nullable enum: null means no code has been set, which is distinct from any defined
            // member of 職務上の事由コード.
            get { return m_職務上の事由; }
            set
            {
                m_職務上の事由 = value;
                OnTextChanged();
            }
        }
        private 職務上の事由コード? m_職務上の事由;

        /// <summary>
        /// 証明書番号
        /// </summary>
        [項目(9, 項目Attribute.Modes.数字, 3, 項目Attribute.項目形式Types.可変)]
        public string 証明書番号
        {
            get { return m_証明書番号; }
            set
            {
                m_証明書番号 = value;
                OnTextChanged();
            }
        }
        private string m_証明書番号;
        /// <summary>
        /// 一部負担金
        /// </summary>
        [項目(10, 項目Attribute.Modes.数字, 8, 項目Attribute.項目形式Types.可変)]
        public int? 一部負担金
        {
            // Nullable so that Calc一部負担金 can leave the amount empty by assigning null.
            get { return m_一部負担金; }
            set
            {
                m_一部負担金 = value;
                OnTextChanged();
            }
        }
        private int? m_一部負担金;
        /// <summary>
        /// 負担金額減免_予備
        /// </summary>
        [項目(11, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.可変)]
        public object 負担金額減免_予備 => null;

        /// <summary>
        /// 負担金額減免_減免区分
        /// </summary>
        [項目(12, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.可変)]
        public 減免区分コード? 負担金額減免_減免区分
        {
            get { return m_負担金額減免_減免区分; }
            set
            {
                m_負担金額減免_減免区分 = value;
                OnTextChanged();
            }
        }
        private 減免区分コード? m_負担金額減免_減免区分;
        /// <summary>
        /// 負担金額減免_減免割合
        /// </summary>
        [項目(13, 項目Attribute.Modes.数字, 3, 項目Attribute.項目形式Types.可変)]
        public int? 負担金額減免_減免割合
        {
            get { return m_負担金額減免_減免割合; }
            set
            {
                m_負担金額減免_減免割合 = value;
                OnTextChanged();
            }
        }
        private int? m_負担金額減免_減免割合;
        /// <summary>
        /// 負担金額減免_減免金額
        /// </summary>
        [項目(14, 項目Attribute.Modes.数字, 6, 項目Attribute.項目形式Types.可変)]
        public int? 負担金額減免_減免金額
        {
            get { return m_負担金額減免_減免金額; }
            set
            {
                m_負担金額減免_減免金額 = value;
                OnTextChanged();
            }
        }
        private int? m_負担金額減免_減免金額;

        #endregion

        /// <summary>
        /// ビジタ訪問用実装
        /// </summary>
        /// <param name="visitor"></param>
        public override void Accept(IReceptRecordVisitor visitor) => visitor.Visit(this);
    }

    /// <summary>
    /// 5　保険者【HO】
    /// </summary>
    public class C保険者Model : ReceptModelBase<I保険者Record, Iレセプト共通Model>, I公的負担Record, I保険者Model
    {
        #region "INTERFACE PART"

        /// <summary>
        /// 保険者番号
        /// </summary>
        public string 保険者番号 { get => Record.保険者番号; set { Record.保険者番号 = value; OnPropertyChanged(); } }
        /// <summary>
        /// 被保険者証の記号
        /// </summary>
        public string 被保険者証の記号 { get => Record.被保険者証の記号; set { Record.被保険者証の記号 = value; OnPropertyChanged(); } }
        /// <summary>
        /// 被保険者証の番号
        /// </summary>
        public string 被保険者証の番号 { get => Record.被保険者証の番号; set { Record.被保険者証の番号 = value; OnPropertyChanged(); } }
        /// <summary>
        /// 処方箋受付回数
        /// </summary>
        public int 処方箋受付回数 { get => Record.処方箋受付回数; set { Record.処方箋受付回数 = value; OnPropertyChanged(); } }
        /// <summary>
        /// 合計点数
        /// </summary>
        public int 合計点数 { get => Record.合計点数; set { Record.合計点数 = value; OnPropertyChanged(); } }
        /// <summary>
        /// 予備
        /// </summary>
        public object 予備1 => Record.予備1;
        /// <summary>
        /// 職務上の事由
        /// </summary>
        public 職務上の事由コード? 職務上の事由 { get => Record.職務上の事由; set { Record.職務上の事由 = value; OnPropertyChanged(); } }

        /// <summary>
        /// 証明書番号
        /// </summary>
        public string 証明書番号 { get => Record.証明書番号; set { Record.証明書番号 = value; OnPropertyChanged(); } }

        /// <summary>
        /// 一部負担金
        /// </summary>
        public int? 一部負担金 { get => Record.一部負担金; set { Record.一部負担金 = value; OnPropertyChanged(); } }
        /// <summary>
        /// 負担金額減免_予備
        /// </summary>
        public object 負担金額減免_予備 => Record.負担金額減免_予備;
        /// <summary>
        /// 負担金額減免_減免区分
        /// </summary>
        public 減免区分コード? 負担金額減免_減免区分 { get => Record.負担金額減免_減免区分; set { Record.負担金額減免_減免区分 = value; OnPropertyChanged(); } }
        /// <summary>
        /// 負担金額減免_減免割合
        /// </summary>
        public int? 負担金額減免_減免割合 { get => Record.負担金額減免_減免割合; set { Record.負担金額減免_減免割合 = value; OnPropertyChanged(); } }
        /// <summary>
        /// 負担金額減免_減免金額
        /// </summary>
        public int? 負担金額減免_減免金額 { get => Record.負担金額減免_減免金額; set { Record.負担金額減免_減免金額 = value; OnPropertyChanged(); } }
        #endregion
        /// <summary>
        /// The record and the parent are both handed to ReceptModelBase; every property of this
        /// model then reads and writes through that record.
        /// </summary>
        public C保険者Model(I保険者Record data, Iレセプト共通Model parent) : base(data, parent)
        {
        }

        /// <summary>
        /// 保険レセプトの生成
        /// </summary>
        public void Calc保険者(ModelInterfaces.I保険者 保険者, ModelInterfaces.I調剤報酬明細 調剤報酬明細)
        {
            // The source number must be non-null, because EndsWith is called on it straight away.
            string 保険者番号 = 保険者.保険者番号;
            // Any number whose last six characters are "999999" is replaced outright, for example
            // "12999999" becomes "99999999".
            if (保険者番号.EndsWith("999999"))
            {
                //窓口負担免除措置の場合
                保険者番号 = "99999999";
            }
            // Computed once and kept in a local so that the record's 合計点数 field and the
            // partial-payment calculation below both use the same figure.
            int 合計点数 = 保険者.Get合計点数(調剤報酬明細);

            // The format "{0,8}" right-aligns in a width of 8 by padding spaces on the left, so
            // "123456" becomes "  123456"; a longer string is written unchanged, not cut.
            this.保険者番号 = string.Format("{0,8}", 保険者番号);
            被保険者証の記号 = 保険者.被保険者証の記号;
            被保険者証の番号 = 保険者.被保険者証の番号;
            // The count comes from the statement, filtered for this insurer, not from the insurer
            // object itself.
            処方箋受付回数 = 調剤報酬明細.Get受付回数(保険者);
            this.合計点数 = 合計点数;
            // The three reduction fields are copied from the insurer as they are, with no check
            // that they agree with each other.
            負担金額減免_減免区分 = 保険者.減免区分;
            負担金額減免_減免割合 = 保険者.減免割合;
            負担金額減免_減免金額 = 保険者.減免金額;

            // Runs last, after 合計点数 has been stored; a null result leaves 一部負担金 empty.
            this.一部負担金 = Calc一部負担金(合計点数, 保険者, 調剤報酬明細);

        }
        /// <summary>
        /// Converts points to yen (×10), splits that total into a patient share and an insurer
        /// share, and looks up a ceiling. It returns null when there is no ceiling, when the
        /// insurer share is below the ceiling, or when Is一部負担金出力不要 says the amount is not written.
        /// Otherwise it returns either the summed patient amounts of the receptions or the rounded
        /// ceiling.
        /// </summary>
        public int? Calc一部負担金(int 合計点数, ModelInterfaces.I保険者 保険者, ModelInterfaces.I調剤報酬明細 調剤報酬明細)
        {
            // Points times 10 gives yen, for example 1500 points gives 15000.
            var 合計10倍 = 合計点数 * 10;
            // An int times a decimal yields a decimal. With 15000 and a ratio of 0.3, 患者負担金額 is
            // 4500 and 保険者負担金額 is 10500.
            decimal 患者負担金額 = 合計10倍 * 保険者.Get給付割合(調剤報酬明細);
            decimal 保険者負担金額 = 合計10倍 - 患者負担金額;

            // Public expenses with the same point total as the insurer are passed to the ceiling
            // lookup together with the first reception.
            var 同一点数の公費 = 調剤報酬明細.Get同点数公費(合計点数);
            // First() needs 処方せん受付List to hold at least one element; an empty list throws
            // InvalidOperationException.
            var 限度額 = C高額医療費.自己負担限度額(調剤報酬明細.処方せん受付List.First(), 同一点数の公費);
            //単一医療機関での高額療養費対象外
            if (限度額 == null)
            {
                // No ceiling object means no partial-payment amount, so the record field stays
                // null.
                return null;
            }
            //高額療養費の場合は限度額を計算する
            decimal 限度額金額 = 限度額.Calc(合計10倍);
            //一部負担金が高額療養費に該当しない
            if (保険者負担金額 < 限度額金額)
            {
                // Example: an insurer share of 10500 against a ceiling amount of 12000 returns
                // null here.
                return null;
            }

            //一部負担金額が高額療養費該当だが患者負担がない場合は出力する
            //※レセオンで全角空白となったままスルーになる不具合対応
            if (保険者負担金額 - (合計10倍 * 保険者.Get国庫特別負担割合(調剤報酬明細)) < 限度額金額)
            {
                // The insurer share minus 合計10倍 times the national special-burden ratio is
                // compared with the ceiling again. With 15000 yen, a ratio of 0.1, an insurer
                // share of 10500 and a ceiling of 10000, the result is 10500 - 1500 = 9000, which
                // is below 10000. This branch then returns the sum of every reception's
                // 患者負担金額_10円単位 instead of the ceiling.
                return 調剤報酬明細.処方せん受付List.Sum(受付 => 受付.保険一部負担金額計算.患者負担金額_10円単位);
            }

            //一部負担金の出力が不要な点数
            if (Is一部負担金出力不要(調剤報酬明細))
            {
                // Only reached when the insurer share is at or above the ceiling even after the
                // special-burden deduction.
                return null;
            }
            // AwayFromZero rounding turns a ceiling of 8100.5 into 8101 before converting to int.
            return Convert.ToInt32(decimal.Round(限度額金額,MidpointRounding.AwayFromZero));
        }
        /// <summary>
        /// Returns true only when the first reception carries a specific-disease code and none of
        /// the three codes listed inside that branch. Every other path returns false, which means
        /// the amount is written.
        /// </summary>
        private bool Is一部負担金出力不要(ModelInterfaces.I調剤報酬明細 調剤報酬明細)
        {
            // First() throws on an empty list, so the null check below only catches a list whose
            // first element is null.
            var 受付 = 調剤報酬明細.処方せん受付List.First();
            if (受付 == null)
            {
                return false;
            }
            //70歳以上の高齢受給者情報がある場合は一部負担金へ記載する対象
            if (受付.Is高齢受給者())
            {
               // An elderly recipient always has the amount written, whatever special-note codes
               // are present.
               return false;
            }
            var レセプト特記事項 = 受付.レセプト特記事項;
            if (レセプト特記事項 == null)
            {
                // Without a special-note collection there is nothing to match, so the amount is
                // written.
                return false;
            }
            //特定疾病療養受療証
            if (レセプト特記事項.Contains(レセプト特記事項コード.特定疾病療養受療証_限度超過) ||
                レセプト特記事項.Contains(レセプト特記事項コード.特定疾病療養受療証_実人数))
            {

                //特定疾病療養受療証情報がある場合でも長期高額疾病、認定基準額区分、標準負担額区分、の記載がある場合は一部負担金を出力する。
                //※オンライン請求とオンライン請求以外の両方の仕様書に記載がないので記録対象で統一する
                if (レセプト特記事項.Contains(レセプト特記事項コード.自己負担限度額_認定基準額) ||
                   レセプト特記事項.Contains(レセプト特記事項コード.標準負担額_第一ヶ月目) ||
                   レセプト特記事項.Contains(レセプト特記事項コード.標準負担額_第二ヶ月目))
                {
                    return false;
                }
                // Either specific-disease code alone, with no ceiling or standard-burden code
                // beside it, suppresses output.
                return true;
            }
            // No specific-disease code is present, so the amount is written.
            return false;
        }
    }
    /// <summary>
    /// バインド用C保険者Property
    /// </summary>
    public class C保険者Property : ReceptModelProperty<I保険者Model, Iレセプト共通Model>
    {
        /// <summary>
        /// Only forwards the parent, property name and offset delegate to ReceptModelProperty.
        /// </summary>
        public C保険者Property(Iレセプト共通Model parent, string name, Func<int> offset) : base(parent, name, offset) { }
    }
    #region 6_1公費
    /// <summary>
    /// 6_1　公費【KO】
    /// </summary>
    [レコード識別情報("KO")]
    public class C公費Record : ReceptRecord, I公的負担Record, I公費Record
    {
        #region "INTERFACE PART"
        /// <summary>
        /// 公費負担医療_負担者番号
        /// </summary>
        [項目(2, 項目Attribute.Modes.英数, 8, 項目Attribute.項目形式Types.固定, true)]
        public string 公費負担医療_負担者番号
        {
            // The getter returns the value Calc公費 assigned, including any expansion of a two-digit
            // number done there.
            get { return m_公費負担医療_負担者番号; }
            set
            {
                m_公費負担医療_負担者番号 = value;
                OnTextChanged();
            }
        }
        private string m_公費負担医療_負担者番号;
        /// <summary>
        /// 公費負担医療_受給者番号
        /// </summary>
        [項目(3, 項目Attribute.Modes.英数, 7, 項目Attribute.項目形式Types.固定, true)]
        public string 公費負担医療_受給者番号
        {
            get { return m_公費負担医療_受給者番号; }
            set
            {
                m_公費負担医療_受給者番号 = value;
                OnTextChanged();
            }
        }
        private string m_公費負担医療_受給者番号;
        /// <summary>
        /// 公費負担医療_任意給付区分
        /// </summary>
        [項目(4, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.可変)]
        public string 公費負担医療_任意給付区分
        {
            // Kept as a string although the field is declared 数字, so no numeric conversion happens
            // when it is assigned.
            get { return m_公費負担医療_任意給付区分; }
            set
            {
                m_公費負担医療_任意給付区分 = value;
                OnTextChanged();
            }
        }
        private string m_公費負担医療_任意給付区分;
        /// <summary>
        /// 処方箋受付回数
        /// </summary>
        [項目(5, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.可変, true)]
        public int 処方箋受付回数
        {
            get { return m_処方箋受付回数; }
            set
            {
                m_処方箋受付回数 = value;
                OnTextChanged();
            }
        }
        private int m_処方箋受付回数;

        /// <summary>
        /// 合計点数
        /// </summary>
        [項目(6, 項目Attribute.Modes.数字, 8, 項目Attribute.項目形式Types.可変, true)]
        public int 合計点数
        {
            get { return m_合計点数; }
            set
            {
                m_合計点数 = value;
                OnTextChanged();
            }
        }
        private int m_合計点数;

        /// <summary>
        /// 予備
        /// </summary>
        [項目(7, 項目Attribute.Modes.数字, 5, 項目Attribute.項目形式Types.可変)]
        public object 予備1 => null;

        /// <summary>
        /// 一部負担金額
        /// </summary>
        [項目(8, 項目Attribute.Modes.数字, 8, 項目Attribute.項目形式Types.可変)]
        public int? 一部負担金額
        {
            // Nullable; Calc公費 never assigns it, so it stays null unless set elsewhere.
            get { return m_一部負担金額; }
            set
            {
                m_一部負担金額 = value;
                OnTextChanged();
            }
        }
        private int? m_一部負担金額;
        /// <summary>
        /// 予備
        /// </summary>
        [項目(9, 項目Attribute.Modes.数字, 6, 項目Attribute.項目形式Types.可変)]
        public object 予備2
        {
            // Unlike 予備1, which always returns null, this spare field has a backing store and can
            // be set.
            get { return m_予備2; }
            set
            {
                m_予備2 = value; OnTextChanged();
            }
        }

        private object m_予備2;

        /// <summary>
        /// 公費給付対象一部負担金
        /// </summary>
        [項目(10, 項目Attribute.Modes.数字, 6, 項目Attribute.項目形式Types.可変)]
        public int? 公費給付対象一部負担金
        {
            // Calc公費 does not set this field either; it remains null until some other code writes
            // it.
            get { return m_公費給付対象一部負担金; }
            set
            {
                m_公費給付対象一部負担金 = value;
                OnTextChanged();
            }
        }
        private int? m_公費給付対象一部負担金;
        #endregion

        /// <summary>
        /// ビジタ訪問用実装
        /// </summary>
        /// <param name="visitor"></param>
        public override void Accept(IReceptRecordVisitor visitor) => visitor.Visit(this);
    }
    /// <summary>
    /// 6_1　公費【KO】
    /// </summary>
    public class C公費Model : ReceptModelBase<I公費Record, Iレセプト共通Model>, I公的負担Record, I公費Model
    {
        #region "INTERFACE PART"
        /// <summary>
        /// 公費負担医療_負担者番号
        /// </summary>
        public string 公費負担医療_負担者番号 { get => Record.公費負担医療_負担者番号; set { Record.公費負担医療_負担者番号 = value; OnPropertyChanged(); } }
        /// <summary>
        /// 公費負担医療_受給者番号
        /// </summary>
        public string 公費負担医療_受給者番号 { get => Record.公費負担医療_受給者番号; set { Record.公費負担医療_受給者番号 = value; OnPropertyChanged(); } }
        /// <summary>
        /// 公費負担医療_任意給付区分
        /// </summary>
        public string 公費負担医療_任意給付区分 { get => Record.公費負担医療_任意給付区分; set { Record.公費負担医療_任意給付区分 = value; OnPropertyChanged(); } }
        /// <summary>
        /// 処方箋受付回数
        /// </summary>
        public int 処方箋受付回数 { get => Record.処方箋受付回数; set { Record.処方箋受付回数 = value; OnPropertyChanged(); } }
        /// <summary>
        /// 合計点数
        /// </summary>
        public int 合計点数 { get => Record.合計点数; set { Record.合計点数 = value; OnPropertyChanged(); } }
        /// <summary>
        /// 予備
        /// </summary>
        public object 予備1 => Record.予備1;
        /// <summary>
        /// 一部負担金額
        /// </summary>
        public int? 一部負担金額 { get => Record.一部負担金額; set { Record.一部負担金額 = value; OnPropertyChanged(); } }
        /// <summary>
        /// 予備
        /// </summary>
        public object 予備2 { get => Record.予備2; set { Record.予備2 = value; OnPropertyChanged(); } }
        /// <summary>
        /// 公費給付対象一部負担金
        /// </summary>
        public int? 公費給付対象一部負担金 { get => Record.公費給付対象一部負担金; set { Record.公費給付対象一部負担金 = value; OnPropertyChanged(); } }
        #endregion

        #region "範囲外インターフェース使用"
        /// <summary>
        /// 公費
        /// </summary>
        public ModelInterfaces.I公費 公費 => _公費;
        /// <summary>
        /// Assigned only in Calc公費 within this class, so the 公費 property returns null until that
        /// method has run.
        /// </summary>
        private ModelInterfaces.I公費 _公費;

        #endregion
        /// <summary>
        /// Same wiring as C保険者Model: the record and parent go to ReceptModelBase, and properties
        /// read and write through that record.
        /// </summary>
        public C公費Model(I公費Record data, Iレセプト共通Model parent) : base(data, parent)
        {
        }

        /// <summary>
        /// 公費レセプトの生成
        /// </summary>
        public void Calc公費(ModelInterfaces.I公費 公費, ModelInterfaces.I調剤報酬明細 調剤報酬明細)
        {
            // Stored first, so the 公費 property reports the source object even if a later step
            // throws.
            _公費 = 公費;
            string 公費負担医療_負担者番号, 公費負担医療_受給者番号;
            公費負担医療_負担者番号 = 公費.負担者番号;
            公費負担医療_受給者番号 = 公費.受給者番号;
            // The payer number must be non-null here. A two-character number is expanded to those
            // two characters, then the prefecture as two digits, then "000", then whatever
            // Util.検証番号 returns for those seven characters; longer numbers pass through unchanged.
            if (公費負担医療_負担者番号.Length == 2)
            {
                // The :00 format pads the prefecture value to two digits, so 1 becomes "01" and
                // "12" becomes "1201000" before the check value is added.
                var 都道府県 = (int)Models.RPPCFG.Instance.都道府県;
                公費負担医療_負担者番号 = $"{公費負担医療_負担者番号}{都道府県:00}000";
                公費負担医療_負担者番号 += Util.検証番号(公費負担医療_負担者番号);

                //障害福祉の場合
                if (string.IsNullOrEmpty(公費負担医療_受給者番号) || 公費負担医療_受給者番号 == "0000000" || 公費負担医療_受給者番号 == "9999999")
                {
                    // Only inside the two-character branch: an empty, all-zero or all-nine
                    // recipient number is replaced with "9999996".
                    公費負担医療_受給者番号 = "9999996";
                }
           }

            // Both numbers are written through the model's setters, so each write goes to the
            // record and raises OnPropertyChanged.
            this.公費負担医療_負担者番号 = 公費負担医療_負担者番号;
            this.公費負担医療_受給者番号 = 公費負担医療_受給者番号;
            // The reception count comes from the statement filtered by this public expense, and
            // the points come from the public expense for this statement.
            this.処方箋受付回数 = 調剤報酬明細.Get受付回数(公費);
            this.合計点数 = 公費.Get合計点数(調剤報酬明細);
        }
    }
    #region 6_1公費List

    /// <summary>
    /// カスタム公費List
    /// </summary>
    public class C公費List : ReceptModelList<I公費Model, Iレセプト共通Model>
    {
        /// <summary>
        /// Only forwards the parent, element factory and offset delegate to ReceptModelList.
        /// </summary>
        public C公費List(Iレセプト共通Model parent, Func<I公費Model> factory, Func<int> offset) : base(parent, factory, offset) { }
    }
        #endregion
    #endregion
    #region 7_2処方基本record
    /// <summary>
    /// 7_2処方基本record
    /// </summary>
    [レコード識別情報("SH")]
    public class C処方基本Record : ReceptRecord, I処方基本Record
    {
        /// <summary>
        /// ビジタ訪問用実装
        /// </summary>
        /// <param name="visitor"></param>
        public override void Accept(IReceptRecordVisitor visitor) => visitor.Visit(this);

        #region "INTERFACE PART"
        /// <summary>
        /// No
        /// </summary>
        [項目(2, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.固定, true)]
        public int No
        {
            // Non-nullable int, so a record that was never set holds 0 rather than an empty value.
            get { return m_No; }
            set
            {
                m_No = value;
                OnTextChanged();
            }
        }
        private int m_No;
        /// <summary>
        /// 剤型コード
        /// </summary>
        [項目(3, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.固定, true)]
        public 剤形コード 剤形コード
        {
            // Non-nullable enum, so an unset record holds the enum's default member rather than
            // null.
            get { return m_剤形コード; }
            set
            {
                m_剤形コード = value;
                OnTextChanged();
            }
        }
        private 剤形コード m_剤形コード;

        /// <summary>
        /// 用法_用法コード
        /// </summary>
        [項目(4, 項目Attribute.Modes.数字, 3, 項目Attribute.項目形式Types.固定)]
        public 用法コード 用法_用法コード
        {
            get { return m_用法_用法コード; }
            set
            {
                m_用法_用法コード = value;
                OnTextChanged();
            }
        }
        private 用法コード m_用法_用法コード;

        /// <summary>
        /// 用法_特別指示
        /// </summary>
        [項目(5, 項目Attribute.Modes.漢字, 80, 項目Attribute.項目形式Types.可変)]
        public string 用法_特別指示
        {
            get { return m_用法_特別指示; }
            set
            {
                m_用法_特別指示 = value;
                OnTextChanged();
            }
        }
        private string m_用法_特別指示;
        /// <summary>
        /// 単位薬剤料_合計
        /// </summary>
        [項目(6, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.可変, true)]
        public int 単位薬剤料_合計
        {
            // The total is a non-nullable int, while the four per-public-expense amounts below are
            // int? and can be left null.
            get { return m_単位薬剤料_合計; }
            set
            {
                m_単位薬剤料_合計 = value;
                OnTextChanged();
            }
        }
        private int m_単位薬剤料_合計;

        /// <summary>
        /// 単位薬剤料_第一公費
        /// </summary>
        [項目(7, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.可変)]
        public int? 単位薬剤料_第一公費
        {
            // Null leaves this public-expense slot empty; a value of 0 is a different state from
            // null.
            get { return m_単位薬剤料_第一公費; }
            set
            {
                m_単位薬剤料_第一公費 = value;
                OnTextChanged();
            }
        }
        private int? m_単位薬剤料_第一公費;
        /// <summary>
        /// 単位薬剤料_第二公費
        /// </summary>
        [項目(8, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.可変)]
        public int? 単位薬剤料_第二公費
        {
            get { return m_単位薬剤料_第二公費; }
            set
            {
                m_単位薬剤料_第二公費 = value;
                OnTextChanged();
            }
        }
        private int? m_単位薬剤料_第二公費;
        /// <summary>
        /// 単位薬剤料_第三公費
        /// </summary>
        [項目(9, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.可変)]
        public int? 単位薬剤料_第三公費
        {
            get { return m_単位薬剤料_第三公費; }
            set
            {
                m_単位薬剤料_第三公費 = value;
                OnTextChanged();
            }
        }
        private int? m_単位薬剤料_第三公費;
        /// <summary>
        /// 単位薬剤料_第四公費
        /// </summary>
        [項目(10, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.可変)]
        public int? 単位薬剤料_第四公費
        {
            get { return m_単位薬剤料_第四公費; }
            set
            {
                m_単位薬剤料_第四公費 = value;
                OnTextChanged();
            }
        }
        private int? m_単位薬剤料_第四公費;
        #endregion
    }
    #endregion
}
