/*
 * Maps a dispensing CSV record's code and name to the output code and name. Codes starting with
 * "7" are looked up in the equipment master, and other numeric codes in the drug master as of the
 * dispensing date. Any code that is not found keeps the original name and gets a fixed fallback
 * code.
 */
using RPPMAN.Records;

namespace RPPMAN.Models.DispensingCSV
{
    public class DispensingCSVDrugCodeNameMapper : IDispensingCSVDrugCodeNameMapper
    {
        /// <summary>
        /// 調剤CSVの調剤記録の剤形コードおよび医薬品名称をルーレット用の謎仕様に変換します
        /// </summary>
        /// <param name="orgCode">調剤CSVの調剤記録の 3: 剤形コード の初期値</param>
        /// <param name="orgName">調剤CSVの調剤記録の 15: 剤形・規格簡略名称 の初期値</param>
        /// <param name="調剤日"></param>
        /// <returns>
        /// ValueTuple(剤形コード, 医薬品名称)
        /// </returns>
        public (string OutputCode, string OutputName) MapCodeName(string orgCode, string orgName, System.DateTime 調剤日)
        {
            // This test runs before numeric parsing, so a numeric code beginning with "7" never
            // reaches the drug master.
            if (orgCode.StartsWith("7"))
            {
                return MapKizaiCodeName(orgCode, orgName);
            }

            if (int.TryParse(orgCode, out int drugCode))
            {
                var drug = C医薬品マスター.FromCode(drugCode, 調剤日);
                if (drug != null)
                {
                    // Only this 選定療養区分 value triggers the swap to the linked 長期収載品関連 product; if
                    // no linked product is found, the original drug is kept.
                    if (drug.選定療養区分 == RPPMAN.Enums.選定療養区分コード.特定的評価対象品_後発医薬品への変更不可)
                    {
                        // 標準品（長期収載品関連）ある場合は置き換える
                        var 標準品 = C医薬品マスター.FromCode(drug.長期収載品関連, 調剤日);
                        if (標準品 != null)
                        {
                            drug = 標準品;
                        }
                    }
                    return (drug.医薬品コード.ToString(), drug.漢字名称);
                }
            }
            return ("666660000", orgName);
        }

        private (string Code, string Name) MapKizaiCodeName(string orgCode, string orgName)
        {
            if (int.TryParse(orgCode, out int kizaiCode))
            {
                var kizai = C特定器材マスター.FromCode(kizaiCode);
                if (kizai != null)
                {
                    return (kizai.特定器材コード.ToString(), kizai.漢字名称);
                }
            }

            // Reached for non-numeric codes and for codes missing from the equipment master.
            return ("777770000", orgName);
        }
    }
}
