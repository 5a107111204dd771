/*
 * Implicit values 0 to 3, with 利用しない as the default 0.
 */
namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 電子処方箋利用区分
    /// </summary>
    public enum 電子処方箋利用区分
    {
        利用しない,
        電子処方箋のみ,
        電子処方箋と紙の処方箋併用,
        紙の処方箋のみ
    }
}
