/*
 * Builds the in-memory model over a ReceptDataSet. The constructor wraps each PATMAS row in a
 * patient object, and the Create methods hand out model objects bound to this set. CreateDataRow
 * gives those objects new rows from the matching dataset tables, and the extension methods reach
 * back from an IModelSet to the concrete set and its dataset. Registration, lookup and warning
 * handling are left to subclasses. Disposing raises Disposed first and then disposes the dataset,
 * including a dataset the caller passed in.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace RPPMAN.Models
{
    public abstract class ModelSet: IModelSet, IModelFactory, IUseDefaultTypeConverter, IDisposable
    {
        #region Callback
        /// <summary>
        /// Progress reporter: v is the number of patients loaded so far, and m is the total number
        /// of PATMAS rows.
        /// </summary>
        public delegate void ProgressCallbackFunc(int v, int m);
        #endregion

        public BindingList<I患者> 患者List { get; } = new BindingList<I患者>();
        internal ReceptDataSet DataSet { get { return m_dataset; } }

        /// <summary>
        /// A null dataset is replaced by an empty one, which gives an empty 患者List, and the
        /// callback never fires.
        /// </summary>
        protected ModelSet(ReceptDataSet dataset, ProgressCallbackFunc callback)
        {
            m_dataset = dataset;
            m_callback = callback;
            if(m_dataset==null)
            {
                m_dataset = new ReceptDataSet();
            }
            var n=0;
            // Patients are added in patcod order, so 患者List follows that order. With three rows,
            // the callback receives (1,3), (2,3) and (3,3).
            foreach (var row in m_dataset.PATMAS.OrderBy(x=>x.patcod))
            {
                var pat = Create患者();
                pat.Load(row);
                // Add is virtual and is called here, so a subclass override runs before the
                // subclass constructor body has run.
                Add(pat);
                ++n;
                if (m_callback != null)
                {
                    m_callback(n, m_dataset.PATMAS.Count);
                }
            }
        }
        public virtual void Add(I患者 患者)
        {
            this.患者List.Add(患者);
        }
        readonly ReceptDataSet m_dataset;
        public I患者 Create患者()
        {
            return new C患者(this);
        }
        public I受付 Create受付()
        {
            return new C受付(this);
        }
        public I医療機関 Create医療機関()
        {
            return new C医療機関(this);
        }
        public I処方せん Create処方せん()
        {
            return new C処方せん(this);
        }
        public I医師 Create医師()
        {
            return new C医師(this);
        }
        public I調剤 Create調剤()
        {
            return new C調剤(this);
        }
        public I処方 Create処方()
        {
            return new C処方(this);
        }
        public I医薬品 Create医薬品()
        {
            return new C医薬品(this);
        }
        public I調剤報酬明細 Create調剤報酬明細()
        {
            return new C調剤報酬明細(this);
        }
        public I保険者 Create保険者()
        {
            return new C保険者();
        }
        public I公費 Create公費()
        {
            return new C公費();
        }
        public I摘要 Create摘要()
        {
            return new C摘要(this);
        }
        public Iコメント Createコメント()
        {
            return new Cコメント(this);
        }
        /// <summary>
        /// Checks the row interfaces in this order and returns a new, still detached row from the
        /// first matching table. A type that matches none of them throws NotImplementedException
        /// carrying the type's name.
        /// </summary>
        public IDataRow CreateDataRow(Type t)
        {
            if(typeof(IPATMASRow).IsAssignableFrom(t))
            {
                return m_dataset.PATMAS.NewPATMASRow();
            }
            else if (typeof(IRPPSTMHISTRow).IsAssignableFrom(t))
            {
                return m_dataset.RPPSTMHIST.NewRPPSTMHISTRow();
            }
            else if (typeof(IRPPSTMBYOINRow).IsAssignableFrom(t))
            {
                return m_dataset.RPPSTMBYOIN.NewRPPSTMBYOINRow();
            }
            else if (typeof(IRPPSTMINFORow).IsAssignableFrom(t))
            {
                return m_dataset.RPPSTMINFO.NewRPPSTMINFORow();
            }
            else if (typeof(IRPPSTMPHYRow).IsAssignableFrom(t))
            {
                return m_dataset.RPPSTMPHY.NewRPPSTMPHYRow();
            }
            else if (typeof(IRPPSTMTEKIYOURow).IsAssignableFrom(t))
            {
                return m_dataset.RPPSTMTEKIYOU.NewRPPSTMTEKIYOURow();
            }
            throw new System.NotImplementedException(t.Name);
        }
        public abstract void AddWarning(string message, IPATMASRow person, IRPPSTMHISTRow hist, IRPPSTMPHYRow phy);
        readonly ProgressCallbackFunc m_callback;
        /// <summary>
        /// Disposed is raised before the dataset is disposed, so handlers can still read it.
        /// </summary>
        public virtual void Dispose()
        {
            Disposed?.Invoke(this, EventArgs.Empty);
            m_dataset.Dispose();
        }
        internal event EventHandler Disposed;
        #region Model系
        /// <summary>
        /// Pairs a warning message with the patient, history and physician rows it concerns.
        /// </summary>
        public class Warning
        {
            public IPATMASRow Person { get; set; }
            public IRPPSTMHISTRow Hist { get; set; }
            public IRPPSTMPHYRow Phy { get; set; }
            public string Message { get; set; }
        }
        #endregion

        public abstract I医療機関 Regist(I医療機関 医療機関);

        public abstract I医師 Regist(I医師 医師);

        public abstract I処方 Regist(I処方 処方, I調剤 調剤, int 回数);

        public abstract I医療機関 Find医療機関(int id);
    }
    public static class ModelSetExtension
    {
        /// <summary>
        /// Resolves a 摘要 row to its parent RPPSTMHIST row and raises the warning against that row;
        /// the cast throws if the row is not a ReceptDataSet.RPPSTMTEKIYOURow.
        /// </summary>
        public static void AddWarning(this IModelSet self, string message, IRPPSTMTEKIYOURow tekiyou)
        {
            self.AddWarning(message, ((ReceptDataSet.RPPSTMTEKIYOURow)tekiyou).RPPSTMHISTRow);
        }
        /// <summary>
        /// Works only for IModelSet instances derived from ModelSet; any other implementation fails
        /// the cast.
        /// </summary>
        public static ReceptDataSet DataSet(this IModelSet self)
        {
            return ((ModelSet)self).DataSet;
        }
    }
}
