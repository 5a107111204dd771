/*
 * Decides whether two prescription panels are identical enough to share one prescription column.
 * Equals compares form, dosage, days, medicines, comments and funding sources, then applies Is同一剤
 * for oral and 調剤 forms. GetHashCode XORs the same attributes except that last check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Models
{
    /// <summary>
    /// 処方が由来が同じであり同一処方欄にまとめうるかを評価するクラス。
    /// </summary>
    public class ReceptComparer : IEqualityComparer<I処方>
    {
        /// <summary>
        /// 引数の処方から、処方の同一判定に使われる属性を使用してハッシュ値を算出する。
        /// </summary>
        public int GetHashCode(I処方 obj)
        {
            int hashCode = 0;
            if (obj is null) return hashCode;
            hashCode ^= obj.剤形.GetHashCode();
            hashCode ^= obj.用法.GetHashCode();
            hashCode ^= obj.投薬日数.GetHashCode();
            // Mirrors Equals: a panel that is not the head of its merged column has an empty
            // merged list and falls back to its own medicines.
            var medicines = obj.医薬品List_同一処方欄にまとめられるものを含む;
            if (medicines.Count() > 0)
                hashCode ^= medicines.SequenceHashCode();
            else
                hashCode ^= obj.Children.SequenceHashCode();
            hashCode ^= obj.コメントList.SequenceHashCode();
            // Requires a non-empty 調剤List, since First() throws otherwise.
            hashCode ^= obj.調剤List.First().Get負担者().SequenceHashCode();
            return hashCode;
        }

        /// <summary>
        /// 2つの処方が同一であるか（同一薬欄にまとめうるか）を判定する。
        /// </summary>
        /// <param name="x">比較対象の処方</param>
        /// <param name="y">比較対象の処方</param>
        /// <returns>一致していれば真、不一致なら偽を返す</returns>
        public bool Equals(I処方 x, I処方 y)
        {
            if (x == y) return true;
            if (x is null || y is null) return false;
            if (x.剤形 != y.剤形) return false;
            if (x.用法.Equals(y.用法) == false) return false;
            if (x.投薬日数 != y.投薬日数) return false;

            IEnumerable<I医薬品> xItems;
            IEnumerable<I医薬品> yItems;
            xItems = x.医薬品List_同一処方欄にまとめられるものを含む;
            yItems = y.医薬品List_同一処方欄にまとめられるものを含む;
            // Both panels must be column heads or both must be non-heads; a head never equals a
            // non-head.
            if (xItems.Count() > 0)
            {
                if (yItems.Count() == 0) return false;
                if (xItems.SequenceEqual(yItems) == false) return false;
            }
            else
            {
                if (yItems.Count() > 0)
                    return false;
                else if (x.Children.SequenceEqual(y.Children) == false)
                    return false;
            }
            if (x.コメントList.SequenceEqual(y.コメントList) == false) return false;
            if (x.調剤List.First().Get負担者().SequenceEqual(y.調剤List.First().Get負担者()) == false) return false;
            // Only oral and 調剤 forms get the extra Is同一剤 check, which can still reject panels
            // whose attributes all match.
            switch (x.剤形)
            {
                case 剤形コード.内服薬:
                case 剤形コード.調剤:
                    if (x.Is同一剤(y) == false) return false;
                    break;
            }
            return true;
        }
    }
}
