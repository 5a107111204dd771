/*
 * Sets the common model contract: change notification, an owning model set, a settable parent,
 * dependent-field recalculation, deletion, and warning and error texts.
 */
using RPPMAN.ReceptDataSetInterfaces;
using System.ComponentModel;

namespace RPPMAN.ModelInterfaces
{
    public interface IModelBase : INotifyPropertyChanged, IUseDefaultTypeConverter
    {
        IModelSet ModelSet { get; }

        IModelBase Parent { get; set; }

        void Calc依存フィールド();

        string Dump();

        void Delete();

        string GetWarningText();

        string GetErrorText();        
    }

    /// <summary>
    /// Ties a model to one data row type; Load takes the row in, and DataRow reads it back.
    /// </summary>
    public interface IModelBase<T> : IModelBase
        where T : IDataRow
    {
        void Load(T row);

        T DataRow { get; }
    }
}
