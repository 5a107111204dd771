/*
 * Base classes for per-dispensing calculations: C調剤計算<T> holds the dispensing and the abstract
 * components, and C調剤点数計算Base fixes T to int points.
 */
using System.Linq;
using RPPMAN.ModelInterfaces.点数計算;

namespace RPPMAN.Models.点数計算
{
    public abstract class C調剤点数計算Base : C調剤計算<int>
    {
        public C調剤点数計算Base(ModelInterfaces.I調剤 調剤) : base(調剤)
        {
        }
    }

    public abstract class C調剤計算<T> : I調剤計算<T> where T : struct
    {
        protected readonly ModelInterfaces.I調剤 m_調剤;

        public abstract T 薬剤調製料 { get; }
        public abstract T 加算料 { get; }
        public abstract T 薬剤料 { get; }
        public abstract T 選定療養薬剤料 { get; }
        public abstract T 調剤管理料 { get; }
        public abstract T 調剤管理料加算 { get; }
        public T 合計
        {
            get
            {
                if (m_合計 is null)
                {
                    // Computed on the first read and cached. Only 薬剤調製料, 加算料 and 薬剤料 are summed,
                    // so 調剤管理料, 調剤管理料加算 and 選定療養薬剤料 never count toward 合計.
                    m_合計 = Util.Sum(薬剤調製料, 加算料, 薬剤料);
                }
                return m_合計!.Value;
            }
        }
        private T? m_合計;

        protected C調剤計算(ModelInterfaces.I調剤 調剤)
        {
            m_調剤 = 調剤;
        }
    }
}
