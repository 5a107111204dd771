/*
 * Wraps the reply carrying the dispensed prescription list. Load always reads the header, and
 * reads a 調剤済み電子処方箋リストResponseBody only when MessageBody exists. LoadErrorText keeps only a header
 * built from error text, and ToXML writes back the header and, when present, the body.
 */
using System.Xml.Linq;
using RPPMAN.Models;
using RPPMAN.Models.資格確認;

namespace RPPMAN.Models.PrescriptionProtocol
{
    public class 調剤済み電子処方箋リストResponse : ResponseBase
    {
        public override string 外部インターフェース名 => "調剤済み電子処方箋リスト";
        public override string API識別ID => "EPSsiDIM07res";
        public override string 外部IF_ID => "EPS-IF-314";

        public 調剤済み電子処方箋リストResponseBody MessageBody { get; set; }
        /// <summary>
        /// Gives the base class the typed body; it is null when no MessageBody element was present
        /// or when error text was loaded.
        /// </summary>
        protected override ResponseBody MessageBodyBase => MessageBody;

        public static 調剤済み電子処方箋リストResponse Load(string uri)
        {
            return MessageBase.Load<調剤済み電子処方箋リストResponse>(uri);
        }

        protected override void Load(XElement doc)
        {
            var header = doc.Element("MessageHeader");
            MessageHeader = new ResponseHeader();
            MessageHeader.Load(header);

            var body = doc.Element("MessageBody");
            if (body != null)
            {
                MessageBody = new 調剤済み電子処方箋リストResponseBody();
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
