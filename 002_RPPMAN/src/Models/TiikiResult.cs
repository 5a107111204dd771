/*
 * Builds a pharmacy's yearly achievement report from the receipts held in a DASNModel. Calc walks
 * every receipt once. Receipts not excluded by Is調剤基本料判定から除外 go into a MedList, which counts them
 * per medname and sorts the groups by count. Each receipt is also tested separately against ten
 * criteria, and every hit raises a private counter. ToString and WriteCSV then read those counters
 * and the MedList to print the same report as text or CSV, deriving each required count from the
 * receipt total scaled per 10,000 receipts. Calc must run before either output method, since it
 * alone sets the model and fills the totals.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using System;
using System.Text;


namespace RPPMAN.Models
{

    //===========================================================================
    // 実績報告書
    //===========================================================================
    internal class TiikiResult : DASNResult
    {
        //===========================================================================
        // プロパティ
        //===========================================================================

        override internal float PAGE_WIDTH { get { return 960.0f; } }

        //===========================================================================
        // メソッド
        //===========================================================================

        /// <summary>
        /// 計算
        /// </summary>
        internal override void Calc(DASNModel model)
        {
            // Kept so ToString and WriteCSV can print the period. Both dereference it, so calling
            // them before Calc throws a NullReferenceException.
            m_model = model;
            // Everything is reset before counting, so a second Calc on the same object replaces
            // the previous results rather than adding to them.
            m_data.Clear();
            在宅患者訪問薬剤管理指導料等の実績回数 = 0;
            居宅療養管理指導等の実績回数 = 0;
            服薬情報等提供料等の実績回数 = 0;
            時間外加算等の実績回数 = 0;
            麻薬の実績回数 = 0;
            重複相互の実績回数 = 0;
            かかりつけの実績回数 = 0;
            外来服薬支援料１の実績回数 = 0;
            服用薬剤調整支援料の実績回数 = 0;
            在宅1人の実績回数 = 0;
            // Each receipt is tested by every criterion independently, so one receipt can raise
            // several counters. A receipt left out of m_data can still count toward the criteria.
            foreach (DASNModel.DASNItem item in model.List)
            {
                //基本料判定用の集計サイクルにいたら集計
                if (! item.Is調剤基本料判定から除外())
                {
                    // The receipt is grouped under its medname. Only these receipts make up the
                    // total used for the concentration rate and for the required counts.
                    m_data.Add(item);
                }

                //様式 87 の３の２
                if (Is在宅患者訪問薬剤管理指導料等(item))
                {
                    // Part ア of item (2); 在宅患者に対する指導実績回数 adds it to イ.
                    this.在宅患者訪問薬剤管理指導料等の実績回数 += 1;
                }

                // Part イ. Unlike the code-list checks, this test asks the receipt for counts of
                // three 薬学管理料Types.
                if (Is居宅療養管理指導等(item))
                {
                    this.居宅療養管理指導等の実績回数 += 1;
                }

                // This counter is reported twice: as the yearly count in (4) and against the
                // per-10,000 requirement in (8).
                if (Is服薬情報等提供料等(item))
                {
                    this.服薬情報等提供料等の実績回数 += 1;
                }

                if (Is時間外加算等(item))
                {
                    this.時間外加算等の実績回数 += 1;
                }

                if (Is麻薬(item))
                {
                    this.麻薬の実績回数 += 1;
                }

                if (Is重複相互(item))
                {
                    this.重複相互の実績回数 += 1;
                }

                if (Isかかりつけ(item))
                {
                    this.かかりつけの実績回数 += 1;
                }

                if (Is外来服薬支援料１(item))
                {
                    this.外来服薬支援料１の実績回数 += 1;
                }

                if (Is服用薬剤調整支援料(item))
                {
                    this.服用薬剤調整支援料の実績回数 += 1;
                }

                // Overlaps the first counter, because codes 440000810, 440001910, 440002110 and
                // 440005710 raise both this counter and 在宅患者訪問薬剤管理指導料等.
                if (Is在宅1人(item))
                {
                    this.在宅1人の実績回数 += 1;
                }
            }
            // Sorting here, after the last Add, is what makes TopCount, TopName, TopRate and the
            // MedList listings reflect this run.
            m_data.Sort();
        }

        public override string ToString()
        {
            // The {0,5} and {1,7:####0.0} alignments keep the numbers in fixed-width columns under
            // the labels.
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("期間：{0}\n", m_model.GetTermString());
            sb.Append("\n");

            sb.Append("様式 87 の３\n");
            sb.Append("８ 全処方箋の受付回数並びに主たる保険医療機関に係るものの回数及びその割合\n");
            sb.AppendFormat("・受付回数：                       {0,5}回\n", m_data.TotalCount());
            sb.AppendFormat("・主たる医療機関の処方箋受付回数： {0,5}回 ({1})\n", m_data.TopCount(), m_data.TopName());
            // The ##0.00% format multiplies by 100, so a TopRate of 0.25 prints as 25.00%.
            sb.AppendFormat("・集中率（％）：                   {0,6:##0.00%}\n", m_data.TopRate());
            sb.Append("\n");

            sb.Append("様式 87 の３の２\n");
            sb.Append("２ 各基準の実績回数等（地域支援体制加算１又は２の届出薬局が記載すること。）\n");
            // The licence number comes from configuration, not from the receipts.
            sb.AppendFormat("(1)麻薬小売業者免許の取得（免許証の番号を記載）：{0}\n", RPPCFG.Instance.Mayaku);
            sb.AppendFormat("(2)在宅患者に対する薬学的管理及び指導の実績（保険薬局当たり 24 回以上／年）（ア＋イ＋ウ＋エ）：{0,5}\n", 在宅患者に対する指導実績回数());
            sb.AppendFormat(" ア 在宅患者訪問薬剤管理指導料等の算定実績：　　　　　　　　　　　　　　　　　　　　　　　　　 {0,5}\n", 在宅患者訪問薬剤管理指導料等の実績回数);
            sb.AppendFormat(" イ 居宅療養管理指導費及び介護予防居宅療養管理指導費（介護保険）の算定実績：                   {0,5}\n", 居宅療養管理指導等の実績回数);
            sb.AppendFormat("(4)服薬情報等提供料等（保険薬局あたり 12 回以上／年）:                                         {0,5}\n", 服薬情報等提供料等の実績回数);
            sb.Append("\n");

            sb.Append("３及び４ 各基準の実績回数等（地域支援体制加算２の届出薬局が記載すること。）\n");
            sb.AppendFormat("３ 保険薬局における直近１年間の処方箋受付回数（①）: {0,5}\n", m_data.TotalCount());
            sb.AppendFormat("４ 各基準の実績回数                                                                       必要回数 実績回数\n");
            // Each row starts with the 判定 mark, followed by the required and actual counts. The
            // mark is a 〇 or a full-width space, so the row keeps its width either way. With
            // 12,345 receipts the required count on this row is 493.8.
            sb.AppendFormat("{0} (1)時間外等加算及び夜間・休日等加算（400 回／受付回数１万回）：                         {1,7:####0.0}    {2,5}\n", 時間外加算等の判定(), 時間外加算等の必要回数(), 時間外加算等の実績回数);
            sb.AppendFormat("{0} (2)麻薬の調剤回数（10 回／受付回数１万回） ：                                           {1,7:####0.0}    {2,5}\n", 麻薬の判定(), 麻薬の必要回数(), 麻薬の実績回数);
            sb.AppendFormat("{0} (3)重複投薬・相互作用等防止加算等（40 回／受付回数１万回）：                            {1,7:####0.0}    {2,5}\n", 重複相互の判定(), 重複相互の必要回数(), 重複相互の実績回数);
            sb.AppendFormat("{0} (4)かかりつけ薬剤師指導料及びかかりつけ薬剤師包管理料（40 回／受付回数１万回）：        {1,7:####0.0}    {2,5}\n", かかりつけの判定(), かかりつけの必要回数(), かかりつけの実績回数);
            sb.AppendFormat("{0} (5)外来服薬支援料１（12 回／受付回数１万回）：                                          {1,7:####0.0}    {2,5}\n", 外来服薬支援料１の判定(), 外来服薬支援料１の必要回数(), 外来服薬支援料１の実績回数);
            sb.AppendFormat("{0} (6)服用薬剤調整支援料（１回／受付回数１万回）：                                         {1,7:####0.0}    {2,5}\n", 服用薬剤調整支援料の判定(), 服用薬剤調整支援料の必要回数(), 服用薬剤調整支援料の実績回数);
            sb.AppendFormat("{0} (7)単一建物診療患者が１人の場合の在宅患者訪問薬剤管理指導料等（24 回／受付回数１万回）：{1,7:####0.0}    {2,5}\n", 在宅1人の判定(), 在宅1人の必要回数(), 在宅1人の実績回数);
            sb.AppendFormat("{0} (8)服薬情報等提供料等（60 回／受付回数１万回）：                                        {1,7:####0.0}    {2,5}\n", 服薬情報等提供料等の判定(), 服薬情報等提供料等の必要回数(), 服薬情報等提供料等の実績回数);
            return sb.ToString();
        }

        /// <summary>
        /// Writes the same figures as ToString, one label and value per row. NextRow closes each
        /// row, and an extra NextRow leaves a blank row between sections.
        /// </summary>
        internal override void WriteCSV(CSV csv)
        {
            csv.Add("期間"); csv.Add(m_model.GetTermString());
            csv.NextRow();
            csv.NextRow();

            csv.Add("様式 87 の３");
            csv.NextRow();
            csv.Add("８ 全処方箋の受付回数並びに主たる保険医療機関に係るものの回数及びその割合");
            csv.NextRow();
            csv.Add("受付回数"); csv.Add(m_data.TotalCount());
            csv.NextRow();
            csv.Add("主たる医療機関の処方箋受付回数"); csv.Add(m_data.TopCount());
            csv.NextRow();
            // Uses the same percentage format as the text report but strips the sign. A rate of
            // 0.05 becomes the cell " 5.00", including its padding space.
            csv.Add("集中率（％）"); csv.Add(string.Format("{0,6:##0.00%}", m_data.TopRate()).Replace("%", ""));
            csv.NextRow();
            csv.NextRow();

            csv.Add("様式 87 の３の２");
            csv.NextRow();
            csv.Add("２ 各基準の実績回数等（地域支援体制加算１又は２の届出薬局が記載すること。）");
            csv.NextRow();
            csv.Add("(1)麻薬小売業者免許の取得（免許証の番号を記載）"); csv.Add(RPPCFG.Instance.Mayaku);
            csv.NextRow();
            csv.Add("(2)在宅患者に対する薬学的管理及び指導の実績（保険薬局当たり 24 回以上／年）（ア＋イ＋ウ＋エ）"); csv.Add(在宅患者に対する指導実績回数());
            csv.NextRow();
            csv.Add("ア 在宅患者訪問薬剤管理指導料、在宅患者緊急訪問薬剤管理指導料及び在宅患者緊急時等共同指導料（医療保険）の算定実績"); csv.Add(在宅患者訪問薬剤管理指導料等の実績回数);
            csv.NextRow();
            csv.Add("イ 居宅療養管理指導費及び介護予防居宅療養管理指導費（介護保険）の算定実績"); csv.Add(居宅療養管理指導等の実績回数);
            csv.NextRow();
            csv.Add("(4)服薬情報等提供料等（保険薬局あたり 12 回以上／年）"); csv.Add(服薬情報等提供料等の実績回数);
            csv.NextRow();
            csv.NextRow();

            csv.Add("３及び４ 各基準の実績回数等（地域支援体制加算２の届出薬局が記載すること。）");
            csv.NextRow();
            csv.Add("３ 保険薬局における直近１年間の処方箋受付回数（①）"); csv.Add(m_data.TotalCount());
            csv.NextRow();
            csv.Add("４ 各基準の実績回数");
            // In the CSV the mark moves to a fourth column after the required and actual counts,
            // unlike the text report, where it leads the row.
            csv.Add("必要回数"); csv.Add("実績回数"); csv.Add("判定");
            csv.NextRow();
            csv.Add("(1)時間外等加算及び夜間・休日等加算（400 回／受付回数１万回）"); csv.Add(時間外加算等の必要回数()); csv.Add(時間外加算等の実績回数); csv.Add(時間外加算等の判定());
            csv.NextRow();
            csv.Add("(2)麻薬の調剤回数（10 回／受付回数１万回）"); csv.Add(麻薬の必要回数()); csv.Add(麻薬の実績回数); csv.Add(麻薬の判定());
            csv.NextRow();
            csv.Add("(3)重複投薬・相互作用等防止加算及び在宅患者重複投薬・相互作用等防止管理料（40 回／受付回数１万回）"); csv.Add(重複相互の必要回数()); csv.Add(重複相互の実績回数); csv.Add(重複相互の判定());
            csv.NextRow();
            csv.Add("(4)かかりつけ薬剤師指導料及びかかりつけ薬剤師包管理料（40 回／受付回数１万回）"); csv.Add(かかりつけの必要回数()); csv.Add(かかりつけの実績回数); csv.Add(かかりつけの判定());
            csv.NextRow();
            csv.Add("(5)外来服薬支援料１（12 回／受付回数１万回）"); csv.Add(外来服薬支援料１の必要回数()); csv.Add(外来服薬支援料１の実績回数); csv.Add(外来服薬支援料１の判定());
            csv.NextRow();
            csv.Add("(6)服用薬剤調整支援料（１回／受付回数１万回）"); csv.Add(服用薬剤調整支援料の必要回数()); csv.Add(服用薬剤調整支援料の実績回数); csv.Add(服用薬剤調整支援料の判定());
            csv.NextRow();
            csv.Add("(7)単一建物診療患者が１人の場合の在宅患者訪問薬剤管理指導料、在宅患者緊急訪問薬剤管理指導料、在宅患者緊急時等共同指導料、介護保険における居宅療養管理指導費及び介護予防居宅療養管理指導費（24 回／受付回数１万回）"); csv.Add(在宅1人の必要回数()); csv.Add(在宅1人の実績回数); csv.Add(在宅1人の判定());
            csv.NextRow();
            csv.Add("(8)服薬情報等提供料等（60 回／受付回数１万回）"); csv.Add(服薬情報等提供料等の必要回数()); csv.Add(服薬情報等提供料等の実績回数); csv.Add(服薬情報等提供料等の判定());
            csv.NextRow();
        }

        //===========================================================================
        // 集計
        //===========================================================================

        private DASNModel m_model;

        // 医薬品リストと集計結果
        private readonly MedList m_data = new MedList();

        /// <summary>
        /// Per-criterion receipt counts. Calc resets each one and raises it at most once per
        /// receipt.
        /// </summary>
        private int 在宅患者訪問薬剤管理指導料等の実績回数 = 0;
        private int 居宅療養管理指導等の実績回数 = 0;
        private int 服薬情報等提供料等の実績回数 = 0;
        private int 時間外加算等の実績回数 = 0;
        private int 麻薬の実績回数 = 0;
        private int 重複相互の実績回数 = 0;
        private int かかりつけの実績回数 = 0;
        private int 外来服薬支援料１の実績回数 = 0;
        private int 服用薬剤調整支援料の実績回数 = 0;
        private int 在宅1人の実績回数 = 0;

        /// <summary>
        /// True when the receipt has an insurer number and any of its 薬学管理料 codes is in this list.
        /// The first match returns, so a receipt counts once however many matching codes it
        /// carries.
        /// </summary>
        private bool Is在宅患者訪問薬剤管理指導料等(DASNModel.DASNItem item)
        {
            // Receipts without an insurer number never count. Every criterion check below starts
            // with this same guard.
            if (string.IsNullOrEmpty(item.受付.保険者番号))
            {
                return false;
            }

            foreach (I薬学管理料 m in item.受付.薬学管理料List)
            {
                switch (m.コード)
                {
                    case 薬学管理料コード._440000810: //在宅患者訪問薬剤管理指導料（１日目）
                    case 薬学管理料コード._440001510: //在宅患者訪問薬剤管理指導料（６日目以降）
                    case 薬学管理料コード._440001910: //在宅患者緊急訪問薬剤管理指導料(１日目)
                    case 薬学管理料コード._440002110: //在宅患者緊急訪問薬剤管理指導料(２日目以降)
                    case 薬学管理料コード._440005710: //単一建物診療患者が１人の場合（在宅患者訪問薬剤管理指導料１，（1）処方箋受付１回につき）
                    case 薬学管理料コード._440005810: //単一建物診療患者が１人の場合（在宅患者訪問薬剤管理指導料２，（1）処方箋受付１回につき）
                    case 薬学管理料コード._440005910: //オンライン在宅 単一建物診療患者が１人の場合（在宅患者訪問薬剤管理指導料２，（1）処方箋受付１回につき）
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks three 薬学管理料Types by count instead of scanning codes; any count above zero is a
        /// hit.
        /// </summary>
        private bool Is居宅療養管理指導等(DASNModel.DASNItem item)
        {
            if (string.IsNullOrEmpty(item.受付.保険者番号))
            {
                return false;
            }

            if (item.受付.Get薬学管理料回数(薬学管理料Types.C11010_10) > 0)
            {
                return true;
            }
            if (item.受付.Get薬学管理料回数(薬学管理料Types.C11100_10) > 0)
            {
                return true;
            }
            if (item.受付.Get薬学管理料回数(薬学管理料Types.C11200_10) > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same early-return code-list scan as the home-visit check. A receipt counts once even
        /// with several listed codes.
        /// </summary>
        private bool Is服薬情報等提供料等(DASNModel.DASNItem item)
        {
            if (string.IsNullOrEmpty(item.受付.保険者番号))
            {
                return false;
            }

            foreach (I薬学管理料 m in item.受付.薬学管理料List)
            {
                switch (m.コード)
                {
                    case 薬学管理料コード._440000470: //服薬情報等提供料１
                    case 薬学管理料コード._440003210: //薬剤服用歴等の情報提供料（処方箋１枚につき １　算定した以外の場合）
                    case 薬学管理料コード._440006310: //薬剤服用歴等の情報提供料（月１回に限り）（基本）（残薬解消内容を含む）
                    case 薬学管理料コード._440006410: //薬剤服用歴等の情報提供料（月１回に限り）（基本以外）（残薬解消内容を含む）
                    case 薬学管理料コード._440008670: //(20)服薬情報等提供料１ロ（２以上）
                    case 薬学管理料コード._440008870: //(21)服薬情報等提供料１ハ（３以上）
                    case 薬学管理料コード._440009370: //(20)服薬情報等提供料１（２以上）
                    case 薬学管理料コード._440009510: //(21)服薬情報等提供料１（３以上）
                    case 薬学管理料コード._440011070: //(20)服薬情報等提供料１ロ（２以上）（オンライン・投薬）
                    case 薬学管理料コード._440011370: //(21)服薬情報等提供料１ハ（３以上）（オンライン・投薬）
                    case 薬学管理料コード._440011410: //(22)服薬情報等提供料２（２以上）（オンライン・投薬）
                    case 薬学管理料コード._440012170: //(21)服薬情報等提供料１（３以上）（オンライン・投薬）
                    case 薬学管理料コード._440012570: //(21)服薬情報等提供料１（３以上）（オンライン・投薬）
                    case 薬学管理料コード._440013810: //服薬情報等提供料２（２以上）②
                    case 薬学管理料コード._440013910: //服薬情報等提供料２（３以上）②
                    case 薬学管理料コード._440014210: //服薬情報等提供料２（２以上）（オンライン・投薬）
                    case 薬学管理料コード._440016810: //(21)服薬情報等提供料１（２以上）（自動調剤）
                    case 薬学管理料コード._440016870: //(22)服薬情報等提供料１（３以上）（自動調剤）
                    case 薬学管理料コード._440017270: //(21)服薬情報等提供料１（３以上）（オンライン・投薬）（自動調剤）
                    case 薬学管理料コード._440017670: //服薬情報等提供料２（３以上）（オンライン・投薬）（自動調剤）
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A receipt counts when its time class is 休日, or when the class lies between 時間外準夜 and
        /// 夜間深夜 inclusive.
        /// </summary>
        private bool Is時間外加算等(DASNModel.DASNItem item)
        {
            if (string.IsNullOrEmpty(item.受付.保険者番号))
            {
                return false;
            }

            時間加算区分コード cd = item.受付.受付時間区分;
            // The range test depends on the numeric order of 時間加算区分コード, so reordering or inserting
            // members would change which classes count.
            if ((cd == 時間加算区分コード.休日) ||
                ((時間加算区分コード.時間外準夜 <= cd) && (cd <= 時間加算区分コード.夜間深夜)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Scans every medicine on the receipt; one medicine whose 麻毒覚向 is code _1 is enough.
        /// </summary>
        private bool Is麻薬(DASNModel.DASNItem item)
        {
            if (string.IsNullOrEmpty(item.受付.保険者番号))
            {
                return false;
            }

            foreach (I医薬品 m in item.受付.Get全医薬品())
            {
                if (m.麻毒覚向 == 麻毒覚向コード._1)
                { //麻薬
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A receipt counts once when any of its codes is in this list. Matching is by exact enum
        /// value.
        /// </summary>
        private bool Is重複相互(DASNModel.DASNItem item)
        {
            if (string.IsNullOrEmpty(item.受付.保険者番号))
            {
                return false;
            }

            foreach (I薬学管理料 m in item.受付.薬学管理料List)
            {
                switch (m.コード)
                {
                    case 薬学管理料コード._440000370: //外来服薬支援料１ロ
                    case 薬学管理料コード._440001270: //外来服薬支援料２ロ
                    case 薬学管理料コード._440002670: //(1)重複投薬・相互作用等防止加算４剤以上同一成分・３剤以上二重投与
                    case 薬学管理料コード._440002770: //(1)重複投薬・相互作用等防止加算４剤以上同一成分・４剤以上二重投与
                    case 薬学管理料コード._440003970: //在宅患者重複投薬・相互作用等防止管理料２剤・３剤
                    case 薬学管理料コード._440004270: //在宅患者重複投薬・相互作用等防止管理料4剤以上
                    case 薬学管理料コード._440004610: //かかりつけ薬剤師包括管理料１
                    case 薬学管理料コード._440005170: //重複投薬・相互作用等防止加算７日以内
                    case 薬学管理料コード._440005270: //重複投薬・相互作用等防止加算
                    case 薬学管理料コード._440005470: //重複投薬・相互作用等防止管理料
                    case 薬学管理料コード._440005570: //在宅患者重複投薬・相互作用等防止管理料
                    case 薬学管理料コード._440006510: //後発医薬品調剤体制加算（後発医薬品調剤体制加算１（８５％以上））
                    case 薬学管理料コード._440006610: //後発医薬品調剤体制加算（後発医薬品調剤体制加算２（９０％以上））
                    case 薬学管理料コード._440010770: //重複投薬・相互作用等防止加算（（オンライン・投薬）
                    case 薬学管理料コード._440010870: //重複投薬・相互作用等防止加算７日以内（オンライン・投薬）
                    case 薬学管理料コード._440011470: //重複投薬・相互作用等防止管理料①（オンライン・投薬）
                    case 薬学管理料コード._440011570: //在宅患者重複投薬・相互作用等防止管理料（オンライン・投薬）
                    case 薬学管理料コード._440015570:
                    case 薬学管理料コード._440015670:
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Four listed codes, including the online-dispensing variants.
        /// </summary>
        private bool Isかかりつけ(DASNModel.DASNItem item)
        {
            if (string.IsNullOrEmpty(item.受付.保険者番号))
            {
                return false;
            }

            foreach (I薬学管理料 m in item.受付.薬学管理料List)
            {
                switch (m.コード)
                {
                    case 薬学管理料コード._440004010: //かかりつけ薬剤師指導料
                    case 薬学管理料コード._440004510: //かかりつけ薬剤師包括管理料２
                    case 薬学管理料コード._440015710: //かかりつけ薬剤師指導料（オンライン・投薬）
                    case 薬学管理料コード._440015810: //かかりつけ薬剤師包括管理料３（オンライン・投薬）
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The default branch only leaves the switch, so the scan continues with the next code.
        /// </summary>
        private bool Is外来服薬支援料１(DASNModel.DASNItem item)
        {
            if (string.IsNullOrEmpty(item.受付.保険者番号))
            {
                return false;
            }

            foreach (I薬学管理料 m in item.受付.薬学管理料List)
            {
                switch (m.コード)
                {
                    case 薬学管理料コード._440001810: //外来服薬支援料１イ
                    case 薬学管理料コード._440013510: //外来服薬支援料１①（オンライン・投薬）
                        return true;

                    default:
                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// Codes 440009510, 440013810 and 440013910 also appear in the 服薬情報等提供料等 list, so a receipt
        /// carrying them raises both counters.
        /// </summary>
        private bool Is服用薬剤調整支援料(DASNModel.DASNItem item)
        {
            if (string.IsNullOrEmpty(item.受付.保険者番号))
            {
                return false;
            }

            foreach (I薬学管理料 m in item.受付.薬学管理料List)
            {
                switch (m.コード)
                {
                    case 薬学管理料コード._440005610: //服用薬剤調整支援料
                    case 薬学管理料コード._440009410: //服用薬剤調整支援料
                    case 薬学管理料コード._440009510: //服用薬剤調整支援料
                    case 薬学管理料コード._440013910: //服用薬剤調整支援料①（オンライン・投薬）
                    case 薬学管理料コード._440013810: //服用薬剤調整支援料②（オンライン・投薬）
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Matches a subset of the home-visit codes. Failing that, it accepts any count of
        /// 薬学管理料Types.C11010_10, which is also one of the three types the 居宅療養管理指導等 check looks at.
        /// </summary>
        private bool Is在宅1人(DASNModel.DASNItem item)
        {
            if (string.IsNullOrEmpty(item.受付.保険者番号))
            {
                return false;
            }

            foreach (I薬学管理料 m in item.受付.薬学管理料List)
            {
                switch (m.コード)
                {
                    case 薬学管理料コード._440000810: //在宅患者訪問薬剤管理指導料（１日目）
                    case 薬学管理料コード._440001910: //在宅患者緊急訪問薬剤管理指導料(１日目)
                    case 薬学管理料コード._440002110: //在宅患者緊急訪問薬剤管理指導料(２日目以降)
                    case 薬学管理料コード._440005710: //単一建物診療患者が１人の場合（在宅患者訪問薬剤管理指導料１，（1）処方箋受付１回につき）
                        return true;
                }
            }

            if (item.受付.Get薬学管理料回数(薬学管理料Types.C11010_10) > 0)
            {
                return true;
            }


            return false;
        }

        //===========================================================================
        // 計算
        //===========================================================================

        /// <summary>
        /// 全受付回数
        /// </summary>
        private int GetTotalCount()
        {
            // Same value as m_data.TotalCount: the number of receipts added in Calc.
            return m_data.GetTotalCount();
        }

        /// <summary>
        /// 必要回数算出用受付回数
        /// </summary>
        private int 必要回数算出用受付回数()
        {
            // The base never drops below 10,000. So 8,000 receipts are measured as 10,000, while
            // 12,345 receipts stay 12,345.
            return Math.Max(GetTotalCount(), 10000);
        }

        /// <summary>
        /// 在宅患者に対する指導実績
        /// </summary>
        private int 在宅患者に対する指導実績回数()
        {
            // Sum of the ア and イ counters, reported as item (2).
            return 在宅患者訪問薬剤管理指導料等の実績回数 + 居宅療養管理指導等の実績回数;
        }
        /// <summary>
        /// 時間外加算等の判定
        /// </summary>
        private string 時間外加算等の判定()
        {
            // 〇 when the actual count reaches the required one. The comparison is decimal against
            // int, so a requirement of 493.8 needs 494 actual receipts.
            return (時間外加算等の必要回数() <= 時間外加算等の実績回数) ? "〇" : "　";
        }

        /// <summary>
        /// 時間外加算等の必要回数
        /// </summary>
        private decimal 時間外加算等の必要回数()
        {
            // 400 per 10,000 of the base, rounded to one decimal with midpoints away from zero; a
            // base of 12,345 gives 493.8. The decimal cast keeps the division exact.
            return Math.Round((decimal)400 * 必要回数算出用受付回数() / 10000, 1, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 麻薬の判定
        /// </summary>
        private string 麻薬の判定()
        {
            return (麻薬の必要回数() <= 麻薬の実績回数) ? "〇" : "　";
        }

        /// <summary>
        /// 麻薬の必要回数
        /// </summary>
        private decimal 麻薬の必要回数()
        {
            // 10 per 10,000: a base of 12,345 gives 12.345, which rounds to 12.3. At exactly
            // 10,000 the result is 10.0.
            return Math.Round((decimal)10 * 必要回数算出用受付回数() / 10000, 1, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 重複相互の判定
        /// </summary>
        private string 重複相互の判定()
        {
            return (重複相互の必要回数() <= 重複相互の実績回数) ? "〇" : "　";
        }

        /// <summary>
        /// 重複相互の必要回数
        /// </summary>
        private decimal 重複相互の必要回数()
        {
            // 40 per 10,000: a base of 12,345 gives 49.38, which rounds to 49.4.
            return Math.Round((decimal)40 * 必要回数算出用受付回数() / 10000, 1, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// かかりつけの判定
        /// </summary>
        private string かかりつけの判定()
        {
            return (かかりつけの必要回数() <= かかりつけの実績回数) ? "〇" : "　";
        }

        /// <summary>
        /// かかりつけの必要回数
        /// </summary>
        private decimal かかりつけの必要回数()
        {
            // Same 40-per-10,000 rate as 重複相互, so the two required counts are always equal.
            return Math.Round((decimal)40 * 必要回数算出用受付回数() / 10000, 1, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 外来服薬支援料１の判定
        /// </summary>
        private string 外来服薬支援料１の判定()
        {
            return (外来服薬支援料１の必要回数() <= 外来服薬支援料１の実績回数) ? "〇" : "　";
        }

        /// <summary>
        /// 外来服薬支援料１の必要回数
        /// </summary>
        private decimal 外来服薬支援料１の必要回数()
        {
            // 12 per 10,000. A midpoint case such as 10,125 receipts gives 12.15, which rounds
            // away from zero to 12.2.
            return Math.Round((decimal)12 * 必要回数算出用受付回数() / 10000, 1, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 服用薬剤調整支援料の判定
        /// </summary>
        private string 服用薬剤調整支援料の判定()
        {
            return (服用薬剤調整支援料の必要回数() <= 服用薬剤調整支援料の実績回数) ? "〇" : "　";
        }

        /// <summary>
        /// 服用薬剤調整支援料の必要回数
        /// </summary>
        private decimal 服用薬剤調整支援料の必要回数()
        {
            // One per 10,000, written without a multiplier. A base of 12,345 gives 1.2345, which
            // rounds to 1.2, so at least two actual receipts are needed.
            return Math.Round((decimal)必要回数算出用受付回数() / 10000, 1, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 在宅1人の判定
        /// </summary>
        private string 在宅1人の判定()
        {
            return (在宅1人の必要回数() <= 在宅1人の実績回数) ? "〇" : "　";
        }

        /// <summary>
        /// 在宅1人の必要回数
        /// </summary>
        private decimal 在宅1人の必要回数()
        {
            // 24 per 10,000: a base of 10,000 gives 24.0 and a base of 15,000 gives 36.0.
            return Math.Round((decimal)24 * 必要回数算出用受付回数() / 10000, 1, MidpointRounding.AwayFromZero);
        }
        /// <summary>
        /// 服薬情報等提供料等の判定
        /// </summary>
        private string 服薬情報等提供料等の判定()
        {
            return (服薬情報等提供料等の必要回数() <= 服薬情報等提供料等の実績回数) ? "〇" : "　";
        }

        /// <summary>
        /// 服薬情報等提供料等の必要回数
        /// </summary>
        private decimal 服薬情報等提供料等の必要回数()
        {
            // 60 per 10,000, measured on the same counter that item (4) reports as a yearly count.
            // A base of 12,345 gives 74.07, which rounds to 74.1.
            return Math.Round((decimal)60 * 必要回数算出用受付回数() / 10000, 1, MidpointRounding.AwayFromZero);
        }
    }

    /// <summary>
    /// Holds the number of receipts for one medname, plus how many of them had is_kou set.
    /// CompareTo orders entries by Count with the higher count first for ArrayList.Sort, and its
    /// cast throws if given another type. Entries with equal counts have no fixed order, so among
    /// ties the top entry is not settled by name.
    /// </summary>
    internal class StmCount : IComparable
    {
        private string m_medname;

        internal string medname { get { return m_medname; } }

        private int m_count;

        internal int Count { get { return m_count; } }

        private int m_kou_count;

        internal int KouCount { get { return m_kou_count; } }

        internal StmCount(string medname)
        {
            m_medname = medname;
            m_count = 0;
            m_kou_count = 0;
        }

        internal void Inc()
        {
            m_count++;
        }

        internal void IncKou()
        {
            m_kou_count++;
        }

        // ソート用
        public int CompareTo(object obj)
        {
            // 降順
            return ((StmCount)obj).m_count - m_count;
        }
    }

    // 医薬品の受付回数集計リスト
    internal class MedList
    {
        // 医薬品をキーとして、医薬品集計リストを保持
        private readonly System.Collections.Hashtable m_data = new System.Collections.Hashtable();

        // 回数集計値でソートされた集計リスト
        private readonly System.Collections.ArrayList m_sorted = new System.Collections.ArrayList();

        /// <summary>
        /// Running totals of every Add, and of the Adds with is_kou set. They equal the sums of the
        /// per-name counts.
        /// </summary>
        private int m_total = 0;
        private int m_total_kou = 0;

        /// <summary>
        /// Clears the totals, the groups and the sorted view; Calc calls this before adding
        /// receipts.
        /// </summary>
        internal void Clear()
        {
            m_data.Clear();
            m_sorted.Clear();
            m_total = 0;
            m_total_kou = 0;
        }

        internal void Add(DASNModel.DASNItem item)
        {
            // The first receipt for a name creates its entry, and later receipts reuse it. Each
            // Add raises both the entry and the total by one, so every stored entry has a Count of
            // at least one.
            if (!m_data.ContainsKey(item.medname))
            {
                m_data[item.medname] = new StmCount(item.medname);
            }
            StmCount cnt = (StmCount)m_data[item.medname];
            cnt.Inc();
            ++m_total;
            // An is_kou receipt is also counted in the kou tallies, on top of the normal count.
            if (item.is_kou)
            {
                cnt.IncKou();
                ++m_total_kou;
            }
        }

        // 回数の集計値でソート
        internal void Sort()
        {
            // Rebuilds the sorted view from scratch, so repeated calls do not duplicate entries.
            // Adds made after this call are not seen by the top or listing methods until Sort runs
            // again.
            m_sorted.Clear();

            // 集計値をsortedリストに移し替え
            foreach (StmCount it in m_data.Values)
            {
                m_sorted.Add(it);
            }

            // sortedのソート
            m_sorted.Sort();
        }

        // 最大集計値
        internal int TopCount()
        {
            // Reads the first sorted entry, so Sort must have run after the last Add. With no
            // counted items the sorted list is empty and zero is returned.
            if (m_sorted.Count == 0)
            {
                return 0;
            }
            return ((StmCount)m_sorted[0]).Count;
        }

        // 最大集計値の名称
        internal string TopName()
        {
            if (m_sorted.Count == 0)
            {
                return string.Empty;
            }
            // Returns an empty string when nothing was counted.
            return ((StmCount)m_sorted[0]).medname;
        }

        // 全集計値
        internal int TotalCount()
        {
            return m_total;
        }

        // 最大集計値の占める率
        internal double TopRate()
        {
            // Share of the largest group in all counted receipts. With 3,000 of 12,000 it gives
            // 0.25, shown as 25.00%. With zero counted receipts the list is empty and zero is
            // returned.
            if (m_sorted.Count == 0)
            {
                return 0.0;
            }
            return (double)((StmCount)m_sorted[0]).Count / m_total;
        }

        public override string ToString()
        {
            // The default text form uses the DASN5 layout.
            return ToString(DASNTypes.DASN5);
        }

        /// <summary>
        /// Lists the groups in sorted order. DASN1 prints only the count; DASN5 adds each group's
        /// share of the total. Any other type throws ArgumentOutOfRangeException, but only while
        /// there are entries: an empty list returns an empty string for any type.
        /// </summary>
        internal string ToString(DASNTypes type)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (StmCount data in m_sorted)
            {
                switch (type)
                {
                    case DASNTypes.DASN1:
                        sb.AppendFormat(Util.DisplayWidthFormatter, "   {0:-30}", data.medname);
                        sb.AppendFormat(" ････････ {0,4}枚                             \n", data.Count);
                        break;
                    case DASNTypes.DASN5:
                        sb.AppendFormat(Util.DisplayWidthFormatter, "{0:-30}", data.medname);
                        // Share of the total: 300 of 12,000 prints as 2.50%.
                        sb.AppendFormat(" ･･････ {0,5}枚  {1,6:##0.00%} \n", data.Count, (double)data.Count / m_total);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(type));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes one row per group in sorted order: the name, the count, the kou count, the share
        /// of the total and the kou share of the group, with the percent signs stripped.
        /// </summary>
        internal void WriteCSV(CSV csv, DASNTypes type)
        {
            foreach (StmCount data in m_sorted)
            {
                csv.Add(data.medname);
                csv.Add(data.Count);
                csv.Add(data.KouCount);
                csv.Add(string.Format("{0,6:##0.00%}", (double)data.Count / m_total).Replace("%", ""));
                // Count is at least one for any stored group, so the divisor is never zero. Three
                // kou receipts out of 12 give 25.00.
                csv.Add(string.Format("{0,6:##0.00%}", (double)data.KouCount / data.Count).Replace("%", ""));
                csv.NextRow();
            }
        }

        /// <summary>
        /// Same value as TotalCount.
        /// </summary>
        internal int GetTotalCount()
        {
            return m_total;
        }

        /// <summary>
        /// Total of is_kou receipts across all groups.
        /// </summary>
        internal int GetTotalKouCount()
        {
            return m_total_kou;
        }
    }
}
