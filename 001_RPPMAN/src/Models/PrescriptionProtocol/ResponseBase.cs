/*
 * Turns a parsed response into a flat list of result items for callers to check. ResponseBase
 * holds the header, and each derived response supplies its body through MessageBodyBase, which may
 * be null. ResultList reads the header's SegmentOfResult first and then the body's
 * ProcessingResultStatus, so one enumeration gives zero, one or two items, header item first.
 */
using System.Collections.Generic;
using RPPMAN.Models.資格確認;

namespace RPPMAN.Models.PrescriptionProtocol;

public abstract class ResponseBase : MessageBase
{
    /// <summary>
    /// Must be set by the derived Load or LoadErrorText before ResultList is enumerated, because
    /// the getter reads it without a null check.
    /// </summary>
    public ResponseHeader MessageHeader { get; set; }

    /// <summary>
    /// Derived types return their own body here; returning null makes ResultList stop after the
    /// header item.
    /// </summary>
    protected abstract ResponseBody? MessageBodyBase { get; }

    /// <summary>
    /// 結果リストを取得する
    /// </summary>
    public virtual IEnumerable<ResultItem> ResultList
    {
        // This is an iterator, so nothing runs until enumeration, and each enumeration rereads the
        // current header and body. A SegmentOfResult or ProcessingResultStatus value not listed in
        // the switches adds no item.
        get
        {
            // MessageHeaderの処理
            switch (MessageHeader.SegmentOfResult)
            {
                case 処理結果区分.正常終了:
                    yield return new ResultItem
                    {
                        Level = ResultItemLevel.None,
                        Kind = ResultItemKind.処理結果区分,
                        Code = "",
                        Message = "正常終了"
                    };
                    break;

                case 処理結果区分.異常終了:
                    yield return new ResultItem
                    {
                        Level = ResultItemLevel.Error,
                        Kind = ResultItemKind.処理結果区分,
                        Code = MessageHeader.ErrorCode,
                        Message = $"異常終了：{MessageHeader.ErrorMessage}"
                    };
                    break;

                // 処理中 is reported at Error level rather than None, so a caller filtering on Level
                // treats an unfinished result like a failure.
                case 処理結果区分.処理中:
                    yield return new ResultItem
                    {
                        Level = ResultItemLevel.Error,
                        Kind = ResultItemKind.処理結果区分,
                        Code = MessageHeader.ErrorCode,
                        Message = $"処理中：{MessageHeader.ErrorMessage}"
                    };
                    break;
            }
            // MessageBodyがnullならココでおしまい
            if (MessageBodyBase == null)
                yield break;
            // MessageBodyの処理
            switch (MessageBodyBase.ProcessingResultStatus)
            {
                case 処理結果状況.正常終了:
                    yield return new ResultItem
                    {
                        Level = ResultItemLevel.None,
                        Kind = ResultItemKind.処理結果状況,
                        Code = "",
                        Message = "正常終了"
                    };
                    break;

                // Example: a header of 正常終了 with a body of エラー yields a None item and then this
                // Error item, whose Code and Message come straight from the body and may be null.
                case 処理結果状況.エラー:
                    yield return new ResultItem
                    {
                        Level = ResultItemLevel.Error,
                        Kind = ResultItemKind.処理結果状況,
                        Code = MessageBodyBase.ProcessingResultCode,
                        Message = MessageBodyBase.ProcessingResultMessage
                    };
                    break;
            }
        }
    }
}
