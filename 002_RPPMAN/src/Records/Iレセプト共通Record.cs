using System;
using System.Collections.Generic;
using System.ComponentModel;

using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.RecordInterfaces;

namespace RPPMAN.Records
{
    /// <summary>
    /// 区分:10 レセプト共通レコードとして使えることを表すインターフェイスです
    /// </summary>
    public interface Iレセプト共通Record : IReceptRecord, INotifyPropertyChanged
    {
        /// <summary>
        /// ３７．保険医を取得します
        /// </summary>
        IList<Cレセプト共通Record.保険医> 保険医List { get; }

        /// <summary>
        /// ３２．関連データを取得および設定します
        /// </summary>
        Cレセプト共通Record.C関連データ 関連データ { get; set; }

        /// <summary>
        /// ２２．レセプト番号を取得および設定します
        /// </summary>
        int レセプト番号 { get; set; }

        /// <summary>
        /// ２１．レセプト種別を取得および設定します
        /// </summary>
        Iレセプト種別 レセプト種別 { get; set; }

        /// <summary>
        /// ２３．調剤年月を取得および設定します
        /// </summary>
        DateTime 調剤年月 { get; set; }

        /// <summary>
        /// ２４．氏名を取得および設定します
        /// </summary>
        string 氏名 { get; set; }

        /// <summary>
        /// ２５．男女区分を取得および設定します
        /// </summary>
        男女区分コード 男女区分 { get; set; }

        /// <summary>
        /// ２６．生年月日を取得および設定します
        /// </summary>
        DateTime 生年月日 { get; set; }

        /// <summary>
        /// ２７．給付割合を取得および設定します
        /// </summary>
        int? 給付割合 { get; set; }

        /// <summary>
        /// ２８．レセプト特記事項を取得して、子リスト <see cref="I特記事項Model" /> を介してこのインスタンスの管理対象の特記事項インスタンス（<see cref="I特記事項Model" />提供のインスタンス）に設定します
        /// </summary>
        Iレセプト特記事項List レセプト特記事項 { get; set; }

        /// <summary>
        /// ２９．医療機関名称_所在地_コード_都道府県を取得および設定します
        /// </summary>
        string 医療機関名称_所在地_コード_都道府県 { get; set; }

        /// <summary>
        /// ３０．医療機関名称_所在地_コード_点数表を取得および設定します
        /// </summary>
        string 医療機関名称_所在地_コード_点数表 { get; set; }

        /// <summary>
        /// ３０．医療機関名称_所在地_コード_医療機関コードを取得および設定します
        /// </summary>
        string 医療機関名称_所在地_コード_医療機関コード { get; set; }

        /// <summary>
        /// ３１．医療機関名称_所在地_名称を取得および設定します
        /// </summary>
        string 医療機関名称_所在地_名称 { get; set; }

        /// <summary>
        /// ３１．医療機関名称_所在地_所在地を取得および設定します
        /// </summary>
        string 医療機関名称_所在地_所在地 { get; set; }

        /// <summary>
        /// ３２．麻薬免許番号を取得および設定します
        /// </summary>
        string 麻薬免許番号 { get; set; }

        /// <summary>
        /// ３３．調剤録番号等を取得および設定します
        /// </summary>
        string 調剤録番号等 { get; set; }

        /// <summary>
        /// 予備を取得します
        /// </summary>
        string 予備 { get; }

        /// <summary>
        /// ３６．検索番号を取得および設定します
        /// </summary>
        string 検索番号 { get; set; }

        /// <summary>
        /// ３７．記録条件仕様年月情報を取得および設定します
        /// </summary>
        DateTime? 記録条件仕様年月情報 { get; set; }

        /// <summary>
        /// ３８．請求情報を取得および設定します
        /// </summary>
        string 請求情報 { get; set; }

        /// <summary>
        /// ３９．一部負担金区分を取得および設定します
        /// </summary>
        一部負担金区分コード? 一部負担金区分 { get; set; }

        /// <summary>
        /// ４０．カタカナ_氏名を取得および設定します
        /// </summary>
        string カタカナ_氏名 { get; set; }
    }
}
