using RPPMAN.Enums;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace RPPMAN.ModelInterfaces.PrescriptionCSV
{   
    /// <summary>
    /// Parsed electronic prescription CSV. When HasErrors is true, ErrorText holds the messages and
    /// the parsed fields may be incomplete.
    /// </summary>
    public interface IPrescriptionCSV
    {
        ReadOnlyCollection<IRecord> Records { get; }
        string Version { get; }
        
        bool HasErrors { get; }
        string ErrorText { get; }
        点数表コード 医療機関コード種別 { get; }
        string 医療機関コード { get; }
        都道府県コード 医療機関都道府県 { get; }
        string 医療機関名称 { get; }
        string 医療機関郵便番号 { get; }
        string 医療機関所在地 { get; }
        string 医療機関電話番号 { get; }
        Enums.診療科コード種別 診療科コード種別 { get; }
        /// <summary>
        /// Nullable, for when the department code is absent or not in the list.
        /// </summary>
        PrescriptionCSV.Enums.診療科コード? 診療科コード { get; }
        string  診療科名 { get; }
        string 医師コード { get; }
        string 医師カナ氏名 { get; }
        string 医師漢字氏名 { get; }
        string 患者コード { get; }
        string 患者漢字氏名 { get; }
        string 患者カナ氏名 { get; }
        男女区分コード 患者性別 { get; }
        DateTime 患者生年月日 { get; }
        /// <summary>
        /// Null when the slip states no patient share category.
        /// </summary>
        Enums.患者一部負担金区分コード? 一部負担金区分{ get; } 
        Enums.保険種別コード? 保険種別 { get; }
        string 保険者番号 { get; }
        string 被保険者証記号 { get; }
        string 被保険者証番号 { get; }
        Enums.被保険者_被扶養者コード 被保険者_被扶養者 { get; }
        string 被保険者証枝番 { get; }
        IEnumerable<I公費Record> 公費List { get; }
        string 特殊公費負担者番号 { get; }
        string 特殊公費受給者番号 { get; }
        DateTime 処方せん交付年月日 { get; }
        /// <summary>
        /// Null when the slip gives no expiry date.
        /// </summary>
        DateTime? 使用期限年月日 { get; }
        /// <summary>
        /// Split count, current split and total uses are all null when the slip is not split.
        /// </summary>
        int? 分割回数 { get; }
        int? 分割回 { get; }
        int? 総使用回数 { get; }
        IEnumerable<I備考Record> 備考List { get;}
        IEnumerable<I剤情報> 剤List { get; }

        /// <summary>
        /// Prescription model built from the parsed data through Factory.
        /// </summary>
        RPPMAN.ModelInterfaces.I処方せん EditData { get; }
        IEditDataFactory Factory { get; }
    }

    /// <summary>
    /// One Rp block of the CSV; RP番号 orders the blocks.
    /// </summary>
    public interface I剤情報
    {
        int RP番号 { get; }
        PrescriptionCSV.Enums.剤形区分コード 剤形区分 { get; }
        string 剤形名称 { get; }
        int 調剤数量 { get; }
        PrescriptionCSV.Enums.用法コード種別コード 用法コード種別 { get; }
        string 用法コード { get; }
        string 用法名称 { get; }
        /// <summary>
        /// Null when the CSV omits the daily dose count.
        /// </summary>
        int? 一日回数 { get; }
        /// <summary>
        /// Per-split and total quantities apply only to split slips and are otherwise null.
        /// </summary>
        int? 分割回ごと調剤数量 { get; }
        int?  総調剤数量 { get; }
        IEnumerable<I用法補足Record> 用法補足List { get; }
        IEnumerable<I薬品情報> 薬品情報List { get; }
        剤形コード Get剤形コード();
        I用法 Get用法();
        RPPMAN.ModelInterfaces.I調剤 EditData { get; }
    }

    /// <summary>
    /// Drug line within an Rp, ordered by RP内連番.
    /// </summary>
    public interface I薬品情報
    {
        int RP内連番 { get; }
        Enums.薬品情報区分コード? 情報区分 { get; }
        Enums.薬品コード種別コード 薬品コード種別 { get; }
        string 薬品コード { get; }
        string 薬品名称 { get; }
        /// <summary>
        /// Read together with 用量種別, which says whether the amount is in price units or potency
        /// units.
        /// </summary>
        decimal 用量 { get; }
        Enums.薬品用量種別コード 用量種別 { get; }
        string 単位名 { get; }
        /// <summary>
        /// Factor for converting the stated amount into the drug's unit.
        /// </summary>
        decimal 単位変換係数 { get; }
        /// <summary>
        /// Per-dose amounts, one element per dose.
        /// </summary>
        decimal[] 服用量 { get; }
        /// <summary>
        /// Each public-fund flag marks whether that fund covers this drug.
        /// </summary>
        bool 第一公費負担 { get; }
        bool 第二公費負担 { get; }
        bool 第三公費負担 { get; }
        bool 特殊公費負担 { get; }
        string 一回服用量 { get; }
        int? 一日服用回数 { get; }
        IEnumerable<I薬品補足Record>  薬品補足List { get; }
        RPPMAN.ModelInterfaces.I医薬品 EditData { get; }
    }
}

namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Enums
{
    /// <summary>
    /// CSV insurance type codes; the values are fixed by the file format, so do not renumber them.
    /// </summary>
    public enum 保険種別コード
    {
        医保または公費 = 1,
        国保 = 2,
        労災 = 3,
        自賠 = 4,
        公害 = 5,
        自費 = 6,
        後期高齢者 = 7,
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        _1国保 = 医保または公費,
        _2社保 = 国保,
        _7後期高齢 = 後期高齢者,
    }
    public enum 備考種別コード
    {
        一包化 = 1,
        粉砕 = 2,
        分割 = 3,
    }
    /// <summary>
    /// Only exchange number is defined.
    /// </summary>
    public enum 処方せん番号種別コード
    {
        引換番号 = 1,
        
    }
    /// <summary>
    /// 9 marks an unknown dosage form; values 7 and 8 are not defined.
    /// </summary>
    public enum 剤形区分コード
    {
        内服 = 1,
        頓服 = 2,
        外用 = 3,
        内服滴剤 = 4,
        注射 = 5,
        医療材料 = 6,
        不明 = 9,
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        その他 = 不明,
    }
    public enum 患者一部負担金区分コード
    {
        高齢者一般 = 1,
        高齢者７割 = 2,
        六歳未満 = 3,
        /// <summary>
        /// Compatibility variant of code 1, kept separate so that older files still parse.
        /// </summary>
        高齢者一般_互換 = 4,
        高齢者８割_後期高齢者 = 5,
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        _1高齢 = 高齢者一般,
        _2一般 = 高齢者７割,
        _3低所得 = 六歳未満,
    }
    public enum 残薬確認コード
    {
        保険医療機関へ疑義照会した上で調剤 = 1,
        保険医療機関へ情報提供 = 2,
    }
    /// <summary>
    /// Value 2 is not defined.
    /// </summary>
    public enum 用法コード種別コード
    {
        コードなし = 1,
        電子処方せん用法マスタ = 3,
    }
    public enum 用法補足区分コード
    {
        漸減 = 1,
        一包化 = 2,
        隔日 = 3,
        粉砕 = 4,
        用法の続き = 5,
        部位 = 6,
        一回使用量 = 7,
        JAMI補足用法 = 8,
        JAMI部位 = 9,
    }
    /// <summary>
    /// Value 5 is not defined; a missing value fails to map to any member.
    /// </summary>
    public enum 薬品コード種別コード
    {
        なし = 1,
        レセプト電算コード = 2,
        厚生省コード = 3,
        YJコード = 4,
        HOTコード = 6,
        一般名コード = 7,
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        _2薬価コード = レセプト電算コード,
        _7一般名コード = 一般名コード,
        MEDICINECODE = レセプト電算コード,
        GENERIC_MEDICINECODE = 一般名コード,
    }
    public enum 薬品情報区分コード
    {
        医薬品 = 1,
        医療材料 = 2,
        非保険薬 = 3,
    }
    public enum 薬品用量種別コード
    {
        薬価単位 = 1,
        力価単位 = 2,
    }
    /// <summary>
    /// Changes between generic, form and strength; 6 combines 4 and 5.
    /// </summary>
    public enum 薬品補足区分コード
    {
        一包化 = 1,
        粉砕 = 2,
        後発品変更不可 = 3,
        剤形変更不可 = 4,
        含量規格変更不可 = 5,
        剤形変更および含量規格変更不可 = 6,
        JAMI補足用法 = 7,
    }
    public enum 被保険者_被扶養者コード
    {
        被保険者 = 1,
        被扶養者 = 2,
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        _1本人 = 被保険者,
        _2家族 = 被扶養者,
    }
}
