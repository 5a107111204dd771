using RPPMAN.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace RPPMAN.Records
{
    /// <summary>
    /// 返戻理由レコードを表すインターフェース
    /// </summary>
    public interface I返戻理由Model :
        IReceptModelBase,
        INotifyPropertyChanged,
        IBindingList,
        IEnumerable<IReceptRecord>
    {
        /// <summary>
        /// 処理年月
        /// </summary>
        DateTime 処理年月 { get; set; }

        /// <summary>
        /// 返戻区分
        /// </summary>
        返戻区分コード 返戻区分 { get; set; }

        /// <summary>
        /// 返戻事由コード
        /// </summary>
        string 返戻事由コード { get; set; }

        /// <summary>
        /// 返戻事由
        /// </summary>
        string 返戻理由 { get; set; }

        /// <summary>
        /// 補足事項
        /// </summary>
        string 補足事項 { get; set; }

        /// <summary>
        /// 補正情報
        /// </summary>
        int? 補正情報 { get; set; }

        /// <summary>
        /// 増減点連絡書年月
        /// </summary>
        DateTime? 増減点連絡書年月 { get; set; }

        /// <summary>
        /// 検索番号
        /// </summary>
        string 検索番号 { get; set; }

        /// <summary>
        /// 複数レセプト検索番号
        /// </summary>
        string 複数レセプト検索番号 { get; set; }
    }
}
