namespace RPPMAN.Models.Nsips
{
    /// <summary>
    /// 医療機関コード種別
    /// </summary>
    public enum Nsips医療機関コード種別 { 医科 = 0, 歯科 = 3, 訪問 = 6 }
    
}
