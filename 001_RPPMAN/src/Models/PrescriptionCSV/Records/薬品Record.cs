/*
 * Reads a drug row from indexes 1 to 9 into an immutable record. 情報区分 is the only field allowed to
 * be blank. RP番号, RP内連番, コード種別, 用量 and 用量種別 all use Parse and throw on blank or malformed input,
 * so one bad field rejects the whole row.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
    /// <summary>
    /// 薬品レコードモデルの具体的実装です.
    /// </summary>
    public class 薬品Record : I薬品Record
    {
        //----------------------------------------
        // コンストラクタ
        //----------------------------------------

        /// <summary>
        /// 処方レコード行のフィールドリストを指定して,
        /// <see cref="薬品Record"/> クラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="fields"></param>
        public 薬品Record(RecordFields fields)
        {
            // Together with RP内連番 this identifies the drug's position within its RP.
            this.RP番号 = int.Parse(fields[1]);
            this.RP内連番 = int.Parse(fields[2]);
            // TryParse makes this optional: a blank field gives null, and "2" gives (薬品情報区分コード)2
            // unchecked.
            this.情報区分 = int.TryParse(fields[3], out int v1)
                ? (薬品情報区分コード?)v1
                : (薬品情報区分コード?)null;
            // Mandatory: int.Parse throws, and the cast does not validate the value.
            this.コード種別 = (薬品コード種別コード)int.Parse(fields[4]);
            this.コード = fields[5];
            this.名称 = fields[6];
            // decimal.Parse uses the current culture, so "1.5" reads as 1.5 only where '.' is the
            // decimal separator. A blank dose throws.
            this.用量 = decimal.Parse(fields[7]);
            // Mandatory like コード種別, with no defined-value check on the cast.
            this.用量種別 = (薬品用量種別コード)int.Parse(fields[8]);
            // The unit name is stored verbatim and is not parsed.
            this.単位名 = fields[9];
        }


        //----------------------------------------
        // 公開プロパティ
        //----------------------------------------

        /// <summary>
        /// RP番号を取得または設定します.
        /// </summary>
        public int RP番号 { get; private set; }

        /// <summary>
        /// RP内連番を取得または設定します.
        /// </summary>
        public int RP内連番 { get; private set; }

        /// <summary>
        /// 情報区分を取得または設定します.
        /// </summary>
        public 薬品情報区分コード? 情報区分 { get; private set; }

        /// <summary>
        /// コード種別を取得または設定します.
        /// </summary>
        public 薬品コード種別コード コード種別 { get; private set; }

        /// <summary>
        /// コードを取得または設定します.
        /// </summary>
        public string コード { get; private set; }

        /// <summary>
        /// 名称を取得または設定します.
        /// </summary>
        public string 名称 { get; private set; }

        /// <summary>
        /// 用量を取得または設定します.
        /// </summary>
        public decimal 用量 { get; private set; }

        /// <summary>
        /// 用量種別を取得または設定します.
        /// </summary>
        public 薬品用量種別コード 用量種別 { get; private set; }

        /// <summary>
        /// 単位名を取得または設定します.
        /// </summary>
        public string 単位名 { get; private set; }
    }
}
