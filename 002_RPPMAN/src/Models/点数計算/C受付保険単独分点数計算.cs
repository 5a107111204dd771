/*
 * Computes the point totals that fall to insurance alone for one 受付. Each total starts from the
 * matching value or list in m_受付.全点数計算. A component is kept only when its resolved 負担者 list is
 * non-null and contains no I公費; otherwise it contributes 0. Per-調剤 管理料 figures come from each 調剤's
 * 保険単独分点数計算. Every total is computed on first access and cached in a nullable field, so later
 * changes to the 受付 are not reflected.
 */
using System.Linq;
using RPPMAN.ModelInterfaces;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces.点数計算;

namespace RPPMAN.Models.点数計算
{
    public class C受付保険単独分点数計算 : C受付点数計算Base, I受付保険単独分点数計算
    {
        public C受付保険単独分点数計算(I受付 受付)
            : base(受付)
        {

        }

        protected override I調剤計算<int> Get調剤計算(I調剤 調剤)
        {
            return 調剤.保険単独分点数計算;
        }

        private int? m_調剤基本料_基本点;
        public override int 調剤基本料_基本点
        {
            get
            {
                if (m_調剤基本料_基本点 == null)
                {
                    // A null 負担者 list and a list that includes any 公費 both give 0; only a pure
                    // insurance 負担 keeps the full 基本点.
                    var 負担 = m_受付.Get調剤基本料_負担者(m_受付.全点数計算.公的負担List);
                    if (負担 == null)
                    {
                        m_調剤基本料_基本点 = 0;
                    }
                    else if (負担.Any(x => x is I公費))
                    {
                        m_調剤基本料_基本点 = 0;
                    }
                    else
                    {
                        m_調剤基本料_基本点 = m_受付.全点数計算.調剤基本料_基本点;
                    }
                }
                return m_調剤基本料_基本点.Value;
            }
        }

        private int? m_調剤基本料加算;
        public override int 調剤基本料加算
        {
            get
            {
                if (m_調剤基本料加算 == null)
                {
                    // Each 加算 resolves its own 負担者. For example, 加算 A of 10 points borne by [保険]
                    // and 加算 B of 5 points borne by [保険, 公費] give a total of 10.
                    m_調剤基本料加算 = m_受付.全点数計算.調剤基本料加算List.Sum(加算 =>
                    {
                        var 負担 = 加算.Get負担者(m_受付, m_受付.全点数計算.公的負担List);
                        if (負担 == null)
                        {
                            return 0;
                        }
                        else if (負担.Any(x => x is I公費))
                        {
                            return 0;
                        }
                        else
                        {
                            return 加算.Get点数(m_受付);
                        }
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
                    // Same per-加算 rule as 調剤基本料加算, applied only to 加算 whose コード reports Is分割対象.
                    m_調剤基本料加算_分割対象 = m_受付.全点数計算.調剤基本料加算List
                        .Where(x => x.Getコード().Is分割対象())
                        .Sum(加算 =>
                        {
                            var 負担 = 加算.Get負担者(m_受付, m_受付.全点数計算.公的負担List);
                            if (負担 == null)
                            {
                                return 0;
                            }
                            else if (負担.Any(x => x is I公費))
                            {
                                return 0;
                            }
                            else
                            {
                                return 加算.Get点数(m_受付);
                            }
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
            int n = 0;
            foreach (var 薬学管理料 in m_受付.全点数計算.薬学管理料List)
            {
                // The 負担者 comes from C薬学管理料.Get負担者 for the whole 受付. Each list entry's 点数 counts
                // only when that 負担者 is non-null and free of 公費.
                var 負担 = C薬学管理料.Get負担者(m_受付, m_受付.全点数計算.公的負担List);
                if (負担 != null && !負担.Any(x => x is I公費))
                {
                    n += 薬学管理料.点数;
                }
            }
            // 調剤管理料 and its 加算 are taken whole from each 調剤's 保険単独分点数計算 and are not tested against
            // the 負担者 here.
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
            int n = 0;
            foreach (var 薬学管理料 in m_受付.全点数計算.薬学管理料List)
            {
                if (薬学管理料.コード.Is分割対象())
                {
                    var 負担 = C薬学管理料.Get負担者(m_受付, m_受付.全点数計算.公的負担List);
                    if (負担 != null && !負担.Any(x => x is I公費))
                    {
                        n += 薬学管理料.点数;
                    }
                }
            }
            // Unlike the list loop above, this loop adds the per-調剤 管理料 and 加算 without the Is分割対象
            // filter.
            foreach (I調剤 調剤 in 全調剤)
            {
                I調剤計算<int> 全 = Get調剤計算(調剤);
                n += 全.調剤管理料;
                n += 全.調剤管理料加算;
            }
            return n;
        }
    }

}
