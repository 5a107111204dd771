/*
 * Holds the result fields shared by response bodies and converts them to and from a MessageBody
 * element; derived bodies call Load and ToXML first and then add their own elements.
 */
using System;
using System.Xml.Linq;
using RPPMAN.Models.資格確認;

namespace RPPMAN.Models.PrescriptionProtocol;

public class ResponseBody
{
    /// <summary>
    /// 処理結果状況
    /// 処理結果の状況を示します。
    /// 0：正常終了
    /// 9：異常終了または処理中
    /// </summary>
    public 処理結果状況 ProcessingResultStatus { get; set; }

    /// <summary>
    /// 処理結果コード
    /// 処理結果の状況を示すコードです。処理結果が異常終了または処理中の場合のみ記載します。
    /// </summary>
    public string? ProcessingResultCode { get; set; }

    /// <summary>
    /// 処理結果メッセージ
    /// 処理結果コードに対応するメッセージです。
    /// </summary>
    public string? ProcessingResultMessage { get; set; }

    /// <summary>
    /// ProcessingResultStatus is required: if its element is missing, Element returns null and
    /// .Value throws. The code and message become null when absent, and ToXML leaves them out when
    /// null, so an absent value stays absent across a load and save.
    /// </summary>
    public virtual void Load(XElement x)
    {
        this.ProcessingResultStatus = Parse.Enum<処理結果状況>(x.Element("ProcessingResultStatus").Value);
        this.ProcessingResultCode = x.Element("ProcessingResultCode")?.Value;
        this.ProcessingResultMessage = x.Element("ProcessingResultMessage")?.Value;
    }

    public virtual XElement ToXML()
    {
        var ret = new XElement("MessageBody");
        // The status is written as its numeric enum value, e.g. 0, not as the member name.
        ret.Add(new XElement("ProcessingResultStatus", (int)this.ProcessingResultStatus));
        if (this.ProcessingResultCode != null)
            ret.Add(new XElement("ProcessingResultCode", this.ProcessingResultCode));
        if (this.ProcessingResultMessage != null)
            ret.Add(new XElement("ProcessingResultMessage", this.ProcessingResultMessage));
        return ret;
    }

}
