using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;

namespace RPPMAN.Models
{
    /// <summary>
    /// Model over a row whose child rows are models of their own (patient → receptions →
    /// prescriptions → dispensings, prescription line → drugs). Once loaded, it follows the child
    /// table: a child row added under its row gets a new child model at the end of Children (this
    /// is what NewChild relies on), a child row deleted or rolled back drops its model.
    /// </summary>
    public abstract class CompositeModelBase<TRow, TChild, TChildRow, TChildInterface>
        : ModelBase<TRow>, ICompositeModelBase<TRow, TChildRow, TChildInterface>
        where TRow : IDataRow
        where TChild : ModelBase<TChildRow>, TChildInterface
        where TChildRow : IDataRow
        where TChildInterface : IModelBase
    {
        protected readonly BindingList<TChildInterface> _children;

        /// <summary>
        /// The method of the row interface that lists the row's child rows (GetRPPSTMHISTRows, …);
        /// the tables are not all joined by relations, so parentage is asked of it.
        /// </summary>
        private static readonly MethodInfo s_childRowsMethod = typeof(TRow).GetMethods()
            .FirstOrDefault(method => method.GetParameters().Length == 0 && method.ReturnType == typeof(TChildRow[]));

        /// <summary>
        /// The table holding the rows of TChildRow, looked up once per table of the data set.
        /// </summary>
        private static readonly ConditionalWeakTable<DataTable, DataTable> s_childTables =
            new ConditionalWeakTable<DataTable, DataTable>();

        private DataTable m_childTable;

        protected CompositeModelBase(IModelSet modelset) : base(modelset)
        {
            _children = new ChildList(this);
        }

        /// <summary>
        /// Adding a model sets its Parent to this one unless it already has a parent (clones share
        /// their children with the original).
        /// </summary>
        public BindingList<TChildInterface> Children => _children;

        public abstract TChildInterface NewChild();

        public TChildInterface FindChild(TChildRow row)
        {
            return _children.FirstOrDefault(child => Equals(((IModelBase<TChildRow>)child).DataRow, row));
        }

        public override void Load(TRow row)
        {
            StopFollowingChildRows();
            base.Load(row);
            StartFollowingChildRows();
        }

        public override void Calc依存フィールド()
        {
            base.Calc依存フィールド();
            foreach (var child in _children.ToList())
            {
                child.Calc依存フィールド();
            }
        }

        public override string Dump()
        {
            var text = new StringBuilder(DumpSelf());
            foreach (var child in _children)
            {
                text.Append(Util.Indent(child.Dump()));
            }
            return text.ToString();
        }

        /// <summary>
        /// Deletes the children first, so no child row is left behind whatever the relation's
        /// delete rule is.
        /// </summary>
        public override void Delete()
        {
            foreach (var child in _children.ToList())
            {
                child.Delete();
            }
            base.Delete();
        }

        #region 子行の追跡

        private void StartFollowingChildRows()
        {
            if (!(DataRow is DataRow row) || row.Table?.DataSet == null || s_childRowsMethod == null)
                return;
            m_childTable = s_childTables.GetValue(row.Table, table => table.DataSet.Tables.Cast<DataTable>()
                .FirstOrDefault(childTable => childTable.NewRow() is TChildRow));
            if (m_childTable == null)
                return;
            m_childTable.RowChanged += ChildTable_RowChanged;
            m_childTable.RowDeleting += ChildTable_RowDeleting;
            if (ModelSet is ModelSet modelset)
                modelset.Disposed += ModelSet_Disposed;
        }

        private void StopFollowingChildRows()
        {
            if (m_childTable == null)
                return;
            m_childTable.RowChanged -= ChildTable_RowChanged;
            m_childTable.RowDeleting -= ChildTable_RowDeleting;
            if (ModelSet is ModelSet modelset)
                modelset.Disposed -= ModelSet_Disposed;
            m_childTable = null;
        }

        private void ModelSet_Disposed(object sender, EventArgs e)
        {
            StopFollowingChildRows();
        }

        private bool IsMyChildRow(DataRow row)
        {
            return row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached
                && ((TChildRow[])s_childRowsMethod.Invoke(DataRow, null)).Any(child => ReferenceEquals(child, row));
        }

        private void ChildTable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            switch (e.Action)
            {
                case DataRowAction.Add:
                case DataRowAction.Rollback:
                    if (e.Row is TChildRow childRow && IsMyChildRow(e.Row) && FindChild(childRow) == null)
                    {
                        var child = (TChild)Activator.CreateInstance(typeof(TChild),
                            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                            new object[] { ModelSet }, null);
                        // Loaded before it is added, so the list's listeners (a bound grid, the
                        // totals beside it) see the new line with its row.
                        child.Parent = this;
                        child.Load(childRow);
                        _children.Add(child);
                    }
                    else if (e.Action == DataRowAction.Rollback && e.Row.RowState == DataRowState.Detached)
                    {
                        RemoveChildOf(e.Row);
                    }
                    break;
            }
        }

        private void ChildTable_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            RemoveChildOf(e.Row);
        }

        private void RemoveChildOf(DataRow row)
        {
            if (!(row is TChildRow childRow))
                return;
            var child = FindChild(childRow);
            if (child != null)
                _children.RemoveRef(child);
        }

        #endregion

        /// <summary>
        /// Children list that links each model it receives to this composite. It sorts (the
        /// reception list sorts a patient's receptions by 調剤日 and ID) and finds by property.
        /// </summary>
        private sealed class ChildList : SortableBindingList<TChildInterface>
        {
            private readonly CompositeModelBase<TRow, TChild, TChildRow, TChildInterface> m_owner;

            internal ChildList(CompositeModelBase<TRow, TChild, TChildRow, TChildInterface> owner)
            {
                m_owner = owner;
            }

            protected override void InsertItem(int index, TChildInterface item)
            {
                if (item != null && item.Parent == null)
                    item.Parent = m_owner;
                base.InsertItem(index, item);
            }

            protected override void SetItem(int index, TChildInterface item)
            {
                if (item != null && item.Parent == null)
                    item.Parent = m_owner;
                base.SetItem(index, item);
            }
        }
    }
}
