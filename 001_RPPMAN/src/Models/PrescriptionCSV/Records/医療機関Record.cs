/*
 * Reads a medical-institution row from indexes 1 to 4. It holds an optional 点数表コード, the
 * institution code as text, a mandatory 都道府県コード and the name.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 医療機関情報レコードモデルの具体的実装です.
    /// </summary>
    public class 医療機関Record : I医療機関Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="医療機関Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 医療機関Record(RecordFields fields)
        {
            // TryParse makes 種別 optional: a blank field gives null, and "1" gives (点数表コード)1
            // without a defined-value check.
            this.種別 = int.TryParse(fields[1], out int v)
                ? (点数表コード?)v
                : (点数表コード?)null;
            // The code is kept as a string, so leading zeros survive that an integer parse would
            // drop.
            this.医療機関コード = fields[2];
            // Unlike 種別, this field is mandatory, and int.Parse throws if it is blank or
            // non-numeric.
            this.都道府県 = (都道府県コード)int.Parse(fields[3]);
            // Stored verbatim.
            this.名称 = fields[4];
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// 種別を取得または設定します.
        /// </summary>
        public 点数表コード? 種別 { get; private set; }

        /// <summary>
        /// 医療機関コードを取得または設定します.
        /// </summary>
        public string 医療機関コード { get; private set; }

        /// <summary>
        /// 都道府県を取得または設定します.
        /// </summary>
        public 都道府県コード 都道府県 { get; private set; }

        /// <summary>
        /// 名称を取得または設定します.
        /// </summary>
        public string 名称 { get; private set; }
    }
}
