/*
 * Holds one signature-verification result and maps it to and from a VerifyResultList element; each
 * FailureReasons child is read and written by its own type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using RPPMAN.Models.資格確認;

namespace RPPMAN.Models.PrescriptionProtocol;

public class VerifyResultList
{
    public 署名検証ステータス Status { get; set; }
    public string Message { get; set; }
    public string SignId { get; set; }
    public IEnumerable<FailureReasons> FailureReasons { get; set; }

    public VerifyResultList()
    {
    }

    public VerifyResultList(XElement x)
    {
        Load(x);
    }

    /// <summary>
    /// Status, Message and SignId are required, and a missing one makes .Value throw.
    /// FailureReasons may have zero or more entries and is copied into a list, so later enumeration
    /// does not reread the XML.
    /// </summary>
    public void Load(XElement x)
    {
        Status = Parse.Enum<署名検証ステータス>(x.Element("Status").Value);
        Message = x.Element("Message").Value;
        SignId = x.Element("SignId").Value;
        FailureReasons = x.Elements("FailureReasons").Select(y => new FailureReasons(y)).ToList();
    }

    public XElement ToXML()
    {
        var ret = new XElement("VerifyResultList");
        ret.Add(new XElement("Status", Parse.Format(this.Status)));
        ret.Add(new XElement("Message", this.Message));
        ret.Add(new XElement("SignId", this.SignId));
        // FailureReasons must be non-null here; the parameterless constructor leaves it null until
        // Load runs or a caller sets it.
        foreach (var item in this.FailureReasons)
        {
            ret.Add(item.ToXML());
        }

        return ret;
    }
}
