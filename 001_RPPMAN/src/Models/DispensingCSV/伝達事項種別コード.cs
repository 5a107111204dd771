/*
 * Two-value transfer-note kind, with 重要 as 1 and その他 as 2.
 */
namespace RPPMAN.Models.DispensingCSV
{
    public enum 伝達事項種別コード {
        重要 = 1,
        その他 = 2
    }
}
