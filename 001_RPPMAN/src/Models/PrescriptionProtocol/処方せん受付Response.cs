/*
 * Models the prescription-accept result and its extended body. The response reads a header and an
 * optional 処方せん受付ResponseBody, and MessageBodyBase returns that body so the inherited ResultList
 * reports its status. LoadMessage uses the file name to decide whether a file belongs to this
 * response and whether to read it as an error file or as a result. The body class extends
 * ResponseBody and calls the base Load and ToXML first, so the shared status fields come before
 * the prescription fields.
 */
using System;
using System.IO;
using System.Xml.Linq;
using RPPMAN.Models.資格確認;

namespace RPPMAN.Models.PrescriptionProtocol;

/// <summary>
/// 処方箋受付結果【レセコン→sSI-NPO処方箋電子化コアシステム】（外部IF_ID：EPS-IF-302）
/// </summary>
public class 処方せん受付Response : ResponseBase
{
    public override string 外部インターフェース名 => "処方箋受付結果";

    public override string API識別ID => "EPSsiPIR07res";

    public override string 外部IF_ID => "EPS-IF-302";

    /// <summary>
    /// メッセージボディ
    /// </summary>
    public 処方せん受付ResponseBody MessageBody { get; set; }

    /// <summary>
    /// Returns the derived body as a ResponseBody, so ResultList sees the same object that Load
    /// fills.
    /// </summary>
    protected override ResponseBody MessageBodyBase => MessageBody;

    public static 処方せん受付Response? Load(string uri)
    {
        return Load<処方せん受付Response>(uri);
    }


    /// <summary>
    /// Accepts names that start with this type's API識別ID plus "_" or with "EPSsiPIR08res_". For
    /// example, "EPSsiPIR07res_1.err" goes to LoadError, "EPSsiPIR07res_1.xml" goes to LoadResult,
    /// and "other.xml" returns false without being read. The extension check is case-sensitive, so
    /// a ".ERR" file is read as a result.
    /// </summary>
    protected override bool LoadMessage(string uri)
    {
        var filename = Path.GetFileName(uri);
        if (filename?.StartsWith($"{API識別ID}_") is true ||
            filename?.StartsWith("EPSsiPIR08res_") is true)
        {
            if (Path.GetExtension(uri) == ".err")
                return LoadError(uri);
            return LoadResult(uri);
        }
        return false;
    }

    /// <summary>
    /// The header is required, while a missing MessageBody leaves MessageBody null.
    /// </summary>
    protected override void Load(XElement doc)
    {
        MessageHeader = new ResponseHeader();
        MessageHeader.Load(doc.Element("MessageHeader"));
        var x = doc.Element("MessageBody");
        if (x != null)
        {
            MessageBody = new 処方せん受付ResponseBody();
            MessageBody.Load(x);
        }
    }

    /// <summary>
    /// Error text fills only the header; MessageBody is not touched.
    /// </summary>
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


/// <summary>
/// メッセージボディ
/// </summary>
public class 処方せん受付ResponseBody : ResponseBody
{
    /// <summary>
    /// 処方箋識別子
    /// 病院/処方箋電子化クラウド上で処方箋を一意に識別するためのコード 
    /// Response成功の場合：Guid（規定値）を返却
    /// Response失敗の場合：nullを返却
    /// 処方箋ブラウザでの表示が不要な場合や、要求電文の内容を変更して送り直す可能性がある場合は省略可能
    /// 省略時は自動生成される。
    /// </summary>
    public string? PrescriptionId { get; set; }

    /// <summary>
    /// 処方箋情報
    /// 処方箋文字列をLHA互換形式でXML化し、BASE64エンコードしたバイナリ情報
    /// </summary>
    public byte[] PrescriptionInfo { get; set; }

    /// <summary>
    /// 処方箋発行形態：
    /// 電子化の場合は0固定
    /// </summary>
    public 処方せん発行形態? IssueType { get; set; }

    /// <summary>
    /// 処方箋有効期限：
    /// "yyyymmdd"形式のデータを含める
    /// </summary>
    public string? ExpireInfo { get; set; }

    /// <summary>
    /// 処方箋有効期限フラグ：
    /// 0：処方箋の有効期限有り
    /// 1：処方箋の有効期限無し（有効期限記載無）
    /// </summary>
    public 処方せん有効期限フラグ? ExpireFlg { get; set; }

    /// <summary>
    /// 資格確認（支払基金接続時のみ発生）
    /// </summary>
    public CheckResultBody? CheckResultBody { get; set; }

    /// <summary>
    /// base.Load runs first and throws if ProcessingResultStatus is absent; every field added after
    /// it is optional.
    /// </summary>
    public override void Load(XElement x)
    {
        base.Load(x);
        this.PrescriptionId = x.Element("PrescriptionId")?.Value;
        var psXElement = x.Element("PrescriptionInfo");
        // The text is Base64-decoded into bytes, and malformed Base64 makes
        // Convert.FromBase64String throw FormatException. When the element is absent,
        // PrescriptionInfo stays null.
        if (psXElement != null)
            this.PrescriptionInfo = Convert.FromBase64String(psXElement.Value);
        // The element text is passed to Parse.OptionEnum, or null when the element is absent.
        this.IssueType = Parse.OptionEnum<処方せん発行形態>(x.Element("IssueType")?.Value);
        this.ExpireInfo = x.Element("ExpireInfo")?.Value;
        this.ExpireFlg = Parse.OptionEnum<処方せん有効期限フラグ>(x.Element("ExpireFlg")?.Value);
        psXElement = x.Element("CheckResultBody");
        if (psXElement != null)
        {
            this.CheckResultBody = new CheckResultBody();
            this.CheckResultBody.Load(psXElement);
        }
    }

    /// <summary>
    /// The extra elements follow the base status, code and message in a fixed order, and each is
    /// left out when null. PrescriptionInfo is Base64-encoded again, the reverse of Load.
    /// </summary>
    public override XElement ToXML()
    {
        var x = base.ToXML();
        if (this.PrescriptionId != null)
            x.Add(new XElement("PrescriptionId", this.PrescriptionId));
        if (this.PrescriptionInfo != null)
            x.Add(new XElement("PrescriptionInfo", Convert.ToBase64String(this.PrescriptionInfo)));
        if (this.IssueType != null)
            x.Add(new XElement("IssueType", Parse.Format(this.IssueType.Value)));
        if (this.ExpireInfo != null)
            x.Add(new XElement("ExpireInfo", this.ExpireInfo));
        if (this.ExpireFlg != null)
            x.Add(new XElement("ExpireFlg", Parse.Format(this.ExpireFlg.Value)));
        if (this.CheckResultBody != null)
            x.Add(this.CheckResultBody.ToXML());
        return x;
    }
}
