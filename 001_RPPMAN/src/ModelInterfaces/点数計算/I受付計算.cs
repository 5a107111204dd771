/*
 * Generic set of reception-level totals, used with int for points by I受付全点数計算 and with decimal for
 * money by I受付患者負担金額計算. The struct constraint lets Get分割対象 and Get分割後 return T?, so either can
 * report no value.
 */
namespace RPPMAN.ModelInterfaces.点数計算
{
    public interface I受付計算<T> where T : struct
    {

        T 調剤基本料_基本点 { get; }

        T 調剤基本料加算 { get; }

        T 薬学管理料 { get; }

        /// <summary>
        /// 最終的な請求点数
        /// </summary>
        T 合計 { get; }

        //------------------------------------金額変換前に確定させる値--------------------
        T? Get分割対象();
        T? Get分割後();

        /// <summary>
        /// 調剤技術料 = 加算込み＋薬学管理料
        /// </summary>
        T 調剤技術料_加算込み { get; }

        T 調剤基本料_加算込み { get; }
        T 薬剤調製料_加算込み { get; }
        T 薬剤調製料_基本点 { get; }

        T 加算料 { get; }
        T 薬剤料 { get; }
        T 選定療養薬剤料 { get; }
    }
}
