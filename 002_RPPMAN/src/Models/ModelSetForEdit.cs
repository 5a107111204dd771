using System.Collections.Generic;
using System.Data;
using System.Linq;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;

namespace RPPMAN.Models
{
    /// <summary>
    /// Model set of the editing screens. Every prescription line keeps its own 処方, clinics and
    /// doctors are not shared between prescriptions, and the patient list follows PATMAS: a row
    /// added there gets a patient model at the end of 患者List, a row deleted or rolled back drops
    /// it.
    /// </summary>
    public class ModelSetForEdit : ModelSet
    {
        private readonly Dictionary<int, I医療機関> m_医療機関Map = new Dictionary<int, I医療機関>();

        public ModelSetForEdit(ReceptDataSet dataset) : this(dataset, null)
        {
        }

        public ModelSetForEdit(ReceptDataSet dataset, ProgressCallbackFunc callback) : base(dataset, callback)
        {
            DataSet.PATMAS.RowChanged += PATMAS_RowChanged;
            DataSet.PATMAS.RowDeleting += PATMAS_RowDeleting;
        }

        /// <summary>
        /// Warnings met while loading, in the order they were raised.
        /// </summary>
        public List<Warning> Warnings { get; } = new List<Warning>();

        public override void AddWarning(string message, IPATMASRow person, IRPPSTMHISTRow hist, IRPPSTMPHYRow phy)
        {
            Logger.DebugFormat("{0}: {1}", GetType().Name, message);
            Warnings.Add(new Warning { Person = person, Hist = hist, Phy = phy, Message = message });
        }

        /// <summary>
        /// The clinic stays the prescription's own, since editing it writes that prescription's
        /// row; it is only remembered so that the doctors loaded next find it.
        /// </summary>
        public override I医療機関 Regist(I医療機関 医療機関)
        {
            m_医療機関Map[医療機関.ID] = 医療機関;
            return 医療機関;
        }

        public override I医師 Regist(I医師 医師)
        {
            return 医師;
        }

        /// <summary>
        /// Each dispensing keeps its own 処方; a 処方 not on the dispensing's row (a generated
        /// overflow part) takes the count as its days.
        /// </summary>
        public override I処方 Regist(I処方 処方, I調剤 調剤, int 回数)
        {
            if (処方.DataRow.days != 回数)
                処方.投薬日数 = 回数;
            return 処方;
        }

        public override I医療機関 Find医療機関(int id)
        {
            I医療機関 result;
            m_医療機関Map.TryGetValue(id, out result);
            return result;
        }

        public override void Dispose()
        {
            DataSet.PATMAS.RowChanged -= PATMAS_RowChanged;
            DataSet.PATMAS.RowDeleting -= PATMAS_RowDeleting;
            base.Dispose();
        }

        #region PATMASの追跡

        private I患者 Find患者(DataRow row)
        {
            return 患者List.FirstOrDefault(患者 => ReferenceEquals(患者.DataRow, row));
        }

        private void PATMAS_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            switch (e.Action)
            {
                case DataRowAction.Add:
                case DataRowAction.Rollback:
                    if (e.Row.RowState == DataRowState.Detached)
                    {
                        var removed = Find患者(e.Row);
                        if (removed != null)
                            患者List.RemoveRef(removed);
                    }
                    else if (e.Row.RowState != DataRowState.Deleted && Find患者(e.Row) == null)
                    {
                        var 患者 = Create患者();
                        患者.Load((ReceptDataSet.PATMASRow)e.Row);
                        Add(患者);
                    }
                    break;
            }
        }

        private void PATMAS_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            var 患者 = Find患者(e.Row);
            if (患者 != null)
                患者List.RemoveRef(患者);
        }

        #endregion
    }
}
