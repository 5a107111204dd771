/*
 * Carries the dispensed prescription document as raw bytes, decoded from and re-encoded to Base64
 * text in the DispensedPrescription element.
 */
using System;
using System.Xml.Linq;
using RPPMAN.Models;

namespace RPPMAN.Models.PrescriptionProtocol
{
    public class 調剤済み電子処方箋取得ResponseBody : ResponseBody
    {
        public byte[] DispensedPrescription { get; set; }

        public override void Load(XElement x)
        {
            base.Load(x);
            var el = x.Element("DispensedPrescription");
            if(el != null)
            {
                // Convert.FromBase64String throws FormatException on text that is not valid
                // Base64; an absent element leaves the property null.
                DispensedPrescription = Convert.FromBase64String(el.Value);
            }
        }

        public override XElement ToXML()
        {
            var body = base.ToXML();
            if(DispensedPrescription != null)
            {
                body.Add(new XElement("DispensedPrescription", Convert.ToBase64String(DispensedPrescription)));
            }
            return body;
        }
    }
}
