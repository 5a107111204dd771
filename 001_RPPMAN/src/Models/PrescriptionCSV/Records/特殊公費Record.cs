using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 特殊公費レコードモデルの具体的実装です.
    /// </summary>
    public class 特殊公費Record : I特殊公費Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="特殊公費Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 特殊公費Record(RecordFields fields)
        {
            // Both numbers stay strings, so their leading zeros are kept. Unlike the public
            // funding record, no sequence number is derived here.
            this.負担者番号 = fields[1];
            this.受給者番号 = fields[2];
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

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
