namespace RPPMAN.ModelInterfaces.点数計算
{
    /// <summary>
    /// Reception points limited to the items one payer bears.
    /// </summary>
    public interface I受付負担者別点数計算 : I受付点数計算Base, I受付計算<int>
    {
    }
}
