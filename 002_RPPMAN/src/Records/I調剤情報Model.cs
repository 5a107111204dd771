using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.RecordInterfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace RPPMAN.Records
{
    /// <summary>
    /// 調剤情報レコードを表すインターフェース
    /// </summary>
    public interface I調剤情報Model :
        IReceptModelBase,
        INotifyPropertyChanged,
        IBindingList,
        IEnumerable<IReceptRecord>
    {
        /// <summary>
        /// 加算料リスト
        /// </summary>
        System.Collections.Generic.IList<C調剤情報Record.加算料> 加算料List { get; }

        /// <summary>
        /// Read-only sequence of the additional fees as points after a split, set beside the
        /// editable additional-fee list. Unlike that list it is only enumerable, so callers cannot
        /// add to it or index into it and must treat it as a derived view. The
        /// dispensing-management fee after a split, declared next, is likewise read-only and
        /// nullable, so null means there is no value after a split. These two members appear only
        /// on this list form and not on the record form, so they exist only where calculation is
        /// done. Calc調剤 takes the dispensing entry and its statement, and the rest of the type
        /// follows the record form field by field: fee pairs of payer split, code and points,
        /// split-dispensing counts, and the reduction total with one value for each of the four
        /// public payers. The drug-preparation fee category and target number are not nullable,
        /// whereas the matching management-fee fields are, so a management fee may be absent while
        /// the preparation fee is always present.
        /// </summary>
        System.Collections.Generic.IEnumerable<C調剤情報Record.加算料> 加算料List_分割後点数 { get; }

        /// <summary>
        /// 調剤管理料_分割後点数
        /// </summary>
        int? 調剤管理料_分割後点数 { get; }

        /// <summary>
        /// 調剤情報の計算を行う
        /// </summary>
        /// <param name="調剤">元となる値</param>
        /// <param name="調剤報酬明細">調剤報酬明細情報</param>
        void Calc調剤(I調剤 調剤, I調剤報酬明細 調剤報酬明細);

        /// <summary>
        /// 医師番号
        /// </summary>
        int 医師番号 { get; set; }

        /// <summary>
        /// 処方月日
        /// </summary>
        DateTime 処方月日 { get; set; }

        /// <summary>
        /// 調剤月日
        /// </summary>
        DateTime 調剤月日 { get; set; }

        /// <summary>
        /// 処方せん受付回
        /// </summary>
        int 処方せん受付回 { get; set; }

        /// <summary>
        /// 調剤数量
        /// </summary>
        int 調剤数量 { get; set; }

        /// <summary>
        /// 薬剤調製料_負担区分
        /// </summary>
        I負担区分 薬剤調製料_負担区分 { get; set; }

        /// <summary>
        /// 薬剤調製料_算定区分
        /// </summary>
        算定区分コード 薬剤調製料_算定区分 { get; set; }

        /// <summary>
        /// 薬剤調製料_算定先No
        /// </summary>
        int 薬剤調製料_算定先No { get; set; }

        /// <summary>
        /// 薬剤調製料_コード
        /// </summary>
        薬剤調製料コード? 薬剤調製料_コード { get; set; }

        /// <summary>
        /// 薬剤調製料_点数
        /// </summary>
        int? 薬剤調製料_点数 { get; set; }

        /// <summary>
        /// 分割調剤_分割区分
        /// </summary>
        int? 分割調剤_分割区分 { get; set; }

        /// <summary>
        /// 分割調剤_前回までの数量
        /// </summary>
        int? 分割調剤_前回までの数量 { get; set; }

        /// <summary>
        /// 薬剤料_点数
        /// </summary>
        int 薬剤料_点数 { get; set; }

        /// <summary>
        /// 薬剤料_予備
        /// </summary>
        object 薬剤料_予備 { get; }

        /// <summary>
        /// 一包化日数
        /// </summary>
        int? 一包化日数 { get; set; }

        /// <summary>
        /// 分割調剤種類
        /// </summary>
        分割調剤種類コード? 分割調剤種類 { get; set; }

        /// <summary>
        /// 分割調剤_前回までの一包化日数
        /// </summary>
        int? 分割調剤_前回までの一包化日数 { get; set; }

        /// <summary>
        /// 医師の指示による分割調剤_コード
        /// </summary>
        調剤基本料加算コード? 医師の指示による分割調剤_コード { get; set; }

        /// <summary>
        /// 医師の指示による分割調剤_分割区分
        /// </summary>
        int? 医師の指示による分割調剤_分割区分 { get; set; }

        /// <summary>
        /// 医師の指示による分割調剤_分割対象調剤数量
        /// </summary>
        int? 医師の指示による分割調剤_分割対象調剤数量 { get; set; }

        /// <summary>
        /// 医師の指示による分割調剤_分割対象一包化日数
        /// </summary>
        int? 医師の指示による分割調剤_分割対象一包化日数 { get; set; }

        /// <summary>
        /// 包括管理料等
        /// </summary>
        包括管理料等コード? 包括管理料等 { get; set; }

        /// <summary>
        /// 他医療機関受診に係る処方せん受付
        /// </summary>
        他医療機関受診コード? 他医療機関受診に係る処方せん受付 { get; set; }

        /// <summary>
        /// 外来服薬支援料２_負担区分
        /// </summary>
        I負担区分 外来服薬支援料２_負担区分 { get; set; }

        /// <summary>
        /// 外来服薬支援料２_コード
        /// </summary>
        薬学管理料コード? 外来服薬支援料２_コード { get; set; }

        /// <summary>
        /// 外来服薬支援料２_点数
        /// </summary>
        int? 外来服薬支援料２_点数 { get; set; }

        /// <summary>
        /// 調剤管理料_負担区分
        /// </summary>
        I負担区分 調剤管理料_負担区分 { get; set; }

        /// <summary>
        /// 調剤管理料_算定区分
        /// </summary>
        算定区分コード? 調剤管理料_算定区分 { get; set; }

        /// <summary>
        /// 調剤管理料_算定先No
        /// </summary>
        int? 調剤管理料_算定先No { get; set; }

        /// <summary>
        /// 調剤管理料_コード
        /// </summary>
        薬学管理料コード? 調剤管理料_コード { get; set; }

        /// <summary>
        /// 調剤管理料_点数
        /// </summary>
        int? 調剤管理料_点数 { get; set; }

        /// <summary>
        /// 調剤管理料_時間外加算_負担区分
        /// </summary>
        I負担区分 調剤管理料_時間外加算_負担区分 { get; set; }

        /// <summary>
        /// 調剤管理料_時間外加算＿コード
        /// </summary>
        薬学管理料コード? 調剤管理料_時間外加算_コード { get; set; }

        /// <summary>
        /// 調剤管理料_時間外加算_点数
        /// </summary>
        int? 調剤管理料_時間外加算_点数 { get; set; }

        /// <summary>
        /// 薬剤料減算_減算区分
        /// </summary>
        減算区分コード? 薬剤料減算_減算区分 { get; set; }

        /// <summary>
        /// 薬剤料減算_合計
        /// </summary>
        int? 薬剤料減算_合計 { get; set; }

        /// <summary>
        /// 薬剤料減算_第一公費
        /// </summary>
        int? 薬剤料減算_第一公費 { get; set; }

        /// <summary>
        /// 薬剤料減算_第二公費
        /// </summary>
        int? 薬剤料減算_第二公費 { get; set; }

        /// <summary>
        /// 薬剤料減算_第三公費
        /// </summary>
        int? 薬剤料減算_第三公費 { get; set; }

        /// <summary>
        /// 薬剤料減算_第四公費
        /// </summary>
        int? 薬剤料減算_第四公費 { get; set; }
    }
}
