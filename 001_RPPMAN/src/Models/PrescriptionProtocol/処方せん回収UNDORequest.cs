/*
 * Builds the request that undoes a prescription recall, identified by prescription ID. SendAsync
 * and Create fill a new instance through SetData, taking the institution code from config.
 * SendAsync sends it via SendAsyncBase and casts the reply to 処方せん回収UNDOResponse, while Create
 * returns the base Create string. ToXML and Load share one XmlMsg layout with a single
 * PrescriptionId body element.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models.資格確認;

namespace RPPMAN.Models.PrescriptionProtocol;

/// <summary>
///     処方箋回収UNDO要求【sSI-NPO処方箋電子化コアシステム】（外部IF_ID：EPS-IF-318）
/// </summary>
public class 処方せん回収UNDORequest : MessageBase
{
    public override string 外部インターフェース名 => "処方箋回収UNDO要求";

    public override string API識別ID => "EPSsiPIR11req";

    public override string 外部IF_ID => "EPS-IF-318";

    /// <summary>
    ///     メッセージヘッダ
    /// </summary>
    public RequestHeader MessageHeader { get; set; }

    /// <summary>
    ///     処方箋識別子
    /// </summary>
    public string PrescriptionId { get; set; }


    /// <summary>
    ///     実行
    /// </summary>
    public static async Task<処方せん回収UNDOResponse?> SendAsync(
        IConfig config,
        string prescriptionId,
        CancellationToken token)
    {
        // メッセージ作成
        var req = new 処方せん回収UNDORequest();
        req.SetData(config, prescriptionId);
        // `as` turns a missing or differently typed reply into null.
        return await req.SendAsyncBase(config, token) as 処方せん回収UNDOResponse;
    }

    public static 処方せん回収UNDORequest? Load(string uri)
    {
        return LoadResult<処方せん回収UNDORequest>(uri);
    }

    public static string Create(IConfig config,
        string prescriptionId)
    {
        return Create<処方せん回収UNDORequest>(config, x =>
        {
            x.SetData(config, prescriptionId);
        });
    }

    public override XElement ToXML()
    {
        // MessageHeader must already be set by SetData or Load.
        var xMessageHeader = MessageHeader.ToXML();
        var msgBodyEle = new XElement("MessageBody",
            new XElement("PrescriptionId", PrescriptionId));
        return new XElement("XmlMsg", xMessageHeader, msgBodyEle);
    }

    private void SetData(
        IConfig config,
        string prescriptionId)
    {
        // messageHeaderの準備
        MessageHeader = new RequestHeader
        {
            MedicalInstitutionCode = config.Get医療機関コード()
        };
        // messageBodyの準備
        PrescriptionId = prescriptionId;
    }

    /// <summary>
    /// Header, body and PrescriptionId are required, and an absent one throws on dereference. An
    /// empty PrescriptionId element loads as an empty string.
    /// </summary>
    protected override void Load(XElement doc)
    {
        MessageHeader = new RequestHeader();
        MessageHeader.Load(doc.Element("MessageHeader"));
        var msgBody = doc.Element("MessageBody");
        PrescriptionId = msgBody.Element("PrescriptionId").Value;
    }
}
