/*
 * Builds the request that recalls a prescription, carrying the prescription ID and a reason.
 * SendAsync and Create fill a new instance through SetData, using the institution code from config
 * and both arguments. SendAsync sends it via SendAsyncBase and casts the reply to 処方せん回収Response,
 * while Create returns the base Create string. ToXML writes PrescriptionId and then CancelReason,
 * and Load reads the same two elements back.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models.資格確認;

namespace RPPMAN.Models.PrescriptionProtocol;

/// <summary>
/// 処方箋回収要求【sSI-NPO処方箋電子化コアシステム→レセコン】（外部IF_ID：EPS-IF-305）
/// </summary>
public class 処方せん回収Request : MessageBase
{
    public override string 外部インターフェース名 => "処方箋回収要求";

    public override string API識別ID => "EPSsiPIR10req";

    public override string 外部IF_ID => "EPS-IF-305";


    /// <summary>
    /// メッセージヘッダ
    /// </summary>
    public RequestHeader MessageHeader { get; set; }

    /// <summary>
    /// 処方箋識別子
    /// 回収対象の処方箋ID
    /// </summary>
    public string PrescriptionId { get; set; }

    /// <summary>
    /// 取消理由
    /// 会員機関での回収理由
    /// </summary>
    public string CancelReason { get; set; }


    /// <summary>
    /// 実行
    /// </summary>
    public static async Task<処方せん回収Response?> SendAsync(
        IConfig config,
        string prescriptionId,
        string cancelReason,
        CancellationToken token)
    {
        // メッセージ作成
        var req = new 処方せん回収Request();
        req.SetData(config, prescriptionId, cancelReason);

        // Null comes back when the reply is missing or of another type.
        return await req.SendAsyncBase(config, token) as 処方せん回収Response;
    }


    public static 処方せん回収Request? Load(string uri)
    {
        return LoadResult<処方せん回収Request>(uri);
    }

    public static string Create(IConfig config,
        string prescriptionId,
        string cancelReason)
    {
        return Create<処方せん回収Request>(config, x =>
        {
            x.SetData(config, prescriptionId, cancelReason);
        });
    }

    public override XElement ToXML()
    {
        XElement xMessageHeader = this.MessageHeader.ToXML();
        // Both body elements are always written, and a null value yields an empty element rather
        // than leaving the element out.
        XElement msgBodyEle = new XElement("MessageBody",
            new XElement("PrescriptionId", this.PrescriptionId),
            new XElement("CancelReason", this.CancelReason));
        return new XElement("XmlMsg", xMessageHeader, msgBodyEle);
    }

    private void SetData(
        IConfig config,
        string prescriptionId,
        string cancelReason)
    {
        // messageHeaderの準備
        MessageHeader = new RequestHeader
        {
            MedicalInstitutionCode = config.Get医療機関コード()
        };
        // messageBodyの準備
        PrescriptionId = prescriptionId;
        CancelReason = cancelReason;
    }

    /// <summary>
    /// PrescriptionId and CancelReason are both required, and a missing element throws. An empty
    /// element written from a null value loads back as an empty string, not null.
    /// </summary>
    protected override void Load(XElement doc)
    {
        MessageHeader = new RequestHeader();
        MessageHeader.Load(doc.Element("MessageHeader"));
        var msgBody = doc.Element("MessageBody");
        PrescriptionId = msgBody.Element("PrescriptionId").Value;
        CancelReason = msgBody.Element("CancelReason").Value;
    }
}
