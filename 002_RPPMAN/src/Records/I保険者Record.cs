using System.ComponentModel;

using RPPMAN.Enums;

namespace RPPMAN.Records
{
    /// <summary>
    /// 区分:11 保険者レセプトレコードとして使えることを表すインターフェイスです
    /// </summary>
    public interface I保険者Record : IReceptRecord, INotifyPropertyChanged
    {
        /// <summary>
        /// ３３．保険者番号を取得および設定します
        /// </summary>
        string 保険者番号 { get; set; }

        /// <summary>
        /// ３４．被保険者証の記号を取得および設定します
        /// </summary>
        string 被保険者証の記号 { get; set; }

        /// <summary>
        /// ３４．被保険者証の番号を取得および設定します
        /// </summary>
        string 被保険者証の番号 { get; set; }

        /// <summary>
        /// ３９．処方箋受付回数を取得または設定します
        /// </summary>
        int 処方箋受付回数 { get; set; }

        /// <summary>
        /// ３５．合計点数を取得および設定します
        /// </summary>
        int 合計点数 { get; set; }

        /// <summary>
        /// ３６．予備１を取得します
        /// </summary>
        /// <remarks> 全部0、VB6では文字型0x30</remarks>
        object 予備1 { get; }

        /// <summary>
        /// ４７．職務上の事由を取得および設定します
        /// </summary>
        職務上の事由コード? 職務上の事由 { get; set; }

        /// <summary>
        /// ４８． 証明書番号を取得および設定します
        /// </summary>
        string 証明書番号 { get; set; }

        /// <summary>
        /// ４９． 一部負担金を取得および設定します
        /// </summary>
        int? 一部負担金 { get; set; }

        /// <summary>
        /// ５１． 負担金額減免_予備を取得します
        /// </summary>
        /// <remarks> 全部0、VB6では文字型0x30</remarks>
        object 負担金額減免_予備 { get; }

        /// <summary>
        /// ５２． 負担金額減免_減免区分を取得および設定します
        /// </summary>
        減免区分コード? 負担金額減免_減免区分 { get; set; }

        /// <summary>
        /// ５３． 　負担金額減免_減免割合を取得および設定します
        /// </summary>
        int? 負担金額減免_減免割合 { get; set; }

        /// <summary>
        /// ５４． 負担金額減免_減免金額を取得および設定します
        /// </summary>
        int? 負担金額減免_減免金額 { get; set; }
    }
}
