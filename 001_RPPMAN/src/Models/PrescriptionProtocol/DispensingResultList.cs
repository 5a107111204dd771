/*
 * Wraps a single dispensing result ID and converts it to and from a DispensingResultList element.
 */
using System.Xml.Linq;
using XI = RPPMAN.Models.資格確認;

namespace RPPMAN.Models.PrescriptionProtocol
{
    public class DispensingResultList
    {
        /// <summary>
        /// 調剤結果ID
        /// </summary>
        public string DispensingResultId { get; set; }

        public DispensingResultList()
        {
        }

        public DispensingResultList(XElement x)
        {
            Load(x);
        }

        /// <summary>
        /// DispensingResultId is required: a missing element throws NullReferenceException rather
        /// than leaving the ID null.
        /// </summary>
        public void Load(XElement x)
        {
            DispensingResultId = x.Element("DispensingResultId").Value;
        }

        public XElement ToXML()
        {
            return new XElement("DispensingResultList",
                new XElement("DispensingResultId", this.DispensingResultId));
        }
    }
}
