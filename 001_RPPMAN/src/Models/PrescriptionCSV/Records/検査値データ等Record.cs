using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 検査値データ等レコードモデルの具体的実装です.
    /// </summary>
    public class 検査値データ等Record : I検査値データ等Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="検査値データ等Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 検査値データ等Record(RecordFields fields)
        {
            // Field 1 must be an integer, or int.Parse throws. The data in field 2 is kept as raw
            // text.
            this.検査値データ等連番 = int.Parse(fields[1]);
            this.検査値データ等 = fields[2];
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// 検査値データ等連番を取得します.
        /// </summary>
        public int 検査値データ等連番 { get; }

        /// <summary>
        /// 検査値データ等を取得します.
        /// </summary>
        public string 検査値データ等 { get; }
    }
}
