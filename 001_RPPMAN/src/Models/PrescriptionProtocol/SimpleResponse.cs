/*
 * Base for responses whose body is a plain ResponseBody. Load reads a required header and an
 * optional body, and LoadErrorText builds only a header from error text. ToXML writes XmlMsg with
 * the header, then the body if one is present.
 */
using System.Xml.Linq;

namespace RPPMAN.Models.PrescriptionProtocol;

public abstract class SimpleResponse : ResponseBase
{
    public ResponseBody MessageBody { get; set; }

    protected override ResponseBody MessageBodyBase => MessageBody;

    protected override void Load(XElement doc)
    {
        var x = doc.Elements();
        MessageHeader = new ResponseHeader();
        MessageHeader.Load(doc.Element("MessageHeader"));
        var x2 = doc.Element("MessageBody");
        // A missing MessageBody leaves the property null, so ResultList reports only the header
        // result.
        if (x2 != null)
        {
            MessageBody = new ResponseBody();
            MessageBody.Load(x2);
        }
    }

    protected override void LoadErrorText(string text)
    {
        MessageHeader = ResponseHeader.FromErrorText(text);
    }

    public override XElement ToXML()
    {
        var ret = new XElement("XmlMsg");
        ret.Add(MessageHeader.ToXML());
        if (MessageBody != null)
            ret.Add(MessageBody.ToXML());
        return ret;
    }
}
