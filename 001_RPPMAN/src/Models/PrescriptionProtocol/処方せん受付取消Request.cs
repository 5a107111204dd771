/*
 * Builds the request that cancels the acceptance of a prescription, identified only by its
 * prescription ID. SendAsync and Create fill a new instance through SetData, using the institution
 * code from config and the given ID. SendAsync sends it through SendAsyncBase and casts the reply,
 * while Create returns the base Create string. ToXML and Load share one XmlMsg layout with a
 * single body element.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models.資格確認;

namespace RPPMAN.Models.PrescriptionProtocol;

/// <summary>
/// 処方箋受付取消要求【sSI-NPO処方箋電子化コアシステム→レセコン】（外部IF_ID：EPS-IF-303）
/// </summary>
public class 処方せん受付取消Request : MessageBase
{
    public override string 外部インターフェース名 => "処方箋受付取消要求";

    public override string API識別ID => "EPSsiPIR09req";

    public override string 外部IF_ID => "EPS-IF-303";

    /// <summary>
    /// メッセージヘッダ
    /// </summary>
    public RequestHeader MessageHeader { get; set; }

    /// <summary>
    /// 処方箋識別子
    /// 取消対象の処方箋ID
    /// </summary>
    public string PrescriptionId { get; set; }


    /// <summary>
    /// 実行
    /// </summary>
    public static async Task<処方せん受付取消Response?> SendAsync(
        IConfig config,
        string prescriptionId,
        CancellationToken token)
    {
        // メッセージ作成
        var req = new 処方せん受付取消Request();
        req.SetData(config, prescriptionId);
        // A reply that is missing or of another type comes back as null through `as`.
        return await req.SendAsyncBase(config, token) as 処方せん受付取消Response;
    }

    public static string Create(IConfig config,
        string prescriptionId)
    {
        return Create<処方せん受付取消Request>(config, x =>
        {
            x.SetData(config, prescriptionId);
        });
    }

    public override XElement ToXML()
    {
        XElement xMessageHeader = this.MessageHeader.ToXML();
        XElement msgBodyEle = new XElement("MessageBody",
            new XElement("PrescriptionId", this.PrescriptionId));
        return new XElement("XmlMsg", xMessageHeader, msgBodyEle);
    }

    private void SetData(
        IConfig config,
        string prescriptionId
        )
    {
        // messageHeaderの準備
        MessageHeader = new RequestHeader
        {
            MedicalInstitutionCode = config.Get医療機関コード()
        };
        // messageBodyの準備
        PrescriptionId = prescriptionId;
    }

    public static 処方せん受付取消Request? Load(string uri)
    {
        // Uses the base Load<T> rather than LoadResult<T>; a null result means nothing was loaded.
        return Load<処方せん受付取消Request>(uri);
    }

    /// <summary>
    /// MessageHeader, MessageBody and PrescriptionId are all required, and any missing one throws
    /// when dereferenced.
    /// </summary>
    protected override void Load(XElement doc)
    {
        MessageHeader = new RequestHeader();
        MessageHeader.Load(doc.Element("MessageHeader"));
        var msgBody = doc.Element("MessageBody");
        PrescriptionId = msgBody.Element("PrescriptionId").Value;
    }
}
