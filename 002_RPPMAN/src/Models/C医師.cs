/*
 * A doctor model whose name and key fields read and write directly through an IRPPSTMBYOINRow.
 * Load sets 医療機関 by looking up the row's medcode in the ModelSet. It also copies フリガナ and the 診療科
 * fields from the MEDDOC parent row when there is one, and records a warning on the ModelSet if
 * reading that parent throws DataException. The nested PrimaryKey reads medcode and doccode live
 * from the same row, so equality, hashing and ordering follow later edits to the row. Doctors sort
 * by medcode, then by doccode.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;
using System;

namespace RPPMAN.Models
{
    public class C医師 : ModelBase<IRPPSTMBYOINRow>,I医師
    {
        /// <summary>
        /// The getter normalises with Util.全角項目正規化 but the setter stores the raw value, so reading
        /// back after a set can return different text.
        /// </summary>
        public string 氏名 { get { return Util.全角項目正規化(DataRow.docname); } set { DataRow.docname = value; } }
        public I医療機関 医療機関 { get; set; }
        public string フリガナ { get; set; }
        public string 診療科コード { get; set; }
        public string 診療科名 { get; set; }

        readonly PrimaryKey m_id = null;

        public C医師(ModelSet modelset) : base(modelset)
        {
            // The key is built once and keeps a reference to this doctor, not a copy of the codes.
            m_id = new PrimaryKey(this);
        }

        public I医師PrimaryKey ID => m_id;

        public class PrimaryKey : I医師PrimaryKey
        {
            readonly C医師 m_医師;
            public int medcode { get { return m_医師.DataRow.medcode; } set { m_医師.DataRow.medcode = value; } }
            public int doccode { get { return m_医師.DataRow.doccode; } set { m_医師.DataRow.doccode = value; } }

            internal PrimaryKey(C医師 医師)
            {
                m_医師 = 医師;
            }

            public override int GetHashCode()
            {
                // XOR of the two int hashes, e.g. medcode 3 and doccode 1 give 2; equal keys
                // always hash equally because Equals compares exactly these two fields.
                return 0  ^ medcode.GetHashCode()  ^ doccode.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                // Only another C医師.PrimaryKey can be equal; CompareTo, by contrast, accepts any
                // I医師PrimaryKey.
                var item = obj as C医師.PrimaryKey;
                if (item == null)
                {
                    return false;
                }
                if (medcode != item.medcode)
                {
                    return false;
                }
                if (doccode != item.doccode)
                {
                    return false;
                }
                return true;
            }

            public int CompareTo(I医師PrimaryKey other)
            {
                // medcode decides first and doccode only breaks ties, so (1,9) sorts before (2,1).
                var ret = medcode.CompareTo(other.medcode);
                if (ret != 0)
                {
                    return ret;
                }

                ret = doccode.CompareTo(other.doccode);
                if (ret != 0)
                {
                    return ret;
                }

                return 0;
            }
        }
        
        public override string ToString()
        {
            // Reads 医療機関.名称, so it depends on Load having set 医療機関.
            return 医療機関.名称 + " " + 氏名;
        }

        public int CompareTo(I医師 other)
        {
            return ID.CompareTo(other.ID);
        }


        public override string GetWarningText()
        {
            return "";
        }
        public override string GetErrorText()
        {
            return "";
        }

        public override void Load(IRPPSTMBYOINRow byoin)
        {
            base.Load(byoin);

            医療機関 = ModelSet.Find医療機関(byoin.medcode);

            try
            {
                // If DataException is thrown partway through, fields already copied keep their new
                // values and the rest keep their old ones; Load then continues after recording the
                // warning.
                if (byoin.MEDDOCRowParent != null)
                {
                    フリガナ = byoin.MEDDOCRowParent.docank;
                    診療科コード = byoin.MEDDOCRowParent.診療科コード;
                    診療科名 = byoin.MEDDOCRowParent.診療科名;
                }
            }
            catch (System.Data.DataException)
            {
                ModelSet.AddWarning($"MEDDOCのデータに問題が見つかりました:medcod={byoin.medcode} doccod={byoin.doccode}", byoin);
            }
        }
    }
}
