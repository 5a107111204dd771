using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 医師情報レコードモデルの具体的実装です.
    /// </summary>
    public class 医師Record : I医師Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="医師Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 医師Record(RecordFields fields)
        {
            // All three fields are copied as strings with no checks. Note that the kana name comes
            // before the kanji name here, the reverse of the patient record.
            this.コード = fields[1];
            this.カナ氏名 = fields[2];
            this.漢字氏名 = fields[3];
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// コードを取得または設定します.
        /// </summary>
        public string コード { get; private set; }

        /// <summary>
        /// カナ氏名を取得または設定します.
        /// </summary>
        public string カナ氏名 { get; private set; }

        /// <summary>
        /// 漢字氏名を取得または設定します.
        /// </summary>
        public string 漢字氏名 { get; private set; }
    }
}
