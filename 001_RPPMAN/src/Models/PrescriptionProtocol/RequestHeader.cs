/*
 * Holds the medical institution code and an optional file identifier for a request, and maps them
 * to and from a MessageHeader element.
 */
using System.Xml.Linq;
using XI = RPPMAN.Models.資格確認;

namespace RPPMAN.Models.PrescriptionProtocol
{
    public class RequestHeader
    {
        /// <summary>
        /// 医療機関コード
        /// </summary>
        public string MedicalInstitutionCode { get; set; }

        /// <summary>
        /// 任意のファイル識別情報
        /// </summary>
        public string ArbitraryFileIdentifier { get; set; }

        /// <summary>
        /// The root element is named MessageHeader. ArbitraryFileIdentifier is written only when it
        /// is set, so a null value reads back as null.
        /// </summary>
        public XElement ToXML()
        {
            var x = new XElement("MessageHeader");
            x.Add(new XElement("MedicalInstitutionCode", MedicalInstitutionCode));
            if (ArbitraryFileIdentifier != null)
            {
                x.Add(new XElement("ArbitraryFileIdentifier", ArbitraryFileIdentifier));
            }
            return x;
        }

        public void Load(XElement x)
        {
            // MedicalInstitutionCode is required, while the identifier may be absent.
            MedicalInstitutionCode = x.Element("MedicalInstitutionCode").Value;
            ArbitraryFileIdentifier = x.Element("ArbitraryFileIdentifier")?.Value;
        }
    }
}
