using System.Collections.Generic;
using System.ComponentModel;

namespace RPPMAN.Records
{
    /// <summary>
    /// 履歴管理情報レコードを管理するモデルを表すインターフェイスです
    /// </summary>
    public interface I履歴管理情報Model :
        IReceptModelBase,
        INotifyPropertyChanged,
        IBindingList,
        IEnumerable<IReceptRecord>
    {
    }
}
