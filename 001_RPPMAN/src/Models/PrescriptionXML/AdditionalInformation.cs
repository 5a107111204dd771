/*
 * Maps an AdditionalInformation XML element to an id and a list of ConversionPharmaceuticalCode
 * children, and back again. Load hands each child element to a new item's own Load. ToXML rebuilds
 * the element by appending each item's ToXML output in list order.
 */
using System.Xml.Linq;
using System.Collections.Generic;

namespace RPPMAN.Models.PrescriptionXML
{
	public class AdditionalInformation
	{
		/// <summary>
		/// 属性 : 薬剤名称マスターコード変換情報鑑別子
		/// </summary>
		public string Id { get; set; }

		/// <summary>
		/// 要素 : 変換前・変換後薬剤コード連結
		/// </summary>
		public IEnumerable<ConversionPharmaceuticalCode> ConversionPharmaceuticalCodes { get; set; }

		public void Load(XElement xElement) {
			// The id attribute is required here; if it is missing, reading .Value throws
			// NullReferenceException.
			this.Id = xElement.Attribute("id").Value;

			var result = new List<ConversionPharmaceuticalCode>();
			var elements = xElement.Elements("ConversionPharmaceuticalCode");
			foreach (var element in elements) {
				var item = new ConversionPharmaceuticalCode();
				item.Load(element);
				result.Add(item);
			}

			// A fresh list replaces any earlier one, so calling Load twice does not accumulate
			// items. An element with no children gives an empty list, not null.
			this.ConversionPharmaceuticalCodes = result;
		}

		public XElement ToXML() {
			var x = new XElement("AdditionalInformation");
			x.SetAttributeValue("id", this.Id);
			// The list must be set, normally by Load, before ToXML runs, because a null list makes
			// the foreach throw.
			foreach (var item in ConversionPharmaceuticalCodes) {
				x.Add(item.ToXML());
			}
			return x;
		}
	}
}
