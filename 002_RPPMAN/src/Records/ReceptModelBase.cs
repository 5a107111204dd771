/*
 * Provides the base for a tree of models, each holding at most one record plus child models, and
 * shows each model as a flat bindable list of records. That list is its own record first, then
 * every descendant's records in file order. Subclasses supply children through
 * GetChildrenEnumerable and placement through CreateChild. Counting, indexing and searching walk
 * GetRecords again on each call. OnListChanged passes changes up the parent chain, shifting each
 * index by where this model's record sits in the parent's list, so a view bound to an ancestor
 * gets positions in that ancestor's own list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace RPPMAN.Records
{
    /// <summary>
    /// レセプトのレコード1件とその子モデルを管理するモデルの基底クラスです。
    /// リストとしては、このモデルのレコード（あれば）に続けて子モデルのレコードをファイルの順に並べたものになります。
    /// </summary>
    public abstract class ReceptModelBase : IReceptModelBase
    {
        /// <summary>
        /// When null, the list has no leading record and OnListChanged does not pass changes
        /// further up.
        /// </summary>
        private readonly IReceptRecord m_record;
        private readonly IReceptModelBase m_parent;
        /// <summary>
        /// Set by the first OnListChanged and never cleared here; HasListChanged reads it.
        /// </summary>
        private bool m_list_changed;

        /// <summary>
        /// レコードと親モデルを指定してモデルを作成します。ファイルモデルはレコードも親も持ちません。
        /// </summary>
        protected ReceptModelBase(IReceptRecord record, IReceptModelBase parent)
        {
            m_record = record;
            m_parent = parent;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event ListChangedEventHandler ListChanged;

        /// <summary>
        /// 管理対象のレコードを取得します
        /// </summary>
        public IReceptRecord Record
        {
            get { return m_record; }
        }

        /// <summary>
        /// 親モデルを取得します
        /// </summary>
        public IReceptModelBase Parent
        {
            get { return m_parent; }
        }

        /// <summary>
        /// このモデルが属するファイルモデルを取得します
        /// </summary>
        public ReceptFileModel FileModel
        {
            get
            {
                // Climbs the parents until a ReceptFileModel is reached; null if the root is some
                // other model.
                if (this is ReceptFileModel file)
                {
                    return file;
                }
                return m_parent?.FileModel;
            }
        }

        /// <summary>
        /// 子モデルをファイルの順に取得します
        /// </summary>
        public ReadOnlyCollection<ReceptModelBase> Children
        {
            // Builds a new snapshot on each call. Children that are not ReceptModelBase are
            // dropped, so it can hold fewer items than GetChildrenEnumerable yields.
            get { return GetChildrenEnumerable().OfType<ReceptModelBase>().ToList().AsReadOnly(); }
        }

        /// <summary>
        /// 子モデルをファイルの順に列挙します。子を持つモデルがオーバーライドします。
        /// </summary>
        protected virtual IEnumerable<IReceptModelBase> GetChildrenEnumerable()
        {
            yield break;
        }

        /// <summary>
        /// 子モデルをすべて削除します
        /// </summary>
        public virtual void ClearChildren()
        {
        }

        /// <summary>
        /// レコードの型に応じた子モデルを作成して追加します。このモデルの下に置けないレコードは例外になります。
        /// </summary>
        public virtual IReceptModelBase CreateChild(IReceptRecord record)
        {
            // The message names this model's record type, or the model type itself when there is
            // no record.
            throw new ArgumentException(string.Format("{0}の下に{1}を置くことはできません。",
                m_record == null ? GetType().Name : m_record.GetType().Name, record.GetType().Name), nameof(record));
        }

        /// <summary>
        /// 子モデルを削除します
        /// </summary>
        public virtual void RemoveChild(IReceptModelBase child)
        {
        }

        /// <summary>
        /// このモデルを親から削除します
        /// </summary>
        public void Remove()
        {
            // Does nothing at the root, which has no parent.
            m_parent?.RemoveChild(this);
        }

        /// <summary>
        /// 指定したレコード型の子モデルを新規に追加します
        /// </summary>
        public IReceptModelBase AddNew<TRecord>() where TRecord : ReceptRecord, new()
        {
            // The subclass's CreateChild decides where the record goes; a record type that is not
            // allowed here reaches the base CreateChild and throws ArgumentException.
            return CreateChild(new TRecord());
        }

        /// <summary>
        /// このモデルと子モデルのレコードをファイルの順に取得します
        /// </summary>
        public IEnumerable<IReceptRecord> GetRecords()
        {
            // The own record comes first, so it sits at index 0 of the model's own list;
            // OnListChanged relies on this when shifting indices.
            if (m_record != null)
            {
                yield return m_record;
            }
            foreach (var child in GetChildrenEnumerable())
            {
                foreach (var record in child.GetRecords())
                {
                    yield return record;
                }
            }
        }

        /// <summary>
        /// このモデルか子孫のモデルのうち、指定したレコードを管理するものを取得します。見つからなければnullです。
        /// </summary>
        internal ReceptModelBase FindModel(IReceptRecord record)
        {
            // A null record matches nothing.
            if (record == null)
            {
                return null;
            }
            if (record.Equals(m_record))
            {
                return this;
            }
            // Depth-first in file order, so the first model whose record equals the argument wins.
            foreach (var child in GetChildrenEnumerable().OfType<ReceptModelBase>())
            {
                var found = child.FindModel(record);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// リストの変更を通知し、親にはその親のリストでの位置に直して伝えます
        /// </summary>
        public void OnListChanged(ListChangedEventArgs e)
        {
            m_list_changed = true;
            ListChanged?.Invoke(this, e);
            // Roots and record-less models stop here, since their position in a parent cannot be
            // found by record.
            if (m_parent == null || m_record == null)
            {
                return;
            }
            // 位置の計算はレコード列をたどるため、上に聞き手がいないときは変更があったことだけを伝える
            if (!IsObserved(m_parent))
            {
                m_parent.OnListChanged(e);
                return;
            }
            // Position of this model's record in the parent's flat list. Example: parent record at
            // 0, an earlier sibling with 3 records at 1 to 3, this record at 4; a change at
            // NewIndex 1 here reaches the parent as 5.
            var offset = IndexOfRecord(m_parent, m_record);
            // A record missing from the parent's list stops propagation.
            if (offset < 0)
            {
                return;
            }
            // A Reset carries no position, so it passes up unchanged.
            if (e.ListChangedType == ListChangedType.Reset)
            {
                m_parent.OnListChanged(e);
            }
            else
            {
                m_parent.OnListChanged(new ListChangedEventArgs(e.ListChangedType, e.NewIndex + offset));
            }
        }

        /// <summary>
        /// プロパティの変更を通知します
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// このモデルでリストの変更が通知されたことがあるかを取得します
        /// </summary>
        public bool HasListChanged()
        {
            return m_list_changed;
        }

        /// <summary>
        /// モデルかその祖先のリスト変更を受け取るものがあるかを取得します
        /// </summary>
        internal static bool IsObserved(IReceptModelBase model)
        {
            // True when this model or any ancestor has a ListChanged handler. Reaching a null
            // parent gives false; a non-null parent of another type counts as observed.
            var m = model as ReceptModelBase;
            if (m == null)
            {
                return model != null;
            }
            return m.ListChanged != null || IsObserved(m.m_parent);
        }

        /// <summary>
        /// Linear search by Equals; -1 when absent. Called both on a parent model, which is itself
        /// a record sequence, and on GetRecords.
        /// </summary>
        private static int IndexOfRecord(IEnumerable<IReceptRecord> records, IReceptRecord record)
        {
            var i = 0;
            foreach (var r in records)
            {
                if (record.Equals(r))
                {
                    return i;
                }
                ++i;
            }
            return -1;
        }

        #region IList（レコードのリスト）

        public IReceptRecord this[int index]
        {
            get
            {
                if (index < 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(index));
                }
                // Counts down while walking the records in file order; an index at or past Count
                // throws only after the full walk.
                foreach (var record in GetRecords())
                {
                    if (index-- == 0)
                    {
                        return record;
                    }
                }
                throw new ArgumentOutOfRangeException(nameof(index));
            }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            // レコードの位置は種類で決まるため、位置を指定した置き換えはできない
            set { throw new NotSupportedException(); }
        }

        public int Count
        {
            // Enumerates the whole subtree on each call.
            get { return GetRecords().Count(); }
        }

        bool IList.IsReadOnly
        {
            get { return false; }
        }

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            get { return this; }
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// レコードを子モデルとして追加します。位置はレコードの種類で決まります。
        /// </summary>
        int IList.Add(object value)
        {
            // A value that is not a record throws InvalidCastException. The returned index is
            // looked up after CreateChild has placed the record.
            var record = (IReceptRecord)value;
            CreateChild(record);
            return IndexOfRecord(GetRecords(), record);
        }

        void IList.Clear()
        {
            ClearChildren();
        }

        bool IList.Contains(object value)
        {
            return value is IReceptRecord record && IndexOfRecord(GetRecords(), record) >= 0;
        }

        int IList.IndexOf(object value)
        {
            return value is IReceptRecord record ? IndexOfRecord(GetRecords(), record) : -1;
        }

        void IList.Insert(int index, object value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// レコードを管理する子孫のモデルを、その子ごと削除します
        /// </summary>
        void IList.Remove(object value)
        {
            // A non-record becomes null and finds nothing. The model's own record is skipped, so a
            // model cannot remove itself through its own list.
            var model = FindModel(value as IReceptRecord);
            if (model != null && model != this)
            {
                model.Remove();
            }
        }

        /// <summary>
        /// Looks up the record at the index, then removes the model that holds it, together with
        /// its descendants.
        /// </summary>
        void IList.RemoveAt(int index)
        {
            ((IList)this).Remove(this[index]);
        }

        void ICollection.CopyTo(Array array, int index)
        {
            foreach (var record in GetRecords())
            {
                // Writes records in file order starting at index.
                array.SetValue(record, index++);
            }
        }

        public IEnumerator<IReceptRecord> GetEnumerator()
        {
            return GetRecords().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region IBindingList

        bool IBindingList.AllowNew
        {
            get { return false; }
        }

        bool IBindingList.AllowEdit
        {
            get { return true; }
        }

        bool IBindingList.AllowRemove
        {
            get { return true; }
        }

        bool IBindingList.SupportsChangeNotification
        {
            get { return true; }
        }

        bool IBindingList.SupportsSearching
        {
            get { return false; }
        }

        bool IBindingList.SupportsSorting
        {
            get { return false; }
        }

        bool IBindingList.IsSorted
        {
            get { return false; }
        }

        PropertyDescriptor IBindingList.SortProperty
        {
            get { return null; }
        }

        ListSortDirection IBindingList.SortDirection
        {
            get { return ListSortDirection.Ascending; }
        }

        /// <summary>
        /// 追加するレコードの型が決まらないため、型を指定するAddNew&lt;TRecord&gt;を使います
        /// </summary>
        object IBindingList.AddNew()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// No search indexes are kept, so adding or removing one does nothing.
        /// </summary>
        void IBindingList.AddIndex(PropertyDescriptor property)
        {
        }

        void IBindingList.RemoveIndex(PropertyDescriptor property)
        {
        }

        void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            throw new NotSupportedException();
        }

        void IBindingList.RemoveSort()
        {
            throw new NotSupportedException();
        }

        int IBindingList.Find(PropertyDescriptor property, object key)
        {
            throw new NotSupportedException();
        }

        #endregion
    }

    /// <summary>
    /// レコードと親モデルの型を持つモデルの基底クラスです
    /// </summary>
    public abstract class ReceptModelBase<TRecord, TParent> : ReceptModelBase
        where TRecord : class, IReceptRecord
        where TParent : class, IReceptModelBase
    {
        protected ReceptModelBase(TRecord data, TParent parent) : base(data, parent)
        {
        }

        /// <summary>
        /// 管理対象のレコードを取得します
        /// </summary>
        public new TRecord Record
        {
            // The constructor takes only a TRecord, so this cast holds; a null record stays null.
            get { return (TRecord)base.Record; }
        }

        /// <summary>
        /// 親モデルを取得します
        /// </summary>
        public new TParent Parent
        {
            // The constructor takes only a TParent, so this cast holds.
            get { return (TParent)base.Parent; }
        }
    }
}
