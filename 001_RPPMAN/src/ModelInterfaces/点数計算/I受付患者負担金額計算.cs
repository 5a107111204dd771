namespace RPPMAN.ModelInterfaces.点数計算
{
    /// <summary>
    /// Decimal-valued reception cost contract that adds whether the 高額医療費自己負担限度額 was reached.
    /// </summary>
    public interface I受付患者負担金額計算 : I受付負担金額計算Base, I受付計算<decimal>
    {
        bool Is高額医療費自己負担限度額到達 { get; }
    }
}
