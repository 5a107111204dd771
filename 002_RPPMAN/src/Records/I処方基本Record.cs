using System.ComponentModel;

using RPPMAN.Enums;

namespace RPPMAN.Records
{
    /// <summary>
    /// 区分:30 処方基本レコードとして使えることを表すインターフェイスです
    /// </summary>
    public interface I処方基本Record : IReceptRecord, INotifyPropertyChanged
    {
        /// <summary>
        /// ３２．Noを取得および設定します
        /// </summary>
        int No { get; set; }

        /// <summary>
        /// ３３．剤形コードを取得および設定します
        /// </summary>
        剤形コード 剤形コード { get; set; }

        /// <summary>
        /// ３４．用法_用法コードを取得および設定します
        /// </summary>
        用法コード 用法_用法コード { get; set; }

        /// <summary>
        /// ３５．用法_特別指示を取得および設定します
        /// </summary>
        string 用法_特別指示 { get; set; }

        /// <summary>
        /// ３６．単位薬剤料_合計を取得および設定します
        /// </summary>
        int 単位薬剤料_合計 { get; set; }

        /// <summary>
        /// ３７．単位薬剤料_第一公費を取得および設定します
        /// </summary>
        int? 単位薬剤料_第一公費 { get; set; }

        /// <summary>
        /// ３８．単位薬剤料_第二公費を取得および設定します
        /// </summary>
        int? 単位薬剤料_第二公費 { get; set; }

        /// <summary>
        /// ３９．単位薬剤料_第三公費を取得および設定します
        /// </summary>
        int? 単位薬剤料_第三公費 { get; set; }

        /// <summary>
        /// ４０．単位薬剤料_第四公費を取得および設定します
        /// </summary>
        int? 単位薬剤料_第四公費 { get; set; }
    }
}
