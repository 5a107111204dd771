using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 保険者番号レコードモデルの具体的実装です.
    /// </summary>
    public class 保険者番号Record : I保険者番号Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="保険者番号Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 保険者番号Record(RecordFields fields)
        {
            // Kept as a string, not parsed, so any leading zeros in field 1 stay as they are.
            this.保険者番号 = fields[1];
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// 保険者番号を取得または設定します.
        /// </summary>
        public string 保険者番号 { get; private set; }
    }
}
