/*
 * Per-dispensing totals generic over a struct, like I受付計算 but scoped to one 調剤.
 */
namespace RPPMAN.ModelInterfaces.点数計算
{
    public interface I調剤計算<T> where T : struct
    {
        T 薬剤調製料 { get; }
        T 加算料 { get; }
        T 薬剤料 { get; }
        T 選定療養薬剤料 { get; }

        T 合計 { get; }

        T 調剤管理料 { get; }

        T 調剤管理料加算 { get; }
    }
}
