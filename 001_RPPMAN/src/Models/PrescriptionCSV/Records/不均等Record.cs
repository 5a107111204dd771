/*
 * Reads one row of fields into an immutable record of five values. RP番号 and RP内連番 come from
 * indexes 1 and 2. Up to five decimal amounts come from indexes 3 to 7. A variable-length list of
 * integer codes comes from index 8 to the end. Entries in either list that do not parse are
 * dropped rather than throwing, so both arrays can be shorter than the row.
 */
using System.Collections.Generic;
using System.Linq;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 不均等レコードモデルの具体的実装です.
    /// </summary>
    public class 不均等Record : I不均等Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="不均等Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 不均等Record(RecordFields fields)
        {
            // int.Parse throws on blank or non-numeric text, so indexes 1 and 2 must both hold
            // whole numbers.
            this.RP番号 = int.Parse(fields[1]);
            this.RP内連番 = int.Parse(fields[2]);

            var tmpM = new List<decimal>();
            // Skip(3).Take(5) selects indexes 3 to 7, and a shorter row simply yields fewer items.
            foreach (var field in fields.Skip(3).Take(5))
            {
                // Blank or unparsable slots are skipped, so positions close up. For example, "1",
                // "", "2", "", "" gives [1, 2], and an index into 服用量 need not match its original
                // slot.
                if (decimal.TryParse(field, out decimal val))
                    tmpM.Add(val);
            }
            this.服用量 = tmpM.ToArray();
            var tmp = new List<不均等時の補足用法コード>();
            foreach (var field in fields.Skip(8))
            {
                // The cast does not check that the integer names a member of 不均等時の補足用法コード, so any
                // parsed value is kept.
                if (int.TryParse(field, out int val))
                    tmp.Add((不均等時の補足用法コード)val);
            }
            this.服用量コード = tmp.ToArray();
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// RP内連番を取得または設定します.
        /// </summary>
        public int RP内連番 { get; private set; }

        /// <summary>
        /// RP番号を取得または設定します.
        /// </summary>
        public int RP番号 { get; private set; }

        /// <summary>
        /// 服用量を取得または設定します.
        /// </summary>
        public decimal[] 服用量 { get; private set; }

        /// <summary>
        /// 服用量コードを取得または設定します.
        /// </summary>
        public 不均等時の補足用法コード[] 服用量コード { get; private set; }
    }
}
