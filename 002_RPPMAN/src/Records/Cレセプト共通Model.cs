/*
 * Holds one receipt common record and the child records that follow it in the receipt file, and
 * rebuilds them all from a dispensing fee detail. The constructor gives each child list a position
 * lambda: 1 plus the RecordCount of every list before it. These lambdas run when called, not once,
 * so the positions stay correct as earlier lists grow or shrink. GetChildrenEnumerable yields
 * children in that same order, and CreateChild routes parsed records into the matching list by
 * record type. The scalar properties read and write fields of Record directly, and each setter
 * raises OnPropertyChanged after the write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.RecordInterfaces;

namespace RPPMAN.Records
{
    /// <summary>
    /// レセプト共通（RE）レコードと、その下に並ぶ1件のレセプトのレコードを管理するモデルです。
    /// 子のレコードは 保険者、公費、資格確認、窓口負担額、処方基本（とその下）、摘要、基本料・薬学管理料、
    /// 分割技術料、返戻理由、履歴管理情報 の順に並びます。
    /// </summary>
    public class Cレセプト共通Model : ReceptModelBase<Iレセプト共通Record, ReceptFileModel>, Iレセプト共通Model
    {
        /// <summary>
        /// The insurer is a single optional child, held in a property wrapper rather than a list;
        /// Value is null when there is no insurer record.
        /// </summary>
        private readonly C保険者Property m_保険者;
        private readonly C公費List m_公費List;
        private readonly C資格確認List m_資格確認List;
        private readonly C窓口負担額List m_窓口負担額List;
        private readonly C処方基本List m_処方List;
        private readonly C摘要欄List m_摘要List;
        private readonly C基本料_薬学管理料List m_基本料_薬学管理料List;
        private readonly C分割技術料List m_分割技術料List;
        private readonly C返戻理由List m_返戻理由List;
        private readonly C履歴管理情報List m_履歴管理情報List;

        /// <summary>
        /// Each list gets two lambdas: a factory that makes an empty model whose parent is this
        /// object, and an offset lambda for its first position. Example: if 保険者 reports a
        /// RecordCount of 1 and 公費List reports 2, the 資格確認 list starts at 1 + 1 + 2 = 4. Any new
        /// list must be added here, in GetChildrenEnumerable, ClearChildren, CreateChild and
        /// RemoveChild, at the same place in the order.
        /// </summary>
        public Cレセプト共通Model(Iレセプト共通Record data, ReceptFileModel parent) : base(data, parent)
        {
            // 各リストの先頭は、このレコード（位置0）と前にあるリストのレコードの後になる
            m_保険者 = new C保険者Property(this, nameof(保険者), () => 1);
            m_公費List = new C公費List(this,
                () => new C公費Model(new C公費Record(), this),
                () => 1 + m_保険者.RecordCount);
            m_資格確認List = new C資格確認List(this,
                () => new C資格確認Model(new C資格確認Record(), this),
                () => 1 + m_保険者.RecordCount + m_公費List.RecordCount);
            m_窓口負担額List = new C窓口負担額List(this,
                () => new C窓口負担額Model(new C窓口負担額Record(), this),
                () => 1 + m_保険者.RecordCount + m_公費List.RecordCount + m_資格確認List.RecordCount);
            m_処方List = new C処方基本List(this,
                () => new C処方基本Model(new C処方基本Record(), this),
                () => 1 + m_保険者.RecordCount + m_公費List.RecordCount + m_資格確認List.RecordCount + m_窓口負担額List.RecordCount);
            m_摘要List = new C摘要欄List(this,
                () => new C摘要欄Model(new C摘要欄Record(), this),
                () => 1 + m_保険者.RecordCount + m_公費List.RecordCount + m_資格確認List.RecordCount + m_窓口負担額List.RecordCount
                    + m_処方List.RecordCount);
            m_基本料_薬学管理料List = new C基本料_薬学管理料List(this,
                () => new C基本料_薬学管理料Model(new C基本料_薬学管理料Record(), this),
                () => 1 + m_保険者.RecordCount + m_公費List.RecordCount + m_資格確認List.RecordCount + m_窓口負担額List.RecordCount
                    + m_処方List.RecordCount + m_摘要List.RecordCount);
            m_分割技術料List = new C分割技術料List(this,
                () => new C分割技術料Model(new C分割技術料Record(), this),
                () => 1 + m_保険者.RecordCount + m_公費List.RecordCount + m_資格確認List.RecordCount + m_窓口負担額List.RecordCount
                    + m_処方List.RecordCount + m_摘要List.RecordCount + m_基本料_薬学管理料List.RecordCount);
            m_返戻理由List = new C返戻理由List(this,
                () => new C返戻理由Model(new C返戻理由Record(), this),
                () => 1 + m_保険者.RecordCount + m_公費List.RecordCount + m_資格確認List.RecordCount + m_窓口負担額List.RecordCount
                    + m_処方List.RecordCount + m_摘要List.RecordCount + m_基本料_薬学管理料List.RecordCount + m_分割技術料List.RecordCount);
            m_履歴管理情報List = new C履歴管理情報List(this,
                () => new C履歴管理情報Model(new C履歴管理情報Record(), this),
                () => 1 + m_保険者.RecordCount + m_公費List.RecordCount + m_資格確認List.RecordCount + m_窓口負担額List.RecordCount
                    + m_処方List.RecordCount + m_摘要List.RecordCount + m_基本料_薬学管理料List.RecordCount + m_分割技術料List.RecordCount
                    + m_返戻理由List.RecordCount);
        }

        #region 子モデル

        public I保険者Model 保険者
        {
            get { return m_保険者.Value; }
            set { m_保険者.Value = value; }
        }

        public C公費List 公費List { get { return m_公費List; } }

        public C資格確認List 資格確認List { get { return m_資格確認List; } }

        public C窓口負担額List 窓口負担額List { get { return m_窓口負担額List; } }

        public C処方基本List 処方List { get { return m_処方List; } }

        public C摘要欄List 摘要List { get { return m_摘要List; } }

        public C基本料_薬学管理料List 基本料_薬学管理料List { get { return m_基本料_薬学管理料List; } }

        public C分割技術料List 分割技術料List { get { return m_分割技術料List; } }

        public C返戻理由List 返戻理由List { get { return m_返戻理由List; } }

        public C履歴管理情報List 履歴管理情報List { get { return m_履歴管理情報List; } }

        /// <summary>
        /// The yield order must match the offset order set in the constructor. A null insurer is
        /// skipped, so an empty receipt yields nothing.
        /// </summary>
        protected override IEnumerable<IReceptModelBase> GetChildrenEnumerable()
        {
            // 並びはコンストラクターの項目番号オフセットと同じ順にする
            if (m_保険者.Value != null)
            { yield return m_保険者.Value; }
            foreach (I公費Model child in m_公費List)
            { yield return child; }
            foreach (I資格確認Model child in m_資格確認List)
            { yield return child; }
            foreach (I窓口負担額Model child in m_窓口負担額List)
            { yield return child; }
            foreach (I処方基本Model child in m_処方List)
            { yield return child; }
            foreach (I摘要欄Model child in m_摘要List)
            { yield return child; }
            foreach (I基本料_薬学管理料Model child in m_基本料_薬学管理料List)
            { yield return child; }
            foreach (I分割技術料Model child in m_分割技術料List)
            { yield return child; }
            foreach (I返戻理由Model child in m_返戻理由List)
            { yield return child; }
            foreach (I履歴管理情報Model child in m_履歴管理情報List)
            { yield return child; }
        }

        /// <summary>
        /// The insurer is cleared through the 保険者 property so that the wrapper's Value is reset.
        /// The lists are cleared through their own Clear methods.
        /// </summary>
        public override void ClearChildren()
        {
            保険者 = null;
            m_公費List.Clear();
            m_資格確認List.Clear();
            m_窓口負担額List.Clear();
            m_処方List.Clear();
            m_摘要List.Clear();
            m_基本料_薬学管理料List.Clear();
            m_分割技術料List.Clear();
            m_返戻理由List.Clear();
            m_履歴管理情報List.Clear();
        }

        /// <summary>
        /// レコードの型から置き場所を決めて子モデルを作ります。処方基本の下に置くレコードは最後の処方基本に付けます。
        /// </summary>
        public override IReceptModelBase CreateChild(IReceptRecord record)
        {
            // Type patterns are tested top to bottom and the first match wins. Any record type not
            // listed here goes to base.CreateChild.
            switch (record)
            {
            case I保険者Record r:
                var 保険者Model = new C保険者Model(r, this);
                保険者 = 保険者Model;
                return 保険者Model;
            case I公費Record r:
                return Add(m_公費List, new C公費Model(r, this));
            case I資格確認Record r:
                return Add(m_資格確認List, new C資格確認Model(r, this));
            case I窓口負担額Record r:
                return Add(m_窓口負担額List, new C窓口負担額Model(r, this));
            case I処方基本Record r:
                return Add(m_処方List, new C処方基本Model(r, this));
            case I摘要欄Record r:
                return Add(m_摘要List, new C摘要欄Model(r, this));
            case I基本料_薬学管理料Record r:
                return Add(m_基本料_薬学管理料List, new C基本料_薬学管理料Model(r, this));
            case I分割技術料Record r:
                return Add(m_分割技術料List, new C分割技術料Model(r, this));
            case I返戻理由Record r:
                return Add(m_返戻理由List, new C返戻理由Model(r, this));
            case I履歴管理情報Record r:
                return Add(m_履歴管理情報List, new C履歴管理情報Model(r, this));
            // Dispensing info, drug, special material and comment records belong under a
            // prescription, so they are passed to the most recently added 処方基本 model. Reading a
            // file in order therefore attaches them to the prescription just before them.
            case I調剤情報Record _:
            case I医薬品Record _:
            case I特定器材Record _:
            case IコメントRecord _:
                var 処方 = m_処方List.LastOrDefault() as ReceptModelBase;
                // If no prescription has been read yet, the switch breaks and the record falls
                // through to base.CreateChild instead.
                if (処方 != null)
                {
                    return 処方.CreateChild(record);
                }
                break;
            }
            return base.CreateChild(record);
        }

        /// <summary>
        /// Returns the model it was given, so each CreateChild case can add and return in one
        /// expression.
        /// </summary>
        private static TModel Add<TModel, TParent>(ReceptModelList<TModel, TParent> list, TModel model)
            where TModel : class, IReceptModelBase
            where TParent : class, IReceptModelBase
        {
            list.Add(model);
            return model;
        }

        /// <summary>
        /// The checks are separate ifs, not else-ifs. A child that matches several interfaces is
        /// removed from every matching list, and a child that matches none changes nothing here.
        /// </summary>
        public override void RemoveChild(IReceptModelBase child)
        {
            if (child == m_保険者.Value)
            { 保険者 = null; }
            if (child is I公費Model 公費)
            { m_公費List.Remove(公費); }
            if (child is I資格確認Model 資格確認)
            { m_資格確認List.Remove(資格確認); }
            if (child is I窓口負担額Model 窓口負担額)
            { m_窓口負担額List.Remove(窓口負担額); }
            if (child is I処方基本Model 処方)
            { m_処方List.Remove(処方); }
            if (child is I摘要欄Model 摘要)
            { m_摘要List.Remove(摘要); }
            if (child is I基本料_薬学管理料Model 基本料)
            { m_基本料_薬学管理料List.Remove(基本料); }
            if (child is I分割技術料Model 分割技術料)
            { m_分割技術料List.Remove(分割技術料); }
            if (child is I返戻理由Model 返戻理由)
            { m_返戻理由List.Remove(返戻理由); }
            if (child is I履歴管理情報Model 履歴管理情報)
            { m_履歴管理情報List.Remove(履歴管理情報); }
        }

        #endregion

        #region 計算

        /// <summary>
        /// 調剤報酬明細1件から、このレセプトのレコードをすべて作ります
        /// </summary>
        public void Calc調剤報酬明細(I調剤報酬明細 調剤報酬明細, int レセプト番号)
        {
            // Clearing first means calling this twice on the same model rebuilds the children
            // instead of adding a second set of them.
            ClearChildren();
            var 医療機関 = 調剤報酬明細.医療機関;
            // FirstOrDefault gives null when there are no prescription receptions; the ?. below
            // then leaves レセプト特記事項 null.
            var 最初の受付 = 調剤報酬明細.処方せん受付List.FirstOrDefault();

            this.レセプト番号 = レセプト番号;
            レセプト種別 = 調剤報酬明細.Getレセプト種別();
            調剤年月 = 調剤報酬明細.Get調剤年月();
            氏名 = 調剤報酬明細.患者氏名;
            男女区分 = 調剤報酬明細.患者性別;
            生年月日 = 調剤報酬明細.患者生年月日;
            給付割合 = 調剤報酬明細.Get給付割合();
            レセプト特記事項 = 最初の受付?.レセプト特記事項;
            if (医療機関 != null)
            {
                // The prefecture is written as two digits: a value of 1 becomes "01". The point
                // table uses plain decimal with no padding. Either field is null when its enum
                // value is missing.
                医療機関名称_所在地_コード_都道府県 = 医療機関.都道府県.HasValue ? string.Format("{0:00}", (int)医療機関.都道府県.Value) : null;
                医療機関名称_所在地_コード_点数表 = 医療機関.点数表.HasValue ? string.Format("{0:d}", (int)医療機関.点数表.Value) : null;
                医療機関名称_所在地_コード_医療機関コード = 医療機関.医療機関コード;
                医療機関名称_所在地_名称 = 医療機関.名称;
                医療機関名称_所在地_所在地 = 医療機関.所在地;
            }
            // 保険医は医師番号の順（調剤情報レコードの医師番号がこの並びを指す）
            var 保険医List = Record.保険医List;
            // Doctors are written into slots by index starting at 0, so each doctor's position in
            // 医師List becomes the doctor number. The loop only overwrites existing slots and never
            // adds any, so the list must already have at least as many slots as there are doctors.
            var 医師番号 = 0;
            foreach (var 医師 in 調剤報酬明細.医師List)
            {
                保険医List[医師番号] = new Cレセプト共通Record.保険医(Record) { 氏名 = 医師.氏名 };
                ++医師番号;
            }
            // Slots after the last doctor are set to null, so no names are left over from an
            // earlier calculation.
            for (; 医師番号 < 保険医List.Count; 医師番号++)
            {
                保険医List[医師番号] = null;
            }
            麻薬免許番号 = 調剤報酬明細.Get麻薬免許番号();
            // 調剤録番号等には患者番号を記録し、返戻ファイルから患者を引けるようにする
            調剤録番号等 = 調剤報酬明細.患者?.ID.ToString();
            カタカナ_氏名 = 調剤報酬明細.患者フリガナ;
            Record.関連データ = new Cレセプト共通Record.C関連データ(調剤報酬明細);

            // Each insurer entry replaces 保険者 with a new model, so if several insurer entries
            // appear, the last one is kept.
            foreach (var 公的負担 in 調剤報酬明細.Get公的負担List())
            {
                if (公的負担 is I保険者 保険)
                {
                    var model = new C保険者Model(new C保険者Record(), this);
                    保険者 = model;
                    model.Calc保険者(保険, 調剤報酬明細);
                    // 被保険者証の枝番は保険者レコードに欄がないため、資格確認レコードで記録する
                    if (!string.IsNullOrEmpty(保険.枝番))
                    {
                        資格確認List.AddNew().Calc資格確認(保険);
                    }
                }
                else if (公的負担 is I公費 公費)
                {
                    公費List.AddNew().Calc公費(公費, 調剤報酬明細);
                }
            }
            // 高額療養費の現物給付で保険者レコードに一部負担金を記録したときに窓口負担額レコードを付ける
            if (保険者 != null && 保険者.一部負担金.HasValue)
            {
                // Added only when the insurer model has a value in 一部負担金 after Calc保険者 has run.
                // With no insurer, no 窓口負担額 record is made.
                窓口負担額List.AddNew().Calc窓口負担額(調剤報酬明細);
            }

            // Prescriptions are turned into 処方基本 records in the order of 処方List.
            foreach (var 処方 in 調剤報酬明細.処方List)
            {
                // 同じ処方欄にまとめられた処方は、まとめた先の処方基本レコードに含まれる
                if (!処方.医薬品List_同一処方欄にまとめられるものを含む.Any())
                {
                    // A prescription with no drugs, counting ones merged into the same
                    // prescription column, gets no record of its own.
                    continue;
                }
                処方List.AddNew().Calc処方(処方, 調剤報酬明細);
            }

            // Abstract records from all receptions go into one list, reception by reception, in
            // reception order.
            foreach (var 受付 in 調剤報酬明細.処方せん受付List)
            {
                foreach (var 摘要 in 受付.摘要List)
                {
                    摘要List.AddNew().Calc摘要(摘要);
                }
            }

            // Each prescription reception gets one 基本料_薬学管理料 record. Its reception count comes
            // from Get処方せん受付回.
            foreach (var 受付 in 調剤報酬明細.処方せん受付List)
            {
                基本料_薬学管理料List.AddNew().Calc受付(受付, 調剤報酬明細, 調剤報酬明細.Get処方せん受付回(受付));
            }
        }

        #endregion

        #region 履歴管理情報

        /// <summary>
        /// 履歴管理情報レコードのテキストを行ごとに取得・設定します。レコードがなければnullです。
        /// </summary>
        public string 履歴管理情報
        {
            // Each record's ToString is one line, and the lines are joined with CRLF. Null is
            // returned only when the list is empty, so callers can tell "no records" apart from
            // text.
            get
            {
                if (m_履歴管理情報List.Count == 0)
                {
                    return null;
                }
                return string.Join("\r\n", m_履歴管理情報List.Select(model => model.Record.ToString()));
            }
            // The setter always clears first, so null or an empty string removes every history
            // record. Lines are split on CRLF or LF and empty lines are dropped: "A\r\n\r\nB"
            // becomes two records, and the getter then returns "A\r\nB". OnPropertyChanged is
            // raised once, after all records are added.
            set
            {
                m_履歴管理情報List.Clear();
                if (!string.IsNullOrEmpty(value))
                {
                    foreach (var line in value.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        var record = new C履歴管理情報Record();
                        record.SetText(line);
                        m_履歴管理情報List.Add(new C履歴管理情報Model(record, this));
                    }
                }
                OnPropertyChanged();
            }
        }

        #endregion

        #region レコードの項目

        /// <summary>
        /// The receipt number is set by Calc調剤報酬明細 from its caller's argument. Uniqueness is not
        /// checked here.
        /// </summary>
        public int レセプト番号
        {
            get { return Record.レセプト番号; }
            set { Record.レセプト番号 = value; OnPropertyChanged(); }
        }

        public Iレセプト種別 レセプト種別
        {
            get { return Record.レセプト種別; }
            set { Record.レセプト種別 = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The dispensing month is stored as a full DateTime, taken from Get調剤年月 when the receipt
        /// is calculated.
        /// </summary>
        public DateTime 調剤年月
        {
            get { return Record.調剤年月; }
            set { Record.調剤年月 = value; OnPropertyChanged(); }
        }

        public string 氏名
        {
            get { return Record.氏名; }
            set { Record.氏名 = value; OnPropertyChanged(); }
        }

        public 男女区分コード 男女区分
        {
            get { return Record.男女区分; }
            set { Record.男女区分 = value; OnPropertyChanged(); }
        }

        public DateTime 生年月日
        {
            get { return Record.生年月日; }
            set { Record.生年月日 = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Null when the detail gives no benefit ratio.
        /// </summary>
        public int? 給付割合
        {
            get { return Record.給付割合; }
            set { Record.給付割合 = value; OnPropertyChanged(); }
        }

        public Iレセプト特記事項List レセプト特記事項
        {
            get { return Record.レセプト特記事項; }
            set { Record.レセプト特記事項 = value; OnPropertyChanged(); }
        }

        public string 医療機関名称_所在地_コード_都道府県
        {
            get { return Record.医療機関名称_所在地_コード_都道府県; }
            set { Record.医療機関名称_所在地_コード_都道府県 = value; OnPropertyChanged(); }
        }

        public string 医療機関名称_所在地_コード_点数表
        {
            get { return Record.医療機関名称_所在地_コード_点数表; }
            set { Record.医療機関名称_所在地_コード_点数表 = value; OnPropertyChanged(); }
        }

        public string 医療機関名称_所在地_コード_医療機関コード
        {
            get { return Record.医療機関名称_所在地_コード_医療機関コード; }
            set { Record.医療機関名称_所在地_コード_医療機関コード = value; OnPropertyChanged(); }
        }

        public string 医療機関名称_所在地_名称
        {
            get { return Record.医療機関名称_所在地_名称; }
            set { Record.医療機関名称_所在地_名称 = value; OnPropertyChanged(); }
        }

        public string 医療機関名称_所在地_所在地
        {
            get { return Record.医療機関名称_所在地_所在地; }
            set { Record.医療機関名称_所在地_所在地 = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Returns the record's own list, not a copy. Changes made through it raise no
        /// OnPropertyChanged, unlike the setters above.
        /// </summary>
        public IList<Cレセプト共通Record.保険医> 保険医List => Record.保険医List;

        public string 麻薬免許番号
        {
            get { return Record.麻薬免許番号; }
            set { Record.麻薬免許番号 = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Calc調剤報酬明細 stores the patient ID as text here, or null when there is no patient.
        /// </summary>
        public string 調剤録番号等
        {
            get { return Record.調剤録番号等; }
            set { Record.調剤録番号等 = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// There is no setter, so this model never changes the reserve field; it only reports what
        /// the record holds.
        /// </summary>
        public string 予備
        {
            get { return Record.予備; }
        }

        /// <summary>
        /// The search number is never set by Calc調剤報酬明細. It keeps whatever the record already held,
        /// or whatever is written here later.
        /// </summary>
        public string 検索番号
        {
            get { return Record.検索番号; }
            set { Record.検索番号 = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Nullable, so a record with no spec month information can be represented. Calc調剤報酬明細
        /// leaves it untouched.
        /// </summary>
        public DateTime? 記録条件仕様年月情報
        {
            get { return Record.記録条件仕様年月情報; }
            set { Record.記録条件仕様年月情報 = value; OnPropertyChanged(); }
        }

        public string 請求情報
        {
            get { return Record.請求情報; }
            set { Record.請求情報 = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Nullable: a receipt without a partial payment category keeps null. It is not filled in
        /// by Calc調剤報酬明細.
        /// </summary>
        public 一部負担金区分コード? 一部負担金区分
        {
            get { return Record.一部負担金区分; }
            set { Record.一部負担金区分 = value; OnPropertyChanged(); }
        }

        public string カタカナ_氏名
        {
            get { return Record.カタカナ_氏名; }
            set { Record.カタカナ_氏名 = value; OnPropertyChanged(); }
        }

        #endregion
    }
}
