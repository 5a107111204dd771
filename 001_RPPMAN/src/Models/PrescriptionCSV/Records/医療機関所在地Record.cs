using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 医療機関所在地レコードモデルの具体的実装です.
    /// </summary>
    public class 医療機関所在地Record : I医療機関所在地Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="医療機関所在地Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 医療機関所在地Record(RecordFields fields)
        {
            // The postal code stays a string, so its leading zeros and any hyphen are kept.
            this.郵便番号 = fields[1];
            this.所在地 = fields[2];
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// 郵便番号を取得または設定します.
        /// </summary>
        public string 郵便番号 { get; private set; }

        /// <summary>
        /// 所在地を取得または設定します.
        /// </summary>
        public string 所在地 { get; private set; }
    }
}
