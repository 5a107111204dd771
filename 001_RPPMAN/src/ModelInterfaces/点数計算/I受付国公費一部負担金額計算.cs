namespace RPPMAN.ModelInterfaces.点数計算
{
    /// <summary>
    /// Co-payment in yen under the national public funding.
    /// </summary>
    public interface I受付国公費一部負担金額計算 : I受付負担金額計算Base, I受付計算<decimal>
    {
    }
}
