/*
 * Inquiry source: マイナンバーカード is 1 and 被保険者証情報 is 2.
 */
namespace RPPMAN.Models.資格確認
{
    public enum 照会区分
    {
        マイナンバーカード = 1,
        被保険者証情報 = 2
    }
}
