using System.ComponentModel;

using RPPMAN.Enums;

namespace RPPMAN.Records
{
    /// <summary>
    /// 区分:13 公費レコードとして使えることを表すインターフェイスです。
    /// </summary>
    public interface I公費Record : IReceptRecord, INotifyPropertyChanged
    {
        /// <summary>
        /// ３３．公費負担医療_負担者番号を取得および設定します
        /// </summary>
        string 公費負担医療_負担者番号 { get; set; }

        /// <summary>
        /// ３４．公費負担医療_受給者番号を取得および設定します
        /// </summary>
        string 公費負担医療_受給者番号 { get; set; }

        /// <summary>
        /// ３５．公費負担医療_任意給付区分
        /// </summary>
        string 公費負担医療_任意給付区分 { get; set; }

        /// <summary>
        /// ３８．処方箋受付回数を取得および設定します
        /// </summary>
        int 処方箋受付回数 { get; set; }

        /// <summary>
        /// ３９．合計点数を取得および設定します
        /// </summary>
        int 合計点数 { get; set; }

        /// <summary>
        /// ３９．予備１を取得します
        /// </summary>
        /// <remarks> 全部0、VB6では文字型0x30</remarks>
        object 予備1 { get; }

        /// <summary>
        /// ４４．一部負担金額を取得および設定します
        /// </summary>
        int? 一部負担金額 { get; set; }

        /// <summary>
        /// ４７．予備２を取得および設定します
        /// </summary>
        /// <remarks> 全部0、VB6では文字型0x30</remarks>
        object 予備2 { get; set; }

        /// <summary>
        /// ４７．公費給付対象一部負担金を取得および設定します
        /// </summary>
        int? 公費給付対象一部負担金 { get; set; }
    }
}
