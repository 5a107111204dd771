/*
 * A BindingList that sorts in place by one or more property descriptors, compares each property
 * through IComparable, and finds the first item whose property equals a key. Single-column sorts
 * from ApplySortCore are wrapped into a one-entry description collection and take the same
 * ApplySort path. That path stores the descriptions, sorts the underlying List<T> with this class
 * as comparer, and raises a Reset change. Filtering is not supported, and removing a sort leaves
 * the current order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace RPPMAN.Models
{
    public class SortableBindingList<T> : BindingList<T>, IBindingListView, IComparer<T>
    {
        private ListSortDescriptionCollection sortDescriptions;

        protected override bool SupportsSortingCore
        {
            get
            {
                return true;
            }
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            ((IBindingListView)this).ApplySort(new ListSortDescriptionCollection(new[] { new ListSortDescription(prop, direction) }));
        }

        bool IBindingListView.SupportsAdvancedSorting
        {
            get
            {
                return true;
            }
        }

        ListSortDescriptionCollection IBindingListView.SortDescriptions
        {
            get
            {
                return sortDescriptions;
            }
        }

        void IBindingListView.ApplySort(ListSortDescriptionCollection sorts)
        {
            sortDescriptions = sorts;

            // Sorting the backing list directly raises no per-item notifications, so the single
            // Reset below tells bound controls to reload.
            var list = this.Items as List<T>;

            //新規受付は並べ替えない
            if (list.Count > 0 && list[list.Count - 1] is Models.C新規受付)
                return;
            // When the last item is a C新規受付 the method has already returned, so the stored
            // descriptions change while the order stays the same and no Reset is raised.
            list.Sort(this);
            this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        int IComparer<T>.Compare(T x, T y)
        {
            // A null x sorts before any non-null y.
            if (x == null)
            {
                if (y == null)
                    return 0;
                else
                    return -1;
            }

            // Descriptions are tried in order and the first property whose values differ decides;
            // Descending flips the sign, so values 3 and 5 give −1 ascending and 1 descending.
            foreach (ListSortDescription item in sortDescriptions)
            {
                // Values that are not IComparable become null; a null sorts first, and two nulls
                // are equal.
                var tx = item.PropertyDescriptor.GetValue(x) as IComparable;
                var ty = item.PropertyDescriptor.GetValue(y) as IComparable;
                var flag = Compare(tx, ty);
                if (flag != 0)
                {
                    switch (item.SortDirection)
                    {
                        case ListSortDirection.Ascending:
                            return flag;
                        case ListSortDirection.Descending:
                            return -flag;
                        default:
                            throw new NotSupportedException();
                    }
                }
            }
            return 0;
        }

        private int Compare(IComparable x, IComparable y)
        {
            if (x == null)
            {
                if (y == null)
                    return 0;
                else
                    return -1;
            }

            return x.CompareTo(y);
        }

        /// <summary>
        /// Clearing the sort keeps the items in their last sorted order.
        /// </summary>
        protected override void RemoveSortCore()
        {

        }

        protected override bool SupportsSearchingCore
        {
            get
            {
                return true;
            }
        }

        protected override int FindCore(PropertyDescriptor prop, object key)
        {
            var list = this.Items as List<T>;
            // Returns the index of the first item whose property value equals key by key.Equals,
            // or −1 when none match.
            return list.FindIndex(item => key.Equals(prop.GetValue(item)));
        }

        bool IBindingListView.SupportsFiltering
        {
            get
            {
                return false;
            }
        }

        string IBindingListView.Filter
        {
            get
            {
                // Reading the filter throws because no filter is kept.
                throw new NotSupportedException();
            }
            set
            {
                // No filter is the one this list takes: a BindingSource may set its (empty) filter
                // on every list it is given, as Mono's does.
                if (!string.IsNullOrEmpty(value))
                {
                    throw new NotSupportedException();
                }
            }
        }

        void IBindingListView.RemoveFilter()
        {
            // Throws even when no filter is set.
            throw new NotSupportedException();
        }
    }
}
