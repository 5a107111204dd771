using RPPMAN.ModelInterfaces;
using System;
using System.Globalization;
using System.Xml.Linq;

namespace RPPMAN.Models.資格確認
{
	/// <summary>
	/// 資格確認検索データ
	/// The confirmation date travels in the request's MessageHeader, so the element written here
	/// holds only the card data, the birth date and the consent flag.
	/// </summary>
	public class QualificationConfirmSearchInfo
	{
		/// <summary>
		/// 資格確認年月日
		/// </summary>
		public DateTime QualificationConfirmationDate { get; set; }

		/// <summary>
		/// 保険者番号
		/// </summary>
		public string InsurerNumber { get; set; }

		/// <summary>
		/// 被保険者証記号
		/// </summary>
		public string InsuredCardSymbol { get; set; }

		/// <summary>
		/// 被保険者証番号
		/// </summary>
		public string InsuredIdentificationNumber { get; set; }

		/// <summary>
		/// 被保険者証枝番
		/// </summary>
		public string InsuredBranchNumber { get; set; }

		/// <summary>
		/// 生年月日
		/// </summary>
		public DateTime Birthdate { get; set; }

		/// <summary>
		/// 限度額適用認定証等関連情報の提供同意
		/// </summary>
		public 限度額適用認定証同意フラグ LimitApplicationCertificateRelatedConsFlg { get; set; }

		/// <summary>
		/// 患者の保険証の内容と、資格確認日にする調剤日を設定する
		/// </summary>
		public void SetData(IPersonModelBase 患者, DateTime 調剤日) {
			this.QualificationConfirmationDate = 調剤日;
			this.InsurerNumber = 患者.保険者番号;
			this.InsuredCardSymbol = 患者.被保険者記号;
			this.InsuredIdentificationNumber = 患者.被保険者番号;
			this.InsuredBranchNumber = 患者.枝番;
			this.Birthdate = 患者.生年月日;
		}

		/// <summary>
		/// InsurerNumber, InsuredIdentificationNumber and Birthdate are required; the symbol and the
		/// branch number may be absent, and an absent consent flag means 未同意.
		/// </summary>
		public void Load(XElement x) {
			this.InsurerNumber = x.Element("InsurerNumber").Value;
			this.InsuredCardSymbol = x.Element("InsuredCardSymbol")?.Value;
			this.InsuredIdentificationNumber = x.Element("InsuredIdentificationNumber").Value;
			this.InsuredBranchNumber = x.Element("InsuredBranchNumber")?.Value;
			this.Birthdate = Parse.Date(x.Element("Birthdate").Value);
			this.LimitApplicationCertificateRelatedConsFlg = Parse.OptionEnum<限度額適用認定証同意フラグ>(x.Element("LimitApplicationCertificateRelatedConsFlg")?.Value) ?? default;
		}

		public XElement ToXML() {
			var culture = new CultureInfo("ja-JP", true);
			culture.DateTimeFormat.Calendar = new GregorianCalendar();

			// The optional symbol and branch number are left out when empty.
			var x = new XElement("QualificationConfirmSearchInfo");
			x.Add(new XElement("InsurerNumber", this.InsurerNumber));
			if (!string.IsNullOrEmpty(this.InsuredCardSymbol)) {
				x.Add(new XElement("InsuredCardSymbol", this.InsuredCardSymbol));
			}
			x.Add(new XElement("InsuredIdentificationNumber", this.InsuredIdentificationNumber));
			if (!string.IsNullOrEmpty(this.InsuredBranchNumber)) {
				x.Add(new XElement("InsuredBranchNumber", this.InsuredBranchNumber));
			}
			x.Add(new XElement("Birthdate", this.Birthdate.ToString("yyyyMMdd", culture)));
			x.Add(new XElement("LimitApplicationCertificateRelatedConsFlg", Parse.Format(this.LimitApplicationCertificateRelatedConsFlg)));
			return x;
		}
	}
}
