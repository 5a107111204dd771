/*
 * Maps one received-prescription entry to and from XML. Load reads five child elements by name and
 * parses the creation time through 資格確認.Parse.DateTime. ToXML writes the same five elements under
 * ReceptionPrescriptionIdList, with the time as yyyyMMddHHmmss, so anything finer than a second is
 * lost.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace RPPMAN.Models.PrescriptionProtocol
{
    /// <summary>
    /// 受付処方箋IDリスト
    /// </summary>
    public class ReceptionPrescriptionIdList
    {
        /// <summary>
        /// 交付医療機関コード
        /// </summary>
        public string IssueMedicalInstitutionCode { get; set; }

        /// <summary>
        /// 交付医療機関名称
        /// </summary>
        public string IssueMedicalInstitutionName { get; set; }

        /// <summary>
        /// 処方箋ID
        /// </summary>
        public string PrescriptionId { get; set; }

        /// <summary>
        /// アクセスコード
        /// </summary>
        public string AccessCode { get; set; }

        /// <summary>
        /// 作成日時
        /// </summary>
        public DateTime CreateDateTime { get; set; }

        /// <summary>
        /// Leaves every string null and CreateDateTime at DateTime.MinValue until the properties
        /// are set.
        /// </summary>
        public ReceptionPrescriptionIdList()
        {
        }
        public ReceptionPrescriptionIdList(XElement x)
        {
            Load(x);
        }

        /// <summary>
        /// All five elements are required, and a missing one throws NullReferenceException.
        /// </summary>
        public void Load(XElement x)
        {
            IssueMedicalInstitutionCode = x.Element("IssueMedicalInstitutionCode").Value;
            IssueMedicalInstitutionName = x.Element("IssueMedicalInstitutionName").Value;
            PrescriptionId = x.Element("PrescriptionId").Value;
            AccessCode = x.Element("AccessCode").Value;
            // The accepted text form is decided by 資格確認.Parse.DateTime, so it has to accept the
            // yyyyMMddHHmmss that ToXML writes for a round trip to work.
            CreateDateTime = 資格確認.Parse.DateTime(x.Element("CreateDateTime").Value);
        }

        public XElement ToXML()
        {
            // Gregorian is fixed so the year is the four-digit Western year.
            var jaJP = new System.Globalization.CultureInfo("ja-JP", true);
            jaJP.DateTimeFormat.Calendar = new GregorianCalendar();

            // A null string property is written as an empty element, and Load reads it back as an
            // empty string, not null.
            return new XElement("ReceptionPrescriptionIdList",
                new XElement("IssueMedicalInstitutionCode", this.IssueMedicalInstitutionCode),
                new XElement("IssueMedicalInstitutionName", this.IssueMedicalInstitutionName),
                new XElement("PrescriptionId", this.PrescriptionId),
                new XElement("AccessCode", this.AccessCode),
                new XElement("CreateDateTime", this.CreateDateTime.ToString("yyyyMMddHHmmss", jaJP)));
        }
    }
}
