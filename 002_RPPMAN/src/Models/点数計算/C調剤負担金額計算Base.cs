/*
 * Converts a dispensing's points into burden amounts through a reception-level calculator that
 * each subclass chooses. It also supplies edit-time objects that build prescriptions, dispensings,
 * medicines and their data rows from prescription CSV input. Each amount component passes the full
 * points value and a payer list to 受付計算.Get患者負担金額 and caches the result. 薬剤料 uses the drug-charge
 * payers, while every other component uses the preparation-charge payers. The edit objects fill
 * their row fields by looking up the prescribing institution and doctor, and reuse the institution
 * row of the reception's first child when possible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using RPPMAN.Models.点数計算;
using RPPMAN.ModelInterfaces.点数計算;

namespace RPPMAN.Models.点数計算
{
    /// <summary>
    /// Requires the dispensing to have a reception, because 受付計算 is dereferenced directly on every
    /// cache miss.
    /// </summary>
    public abstract class C調剤負担金額計算Base : C調剤計算<decimal>, I調剤負担金額計算Base
    {
        private decimal? m_薬剤調製料;
        private decimal? m_加算料;
        private decimal? m_薬剤料;
        private decimal? m_調剤管理料;
        private decimal? m_調剤管理料加算;

        protected abstract I調剤点数計算Base 点数計算 { get; }
        /// <summary>
        /// Reception-level calculator that turns points into amounts and supplies 公的負担List, the
        /// candidate payers.
        /// </summary>
        protected abstract I受付負担金額計算Base 受付計算 { get; }

        public C調剤負担金額計算Base(ModelInterfaces.I調剤 調剤) : base(調剤)
        {
        }

        public override decimal 薬剤調製料
        {
            get
            {
                if (m_薬剤調製料 is null)
                {
                    // The full preparation points, not a per-payer share, are converted with the
                    // preparation payers, and the result is kept for the lifetime of this
                    // instance.
                    m_薬剤調製料 = 受付計算.Get患者負担金額(m_調剤.全点数計算.薬剤調製料, Get負担者());
                }
                return m_薬剤調製料!.Value;
            }
        }

        public override decimal 加算料
        {
            get
            {
                if (m_加算料 is null)
                {
                    // Each counted addition is converted separately and then summed, so any
                    // rounding inside Get患者負担金額 applies per addition. For example, additions of 10
                    // and 15 points are converted one by one and their amounts added, which can
                    // differ from converting 25 at once.
                    decimal 増減分 = 0;
                    foreach (ModelInterfaces.I加算料 加算 in m_調剤.全点数計算.加算料List_算定分)
                    {
                        増減分 += 受付計算.Get患者負担金額(加算.点数, Get負担者());
                    }
                    m_加算料 = 増減分;
                }
                return m_加算料!.Value;
            }
        }

        public override decimal 薬剤料
        {
            get
            {
                if (m_薬剤料 is null)
                {
                    // Drug points use a payer set from Get薬剤料_負担者, which can differ from the
                    // preparation payers used by the other components.
                    var 負担者 = m_調剤.Get薬剤料_負担者(受付計算.公的負担List);
                    m_薬剤料 = 受付計算.Get患者負担金額(m_調剤.全点数計算.薬剤料, 負担者);
                }
                return m_薬剤料!.Value;
            }
        }

        public override decimal 調剤管理料
        {
            get
            {
                if (m_調剤管理料 is null)
                {
                    m_調剤管理料 = 受付計算.Get患者負担金額(m_調剤.全点数計算.調剤管理料, Get負担者());
                }
                return m_調剤管理料!.Value;
            }
        }

        public override decimal 調剤管理料加算
        {
            get
            {
                if (m_調剤管理料加算 is null)
                {
                    m_調剤管理料加算 = 受付計算.Get患者負担金額(m_調剤.全点数計算.調剤管理料加算, Get負担者());
                }
                return m_調剤管理料加算!.Value;
            }
        }

        /// <summary>
        /// Payers for preparation-type charges, shared by 薬剤調製料, 加算料, 調剤管理料 and 調剤管理料加算, and
        /// recomputed on each cache miss.
        /// </summary>
        private IEnumerable<ModelInterfaces.I公的負担> Get負担者()
        {
            return m_調剤.Get薬剤調製料_負担者(受付計算.公的負担List);
        }
    }
}

namespace RPPMAN.Models.PrescriptionCSV
{
    #region 編集

    /// <summary>
    /// Each Create method wraps its input in a new ForEdit object. Get用法 builds a usage with the
    /// UNKNOWN code from the form and the name alone.
    /// </summary>
    public class EditDataFactory : ModelInterfaces.IEditDataFactory
    {
        public ModelInterfaces.I処方せん Create処方せん(PrescriptionCSV prescriptionFile)
        {
            return new 処方せんForEdit(prescriptionFile);
        }

        public ModelInterfaces.I医薬品 Create医薬品(ModelInterfaces.PrescriptionCSV.I薬品情報 薬品情報, DateTime 調剤日, ModelInterfaces.I処方 parent)
        {
            return new 医薬品ForEdit(薬品情報, 調剤日, parent);
        }

        public ModelInterfaces.I調剤 Create調剤(ModelInterfaces.PrescriptionCSV.I剤情報 剤情報, ModelInterfaces.I処方せん 処方せん)
        {
            return new 調剤ForEdit(剤情報, 処方せん);
        }

        public ModelInterfaces.I用法 Get用法(Enums.剤形コード 剤形, string 用法名称)
        {
            return Models.C用法.FromInput(剤形, Enums.用法コード.UNKNOWN, 用法名称);
        }
    }

    #region IRPPSTMBYOINRow

    public partial class RPPSTMBYOINRowForEdit : ReceptDataSetInterfaces.IRPPSTMBYOINRow
    {
        private ModelInterfaces.I処方せん 処方せん;
        private ReceptDataSetInterfaces.IMEDMASRow? medmasRow;
        private ReceptDataSetInterfaces.IMEDDOCRow? meddocRow;

        public RPPSTMBYOINRowForEdit(ModelInterfaces.I処方せん 処方せん, ModelInterfaces.PrescriptionCSV.IPrescriptionCSV prescriptionFile)
        {
            this.処方せん = 処方せん;
            // MEDMASRow must be set before FindMEDDOCRow runs, because the doctor search happens
            // under it. Assigning through the properties also copies the codes and names.
            MEDMASRow = this.FindMEDMASRow(prescriptionFile);
            MEDDOCRowParent = this.FindMEDDOCRow(prescriptionFile);
        }

        /// <summary>
        /// If 処方せん is not the reception's first child, this reuses that child's institution row.
        /// Otherwise it looks up by institution code type, prefecture and code, falls back to a
        /// lookup by name, and may return null.
        /// </summary>
        private ReceptDataSetInterfaces.IMEDMASRow? FindMEDMASRow(ModelInterfaces.PrescriptionCSV.IPrescriptionCSV prescriptionFile)
        {
            var first医薬品 = 処方せん.処方せん受付.Children.First();
            if (処方せん != first医薬品)
            {
                return first医薬品.DataRow.MEDMASRow;
            }
            else
            {
                var medmas = 処方せん.処方せん受付.MEDMAS;
                ReceptDataSetInterfaces.IMEDMASRow? medmasRow = medmas.FindBy医療機関コード(prescriptionFile.医療機関コード種別, prescriptionFile.医療機関都道府県, prescriptionFile.医療機関コード);
                if (medmasRow != null)
                {
                    return medmasRow;
                }
                medmasRow = medmas.FindByName(prescriptionFile.医療機関名称);
                return medmasRow;
            }
        }

        /// <summary>
        /// Returns null when there is no institution row. Otherwise it tries the doctor's kanji
        /// name, then the kana name.
        /// </summary>
        private ReceptDataSetInterfaces.IMEDDOCRow? FindMEDDOCRow(ModelInterfaces.PrescriptionCSV.IPrescriptionCSV prescriptionFile)
        {
            if (MEDMASRow is null)
            {
                return null;
            }
            ReceptDataSetInterfaces.IMEDDOCRow? meddocRow = MEDMASRow.FindDocByName(prescriptionFile.医師漢字氏名);
            if (meddocRow != null)
            {
                return meddocRow;
            }
            meddocRow = MEDMASRow.FindDocByName(prescriptionFile.医師カナ氏名);
            return meddocRow;
        }

        public ReceptDataSetInterfaces.IMEDMASRow? MEDMASRow
        {
            get => medmasRow;
            set
            {
                medmasRow = value;
                // A null value keeps the previous medcode and medname rather than clearing them.
                if (value != null)
                {
                    this.medcode = value.medcod;
                    this.medname = value.medknj;
                }
            }
        }
        public string? medname { get; set; }

        public ReceptDataSetInterfaces.IMEDDOCRow? MEDDOCRowParent
        {
            get => meddocRow; set
            {
                meddocRow = value;
                if (value != null)
                {
                    this.doccode = value.doccod;
                    this.docname = value.docknj;
                }
            }
        }

        public string? docname { get; set; }
        public int medcode { get; set; }
        public int doccode { get; set; }
        public string? 疑義照会結果 { get; set; }
    }

    #endregion

    #region IRPPSTMINFORow

    public partial class RPPSTMINFORowForEdit : ReceptDataSetInterfaces.IRPPSTMINFORow
    {
        private ModelInterfaces.I調剤 調剤;

        public RPPSTMINFORowForEdit(ModelInterfaces.I調剤 調剤)
        {
            this.調剤 = 調剤;
            // The initial zain and usage fields are derived from the prescription's form and usage
            // at construction.
            Models.Zain.Set剤形(this, 調剤.処方.剤形);
            Models.Zain.Set用法(this, 調剤.処方.用法);
        }

        public string? zain { get; set; }
        public string? takemode { get; set; }
        public string? taketimes { get; set; }
        public string? taketime { get; set; }

        /// <summary>
        /// Pads zain with '-' to at least four characters, then overwrites the position given by
        /// the enum value. For example, a null zain with position 2 and 'X' gives "--X-".
        /// </summary>
        public void SetZain(Enums.ZainTypes type, char v)
        {
            int p = (int)type;
            var z = new StringBuilder(zain);
            while (z.Length < 4)
            {
                z.Append('-');
            }
            z[p] = v;
            this.zain = z.ToString();
        }
    }

    #endregion

    #region IRPPSTMPHYRow

    internal partial class RPPSTMPHYRowForEdit : ReceptDataSetInterfaces.IRPPSTMPHYRow
    {
        private readonly ModelInterfaces.I医薬品 医薬品;
        public RPPSTMPHYRowForEdit(ModelInterfaces.I医薬品 医薬品)
        {
            this.医薬品 = 医薬品;
        }

        public string knpplus { get; set; }
        public string yakname { get; set; }
        public string yakcost { get; set; }
        public int yakrate { get; set; }
        public int yakrule { get; set; }
        public int kouflag { get; set; }
        public string yakunit { get; set; }
        public int sidcode { get; set; }
        public int itacode { get; set; }
        public bool is_ippan { get; set; }
        public string heft { get; set; }
        public string kouhatu_code { get; set; }
        public string ippanname { get; set; }
    }

    #endregion

    #region 処方

    public partial class 処方ForEdit : ModelInterfaces.I処方
    {
        private readonly ModelInterfaces.I調剤 調剤;

        public 処方ForEdit(ModelInterfaces.I調剤 調剤, ModelInterfaces.PrescriptionCSV.I剤情報 剤情報)
        {
            this.調剤 = 調剤;
            剤形 = 剤情報.Get剤形コード();
            用法 = 剤情報.Get用法();
        }

        public Enums.剤形コード 剤形 { get; set; }
        public ModelInterfaces.I用法 用法 { get; set; }
        public Enums.剤判定Types 剤判定 { get; set; }

        private readonly BindingList<ModelInterfaces.I医薬品> children = new BindingList<ModelInterfaces.I医薬品>();
        public BindingList<ModelInterfaces.I医薬品> Children => children;
        /// <summary>
        /// The data row and the reception are taken from the owning dispensing, not stored here.
        /// </summary>
        public ReceptDataSetInterfaces.IRPPSTMINFORow DataRow => 調剤.DataRow;

        public event PropertyChangedEventHandler? PropertyChanged;
        protected void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        public ModelInterfaces.I受付 Get受付()
        {
            return 調剤.Get受付();
        }
    }

    #endregion

    #endregion
}
