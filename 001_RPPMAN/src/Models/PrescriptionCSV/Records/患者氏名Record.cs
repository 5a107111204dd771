using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 患者氏名レコードモデルの具体的実装です.
    /// </summary>
    public class 患者氏名Record : I患者氏名Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="患者氏名Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 患者氏名Record(RecordFields fields)
        {
            // Unlike the doctor record, the kanji name comes before the kana name. The index order
            // must stay as it is.
            this.コード = fields[1];
            this.漢字氏名 = fields[2];
            this.カナ氏名 = fields[3];
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// コードを取得または設定します.
        /// </summary>
        public string コード { get; private set; }

        /// <summary>
        /// 漢字氏名を取得または設定します.
        /// </summary>
        public string 漢字氏名 { get; private set; }

        /// <summary>
        /// カナ氏名を取得または設定します.
        /// </summary>
        public string カナ氏名 { get; private set; }
    }
}
