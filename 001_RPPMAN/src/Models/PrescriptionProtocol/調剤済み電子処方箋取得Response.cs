/*
 * Wraps the reply carrying a dispensed electronic prescription. Load reads the header and, only
 * when a MessageBody element exists, a 調剤済み電子処方箋取得ResponseBody. LoadErrorText keeps only a header
 * made from error text, and ToXML writes the header and any body back in that order.
 */
using System.Xml.Linq;
using RPPMAN.Models;
using RPPMAN.Models.資格確認;

namespace RPPMAN.Models.PrescriptionProtocol
{
    public class 調剤済み電子処方箋取得Response : ResponseBase
    {
        public override string 外部インターフェース名 => "調剤済み電子処方箋";
        public override string API識別ID => "EPSsiDIM08res";
        public override string 外部IF_ID => "EPS-IF-317";

        public 調剤済み電子処方箋取得ResponseBody MessageBody { get; set; }
        /// <summary>
        /// The base class reads the body through this property, which is null when no body was
        /// parsed.
        /// </summary>
        protected override ResponseBody MessageBodyBase => MessageBody;

        public static 調剤済み電子処方箋取得Response Load(string uri)
        {
            return MessageBase.Load<調剤済み電子処方箋取得Response>(uri);
        }

        protected override void Load(XElement doc)
        {
            var header = doc.Element("MessageHeader");
            MessageHeader = new ResponseHeader();
            MessageHeader.Load(header);

            var body = doc.Element("MessageBody");
            if (body != null)
            {
                MessageBody = new 調剤済み電子処方箋取得ResponseBody();
                MessageBody.Load(body);
            }
        }

        protected override void LoadErrorText(string text)
        {
            MessageHeader = ResponseHeader.FromErrorText(text);
        }

        public override XElement ToXML()
        {
            var doc = new XElement("XmlMsg");
            doc.Add(MessageHeader.ToXML());
            if (MessageBody != null)
                doc.Add(MessageBody.ToXML());
            return doc;
        }
    }
}
