using System.Drawing;
using System.Drawing.Printing;

namespace RPPMAN.Print
{
    /// <summary>
    /// ページ印刷イベントの引数を表すインターフェイスです
    /// </summary>
    public interface IPrintPageEventArgs
    {
        /// <summary>
        /// 余白と用紙の範囲を変更した引数を返します
        /// </summary>
        IPrintPageEventArgs ModifyBounds(Rectangle marginBounds, Rectangle pageBounds);

        /// <summary>
        /// 描画先を取得します
        /// </summary>
        IGraphics Graphics { get; }

        /// <summary>
        /// 余白内の範囲を取得します
        /// </summary>
        Rectangle MarginBounds { get; }

        /// <summary>
        /// 続くページがあるかどうかを取得および設定します
        /// </summary>
        bool HasMorePages { get; set; }

        /// <summary>
        /// ページ設定を取得します
        /// </summary>
        PageSettings PageSettings { get; }

        /// <summary>
        /// 用紙全体の範囲を取得します
        /// </summary>
        Rectangle PageBounds { get; }
    }
}
