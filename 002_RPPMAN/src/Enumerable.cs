/*
 * Extension helpers over sequences and lists: a generic Sum that adds through Visual Basic's
 * late-bound addition, a fold (Inject) that SequenceHashCode is built on, and index and remove
 * helpers that match by reference identity rather than by Equals.
 */
using System.Collections.Generic;
using Microsoft.VisualBasic.CompilerServices;

namespace RPPMAN
{
    public static class Enumerable
    {
        // C#用の合計
        public static N Sum<T, N>(this IEnumerable<T> items, System.Func<T, N> func) where N : struct
        {
            var result = default(N);
            foreach (var i in items) { 
                // AddObject adds at run time by the actual types, so N needs no + operator at
                // compile time; result starts at default(N), so an empty sequence gives zero.
                result = (N)Operators.AddObject(result, func(i));
            }
            return result;
        }

        // C#用のハッシュ
        public static int SequenceHashCode<T>(this IEnumerable<T> items)
        {
            // XOR ignores order, so {1,2} and {2,1} hash alike, and an element present twice
            // cancels itself out; a null element throws on GetHashCode.
            return items.Inject(0, (result, item) => result ^ item.GetHashCode());
        }

        // sum変わり。連結処理とかに使う
        public static N Inject<T, N>(this IEnumerable<T> items, N init, System.Func<N, T, N> func)
        {
            var result = init;
            foreach (var i in items) {
                result = func(result, i);
            }
            return result;
        }

        public static int IndexOfRef<T>(this IList<T> list, T item)
        {
            for (int i = 0; i < list.Count; i++) {
                // Casting both sides to object compares references; value types are boxed
                // separately by each cast, so they never match and the result is -1.
                if ((object)item == (object)list[i]) {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Removes only the first element that is the same instance, and does nothing when none is
        /// found.
        /// </summary>
        internal static void RemoveRef<T>(this IList<T> list, T item)
        {
            var index = list.IndexOfRef(item);
            if (index >= 0) {
                list.RemoveAt(index);
            }
        }
    }
}
