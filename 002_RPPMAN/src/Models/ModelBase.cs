using System.ComponentModel;
using System.Runtime.CompilerServices;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;
using RPPMAN.Views;

namespace RPPMAN.Models
{
    /// <summary>
    /// Base of every model: the model set it was made by, its parent in the model tree, change
    /// notification, and the dump and check texts. Models without a row of their own (the monthly
    /// statement) derive from this one directly.
    /// </summary>
    public abstract class ModelBase : IModelBase, INotifyPropertyChanged, IUseDefaultTypeConverter
    {
        protected ModelBase(IModelSet modelset)
        {
            ModelSet = modelset;
        }

        public IModelSet ModelSet { get; }

        /// <summary>
        /// Set by the parent's Children when this model is added there, or directly for models
        /// that are made outside a list.
        /// </summary>
        public virtual IModelBase Parent { get; set; }

        #region プロパティ変更通知

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        /// <summary>
        /// Writes the fields derived from other fields back to the row; models with derived fields
        /// override it, composites also run it on their children.
        /// </summary>
        public virtual void Calc依存フィールド()
        {
        }

        public abstract string GetWarningText();

        public abstract string GetErrorText();

        /// <summary>
        /// Text of this model for error reports; composites add their children, indented.
        /// </summary>
        public virtual string Dump()
        {
            return DumpSelf();
        }

        public virtual string DumpSelf()
        {
            return ToString() + "\r\n";
        }

        /// <summary>
        /// A model without a row has nothing to delete but its link to the parent.
        /// </summary>
        public virtual void Delete()
        {
            Parent = null;
        }

        /// <summary>
        /// Shows a calculation error to the user; the caller goes on with its fallback value.
        /// </summary>
        protected void ShowError(string format, params object[] args)
        {
            ErrorDialog.Show(format, args);
        }
    }

    /// <summary>
    /// Model over one row of the ReceptDataSet. A new model starts on a new, detached row of the
    /// table that holds its row type; Load puts it on an existing row.
    /// </summary>
    public abstract class ModelBase<TRow> : ModelBase, IModelBase<TRow>
        where TRow : IDataRow
    {
        protected ModelBase(IModelSet modelset) : base(modelset)
        {
            DataRow = (TRow)modelset.CreateDataRow(typeof(TRow));
        }

        public TRow DataRow { get; private set; }

        public virtual void Load(TRow row)
        {
            DataRow = row;
        }

        /// <summary>
        /// Deletes the row; the parent's Children drop this model when the row goes.
        /// </summary>
        public override void Delete()
        {
            DataRow.Delete();
        }
    }
}
