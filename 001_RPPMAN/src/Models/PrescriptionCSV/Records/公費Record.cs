using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 公費レコードモデルの具体的実装です.
    /// ROW VALUE : 27
    /// </summary>
    public class 公費Record : I公費Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="公費Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 公費Record(RecordFields fields)
        {
            // The record number in field 0 sets the sequence, counted from 27. So 27 gives 1 and
            // 28 gives 2. This relies on consecutive record numbers for each funding slot.
            this.連番 = int.Parse(fields[0]) - 26;
            this.負担者番号 = fields[1];
            this.受給者番号 = fields[2];
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// 連番を取得または設定します.
        /// </summary>
        public int 連番 { get; private set; }

        /// <summary>
        /// 負担者番号を取得または設定します.
        /// </summary>
        public string 負担者番号 { get; private set; }

        /// <summary>
        /// 受給者番号を取得または設定します.
        /// </summary>
        public string 受給者番号 { get; private set; }
    }
}
