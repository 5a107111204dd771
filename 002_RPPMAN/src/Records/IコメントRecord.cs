using System.ComponentModel;

using RPPMAN.Enums;

namespace RPPMAN.Records
{
    /// <summary>
    /// 区分:20 コメントレコードとして使えることを表すインターフェイスです
    /// </summary>
    public interface IコメントRecord : IReceptRecord, INotifyPropertyChanged
    {
        /// <summary>
        /// ５７．コメントコードを取得および設定します
        /// </summary>
        コメントコード コメントコード { get; set; }

        /// <summary>
        /// ５８．文字データを取得および設定します
        /// </summary>
        string 文字データ { get; set; }
    }
}
