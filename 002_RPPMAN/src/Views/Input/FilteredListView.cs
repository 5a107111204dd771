using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 元のリストから検索文字列に一致する項目だけを並べるリスト。
    /// BindingSource.Filter に入力された文字列がそのまま検索文字列になる。
    /// </summary>
    /// <typeparam name="T">項目の型</typeparam>
    public abstract class FilteredListView<T> : BindingList<T>, IBindingListView
    {
        private readonly IEnumerable<T> m_data;
        private string m_filter = "";
        private bool m_enableUpdate = true;
        private bool m_searched;

        protected FilteredListView(IEnumerable<T> data)
        {
            m_data = data;
            AllowNew = true;
            // A source that reports its changes (a BindingList of models) is searched again on
            // each change, while EnableUpdate is on.
            if (m_data is IBindingList source)
            {
                new WeakListChangedHandler(this, source);
            }
        }

        /// <summary>
        /// 元のリストの変更に合わせて検索し直すかどうか。
        /// 編集中の行が一覧から消えないように、編集中は false にする。
        /// true に戻したときに検索し直す。
        /// </summary>
        public bool EnableUpdate
        {
            get
            {
                return m_enableUpdate;
            }
            set
            {
                var changed = !m_enableUpdate && value;
                m_enableUpdate = value;
                if (changed)
                {
                    Update();
                }
            }
        }

        /// <summary>
        /// 項目が検索文字列に一致するかどうか。
        /// </summary>
        protected abstract bool IsMatch(T item, string filter);

        /// <summary>
        /// 元のリストを検索して、一致した項目で一覧を作り直す。
        /// </summary>
        protected virtual void Search(string filter)
        {
            m_searched = true;
            var result = m_data.Where(item => IsMatch(item, filter)).ToList();
            if (Count <= result.Count && this.SequenceEqual(result.Take(Count)))
            {
                // Only new matches (a row just added to the source): they are added as such, so
                // the bound grid keeps its current row.
                foreach (var item in result.Skip(Count))
                {
                    Add(item);
                }
                return;
            }

            // One line gone (a row just deleted from the source): it is removed as such, so the
            // bound CurrencyManager moves its position off it (Mono's, on a reset, reads the
            // current line at the old position first).
            if (Count == result.Count + 1)
            {
                var gone = this.Zip(result, (item, match) => Equals(item, match)).TakeWhile(same => same).Count();
                if (this.Skip(gone + 1).SequenceEqual(result.Skip(gone)))
                {
                    RemoveAt(gone);
                    return;
                }
            }

            var raise = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            try
            {
                ClearItems();
                foreach (var item in result)
                {
                    Add(item);
                }
            }
            finally
            {
                RaiseListChangedEvents = raise;
            }
            ResetBindings();
        }

        /// <summary>
        /// 今の検索文字列で検索し直す(EnableUpdate にかかわらず)。
        /// </summary>
        public void Update()
        {
            Search(m_filter);
        }

        /// <summary>
        /// 文字列を半角全角やひらがなカタカナの違いに寛容に、文字列が含まれるか調査する。
        /// </summary>
        protected static bool Contains(string source, string value)
        {
            if (source == null)
            {
                return false;
            }
            return Util.Contains(source, value);
        }

        /// <summary>
        /// 複数の型のプロパティを並べる(同じ名前のものは先の型のもの)。ITypedList の実装用。
        /// </summary>
        protected static PropertyDescriptorCollection ConcatProperties(params Type[] types)
        {
            var list = new List<PropertyDescriptor>();
            foreach (var type in types)
            {
                foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(type))
                {
                    if (!list.Any(p => p.Name == property.Name))
                    {
                        list.Add(property);
                    }
                }
            }
            return new PropertyDescriptorCollection(list.ToArray());
        }

        private void Source_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Changes of a single item's value are shown by the item itself; added, removed and
            // reset sources are searched again.
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                return;
            }
            if (m_enableUpdate)
            {
                Update();
            }
        }

        /// <summary>
        /// Holds the view weakly, so that a long-lived source (the drug lists are static) does not
        /// keep every view made over it; the handler leaves the source once its view is gone.
        /// </summary>
        private sealed class WeakListChangedHandler
        {
            private readonly WeakReference<FilteredListView<T>> m_view;
            private readonly IBindingList m_source;

            internal WeakListChangedHandler(FilteredListView<T> view, IBindingList source)
            {
                m_view = new WeakReference<FilteredListView<T>>(view);
                m_source = source;
                m_source.ListChanged += Source_ListChanged;
            }

            private void Source_ListChanged(object sender, ListChangedEventArgs e)
            {
                if (m_view.TryGetTarget(out var view))
                {
                    view.Source_ListChanged(sender, e);
                }
                else
                {
                    m_source.ListChanged -= Source_ListChanged;
                }
            }
        }

        #region IBindingListView

        string IBindingListView.Filter
        {
            get
            {
                return m_filter;
            }
            set
            {
                // The same filter set again (a BindingSource sets its filter on each new list)
                // searches only a list not yet searched.
                var filter = value ?? "";
                if (m_searched && filter == m_filter)
                {
                    return;
                }
                m_filter = filter;
                Update();
            }
        }

        void IBindingListView.RemoveFilter()
        {
            m_filter = "";
            Update();
        }

        bool IBindingListView.SupportsFiltering => true;

        bool IBindingListView.SupportsAdvancedSorting => false;

        ListSortDescriptionCollection IBindingListView.SortDescriptions => null;

        void IBindingListView.ApplySort(ListSortDescriptionCollection sorts)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
