/*
 * Computes the patient's own burden amounts for one dispensing, using the full points calculation
 * and the reception's patient-burden calculator, and adds a cached 選定療養薬剤料 amount.
 */
using RPPMAN.Models.点数計算;
using RPPMAN.ModelInterfaces.点数計算;

namespace RPPMAN.Models.点数計算
{
    internal class C調剤患者負担金額計算 : C調剤負担金額計算Base
    {
        private decimal? m_選定療養薬剤料;

        internal C調剤患者負担金額計算(ModelInterfaces.I調剤 調剤) : base(調剤)
        {
        }

        protected override I調剤点数計算Base 点数計算 => m_調剤.全点数計算;

        protected override I受付負担金額計算Base 受付計算 => m_調剤.Get受付()?.患者負担金額計算!;

        public override decimal 選定療養薬剤料
        {
            get
            {
                if (m_選定療養薬剤料 is null)
                {
                    // Points are multiplied by 11 on the first read and cached for this instance;
                    // for example, 5 points give 55.
                    m_選定療養薬剤料 = 点数計算.選定療養薬剤料 * 11m;
                }
                return m_選定療養薬剤料!.Value;
            }
        }
    }
}
