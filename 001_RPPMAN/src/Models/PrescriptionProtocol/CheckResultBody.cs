/*
 * Holds the header of a check response for one insured person, together with the list of
 * CheckResult findings, and reads and writes it as a CheckResultBody element. The header is the
 * insurer and insured numbers, the check and target dates, and the institution name. Each finding
 * is parsed and written by CheckResult itself; this class only wraps the findings in a
 * CheckResultList element.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using XI=RPPMAN.Models.資格確認;
namespace RPPMAN.Models.PrescriptionProtocol
{
    /// <summary>
    /// チェック結果本体
    /// </summary>
    public class CheckResultBody
    {
        /// <summary>
        /// 保険者番号
        /// </summary>
        public string InsurerNumber { get; set; }

        /// <summary>
        /// 被保険者番号
        /// </summary>
        public string InsuredIdentificationNumber { get; set; }

        /// <summary>
        /// チェック日付
        /// </summary>
        public DateTime CheckDate { get; set; }

        /// <summary>
        /// 対象日付
        /// </summary>
        public DateTime TargetDate { get; set; }

        /// <summary>
        /// 医療機関名称
        /// </summary>
        public string TargetMedicalInstitutionName { get; set; }

        /// <summary>
        /// チェック結果リスト
        /// </summary>
        public IEnumerable<CheckResult> CheckResultList { get; set; }

        /// <summary>
        /// There is no element constructor, so callers create the object and then call Load. All
        /// five header elements are required, and a missing one throws NullReferenceException.
        /// </summary>
        public void Load(XElement x)
        {
            InsurerNumber = x.Element("InsurerNumber").Value;
            InsuredIdentificationNumber = x.Element("InsuredIdentificationNumber").Value;
            CheckDate = XI.Parse.Date(x.Element("CheckDate").Value);
            TargetDate = XI.Parse.Date(x.Element("TargetDate").Value);
            TargetMedicalInstitutionName = x.Element("TargetMedicalInstitutionName").Value;
            // CheckResultList is optional on read. When it is absent, the property keeps whatever
            // value it had, which is null on a fresh object. An empty element yields an empty
            // list.
            var cr = x.Element("CheckResultList");
            if (cr != null)
            {
                CheckResultList = (from y in cr.Elements("CheckResult")
                                   select new CheckResult(y)).ToList();
            }
        }

        public XElement ToXML()
        {
            // Gregorian is forced so that both dates come out as yyyyMMdd with a Western year.
            var jaJP = new System.Globalization.CultureInfo("ja-JP", true);
            jaJP.DateTimeFormat.Calendar = new GregorianCalendar();

            // The list element is always written, even when CheckResultList is null, so a body
            // saved and loaded again gets an empty list instead of null.
            var header = new XElement("CheckResultList");
            if (CheckResultList != null)
            {
                foreach (var x in CheckResultList)
                {
                    header.Add(x.ToXML());
                }
            }
            return new XElement("CheckResultBody",
                new XElement("InsurerNumber", InsurerNumber),
                new XElement("InsuredIdentificationNumber", InsuredIdentificationNumber),
                new XElement("CheckDate", CheckDate.ToString("yyyyMMdd", jaJP)),
                new XElement("TargetDate", TargetDate.ToString("yyyyMMdd", jaJP)),
                new XElement("TargetMedicalInstitutionName", TargetMedicalInstitutionName),
                header
                );
        }
    }
}
