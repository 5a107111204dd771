/*
 * Wraps one parsed prescription CSV record as an editable prescription, with its doctor and
 * medical institution exposed as child objects. The constructor takes the issue date and the split
 * or total-use instruction from the record, and builds the reception, the data row, the
 * institution and the doctor, each holding a reference back to the prescription. 医師ForEdit and
 * 医療機関ForEdit have no row of their own: they reach the master data through the prescription's
 * DataRow, so that row must exist before they read it. 同一内容で新規作成 copies the prescription and,
 * recursively, its dispensing items under another reception.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.PrescriptionCSV;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
namespace RPPMAN.Models.PrescriptionCSV
{
    /// <summary>
    /// Editable prescription built from one PrescriptionCSV; the CSV object stays the source for
    /// the child list.
    /// </summary>
    public class 処方せんForEdit : I処方せん
    {
        /// <summary>
        /// The order of assignments matters: dataRow is set before 医師ForEdit is created, because
        /// that constructor reads DataRow at once through this object.
        /// </summary>
        public 処方せんForEdit(PrescriptionCSV prescriptionFile)
        {
            this.prescriptionFile = prescriptionFile;
            this.処方日 = prescriptionFile.処方せん交付年月日;
            this.受付 = new 受付ForEdit(this, prescriptionFile);
            this.dataRow = new RPPSTMBYOINRowForEdit(this, prescriptionFile);
            this.医療機関 = new 医療機関ForEdit(this);
            // 医療機関ForEdit stores only the reference here and reads the row later, on each property
            // access.
            this.医師 = new 医師ForEdit(this);

            // 施行規則の様式一下欄脚注ニ号の規定に基づき「特別の注意」は最大1個とする。
            if (prescriptionFile.分割回数 != null)
            {
                // 分割回数 takes precedence, so a record with both counts set is treated as a split
                // instruction. For example, 分割回数 3 and 分割回 2 give 指示種別 分割, 分割指示回数 3 and 分割回 2.
                指示種別 = RPPMAN.Enums.指示種別コード.分割;
                分割指示回数 = prescriptionFile.分割回数;
                分割回 = prescriptionFile.分割回;
            }
            else if (prescriptionFile.総使用回数 != null)
            {
                // The total-use count is stored in 分割指示回数 as well; there is no current round, so
                // 分割回 stays null.
                指示種別 = RPPMAN.Enums.指示種別コード.総使用回数;
                分割指示回数 = prescriptionFile.総使用回数;
                分割回 = null;
            }
            else
            {
                // Neither count is present, so both numeric fields are cleared.
                指示種別 = RPPMAN.Enums.指示種別コード.無;
                分割指示回数 = null;
                分割回 = null;
            }
        }

        /// <summary>
        /// Kept so that Children can be built from its 剤List on first access.
        /// </summary>
        private readonly PrescriptionCSV prescriptionFile;
        private readonly I受付 受付;
        /// <summary>
        /// Created with a back reference to this prescription; the doctor and the institution read
        /// their master rows through it.
        /// </summary>
        private readonly RPPMAN.ReceptDataSetInterfaces.IRPPSTMBYOINRow dataRow;

        public I医療機関 医療機関 { get; set; }
        public I医師 医師 { get; set; }
        public DateTime 処方日 { get; set; }
        public Enums.指示種別コード 指示種別 { get; set; }
        public int? 分割指示回数 { get; set; }
        /// <summary>
        /// Not set from the CSV record in the constructor, so it starts false; 同一内容で新規作成 copies it
        /// to the new prescription.
        /// </summary>
        public bool 後発品変更不可 { get; set; }
        public int? 分割回 { get; set; }
        public string 電子処方せんID { get; set; }
        public string 疑義照会結果 { get; set; }
        public I受付 処方せん受付 => 受付;
        private BindingList<I調剤> children;
        public BindingList<I調剤> Children
        {
            get
            {
                // Built once, on first access, from each 剤's EditData. ToList copies the sequence,
                // so later changes to 剤List do not appear in this BindingList.
                if (children == null)
                    children = new BindingList<I調剤>(this.prescriptionFile.剤List.Select((剤) => 剤.EditData).ToList());
                return children;
            }
        }
        public RPPMAN.ReceptDataSetInterfaces.IRPPSTMBYOINRow DataRow
        {
            get => dataRow;
        }
        public IModelSet ModelSet => throw new NotImplementedException();

        public IModelBase Parent { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        public void Calc依存フィールド()
        {
            throw new NotImplementedException();
        }

        public int CompareTo(I処方せん other)
        {
            throw new NotImplementedException();
        }

        public void Delete()
        {
            throw new NotImplementedException();
        }

        public string Dump()
        {
            throw new NotImplementedException();
        }

        public I調剤 FindChild(ReceptDataSetInterfaces.IRPPSTMINFORow row)
        {
            throw new NotImplementedException();
        }

        public string GetWarningText()
        {
            throw new NotImplementedException();
        }
        public string GetErrorText()
        {
            throw new NotImplementedException();
        }

        public IEnumerable<I調剤> Get調剤List_自動生成込み()
        {
            throw new NotImplementedException();
        }

        public void Load(ReceptDataSetInterfaces.IRPPSTMBYOINRow row)
        {
            throw new NotImplementedException();
        }

        public I調剤 NewChild()
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Creates the copy through dest_受付.NewChild, so the new prescription belongs to that
        /// reception. Header fields are copied first, then the institution and doctor codes and
        /// names on the data row, then every child item.
        /// </summary>
        public I処方せん 同一内容で新規作成(I受付 dest_受付)
        {
            var dest_処方せん = dest_受付.NewChild();
            dest_処方せん.処方日 = this.処方日;
            dest_処方せん.後発品変更不可 = this.後発品変更不可;
            dest_処方せん.指示種別 = this.指示種別;
            dest_処方せん.分割指示回数 = this.分割指示回数;
            dest_処方せん.分割回 = this.分割回;
            // medcode and doccode together identify a doctor (see 医師ForEdit.ID), so they are
            // written as a pair inside Util.WithoutConstraints on the destination row. The display
            // names are written after it, outside the wrapper.
            Util.WithoutConstraints(dest_処方せん.DataRow, () =>
            {
                dest_処方せん.DataRow.medcode = this.DataRow.medcode;
                dest_処方せん.DataRow.doccode = this.DataRow.doccode;
            });
            dest_処方せん.DataRow.medname = this.DataRow.medname;
            dest_処方せん.DataRow.docname = this.DataRow.docname;
            // Each child creates its own copy under dest_処方せん, so the header has to be complete
            // before this loop. Reading Children here also triggers the lazy build if it has not
            // happened yet.
            foreach (var c in this.Children)
            {
                c.同一内容で新規作成(dest_処方せん);
            }
            return dest_処方せん;
        }

        public void 薬価更新(DateTime 調剤日)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Doctor view over the MEDDOC parent row of the prescription's data row.
    /// </summary>
    public class 医師ForEdit : I医師
    {
        public 医師ForEdit(I処方せん 処方せん)
        {
            this.処方せん = 処方せん;
            // The null-conditional means a prescription without a data row, or a row without a
            // MEDDOC parent, leaves フリガナ and 氏名 null.
            var medDoc = this.DataRow?.MEDDOCRowParent;
            if (medDoc != null)
            {
                フリガナ = medDoc.docank;
                氏名 = medDoc.docknj;
            }
        }
        private I処方せん 処方せん;
        public RPPMAN.ReceptDataSetInterfaces.IRPPSTMBYOINRow DataRow
        {
            get => this.処方せん.DataRow;
        }

        /// <summary>
        /// Builds a new key on every read from the parent row's medcod and doccod, and returns null
        /// when the row has no MEDDOC parent.
        /// </summary>
        public I医師PrimaryKey ID
        {
            get
            {
                var medDoc = this.DataRow.MEDDOCRowParent;
                if (medDoc != null)
                    return new PrimaryKey { medcode = medDoc.medcod, doccode = medDoc.doccod };
                else
                    return null;
            }
        }

        /// <summary>
        /// フリガナ and 氏名 are copied once in the constructor, so later changes to the MEDDOC row do
        /// not show here. 診療科コード and 診療科名 are not filled in this class.
        /// </summary>
        public string フリガナ { get; set; }
        public string 氏名 { get; set; }
        public string 診療科コード { get; set; }
        public string 診療科名 { get; set; }
        public IModelSet ModelSet => throw new NotImplementedException();

        public IModelBase Parent { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        public void Calc依存フィールド()
        {
            throw new NotImplementedException();
        }

        public int CompareTo(I医師 other)
        {
            throw new NotImplementedException();
        }

        public void Delete()
        {
            throw new NotImplementedException();
        }

        public string Dump()
        {
            throw new NotImplementedException();
        }

        public string GetWarningText()
        {
            throw new NotImplementedException();
        }
        public string GetErrorText()
        {
            throw new NotImplementedException();
        }

        public void Load(ReceptDataSetInterfaces.IRPPSTMBYOINRow row)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Key pair of institution code and doctor code, returned by ID.
        /// </summary>
        private class PrimaryKey : I医師PrimaryKey
        {
            public int medcode { get; set; }
            public int doccode { get; set; }

            public int CompareTo(I医師PrimaryKey other)
            {
                throw new NotImplementedException();
            }
        }
    }

    /// <summary>
    /// Read-only view of the MEDMAS row linked to the prescription's data row.
    /// </summary>
    public class 医療機関ForEdit : I医療機関
    {
        public 医療機関ForEdit(I処方せん 処方せん)
        {
            this.処方せん = 処方せん;
        }
        private I処方せん 処方せん;
        public RPPMAN.ReceptDataSetInterfaces.IRPPSTMBYOINRow DataRow => this.処方せん.DataRow;

        /// <summary>
        /// Looked up again on each access, so every property below follows the current row. A
        /// missing MEDMAS row makes the string properties null.
        /// </summary>
        private RPPMAN.ReceptDataSetInterfaces.IMEDMASRow Medmas => DataRow.MEDMASRow;

        /// <summary>
        /// Gives -1 when there is no MEDMAS row.
        /// </summary>
        public int ID { get => Medmas?.medcod ?? -1; set => throw new NotImplementedException(); }
        public string 名称 => Medmas?.medknj;
        public string Fax => Medmas?.faxnum;
        public string Tel => Medmas?.telnum;
        public string フリガナ => Medmas?.medank;
        public string 医療機関コード => Medmas?.orgcode;
        public string 郵便番号 => Medmas?.郵便番号;
        public string 所在地 => Medmas == null ? null : RPPMAN.Util.全角項目正規化(Medmas.@medad1 + "　" + Medmas.@medad2);
        /// <summary>
        /// kindcode is parsed as an integer and cast to the enum without checking that the value is
        /// a defined member. For example, "1" gives (点数表コード)1, while a non-numeric or null kindcode
        /// gives null.
        /// </summary>
        public Enums.点数表コード? 点数表
        {
            get
            {
                if (Medmas == null)
                    return null;
                if (int.TryParse(Medmas.kindcode, out int kind_))
                {
                    Enums.点数表コード kind = (Enums.点数表コード)kind_;
                    return kind;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// prefcode is handled the same way as kindcode: parsed and cast without a range check, and
        /// null if parsing fails or there is no MEDMAS row.
        /// </summary>
        public Enums.都道府県コード? 都道府県
        {
            get
            {
                if (Medmas == null)
                    return null;
                if (int.TryParse(Medmas.prefcode, out int code_))
                {
                    RPPMAN.Enums.都道府県コード code = (Enums.都道府県コード)code_;
                    return code;
                }
                else
                    return null;
            }
        }

        public IModelSet ModelSet => throw new NotImplementedException();

        public IModelBase Parent { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        public void Calc依存フィールド()
        {
            throw new NotImplementedException();
        }

        public int CompareTo(I医療機関 other)
        {
            throw new NotImplementedException();
        }

        public void Delete()
        {
            throw new NotImplementedException();
        }

        public string Dump()
        {
            throw new NotImplementedException();
        }

        public string GetWarningText()
        {
            throw new NotImplementedException();
        }
        public string GetErrorText()
        {
            throw new NotImplementedException();
        }

        public void Load(ReceptDataSetInterfaces.IRPPSTMBYOINRow row)
        {
            throw new NotImplementedException();
        }
    }
}
