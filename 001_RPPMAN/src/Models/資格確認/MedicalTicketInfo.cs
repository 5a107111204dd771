/*
 * Models a MedicalTicketInfo XML element: the constructor taking an XElement reads each child by
 * name into a property, and ToXML rebuilds the element. Children fall into required ones, read
 * with .Value so a missing one throws, and optional ones, read with ?. so a missing one becomes
 * null. ToXML writes the required elements first in a fixed order and appends each optional
 * element after them only when it has a value, so its output order differs from the order the
 * constructor reads in.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 医療券情報
    /// </summary>
    public class MedicalTicketInfo
    {
        /// <summary>
        /// 医療券_調剤券別
        /// </summary>
        public 医療券_調剤券別 TicketType { get; private set; }

        /// <summary>
        /// 医療券有効年月日
        /// </summary>
        public DateTime MedicalTicketValidDate { get; private set; }

        /// <summary>
        /// 医療券有効終了年月日
        /// </summary>
        public DateTime MedicalTicketExpirationDate { get; private set; }

        /// <summary>
        /// 医療券交付番号
        /// </summary>
        public string IssueNumber { get; private set; }

        /// <summary>
        /// 診療年月
        /// </summary>
        public DateTime MedicalTreatmentMonth { get; private set; }

        /// <summary>
        /// 指定医療機関コード
        /// </summary>
        public string DesignatedMedicalInstitutionCode { get; private set; }

        /// <summary>
        /// 指定医療機関確認フラグ
        /// </summary>
        public 指定医療機関確認フラグ DesignatedMedicalInstitutionFlag { get; private set; }

        /// <summary>
        /// 指定医療機関名称
        /// </summary>
        public string DesignatedMedicalInstitutionName { get; private set; }

        /// <summary>
        /// 保険者処方発行医療機関コード（全国管理番号）
        /// </summary>
        public string PrescriptionIssuerMedicalInstitutionCode { get; private set; }

        /// <summary>
        /// 保険者処方発行医療機関名称
        /// </summary>
        public string PrescriptionIssuerMedicalInstitutionName { get; private set; }

        /// <summary>
        /// 傷病名１
        /// </summary>
        public string InjuryName1 { get; private set; }

        /// <summary>
        /// 傷病名２
        /// </summary>
        public string InjuryName2 { get; private set; }

        /// <summary>
        /// 傷病名３
        /// </summary>
        public string InjuryName3 { get; private set; }

        /// <summary>
        /// 診療別
        /// </summary>
        public 診療別? MedicalTreatmentType { get; private set; }

        /// <summary>
        /// 負担金
        /// </summary>
        public int? SelfPayAmount { get; private set; }

        /// <summary>
        /// 連絡先名称_地区
        /// </summary>
        public string DistrictContactName { get; private set; }

        /// <summary>
        /// 連絡先名称_取扱
        /// </summary>
        public string HandlingContactName { get; private set; }

        /// <summary>
        /// 単独_併用別
        /// </summary>
        public 単独_併用別 SingleOrCombinedUse { get; private set; }

        /// <summary>
        /// 社会保険状況
        /// </summary>
        public 社会保険状況 StatusOfSocialInsurance { get; private set; }

        /// <summary>
        /// 社会保険状況の整合性フラグ
        /// </summary>
        public 社会保険状況の整合性フラグ? ConsistencyFlag { get; private set; }

        /// <summary>
        /// 感染症の予防及び感染症の患者に対する医療に関する法律第37条の2の該当状況
        /// </summary>
        public 感染症の予防及び感染症の患者に対する医療に関する法律第37条の2の該当状況 StatusOfInfecton { get; private set; }

        /// <summary>
        /// 後期高齢者医療の該当状況
        /// </summary>
        public 後期高齢者医療の該当状況 StatusOfElderlyMedicalCare { get; private set; }

        /// <summary>
        /// 都道府県費の該当状況
        /// </summary>
        public 都道府県費の該当状況 StatusOfPrefecturalExpenses { get; private set; }

        /// <summary>
        /// 市町村助成負担金額免除・定額適用
        /// または定額療養費等給付対象外です
        /// </summary>
        public string Remarks1 { get; private set; }

        /// <summary>
        /// 指定日数超過
        /// </summary>
        public string Remarks2 { get; private set; }

        /// <summary>
        /// 指定医療機関対象外
        /// </summary>
        public string Remarks3 { get; private set; }

        /// <summary>
        /// Leaves all fields at their defaults; ToXML on such an object writes 00010101 for the
        /// required dates and empty elements for required strings that are null.
        /// </summary>
        public MedicalTicketInfo()
        {
        }

        /// <summary>
        /// Unlike the Load methods of the other info classes, this constructor has no null check,
        /// so a null x throws NullReferenceException on the first line.
        /// </summary>
        public MedicalTicketInfo(XElement x)
        {
            // Twelve children are required: TicketType, the three dates, the designated
            // institution's code, flag and name, SingleOrCombinedUse and the four status fields
            // other than ConsistencyFlag; a missing one throws NullReferenceException at its
            // .Value.
            this.TicketType = Parse.Enum<医療券_調剤券別>(x.Element("TicketType").Value);
            this.MedicalTicketValidDate = Parse.Date(x.Element("MedicalTicketValidDate").Value);
            this.MedicalTicketExpirationDate = Parse.Date(x.Element("MedicalTicketExpirationDate").Value);
            // IssueNumber is optional and read with ?., so it is null when absent, even though it
            // sits between required fields.
            this.IssueNumber = x.Element("IssueNumber")?.Value;
            // Read with Parse.Month rather than Parse.Date, matching the yyyyMM form that ToXML
            // writes back.
            this.MedicalTreatmentMonth = Parse.Month(x.Element("MedicalTreatmentMonth").Value);
            // The designated institution's code and name are plain strings taken verbatim, while
            // its flag is parsed into an enum.
            this.DesignatedMedicalInstitutionCode = x.Element("DesignatedMedicalInstitutionCode").Value;
            this.DesignatedMedicalInstitutionFlag = Parse.Enum<指定医療機関確認フラグ>(x.Element("DesignatedMedicalInstitutionFlag").Value);
            this.DesignatedMedicalInstitutionName = x.Element("DesignatedMedicalInstitutionName").Value;
            // Prescription issuer code and name, the three InjuryName fields and the two contact
            // names are optional text.
            this.PrescriptionIssuerMedicalInstitutionCode = x.Element("PrescriptionIssuerMedicalInstitutionCode")?.Value;
            this.PrescriptionIssuerMedicalInstitutionName = x.Element("PrescriptionIssuerMedicalInstitutionName")?.Value;
            this.InjuryName1 = x.Element("InjuryName1")?.Value;
            this.InjuryName2 = x.Element("InjuryName2")?.Value;
            this.InjuryName3 = x.Element("InjuryName3")?.Value;
            // Optional enum and int children go through the Option parsers, which receive null
            // when the child is absent.
            this.MedicalTreatmentType = Parse.OptionEnum<診療別>(x.Element("MedicalTreatmentType")?.Value);
            this.SelfPayAmount = Parse.OptionInt(x.Element("SelfPayAmount")?.Value);
            this.DistrictContactName = x.Element("DistrictContactName")?.Value;
            this.HandlingContactName = x.Element("HandlingContactName")?.Value;
            this.SingleOrCombinedUse = Parse.Enum<単独_併用別>(x.Element("SingleOrCombinedUse").Value);
            this.StatusOfSocialInsurance = Parse.Enum<社会保険状況>(x.Element("StatusOfSocialInsurance").Value);
            // ConsistencyFlag is the only optional child among the status fields.
            this.ConsistencyFlag = Parse.OptionEnum<社会保険状況の整合性フラグ>(x.Element("ConsistencyFlag")?.Value);
            this.StatusOfInfecton = Parse.Enum<感染症の予防及び感染症の患者に対する医療に関する法律第37条の2の該当状況>(x.Element("StatusOfInfecton").Value);
            this.StatusOfElderlyMedicalCare = Parse.Enum<後期高齢者医療の該当状況>(x.Element("StatusOfElderlyMedicalCare").Value);
            this.StatusOfPrefecturalExpenses = Parse.Enum<都道府県費の該当状況>(x.Element("StatusOfPrefecturalExpenses").Value);
            // The three Remarks children are optional text kept as is.
            this.Remarks1 = x.Element("Remarks1")?.Value;
            this.Remarks2 = x.Element("Remarks2")?.Value;
            this.Remarks3 = x.Element("Remarks3")?.Value;
        }

        public XElement ToXML()
        {
            // The Gregorian calendar is pinned so dates come out as eight-digit yyyyMMdd and the
            // month as six-digit yyyyMM, with a four-digit western year.
            var culture = new CultureInfo("ja-JP", true);
            culture.DateTimeFormat.Calendar = new GregorianCalendar();

            // The twelve required elements, always in this order, regardless of the order they
            // appeared in when read.
            var x = new XElement("MedicalTicketInfo",
                new XElement("TicketType", Parse.Format(this.TicketType)),
                new XElement("MedicalTicketValidDate", this.MedicalTicketValidDate.ToString("yyyyMMdd", culture)),
                new XElement("MedicalTicketExpirationDate", this.MedicalTicketExpirationDate.ToString("yyyyMMdd", culture)),
                new XElement("MedicalTreatmentMonth", this.MedicalTreatmentMonth.ToString("yyyyMM", culture)),
                new XElement("DesignatedMedicalInstitutionCode", this.DesignatedMedicalInstitutionCode),
                new XElement("DesignatedMedicalInstitutionFlag", Parse.Format(this.DesignatedMedicalInstitutionFlag)),
                new XElement("DesignatedMedicalInstitutionName", this.DesignatedMedicalInstitutionName),
                new XElement("SingleOrCombinedUse", Parse.Format(this.SingleOrCombinedUse)),
                new XElement("StatusOfSocialInsurance", Parse.Format(this.StatusOfSocialInsurance)),
                new XElement("StatusOfInfecton", Parse.Format(this.StatusOfInfecton)),
                new XElement("StatusOfElderlyMedicalCare", Parse.Format(this.StatusOfElderlyMedicalCare)),
                new XElement("StatusOfPrefecturalExpenses", Parse.Format(this.StatusOfPrefecturalExpenses))
            );
            // Optional elements follow in a fixed order; string ones are skipped only when null,
            // so an empty string still produces an empty element.
            if (this.IssueNumber != null)
            {
                x.Add(new XElement("IssueNumber", this.IssueNumber));
            }
            if (this.PrescriptionIssuerMedicalInstitutionCode != null)
            {
                x.Add(new XElement("PrescriptionIssuerMedicalInstitutionCode", this.PrescriptionIssuerMedicalInstitutionCode));
            }
            if (this.PrescriptionIssuerMedicalInstitutionName != null)
            {
                x.Add(new XElement("PrescriptionIssuerMedicalInstitutionName", this.PrescriptionIssuerMedicalInstitutionName));
            }
            if (this.InjuryName1 != null)
            {
                x.Add(new XElement("InjuryName1", this.InjuryName1));
            }
            if (this.InjuryName2 != null)
            {
                x.Add(new XElement("InjuryName2", this.InjuryName2));
            }
            if (this.InjuryName3 != null)
            {
                x.Add(new XElement("InjuryName3", this.InjuryName3));
            }
            // Nullable enum and int properties are skipped when they have no value; enums go
            // through Parse.Format like the required ones.
            if (this.MedicalTreatmentType.HasValue)
            {
                x.Add(new XElement("MedicalTreatmentType", Parse.Format(this.MedicalTreatmentType.Value)));
            }
            // The nullable int is passed as is; since HasValue was checked first, the element
            // holds its decimal text.
            if (this.SelfPayAmount.HasValue)
            {
                x.Add(new XElement("SelfPayAmount", this.SelfPayAmount));
            }
            if (this.DistrictContactName != null)
            {
                x.Add(new XElement("DistrictContactName", this.DistrictContactName));
            }
            if (this.HandlingContactName != null)
            {
                x.Add(new XElement("HandlingContactName", this.HandlingContactName));
            }
            if (this.ConsistencyFlag.HasValue)
            {
                x.Add(new XElement("ConsistencyFlag", Parse.Format(this.ConsistencyFlag.Value)));
            }
            if (this.Remarks1 != null)
            {
                x.Add(new XElement("Remarks1", this.Remarks1));
            }
            if (this.Remarks2 != null)
            {
                x.Add(new XElement("Remarks2", this.Remarks2));
            }
            if (this.Remarks3 != null)
            {
                x.Add(new XElement("Remarks3", this.Remarks3));
            }
            return x;
        }
    }
}
