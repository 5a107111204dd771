/*
 * Reads a 剤形 row from indexes 1 to 4 into an immutable record: RP番号, a 剤形区分コード, a name and a
 * dispensing quantity.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 剤形レコードモデルの具体的実装です.
    /// </summary>
    public class 剤形Record : I剤形Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="剤形Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 剤形Record(RecordFields fields)
        {
            // int.Parse throws on blank or non-numeric text, so this field is mandatory.
            this.RP番号 = int.Parse(fields[1]);
            // The cast does not verify that the integer is a defined 剤形区分コード member.
            this.区分 = (剤形区分コード)int.Parse(fields[2]);
            // The name is kept verbatim and may be empty.
            this.名称 = fields[3];
            // The quantity must be a whole number. A value such as "1.5" makes int.Parse throw.
            this.調剤数量 = int.Parse(fields[4]);
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// RP番号を取得または設定します.
        /// </summary>
        public int RP番号 { get; private set; }

        /// <summary>
        /// 区分を取得または設定します.
        /// </summary>
        public 剤形区分コード 区分 { get; private set; }

        /// <summary>
        /// 名称を取得または設定します.
        /// </summary>
        public string 名称 { get; private set; }

        /// <summary>
        /// 調剤数量を取得または設定します.
        /// </summary>
        public int 調剤数量 { get; private set; }
    }
}
