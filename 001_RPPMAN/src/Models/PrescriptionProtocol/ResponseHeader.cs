/*
 * Models a response's MessageHeader. Load reads it from XML, and ToXML writes it back with null
 * optional fields left out. FromErrorText builds an abnormal-end header from a single line of
 * error text instead of from XML.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using RPPMAN.Models.資格確認;

namespace RPPMAN.Models.PrescriptionProtocol;

public class ResponseHeader
{
    /// <summary>
    /// レセコン側で任意に設定した結果受信ファイルを一意に識別するための識別子であり%で始まる。
    /// </summary>
    public string ArbitraryFileIdentifier { get; set; }

    /// <summary>
    /// 処理結果の状況。
    /// 正常終了（０）、異常終了（１）、処理中（２）の 3 つの状態のいずれか。
    /// </summary>
    public 処理結果区分 SegmentOfResult { get; set; }

    /// <summary>
    /// エラーコード
    /// </summary>
    public string? ErrorCode { get; set; }

    /// <summary>
    /// エラーの詳細メッセージ。
    /// 具体的なエラーメッセージは 3.5.2.エラーコード及びエラーメッセージ」参照。
    /// </summary>
    public string? ErrorMessage { get; set; }

    /// <summary>
    /// 文字コード識別：
    /// 送受信ファイルの文字コード（文字列１個分）
    /// UTF-8（０）固定
    /// </summary>
    public 文字コード識別 CharacterCodeIdentifier { get; set; }

    /// <summary>
    /// Elements are written in a fixed order: ArbitraryFileIdentifier, SegmentOfResult, ErrorCode,
    /// ErrorMessage, CharacterCodeIdentifier. Both enums are written as numbers.
    /// </summary>
    public XElement ToXML()
    {
        var ret = new XElement("MessageHeader");
        if (this.ArbitraryFileIdentifier != null)
            ret.Add(new XElement("ArbitraryFileIdentifier", this.ArbitraryFileIdentifier));
        ret.Add(new XElement("SegmentOfResult", (int)this.SegmentOfResult));
        if (this.ErrorCode != null)
            ret.Add(new XElement("ErrorCode", this.ErrorCode));
        if (this.ErrorMessage != null)
            ret.Add(new XElement("ErrorMessage", this.ErrorMessage));
        ret.Add(new XElement("CharacterCodeIdentifier", (int)this.CharacterCodeIdentifier));
        return ret;
    }

    /// <summary>
    /// SegmentOfResult and CharacterCodeIdentifier are required and throw if missing; the three
    /// string fields become null when their elements are absent.
    /// </summary>
    public virtual void Load(XElement x)
    {
        ArbitraryFileIdentifier = x.Element("ArbitraryFileIdentifier")?.Value;
        SegmentOfResult = Parse.Enum<処理結果区分>(x.Element("SegmentOfResult").Value);
        ErrorCode = x.Element("ErrorCode")?.Value;
        ErrorMessage = x.Element("ErrorMessage")?.Value;
        CharacterCodeIdentifier = Parse.Enum<文字コード識別>(x.Element("CharacterCodeIdentifier").Value);
    }

    /// <summary>
    /// Only SegmentOfResult, ErrorCode and ErrorMessage are set, so ArbitraryFileIdentifier stays
    /// null and CharacterCodeIdentifier keeps the enum default of 0.
    /// </summary>
    public static ResponseHeader FromErrorText(string text)
    {
        // Expects "prefix [code] message": for "X [E01] failed" the code is E01 and the message is
        // "failed". The greedy first group makes the last " [..] " win when several occur. If the
        // text does not match, both groups give empty strings, not null.
        Regex regex = new Regex(@"^(.+) \[(.+)\] (.+)$");
        var match = regex.Match(text);
        return new ResponseHeader
        {
            SegmentOfResult = 処理結果区分.異常終了,
            ErrorCode = match.Groups[2].Value,
            ErrorMessage = match.Groups[3].Value
        };
    }
}
