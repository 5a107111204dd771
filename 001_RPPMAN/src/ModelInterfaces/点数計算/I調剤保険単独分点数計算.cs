namespace RPPMAN.ModelInterfaces.点数計算
{
    /// <summary>
    /// Points of one dispensing limited to what the insurer alone bears.
    /// </summary>
    public interface I調剤保険単独分点数計算 : I調剤点数計算Base, I調剤計算<int>
    {
    }
}
