/*
 * Wraps a fixed-length array, sized at construction, whose typed indexer creates a missing element
 * on first read by passing the owning record to T's constructor. The non-generic indexer goes
 * through the same path, so SubField reads never meet an empty slot. The enumerators, IndexOf and
 * Contains read the raw array and can meet unfilled slots, and the other members forward to the
 * array's own collection interfaces.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace RPPMAN.Records
{
	//
	// サブフィールドのコレクション用クラス
	//
	public class SubFieldCollection<T> : IList<T>, IList, ICollection
	{
		private readonly T[] m_data;
		/// <summary>
		/// This record is passed to the constructor of each lazily created element.
		/// </summary>
		private ReceptRecord m_record;
		
		public SubFieldCollection(int size, ReceptRecord record)
		{
			m_data = new T[size];
			m_record = record;
		}
		
		public int IndexOf(T item)
		{
			return ((IList<T>)m_data).IndexOf(item);
		}

		public void Insert(int index, T item)
		{
			((IList<T>)m_data).Insert(index, item);
		}

		public void RemoveAt(int index)
		{
			((IList<T>)m_data).RemoveAt(index);
		}

		/// <summary>
		/// The null test fires only for a reference-type T; value-type slots are returned as
		/// stored. Element types need a public constructor that takes a ReceptRecord.
		/// </summary>
		public T this[int index] { get {
			if (m_data[index] == null) {
				Type element_type = typeof(T);
				m_data[index] = (T) Activator.CreateInstance(element_type, m_record);
			}
			return m_data[index];
		} set {
			m_data[index] = value;
		} }

		public void Add(T item)
		{
			((ICollection<T>)m_data).Add(item);
		}

		public void Clear()
		{
			((ICollection<T>)m_data).Clear();
		}

		public bool Contains(T item)
		{
			return ((ICollection<T>)m_data).Contains(item);
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			((ICollection<T>)m_data).CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Count is the constructor size, including slots not yet created, which lets GetSubFields
		/// visit every position.
		/// </summary>
		public int Count { get { return m_data.Length; } }

		public bool IsReadOnly
		{
			get { return ((ICollection<T>)m_data).IsReadOnly; }
		}

		public bool Remove(T item)
		{
			return ((ICollection<T>)m_data).Remove(item);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return ((IEnumerable<T>)m_data).GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_data.GetEnumerator();
		}

		public int Add(object value)
		{
			return ((IList)m_data).Add(value);
		}

		public bool Contains(object value)
		{
			return ((IList)m_data).Contains(value);
		}

		public int IndexOf(object value)
		{
			return ((IList)m_data).IndexOf(value);
		}

		public void Insert(int index, object value)
		{
			((IList)m_data).Insert(index, value);
		}

		public bool IsFixedSize
		{
			get { return ((IList)m_data).IsFixedSize; }
		}

		public void Remove(object value)
		{
			((IList)m_data).Remove(value);
		}

		object System.Collections.IList.this[int index]
		{
			get { return this[index]; }
			set { this[index] = (T)value; }
		}

		public void CopyTo(Array array, int index)
		{
			((ICollection)m_data).CopyTo(array, index);
		}

		public bool IsSynchronized
		{
			get { return ((ICollection)m_data).IsSynchronized; }
		}

		public object SyncRoot
		{
			get { return ((ICollection)m_data).SyncRoot; }
		}
	}
}
