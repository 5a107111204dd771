/*
 * Reads a unit-conversion row from indexes 1 to 3: RP番号, RP内連番 and a decimal 係数, each mandatory.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 単位変換レコードモデルの具体的実装です.
    /// </summary>
    public class 単位変換Record : I単位変換Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="単位変換Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 単位変換Record(RecordFields fields)
        {
            // Both identifiers use int.Parse and throw on blank or non-numeric text.
            this.RP番号 = int.Parse(fields[1]);
            this.RP内連番 = int.Parse(fields[2]);
            // decimal.Parse reads with the current culture's number format, so "0.5" gives 0.5
            // only where '.' is the decimal separator. A blank field throws.
            this.係数 = decimal.Parse(fields[3]);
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
        /// 係数を取得または設定します.
        /// </summary>
        public decimal 係数 { get; private set; }
    }
}
