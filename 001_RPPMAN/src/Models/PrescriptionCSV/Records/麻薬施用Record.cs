using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 麻薬施用レコードモデルの具体的実装です.
    /// </summary>
    public class 麻薬施用Record : I麻薬施用Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="麻薬施用Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 麻薬施用Record(RecordFields fields)
        {
            // Licence number, address and phone are copied as strings with no checks or
            // formatting.
            this.免許番号 = fields[1];
            this.患者住所 = fields[2];
            this.患者電話番号 = fields[3];
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// 免許番号を取得または設定します.
        /// </summary>
        public string 免許番号 { get; private set; }

        /// <summary>
        /// 患者住所を取得または設定します.
        /// </summary>
        public string 患者住所 { get; private set; }

        /// <summary>
        /// 患者電話番号を取得または設定します.
        /// </summary>
        public string 患者電話番号 { get; private set; }
    }
}
