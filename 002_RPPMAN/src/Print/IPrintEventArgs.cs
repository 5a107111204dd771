using System.Drawing.Printing;

namespace RPPMAN.Print
{
    /// <summary>
    /// 印刷イベントの引数を表すインターフェイスです
    /// </summary>
    public interface IPrintEventArgs
    {
        /// <summary>
        /// 印刷動作を取得します
        /// </summary>
        PrintAction PrintAction { get; }

        /// <summary>
        /// 印刷を取り消すかどうかを設定します
        /// </summary>
        bool Cancel { set; }
    }
}
