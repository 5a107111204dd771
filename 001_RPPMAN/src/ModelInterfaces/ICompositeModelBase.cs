/*
 * Extends the row-backed model with a bindable list of child models, creation of a new child, and
 * lookup of a child by its row.
 */
using RPPMAN.ReceptDataSetInterfaces;
using System.ComponentModel;

namespace RPPMAN.ModelInterfaces
{
    public interface ICompositeModelBase<TDataRow, TChildDataRow, TChildInterface> : IModelBase<TDataRow>
        where TDataRow : IDataRow
        where TChildDataRow : IDataRow
        where TChildInterface : IModelBase
    {
        /// <summary>
        /// A BindingList raises list-change events, so bound views follow added and removed
        /// children.
        /// </summary>
        BindingList<TChildInterface> Children { get; }

        TChildInterface NewChild();

        TChildInterface FindChild(TChildDataRow row);
    }
}
