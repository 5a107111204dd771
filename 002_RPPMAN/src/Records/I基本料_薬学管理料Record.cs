using System;
using System.ComponentModel;
using RPPMAN.Enums;
using RPPMAN.RecordInterfaces;

namespace RPPMAN.Records
{
    /// <summary>
    /// 基本料薬学管理料レコードを表すインターフェース
    /// </summary>
    public interface I基本料_薬学管理料Record :
        IReceptRecord,
        INotifyPropertyChanged
    {
        /// <summary>
        /// 薬学管理料List
        /// </summary>
        System.Collections.Generic.IList<C基本料_薬学管理料Record.薬学管理料> 薬学管理料List { get; }

        /// <summary>
        /// 摘要薬学管理料List
        /// </summary>
        System.Collections.Generic.IList<C基本料_薬学管理料Record.薬学管理料> 摘要薬学管理料List { get; }

        /// <summary>
        /// Basic-fee additions, the third list beside the two pharmacy-management lists; the record
        /// exposes only a getter, so entries are changed through the list itself rather than by
        /// replacing it.
        /// </summary>
        System.Collections.Generic.IList<C基本料_薬学管理料Record.調剤基本料加算> 調剤基本料加算List { get; }
        /// <summary>
        /// 算定日
        /// </summary>
        DateTime? 算定日 { get; set; }

        /// <summary>
        /// 処方せん受付回
        /// </summary>
        int 処方せん受付回 { get; set; }

        /// <summary>
        /// 調剤基本料 負担区分
        /// </summary>
        I負担区分 調剤基本料_負担区分 { get; set; }

        /// <summary>
        /// 調剤基本料 コード
        /// </summary>
        調剤基本料コード 調剤基本料_コード { get; set; }

        /// <summary>
        /// 調剤基本料 点数
        /// </summary>
        int? 調剤基本料_点数 { get; set; }

        /// <summary>
        /// 予備2
        /// </summary>
        object 予備2 { get; }

        /// <summary>
        /// 前回調剤年月日
        /// </summary>
        DateTime? 前回調剤年月日 { get; set; }

        /// <summary>
        /// 前回調剤数量
        /// </summary>
        int? 前回調剤数量 { get; set; }

        /// <summary>
        /// 包括管理料等
        /// </summary>
        包括管理料等コード? 包括管理料等 { get; set; }

        /// <summary>
        /// 他医療機関受診に係る処方せん受付
        /// </summary>
        他医療機関受診コード? 他医療機関受診に係る処方せん受付 { get; set; }

        /// <summary>
        /// 医師の指示による分割調剤_調剤基本料_コード
        /// </summary>
        調剤基本料加算コード? 医師の指示による分割調剤_調剤基本料_コード { get; set; }

        /// <summary>
        /// 医師の指示による分割調剤_薬学管理料_コード
        /// </summary>
        調剤基本料加算コード? 医師の指示による分割調剤_薬学管理料_コード { get; set; }

        /// <summary>
        /// 医師の指示による分割調剤_摘要薬学管理料_コード
        /// </summary>
        調剤基本料加算コード? 医師の指示による分割調剤_摘要薬学管理料_コード { get; set; }
    }
}
