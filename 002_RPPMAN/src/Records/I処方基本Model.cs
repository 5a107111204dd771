using System.ComponentModel;

using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Records
{
    /// <summary>
    /// 区分:30 処方基本レコードを管理するモデルを表すインターフェイスです
    /// </summary>
    public interface I処方基本Model : IReceptModelBase, INotifyPropertyChanged
    {
        /// <summary>
        /// 調剤情報のリストを取得します
        /// </summary>
        C調剤情報List 調剤List { get; }

        /// <summary>
        /// 医薬品のリストを取得します
        /// </summary>
        C医薬品List 医薬品List { get; }

        /// <summary>
        /// 特定器材のリストを取得します
        /// </summary>
        C特定器材List 特定器材List { get; }

        /// <summary>
        /// コメントのリストを取得します
        /// </summary>
        CコメントList コメントList { get; }

        /// <summary>
        /// 処方と調剤報酬明細からレコードを計算します
        /// </summary>
        void Calc処方(I処方 処方, I調剤報酬明細 調剤報酬明細);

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
