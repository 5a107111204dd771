using System.ComponentModel;

using RPPMAN.ModelInterfaces;

namespace RPPMAN.Records
{
    /// <summary>
    /// 区分:13 公費レコードを管理するモデルを表すインターフェイスです
    /// </summary>
    public interface I公費Model : IReceptModelBase, INotifyPropertyChanged, I公的負担Record
    {
        /// <summary>
        /// 公費と調剤報酬明細からレコードを計算します
        /// </summary>
        void Calc公費(I公費 公費, I調剤報酬明細 調剤報酬明細);

        /// <summary>
        /// 計算元の公費を取得します
        /// </summary>
        I公費 公費 { get; }

        /// <summary>
        /// ３３．公費負担医療_負担者番号を取得および設定します
        /// </summary>
        string 公費負担医療_負担者番号 { get; set; }

        /// <summary>
        /// ３４．公費負担医療_受給者番号を取得および設定します
        /// </summary>
        string 公費負担医療_受給者番号 { get; set; }

        /// <summary>
        /// ３５．公費負担医療_任意給付区分を取得および設定します
        /// </summary>
        string 公費負担医療_任意給付区分 { get; set; }

        /// <summary>
        /// 予備１を取得します
        /// </summary>
        object 予備1 { get; }

        /// <summary>
        /// ４４．一部負担金額を取得および設定します
        /// </summary>
        int? 一部負担金額 { get; set; }

        /// <summary>
        /// 予備２を取得および設定します
        /// </summary>
        object 予備2 { get; set; }

        /// <summary>
        /// ４７．公費給付対象一部負担金を取得および設定します
        /// </summary>
        int? 公費給付対象一部負担金 { get; set; }
    }
}
