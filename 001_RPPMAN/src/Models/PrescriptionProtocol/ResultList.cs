/*
 * Describes one result entry (level, kind, code and message) and reduces a sequence of such
 * entries to a single overall level, so callers can judge a whole response's ResultList at once.
 */
using System.Collections.Generic;

namespace RPPMAN.Models.PrescriptionProtocol
{
    /// <summary>
    /// 結果情報のリスト
    /// </summary>
    public class ResultItem
    {
        public ResultItemLevel Level { get; set; }
        public ResultItemKind Kind { get; set; }
        public string Code { get; set; }
        public string Message { get; set; }
    }

    public static class ResultList
    {
        /// <summary>
        /// 結果情報のレベルを返す。
        /// </summary>
        public static ResultItemLevel Level(this IEnumerable<ResultItem> self)
        {
            // Starts at None, so an empty sequence returns None. A Warning raises the result, and
            // the first Error returns at once without reading the rest, so Error outranks Warning
            // whatever the order. Example: [Warning, None, Error] returns Error at the third item,
            // and [None, Warning] returns Warning.
            ResultItemLevel result = ResultItemLevel.None;

            foreach (var item in self)
            {
                switch (item.Level)
                {
                    case ResultItemLevel.Warning:
                        result = ResultItemLevel.Warning;
                        break;
                    case ResultItemLevel.Error:
                        return ResultItemLevel.Error;
                }
            }

            return result;
        }
    }
}
