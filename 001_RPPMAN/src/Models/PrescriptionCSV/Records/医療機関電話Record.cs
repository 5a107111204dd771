using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 医療機関電話レコードモデルの具体的実装です.
    /// </summary>
    public class 医療機関電話Record : I医療機関電話Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="医療機関電話Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 医療機関電話Record(RecordFields fields)
        {
            // Phone, fax and other contact details are copied as strings with no checks, so they
            // keep whatever format the file uses.
            this.電話番号 = fields[1];
            this.FAX番号 = fields[2];
            this.その他連絡先 = fields[3];
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// 電話番号を取得または設定します.
        /// </summary>
        public string 電話番号 { get; private set; }

        /// <summary>
        /// FAX番号を取得または設定します.
        /// </summary>
        public string FAX番号 { get; private set; }

        /// <summary>
        /// その他連絡先を取得または設定します.
        /// </summary>
        public string その他連絡先 { get; private set; }
    }
}
