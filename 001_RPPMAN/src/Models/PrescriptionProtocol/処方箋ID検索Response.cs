/*
 * Wraps the result message of the prescription ID search. Load always parses the header, and
 * parses a 処方箋ID検索ResponseBody only when a MessageBody element exists. LoadErrorText builds just a
 * header from error text, and ToXML writes the header followed by the body when one is present.
 */
using System.Xml.Linq;
using RPPMAN.Models;
using RPPMAN.Models.資格確認;

namespace RPPMAN.Models.PrescriptionProtocol
{
    public class 処方箋ID検索Response : ResponseBase
    {
        public override string 外部インターフェース名 => "処方箋ID検索結果（薬局）";
        public override string API識別ID => "EPSsiPIR13res";
        public override string 外部IF_ID => "EPS-IF-321";

        public 処方箋ID検索ResponseBody MessageBody { get; set; }
        /// <summary>
        /// Exposes the typed body to the base class; it is null when the message had no body or
        /// when only error text was loaded.
        /// </summary>
        protected override ResponseBody MessageBodyBase => MessageBody;

        public static 処方箋ID検索Response Load(string uri)
        {
            return MessageBase.Load<処方箋ID検索Response>(uri);
        }

        protected override void Load(XElement doc)
        {
            var header = doc.Element("MessageHeader");
            MessageHeader = new ResponseHeader();
            MessageHeader.Load(header);

            var body = doc.Element("MessageBody");
            if (body != null)
            {
                MessageBody = new 処方箋ID検索ResponseBody();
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
            if(MessageBody != null)
                doc.Add(MessageBody.ToXML());
            return doc;
        }
    }
}
