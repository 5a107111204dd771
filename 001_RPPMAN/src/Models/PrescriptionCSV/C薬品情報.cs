/*
 * Wraps one drug line of a prescription CSV, found by RP number and in-RP sequence, and pairs the
 * 薬品 record with its optional unit-conversion, uneven-dose, payer-split, per-dose and supplement
 * records. The constructor also builds the 医薬品 edit object through the factory from the
 * prescription issue date and the parent group's 処方. That call makes the parent create its
 * EditData if it has not done so yet.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.PrescriptionCSV;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RPPMAN.Models.PrescriptionCSV
{
    public class C薬品情報 : I薬品情報
    {
        private readonly I薬品Record 薬品;
        private readonly I単位変換Record 単位変換;
        private readonly I不均等Record 不均等;
        private readonly I負担区分Record 負担区分;
        private readonly I一回服用量Record 一回服用量Record;

        /// <summary>
        /// First throws when no 薬品 record matches both keys. Each optional record is the first
        /// match, or null when none matches.
        /// </summary>
        public C薬品情報(I剤情報 parent, IEnumerable<IRecord> records, int rp番号, int rp内連番, IEditDataFactory factory)
        {
            this.RP内連番 = rp内連番;
            薬品 = records.OfType<I薬品Record>().First(r => r.RP番号 == rp番号 && r.RP内連番 == rp内連番);
            //薬品に対して単位変換Recordは1つ存在する場合がある
            単位変換 = records.OfType<I単位変換Record>().FirstOrDefault(r => r.RP番号 == rp番号 && r.RP内連番 == rp内連番);
            //薬品に対して不均等Recordは1つ存在する場合がある
            不均等 = records.OfType<I不均等Record>().FirstOrDefault(r => r.RP番号 == rp番号 && r.RP内連番 == rp内連番);
            //薬品に対して負担区分Recordは1つ存在する場合がある
            負担区分 = records.OfType<I負担区分Record>().FirstOrDefault(r => r.RP番号 == rp番号 && r.RP内連番 == rp内連番);
            //薬品に対して一回服用量Recordは1つ存在する場合がある
            一回服用量Record = records.OfType<I一回服用量Record>().FirstOrDefault(r => r.RP番号 == rp番号 && r.RP内連番 == rp内連番);
            //薬品に対して複数の薬品補足Recordが存在する場合がある
            薬品補足List = records.OfType<I薬品補足Record>().Where(r => r.RP番号 == rp番号 && r.RP内連番 == rp内連番);

            //処方せん交付年月日
            var date = records.OfType<I処方せん交付年月日Record>().FirstOrDefault();
            // With no issue-date record the current date is used, so the date passed to the
            // factory depends on when parsing runs.
            DateTime dt = date != null ? date.交付年月日 : DateTime.Today;
            editData = factory.Create医薬品(this, dt, parent.EditData.処方);
        }
        public int RP内連番 { get; private set; }

        public 薬品情報区分コード? 情報区分 => 薬品.情報区分;
        public 薬品コード種別コード 薬品コード種別 => 薬品.コード種別;
        public string 薬品コード => 薬品.コード;
        public string 薬品名称 => 薬品.名称;
        public decimal 用量 => 薬品.用量;
        public 薬品用量種別コード 用量種別 => 薬品.用量種別;
        public string 単位名 => 薬品.単位名;
        /// <summary>
        /// Absent records fall back to neutral values: a factor of 1.0, null uneven doses, every
        /// public-expense flag true, an empty per-dose string and a null daily count.
        /// </summary>
        public decimal 単位変換係数 => 単位変換?.係数 ?? 1.0M;
        public decimal[] 服用量 => 不均等?.服用量;
        public bool 第一公費負担 => 負担区分?.第一公費負担 ?? true;
        public bool 第二公費負担 => 負担区分?.第二公費負担 ?? true;
        public bool 第三公費負担 => 負担区分?.第三公費負担 ?? true;
        public bool 特殊公費負担 => 負担区分?.特殊公費負担 ?? true;
        public string 一回服用量 => 一回服用量Record == null ? string.Empty : 一回服用量Record.一回服用量;
        public int? 一日服用回数 => 一回服用量Record?.一日服用回数 ?? null;
        public IEnumerable<I薬品補足Record> 薬品補足List { get; private set; }

        private readonly I医薬品 editData;
        public I医薬品 EditData => editData;
    }
}
