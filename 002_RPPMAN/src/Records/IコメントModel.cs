using System.ComponentModel;

using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Records
{
    /// <summary>
    /// 区分:20 コメントレコードを管理するモデルを表すインターフェイスです
    /// </summary>
    public interface IコメントModel : IReceptModelBase, INotifyPropertyChanged
    {
        /// <summary>
        /// コメントの内容からレコードを計算します
        /// </summary>
        void Calcコメント(Iコメント コメント);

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
