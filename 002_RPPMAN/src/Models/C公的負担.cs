/*
 * Abstract base for insurers and public-expense payers. It requires equality, hashing and a
 * category, and supplies a sort order. Compare orders two insurers by C保険者.Compare保険者. Otherwise
 * it puts a non-public-expense item first and orders two public expenses by C公費.Compare公費.
 * CompareTo lets sorted collections use this order.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;
using System;
using System.Linq;

namespace RPPMAN.Models
{
    public abstract class C公的負担 : I公的負担, IComparable<I公的負担>
    {
        public abstract override int GetHashCode();
        public abstract override bool Equals(object obj);

        /// <summary>
        /// 法別番号の種別を返す
        /// </summary>
        /// <returns>法別番号の種別</returns>
        public abstract Enums.法別番号Types Get種別();

        /// <summary>
        /// .ctor() keepme
        /// </summary>
        protected C公的負担() { }


        /// <summary>
        /// 行為情報の合計点数を集計する
        /// </summary>
        /// <param name="明細">明細情報</param>
        /// <returns></returns>
        public virtual int Get合計点数(I調剤報酬明細 明細)
        {
            // Each receipt computes its own points for this payer; the statement total is the sum
            // over all its receipts.
            return 明細.処方せん受付List.Sum(受付 => 受付.Get合計点数(this));
        }

        /// <summary>
        /// 保険者と公費の比較をする(並び替え用)
        /// </summary>
        /// <param name="a">2つの保険者</param>
        /// <param name="b">2つの公費</param>
        /// <returns>比較結果</returns>
        public static int Compare(I公的負担 a, I公的負担 b)
        {
            I保険者 ar = a as I保険者;
            I保険者 br = b as I保険者;
            if ((ar != null) && (br != null))
            {
                return C保険者.Compare保険者(ar, br);
            }

            I公費 aj = a as I公費;
            I公費 bj = b as I公費;
            // If a is not a public expense, it sorts before b. Thus an insurer precedes any public
            // expense.
            if (aj == null) { return -1; }
            if (bj == null) { return 1; }
            return C公費.Compare公費(aj, bj);
        }

        public int CompareTo(I公的負担 other)
        {
            return Compare(this, other);
        }
    }
}
