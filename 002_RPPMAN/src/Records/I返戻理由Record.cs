using System;
using System.ComponentModel;
using RPPMAN.Enums;

namespace RPPMAN.Records
{
    /// <summary>
    /// Kind of data in a returned-claim file; only the value for a claim returned to an insurance
    /// pharmacy is defined.
    /// </summary>
    public enum データ識別コード
    {
        保険薬局への返戻 = 8
    }

    /// <summary>
    /// Category of a returned claim: returned for clerical reasons, returned after review, or
    /// returned after special review. The values run from 1 to 3, and 0 is not a defined member.
    /// </summary>
    public enum 返戻区分コード
    {
        事務上の返戻 = 1,
        審査上の返戻 = 2,
        特別審査上の返戻 = 3
    }


    /// <summary>
    /// 返戻理由レコードを表すインターフェース
    /// </summary>
    public interface I返戻理由Record :
        IReceptRecord,
        INotifyPropertyChanged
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
