namespace RPPMAN.ModelInterfaces.点数計算
{
    /// <summary>
    /// Points of one dispensing.
    /// </summary>
    public interface I調剤点数計算Base : I調剤計算<int>
    {
    }
}
