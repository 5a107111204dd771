namespace RPPMAN.ModelInterfaces.点数計算
{
    /// <summary>
    /// Amounts in yen of one dispensing.
    /// </summary>
    public interface I調剤負担金額計算Base : I調剤計算<decimal>
    {
    }
}
