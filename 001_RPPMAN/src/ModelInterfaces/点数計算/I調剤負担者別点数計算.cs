namespace RPPMAN.ModelInterfaces.点数計算
{
    /// <summary>
    /// Points of one dispensing limited to the items one payer bears.
    /// </summary>
    public interface I調剤負担者別点数計算 : I調剤点数計算Base, I調剤計算<int>
    {
    }
}
