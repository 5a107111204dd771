/*
 * Holds one failure reason, made up of a key, a code and a message, and converts it to and from a
 * FailureReasons element.
 */
using System.Xml.Linq;

namespace RPPMAN.Models.PrescriptionProtocol
{
    public class FailureReasons
    {
        /// <summary>
        /// エラーメッセージJson項目名
        /// </summary>
        public string MessageKey { get; set; }

        /// <summary>
        /// エラーコード
        /// </summary>
        public string MessageCode { get; set; }

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public string Message { get; set; }

        public FailureReasons()
        {
        }
        public FailureReasons(System.Xml.Linq.XElement x)
        {
            Load(x);
        }

        /// <summary>
        /// All three children are required; a missing one throws NullReferenceException.
        /// </summary>
        public void Load(System.Xml.Linq.XElement x)
        {
            MessageKey = x.Element("MessageKey").Value;
            MessageCode = x.Element("MessageCode").Value;
            Message = x.Element("Message").Value;
        }

        public XElement ToXML()
        {
            // Children are written in the same order that Load reads them. A null property becomes
            // an empty element, which reads back as an empty string.
            var r = new XElement("FailureReasons");
            r.Add(new XElement("MessageKey", this.MessageKey));
            r.Add(new XElement("MessageCode", this.MessageCode));
            r.Add(new XElement("Message", this.Message));
            return r;
        }
    }

}
