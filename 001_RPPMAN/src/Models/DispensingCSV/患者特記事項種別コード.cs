/*
 * Patient-note kinds; その他 is 9 rather than 4, so the values are not contiguous.
 */
namespace RPPMAN.Models.DispensingCSV
{
    /// <summary>
    /// 患者特記事項種別コード
    /// </summary>
    public enum 患者特記事項種別コード {
        アレルギー歴 = 1,
        副作用歴 = 2,
        既往歴 = 3,
        その他 = 9
    }
}
