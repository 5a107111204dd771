/*
 * Defines the integer codes for clinical departments, and a separate two-value enum saying whether
 * a record carries such a code at all. I診療科Record uses both, with its code nullable, so a
 * department can be given by name alone.
 */
namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Enums
{
    /// <summary>
    /// 診療科コード
    /// </summary>
    public enum 診療科コード
    {
        内科 = 1,
        精神科 = 2,
        神経科 = 3,
        神経内科 = 4,
        呼吸器科 = 5,
        消化器科 = 6,
        胃腸科 = 7,
        循環器科 = 8,
        小児科 = 9,
        外科 = 10,
        整形外科 = 11,
        形成外科 = 12,
        美容外科 = 13,
        脳神経外科 = 14,
        呼吸器外科 = 15,
        心臓血管外科 = 16,
        小児外科 = 17,
        皮膚泌尿器科 = 18,
        皮膚科 = 19,
        泌尿器科 = 20,
        性病科 = 21,
        肛門科 = 22,
        産婦人科 = 23,
        産科 = 24,
        婦人科 = 25,
        眼科 = 26,
        耳鼻咽喉科 = 27,
        気管食道科 = 28,

        /// <summary>
        /// Numbering skips 29 and 32, so casting an integer from 1 to 39 can still produce an
        /// undefined member.
        /// </summary>
        放射線科 = 30,
        麻酔科 = 31,

        心療内科 = 33,
        アレルギー科 = 34,
        リウマチ科 = 35,
        リハビリテーション科 = 36,
        病理診断科 = 37,
        臨床検査科 = 38,
        救急科 = 39,

    }

    /// <summary>
    /// 診療科コード種別
    /// </summary>
    public enum 診療科コード種別
    {
        /// <summary>
        /// With コードなし, the record's nullable コード is expected to be empty.
        /// </summary>
        コードなし = 1,
        診療科コード = 2,
    }


}
