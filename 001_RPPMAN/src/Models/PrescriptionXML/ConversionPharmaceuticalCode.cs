/*
 * Reads and writes one before/after code pair keyed by a CSV line number and a dispensing number,
 * as attributes plus two child elements.
 */
using System.Xml.Linq;

namespace RPPMAN.Models.PrescriptionXML
{
	public class ConversionPharmaceuticalCode
	{
		/// <summary>
		/// 属性 : CSV明細行番号
		/// </summary>
		public string CsvLineNo { get; set; }

		/// <summary>
		/// 属性 : 調剤同一番号
		/// </summary>
		public string DispensingDocumentCode { get; set; }

		/// <summary>
		/// 要素 : 変換後薬剤コード(レセ電算コード)
		/// </summary>
		public string ConversionREcode { get; set; }

		/// <summary>
		/// 要素 : 変換後薬剤コード(YJコード)
		/// </summary>
		public string ConversionYJcode { get; set; }

		public void Load(XElement x) {
			// Both attributes are optional and stay null when absent. ToXML's SetAttributeValue
			// omits an attribute whose value is null, so absence survives a round trip.
			this.CsvLineNo = x.Attribute("CsvLineNo")?.Value;
			this.DispensingDocumentCode = x.Attribute("DispensingDocumentCode")?.Value;
			// Both code elements are required, and a missing one throws. A null code written by
			// ToXML produces an empty element, which Load reads back as an empty string.
			this.ConversionREcode = x.Element("ConversionREcode").Value;
			this.ConversionYJcode = x.Element("ConversionYJcode").Value;
		}

		public XElement ToXML() {
			var x = new XElement("ConversionPharmaceuticalCode");
			x.SetAttributeValue("CsvLineNo", this.CsvLineNo);
			x.SetAttributeValue("DispensingDocumentCode", this.DispensingDocumentCode);
			x.Add(new XElement("ConversionREcode", this.ConversionREcode));
			x.Add(new XElement("ConversionYJcode", this.ConversionYJcode));
			return x;
		}
	}
}
