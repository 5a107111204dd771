/*
 * Holds a parent's children in two shapes: ReceptModelList for a run of same-kind children and
 * ReceptModelProperty for at most one child. Each keeps its own storage and turns changes into
 * OnListChanged calls on the parent. An offset function, evaluated when each change happens,
 * locates the first record in the parent's record list. Each added or deleted record gets its own
 * event, and deletions go from the highest index down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace RPPMAN.Records
{
    /// <summary>
    /// 親モデルの下に並ぶ同じ種類の子モデルのリストです。
    /// 追加・削除は親モデルのリスト変更として、親のレコード列での位置（項目番号オフセットからの位置）で通知します。
    /// </summary>
    public class ReceptModelList<TModel, TParent> : IEnumerable<TModel>
        where TModel : class, IReceptModelBase
        where TParent : class, IReceptModelBase
    {
        private readonly List<TModel> m_list = new List<TModel>();
        private readonly TParent m_parent;
        private readonly Func<TModel> m_factory;
        /// <summary>
        /// A function rather than a value, because siblings placed before this list can grow or
        /// shrink after construction.
        /// </summary>
        private readonly Func<int> m_offset;

        /// <param name="parent">親モデル</param>
        /// <param name="factory">AddNewで子モデルを作る関数</param>
        /// <param name="offset">親のレコード列でこのリストの先頭レコードが来る位置</param>
        public ReceptModelList(TParent parent, Func<TModel> factory, Func<int> offset)
        {
            m_parent = parent;
            m_factory = factory;
            m_offset = offset;
        }

        /// <summary>
        /// 子モデルの数を取得します
        /// </summary>
        public int Count
        {
            get { return m_list.Count; }
        }

        public TModel this[int index]
        {
            get { return m_list[index]; }
        }

        /// <summary>
        /// 子モデルとその子孫のレコードの数を取得します
        /// </summary>
        public int RecordCount
        {
            // Recounts every descendant record on each call.
            get { return m_list.Sum(model => model.GetRecords().Count()); }
        }

        /// <summary>
        /// 子モデルを末尾に追加します
        /// </summary>
        public void Add(TModel model)
        {
            // With no listener up the chain, no positions are computed; one ItemAdded with index
            // -1 just marks the change.
            if (!ReceptModelBase.IsObserved(m_parent))
            {
                m_list.Add(model);
                m_parent.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, -1));
                return;
            }
            // Computed before adding, so it points just past the existing records. Example: offset
            // 1, children with 2 and 3 records, a new child with 2 records: ItemAdded at 6, then
            // 7.
            var index = m_offset() + RecordCount;
            m_list.Add(model);
            var count = model.GetRecords().Count();
            for (var i = 0; i < count; i++)
            {
                m_parent.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index + i));
            }
        }

        /// <summary>
        /// ファクトリーで作った子モデルを末尾に追加して返します
        /// </summary>
        public TModel AddNew()
        {
            var model = m_factory();
            Add(model);
            return model;
        }

        /// <summary>
        /// 子モデルをその子孫ごと削除します
        /// </summary>
        public void Remove(TModel model)
        {
            var position = m_list.IndexOf(model);
            if (position < 0)
            {
                return;
            }
            // Skips the records of the children before this one. Example: offset 1, children with
            // 2, 3 and 2 records, removing the second gives index 3.
            var index = m_offset() + m_list.Take(position).Sum(item => item.GetRecords().Count());
            // Counted before RemoveAt; in the example this is 3.
            var count = model.GetRecords().Count();
            m_list.RemoveAt(position);
            // Deletions go from the highest index down, so each reported index is still valid for
            // a listener that drops rows one at a time: 5, 4, 3 in the example.
            for (var i = count - 1; i >= 0; i--)
            {
                m_parent.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index + i));
            }
        }

        /// <summary>
        /// 子モデルをすべて削除します
        /// </summary>
        public void Clear()
        {
            // An empty list sends no Reset.
            if (m_list.Count == 0)
            {
                return;
            }
            m_list.Clear();
            m_parent.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        public IEnumerator<TModel> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// 親モデルの下に高々1件だけ置かれる子モデルです。
    /// 置き換えは親のリスト変更と、親のプロパティ（名前は作成時に指定）の変更として通知します。
    /// </summary>
    public class ReceptModelProperty<TModel, TParent>
        where TModel : class, IReceptModelBase
        where TParent : class, IReceptModelBase
    {
        private readonly TParent m_parent;
        private readonly string m_name;
        private readonly Func<int> m_offset;
        private TModel m_value;

        /// <param name="parent">親モデル</param>
        /// <param name="name">親モデルでのプロパティ名</param>
        /// <param name="offset">親のレコード列でこの子モデルのレコードが来る位置</param>
        public ReceptModelProperty(TParent parent, string name, Func<int> offset)
        {
            m_parent = parent;
            m_name = name;
            m_offset = offset;
        }

        /// <summary>
        /// 子モデルを取得または設定します。nullで削除します。
        /// </summary>
        public TModel Value
        {
            get { return m_value; }
            set
            {
                // Setting the same instance sends no events.
                if (ReferenceEquals(m_value, value))
                {
                    return;
                }
                var index = m_offset();
                // Read before assigning, since RecordCount reads m_value. Example: offset 4, old
                // child with 2 records, new one with 3: ItemDeleted 5, 4, then ItemAdded 4, 5, 6,
                // then the property change.
                var old_count = RecordCount;
                m_value = value;
                for (var i = old_count - 1; i >= 0; i--)
                {
                    m_parent.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index + i));
                }
                var new_count = RecordCount;
                for (var i = 0; i < new_count; i++)
                {
                    m_parent.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index + i));
                }
                m_parent.OnPropertyChanged(m_name);
            }
        }

        /// <summary>
        /// 子モデルとその子孫のレコードの数を取得します
        /// </summary>
        public int RecordCount
        {
            get { return m_value == null ? 0 : m_value.GetRecords().Count(); }
        }
    }
}
