/*
 * Holds one dispensing document as plain text, stored in XML as Base64 of its UTF-8 bytes. It also
 * holds an optional nested Prescription that is written under the element name
 * ReferencePrescription. Load and ToXML apply inverse encodings, so the text round-trips
 * unchanged.
 */
using System;
using System.Text;
using System.Xml.Linq;

namespace RPPMAN.Models.PrescriptionXML
{
	/// <summary>
	/// 薬剤情報そのもののデータ
	/// </summary>
	public class Dispensing
	{
		/// <summary>
		/// 調剤内容
		/// </summary>
		public string DispensingDocument { get; set; }
		public Prescription ReferencePrescription { get; set; }
		public void Load(XElement x) {

			// The DispensingDocument element is required. Its content must be valid Base64, or
			// FormatException is thrown.
			byte[] bytes = Convert.FromBase64String(x.Element("DispensingDocument").Value);
			string text = Encoding.UTF8.GetString(bytes);
			DispensingDocument = text;

			var referencePrescription = x.Element("ReferencePrescription");
			// A Dispensing without this element keeps ReferencePrescription null, and ToXML then
			// leaves it out.
			if (referencePrescription != null)
			{
				ReferencePrescription = new Prescription();
				ReferencePrescription.Load(referencePrescription);
			}
		}

		public XElement ToXML() {
			var x = new XElement("Dispensing");
			x.SetAttributeValue("id", "Dispensing");

			if (ReferencePrescription != null) {
				var xPrescription = ReferencePrescription.ToXML();
				// The Prescription element is renamed so that Load can find it again by this name.
				xPrescription.Name = "ReferencePrescription";
				x.Add(xPrescription);
			}

			// DispensingDocument must be non-null here, because Encoding.UTF8.GetBytes throws on
			// null.
			var text = DispensingDocument;
			var val = Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
			var x2 = new XElement("DispensingDocument",
				new XAttribute("id", "DispensingDocument"),
				val);
			x.Add(x2);

			return x;
		}
	}
}
