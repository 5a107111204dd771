/*
 * Builds the request that asks for a prescription to be accepted by access code, identifying the
 * patient by insurer and card numbers. SendAsync and Create both fill a new instance through
 * SetData: the header takes the institution code from config and the body is filled from the
 * person. SendAsync then passes the instance to SendAsyncBase, while Create returns the base
 * Create result as a string. ToXML and Load mirror each other over the same XmlMsg layout.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models.資格確認;

namespace RPPMAN.Models.PrescriptionProtocol;

/// <summary>
/// 処方箋受付要求（引換番号）【sSI-NPO処方箋電子化コアシステム→レセコン】（外部IF_ID：EPS-IF-301）
/// </summary>
public class 処方せん受付Request : MessageBase
{
    public override string 外部インターフェース名 => "処方箋受付要求（引換番号）";

    public override string API識別ID => "EPSsiPIR07req";

    public override string 外部IF_ID => "EPS-IF-301";

    /// <summary>
    /// メッセージヘッダ
    /// </summary>
    public RequestHeader MessageHeader { get; set; }

    /// <summary>
    /// 保険者番号
    /// </summary>
    public string InsurerNumber { get; set; }

    /// <summary>
    /// 被保険者証記号
    /// </summary>
    public string? InsuredCardSymbol { get; set; }

    /// <summary>
    /// 被保険者証番号
    /// </summary>
    public string InsuredIdentificationNumber { get; set; }

    /// <summary>
    /// 被保険者証枝番
    /// </summary>
    public string? InsuredBranchNumber { get; set; }

    /// <summary>
    /// 引換番号
    /// </summary>
    public string AccessCode { get; set; }




    /// <summary>
    /// 実行
    /// </summary>
    public static async Task<処方せん受付Response?> SendAsync(
        IConfig config,
        IPersonModelBase person,
        string accessCode,
        CancellationToken token)
    {
        var req = new 処方せん受付Request();
        req.SetData(config, person, accessCode);

        // `as` gives null when the base returns null or a message of another type, which is why
        // the result is nullable.
        return await req.SendAsyncBase(config, token) as 処方せん受付Response;
    }

    public static string Create(IConfig config,
        IPersonModelBase person,
        string accessCode)
    {
        // The lambda receives the instance that Create<T> makes, so SetData fills that object and
        // not a separate one.
        return Create<処方せん受付Request>(config, x =>
        {
            x.SetData(config, person, accessCode);
        });
    }

    public override XElement ToXML()
    {
        // MessageHeader must already be set by SetData or Load; ToXML does not create it.
        XElement xMessageHeader = this.MessageHeader.ToXML();
        XElement msgBodyEle = new XElement("MessageBody");
        msgBodyEle.Add(new XElement("InsurerNumber", this.InsurerNumber));
        // The card symbol and branch number are optional and are left out when null. The other
        // three body fields are always written, and a null value becomes an empty element.
        if (this.InsuredCardSymbol != null)
            msgBodyEle.Add(new XElement("InsuredCardSymbol", this.InsuredCardSymbol));
        msgBodyEle.Add(new XElement("InsuredIdentificationNumber", this.InsuredIdentificationNumber));
        if (this.InsuredBranchNumber != null)
            msgBodyEle.Add(new XElement("InsuredBranchNumber", this.InsuredBranchNumber));
        msgBodyEle.Add(new XElement("AccessCode", this.AccessCode));
        return new XElement("XmlMsg", xMessageHeader, msgBodyEle);
    }

    private void SetData(
        IConfig config,
        IPersonModelBase person,
        string accessCode)
    {
        // MessageHeaderの準備
        MessageHeader = new RequestHeader
        {
            MedicalInstitutionCode = config.Get医療機関コード()
        };
        // MessageBodyの準備
        InsurerNumber = person.保険者番号;
        // Symbol and branch number are copied as they are, so a null on the person makes ToXML
        // omit those elements.
        InsuredCardSymbol = person.被保険者記号;
        InsuredIdentificationNumber = person.被保険者番号;
        InsuredBranchNumber = person.枝番;
        AccessCode = accessCode;
    }

    /// <summary>
    /// Reads a request back from the given path through the base LoadResult&lt;T&gt;; a null result
    /// means no request was obtained.
    /// </summary>
    public static 処方せん受付Request? Load(string uri)
    {
        return LoadResult<処方せん受付Request>(uri);
    }

    /// <summary>
    /// MessageHeader, MessageBody, InsurerNumber, InsuredIdentificationNumber and AccessCode are
    /// required and throw when missing. Symbol and branch number become null when absent, which
    /// matches what ToXML omits.
    /// </summary>
    protected override void Load(XElement doc)
    {
        MessageHeader = new RequestHeader();
        MessageHeader.Load(doc.Element("MessageHeader"));
        var msgBody = doc.Element("MessageBody");
        InsurerNumber = msgBody.Element("InsurerNumber").Value;
        InsuredCardSymbol = msgBody.Element("InsuredCardSymbol")?.Value;
        InsuredIdentificationNumber = msgBody.Element("InsuredIdentificationNumber").Value;
        InsuredBranchNumber = msgBody.Element("InsuredBranchNumber")?.Value;
        AccessCode = msgBody.Element("AccessCode").Value;
    }
}
