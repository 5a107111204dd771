using RPPMAN.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace RPPMAN.Records
{
    /// <summary>
    /// 薬局情報レコードを表すインターフェース
    /// </summary>
    public interface I薬局情報Model :
        IReceptModelBase,
        INotifyPropertyChanged,
        IBindingList,
        IEnumerable<IReceptRecord>
    {
        /// <summary>
        /// 審査支払機関
        /// </summary>
        審査支払機関コード 審査支払機関 { get; set; }

        /// <summary>
        /// 都道府県
        /// </summary>
        都道府県コード 都道府県 { get; set; }

        /// <summary>
        /// 点数表コード
        /// </summary>
        int 点数表コード { get; }

        /// <summary>
        /// 医療機関コード
        /// </summary>
        int 薬局コード { get; set; }

        /// <summary>
        /// 薬局連絡先名称
        /// </summary>
        string 薬局連絡先名称 { get; set; }

        /// <summary>
        /// 請求年月
        /// </summary>
        DateTime 請求年月 { get; set; }

        /// <summary>
        /// マルチボリューム識別情報
        /// </summary>
        int マルチボリューム識別情報 { get; }

        /// <summary>
        /// 電話番号
        /// </summary>
        string 電話番号 { get; set; }
    }
}
