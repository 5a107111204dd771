using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 提供診療情報レコードモデルの具体的実装です.
    /// </summary>
    public class 提供診療情報Record : I提供診療情報Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="提供診療情報Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 提供診療情報Record(RecordFields fields)
        {
            // The sequence number in field 1 is required, and int.Parse throws on empty input. The
            // drug name and comment are copied as they are.
            this.提供診療情報連番 = int.Parse(fields[1]);
            this.薬品名称 = fields[2];
            this.コメント = fields[3];
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// 提供診療情報連番を取得します.
        /// </summary>
        public int 提供診療情報連番 { get; }

        /// <summary>
        /// 薬品名称を取得します.
        /// </summary>
        public string 薬品名称 { get; }

        /// <summary>
        /// 情報を取得します.
        /// </summary>
        public string コメント { get; }
    }
}
