/*
 * Computes the insurance-only 一部負担金額 for one 受付 from each 調剤's 保険一部負担金額計算, working on the 全点数計算
 * scores. The base class drives the calculation through the overridden members. It is given a
 * cached 公的負担List view that exposes only the I保険者 entries of 全点数計算.公的負担List, so no 公費 takes part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;

namespace RPPMAN.Models.点数計算
{
    public class C受付保険一部負担金額計算 : C受付負担金額計算Base, I受付保険一部負担金額計算
    {
        public C受付保険一部負担金額計算(I受付 受付)
            : base(受付)
        {
        }

        public override I受付点数計算Base 点数計算
        {
            get
            {
                return m_受付.全点数計算;
            }
        }

        protected override I調剤計算<decimal> Get調剤計算(I調剤 調剤)
        {
            return 調剤.保険一部負担金額計算;
        }

        private I公的負担List m_公的負担List;
        public override I公的負担List 公的負担List
        {
            get
            {
                return m_公的負担List ?? (m_公的負担List = new C保険公的負担List(m_受付.全点数計算.公的負担List));
            }
        }

        public override int 他の回の負担金額(I受付 other)
        {
            return other.保険一部負担金額計算.患者負担金額_10円単位;
        }

        class C保険公的負担List : I公的負担List
        {
            private readonly I公的負担List baseList;

            internal C保険公的負担List(I公的負担List baseList)
            {
                this.baseList = baseList;
            }

            public IEnumerator<I公的負担> GetEnumerator()
            {
                // Every 公費 and any other non-I保険者 entry is filtered out, which leaves this view
                // with insurer entries only.
                return baseList.Where(item => item is I保険者).GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public I保険者 保険
            {
                get
                {
                    return baseList.保険;
                }
            }

            /// <summary>
            /// No 公費 is visible in this view, so this returns null for every n.
            /// </summary>
            public I公費 Get公費(int n)
            {
                return null;
            }

            public int Count
            {
                // Counts only the I保険者 entries that the enumerator yields.
                get { return this.Count(item => true); }
            }
        }
    }
}
