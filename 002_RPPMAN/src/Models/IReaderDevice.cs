namespace RPPMAN.Models
{
    /// <summary>
    /// 読み取り装置を表すインターフェイスです
    /// </summary>
    public interface IReaderDevice
    {
        /// <summary>
        /// ポート名を取得します
        /// </summary>
        string PortName { get; }

        /// <summary>
        /// 表示名を取得します
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// ポートを除いた表示名が指定した名前と同じかどうかを判定します
        /// </summary>
        bool IsSameCaptionWithoutPort(string name);
    }
}
