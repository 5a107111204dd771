/*
 * Holds one finding of the prescription data check and converts it to and from a CheckResult XML
 * element. The Target fields describe the drug on the current prescription, and the Past fields
 * describe an optional matching entry from past history. Load reads each child by a fixed name,
 * and ToXML writes them back under the same names, so a result can be written out and read again.
 * The message fields and the Target fields other than TargetDosageForm are required on read and
 * are always written. TargetDosageForm and every Past field are optional on both sides.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace RPPMAN.Models.PrescriptionProtocol
{
    /// <summary>
    /// 処方箋データチェック結果
    /// </summary>
    public class CheckResult
    {
        /// <summary>
        /// 処方箋データチェック処理仕様のMessageIdにある「当該チェック観点を示す」数値
        /// </summary>
        public int MessageId { get; set; }

        /// <summary>
        /// 処方箋データチェック処理仕様のMessageCategoryにある文字列
        /// </summary>
        public string MessageCategory { get; set; }

        /// <summary>
        /// チェック対象となった有効成分の略称
        /// </summary>
        public string PharmaceuticalsIngredientName { get; set; }

        /// <summary>
        /// 以下の文章が引用符なしでかかれる。
        ///      …と考えられるがよろしいか？
        ///      （…な処方であり、抗菌薬を使用する妥当性が明確ではない）
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 当該処方箋内の、当該薬品コード種別
        /// </summary>
        public ModelInterfaces.PrescriptionCSV.Enums.薬品コード種別コード TargetPharmaceuticalCodeType { get; set; }

        /// <summary>
        /// 当該処方箋内の、当該レセプト電算コード
        /// </summary>
        public string TargetPharmaceuticalCode { get; set; }

        /// <summary>
        /// 当該処方箋内の薬品名
        /// </summary>
        public string TargetPharmaceuticalName { get; set; }

        /// <summary>
        /// 当該処方箋内の調剤数量
        /// </summary>
        public int TargetDispensingQuantity { get; set; }

        /// <summary>
        /// 当該処方箋内の用法
        /// </summary>
        public string TargetUsage { get; set; }

        /// <summary>
        /// 当該処方箋内の剤型
        /// </summary>
        public string TargetDosageForm { get; set; }

        /// <summary>
        /// ヒストリが見つかった日付
        /// </summary>
        public DateTime? PastDate { get; set; }

        /// <summary>
        /// 過去のヒストリの薬剤種別
        /// </summary>
        public ModelInterfaces.PrescriptionCSV.Enums.薬品コード種別コード? PastPharmaceuticalCodeType { get; set; }

        /// <summary>
        /// 過去のヒストリの薬剤コード
        /// </summary>
        public string PastPharmaceuticalCode { get; set; }

        /// <summary>
        /// 過去のヒストリの薬剤名
        /// </summary>
        public string PastPharmaceuticalName { get; set; }

        /// <summary>
        /// 過去のヒストリの医療機関名
        /// </summary>
        public string PastMedicalInstitutionName { get; set; }

        /// <summary>
        /// 過去のヒストリの薬局名
        /// </summary>
        public string PastInsurancePharmacyName { get; set; }

        /// <summary>
        /// 過去のヒストリの調剤数量
        /// </summary>
        public int? PastDispensingQuantity { get; set; }

        /// <summary>
        /// 過去のヒストリの用法
        /// </summary>
        public string PastUsage { get; set; }

        /// <summary>
        /// 過去のヒストリの剤型
        /// </summary>
        public string PastDosageForm { get; set; }

        /// <summary>
        /// Leaves every property at its default so the caller can fill it in before ToXML.
        /// </summary>
        public CheckResult()
        {
        }
        /// <summary>
        /// Builds the result straight from an element; any exception thrown by Load escapes the
        /// constructor.
        /// </summary>
        public CheckResult(XElement x)
        {
            Load(x);
        }

        /// <summary>
        /// The first nine children are read with Element(...).Value, so a missing element throws
        /// NullReferenceException, and a non-integer MessageId or TargetDispensingQuantity throws
        /// from int.Parse. The remaining children are read through ?., so an absent element gives
        /// null for the strings and passes null to the Option parsers instead of failing here.
        /// </summary>
        public void Load(System.Xml.Linq.XElement x)
        {
            MessageId = int.Parse(x.Element("MessageId").Value);
            MessageCategory = x.Element("MessageCategory").Value;
            PharmaceuticalsIngredientName = x.Element("PharmaceuticalsIngredientName").Value;
            Message = x.Element("Message").Value;
            // The code type text goes through the shared Parse.Enum helper, the counterpart of the
            // Parse.Format call that ToXML uses for the same field.
            TargetPharmaceuticalCodeType = 資格確認.Parse.Enum<ModelInterfaces.PrescriptionCSV.Enums.薬品コード種別コード>(x.Element("TargetPharmaceuticalCodeType").Value);
            TargetPharmaceuticalCode = x.Element("TargetPharmaceuticalCode").Value;
            TargetPharmaceuticalName = x.Element("TargetPharmaceuticalName").Value;
            TargetDispensingQuantity = int.Parse(x.Element("TargetDispensingQuantity").Value);
            TargetUsage = x.Element("TargetUsage").Value;
            TargetDosageForm = x.Element("TargetDosageForm")?.Value;
            // PastDate is read from the same element name that ToXML fills with a yyyyMMdd string.
            PastDate = 資格確認.Parse.OptionDate(x.Element("PastDate")?.Value);
            PastPharmaceuticalCodeType = 資格確認.Parse.OptionEnum<ModelInterfaces.PrescriptionCSV.Enums.薬品コード種別コード>(x.Element("PastPharmaceuticalCodeType")?.Value);
            PastPharmaceuticalCode = x.Element("PastPharmaceuticalCode")?.Value;
            PastPharmaceuticalName = x.Element("PastPharmaceuticalName")?.Value;
            PastMedicalInstitutionName = x.Element("PastMedicalInstitutionName")?.Value;
            PastInsurancePharmacyName = x.Element("PastInsurancePharmacyName")?.Value;
            PastDispensingQuantity = 資格確認.Parse.OptionInt(x.Element("PastDispensingQuantity")?.Value);
            PastUsage = x.Element("PastUsage")?.Value;
            PastDosageForm = x.Element("PastDosageForm")?.Value;
        }

        /// <summary>
        /// Writes the nine required children first, in a fixed order. Each optional child is then
        /// added only when it has a value, so Load sees an absent element, not an empty one, for
        /// every unset Past field.
        /// </summary>
        public XElement ToXML()
        {
            // The culture is used only for PastDate. Setting GregorianCalendar keeps yyyy a
            // Western year rather than a year from another calendar the ja-JP culture may hold.
            var jaJP = new System.Globalization.CultureInfo("ja-JP", true);
            jaJP.DateTimeFormat.Calendar = new GregorianCalendar();

            // A null string among these required fields is written as an empty element, so Load
            // reads it back as an empty string rather than null.
            var m = new XElement("CheckResult",
                new XElement("MessageId", MessageId),
                new XElement("MessageCategory", MessageCategory),
                new XElement("PharmaceuticalsIngredientName", PharmaceuticalsIngredientName),
                new XElement("Message", Message),
                new XElement("TargetPharmaceuticalCodeType", 資格確認.Parse.Format<ModelInterfaces.PrescriptionCSV.Enums.薬品コード種別コード>(TargetPharmaceuticalCodeType)),
                new XElement("TargetPharmaceuticalCode", TargetPharmaceuticalCode),
                new XElement("TargetPharmaceuticalName", TargetPharmaceuticalName),
                new XElement("TargetDispensingQuantity", TargetDispensingQuantity),
                new XElement("TargetUsage", TargetUsage)
                );
            if (TargetDosageForm != null) m.Add(new XElement("TargetDosageForm", TargetDosageForm));
            // Only year, month and day are written, as eight digits with no separators, so any
            // time of day is lost on a round trip.
            if (PastDate.HasValue) m.Add(new XElement("PastDate", PastDate.Value.ToString("yyyyMMdd", jaJP)));
            if (PastPharmaceuticalCodeType.HasValue) m.Add(new XElement("PastPharmaceuticalCodeType", 資格確認.Parse.Format<ModelInterfaces.PrescriptionCSV.Enums.薬品コード種別コード>(PastPharmaceuticalCodeType.Value)));
            if (PastPharmaceuticalCode != null) m.Add(new XElement("PastPharmaceuticalCode", PastPharmaceuticalCode));
            if (PastPharmaceuticalName != null) m.Add(new XElement("PastPharmaceuticalName", PastPharmaceuticalName));
            if (PastMedicalInstitutionName != null) m.Add(new XElement("PastMedicalInstitutionName", PastMedicalInstitutionName));
            if (PastInsurancePharmacyName != null) m.Add(new XElement("PastInsurancePharmacyName", PastInsurancePharmacyName));
            // A quantity of zero is still written; only null leaves the element out.
            if (PastDispensingQuantity != null) m.Add(new XElement("PastDispensingQuantity", PastDispensingQuantity.Value));
            if (PastUsage != null) m.Add(new XElement("PastUsage", PastUsage));
            if (PastDosageForm != null) m.Add(new XElement("PastDosageForm", PastDosageForm));
            return m;
        }
    }
}
