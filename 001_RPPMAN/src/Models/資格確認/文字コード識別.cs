/*
 * Encoding identifiers: UTF8 is 0, so it is also the default.
 */
namespace RPPMAN.Models.資格確認
{
    public enum 文字コード識別
    {
        UTF8 = 0,
        ShiftJIS = 1,
    }
}
