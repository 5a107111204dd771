using System.Collections.Generic;
using System.Linq;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;

namespace RPPMAN.Models
{
    /// <summary>
    /// Model set of the monthly claim. Clinics and doctors are shared by code, and a 処方 equal to
    /// one already registered for the same patient and clinic (ReceptComparer: it would go on the
    /// same 処方 line of the statement) is replaced by that one, so the statement numbers each line
    /// once. The models test for this set: empty receptions are skipped, the patient's 特記事項 fill
    /// in a reception's, and 後発医薬品調剤体制 comes from the loaded KOUMODE rows.
    /// </summary>
    public class ModelSetForCalc : ModelSet
    {
        private readonly Dictionary<int, I医療機関> m_医療機関Map = new Dictionary<int, I医療機関>();
        private readonly Dictionary<I医師PrimaryKey, I医師> m_医師Map = new Dictionary<I医師PrimaryKey, I医師>();
        private readonly Dictionary<string, List<I処方>> m_処方Map = new Dictionary<string, List<I処方>>();
        private readonly ReceptComparer m_処方Comparer = new ReceptComparer();

        public ModelSetForCalc(ReceptDataSet dataset) : this(dataset, null)
        {
        }

        public ModelSetForCalc(ReceptDataSet dataset, ProgressCallbackFunc callback) : base(dataset, callback)
        {
        }

        /// <summary>
        /// Warnings met while loading, in the order they were raised; the claim screen lists them.
        /// </summary>
        public List<Warning> Warnings { get; } = new List<Warning>();

        public override void AddWarning(string message, IPATMASRow person, IRPPSTMHISTRow hist, IRPPSTMPHYRow phy)
        {
            Warnings.Add(new Warning { Person = person, Hist = hist, Phy = phy, Message = message });
        }

        public override I医療機関 Regist(I医療機関 医療機関)
        {
            I医療機関 registered;
            if (m_医療機関Map.TryGetValue(医療機関.ID, out registered))
                return registered;
            m_医療機関Map.Add(医療機関.ID, 医療機関);
            return 医療機関;
        }

        public override I医師 Regist(I医師 医師)
        {
            I医師 registered;
            if (m_医師Map.TryGetValue(医師.ID, out registered))
                return registered;
            m_医師Map.Add(医師.ID, 医師);
            return 医師;
        }

        /// <summary>
        /// The comparison needs the dispensing in the 処方's 調剤List, so a 処方 that has none yet
        /// (a generated overflow part) holds it while it is compared; the caller then assigns the
        /// result to the dispensing.
        /// </summary>
        public override I処方 Regist(I処方 処方, I調剤 調剤, int 回数)
        {
            if (処方.DataRow.days != 回数)
                処方.投薬日数 = 回数;

            var 受付 = 調剤.Get受付();
            var key = string.Format("{0}:{1}", 受付?.患者?.ID, 調剤.処方せん?.医療機関?.ID);
            List<I処方> list;
            if (!m_処方Map.TryGetValue(key, out list))
            {
                list = new List<I処方>();
                m_処方Map.Add(key, list);
            }

            var held = !処方.調剤List.Contains(調剤);
            if (held)
                処方.調剤List.Add(調剤);
            try
            {
                var registered = list.FirstOrDefault(item => m_処方Comparer.Equals(item, 処方));
                if (registered != null)
                    return registered;
            }
            finally
            {
                if (held)
                    処方.調剤List.Remove(調剤);
            }
            list.Add(処方);
            return 処方;
        }

        public override I医療機関 Find医療機関(int id)
        {
            I医療機関 result;
            m_医療機関Map.TryGetValue(id, out result);
            return result;
        }
    }
}
