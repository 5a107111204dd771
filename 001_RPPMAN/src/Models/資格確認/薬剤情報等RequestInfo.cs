/*
 * Holds the echo of a medication-information request as it appears inside a response header. Load
 * reads each Req element by name. ToXML writes them back in a fixed order and leaves out optional
 * values that are empty or unset. The months are formatted as yyyyMM and the last dispensing date
 * as yyyyMMdd, using a culture fixed to the Gregorian calendar.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace RPPMAN.Models.資格確認
{
	public class 薬剤情報等RequestInfo
	{
		/// <summary>
		/// 医療提供施設コード
		/// </summary>
		public string ReqMedicalInstitutionCode { get; set; }

		/// <summary>
		/// 保険者番号
		/// </summary>
		public string ReqInsurerNumber { get; set; }

		/// <summary>
		/// 被保険者証（被扶養者証）記号
		/// </summary>
		public string ReqInsuranceCardSymbol { get; set; }

		/// <summary>
		/// 被保険者証（被扶養者証）番号
		/// </summary>
		public string ReqInsuredPersonIdentificationNumber { get; set; }

		/// <summary>
		/// 被保険者証枝番
		/// </summary>
		public string ReqBranchNumber { get; set; }

		/// <summary>
		/// 任意ファイル指定識別子
		/// </summary>
		public string ReqArbitraryFileIdentifier { get; set; }

		/// <summary>
		/// 対象調剤年月（開始）
		/// </summary>
		public DateTime? ReqStartDate { get; set; }

		/// <summary>
		/// 対象調剤年月（終了）
		/// </summary>
		public DateTime? ReqEndDate { get; set; }

		/// <summary>
		/// 最終調剤年月日
		/// </summary>
		public DateTime? ReqLastDate { get; set; }

		/// <summary>
		/// 要求ファイル種別
		/// </summary>
		public 要求ファイル種別_薬剤診療 ReqFileCategory { get; set; }

		public void Load(XElement x) {
			// ReqMedicalInstitutionCode, ReqInsurerNumber, ReqInsuredPersonIdentificationNumber
			// and ReqFileCategory are required, and a missing one throws on .Value.
			this.ReqMedicalInstitutionCode = x.Element("ReqMedicalInstitutionCode").Value;
			this.ReqInsurerNumber = x.Element("ReqInsurerNumber").Value;
			// Optional text elements become null when absent, which mirrors ToXML's rule of
			// leaving them out when they are null or empty.
			this.ReqInsuranceCardSymbol = x.Element("ReqInsuranceCardSymbol")?.Value;
			this.ReqInsuredPersonIdentificationNumber = x.Element("ReqInsuredPersonIdentificationNumber").Value;
			this.ReqBranchNumber = x.Element("ReqBranchNumber")?.Value;
			this.ReqArbitraryFileIdentifier = x.Element("ReqArbitraryFileIdentifier")?.Value;
			// Missing date elements pass null to the Parse helpers, and the nullable properties
			// keep null for them.
			this.ReqStartDate = Parse.OptionMonth(x.Element("ReqStartDate")?.Value);
			this.ReqEndDate = Parse.OptionMonth(x.Element("ReqEndDate")?.Value);
			this.ReqLastDate = Parse.OptionDate(x.Element("ReqLastDate")?.Value);
			this.ReqFileCategory = Parse.Enum<要求ファイル種別_薬剤診療>(x.Element("ReqFileCategory").Value);
		}

		public XElement ToXML() {

			// Forcing the Gregorian calendar keeps "yyyy" as the Western year in every formatted
			// date below.
			var culture = new CultureInfo("ja-JP", true);
			culture.DateTimeFormat.Calendar = new GregorianCalendar();

			var requestInfo = new XElement("RequestInfo");
			// Required fields are always written. A null value becomes an empty element, which
			// Load then reads as an empty string rather than null.
			requestInfo.Add(new XElement("ReqMedicalInstitutionCode", this.ReqMedicalInstitutionCode));
			requestInfo.Add(new XElement("ReqInsurerNumber", this.ReqInsurerNumber));
			if (!string.IsNullOrEmpty(this.ReqInsuranceCardSymbol)) {
				requestInfo.Add(new XElement("ReqInsuranceCardSymbol", this.ReqInsuranceCardSymbol));
			}
			requestInfo.Add(new XElement("ReqInsuredPersonIdentificationNumber", this.ReqInsuredPersonIdentificationNumber));
			if (!string.IsNullOrEmpty(this.ReqBranchNumber)) {
				requestInfo.Add(new XElement("ReqBranchNumber", this.ReqBranchNumber));
			}
			if (!string.IsNullOrEmpty(this.ReqArbitraryFileIdentifier)) {
				requestInfo.Add(new XElement("ReqArbitraryFileIdentifier", this.ReqArbitraryFileIdentifier));
			}
			// Dates are written only when set. The two months take six digits, and the last date
			// takes eight digits with the day included.
			if (this.ReqStartDate.HasValue) {
				requestInfo.Add(new XElement("ReqStartDate", this.ReqStartDate.Value.ToString("yyyyMM", culture)));
			}
			if (this.ReqEndDate.HasValue) {
				requestInfo.Add(new XElement("ReqEndDate", this.ReqEndDate.Value.ToString("yyyyMM", culture)));
			}
			if (this.ReqLastDate.HasValue) {
				requestInfo.Add(new XElement("ReqLastDate", this.ReqLastDate.Value.ToString("yyyyMMdd", culture)));
			}
			// ReqFileCategory is always written, even when it is the enum's default value, because
			// Load requires it.
			requestInfo.Add(new XElement("ReqFileCategory", Parse.Format(this.ReqFileCategory)));

			return requestInfo;
		}

	}
}
