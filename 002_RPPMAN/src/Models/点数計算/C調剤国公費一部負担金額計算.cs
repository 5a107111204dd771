/*
 * Computes public-expense partial-burden amounts for one dispensing. Points come from the
 * breakdown for the last I公費 payer in the reception's public-burden list, or from the full points
 * calculation when there is none. 選定療養薬剤料 is fixed at zero.
 */
using System.Linq;

using RPPMAN.Models.点数計算;
using RPPMAN.ModelInterfaces.点数計算;

namespace RPPMAN.Models.点数計算
{
    internal class C調剤国公費一部負担金額計算 : C調剤負担金額計算Base
    {
        internal C調剤国公費一部負担金額計算(ModelInterfaces.I調剤 調剤) : base(調剤)
        {
        }

        protected override I調剤点数計算Base 点数計算
        {
            get
            {
                ModelInterfaces.I公費 対象負担者 = 受付計算.公的負担List.OfType<ModelInterfaces.I公費>().LastOrDefault();
                if (対象負担者 is null)
                {
                    return m_調剤.全点数計算;
                }
                return m_調剤.Get負担者別点数計算(対象負担者);
            }
        }

        protected override I受付負担金額計算Base 受付計算 => m_調剤.Get受付()?.国公費一部負担金額計算!;

        public override decimal 選定療養薬剤料 => decimal.Zero;
    }
}
