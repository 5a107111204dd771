/*
 * Computes the patient's 負担金額 for one 受付 from each 調剤's レセプト一部負担金額計算, working on the 全点数計算 scores.
 * The base class drives the calculation and calls back through the overrides for 点数計算, Get調剤計算,
 * 公的負担List and 他の回の負担金額. The 公的負担List it sees is a filtered view over 全点数計算.公的負担List. That view is
 * built on first access and then cached for the life of the object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;

namespace RPPMAN.Models.点数計算
{
    public class C受付レセプト一部負担金額計算 : C受付負担金額計算Base, I受付レセプト一部負担金額計算
    {
        public C受付レセプト一部負担金額計算(I受付 受付)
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
            return 調剤.レセプト一部負担金額計算;
        }

        private I公的負担List m_公的負担List;
        public override I公的負担List 公的負担List
        {
            get
            {
                return m_公的負担List ?? (m_公的負担List = new Cレセプト公的負担List(m_受付.全点数計算.公的負担List));
            }
        }

        public override int 他の回の負担金額(I受付 other)
        {
            return other.レセプト一部負担金額計算.患者負担金額_10円単位;
        }

        /// <summary>
        /// Filtered view that keeps every I保険者 entry and only those I公費 entries whose 負担者番号 is not
        /// null or empty. Entries of any other kind are dropped. 保険 is passed through from the base
        /// list unfiltered.
        /// </summary>
        class Cレセプト公的負担List : I公的負担List
        {
            private readonly I公的負担List baseList;

            internal Cレセプト公的負担List(I公的負担List baseList)
            {
                this.baseList = baseList;
            }

            public IEnumerator<I公的負担> GetEnumerator()
            {
                foreach (I公的負担 item in baseList)
                {
                    if (item is I保険者)
                    {
                        yield return item;
                        continue;
                    }
                    var i公費 = item as I公費;
                    if (i公費 != null && !string.IsNullOrEmpty(i公費.負担者番号))
                    {
                        yield return i公費;
                        continue;
                    }
                }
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
            /// n is 1-based and counts only the qualifying 公費. For example, with a base list of
            /// [保険, 公費 with empty 負担者番号, 公費 with 負担者番号 set], Get公費(1) returns the third entry. An n
            /// of 0 or below, or past the last qualifying 公費, returns null.
            /// </summary>
            public I公費 Get公費(int n)
            {
                var i = 1;
                foreach (var item in baseList)
                {
                    var v = item as I公費;
                    if (v != null && !string.IsNullOrEmpty(v.負担者番号))
                    {
                        if (i == n) return v;
                        i = i + 1;
                    }
                }
                return null;
            }

            public int Count
            {
                // LINQ Count over this filtered enumeration, so it counts kept entries rather than
                // baseList entries, and it re-enumerates on every call.
                get { return this.Count(item => true); }
            }
        }
    }
}
