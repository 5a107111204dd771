/*
 * Root model of one claim or return file. It holds no record of its own and keeps each kind of
 * top-level child in its own slot, in file order: YK, HY, RC, RE, GO, HG. Each slot learns its
 * position from a function that adds up the record counts of the slots before it. When a file is
 * read, Add passes each record to CreateChild, which either fills a slot or hands the record to
 * the last claim. BuildRecords instead clears every slot and builds a file for one submission
 * destination: it groups receptions into statements, writes YK, numbers one claim per statement
 * from 1, and then adds GO with the totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;

namespace RPPMAN.Records
{
    /// <summary>
    /// 請求ファイル（RECEIPTY.CYO）または返戻ファイル1本分のレコードを管理するモデルです。レコード自身は持ちません。
    /// 子は 薬局情報（YK）、返戻薬局（HY）、レコード管理情報（RC）、レセプト（RE とその下）、調剤報酬請求書（GO）、返戻合計（HG）の順に並びます。
    /// </summary>
    public class ReceptFileModel : ReceptModelBase
    {
        /// <summary>
        /// レコードのモデルが比べる改定の名前です
        /// </summary>
        internal static class 改定
        {
            /// <summary>
            /// 令和4年10月1日の改定
            /// </summary>
            internal const Enums.改定 Ｒ04_10_1改定 = Enums.改定.R04_10;
        }

        /// <summary>
        /// Slots hold the children. The file model reaches its children only through them.
        /// </summary>
        private readonly C薬局情報Property m_薬局情報;
        private readonly ReceptModelProperty<I返戻薬局Model, ReceptFileModel> m_返戻薬局;
        private readonly ReceptModelList<Cレコード管理情報Model, ReceptFileModel> m_レコード管理情報List;
        private readonly Cレセプト共通List m_レセプトList;
        private readonly C調剤報酬請求書Property m_調剤報酬請求書;
        private readonly ReceptModelProperty<I返戻合計Model, ReceptFileModel> m_返戻合計;

        public ReceptFileModel() : base(null, null)
        {
            // The offset lambdas run each time they are called, so positions follow current
            // counts. If YK counts 1 record and HY counts 0, the RC list starts at 1 and RE starts
            // at 1 plus the RC count.
            m_薬局情報 = new C薬局情報Property(this, nameof(薬局情報), () => 0);
            m_返戻薬局 = new ReceptModelProperty<I返戻薬局Model, ReceptFileModel>(this, nameof(返戻薬局),
                () => m_薬局情報.RecordCount);
            m_レコード管理情報List = new ReceptModelList<Cレコード管理情報Model, ReceptFileModel>(this,
                () => new Cレコード管理情報Model(new Cレコード管理情報Record(), this),
                () => m_薬局情報.RecordCount + m_返戻薬局.RecordCount);
            m_レセプトList = new Cレセプト共通List(this,
                () => new Cレセプト共通Model(new Cレセプト共通Record(), this),
                () => m_薬局情報.RecordCount + m_返戻薬局.RecordCount + m_レコード管理情報List.RecordCount);
            m_調剤報酬請求書 = new C調剤報酬請求書Property(this, nameof(調剤報酬請求書),
                () => m_薬局情報.RecordCount + m_返戻薬局.RecordCount + m_レコード管理情報List.RecordCount + m_レセプトList.RecordCount);
            // HG comes last, so its offset adds up the counts of all five slots before it.
            m_返戻合計 = new ReceptModelProperty<I返戻合計Model, ReceptFileModel>(this, nameof(返戻合計),
                () => m_薬局情報.RecordCount + m_返戻薬局.RecordCount + m_レコード管理情報List.RecordCount + m_レセプトList.RecordCount
                    + m_調剤報酬請求書.RecordCount);
        }

        /// <summary>
        /// 薬局情報（YK）
        /// </summary>
        public I薬局情報Model 薬局情報
        {
            get { return m_薬局情報.Value; }
            set { m_薬局情報.Value = value; }
        }

        /// <summary>
        /// 返戻薬局（HY）
        /// </summary>
        public I返戻薬局Model 返戻薬局
        {
            get { return m_返戻薬局.Value; }
            set { m_返戻薬局.Value = value; }
        }

        /// <summary>
        /// レセプトのリスト
        /// </summary>
        public Cレセプト共通List レセプトList
        {
            get { return m_レセプトList; }
        }

        /// <summary>
        /// 調剤報酬請求書（GO）
        /// </summary>
        public I調剤報酬請求書Model 調剤報酬請求書
        {
            get { return m_調剤報酬請求書.Value; }
            set { m_調剤報酬請求書.Value = value; }
        }

        /// <summary>
        /// 返戻合計（HG）
        /// </summary>
        public I返戻合計Model 返戻合計
        {
            get { return m_返戻合計.Value; }
            set { m_返戻合計.Value = value; }
        }

        /// <summary>
        /// Empty slots are skipped. This order must match the offset chain set up in the
        /// constructor.
        /// </summary>
        protected override IEnumerable<IReceptModelBase> GetChildrenEnumerable()
        {
            if (m_薬局情報.Value != null)
            { yield return m_薬局情報.Value; }
            if (m_返戻薬局.Value != null)
            { yield return m_返戻薬局.Value; }
            foreach (var child in m_レコード管理情報List)
            { yield return child; }
            foreach (Iレセプト共通Model child in m_レセプトList)
            { yield return child; }
            if (m_調剤報酬請求書.Value != null)
            { yield return m_調剤報酬請求書.Value; }
            if (m_返戻合計.Value != null)
            { yield return m_返戻合計.Value; }
        }

        /// <summary>
        /// Single slots are cleared through their property setters, and the two lists are emptied.
        /// </summary>
        public override void ClearChildren()
        {
            薬局情報 = null;
            返戻薬局 = null;
            m_レコード管理情報List.Clear();
            m_レセプトList.Clear();
            調剤報酬請求書 = null;
            返戻合計 = null;
        }

        /// <summary>
        /// ファイルの先頭・末尾のレコードとレセプト共通レコードはこのモデルの子に、それ以外は最後のレセプトの下に置きます
        /// </summary>
        public override IReceptModelBase CreateChild(IReceptRecord record)
        {
            // YK, HY, GO and HG replace whatever their slot held, while RC and RE records are
            // appended to their lists.
            switch (record)
            {
            case I薬局情報Record r:
                var 薬局 = new C薬局情報Model(r, this);
                薬局情報 = 薬局;
                return 薬局;
            case I返戻薬局Record r:
                var 返戻 = new C返戻薬局Model(r, this);
                返戻薬局 = 返戻;
                return 返戻;
            case Cレコード管理情報Record r:
                var 管理情報 = new Cレコード管理情報Model(r, this);
                m_レコード管理情報List.Add(管理情報);
                return 管理情報;
            case Iレセプト共通Record r:
                var レセプト = new Cレセプト共通Model(r, this);
                m_レセプトList.Add(レセプト);
                return レセプト;
            case I調剤報酬請求書Record r:
                var 請求書 = new C調剤報酬請求書Model(r, this);
                調剤報酬請求書 = 請求書;
                return 請求書;
            case I返戻合計Record r:
                var 合計 = new C返戻合計Model(r, this);
                返戻合計 = 合計;
                return 合計;
            }
            // Any other record goes to the last claim added, so such records must follow their RE
            // record in file order. A record that arrives before any claim goes to the base
            // implementation.
            var last = m_レセプトList.LastOrDefault() as ReceptModelBase;
            if (last != null)
            {
                return last.CreateChild(record);
            }
            return base.CreateChild(record);
        }

        /// <summary>
        /// Slots are compared by reference, and every slot is checked, not just the first one that
        /// matches.
        /// </summary>
        public override void RemoveChild(IReceptModelBase child)
        {
            if (child == m_薬局情報.Value)
            { 薬局情報 = null; }
            if (child == m_返戻薬局.Value)
            { 返戻薬局 = null; }
            if (child is Cレコード管理情報Model 管理情報)
            { m_レコード管理情報List.Remove(管理情報); }
            if (child is Iレセプト共通Model レセプト)
            { m_レセプトList.Remove(レセプト); }
            if (child == m_調剤報酬請求書.Value)
            { 調剤報酬請求書 = null; }
            if (child == m_返戻合計.Value)
            { 返戻合計 = null; }
        }

        /// <summary>
        /// ファイルから読んだ順にレコードを追加します
        /// </summary>
        public void Add(ReceptRecord record)
        {
            // The created model is not returned; GetRecordNode finds it later.
            CreateChild(record);
        }

        /// <summary>
        /// 指定したレコードを管理するモデルを取得します。ないときはnullです。
        /// </summary>
        public ReceptModelBase GetRecordNode(IReceptRecord record)
        {
            return FindModel(record);
        }

        /// <summary>
        /// 1か月分のモデルセットから、指定した審査支払機関へ提出するレセプトのレコードを作ります。
        /// 請求年月を渡さないときは、受付の調剤年月から決めます。
        /// </summary>
        internal void BuildRecords(ModelSetForCalc modelset, 審査支払機関コード 提出先, ReceptFileSet.ProgressCallbackFunc callback, DateTime? 請求年月 = null)
        {
            // Clearing first keeps a rebuild from appending to records built earlier.
            ClearChildren();
            // Statements are grouped over all patients first, and only those whose Get提出先 equals
            // 提出先 are kept.
            var 明細List = Get調剤報酬明細List(modelset, callback)
                .Where(明細 => 明細.Get提出先() == 提出先)
                .ToList();
            // The statements' own ordering fixes the claim order, and so the claim numbers.
            明細List.Sort();

            // YK fields come from the settings singleton; only the destination and 請求年月 come from
            // the arguments.
            var config = RPPCFG.Instance;
            var 薬局 = new C薬局情報Model(new C薬局情報Record(), this);
            薬局情報 = 薬局;
            薬局.審査支払機関 = 提出先;
            薬局.都道府県 = config.都道府県;
            薬局.薬局コード = Get薬局コード(config.YkkCode);
            薬局.薬局連絡先名称 = config.YkkName;
            薬局.電話番号 = config.YTel;
            // Without an explicit month, the first reception found decides the month.
            薬局.請求年月 = 請求年月 ?? Get調剤年月(modelset);

            // Claim numbers start at 1 in sorted order. After the first claim the callback
            // receives (1, N), where N is the number of statements.
            var レセプト番号 = 1;
            foreach (var 明細 in 明細List)
            {
                レセプトList.AddNew().Calc調剤報酬明細(明細, レセプト番号);
                ++レセプト番号;
                callback?.Invoke(レセプト番号 - 1, 明細List.Count);
            }

            // GO is built after the claims because its totals are read from them.
            var 請求書 = new C調剤報酬請求書Model(new C調剤報酬請求書Record(), this);
            調剤報酬請求書 = 請求書;
            // 総件数は保険者・公費レコードの数、総合計点数は各レセプトの最初の負担者の合計点数の和
            foreach (Iレセプト共通Model レセプト in レセプトList)
            {
                var 最初 = true;
                // For a claim with an insurer at 1200 points and one public payer at 1200, 総件数
                // rises by 2 and 総合計点数 by 1200. For a claim with no insurer, the first public
                // payer's points are added.
                foreach (var 点数 in GetReceptPoints(レセプト))
                {
                    ++請求書.総件数;
                    if (最初)
                    {
                        請求書.総合計点数 += 点数;
                        最初 = false;
                    }
                }
            }
        }

        /// <summary>
        /// The insurer is yielded before the public payers, and BuildRecords relies on that order
        /// for its "first" points.
        /// </summary>
        private static IEnumerable<int> GetReceptPoints(Iレセプト共通Model レセプト)
        {
            if (レセプト.保険者 != null)
            {
                yield return レセプト.保険者.合計点数;
            }
            foreach (I公費Model 公費 in レセプト.公費List)
            {
                yield return 公費.合計点数;
            }
        }

        /// <summary>
        /// 患者ごとに、受付を医療機関と負担者（保険・公費）の組み合わせが同じもの同士で調剤報酬明細にまとめます。受付は調剤日の順に入ります。
        /// </summary>
        internal static List<I調剤報酬明細> Get調剤報酬明細List(ModelSet modelset, ReceptFileSet.ProgressCallbackFunc callback)
        {
            var result = new List<I調剤報酬明細>();
            var n = 0;
            foreach (var 患者 in modelset.患者List)
            {
                // Each patient gets a fresh list, so a statement never mixes patients.
                var list = new List<I調剤報酬明細>();
                foreach (var 受付 in 患者.Children)
                {
                    var 公的負担List = ((ModelInterfaces.点数計算.I受付点数計算Base)受付.全点数計算).公的負担List;
                    // A reception joins a statement whose first reception has the same medical
                    // institution and a payer list that compares Equal to its own.
                    var 明細 = list.FirstOrDefault(item =>
                        item.処方せん受付List.First().Is同一医療機関(受付) &&
                        Equals(((ModelInterfaces.点数計算.I受付点数計算Base)item.処方せん受付List.First().全点数計算).公的負担List, 公的負担List));
                    if (明細 == null)
                    {
                        // A new statement is loaded with the patient and the institution of the
                        // reception's first prescription, or null if it has none.
                        明細 = modelset.Create調剤報酬明細();
                        明細.Load(患者, 受付.Children.FirstOrDefault()?.医療機関);
                        list.Add(明細);
                    }
                    明細.Add(受付);
                }
                result.AddRange(list);
                ++n;
                // Progress is reported once per patient, after all of that patient's receptions
                // are placed.
                callback?.Invoke(n, modelset.患者List.Count);
            }
            return result;
        }

        private static DateTime Get調剤年月(ModelSet modelset)
        {
            foreach (var 患者 in modelset.患者List)
            {
                foreach (var 受付 in 患者.Children)
                {
                    // Returns the first day of the month of the first reception found: a
                    // dispensing date on the 17th gives the 1st of that month.
                    return new DateTime(受付.調剤日.Year, 受付.調剤日.Month, 1);
                }
            }
            // With no receptions at all, the month is DateTime.MinValue.
            return DateTime.MinValue;
        }

        /// <summary>
        /// 設定の薬局コードから数字だけを取り出します（「12,3456,7」のような区切りを許す）
        /// </summary>
        private static int Get薬局コード(string ykkcode)
        {
            if (string.IsNullOrEmpty(ykkcode))
            {
                return 0;
            }
            // Only digits are kept, so "12,3456,7" gives 1234567. Text with no digits gives 0.
            // More digits than fit in an int make int.Parse throw OverflowException.
            var digits = new string(ykkcode.Where(char.IsDigit).ToArray());
            return digits.Length == 0 ? 0 : int.Parse(digits);
        }

        /// <summary>
        /// レコード管理情報（RC）レコードのモデル。項目は管理情報だけで、子を持ちません。
        /// </summary>
        public class Cレコード管理情報Model : ReceptModelBase<Cレコード管理情報Record, ReceptFileModel>
        {
            /// <summary>
            /// The model attaches directly to the file model, since RC records sit at file level.
            /// </summary>
            public Cレコード管理情報Model(Cレコード管理情報Record data, ReceptFileModel parent) : base(data, parent)
            {
            }
        }
    }
}
