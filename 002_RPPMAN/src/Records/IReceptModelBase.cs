using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace RPPMAN.Records
{
    /// <summary>
    /// レセプトのレコードを管理するモデルを表すインターフェイスです
    /// </summary>
    public interface IReceptModelBase : INotifyPropertyChanged, IBindingList, IList, ICollection, IEnumerable, IEnumerable<IReceptRecord>
    {
        /// <summary>
        /// ファイルモデルを取得します
        /// </summary>
        ReceptFileModel FileModel { get; }

        /// <summary>
        /// 管理対象のレコードを取得します
        /// </summary>
        IReceptRecord Record { get; }

        /// <summary>
        /// 親モデルを取得します
        /// </summary>
        IReceptModelBase Parent { get; }

        /// <summary>
        /// このモデルを親から削除します
        /// </summary>
        void Remove();

        /// <summary>
        /// 子モデルを削除します
        /// </summary>
        void RemoveChild(IReceptModelBase child);

        /// <summary>
        /// このモデルと子モデルのレコードを取得します
        /// </summary>
        IEnumerable<IReceptRecord> GetRecords();

        /// <summary>
        /// 子モデルをすべて削除します
        /// </summary>
        void ClearChildren();

        /// <summary>
        /// Public, so callers outside the model can raise list and property change notifications on
        /// it.
        /// </summary>
        void OnListChanged(ListChangedEventArgs e);

        void OnPropertyChanged(string propertyName);

        /// <summary>
        /// Tells whether a list change has been raised on this model.
        /// </summary>
        bool HasListChanged();

        /// <summary>
        /// 指定したレコード型の子モデルを新規に追加します
        /// </summary>
        IReceptModelBase AddNew<TRecord>() where TRecord : ReceptRecord, new();
    }
}
