/*
 * Models the Prescription element. It holds the prescription text, carried as Base64 of UTF-8,
 * plus an optional prescription ID, optional additional information and an optional signature.
 * Load keeps the element it was given, and ToXML returns that element as it is whenever one was
 * loaded. Only an object built in code is serialized from its properties.
 */
using System;
using System.Text;
using System.Xml.Linq;

namespace RPPMAN.Models.PrescriptionXML
{
    /// <summary>
    /// 処方箋内容
    /// </summary>
    public class Prescription
    {
        /// <summary>
        /// Set by Load. While it is non-null, ToXML ignores the properties and returns this
        /// element.
        /// </summary>
        XElement srcElement = null;

        /// <summary>
        /// 処方内容
        /// </summary>
        public string PrescriptionDocument { get; set; }

        /// <summary>
        /// 追加情報
        /// </summary>
        public AdditionalInformation AdditionalPrescriptionInformation { get; set; }

        /// <summary>
        /// 電子署名
        /// </summary>
        public Sign PrescriptionSign { get; set; }

        /// <summary>
        /// 処方箋ID
        /// </summary>
        public string PrescriptionId { get; set; }

        /// <summary>
        /// PrescriptionDocument and PrescriptionManagement are required: a missing one throws
        /// NullReferenceException, and invalid Base64 throws FormatException. PrescriptionId,
        /// AdditionalPrescriptionInformation and PrescriptionSign are all optional.
        /// </summary>
        public void Load(XElement x)
        {
            srcElement = x;

            var ef = x.Element("PrescriptionDocument");
            var bytes = System.Convert.FromBase64String(ef.Value);
            var src = Encoding.UTF8.GetString(bytes);

            var n = x.Element("PrescriptionManagement").Element("PrescriptionId");
            if (n != null)
            {
                // A PrescriptionId element that is present must carry a Value attribute.
                PrescriptionId = n.Attribute("Value").Value;
            }

            PrescriptionDocument = src;
            n = x.Element("AdditionalPrescriptionInformation");
            if (n != null)
            {
                AdditionalPrescriptionInformation = new AdditionalInformation();
                AdditionalPrescriptionInformation.Load(n);
            }
            n = x.Element("PrescriptionSign");
            if (n != null)
            {
                PrescriptionSign = new Sign();
                PrescriptionSign.Load(n);
            }
        }

        public XElement ToXML()
        {
            // Changes made to the properties after Load do not reach the output.
            if (srcElement != null) return srcElement;

            var prescription = new XElement("Prescription");

            // The management element always gets id PrescriptionManagement and version EPS1.0.
            var prmgr = new XElement("PrescriptionManagement",
                new XAttribute("id", "PrescriptionManagement"),
                new XElement("Version", new XAttribute("Value", "EPS1.0"))
            );
            if (PrescriptionId != null)
            {
                prmgr.Add(new XElement("PrescriptionId", new XAttribute("Value", PrescriptionId)));
            }
            prescription.Add(prmgr);

            string code = PrescriptionDocument;
            // The text is stored as Base64 of its UTF-8 bytes, the reverse of what Load decodes.
            string encoded = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(code));
            var pr = new XElement("PrescriptionDocument", new XAttribute("id", "PrescriptionDocument"), encoded);
            prescription.Add(pr);

            if (AdditionalPrescriptionInformation != null)
            {
                var apinfo = AdditionalPrescriptionInformation.ToXML();
                // Renamed so that the element matches the name Load looks for.
                apinfo.Name = "AdditionalPrescriptionInformation";
                prescription.Add(apinfo);
            }

            if (PrescriptionSign != null)
            {
                prescription.Add(PrescriptionSign.ToXML());
            }

            return prescription;
        }
    }
}
