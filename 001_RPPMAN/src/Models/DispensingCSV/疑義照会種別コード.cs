namespace RPPMAN.Models.DispensingCSV
{
    /// <summary>
    /// 疑義照会種別コード
    /// </summary>
    public enum 疑義照会種別コード { その他 = 999 }
}
