/*
 * Keeps payers ordered by C公的負担's comparison in a SortedList whose keys are the payers and whose
 * DBNull values are unused, exposing them as a list. Lock makes the list read-only, and every
 * mutator then throws InvalidOperationException. Add ignores duplicates and rejects a second
 * insurer. 保険 returns the first insurer, and Get公費 returns the n-th public expense, counted from
 * 1.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace RPPMAN.Models
{
    public class C公的負担List : I公的負担List
        , IList<I公的負担>
    {
        /// <summary>
        /// Keys are ordered through their IComparable&lt;I公的負担&gt;. Two payers comparing as 0 count
        /// as the same key.
        /// </summary>
        readonly SortedList<I公的負担, DBNull> m_data = new SortedList<I公的負担, DBNull>();
        bool m_is_readonly;
        /// <summary>
        /// .ctor() keepme
        /// </summary>
        public C公的負担List(){ }


        /// <summary>
        /// 更新禁止にする SortedList のため，一度決定したら Clearすることはできない
        /// </summary>
        public void Lock()
        {
            // There is no way back; once locked, the list stays read-only.
            m_is_readonly = true;
        }

        /// <summary>
        /// ハッシュコードを取得する
        /// </summary>
        /// <returns>ハッシュコード</returns>
        public override int GetHashCode()
        {
            // XOR of item hashes, which matches Equals because both see the same sorted items.
            int hash = 0;
            foreach (var item in this)
            {
                hash ^= item.GetHashCode();
            }
            return hash;
        }


        /// <summary>
        /// Compares position by position in sorted order, so insertion order does not affect
        /// equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            C公的負担List calc = obj as C公的負担List;
            if (calc == null)
            {
                return false;
            }
            if (this.Count != calc.Count)
            {
                return false;
            }
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Equals(calc[i]) == false)
                {
                    return false;
                }
            }
            return true;
        }

        #region IList<I公的負担> メンバ

        int IList<I公的負担>.IndexOf(I公的負担 item)
        {
            return m_data.IndexOfKey(item);
        }

        /// <summary>
        /// index is ignored because sort order decides the position. An already present key makes
        /// SortedList.Add throw ArgumentException, and the single-insurer check in Add is not
        /// applied here.
        /// </summary>
        void IList<I公的負担>.Insert(int index, I公的負担 item)
        {
            if (m_is_readonly)
            {
                throw new InvalidOperationException();
            }
            m_data.Add(item, DBNull.Value);
        }

        void IList<I公的負担>.RemoveAt(int index)
        {
            if (m_is_readonly)
            {
                throw new InvalidOperationException();
            }
            m_data.RemoveAt(index);
        }

        public I公的負担 this[int index]
        {
            get
            {
                return m_data.Keys[index];
            }
            set
            {
                if (m_is_readonly)
                {
                    throw new InvalidOperationException();
                }
                // Replacing removes the old key and inserts the new one by sort order, so the
                // value may end up at a different index.
                m_data.RemoveAt(index);
                m_data.Add(value, DBNull.Value);
            }
        }

        #endregion

        #region ICollection<I公的負担> メンバ

        void ICollection<I公的負担>.Add(I公的負担 item)
        {
            if (m_is_readonly)
            {
                throw new InvalidOperationException();
            }
            // A duplicate is ignored before the insurer check runs, so adding the same insurer
            // again is not an error.
            if (m_data.ContainsKey(item))
            {
                return;
            }
            // Only one insurer may be held; a different second insurer is rejected.
            if ((this.保険 != null) && (item is I保険者))
            {
                throw new ArgumentException("既に保険者が含まれています");
            }
            m_data.Add(item, DBNull.Value);
        }

        void ICollection<I公的負担>.Clear()
        {
            if (m_is_readonly)
            {
                throw new InvalidOperationException();
            }
            m_data.Clear();
        }

        bool ICollection<I公的負担>.Contains(I公的負担 item)
        {
            return m_data.ContainsKey(item);
        }

        /// <summary>
        /// Copies in sorted order.
        /// </summary>
        void ICollection<I公的負担>.CopyTo(I公的負担[] array, int arrayIndex)
        {
            m_data.Keys.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get
            {
                return m_data.Count;
            }
        }

        bool ICollection<I公的負担>.IsReadOnly
        {
            get
            {
                return m_is_readonly;
            }
        }

        bool ICollection<I公的負担>.Remove(I公的負担 item)
        {
            if (m_is_readonly)
            {
                throw new InvalidOperationException();
            }
            return m_data.Remove(item);
        }

        #endregion

        #region IEnumerable<I公的負担> メンバ

        IEnumerator<I公的負担> IEnumerable<I公的負担>.GetEnumerator()
        {
            return m_data.Keys.GetEnumerator();
        }

        #endregion

        #region IEnumerable メンバ

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_data.Keys.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// The first insurer in sort order, or null when none is held.
        /// </summary>
        public I保険者 保険
        {
            get
            {
                foreach (var item in this)
                {
                    I保険者 hk = item as I保険者;
                    if (hk != null)
                    {
                        return hk;
                    }
                }
                return null;
            }
        }


        /// <summary>
        /// n starts at 1: Get公費(1) is the first public expense in sort order. An n larger than the
        /// count returns null, and n must be at least 1.
        /// </summary>
        public I公費 Get公費(int n)
        {
            IList<I公費> list = Get公費List();
            if (list.Count < n) { return null; }
            return list[n - 1];
        }

        /// <summary>
        /// Rebuilt on each call as a read-only snapshot in sort order.
        /// </summary>
        private IList<I公費> Get公費List()
        {
            var result = new List<I公費>();
            foreach (var item in this)
            {
                I公費 hk = item as I公費;
                if (hk != null)
                {
                    result.Add(hk);
                }
            }
            return result.AsReadOnly();
        }
    }


}
