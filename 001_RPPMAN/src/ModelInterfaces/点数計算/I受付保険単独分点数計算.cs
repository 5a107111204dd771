namespace RPPMAN.ModelInterfaces.点数計算
{
    /// <summary>
    /// Reception points limited to what the insurer alone bears.
    /// </summary>
    public interface I受付保険単独分点数計算 : I受付点数計算Base, I受付計算<int>
    {
    }
}
