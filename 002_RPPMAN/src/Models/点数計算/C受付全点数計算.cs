/*
 * Computes the full point totals for one 受付 without any split by 負担者. The other calculators in
 * this document read these totals through 全点数計算. Besides the base-class totals, it derives 調剤
 * orderings sorted by 公費数, 一包化日数, 特定保険医療材料 points, and the flags and text breakdowns that decide
 * what a receipt shows. Most values are computed on first access and cached. The time-related
 * flags and the breakdown strings are recomputed on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;
using RPPMAN.Enums;

namespace RPPMAN.Models.点数計算
{
    public class C受付全点数計算 : C受付点数計算Base, I受付全点数計算
    {
        public C受付全点数計算(I受付 受付)
            : base(受付)
        {

        }
        #region 公開メソッド・プロパティ
        private IEnumerable<I調剤> m_全調剤_薬剤調製料算定優先順;
        public IEnumerable<I調剤> 全調剤_薬剤調製料算定優先順
        {
            get
            {
                if (m_全調剤_薬剤調製料算定優先順 == null)
                {
                    var 調剤List = new List<I調剤>(this.全調剤);
                    // The comparison uses y against x, so the sort is descending by Get公費数.
                    // Because StableSort is used, 調剤 with equal counts keep their 全調剤 order.
                    調剤List.StableSort((x, y) => y.Get公費数().CompareTo(x.Get公費数()));
                    m_全調剤_薬剤調製料算定優先順 = 調剤List;
                }
                return m_全調剤_薬剤調製料算定優先順;
            }
        }

        private IEnumerable<I調剤> m_全調剤_調剤管理料算定優先順;
        public IEnumerable<I調剤> 全調剤_調剤管理料算定優先順
        {
            get
            {
                if (m_全調剤_調剤管理料算定優先順 == null)
                {
                    var 調剤List = new List<I調剤>(this.全調剤);
                    調剤List.StableSort((x, y) => y.Get公費数().CompareTo(x.Get公費数()));
                    m_全調剤_調剤管理料算定優先順 = 調剤List;
                }
                return m_全調剤_調剤管理料算定優先順;
            }
        }

        protected override I調剤計算<int> Get調剤計算(I調剤 調剤)
        {
            return 調剤.全点数計算;
        }

        private int? m_調剤基本料_基本点;
        public override int 調剤基本料_基本点
        {
            get
            {
                if (m_調剤基本料_基本点 == null)
                {
                    m_調剤基本料_基本点 = this.Calc調剤基本料_基本点();
                }
                return m_調剤基本料_基本点.Value;
            }
        }

        /// <summary>
        /// Returns 0 in each of three cases: the 受付 has no 調剤基本料, there is no 調剤, or 包括管理料等 has a
        /// value. Only otherwise are the 調剤基本料 points used.
        /// </summary>
        private int Calc調剤基本料_基本点()
        {
            if (m_受付.調剤基本料 == null)
            {
                return 0;
            }
            if (!Has調剤())
                return 0;
            if (m_受付.包括管理料等().HasValue)
                return 0;
            return m_受付.調剤基本料.Get点数();
        }

        private int? m_調剤基本料加算;
        public override int 調剤基本料加算
        {
            get
            {
                if (m_調剤基本料加算 == null)
                {
                    m_調剤基本料加算 = 調剤基本料加算List.Sum(加算 =>
                    {
                        return 加算.Get点数(m_受付);
                    });
                }
                return m_調剤基本料加算.Value;
            }
        }

        private int? m_調剤基本料加算_分割対象;
        public override int 調剤基本料加算_分割対象
        {
            get
            {
                if (m_調剤基本料加算_分割対象 == null)
                {
                    m_調剤基本料加算_分割対象 = 調剤基本料加算List
                        .Where(x => x.Getコード().Is分割対象())
                        .Sum(加算 =>
                    {
                        return 加算.Get点数(m_受付);
                    });
                }
                return m_調剤基本料加算_分割対象.Value;
            }
        }

        private int? m_薬学管理料;
        public override int 薬学管理料
        {
            get
            {
                if (m_薬学管理料 == null)
                {
                    m_薬学管理料 = Calc薬学管理料();
                }
                return m_薬学管理料.Value;
            }
        }

        private int Calc薬学管理料()
        {
            // All entries in 薬学管理料List count here, with no 負担者 check, unlike the insurance-only
            // calculator.
            int n = this.薬学管理料List.Sum(薬学管理料 => 薬学管理料.点数);
            foreach (I調剤 調剤 in 全調剤)
            {
                I調剤計算<int> 全 = Get調剤計算(調剤);
                n += 全.調剤管理料;
                n += 全.調剤管理料加算;
            }
            return n;
        }

        private int? m_薬学管理料_分割対象;
        public override int 薬学管理料_分割対象
        {
            get
            {
                if (m_薬学管理料_分割対象 == null)
                {
                    m_薬学管理料_分割対象 = Calc薬学管理料_分割対象();
                }
                return m_薬学管理料_分割対象.Value;
            }
        }

        private int Calc薬学管理料_分割対象()
        {
            int n = this.薬学管理料List.Where(x => x.コード.Is分割対象()).Sum(薬学管理料 => 薬学管理料.点数);
            foreach (I調剤 調剤 in 全調剤)
            {
                I調剤計算<int> 全 = Get調剤計算(調剤);
                n += 全.調剤管理料;
                n += 全.調剤管理料加算;
            }
            return n;
        }

        private int? _一包化日数;
        public int 一包化日数
        {
            get
            {
                if (_一包化日数 == null)
                {
                    // Searches upward from day 1 for the first day on which Is一包化 fails, and
                    // returns the day before it. For example, with two 一包化 調剤 of one component
                    // each and quantities 14 and 7, days 1 to 7 pass because two 調剤 qualify, day 8
                    // fails, and the result is 7. An empty list gives 0.
                    int n = 1;
                    while (Is一包化(n, 一包化調剤List)) n++;
                    _一包化日数 = n - 1;
                }
                return _一包化日数.Value;
            }
        }

        private IEnumerable<I調剤> _一包化調剤List;
        
        public IEnumerable<I調剤> 一包化調剤List
        {
            get
            {
                if (_一包化調剤List == null)
                {
                    var List = new List<I調剤>();
                    foreach(var 調剤 in 全調剤)
                    {
                        if(調剤.処方.剤形 == 剤形コード.一包化調剤)
                        {
                            List.Add(調剤);
                        }
                    }
                    _一包化調剤List = List;
                }

                return _一包化調剤List;
            }
        }

        /// <summary>
        /// A 調剤 qualifies for a day count when its quantity reaches that day count. Under H28 the
        /// quantity is 処方せん上の数量; otherwise it is 調剤数量_合算後. The result is true once two qualifying
        /// 調剤 are found, or once the qualifying 調剤 have three or more components in total.
        /// </summary>
        private static bool Is一包化(int 日数, IEnumerable<I調剤> 一包化調剤List)
        {
            int 調剤数 = 0;
            int 薬剤数 = 0;
            foreach (var 調剤 in 一包化調剤List)
            {
                if(調剤.調剤日.Get改定() == 改定.H28)
                {
                    //H28は処方せん上の内服日数を見る
                    if (調剤.処方せん上の数量 < 日数)
                    {
                        continue;
                    }
                }
                else
                {
                    //合算後の調剤数量を見る
                    if(調剤.全点数計算.調剤数量_合算後 < 日数)
                    {
                        continue;
                    }
                }

                調剤数 += 1;

                //成分数を増やす
                薬剤数 += 調剤.処方.Children.Count;

                // Because two qualifying 調剤 return at once, the component test below can only fire
                // while a single qualifying 調剤 has been seen.
                if (調剤数 >= 2) return true;

                //もし成分が三以上なら、一包化加算
                if (薬剤数 >= 3) return true;
            }
            return false;
        }

        public bool Is一包化(int d)
        {
            return Is一包化(d, 一包化調剤List);
        }

        public bool 公費併用
        {
            get
            {
                return 公的負担List.Count >= 2;
            }
        }

        private int? _特定医療保険材料点数;
        public int 特定医療保険材料点数
        {
            get
            {
                if (_特定医療保険材料点数 == null)
                {
                    // Sums 薬剤料 only for 調剤 whose 剤形 is 特定保険医療材料; all other 調剤 add 0.
                    _特定医療保険材料点数 =
                        全調剤.Sum(調剤 => 調剤.処方.剤形 == 剤形コード.特定保険医療材料 ? 調剤.全点数計算.薬剤料 : 0);
                }
                return _特定医療保険材料点数.Value;
            }
        }

        /// <summary>
        /// 時間外加算の基礎となる点数
        /// </summary>
        public int 時間外加算基本点数_調剤基本料
        {
            get
            {
                // Reads the 調剤基本料 points directly, without the zero rules in Calc調剤基本料_基本点. It
                // then adds every 加算 whose 時間加算区分 is 非該当 and whose 調剤行為コード differs from 450001570.
                var 基本 = m_受付.調剤基本料.Get点数();
                foreach (var 加算 in 調剤基本料加算List)
                {
                    if (加算.調剤行為.時間加算区分 == 時間加算区分コード.非該当
                     && 加算.調剤行為.調剤行為コード != 450001570)
                    {
                        基本 += 加算.Get点数(m_受付);
                    }
                }
                return 基本;
            }
        }

        /// <summary>
        /// 時間加算以外の減算部分の点数
        /// </summary>
        public int 減算基本点数_調剤基本料
        {
            get
            {
                return m_受付.調剤基本料.Get点数();
            }
        }

        public bool Is特記事項が必要
        {
            get
            {
                // Returns true at the first 公費 whose 種別 is 生活保護, 中国残留邦人等 or 障害者総合支援. Non-公費
                // entries are skipped.
                foreach (var item in 公的負担List)
                {
                    var 公費 = item as I公費;
                    if (公費 != null)
                    {
                        var v = 公費.Get種別();
                        switch (v)
                        {
                            case 法別番号Types.生活保護: //生活保護
                            case 法別番号Types.中国残留邦人等:
                            case 法別番号Types.障害者総合支援:
                                return true;
                        }
                    }
                }
                return false;
            }
        }

        public bool Is日時が必要
        {
            get
            {
                var n = m_受付.受付時間区分;
                return n == 時間加算区分コード.時間加算 ||
                       n == 時間加算区分コード.夜間加算 ||
                       n == 時間加算区分コード.深夜加算 ||
                       n == 時間加算区分コード.夜間深夜加算;
            }
        }

        public bool Is時刻が必要
        {
            get
            {
                // Same four time codes as Is日時が必要, except that 夜間深夜加算 needs the date but not the
                // time.
                return Is日時が必要 && m_受付.受付時間区分 != 時間加算区分コード.夜間深夜加算;
            }
        }

        /// <summary>
        /// 調剤基本料内訳
        /// </summary>
        public string 調剤基本料内訳
        {
            get
            {
                StringBuilder n = new StringBuilder();
                // Output is the 記号 followed directly by the points; a 記号 "A" with 42 points gives
                // "A42". The result is empty under the same no-基本料 or no-調剤 conditions as the 基本点.
                if (m_受付.調剤基本料 != null && Has調剤())
                {
                    n.Append(m_受付.調剤基本料.Get記号());
                    n.Append(m_受付.調剤基本料.Get点数());
                }
                return n.ToString();
            }
        }

        /// <summary>
        /// 調剤基本料加算（調剤基本料加算List）
        /// </summary>
        public string 加算料内訳
        {
            get
            {
                StringBuilder n = new StringBuilder();
                foreach (var item in this.調剤基本料加算List)
                {
                    if (item != null)
                    {
                        string record = item.Get記号();
                        // Any 記号 that contains this text is shortened to "感". A null 記号 appends
                        // nothing to the builder.
                        if (record?.Contains("調剤感染症対策実施加算") == true)
                        {
                            record = "感";
                        }
                        n.Append(record);

                        // Points are appended only when they are non-zero. For example, 加算 "X" at
                        // 4 points followed by "Y" at 0 points gives "X4Y".
                        if (item.Get点数(m_受付) != 0)
                        {
                            n.Append(item.Get点数(m_受付));
                        }
                    }
                }
                return n.ToString();
            }
        }
        #endregion
    }
}
