namespace RPPMAN.Models.Nsips
{
    /// <summary>
    /// Values 0 to 3; 妊娠授乳あり is 3, numerically 妊娠あり plus 授乳あり.
    /// </summary>
    public enum Nsips妊娠授乳区分
    {
        なし = 0,
        妊娠あり = 1,
        授乳あり = 2,
        妊娠授乳あり = 3
    }
}
